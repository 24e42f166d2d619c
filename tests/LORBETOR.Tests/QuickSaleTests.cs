using System.Globalization;
using System.Reflection;
using DevExpress.XtraEditors;
using LORBETOR._4;
using Xunit;

namespace LORBETOR.Tests;

/// <summary>The POS screen: a product scanned into the basket and paid in cash is written as a receipt with its stock out.</summary>
[Collection("db")]
public class QuickSaleTests
{
    [Fact]
    public void CashSaleOfAScannedProductWritesTheReceiptAndTheStockOut()
    {
        var basliklar = new List<string>();
        int stok = 0;
        Ekran.Calistir(basliklar, null, () =>
        {
            stok = StokDepoServisi.StokIdBulVeyaOlustur("TEST ÇİKOLATA", 12.50m, 10m, "8690000000123");
            var frm = new frmHizliSatis();
            frm.Show();
            Ekran.Pompala(1000);
            var barkod = Ekran.Alan<TextEdit>(frm, "txtBarkod");
            barkod.Text = "2*8690000000123";
            typeof(frmHizliSatis).GetMethod("TxtBarkod_KeyDown", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(frm, new object[] { barkod, new KeyEventArgs(Keys.Enter) });
            Ekran.Alan<SimpleButton>(frm, "btnNakit").PerformClick();
            Ekran.Pompala(500);
            frm.Close();
            frm.Dispose();
        });

        Assert.Contains("Yetersiz Stok Uyarısı", basliklar);
        Assert.DoesNotContain(basliklar, b => b.Contains("Hata"));
        using var conn = TestDb.Open();
        Assert.Equal(25.00m, Convert.ToDecimal(TestDb.Scalar("SELECT GenelToplam FROM Fisler WHERE FisTuru = N'Hızlı Satış'", conn)));
        using var cmd = new SqlCommand("SELECT SUM(Miktar) FROM StokHareketleri WHERE StokID = @sid AND HareketYonu = N'ÇIKIŞ'", conn);
        cmd.Parameters.AddWithValue("@sid", stok);
        Assert.Equal(2m, Convert.ToDecimal(cmd.ExecuteScalar()));
    }
}

/// <summary>Drives a screen as a user does: on an STA thread with the program's culture, after a login, while a timer answers the dialogs.</summary>
internal static class Ekran
{
    /// <summary>
    /// Runs the test body on a fresh database. Every modal dialog's caption goes into basliklar; a stock warning is
    /// answered Yes, a dialog holding a button whose text contains dugme gets that button clicked, any other is closed;
    /// cevap, when given, answers a dialog first (true: answered).
    /// </summary>
    public static void Calistir(List<string> basliklar, string dugme, Action govde, Func<Form, bool> cevap = null)
    {
        Exception hata = null;
        var t = new Thread(() =>
        {
            try
            {
                Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = new CultureInfo("tr-TR");
                TestDb.Fresh();
                TestLisans.DenemeBaslat();
                KullaniciSession.OturumAyarla(1, "admin", "Sistem Yöneticisi", "Admin", "");
                Application.ThreadException += (s, e) => basliklar.Add("Hata: " + e.Exception);
                var cevaplayici = new System.Windows.Forms.Timer { Interval = 150 };
                cevaplayici.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                    {
                        basliklar.Add(f.Text);
                        if (cevap != null && cevap(f)) continue;
                        var btn = dugme == null ? null : Kontroller(f).OfType<Button>().FirstOrDefault(b => b.Text.Contains(dugme));
                        if (f.Text.Contains("Yetersiz Stok")) f.DialogResult = DialogResult.Yes;
                        else if (btn != null) btn.PerformClick();
                        else f.Close();
                    }
                };
                cevaplayici.Start();
                govde();
                cevaplayici.Stop();
            }
            catch (Exception ex) { hata = ex; }
        });
        t.SetApartmentState(ApartmentState.STA);
        t.Start();
        t.Join();
        Assert.Null(hata);
    }

    public static IEnumerable<Control> Kontroller(Control c) =>
        c.Controls.Cast<Control>().SelectMany(k => new[] { k }.Concat(Kontroller(k)));

    public static void Pompala(int ms)
    {
        var bitis = DateTime.Now.AddMilliseconds(ms);
        while (DateTime.Now < bitis) { Application.DoEvents(); Thread.Sleep(20); }
    }

    public static T Alan<T>(Form form, string ad) =>
        (T)form.GetType().GetField(ad, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
}
