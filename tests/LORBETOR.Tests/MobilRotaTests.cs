/*
 * Exercises the field routes over HTTP against a fresh database. Hazirla resets the database and
 * starts the trial. It starts the server on a free port only if no test has started it yet, points
 * the shared client at whatever port is being listened on, and logs in as admin, returning the
 * token. Istek, Al and Gonder send requests and assert the expected status. Stok, YanDepo and
 * IkiHareketTeslimEt seed cards, a second warehouse and delivered account movements. Most tests
 * seed through SQL or the desktop's service classes, act through a route, and then check both the
 * route's JSON and the rows left behind.
 */
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.Json;
using LORBETOR._4;
using Xunit;

namespace LORBETOR.Tests;

/// <summary>The field routes of MobilTeklifSunucusu, through the `-mobil` server (HTTP on 127.0.0.1) on a fresh database.</summary>
[Collection("db")]
public class MobilRotaTests
{
    /// <summary>
    /// Null until the first Hazirla. It is rebuilt when the listened port differs, because
    /// HttpClient refuses a BaseAddress change once it has sent a request.
    /// </summary>
    private static HttpClient Http;

    /// <summary>Fresh database, a started trial, the server on (MobilApiTests may have started it on its own port).</summary>
    private static string Hazirla()
    {
        TestDb.Fresh();
        TestLisans.DenemeBaslat();
        if (!MobilApiSunucusu.CalisiyorMu)
        {
            // The same free-port probe as MobilApiTests: bind to port 0 on loopback, read the
            // assigned port, release it.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int bos = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            MobilApiSunucusu.Baslat(bos);
        }
        // Waits up to 100 × 100 ms for the server. There is no assert here, so a server that never
        // starts shows up as an error in the lines below.
        for (int i = 0; i < 100 && !MobilApiSunucusu.CalisiyorMu; i++) Thread.Sleep(100);
        var dinleyici = (HttpListener)typeof(MobilApiSunucusu).GetField("_listener", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        // The star is replaced only so that Uri can parse the prefix; the client itself always
        // targets 127.0.0.1.
        int port = new Uri(dinleyici.Prefixes.First().Replace("*", "localhost")).Port;
        if (Http == null || Http.BaseAddress.Port != port) Http = new HttpClient { BaseAddress = new Uri($"http://127.0.0.1:{port}") };
        // Each test starts logged in, so the admin/1234 login must succeed on the fresh database.
        var (kod, json) = Istek(HttpMethod.Post, "/api/teklif/login", null, new { username = "admin", password = "1234" });
        Assert.Equal(HttpStatusCode.OK, kod);
        return json.GetProperty("token").GetString();
    }

    private static (HttpStatusCode Kod, JsonElement Json) Istek(HttpMethod yontem, string yol, string token, object govde = null)
    {
        // A relative path, resolved against the client's BaseAddress.
        var req = new HttpRequestMessage(yontem, yol);
        if (token != null) req.Headers.Add("X-Auth-Token", token);
        if (govde != null) req.Content = new StringContent(JsonSerializer.Serialize(govde), Encoding.UTF8, "application/json");
        using var resp = Http.SendAsync(req).GetAwaiter().GetResult();
        string metin = resp.Content.ReadAsStringAsync().GetAwaiter().GetResult();
        // Every response body must be JSON, error replies included.
        return (resp.StatusCode, JsonDocument.Parse(metin).RootElement.Clone());
    }

    /// <summary>
    /// A GET that fails the test unless the status is 200.
    /// </summary>
    private static JsonElement Al(string yol, string token)
    {
        var (kod, json) = Istek(HttpMethod.Get, yol, token);
        Assert.Equal(HttpStatusCode.OK, kod);
        return json;
    }

    /// <summary>
    /// A POST that fails the test unless the status equals beklenen, which is 200 by default; a
    /// refusal is checked by passing 400.
    /// </summary>
    private static JsonElement Gonder(string yol, string token, object govde, HttpStatusCode beklenen = HttpStatusCode.OK)
    {
        var (kod, json) = Istek(HttpMethod.Post, yol, token, govde);
        Assert.Equal(beklenen, kod);
        return json;
    }

    private static int Stok(string ad, string barkod, decimal alis, decimal satis)
    {
        // Finds or creates the card by name with its sale price and barcode, then sets the
        // purchase price directly in SQL. The decimal is written into the statement as text, so
        // 80m becomes 80.
        int id = StokDepoServisi.StokIdBulVeyaOlustur(ad, satis, 1m, barkod);
        TestDb.Scalar($"UPDATE Stoklar SET AlisFiyati = {alis} WHERE StokID = {id}");
        return id;
    }

    /// <summary>
    /// A second active warehouse that is not the default, used as a transfer target away from
    /// warehouse 1.
    /// </summary>
    private static int YanDepo() => Convert.ToInt32(TestDb.Scalar("INSERT INTO Depolar (DepoKodu, DepoAdi, VarsayilanMi, AktifMi) OUTPUT INSERTED.DepoID VALUES ('DEP-02', 'YAN DEPO', 0, 1)"));

    [Fact]
    public void PickListsComeFromTheDatabaseAndTheSavedParameters()
    {
        string t = Hazirla();
        TestDb.Scalar("INSERT INTO Cariler (CariKodu, AdSoyad) VALUES ('M000001', 'AHMET YILMAZ')");
        int un = Stok("TEST UN 5 KG", "8690000000222", 80m, 100m);
        // One entry of 10 units at 80, which the product list must report as stokMiktari.
        StokDepoServisi.StokHareketiKaydet(un, 0, "GİRİŞ", "Alış Fatura", 10, 80m, 800m, 1m, null, null, null, "alış", 1);
        var p = SistemParametreleri.Yukle();
        p.SahaSabitFiyatKullan = true;
        // The saved flag must come back through the parameters route.
        SistemParametreleri.Kaydet(p);

        var musteri = Al("/api/teklif/musteriler", t).GetProperty("items");
        // The fresh database holds no other account, so the list has exactly this one.
        Assert.Equal("AHMET YILMAZ", Assert.Single(musteri.EnumerateArray()).GetProperty("adSoyad").GetString());
        var urun = Assert.Single(Al("/api/teklif/urunler", t).GetProperty("items").EnumerateArray());
        Assert.Equal(10m, urun.GetProperty("stokMiktari").GetDecimal());
        Assert.Equal("8690000000222", urun.GetProperty("barkodlar")[0].GetProperty("barkod").GetString());
        Assert.True(Al("/api/teklif/parametreler", t).GetProperty("sahaSabitFiyatKullan").GetBoolean());
        // On a fresh database, the first warehouse in the list is MERKEZ DEPO.
        Assert.Equal("MERKEZ DEPO", Al("/api/depo/liste", t).GetProperty("items")[0].GetProperty("depoAdi").GetString());
    }

    [Fact]
    public void FieldOrderApprovedToLoadingIsDeliveredPartlyThenFully()
    {
        string t = Hazirla();
        int un = Stok("TEST UN 5 KG", "8690000000222", 80m, 100m);
        // An offer without lines is refused with 400.
        Gonder("/api/teklif/olustur", t, new { musteriAdi = "Ahmet Yılmaz" }, HttpStatusCode.BadRequest);
        int teklifId = Gonder("/api/teklif/olustur", t, new { musteriAdi = "Ahmet Yılmaz", odemeTuru = "Veresiye",
            kalemler = new[] { new { stokId = un, urunAdi = "TEST UN 5 KG", miktar = 5, birimFiyat = 100 } } }).GetProperty("teklifId").GetInt32();

        // The desktop's Bekleyen Teklifler approval, sending the order to the loading point.
        Assert.True(SahaSiparisYonetimi.TeklifOnayla(teklifId, "Veresiye", 0m, false, 0m, true, "admin").OK);
        // The approval puts exactly one order on the loading queue.
        var emir = Assert.Single(Al("/api/teklif/yukleme-bekleyenler", t).GetProperty("items").EnumerateArray());
        int emirId = emir.GetProperty("emirId").GetInt32(), kalemId = emir.GetProperty("kalemler")[0].GetProperty("emirKalemId").GetInt32();

        // Delivering 2 of the line's 5 units leaves 3 to load.
        Gonder("/api/teklif/teslim-et", t, new { emirId, kalemler = new[] { new { emirKalemId = kalemId, teslimMiktar = 2 } } });
        var yukleme = Al($"/api/teklif/detay/{teklifId}", t).GetProperty("yukleme")[0];
        Assert.Equal(2m, yukleme.GetProperty("teslimEdilenMiktar").GetDecimal());
        Assert.Equal(3m, yukleme.GetProperty("kalanMiktar").GetDecimal());

        // Sent with only emirId, the delivery covers every remaining unit, so kalanMiktar drops to
        // 0 and the order leaves the queue.
        Assert.Equal(0m, Gonder("/api/teklif/teslim-et", t, new { emirId }).GetProperty("kalanMiktar").GetDecimal());
        Assert.Empty(Al("/api/teklif/yukleme-bekleyenler", t).GetProperty("items").EnumerateArray());
        var teslimler = Al("/api/teklif/teslim-edilenler", t).GetProperty("items");
        // The two deliveries become two receipts: 3 × 100 = 300 and 2 × 100 = 200. Sorting makes
        // the check independent of the order the route returns.
        Assert.Equal(new[] { 300m, 200m }, teslimler.EnumerateArray().Select(x => x.GetProperty("toplamTutar").GetDecimal()).OrderByDescending(x => x));
    }

    [Fact]
    public void PartOfADeliveryTakenBackWithoutItsLineIdGoesBackToLoading()
    {
        string t = Hazirla();
        int un = Stok("TEST UN 5 KG", "8690000000222", 80m, 100m);
        int teklifId = Gonder("/api/teklif/olustur", t, new { musteriAdi = "Ahmet Yılmaz", odemeTuru = "Veresiye",
            kalemler = new[] { new { stokId = un, urunAdi = "TEST UN 5 KG", miktar = 5, birimFiyat = 100 } } }).GetProperty("teklifId").GetInt32();
        Assert.True(SahaSiparisYonetimi.TeklifOnayla(teklifId, "Veresiye", 0m, false, 0m, true, "admin").OK);
        var emir = Assert.Single(Al("/api/teklif/yukleme-bekleyenler", t).GetProperty("items").EnumerateArray());
        int emirId = emir.GetProperty("emirId").GetInt32(), kalemId = emir.GetProperty("kalemler")[0].GetProperty("emirKalemId").GetInt32();
        Gonder("/api/teklif/teslim-et", t, new { emirId, kalemler = new[] { new { emirKalemId = kalemId, teslimMiktar = 2 } } });
        // The delivery group number ties the 2 delivered units to the take-back below.
        string grupNo = TestDb.Scalar($"SELECT TeslimatGrupNo FROM TeslimatHareketleri WHERE EmirKalemID = {kalemId}").ToString();

        // The take-back line carries no HareketID, only the product name, and returns 1 of the 2
        // delivered units.
        var iade = new List<TeslimatYonetimi.TeslimKalemModel> { new TeslimatYonetimi.TeslimKalemModel { UrunAdi = "TEST UN 5 KG", SiparisMiktar = 2, TeslimMiktar = 1, BirimFiyat = 100 } };
        Assert.True(TeslimatYonetimi.KismiTeslimatiGeriAlByGrupNo(grupNo, iade, "admin", out string hata), hata);
        var yukleme = Al($"/api/teklif/detay/{teklifId}", t).GetProperty("yukleme")[0];
        Assert.Equal(1m, yukleme.GetProperty("teslimEdilenMiktar").GetDecimal());
        // Taking 1 back leaves 1 delivered and 4 waiting, out of the 5 ordered.
        Assert.Equal(4m, yukleme.GetProperty("kalanMiktar").GetDecimal());
    }

    /// <summary>Two loading-point movements of one account, delivered together as the Yükleme Noktası's "Kalanların Tümünü Teslim Et" does.</summary>
    internal static (int A, int B) IkiHareketTeslimEt()
    {
        // The account is created directly in SQL, with a type and an active flag; no server is
        // involved.
        int cari = Convert.ToInt32(TestDb.Scalar("INSERT INTO Cariler (AdSoyad, CariTipi, AktifMi) OUTPUT INSERTED.CariID VALUES (N'AHMET YILMAZ', N'Müşteri', 1)"));
        // Each movement is a debit of miktar × fiyat with its whole quantity still to deliver, so
        // TEST CAY comes to 5 × 50 = 250 and TEST SEKER to 3 × 30 = 90.
        int Hareket(string ad, decimal miktar, decimal fiyat) => Convert.ToInt32(TestDb.Scalar($@"INSERT INTO CariHareketler (CariID, IslemTipi, Aciklama, Miktar, BirimFiyat, Tutar, KalanTeslimMiktar, TeslimAciklama)
            OUTPUT INSERTED.HareketID VALUES ({cari}, N'Borç', N'{ad} - Yükleme Noktasına Gönderildi', {miktar}, {fiyat}, {miktar * fiyat}, {miktar}, N'(Yükleme Noktasına Gönderildi) - kalan {miktar}')"));
        int a = Hareket("TEST CAY", 5, 50), b = Hareket("TEST SEKER", 3, 30);
        var kalemler = new List<TeslimatYonetimi.TeslimKalemModel>
        {
            new TeslimatYonetimi.TeslimKalemModel { HareketID = a, UrunAdi = "TEST CAY", SiparisMiktar = 5, TeslimMiktar = 5, BirimFiyat = 50 },
            new TeslimatYonetimi.TeslimKalemModel { HareketID = b, UrunAdi = "TEST SEKER", SiparisMiktar = 3, TeslimMiktar = 3, BirimFiyat = 30 },
        };
        // Both movements are delivered in full by one call.
        Assert.True(TeslimatYonetimi.TeslimatYap("", "admin", kalemler, out string hata), hata);
        return (a, b);
    }

    [Fact]
    public void SecondOfTwoMovementsDeliveredTogetherTakenBackLeavesOnlyTheFirstInTheDeliveryReceipts()
    {
        // Only the database is needed here, so the server and the login are skipped.
        TestDb.Fresh();
        var (a, b) = IkiHareketTeslimEt();

        // The account statement's "Teslimatı Geri Al" on the second movement.
        Assert.True(TeslimatYonetimi.TeslimatiGeriAlByHareketId(b, out string hata), hata);
        // The taken-back movement has all 3 units to deliver again, while the first one stays
        // fully delivered.
        Assert.Equal(3m, Convert.ToDecimal(TestDb.Scalar($"SELECT KalanTeslimMiktar FROM CariHareketler WHERE HareketID = {b}")));
        Assert.Equal(0m, Convert.ToDecimal(TestDb.Scalar($"SELECT KalanTeslimMiktar FROM CariHareketler WHERE HareketID = {a}")));
        // Only TEST CAY's 5 units and 5 × 50 = 250 may remain in the 'Teslim Edilen' receipt
        // lines. The || concatenation is SQLite's.
        Assert.Equal("5|250", TestDb.Scalar(@"SELECT CAST(SUM(fk.Miktar) AS INTEGER) || '|' || CAST(SUM(fk.ToplamTutar) AS INTEGER) FROM FisKalemleri fk
            JOIN Fisler f ON f.FisID = fk.FisID WHERE f.FisTuru = 'Teslim Edilen'"));
    }

    [Fact]
    public void BarcodeLookupResolvesTheCardAndTheAccountsLastPrice()
    {
        string t = Hazirla();
        Stok("TEST UN 5 KG", "8690000000222", 80m, 100m);
        int cari = Convert.ToInt32(TestDb.Scalar("INSERT INTO Cariler (AdSoyad) OUTPUT INSERTED.CariID VALUES ('AHMET YILMAZ')"));
        // A past debit of 1 unit at 92 for this account, below the card's sale price of 100.
        TestDb.Scalar($"INSERT INTO CariHareketler (CariID, IslemTipi, Aciklama, Miktar, BirimFiyat, Tutar) VALUES ({cari}, 'Borç', 'TEST UN 5 KG', 1, 92, 92)");
        var p = SistemParametreleri.Yukle();
        p.SahaSabitFiyatKullan = false; // the field pricing rule: each account's last price
        SistemParametreleri.Kaydet(p);

        Assert.Equal("TEST UN 5 KG", Al("/api/barkod/ara?barkod=8690000000222", t).GetProperty("stokAdi").GetString());
        // A barcode that no card holds gives 404.
        Assert.Equal(HttpStatusCode.NotFound, Istek(HttpMethod.Get, "/api/stok/barkod-ara/1111111111111", t).Kod);
        // With fixed pricing off, the price for this account is its last price, 92, not the card's
        // 100.
        Assert.Equal(92m, Al($"/api/stok/fiyat-sorgula?barkod=8690000000222&cariId={cari}", t).GetProperty("fiyat").GetDecimal());
    }

    [Fact]
    public void CardSavedWithABarcodeOfAnotherCardInItsListIsRefusedAndTheOtherCardKeepsIt()
    {
        string t = Hazirla();
        int seker = Stok("TEST SEKER", "8690000000222", 25m, 30m);
        // The second barcode belongs to TEST SEKER as a box of 12.
        TestDb.Scalar($"INSERT INTO StokBarkodlari (StokID, Barkod, Birim, Carpan, VarsayilanMi) VALUES ({seker}, '8690000000333', 'Koli', 12, 0)");

        // The new card lists 333 with a factor of 6, which collides with TEST SEKER's barcode.
        var cevap = Gonder("/api/stok/kaydet", t, new { stokAdi = "TEST UN", barkod = "8690000000444", barkodlar = new[] {
            new { barkod = "8690000000444", birim = "Adet", carpan = 1 }, new { barkod = "8690000000333", birim = "Koli", carpan = 6 } } }, HttpStatusCode.BadRequest);
        Assert.Contains("TEST SEKER", cevap.GetProperty("message").GetString());
        // TEST SEKER still owns 333, with its factor of 12 unchanged.
        Assert.Equal($"{seker}|12", TestDb.Scalar("SELECT StokID || '|' || CAST(Carpan AS INTEGER) FROM StokBarkodlari WHERE Barkod = '8690000000333'"));
        // No card was created, so the refusal leaves nothing half saved.
        Assert.Equal(0L, Convert.ToInt64(TestDb.Scalar("SELECT COUNT(*) FROM Stoklar WHERE StokAdi = 'TEST UN'")));
    }

    [Fact]
    public void AccountCardsAreAddedDeactivatedAndDeletedWithTheScreensChecks()
    {
        string t = Hazirla();
        // An account without a name is refused.
        Gonder("/api/cari/ekle", t, new { telefon = "555" }, HttpStatusCode.BadRequest);
        var yeni = Gonder("/api/cari/ekle", t, new { adSoyad = "Yeni Bakkal", telefon = "05551112233" });
        int id = yeni.GetProperty("cariId").GetInt32();
        // The first account code on a fresh database is M000001.
        Assert.Equal("M000001", yeni.GetProperty("cariKodu").GetString());
        // A second account with an existing code is refused.
        Gonder("/api/cari/ekle", t, new { adSoyad = "Başka", cariKodu = "M000001" }, HttpStatusCode.BadRequest);
        Assert.Equal("05551112233", Al($"/api/cari/getir/{id}", t).GetProperty("telefon").GetString());

        TestDb.Scalar($"INSERT INTO CariHareketler (CariID, IslemTipi, Aciklama, Tutar) VALUES ({id}, 'Borç', 'VERESİYE', 50)");
        // An account that has movements can't be deleted.
        Gonder("/api/cari/sil", t, new { cariId = id }, HttpStatusCode.BadRequest);
        Gonder($"/api/cari/pasif-yap/{id}", t, new { });
        // The only account is passive now, so the list comes back empty.
        Assert.Empty(Al("/api/cari/liste", t).GetProperty("items").EnumerateArray());

        TestDb.Scalar($"DELETE FROM CariHareketler WHERE CariID = {id}");
        // Once its movements are gone, the same delete goes through and removes the row.
        Gonder("/api/cari/sil", t, new { cariId = id });
        Assert.Equal(0L, Convert.ToInt64(TestDb.Scalar($"SELECT COUNT(*) FROM Cariler WHERE CariID = {id}")));
    }

    [Fact]
    public void CountSentFromTheFieldWaitsInMobilSayimlariForTheOffice()
    {
        string t = Hazirla();
        int un = Stok("TEST UN 5 KG", "8690000000222", 80m, 100m);
        // A count without lines is refused.
        Gonder("/api/mobilsayim/kaydet", t, new { depoId = 1 }, HttpStatusCode.BadRequest);
        int sayimId = Gonder("/api/mobilsayim/kaydet", t, new { depoId = 1, sayimModu = "Miktarlı",
            kalemler = new object[] { new { barkod = "8690000000222", sayilanMiktar = 10 } } }).GetProperty("sayimId").GetInt32();

        // What frmMobilSayimListesi lists and loads into the Depo Sayım Fişi.
        Assert.Equal("Bekliyor|MERKEZ DEPO|1", TestDb.Scalar($"SELECT Durum || '|' || DepoAdi || '|' || ToplamKalem FROM tblMobilSayimlari WHERE SayimID = {sayimId}"));
        // The barcode resolves to the card, so the line stores its StokID and name along with the
        // counted 10.
        Assert.Equal(10m, Convert.ToDecimal(TestDb.Scalar($"SELECT SayilanMiktar FROM tblMobilSayimKalemleri WHERE SayimID = {sayimId} AND StokID = {un} AND UrunAdi = 'TEST UN 5 KG'")));
        // The lines are also kept as JSON on the header row.
        Assert.Contains("\"sayilanMiktar\":10", (string)TestDb.Scalar($"SELECT KalemlerJson FROM tblMobilSayimlari WHERE SayimID = {sayimId}"));
        // The field list returns this count as its only item.
        Assert.Equal(sayimId, Assert.Single(Al("/api/mobilsayim/liste", t).GetProperty("items").EnumerateArray()).GetProperty("sayimId").GetInt32());
    }

    [Fact]
    public void TransferFromTheFieldIsAMobileReceiptThatMovesTheBalances()
    {
        string t = Hazirla();
        int un = Stok("TEST UN 5 KG", "8690000000222", 80m, 100m);
        // 10 units enter warehouse 1 at 80 before the transfer.
        StokDepoServisi.StokHareketiKaydet(un, 1, "GİRİŞ", "Alış Fatura", 10, 80m, 800m, 1m, null, null, null, "alış", 1);
        int yan = YanDepo();
        // A transfer whose source and target are the same warehouse is refused.
        Gonder("/api/depotransfer/kaydet", t, new { kaynakDepoId = 1, hedefDepoId = 1, kalemler = new[] { new { stokId = un, miktar = 4 } } }, HttpStatusCode.BadRequest);
        // Here the item is given by barcode; in the refused call above it was given by stokId.
        Gonder("/api/depotransfer/kaydet", t, new { kaynakDepoId = 1, hedefDepoId = yan, kalemler = new[] { new { barkod = "8690000000222", miktar = 4 } } });

        var depolar = Al($"/api/depotransfer/stok-bakiye?stokId={un}", t).GetProperty("depolar").EnumerateArray().ToDictionary(d => d.GetProperty("depoId").GetInt32(), d => d.GetProperty("bakiye").GetDecimal());
        // 10 − 4 = 6 units stay in warehouse 1.
        Assert.Equal(6m, depolar[1]);
        // 4 units reach the side warehouse. The receipt checked next is valued at the purchase
        // price, 4 × 80 = 320, and is filed under warehouse 1 as its DepoID.
        Assert.Equal(4m, depolar[yan]);
        // frmMobilTransferListesi's "Sadece Mobilden Gelenler" filter.
        Assert.Equal(1L, Convert.ToInt64(TestDb.Scalar("SELECT COUNT(*) FROM Fisler WHERE FisTuru = 'Depo Transferi' AND DepoID = 1 AND Aciklama LIKE '%Mobil%' AND GenelToplam = 320")));
    }
}
