/*
 * Plays a network POS terminal on a local port and checks that a not-approved reply becomes a
 * declined payment. The shared POS parameters point at that port for the call and are restored in
 * finally, even when an assert fails.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using LORBETOR._4;
using Xunit;

namespace LORBETOR.Tests;

/// <summary>A card payment sent to a network POS terminal (a terminal played on 127.0.0.1).</summary>
[Collection("db")]
public class PosOdemeTests
{
    [Fact]
    public async Task TerminalsNotApprovedReplyIsADeclinedPayment()
    {
        var terminal = new TcpListener(IPAddress.Loopback, 0);
        terminal.Start();
        int port = ((IPEndPoint)terminal.LocalEndpoint).Port;
        var p = SistemParametreleri.Guncel;
        // The old values are kept as a tuple, so the shared parameters object is left as it was.
        var eski = (p.PosEntegrasyonuAktif, p.PosBaglantiTuru, p.PosIpAdresi, p.PosTcpPort, p.PosModeli, p.PosZamanAsimiSaniye);
        try
        {
            (p.PosEntegrasyonuAktif, p.PosBaglantiTuru, p.PosIpAdresi, p.PosTcpPort, p.PosModeli, p.PosZamanAsimiSaniye) = (true, "TCP/IP", "127.0.0.1", port, "Standart POS (GMP-3)", 10);
            // The fake device runs on its own task so that the payment call can talk to it.
            var cihaz = Task.Run(() =>
            {
                using var istemci = terminal.AcceptTcpClient();
                var akis = istemci.GetStream();
                akis.ReadByte(); // ENQ
                akis.WriteByte(0x06); // ACK
                while (akis.ReadByte() != 0x03) { } // STX SALE:... ETX
                akis.ReadByte(); // LRC
                byte[] yanit = Encoding.ASCII.GetBytes("\u0002ISLEM ONAYLANMADI\u0003");
                akis.Write(yanit, 0, yanit.Length);
                // Reads the service's answer to the reply before the connection closes.
                akis.ReadByte();
            });

            var sonuc = await PosTerminalServisi.OdemeTalebiGonderAsync(150m, (Action<string>)null);

            Assert.False(sonuc.Basarili);
            Assert.Equal("POS / Banka işlemi onaylamadı (Red veya İptal).", sonuc.Mesaj);
            // Awaiting the device surfaces any exception it threw.
            await cihaz;
        }
        finally
        {
            (p.PosEntegrasyonuAktif, p.PosBaglantiTuru, p.PosIpAdresi, p.PosTcpPort, p.PosModeli, p.PosZamanAsimiSaniye) = eski;
            terminal.Stop();
        }
    }
}
