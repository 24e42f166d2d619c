/*
 * Drives three flows: the mobile API's router taking an external quote to pending, the log screen
 * opening the receipt that a log row names, and an edited built-in label template surviving a
 * template listing. Yonlendir turns one POST into a real HTTP round trip. It starts an
 * HttpListener on a free loopback port, sends the request without waiting, takes the listener's
 * context, and hands the context's request and response, with a fresh database connection, to
 * MobilApiExtSunucusu.TryHandleAsync. It then returns the status code and JSON the client
 * received. The token from the login call is passed to the next call in the X-Auth-Token header.
 */
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.Json;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraReports.UI;
using LORBETOR._4;
using Xunit;

namespace LORBETOR.Tests;

/// <summary>An external quote taken to pending, the log screen's jump to a receipt, an edited built-in label template.</summary>
[Collection("db")]
public class SlipTests
{
    private static readonly HttpClient Http = new HttpClient();

    /// <summary>One POST answered by the API's router, as MobilApiSunucusu.HandleApiRequest hands it a request and an open connection.</summary>
    private static (HttpStatusCode Kod, JsonElement Json) Yonlendir(string yol, object govde, string token = null)
    {
        // Binding to port 0 lets the system choose a free port, which is read back and released
        // for the HttpListener below.
        var bos = new TcpListener(IPAddress.Loopback, 0);
        bos.Start();
        int port = ((IPEndPoint)bos.LocalEndpoint).Port;
        bos.Stop();
        var dinleyici = new HttpListener();
        dinleyici.Prefixes.Add($"http://127.0.0.1:{port}/");
        dinleyici.Start();
        try
        {
            var req = new HttpRequestMessage(HttpMethod.Post, $"http://127.0.0.1:{port}{yol}")
            { Content = new StringContent(JsonSerializer.Serialize(govde), Encoding.UTF8, "application/json") };
            if (token != null) req.Headers.Add("X-Auth-Token", token);
            // The send is started but not awaited, so GetContext on this same thread can receive
            // it. Awaiting the send first would block, since no one would yet be answering.
            var yanit = Http.SendAsync(req);
            var ctx = dinleyici.GetContext();
            // A true result means the router claimed the path. Otherwise the assert fails the
            // test.
            using (var conn = TestDb.Open())
                Assert.True(MobilApiExtSunucusu.TryHandleAsync(ctx.Request.Url.AbsolutePath, ctx.Request, ctx.Response, conn).GetAwaiter().GetResult());
            using var r = yanit.GetAwaiter().GetResult();
            // Clone detaches the root element from the JsonDocument, so the element stays usable
            // after this method returns.
            return (r.StatusCode, JsonDocument.Parse(r.Content.ReadAsStringAsync().GetAwaiter().GetResult()).RootElement.Clone());
        }
        finally { dinleyici.Close(); }
    }

    [Fact]
    public void ExternalQuoteIsTakenToPendingThroughTheApi()
    {
        TestDb.Fresh();
        TestLisans.DenemeBaslat();
        // The quote is external, has no account (BilgiCarisizHariciMi true), and has one line of 2
        // × 10 = 20.
        int id = SahaSiparisYonetimi.TeklifOlustur(new SahaSiparisYonetimi.TeklifOlusturRequest
        {
            TeklifTuru = "HariciTeklif", MusteriAdi = "AYŞE KAYA", BilgiCarisizHariciMi = true,
            Kalemler = { new SahaSiparisYonetimi.TeklifKalemDto { UrunAdi = "DEFTER", Miktar = 2, BirimFiyat = 10, ToplamTutar = 20 } }
        }).OlusanTeklifID;
        string token = Yonlendir("/api/teklif/login", new { username = "admin", password = "1234" }).Json.GetProperty("token").GetString();

        var (kod, json) = Yonlendir("/api/harici-teklif/islem", new { fisId = id, kaynakTipi = "SAHA_TEKLIF", islem = "BekleyeneAl" }, token);

        Assert.Equal(HttpStatusCode.OK, kod);
        Assert.True(json.GetProperty("basarili").GetBoolean());
        // BekleyeneAl turns the quote into a pending one with BelgeTipi 'Bekleyen Teklif' and
        // clears the no-account flag to 0.
        Assert.Equal("BekleyenTeklif|Bekleyen Teklif|0",
            TestDb.Scalar($"SELECT TeklifTuru || '|' || BelgeTipi || '|' || BilgiCarisizHariciMi FROM SahaTeklifleri WHERE TeklifID = {id}"));
    }

    [Fact]
    public void LogRowOfAReceiptOpensThatReceipt()
    {
        const string fisNo = "FIS-20260101120000";
        var basliklar = new List<string>();
        string yuklenen = null;
        Ekran.Calistir(basliklar, null, () =>
        {
            using (var conn = TestDb.Open())
            using (var cmd = new SqlCommand(@"INSERT INTO Fisler (FisTuru, FisNo, GenelToplam) VALUES (N'Satış Fatura', @no, 12);
                INSERT INTO SistemLoglari (KullaniciID, IslemTipi, Ekran, Aciklama) VALUES (1, N'Fiş İşlemi', N'Satış Fatura', @acik)", conn))
            {
                cmd.Parameters.AddWithValue("@no", fisNo);
                // As frmFisGiris logs a saved receipt.
                cmd.Parameters.AddWithValue("@acik", $"Satış Fatura kaydedildi. Fiş No: {fisNo}, Tutar: 12,00 TL");
                cmd.ExecuteNonQuery();
            }
            var ana = new AnaForm();
            ana.Show();
            var frm = new frmLoglar { MdiParent = ana };
            frm.Show();
            Ekran.Pompala(1000);
            var gv = Ekran.Alan<GridView>(frm, "gvLoglar");
            // Focuses the row whose detail holds the Fiş No text logged above. The handler is then
            // invoked directly with a null sender and null arguments.
            gv.FocusedRowHandle = Enumerable.Range(0, gv.RowCount).First(i => gv.GetRowCellValue(i, "İşlem Detayı").ToString().Contains("Fiş No"));
            typeof(frmLoglar).GetMethod("RepoBtnIslemeGit_ButtonClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(frm, new object[] { null, null });
            Ekran.Pompala(500);
            // Single requires the jump to open exactly one receipt form, and that form's receipt
            // number must be the one named in the log text.
            var fis = Application.OpenForms.OfType<frmFisGiris>().Single();
            yuklenen = Ekran.Alan<DevExpress.XtraEditors.TextEdit>(fis, "txtFisNo").Text;
            ana.Dispose();
        });

        // This is the collection overload, so it matches whole captions: only a dialog titled
        // exactly Uyarı fails it.
        Assert.DoesNotContain("Uyarı", basliklar);
        Assert.Equal(fisNo, yuklenen);
    }

    [Fact]
    public void EditedBuiltInLabelTemplateSurvivesTheListing()
    {
        // The first listing leaves the built-in Standart_50x30mm template on disk, which the load
        // below reads.
        BarkodRaporYardimcisi.GetSablonlar();
        string yol = Path.Combine(BarkodRaporYardimcisi.BarkodSablonKlasoru, "Standart_50x30mm.repx");
        try
        {
            // Saved as the designer's Kaydet does: the layout loaded, a label added, the layout written back.
            var rapor = new XtraReport();
            rapor.LoadLayoutFromXml(yol);
            rapor.Bands[BandKind.Detail].Controls.Add(new XRLabel { Text = "KAMPANYA", LocationF = new System.Drawing.PointF(0, 0), SizeF = new System.Drawing.SizeF(100, 20) });
            rapor.SaveLayoutToXml(yol);

            // Listing again must keep the edited file, so KAMPANYA is still in it.
            BarkodRaporYardimcisi.GetSablonlar();
            Assert.Contains("KAMPANYA", File.ReadAllText(yol));

            // A page-sized band (the broken form the check is for) is still rebuilt.
            File.WriteAllText(yol, File.ReadAllText(yol).Replace("HeightF=\"280\"", "HeightF=\"2794\""));
            // After the band height is changed from 280 to 2794, the listing rewrites the template
            // and the added label is gone.
            BarkodRaporYardimcisi.GetSablonlar();
            Assert.DoesNotContain("KAMPANYA", File.ReadAllText(yol));
        }
        finally { File.Delete(yol); }
    }
}
