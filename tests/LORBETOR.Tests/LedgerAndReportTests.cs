/*
 * Checks that money and stock movements entered through the program's screens and services are
 * counted once in the day-end Z report, the dashboard, the report tree's transaction list and the
 * depot statement. It also covers the PDF statement, a cheque endorsement and files served by the
 * mobile API. Most tests seed data, fill and save an entry form through its own buttons, then open
 * a report and read its fields or labels by name through Ekran.Alan. HareketGir wraps that
 * fill-and-save step. Two tests skip Ekran.Calistir and call a service or HTTP endpoint directly.
 */
using System.Globalization;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using LORBETOR._4;
using Xunit;

namespace LORBETOR.Tests;

/// <summary>Collections, cheques and sales on account counted once in the Z report, the dashboard payments and the transaction list footer; the Z report's closing cash; the PDF statement; a cheque endorsed to a supplier; the depot statement filtered by type; static files of the mobile API.</summary>
[Collection("db")]
public class LedgerAndReportTests
{
    /// <summary>A cash collection of 300 (customer row plus its cash mirror) and a company note of 500, in the day's Z report.</summary>
    [Fact]
    public void ZReportCountsACashCollectionOnceAndShowsCompanyNotes()
    {
        var basliklar = new List<string>();
        decimal nakit = 0, tahsilat = 0, senet = 0, kasa = 0;
        Ekran.Calistir(basliklar, "No", () =>
        {
            int cari = Convert.ToInt32(TestDb.Scalar("INSERT INTO Cariler (CariKodu, AdSoyad, CariTipi, AktifMi) OUTPUT INSERTED.CariID VALUES ('M000001', 'Deneme Ticaret', 'Müşteri', 1)"));
            var frm = new frmHareketGirDegistirSil(cari, "Müşteri", -1, true);
            frm.Show();
            Ekran.Pompala(500);
            // Only the amount is filled before saving through the form's own button.
            Ekran.Alan<TextEdit>(frm, "txtFiyat").Text = "300";
            Ekran.Alan<SimpleButton>(frm, "btnKaydet").PerformClick();
            Ekran.Pompala(500);
            frm.Dispose();
            // The company note takes its portfolio number from the service and is expected in
            // _verilenSenetler.
            CekSenetServisi.SenetKaydet(new SenetModel { SenetTuru = "Firma Senedi", SenetNo = "F-1", Tutar = 500m, Borclu = "Firma", PortfoyNo = CekSenetServisi.SonrakiSenetPortfoyNoUret() });

            // Opened without a date argument, unlike the next-day report in a later test, and its
            // totals are read once the pump has let it load.
            var z = new frmGunSonuZRaporu();
            z.Show();
            Ekran.Pompala(500);
            (nakit, tahsilat, senet, kasa) = (Ekran.Alan<decimal>(z, "_nakitTahsilat"), Ekran.Alan<decimal>(z, "_toplamTahsilat"), Ekran.Alan<decimal>(z, "_verilenSenetler"), Ekran.Alan<decimal>(z, "_kapanisKasaMevcudu"));
            z.Dispose();
        });

        Assert.DoesNotContain(basliklar, b => b.Contains("Hata"));
        // Two rows of 300, the customer's row and its cash mirror, are stored, yet cash and total
        // collection are both 300, so the mirror is not added again. The closing cash of 300
        // leaves out the note's 500.
        Assert.Equal(2L, Convert.ToInt64(TestDb.Scalar("SELECT COUNT(*) FROM CariHareketler WHERE Tutar = 300")));
        Assert.Equal((300m, 300m, 500m, 300m), (nakit, tahsilat, senet, kasa));
    }

    /// <summary>A Hızlı Satış of 3 × 100 on account counts once in the Z report, a debit of 500 entered on an account counts too.</summary>
    [Fact]
    public void ZReportCountsAQuickSaleOnAccountOnceAndADirectDebit()
    {
        var basliklar = new List<string>();
        (decimal ciro, int adet) z = default;
        Ekran.Calistir(basliklar, "No", () =>
        {
            int cari = Convert.ToInt32(TestDb.Scalar("INSERT INTO Cariler (CariKodu, AdSoyad, CariTipi, AktifMi) OUTPUT INSERTED.CariID VALUES ('M000001', 'Deneme Ticaret', 'Müşteri', 1)"));
            int cari2 = Convert.ToInt32(TestDb.Scalar("INSERT INTO Cariler (CariKodu, AdSoyad, CariTipi, AktifMi) OUTPUT INSERTED.CariID VALUES ('M000002', 'Örnek Yapı', 'Müşteri', 1)"));
            // Price 100 and barcode 8690000000222. The "3*" in front of the barcode below gives 3
            // units, 3 × 100 = 300.
            StokDepoServisi.StokIdBulVeyaOlustur("TEST ÇİMENTO", 100m, 0m, "8690000000222");
            var hs = new frmHizliSatis();
            hs.Show();
            Ekran.Pompala(1000);
            var barkod = Ekran.Alan<TextEdit>(hs, "txtBarkod");
            barkod.Text = "3*8690000000222";
            // Enter is simulated by calling the private KeyDown handler directly.
            typeof(frmHizliSatis).GetMethod("TxtBarkod_KeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(hs, new object[] { barkod, new KeyEventArgs(Keys.Enter) });
            // The sale is tied to the customer by writing the private fields _seciliCariId and
            // _seciliCariAdi directly.
            typeof(frmHizliSatis).GetField("_seciliCariId", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(hs, cari);
            typeof(frmHizliSatis).GetField("_seciliCariAdi", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(hs, "Deneme Ticaret");
            // The same call with "Nakit" makes the cash sale in a later test.
            hs.SatisTamamla("Veresiye");
            Ekran.Pompala(500);
            hs.Dispose();
            // The second customer gets a direct movement of 500 with a description. Here the last
            // constructor argument is false, where the collection entries pass true.
            var frm = new frmHareketGirDegistirSil(cari2, "Müşteri", -1, false);
            frm.Show();
            Ekran.Pompala(500);
            Ekran.Alan<TextEdit>(frm, "txtAciklama").Text = "ELDEN SATIŞ";
            Ekran.Alan<TextEdit>(frm, "txtFiyat").Text = "500";
            Ekran.Alan<SimpleButton>(frm, "btnKaydet").PerformClick();
            Ekran.Pompala(500);
            frm.Dispose();

            var rapor = new frmGunSonuZRaporu();
            rapor.Show();
            Ekran.Pompala(500);
            z = (Ekran.Alan<decimal>(rapor, "_toplamCiro"), Ekran.Alan<int>(rapor, "_satisFisAdedi"));
            rapor.Dispose();
        });

        Assert.DoesNotContain(basliklar, b => b.Contains("Hata"));
        // Turnover 800 = 300 from the sale + 500 from the direct debit, over 2 receipts. Counting
        // the sale's account row again would give 1100 and 3.
        Assert.Equal((800m, 2), z);
    }

    /// <summary>Under Mono the C:\ roots of the mobile API never hold the path: a file under AppDir/wwwroot is still served.</summary>
    [Fact]
    public async Task MobileApiServesWwwrootFilesAndTheSetupDownload()
    {
        // Runs outside Calistir: the database is reset and a trial started before the server is
        // used.
        TestDb.Fresh();
        TestLisans.DenemeBaslat();
        // Binding to port 0 lets the OS choose a free port, which is read and released at once so
        // the server can take it.
        var bos = new TcpListener(IPAddress.Loopback, 0);
        bos.Start();
        int port = ((IPEndPoint)bos.LocalEndpoint).Port;
        bos.Stop();
        // The server is started only if it is not running, then polled up to 100 times at 100 ms,
        // about 10 seconds. The loop ends as soon as CalisiyorMu is true.
        if (!MobilApiSunucusu.CalisiyorMu) MobilApiSunucusu.Baslat(port);
        for (int i = 0; i < 100 && !MobilApiSunucusu.CalisiyorMu; i++) Thread.Sleep(100);
        // Another test class may have started the server already: its own port is the one listened on.
        var dinleyici = (HttpListener)typeof(MobilApiSunucusu).GetField("_listener", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        port = new Uri(dinleyici.Prefixes.First().Replace("*", "127.0.0.1")).Port;

        // wwwroot beside the test binaries gets a small script, and the first request must return
        // its exact text.
        string kok = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "wwwroot");
        Directory.CreateDirectory(kok);
        File.WriteAllText(Path.Combine(kok, "saha.js"), "var saha = 1;");
        // AllowAutoRedirect is off, so the 302 from /indir is seen rather than followed.
        using var http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }) { BaseAddress = new Uri($"http://127.0.0.1:{port}") };
        // The finally deletes wwwroot and every file written into it, even when an assertion
        // fails.
        try
        {
            Assert.Equal("var saha = 1;", await http.GetStringAsync("/saha.js"));
            // Before the setup file exists, /indir answers 302 Found with a Location ending in the
            // file's name.
            using (var r = await http.GetAsync("/indir"))
            {
                Assert.Equal(HttpStatusCode.Found, r.StatusCode);
                Assert.EndsWith("/VELRELOR_v1.4_Pro_Setup.exe", r.Headers.Location.ToString());
            }
            // Once the file is written into wwwroot, the same path answers 200 with the file's
            // content.
            File.WriteAllText(Path.Combine(kok, "VELRELOR_v1.4_Pro_Setup.exe"), "MZ kurulum");
            using (var r = await http.GetAsync("/indir"))
            {
                Assert.Equal(HttpStatusCode.OK, r.StatusCode);
                Assert.Equal("MZ kurulum", await r.Content.ReadAsStringAsync());
            }
        }
        finally { Directory.Delete(kok, true); }
    }

    /// <summary>
    /// Account list → "WhatsApp ile Bakiye / Ekstre Gönder" → "PDF Ekstre Kopyala" for a supplier, after a customer's
    /// statement was open: the PDF holds the supplier's movements only.
    /// </summary>
    [Fact]
    public void PdfStatementFromTheListHoldsTheChosenAccountsMovements()
    {
        // The statement folder under My Documents is removed first, so exactly one
        // BETA_Ekstre_*.pdf can be in it at the end, as Single() requires.
        string klasor = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "VELRELOR_Ekstreler");
        if (Directory.Exists(klasor)) Directory.Delete(klasor, true);
        var basliklar = new List<string>();
        // Holds the forms whose PDF button has already been pressed.
        var basilan = new HashSet<Form>();
        // The WhatsApp box: its "PDF Ekstre" button is pressed once (outside the tick, which does not run again while its
        // handler waits), then every box is closed.
        Ekran.Calistir(basliklar, null, () =>
        {
            int alfa = Convert.ToInt32(TestDb.Scalar("INSERT INTO Cariler (CariKodu, AdSoyad, CariTipi, AktifMi) OUTPUT INSERTED.CariID VALUES ('M000001', 'ALFA', 'Müşteri', 1)"));
            int beta = Convert.ToInt32(TestDb.Scalar("INSERT INTO Cariler (CariKodu, AdSoyad, CariTipi, AktifMi) OUTPUT INSERTED.CariID VALUES ('T000001', 'BETA', 'Tedarikçi', 1)"));
            // ALFA gets a debit of 111 and BETA a credit of 222, each with a description that is
            // looked for in the PDF text.
            TestDb.Scalar($"INSERT INTO CariHareketler (CariID, IslemTipi, Tutar, Aciklama) VALUES ({alfa}, 'Borç', 111, 'ALFA SATIS'), ({beta}, 'Alacak', 222, 'BETA ALIS')");

            var frm = new frmCariYonetimi();
            frm.Show();
            Ekran.Pompala(800);
            // ALFA's statement is opened first and then left through btnGeri, before BETA is
            // chosen from the list.
            frm.CariSec(alfa);
            Ekran.Pompala(300);
            frm.btnGeri.PerformClick();
            Ekran.Alan<RadioGroup>(frm, "radioGroupFiltre").SelectedIndex = 0; // "Tümü"
            var gv = Ekran.Alan<DevExpress.XtraGrid.Views.Grid.GridView>(frm, "gvCariler");
            gv.FocusedRowHandle = gv.LocateByValue("CariID", beta);
            // The popup item whose caption starts with "WhatsApp" is clicked through BarItem's
            // non-public PerformClick, with BETA focused.
            var link = Ekran.Alan<PopupMenu>(frm, "popupCariler").ItemLinks.Cast<BarItemLink>().First(l => l.Item.Caption.StartsWith("WhatsApp"));
            typeof(BarItem).GetMethod("PerformClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(link.Item, new object[] { link });
            Ekran.Pompala(300);
            frm.Dispose();
        }, f =>
        {
            // For the form f passed in, looks among its controls for a WinForms Button whose text
            // starts with "PDF Ekstre".
            var pdf = Ekran.Kontroller(f).OfType<Button>().FirstOrDefault(b => b.Text.StartsWith("PDF Ekstre"));
            // HashSet.Add returns false for a form already in the set, so a box's button is
            // pressed at most once. Such forms, and forms without the button, get false.
            if (pdf == null || !basilan.Add(f)) return false;
            f.BeginInvoke(new Action(pdf.PerformClick));
            return true;
        });

        Assert.Contains("PDF Ekstre Kopyalandı", basliklar);
        // The PDF is read as text and searched for the two descriptions: BETA's must be in it and
        // ALFA's must not.
        string metin = File.ReadAllText(Directory.GetFiles(klasor, "BETA_Ekstre_*.pdf").Single());
        Assert.Contains("BETA ALIS", metin);
        Assert.DoesNotContain("ALFA SATIS", metin);
    }

    /// <summary>Çek Yönetimi → F4 → "Ciro Edildi" to a supplier, booked to the account as the box says: Borç (Ödeme).</summary>
    [Fact]
    public void ChequeEndorsedToASupplierIsBookedAsItsDebit()
    {
        // Runs without Calistir: the database is reset and the cheque service is called directly.
        TestDb.Fresh();
        int tedarikci = Convert.ToInt32(TestDb.Scalar("INSERT INTO Cariler (CariKodu, AdSoyad, CariTipi, AktifMi) OUTPUT INSERTED.CariID VALUES ('T000001', 'Deneme Tedarik', 'Tedarikçi', 1)"));
        // The cheque of 700 is saved with no CariID, so its account comes only from the
        // endorsement below.
        int cekId = CekSenetServisi.CekKaydet(new CekModel { CekNo = "0012345", Tutar = 700m, VadeTarihi = DateTime.Today.AddDays(30) });
        // cariyeIsle: true is what must leave the movement on the supplier that the query below
        // finds by account and amount.
        CekSenetServisi.CekDurumGuncelle(cekId, "Ciro Edildi", DateTime.Now, tedarikci, "", cariyeIsle: true);

        Assert.Equal("Borç", TestDb.Scalar($"SELECT IslemTipi FROM CariHareketler WHERE CariID = {tedarikci} AND Tutar = 700"));
    }

    /// <summary>A cash-book income of 2.000, a cash expense of 300 and a supplier payment of 1.000 on the Akış Paneli.</summary>
    [Fact]
    public void DashboardCountsTheCashExpenseButNotTheCashIncomeAsPayment()
    {
        var basliklar = new List<string>();
        string satir = null;
        Ekran.Calistir(basliklar, "No", () =>
        {
            // The cash account's ID is read rather than inserted, so a row of type Kasa must
            // already exist after the reset.
            int kasa = Convert.ToInt32(TestDb.Scalar("SELECT CariID FROM Cariler WHERE CariTipi = 'Kasa'"));
            int tedarikci = Convert.ToInt32(TestDb.Scalar("INSERT INTO Cariler (CariKodu, AdSoyad, CariTipi, AktifMi) OUTPUT INSERTED.CariID VALUES ('T000001', 'Deneme Tedarik', 'Tedarikçi', 1)"));
            // Cash-book income of 2000 and an expense of 300, then a supplier payment of 1000, all
            // through the same form with different constructor arguments.
            HareketGir(new frmHareketGirDegistirSil(kasa, "Kasa", 0, false), "2000", "Gelir");
            HareketGir(new frmHareketGirDegistirSil(kasa, "Kasa", 0, false), "300", "Gider");
            HareketGir(new frmHareketGirDegistirSil(tedarikci, "Tedarikçi", -1, true), "1000");
            var panel = new frmDashboard();
            panel.Show();
            Ekran.Pompala(1500);
            satir = Ekran.Alan<LabelControl>(panel, "lblSub5").Text;
            panel.Dispose();
        });

        Assert.DoesNotContain(basliklar, b => b.Contains("Hata"));
        // Payments of 1.300,00 = 300 + 1000. The income of 2000 counts neither as a collection nor
        // as a payment.
        Assert.Equal("Tahsilat: 0,00 TL │ Ödeme: 1.300,00 TL", satir);
    }

    /// <summary>Veri Ambarı → İşlemler Listesi after cash collections of 2.000 and 500 (each with its cash mirror).</summary>
    [Fact]
    public void TransactionListCountsACashCollectionOnce()
    {
        var basliklar = new List<string>();
        string alt = null;
        Ekran.Calistir(basliklar, "No", () =>
        {
            int cari = Convert.ToInt32(TestDb.Scalar("INSERT INTO Cariler (CariKodu, AdSoyad, CariTipi, AktifMi) OUTPUT INSERTED.CariID VALUES ('M000001', 'Deneme Ticaret', 'Müşteri', 1)"));
            HareketGir(new frmHareketGirDegistirSil(cari, "Müşteri", -1, true), "2000");
            HareketGir(new frmHareketGirDegistirSil(cari, "Müşteri", -1, true), "500");
            var frm = new frmRaporlar();
            frm.Show();
            Ekran.Pompala(500);
            // Bul walks the tree depth-first and returns the first node whose Tag is the string
            // "İşlemler Listesi", or null if there is none. A node with a null or non-string Tag
            // is passed over by the as-cast.
            var agac = Ekran.Alan<DevExpress.XtraTreeList.TreeList>(frm, "treeRaporlar");
            DevExpress.XtraTreeList.Nodes.TreeListNode Bul(IEnumerable<DevExpress.XtraTreeList.Nodes.TreeListNode> d) =>
                d.Select(n => n.Tag as string == "İşlemler Listesi" ? n : Bul(n.Nodes)).FirstOrDefault(n => n != null);
            // Focusing the found node selects the report, and its footer label is read after the
            // pump.
            agac.FocusedNode = Bul(agac.Nodes);
            Ekran.Pompala(500);
            alt = Ekran.Alan<LabelControl>(frm, "lblNetBakiye").Text;
            frm.Dispose();
        });

        Assert.DoesNotContain(basliklar, b => b.Contains("Hata"));
        // 2.500,00 = 2000 + 500, so neither collection's cash mirror is added. Counting the
        // mirrors would give 5.000,00.
        Assert.Equal("Tahsilat: 2.500,00 TL | Ödeme: 0,00 TL", alt);
    }

    /// <summary>
    /// A cash Hızlı Satış of 100 to a chosen customer (its customer receipt plus its cash-account row): the Z report counts
    /// a cash receipt of 100 once, and its closing cash is the 100 in the cash account, the next day's opening.
    /// </summary>
    [Fact]
    public void ZReportCountsACashQuickSaleToACustomerOnceAndClosesAtTheNextDaysOpening()
    {
        var basliklar = new List<string>();
        decimal nakit = -1, kapanis = -1, yarinAcilis = -1;
        Ekran.Calistir(basliklar, "No", () =>
        {
            int cari = Convert.ToInt32(TestDb.Scalar("INSERT INTO Cariler (CariKodu, AdSoyad, CariTipi, AktifMi) OUTPUT INSERTED.CariID VALUES ('M000001', 'Deneme Ticaret', 'Müşteri', 1)"));
            StokDepoServisi.StokIdBulVeyaOlustur("TEST ÇİMENTO", 100m, 0m, "8690000000222");
            var hs = new frmHizliSatis();
            hs.Show();
            Ekran.Pompala(1000);
            var barkod = Ekran.Alan<TextEdit>(hs, "txtBarkod");
            // The barcode alone, with no quantity prefix, gives one unit at 100.
            barkod.Text = "8690000000222";
            typeof(frmHizliSatis).GetMethod("TxtBarkod_KeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(hs, new object[] { barkod, new KeyEventArgs(Keys.Enter) });
            typeof(frmHizliSatis).GetField("_seciliCariId", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(hs, cari);
            typeof(frmHizliSatis).GetField("_seciliCariAdi", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(hs, "Deneme Ticaret");
            hs.SatisTamamla("Nakit");
            Ekran.Pompala(500);
            hs.Dispose();

            var bugun = new frmGunSonuZRaporu();
            bugun.Show();
            Ekran.Pompala(500);
            (nakit, kapanis) = (Ekran.Alan<decimal>(bugun, "_nakitTahsilat"), Ekran.Alan<decimal>(bugun, "_kapanisKasaMevcudu"));
            bugun.Dispose();
            // A second report for tomorrow's date. Its carried-over opening cash must equal
            // today's closing.
            var yarin = new frmGunSonuZRaporu(DateTime.Today.AddDays(1));
            yarin.Show();
            Ekran.Pompala(500);
            yarinAcilis = Ekran.Alan<decimal>(yarin, "_acilisDevirKasa");
            yarin.Dispose();
        });

        Assert.DoesNotContain(basliklar, b => b.Contains("Hata"));
        // All three are 100: the cash receipt counted once, today's closing cash, and tomorrow's
        // opening.
        Assert.Equal((100m, 100m, 100m), (nakit, kapanis, yarinAcilis));
    }

    /// <summary>A customer cheque of 500 taken in today and credited to the customer: the Z report counts it once, as a cheque and not as cash.</summary>
    [Fact]
    public void ZReportCountsACustomerChequeTakenInOnceAndNotAsCash()
    {
        var basliklar = new List<string>();
        (decimal nakit, decimal cek, decimal tahsilat) z = default;
        Ekran.Calistir(basliklar, null, () =>
        {
            int cari = Convert.ToInt32(TestDb.Scalar("INSERT INTO Cariler (CariKodu, AdSoyad, CariTipi, AktifMi) OUTPUT INSERTED.CariID VALUES ('M000001', 'Deneme Ticaret', 'Müşteri', 1)"));
            // The cheque is saved with the customer's CariID and cariyeIsle: true, and the service
            // supplies its portfolio number.
            CekSenetServisi.CekKaydet(new CekModel { CekNo = "0012345", Tutar = 500m, CariID = cari, BankaAdi = "Akbank", VadeTarihi = DateTime.Today.AddDays(30), PortfoyNo = CekSenetServisi.SonrakiCekPortfoyNoUret() }, cariyeIsle: true);
            var rapor = new frmGunSonuZRaporu();
            rapor.Show();
            Ekran.Pompala(500);
            z = (Ekran.Alan<decimal>(rapor, "_nakitTahsilat"), Ekran.Alan<decimal>(rapor, "_cekTahsilat"), Ekran.Alan<decimal>(rapor, "_toplamTahsilat"));
            rapor.Dispose();
        });

        Assert.DoesNotContain(basliklar, b => b.Contains("Hata"));
        // Cash 0, cheque 500, total 500: the cheque is counted once, under cheques only.
        Assert.Equal((0m, 500m, 500m), z);
    }

    /// <summary>
    /// Depo Yönetimi's statement for today filtered to "Satış Faturası", after an entry of 100 last week and today an
    /// entry of 20 then a sale of 30: the sale's row and the closing row show the 90 on hand.
    /// </summary>
    [Fact]
    public void DepotStatementFilteredByTypeShowsTheStockOnHand()
    {
        var basliklar = new List<string>();
        var kalan = new List<decimal>();
        Ekran.Calistir(basliklar, null, () =>
        {
            int stok = StokDepoServisi.StokIdBulVeyaOlustur("TEST KUM", 10m, 0m, "8690000000333");
            // The default depot is the one with VarsayilanMi = 1.
            int depo = Convert.ToInt32(TestDb.Scalar("SELECT DepoID FROM Depolar WHERE VarsayilanMi = 1"));
            // Movements go straight into StokHareketleri with fixed times: 100 in a week ago, 20
            // in today at 09:00, and 30 out today at 11:00. Each is at unit price 10, with
            // ToplamTutar computed in SQL as quantity × 10.
            using (var conn = TestDb.Open())
                foreach (var (tarih, yon, tur, miktar) in new[] { (DateTime.Today.AddDays(-7).AddHours(10), "GİRİŞ", "Alış Faturası", 100m), (DateTime.Today.AddHours(9), "GİRİŞ", "Alış Faturası", 20m), (DateTime.Today.AddHours(11), "ÇIKIŞ", "Satış Faturası", 30m) })
                {
                    using var cmd = new SqlCommand("INSERT INTO StokHareketleri (StokID, DepoID, Tarih, HareketYonu, HareketTuru, Miktar, BirimFiyat, ToplamTutar) VALUES (@s, @d, @t, @y, @tur, @m, 10, @m * 10)", conn);
                    cmd.Parameters.AddWithValue("@s", stok);
                    cmd.Parameters.AddWithValue("@d", depo);
                    cmd.Parameters.AddWithValue("@t", tarih);
                    cmd.Parameters.AddWithValue("@y", yon);
                    cmd.Parameters.AddWithValue("@tur", tur);
                    cmd.Parameters.AddWithValue("@m", miktar);
                    cmd.ExecuteNonQuery();
                }
            var frm = new frmDepoYonetimi();
            frm.Show();
            Ekran.Pompala(800);
            // The statement is limited to today and to "Satış Faturası". The week-old entry falls
            // before the range, and today's entry of 20 is filtered out by type.
            Ekran.Alan<DateEdit>(frm, "dtEkstreBaslangic").DateTime = DateTime.Today;
            Ekran.Alan<DateEdit>(frm, "dtEkstreBitis").DateTime = DateTime.Today;
            Ekran.Alan<ComboBoxEdit>(frm, "cmbEkstreTur").SelectedItem = "Satış Faturası";
            // Listed directly for the default depot, after the filters are set.
            frm.ListeleDepoEkstresi(depo);
            Ekran.Pompala(300);
            var dt = (System.Data.DataTable)Ekran.Alan<DevExpress.XtraGrid.GridControl>(frm, "gcEkstre").DataSource;
            // Each row's "Kalan Depo Mevcudu" is taken in row order.
            kalan.AddRange(dt.Rows.Cast<System.Data.DataRow>().Select(r => Convert.ToDecimal(r["Kalan Depo Mevcudu"])));
            frm.Dispose();
        });

        Assert.DoesNotContain(basliklar, b => b.Contains("Hata"));
        // 100 is the stock left from last week's entry. The sale's row shows 90 = 100 + 20 − 30,
        // so the filtered-out entry still counts toward stock. The last row repeats 90.
        Assert.Equal(new[] { 100m, 90m, 90m }, kalan);
    }

    /// <summary>Enters an amount in the movement form as the program opens it; tip picks Gelir or Gider on the cash book.</summary>
    private static void HareketGir(frmHareketGirDegistirSil frm, string tutar, string tip = null)
    {
        frm.Show();
        Ekran.Pompala(500);
        // Only the cash-book calls pass tip. The type combo is then set, and the description
        // becomes "KASA Gelir" or "KASA Gider".
        if (tip != null)
        {
            Ekran.Alan<ComboBoxEdit>(frm, "cmbIslemTipi").EditValue = tip;
            Ekran.Alan<TextEdit>(frm, "txtAciklama").Text = "KASA " + tip;
        }
        // The amount goes in as text, as a user would type it, e.g. "2000".
        Ekran.Alan<TextEdit>(frm, "txtFiyat").Text = tutar;
        Ekran.Alan<SimpleButton>(frm, "btnKaydet").PerformClick();
        Ekran.Pompala(500);
        // Disposed after saving, so each call needs a fresh form.
        frm.Dispose();
    }
}
