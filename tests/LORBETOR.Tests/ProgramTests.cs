using System.Diagnostics;
using System.Reflection;
using LORBETOR._4;
using Xunit;

namespace LORBETOR.Tests;

/// <summary>The program's start: the -test mode as a process, and the login screen's own check.</summary>
[Collection("db")]
public class ProgramTests
{
    [Fact]
    public void SelfTestModeSucceedsOnAFreshDatabase()
    {
        TestDb.Fresh();
        string exe = Path.Combine(Path.GetDirectoryName(typeof(ProgramTests).Assembly.Location), "LORBETOR.exe");
        var psi = new ProcessStartInfo("mono", $"\"{exe}\" -test") { UseShellExecute = false, RedirectStandardOutput = true };
        using var p = Process.Start(psi);
        string cikti = p.StandardOutput.ReadToEnd();
        Assert.True(p.WaitForExit(120000));
        Assert.Contains("[SELFTEST-SUCCESS]", cikti);
        Assert.Equal(0, p.ExitCode);
    }

    [Fact]
    public void LoginAcceptsAdminAndRefusesAWrongPassword()
    {
        TestDb.Fresh();
        TestLisans.DenemeBaslat();
        var mesajlar = new List<string>();
        bool anaFormAcildi = false;
        Exception hata = null;
        var t = new Thread(() =>
        {
            try
            {
                var kapatici = new System.Windows.Forms.Timer { Interval = 100 };
                kapatici.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                        if (f.Modal) { mesajlar.Add(f.Text); f.Close(); }
                };
                kapatici.Start();

                var giris = new frmLogin();
                giris.Show();
                Giris(giris, "admin", "9999");
                Assert.Equal(new[] { "Giriş Başarısız" }, mesajlar);
                Assert.False(Application.OpenForms.OfType<AnaForm>().Any());

                Giris(giris, "admin", "1234");
                anaFormAcildi = Application.OpenForms.OfType<AnaForm>().Any();
                kapatici.Stop();
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Dispose();
            }
            catch (Exception ex) { hata = ex; }
        });
        t.SetApartmentState(ApartmentState.STA);
        t.Start();
        t.Join();
        Assert.Null(hata);
        Assert.True(anaFormAcildi);
    }

    private static void Giris(frmLogin giris, string kullanici, string sifre)
    {
        Alan(giris, "txtKullaniciAdi").Text = kullanici;
        Alan(giris, "txtSifre").Text = sifre;
        ((DevExpress.XtraEditors.SimpleButton)Alan(giris, "btnGiris")).PerformClick();
        var bitis = DateTime.Now.AddSeconds(3);
        while (DateTime.Now < bitis) { Application.DoEvents(); Thread.Sleep(20); }
    }

    private static Control Alan(Form form, string ad) =>
        (Control)form.GetType().GetField(ad, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
}
