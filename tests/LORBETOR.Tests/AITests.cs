using System.Net;
using System.Net.Sockets;
using AIService;
using LORBETOR._4;
using Xunit;

namespace LORBETOR.Tests;

/// <summary>The assistant's remote path (AIAssistantHelper → Gemini REST) against the stand-in AI service (stubs/AIService).</summary>
[Collection("db")]
public class AITests
{
    [Fact]
    public async Task RemoteAnswerAndSorguCalistirToolCall()
    {
        TestDb.Fresh();
        var bos = new TcpListener(IPAddress.Loopback, 0);
        bos.Start();
        int port = ((IPEndPoint)bos.LocalEndpoint).Port;
        bos.Stop();
        using var servis = new AIServiceServer(port);
        servis.Baslat();
        // The assistant runs here without a main window, as under -mobil (a window left by another test is not ours).
        typeof(AnaForm).GetProperty("Instance").SetValue(null, null);
        string anahtarDosyasi = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "VELRELOR", "api_config.txt");
        byte[] eskiAnahtar = File.Exists(anahtarDosyasi) ? File.ReadAllBytes(anahtarDosyasi) : null;
        string eskiAdres = SistemParametreleri.Guncel.YapayZekaSunucuAdresi;
        try
        {
            SistemParametreleri.Guncel.YapayZekaSunucuAdresi = "http://127.0.0.1:" + port;
            AIAssistantHelper.SaveApiKey("yerel-anahtar");
            var asistan = new AIAssistantHelper();

            Assert.Contains("\"merhaba\" mesajınızı aldım", await asistan.SendMessageAsync("merhaba"));

            // The service asks for SorguCalistir; the helper runs it on the local database and sends the rows back.
            string cevap = await asistan.SendMessageAsync("sorgu: SELECT SablonAdi FROM MesajSablonlari ORDER BY SablonAdi");
            Assert.Contains("SorguCalistir sonucu (5 kayıt)", cevap);
            Assert.Contains("SablonAdi: Bayram Kutlaması |", cevap);
        }
        finally
        {
            SistemParametreleri.Guncel.YapayZekaSunucuAdresi = eskiAdres;
            if (eskiAnahtar != null) File.WriteAllBytes(anahtarDosyasi, eskiAnahtar); else File.Delete(anahtarDosyasi);
        }
    }
}
