using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace LORBETOR._4
{
    /// <summary>
    /// The client side of the reverse tunnel that makes the mobile API reachable from outside through the VDS.
    /// The VDS address and its agent port come from the mobile settings (TunelSunucu, TunelPort); with either
    /// empty there is no tunnel. The client keeps one idle outbound TCP connection to the VDS. When the VDS pairs
    /// it with an outside caller it sends one byte; the client then connects that connection to
    /// 127.0.0.1:port, pipes both ways, and opens a new idle connection. A failure is logged and retried, and
    /// never touches the mobile server itself.
    /// </summary>
    public static class TunnelManager
    {
        private static readonly TimeSpan YenidenDeneme = TimeSpan.FromSeconds(5);
        private static readonly object _kilit = new object();
        private static readonly HashSet<TcpClient> _baglantilar = new HashSet<TcpClient>();
        private static CancellationTokenSource _cts;

        public static void Baslat(int port)
        {
            var ayarlar = DuckDnsConfig.AyarlariGetir();
            string sunucu = (ayarlar.TunelSunucu ?? "").Trim();
            if (sunucu.Length == 0 || ayarlar.TunelPort <= 0)
            {
                Logger.Kaydet("Sistem", "Tünel", "Tünel sunucusu tanımlı değil, tünel kurulmadı.");
                return;
            }
            CancellationToken token;
            lock (_kilit)
            {
                if (_cts != null) return;
                _cts = new CancellationTokenSource();
                token = _cts.Token;
            }
            _ = Task.Run(() => AjanDongusuAsync(sunucu, ayarlar.TunelPort, port, token));
            Logger.Kaydet("Sistem", "Tünel", $"Tünel başlatıldı: {sunucu}:{ayarlar.TunelPort} -> 127.0.0.1:{port}");
        }

        public static void Durdur()
        {
            TcpClient[] acik;
            lock (_kilit)
            {
                if (_cts == null) return;
                _cts.Cancel();
                _cts = null;
                acik = new TcpClient[_baglantilar.Count];
                _baglantilar.CopyTo(acik);
                _baglantilar.Clear();
            }
            foreach (var c in acik) Kapat(c);
            Logger.Kaydet("Sistem", "Tünel", "Tünel durduruldu.");
        }

        // One idle connection at a time: it waits for the VDS's pairing byte, hands the pair to a pipe and opens the next.
        private static async Task AjanDongusuAsync(string sunucu, int tunelPort, int yerelPort, CancellationToken token)
        {
            var bir = new byte[1];
            bool hataYazildi = false; // a VDS that stays unreachable is logged once, not every retry
            while (!token.IsCancellationRequested)
            {
                var vds = new TcpClient();
                try
                {
                    if (!Kaydet(vds, token)) break;
                    await vds.ConnectAsync(sunucu, tunelPort);
                    vds.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, true);
                    if (await vds.GetStream().ReadAsync(bir, 0, 1) != 1) throw new SocketException((int)SocketError.ConnectionReset);
                    hataYazildi = false;
                    _ = Task.Run(() => EslestirAsync(vds, yerelPort, token));
                }
                catch (Exception ex)
                {
                    Birak(vds);
                    if (token.IsCancellationRequested) break;
                    if (!hataYazildi) Logger.Kaydet("Hata", "Tünel", "Tünel sunucusuna bağlanılamadı veya bağlantı koptu: " + ex.Message);
                    hataYazildi = true;
                    try { await Task.Delay(YenidenDeneme, token); } catch (OperationCanceledException) { break; }
                }
            }
        }

        private static async Task EslestirAsync(TcpClient vds, int yerelPort, CancellationToken token)
        {
            var yerel = new TcpClient();
            try
            {
                if (!Kaydet(yerel, token)) return;
                await yerel.ConnectAsync("127.0.0.1", yerelPort);
                await Task.WhenAll(KopyalaAsync(vds, yerel), KopyalaAsync(yerel, vds));
            }
            catch (Exception ex) { Logger.Kaydet("Hata", "Tünel", "Yerel sunucuya bağlanılamadı: " + ex.Message); }
            finally { Birak(vds); Birak(yerel); }
        }

        // Copies until the source ends, then passes the end on; an error closes both sides so the other copy ends too.
        private static async Task KopyalaAsync(TcpClient kaynak, TcpClient hedef)
        {
            try
            {
                await kaynak.GetStream().CopyToAsync(hedef.GetStream());
                hedef.Client.Shutdown(SocketShutdown.Send);
            }
            catch { Kapat(kaynak); Kapat(hedef); }
        }

        private static bool Kaydet(TcpClient c, CancellationToken token)
        {
            lock (_kilit)
            {
                if (token.IsCancellationRequested) { c.Close(); return false; }
                _baglantilar.Add(c);
                return true;
            }
        }

        private static void Birak(TcpClient c)
        {
            lock (_kilit) _baglantilar.Remove(c);
            Kapat(c);
        }

        private static void Kapat(TcpClient c)
        {
            try { c.Close(); } catch { }
        }
    }
}
