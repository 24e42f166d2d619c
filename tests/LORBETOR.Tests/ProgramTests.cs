/*
 * Checks the program's start paths: the -test mode run as a separate process, and the login screen
 * driven on its own STA thread, where a timer closes every modal form. It also covers the settings
 * screen saving a user and the schema start-up relaxing a column. Screen tests reach private
 * controls by reflection through Alan, type into them, click, and then pump messages for a fixed
 * time. EkrandaGirisAcildi reports whether the main form opened.
 */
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
        // Starts the built executable through mono with -test; output is redirected so the success
        // marker can be read.
        var psi = new ProcessStartInfo("mono", $"\"{exe}\" -test") { UseShellExecute = false, RedirectStandardOutput = true };
        using var p = Process.Start(psi);
        // Reading to the end before waiting keeps the child process from blocking on a full output
        // pipe.
        string cikti = p.StandardOutput.ReadToEnd();
        // Allows up to 120000 ms before the test fails.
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
                // Every 100 ms it closes any modal form and records its title, so dialogs can't
                // stall the thread and their titles can be asserted.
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
                // A wrong password must bring exactly one dialog, titled 'Giriş Başarısız', and no
                // main form.
                Assert.Equal(new[] { "Giriş Başarısız" }, mesajlar);
                Assert.False(Application.OpenForms.OfType<AnaForm>().Any());

                Giris(giris, "admin", "1234");
                anaFormAcildi = Application.OpenForms.OfType<AnaForm>().Any();
                kapatici.Stop();
                // The forms are disposed on the thread that created them.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Dispose();
            }
            catch (Exception ex) { hata = ex; }
        });
        // WinForms controls need a single-threaded apartment thread.
        t.SetApartmentState(ApartmentState.STA);
        t.Start();
        t.Join();
        // An exception on another thread would not fail the test by itself, so it is carried out
        // in hata and checked here.
        Assert.Null(hata);
        Assert.True(anaFormAcildi);
    }

    [Fact]
    public void LoginOfTheSeededAdminLeavesNoPlainPasswordInItsRow()
    {
        TestDb.Fresh();
        TestLisans.DenemeBaslat();
        Assert.True(EkrandaGirisAcildi("admin", "1234"));
        // After a login, the stored value is no longer the typed password. The next logins still
        // accept that password and refuse 9999.
        Assert.NotEqual("1234", TestDb.Scalar("SELECT Sifre FROM Kullanicilar WHERE KullaniciAdi = 'admin'"));
        Assert.True(EkrandaGirisAcildi("admin", "1234"));
        Assert.False(EkrandaGirisAcildi("admin", "9999"));
    }

    [Fact]
    public void UserSavedInSettingsLogsInAndItsRowHoldsNoPlainPassword()
    {
        TestDb.Fresh();
        TestLisans.DenemeBaslat();
        EkrandaCalistir(() =>
        {
            var ayarlar = new frmAyarlar();
            ayarlar.Show();
            Alan(ayarlar, "txtAdSoyad").Text = "Test Plasiyer";
            Alan(ayarlar, "txtKullaniciAdi").Text = "plasiyer1";
            Alan(ayarlar, "txtSifre").Text = "Gizli123";
            ((DevExpress.XtraEditors.SimpleButton)Alan(ayarlar, "btnKaydet")).PerformClick();
        });
        // A null-safe read: a missing row gives null, which fails the next assert.
        string sifre = TestDb.Scalar("SELECT Sifre FROM Kullanicilar WHERE KullaniciAdi = 'plasiyer1'")?.ToString();
        Assert.False(string.IsNullOrEmpty(sifre));
        // The typed password may not appear anywhere in the stored value.
        Assert.DoesNotContain("Gizli123", sifre);
        // The saved user can log in with the password that was typed.
        Assert.True(EkrandaGirisAcildi("plasiyer1", "Gizli123"));
    }

    /// <summary>Logs in on a new login screen; true when the main form opened.</summary>
    private static bool EkrandaGirisAcildi(string kullanici, string sifre)
    {
        bool acildi = false;
        EkrandaCalistir(() =>
        {
            var giris = new frmLogin();
            giris.Show();
            Giris(giris, kullanici, sifre);
            acildi = Application.OpenForms.OfType<AnaForm>().Any();
        });
        return acildi;
    }

    /// <summary>Runs screen steps on a UI thread that closes every message box, then disposes the screens.</summary>
    private static void EkrandaCalistir(Action adimlar)
    {
        Exception hata = null;
        var t = new Thread(() =>
        {
            try
            {
                var kapatici = new System.Windows.Forms.Timer { Interval = 100 };
                kapatici.Tick += (s, e) =>
                {
                    // Unlike the login test's timer, this one doesn't record titles.
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                        if (f.Modal) f.Close();
                };
                kapatici.Start();
                adimlar();
                kapatici.Stop();
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Dispose();
            }
            catch (Exception ex) { hata = ex; }
        });
        t.SetApartmentState(ApartmentState.STA);
        t.Start();
        t.Join();
        Assert.Null(hata);
    }

    private static void Giris(frmLogin giris, string kullanici, string sifre)
    {
        Alan(giris, "txtKullaniciAdi").Text = kullanici;
        Alan(giris, "txtSifre").Text = sifre;
        ((DevExpress.XtraEditors.SimpleButton)Alan(giris, "btnGiris")).PerformClick();
        // The click's work runs through the message loop, so messages are pumped for 3 seconds.
        // That is long enough for the closing timer to fire many times.
        var bitis = DateTime.Now.AddSeconds(3);
        while (DateTime.Now < bitis) { Application.DoEvents(); Thread.Sleep(20); }
    }

    /// <summary>
    /// Reads a private instance field by name. If a control is renamed, GetField returns null and
    /// this line throws.
    /// </summary>
    private static Control Alan(Form form, string ad) =>
        (Control)form.GetType().GetField(ad, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);

    [Fact]
    public void StartMakesStokHareketleriCariNullableAndKeepsItsRows()
    {
        TestDb.Fresh();
        using (var conn = new Microsoft.Data.Sqlite.SqliteConnection(SqliteSchemaInitializer.GetDefaultConnectionString()))
        {
            conn.Open();
            SqliteSchemaInitializer.RegisterCustomFunctions(conn);
            using var cmd = conn.CreateCommand();
            // Rebuilds StokHareketleri with CariID NOT NULL and one row in it, the shape that
            // start-up has to change.
            cmd.CommandText = @"DROP TABLE StokHareketleri;
                CREATE TABLE StokHareketleri (HareketID INTEGER PRIMARY KEY AUTOINCREMENT, StokID INTEGER NOT NULL, DepoID INTEGER NOT NULL,
                    Tarih DATETIME NOT NULL DEFAULT (datetime('now', 'localtime')), HareketYonu TEXT NOT NULL, HareketTuru TEXT NOT NULL,
                    Miktar DECIMAL(18, 2) NOT NULL DEFAULT 1, BirimFiyat DECIMAL(18, 2) NOT NULL DEFAULT 0, ToplamTutar DECIMAL(18, 2) NOT NULL DEFAULT 0,
                    KdvOrani DECIMAL(18, 2) NOT NULL DEFAULT 0, FisID INTEGER, KalemID INTEGER, CariID INTEGER NOT NULL, CariHareketID INTEGER,
                    Aciklama TEXT, KullaniciID INTEGER);
                INSERT INTO StokHareketleri (StokID, DepoID, HareketYonu, HareketTuru, Miktar, CariID) VALUES (1, 1, 'GİRİŞ', 'ALIŞ', 5, 1);";
            cmd.ExecuteNonQuery();
        }
        // Pooled connections are dropped and the init flag is reset, so EnsureDatabaseInitialized
        // runs its schema steps again.
        Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
        SqliteSchemaInitializer.ResetInitializationFlag();
        SqliteSchemaInitializer.EnsureDatabaseInitialized();

        // The row inserted above must survive the change.
        Assert.Equal(1, Convert.ToInt32(TestDb.Scalar("SELECT COUNT(*) FROM StokHareketleri")));
        Assert.Equal(0, Convert.ToInt32(TestDb.Scalar("SELECT \"notnull\" FROM pragma_table_info('StokHareketleri') WHERE name = 'CariID'")));
    }
}
