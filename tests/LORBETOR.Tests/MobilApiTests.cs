/*
 * Drives the mobile HTTP API end to end from the test process. Hazirla resets the database, starts
 * the trial, starts the server if none is running and reads the port it actually listens on. Istek
 * then sends JSON requests to that port, with an optional X-Auth-Token header. Giris logs in as
 * admin and yields the token that each test passes to the routes it checks. Imzali and B64 build a
 * token by hand from the server's secret file, so that signature and expiry checks can be
 * exercised directly. All tests of the class share the static port, the client and the listened
 * port.
 */
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using LORBETOR._4;
using Xunit;

namespace LORBETOR.Tests;

/// <summary>The mobile API as `-mobil` serves it (HTTP on 127.0.0.1), on a fresh database with a started trial.</summary>
[Collection("db")]
public class MobilApiTests
{
    /// <summary>
    /// Chosen once, when the class is first used. It is only listened on if this class is the one
    /// that starts the server.
    /// </summary>
    private static readonly int Port = BosPort();
    /// <summary>
    /// One client serves all requests; each request carries its full URL, so no BaseAddress is set.
    /// </summary>
    private static readonly HttpClient Http = new HttpClient();
    /// <summary>The port the server listens on: Port, unless another test class started the server first.</summary>
    private static int _dinlenenPort;

    /// <summary>
    /// Gets a free loopback port by binding to port 0, reading the port the OS assigned and
    /// releasing it right away.
    /// </summary>
    private static int BosPort()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int p = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return p;
    }

    /// <summary>Fresh database; the 14-day trial started as the licence screen does (the routes need it); the server on.</summary>
    private static void Hazirla()
    {
        TestDb.Fresh();
        TestLisans.DenemeBaslat();
        // Fails early with a readable message when the trial did not start, since the routes need
        // a valid licence.
        Assert.True(LisansManager.LisansDurumunuGetir().Gecerli, "no running trial on this machine");
        if (!MobilApiSunucusu.CalisiyorMu) MobilApiSunucusu.Baslat(Port);
        // Polls up to 100 times at 100 ms, so the server gets at most about 10 seconds to report
        // that it is running.
        for (int i = 0; i < 100 && !MobilApiSunucusu.CalisiyorMu; i++) Thread.Sleep(100);
        Assert.True(MobilApiSunucusu.CalisiyorMu);
        // Another test class may have started the server already: its own port is the one listened on.
        var dinleyici = (HttpListener)typeof(MobilApiSunucusu).GetField("_listener", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        _dinlenenPort = new Uri(dinleyici.Prefixes.First().Replace("*", "127.0.0.1")).Port;
    }

    private static (HttpStatusCode Kod, JsonElement Json) Istek(HttpMethod yontem, string yol, string token = null, object govde = null)
    {
        var req = new HttpRequestMessage(yontem, $"http://127.0.0.1:{_dinlenenPort}{yol}");
        if (token != null) req.Headers.Add("X-Auth-Token", token);
        if (govde != null) req.Content = new StringContent(JsonSerializer.Serialize(govde), Encoding.UTF8, "application/json");
        // Blocks on the async calls so the tests stay synchronous; the response is disposed once
        // its body has been read.
        using var resp = Http.SendAsync(req).GetAwaiter().GetResult();
        string metin = resp.Content.ReadAsStringAsync().GetAwaiter().GetResult();
        // Every reply is parsed as JSON, 401 and 404 replies included, so a non-JSON body makes
        // the test throw here. Clone keeps the element usable apart from the parsed document.
        return (resp.StatusCode, JsonDocument.Parse(metin).RootElement.Clone());
    }

    private static string Giris(string sifre = "1234")
    {
        var (kod, json) = Istek(HttpMethod.Post, "/api/teklif/login", govde: new { username = "admin", password = sifre });
        // Any status other than 200 gives null, which lets tests check a refused login with
        // Assert.Null.
        return kod == HttpStatusCode.OK ? json.GetProperty("token").GetString() : null;
    }

    [Fact]
    public void LoginTokenIsAcceptedByMe()
    {
        Hazirla();
        string token = Giris();
        Assert.NotNull(token);
        var (kod, me) = Istek(HttpMethod.Get, "/api/auth/me", token);
        Assert.Equal(HttpStatusCode.OK, kod);
        Assert.Equal("admin", me.GetProperty("username").GetString());
        Assert.True(me.GetProperty("isAdmin").GetBoolean());

        Assert.Null(Giris("yanlis"));
        // Without the header, the same route answers 401.
        Assert.Equal(HttpStatusCode.Unauthorized, Istek(HttpMethod.Get, "/api/auth/me").Kod);
    }

    [Fact]
    public void TamperedOrExpiredTokenIsRefused()
    {
        Hazirla();
        string token = Giris();
        // The token holds two dot-separated parts: the encoded payload first and the signature
        // second.
        string[] p = token.Split('.');
        // The payload changed (a later expiry) under the old signature.
        string sahte = B64(Encoding.UTF8.GetBytes("{\"u\":\"admin\",\"uid\":1,\"iat\":0,\"exp\":4102444800}")) + "." + p[1];
        Assert.Equal(HttpStatusCode.Unauthorized, Istek(HttpMethod.Get, "/api/auth/me", sahte).Kod);

        // Signed with the server's secret: accepted while its exp lies ahead, refused once it has passed.
        Assert.Equal(HttpStatusCode.OK, Istek(HttpMethod.Get, "/api/auth/me", Imzali(DateTimeOffset.UtcNow.AddDays(1))).Kod);
        Assert.Equal(HttpStatusCode.Unauthorized, Istek(HttpMethod.Get, "/api/auth/me", Imzali(DateTimeOffset.UtcNow.AddDays(-1))).Kod);
    }

    [Fact]
    public void LoginLeavesNoPlainPasswordInTheUserRow()
    {
        Hazirla();
        Assert.NotNull(Giris());
        // After a login, the stored value must differ from the typed password. The next two logins
        // show that the stored form still accepts the right password and rejects a wrong one.
        Assert.NotEqual("1234", TestDb.Scalar("SELECT Sifre FROM Kullanicilar WHERE KullaniciAdi = 'admin'"));
        Assert.NotNull(Giris());
        Assert.Null(Giris("yanlis"));
    }

    private static string Imzali(DateTimeOffset bitis)
    {
        long exp = bitis.ToUnixTimeSeconds();
        // iat is set 2592000 seconds before exp. The payload carries the same fields as the forged
        // one in TamperedOrExpiredTokenIsRefused.
        string yuk = B64(Encoding.UTF8.GetBytes($"{{\"u\":\"admin\",\"uid\":1,\"iat\":{exp - 2592000},\"exp\":{exp}}}"));
        string sirDosyasi = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "VELRELOR", "mobil_token_secret.txt");
        // The key is the base64 text of the secret file under the common application-data folder,
        // trimmed of surrounding whitespace. The HMAC runs over the encoded payload string, not
        // over the raw JSON.
        using var hmac = new HMACSHA256(Convert.FromBase64String(File.ReadAllText(sirDosyasi).Trim()));
        return yuk + "." + B64(hmac.ComputeHash(Encoding.UTF8.GetBytes(yuk)));
    }

    /// <summary>
    /// Base64url without padding: '=' is dropped, and '+' and '/' become '-' and '_', so 'ab+/=='
    /// becomes 'ab-_'.
    /// </summary>
    private static string B64(byte[] b) => Convert.ToBase64String(b).TrimEnd('=').Replace('+', '-').Replace('/', '_');

    [Fact]
    public void ReminderSavedThroughApiStoresItsRow()
    {
        Hazirla();
        // OUTPUT INSERTED returns the new id from the insert itself.
        int cariId = Convert.ToInt32(TestDb.Scalar("INSERT INTO Cariler (AdSoyad) OUTPUT INSERTED.CariID VALUES ('AHMET YILMAZ')"));
        var (kod, json) = Istek(HttpMethod.Post, "/api/hatirlatma/kaydet", Giris(),
            new { cariId, alinacakTutar = 250.5m, taahhutTarihi = "2030-01-15", aciklama = "Ay sonu ödeme" });
        Assert.Equal(HttpStatusCode.OK, kod);
        int id = json.GetProperty("hatirlatmaId").GetInt32();
        // The row is matched on id, account, status 'Bekliyor' and the sent description, so a row
        // stored with any other value fails the check.
        Assert.Equal(250.5m, Convert.ToDecimal(TestDb.Scalar($"SELECT AlinacakTutar FROM CariHatirlatmalar WHERE HatirlatmaID = {id} AND CariID = {cariId} AND Durum = 'Bekliyor' AND Aciklama = 'Ay sonu ödeme'")));
    }

    [Fact]
    public void UnknownApiPathGetsJson404()
    {
        Hazirla();
        var (kod, json) = Istek(HttpMethod.Get, "/api/boyle/bir-uc-yok", Giris());
        Assert.Equal(HttpStatusCode.NotFound, kod);
        Assert.False(json.GetProperty("ok").GetBoolean());
        // The message must echo the requested path.
        Assert.Contains("/api/boyle/bir-uc-yok", json.GetProperty("message").GetString());
    }

    [Fact]
    public void PendingReceiptApprovedTwiceDebitsTheAccountOnce()
    {
        Hazirla();
        int cariId = Convert.ToInt32(TestDb.Scalar("INSERT INTO Cariler (AdSoyad) OUTPUT INSERTED.CariID VALUES ('AHMET YILMAZ')"));
        int fisId = Convert.ToInt32(TestDb.Scalar($"INSERT INTO Fisler (FisTuru, FisNo, CariID, AraToplam, GenelToplam) OUTPUT INSERTED.FisID VALUES ('Bekleyen Teklif', 'TEK-0001', {cariId}, 500, 500)"));
        TestDb.Scalar($"INSERT INTO FisKalemleri (FisID, UrunAdi, Miktar, BirimFiyat, NetTutar, ToplamTutar) VALUES ({fisId}, 'TEST UN 5 KG', 5, 100, 500, 500)");
        string token = Giris();
        // The same body is sent twice.
        var onay = new { fisId, kaynakTipi = "LEGACY_FIS", islem = "Veresiye", forceNegativeStock = true };

        var (kod, json) = Istek(HttpMethod.Post, "/api/bekleyen/islem", token, onay);
        Assert.Equal(HttpStatusCode.OK, kod);
        Assert.True(json.GetProperty("success").GetBoolean());
        (kod, json) = Istek(HttpMethod.Post, "/api/bekleyen/islem", token, onay);
        // A second approval of the same receipt is refused with success false.
        Assert.False(json.GetProperty("success").GetBoolean());
        // The line is 5 × 100, so one approval gives a single debit of 500; a second approval
        // would make the sum 1000.
        Assert.Equal(500m, Convert.ToDecimal(TestDb.Scalar($"SELECT SUM(Tutar) FROM CariHareketler WHERE CariID = {cariId} AND IslemTipi = 'Borç'")));
    }
}
