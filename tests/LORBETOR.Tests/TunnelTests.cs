/*
 * Checks an end-to-end relay: an outside client connects to the host's external port, and its
 * bytes travel through the host and TunnelManager to a local listener and back. The shared
 * settings file is saved first and then restored, or deleted if it did not exist before.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using LORBETOR._4;
using TunnelHost;
using Xunit;

namespace LORBETOR.Tests;

/// <summary>TunnelManager through the stand-in VDS host. It writes the shared settings file, so it runs with the db tests.</summary>
[Collection("db")]
public class TunnelTests
{
    [Fact]
    public void OutsideCallerReachesLocalPortThroughHost()
    {
        // The local "server": echoes one line back, upper-cased.
        var yerel = new TcpListener(IPAddress.Loopback, 0);
        yerel.Start();
        int yerelPort = ((IPEndPoint)yerel.LocalEndpoint).Port;
        // Serves one connection: reads one chunk of up to 64 bytes and writes it back upper-cased.
        _ = Task.Run(async () =>
        {
            using var c = await yerel.AcceptTcpClientAsync();
            var s = c.GetStream();
            var buf = new byte[64];
            int n = await s.ReadAsync(buf, 0, buf.Length);
            byte[] cevap = Encoding.UTF8.GetBytes(Encoding.UTF8.GetString(buf, 0, n).ToUpperInvariant());
            await s.WriteAsync(cevap, 0, cevap.Length);
        });

        using var vds = new TunnelHostServer(IPAddress.Loopback, 0, 0);
        vds.Baslat();
        string ayarDosyasi = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "VELRELOR", "duckdns_config.json");
        byte[] eskiAyar = File.Exists(ayarDosyasi) ? File.ReadAllBytes(ayarDosyasi) : null;
        try
        {
            // Written before Baslat so the tunnel starts with the host's agent port; Baslat is
            // given the local port to forward to.
            DuckDnsConfig.AyarlariKaydet(new DuckDnsSettings { TunelSunucu = "127.0.0.1", TunelPort = vds.AjanPortu });
            TunnelManager.Baslat(yerelPort);

            using var arayan = new TcpClient("127.0.0.1", vds.DisPort);
            var st = arayan.GetStream();
            // A 10-second timeout makes a broken relay fail the test instead of hanging it.
            st.ReadTimeout = 10000;
            byte[] mesaj = Encoding.UTF8.GetBytes("merhaba");
            st.Write(mesaj, 0, mesaj.Length);
            var buf = new byte[64];
            int n = st.Read(buf, 0, buf.Length);
            Assert.Equal("MERHABA", Encoding.UTF8.GetString(buf, 0, n));
        }
        finally
        {
            TunnelManager.Durdur();
            yerel.Stop();
            if (eskiAyar != null) File.WriteAllBytes(ayarDosyasi, eskiAyar); else File.Delete(ayarDosyasi);
        }
    }
}
