// Stand-in for the VDS tunnel host (not available here): written from the client side in src/ (TunnelManager.cs).
// Agents connect on one port and wait idle; each outside caller on the other port is paired with one idle agent:
// the host sends the agent one byte, then pipes caller and agent both ways.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace TunnelHost
{
    public sealed class TunnelHostServer : IDisposable
    {
        private readonly TcpListener _ajanDinleyici;
        private readonly TcpListener _disDinleyici;
        private readonly Queue<TcpClient> _bosAjanlar = new Queue<TcpClient>();
        private readonly SemaphoreSlim _ajanSayisi = new SemaphoreSlim(0);
        private readonly CancellationTokenSource _cts = new CancellationTokenSource();

        /// <summary>How long an outside caller waits for an idle agent before it is closed.</summary>
        public TimeSpan AjanBeklemeSuresi { get; set; } = TimeSpan.FromSeconds(15);
        public int AjanPortu => ((IPEndPoint)_ajanDinleyici.LocalEndpoint).Port;
        public int DisPort => ((IPEndPoint)_disDinleyici.LocalEndpoint).Port;

        /// <summary>Port 0 picks a free port; read the chosen one from AjanPortu / DisPort.</summary>
        public TunnelHostServer(IPAddress adres, int ajanPortu, int disPort)
        {
            _ajanDinleyici = new TcpListener(adres, ajanPortu);
            _disDinleyici = new TcpListener(adres, disPort);
        }

        public void Baslat()
        {
            _ajanDinleyici.Start();
            _disDinleyici.Start();
            Task.Run(AjanlariKabulEtAsync);
            Task.Run(ArayanlariKabulEtAsync);
        }

        public void Dispose()
        {
            _cts.Cancel();
            _ajanDinleyici.Stop();
            _disDinleyici.Stop();
            lock (_bosAjanlar) while (_bosAjanlar.Count > 0) _bosAjanlar.Dequeue().Close();
        }

        private async Task AjanlariKabulEtAsync()
        {
            while (!_cts.IsCancellationRequested)
            {
                TcpClient ajan;
                try { ajan = await _ajanDinleyici.AcceptTcpClientAsync(); } catch { return; }
                lock (_bosAjanlar) _bosAjanlar.Enqueue(ajan);
                _ajanSayisi.Release();
            }
        }

        private async Task ArayanlariKabulEtAsync()
        {
            while (!_cts.IsCancellationRequested)
            {
                TcpClient arayan;
                try { arayan = await _disDinleyici.AcceptTcpClientAsync(); } catch { return; }
                _ = Task.Run(() => EslestirAsync(arayan));
            }
        }

        private async Task EslestirAsync(TcpClient arayan)
        {
            while (true)
            {
                bool bulundu;
                try { bulundu = await _ajanSayisi.WaitAsync(AjanBeklemeSuresi, _cts.Token); } catch (OperationCanceledException) { bulundu = false; }
                if (!bulundu) { arayan.Close(); return; }
                TcpClient ajan;
                lock (_bosAjanlar) ajan = _bosAjanlar.Dequeue();
                // An idle agent that has gone away reads as readable with nothing to read; try the next one.
                if (ajan.Client.Poll(0, SelectMode.SelectRead) && ajan.Client.Available == 0) { ajan.Close(); continue; }
                try { await ajan.GetStream().WriteAsync(new byte[] { 1 }, 0, 1); }
                catch { ajan.Close(); continue; }
                await Task.WhenAll(KopyalaAsync(arayan, ajan), KopyalaAsync(ajan, arayan));
                arayan.Close();
                ajan.Close();
                return;
            }
        }

        private static async Task KopyalaAsync(TcpClient kaynak, TcpClient hedef)
        {
            try
            {
                await kaynak.GetStream().CopyToAsync(hedef.GetStream());
                hedef.Client.Shutdown(SocketShutdown.Send);
            }
            catch { kaynak.Close(); hedef.Close(); }
        }
    }
}
