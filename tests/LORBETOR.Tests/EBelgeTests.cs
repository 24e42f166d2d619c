/*
 * Runs the e-document screen against a local invoice service that serves the JSON held in
 * Belgeler. The settings point at that service for the duration and are restored afterwards.
 * Refresh on each tab must list only the company's own documents, and a wrong password must leave
 * both tables empty with one error each. A third test blocks the settings file with a folder and
 * checks that the failed save is not reported as a success. EkranBaglami brings the refresh
 * handlers' awaits back to the test's thread.
 */
using System.Data;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraTab;
using EInvoiceService;
using LORBETOR._4;
using Xunit;

namespace LORBETOR.Tests;

/// <summary>e-Belge İşlemleri: "Yenile" lists the incoming documents that the e-invoice service (its stand-in) holds.</summary>
[Collection("db")]
public class EBelgeTests
{
    /// <summary>
    /// Three invoices, one of them for another tax number, and one despatch advice. The user entry
    /// carries the credentials the settings are given; only the password varies per test.
    /// </summary>
    private const string Belgeler = @"{ ""Kullanicilar"": [ { ""Vkn"": ""4810173324"", ""KullaniciAdi"": ""muhasebe"", ""Sifre"": ""gizli"" } ],
      ""Faturalar"": [
        { ""AliciVkn"": ""4810173324"", ""FaturaNo"": ""ABC2026000000001"", ""Tarih"": ""2026-02-03"", ""GondericiUnvan"": ""DENEME GIDA A.Ş."", ""Tutar"": 1180.50, ""Durum"": ""Onaylandi"" },
        { ""AliciVkn"": ""1111111111"", ""FaturaNo"": ""BAS2026000000002"", ""Tarih"": ""2026-02-04"", ""GondericiUnvan"": ""BAŞKA FİRMA"", ""Tutar"": 5, ""Durum"": ""Onaylandi"" },
        { ""AliciVkn"": ""4810173324"", ""FaturaNo"": ""XYZ2026000000007"", ""Tarih"": ""2026-02-05"", ""GondericiUnvan"": ""ÖRNEK LTD."", ""Tutar"": 99.90, ""Durum"": ""Onay_Bekliyor"" } ],
      ""Irsaliyeler"": [
        { ""AliciVkn"": ""4810173324"", ""IrsaliyeNo"": ""IRS2026000000003"", ""Tarih"": ""2026-02-02"", ""GondericiUnvan"": ""DENEME GIDA A.Ş."", ""Durum"": ""Onaylandi"" } ] }";

    [Fact]
    public void RefreshListsTheCompanysIncomingInvoicesThenDespatchAdvices()
    {
        var basliklar = new List<string>();
        var (faturalar, irsaliyeler) = Yenile("gizli", basliklar);

        Assert.Empty(basliklar);
        // The other tax number's invoice is left out and dates show as day.month.year. Amounts
        // keep their two decimals through the invariant culture, and the status's underscore
        // becomes a space.
        Assert.Equal(new[] { "03.02.2026|ABC2026000000001|DENEME GIDA A.Ş.|1180.50|Onaylandi", "05.02.2026|XYZ2026000000007|ÖRNEK LTD.|99.90|Onay Bekliyor" }, Satirlar(faturalar));
        Assert.Equal(new[] { "02.02.2026|IRS2026000000003|DENEME GIDA A.Ş.|Onaylandi" }, Satirlar(irsaliyeler));
    }

    [Fact]
    public void WrongPasswordIsRefusedWithTheScreensError()
    {
        var basliklar = new List<string>();
        var (faturalar, irsaliyeler) = Yenile("yanlis", basliklar);

        // One error per tab. Both grids still get a table, empty rather than null, since Satirlar
        // reads its rows.
        Assert.Equal(new[] { "Hata", "Hata" }, basliklar);
        Assert.Empty(Satirlar(faturalar));
        Assert.Empty(Satirlar(irsaliyeler));
    }

    [Fact]
    public void SettingsThatCannotBeWrittenAreNotReportedAsSaved()
    {
        var basliklar = new List<string>();
        string dosya = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "VELRELOR", "e_entegrasyon_config.json");
        // The existing settings text is kept so the finally can write it back once the folder is
        // removed; when no file existed, none is written.
        string eski = File.Exists(dosya) ? File.ReadAllText(dosya) : null;
        File.Delete(dosya);
        // A folder holding the file's name: the file can't be written, as in a folder without write rights.
        Directory.CreateDirectory(dosya);
        try
        {
            Ekran.Calistir(basliklar, "Yes", () =>
            {
                var frm = new frmEEntegrasyonAyarlari();
                frm.Show();
                Ekran.Pompala(300);
                SynchronizationContext.SetSynchronizationContext(new EkranBaglami());
                Ekran.Alan<SimpleButton>(frm, "btnKaydet").PerformClick();
                // Waits up to 300 × 50 ms = 15 s for the gateway question, then pumps 1.5 s more
                // so the save attempt and its message can finish.
                for (int i = 0; i < 300 && !basliklar.Contains("VDS Uyarısı"); i++) Ekran.Pompala(50);
                Ekran.Pompala(1500);
                frm.Dispose();
            });
        }
        finally
        {
            Directory.Delete(dosya);
            if (eski != null) File.WriteAllText(dosya, eski);
        }

        // The gateway can't be reached here; its question is answered Yes, so the save is tried.
        Assert.Contains("VDS Uyarısı", basliklar);
        Assert.DoesNotContain("Başarılı", basliklar);
        Assert.Contains("Hata", basliklar);
    }

    /// <summary>With the stand-in serving Belgeler and the settings pointing at it, presses both tabs' "Yenile".</summary>
    private static (DataTable, DataTable) Yenile(string sifre, List<string> basliklar)
    {
        string dosya = Path.GetTempFileName();
        File.WriteAllText(dosya, Belgeler);
        // Binding port 0 lets the system pick a free loopback port; the listener is stopped at
        // once so the service can take that port.
        var bos = new TcpListener(IPAddress.Loopback, 0);
        bos.Start();
        int port = ((IPEndPoint)bos.LocalEndpoint).Port;
        bos.Stop();
        var ayar = EEntegrasyonConfig.AyarlariGetir();
        // The four settings are saved as a tuple and put back in the finally, so later tests see
        // the original values even if a step throws.
        var eski = (ayar.FirmaVkn, ayar.KullaniciAdi, ayar.Sifre, ayar.ServisAdresi);
        DataTable faturalar = null, irsaliyeler = null;
        try
        {
            using var servis = new FaturaServisi(dosya, port);
            servis.Baslat();
            (ayar.FirmaVkn, ayar.KullaniciAdi, ayar.Sifre, ayar.ServisAdresi) = ("4810173324", "muhasebe", sifre, servis.Adres);
            Ekran.Calistir(basliklar, null, () =>
            {
                var frm = new frmEIslemler();
                frm.Show();
                Ekran.Pompala(300);
                faturalar = Tikla(frm, "btnYenileFatura", "gridFaturalar");
                Ekran.Alan<XtraTabControl>(frm, "tabControl").SelectedTabPage = Ekran.Alan<XtraTabPage>(frm, "tabIrsaliyeler");
                irsaliyeler = Tikla(frm, "btnYenileIrsaliye", "gridIrsaliyeler");
                frm.Close();
                frm.Dispose();
            });
        }
        finally
        {
            (ayar.FirmaVkn, ayar.KullaniciAdi, ayar.Sifre, ayar.ServisAdresi) = eski;
            File.Delete(dosya);
        }
        return (faturalar, irsaliyeler);
    }

    private static DataTable Tikla(Form frm, string dugme, string grid)
    {
        var btn = Ekran.Alan<SimpleButton>(frm, dugme);
        SynchronizationContext.SetSynchronizationContext(new EkranBaglami());
        btn.PerformClick();
        // The handler keeps the button disabled while it works, so the loop pumps until the button
        // is enabled again, for at most 15 s.
        for (int i = 0; i < 300 && !btn.Enabled; i++) Ekran.Pompala(50);
        return (DataTable)Ekran.Alan<GridControl>(frm, grid).DataSource;
    }

    /// <summary>
    /// As under Application.Run, the handler's awaits come back to the screen's thread. (Mono puts in its own
    /// WindowsFormsSynchronizationContext when a form is made, and that one posts to the first thread that made
    /// one: an earlier test's.)
    /// </summary>
    private sealed class EkranBaglami : SynchronizationContext
    {
        private readonly Control _kontrol = new Control();
        /// <summary>
        /// Reading Handle creates the control's window on the constructing thread. BeginInvoke then
        /// sends each posted callback to that thread, where it runs as the thread pumps messages.
        /// </summary>
        public EkranBaglami() => _ = _kontrol.Handle;
        public override void Post(SendOrPostCallback d, object state) => _kontrol.BeginInvoke(d, state);
    }

    private static string[] Satirlar(DataTable dt) =>
        dt.Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray.Select(v => Convert.ToString(v, CultureInfo.InvariantCulture)))).ToArray();
}
