/*
 * Drives the main window on its own STA thread, which WinForms and DevExpress controls need, to
 * check three things: every visible, enabled ribbon button opens its screen; a restricted field
 * user can open the two screens its buttons show; and the assistant's "fatura" request opens the
 * voucher chosen in the wizard. Each test resets the database, starts a trial licence and sets a
 * session before it builds AnaForm. Failures are gathered on that thread and asserted only after
 * Join. A WinForms timer closes modal dialogs, which would otherwise block the run, and Pompala
 * keeps messages flowing so that loads and clicks actually run.
 */
using DevExpress.XtraBars;
using LORBETOR._4;
using Xunit;
using Xunit.Abstractions;

namespace LORBETOR.Tests;

/// <summary>The main window after a login: every ribbon item opens its screen without an error.</summary>
[Collection("db")]
public class AnaFormTests
{
    private readonly ITestOutputHelper _out;
    public AnaFormTests(ITestOutputHelper output) { _out = output; }

    [Fact]
    public void EveryRibbonItemOpensItsScreen()
    {
        var hatalar = new List<string>();
        Exception kurulum = null;
        // An exception during setup would be lost on the worker thread, so it is kept in kurulum
        // and asserted after Join, next to the errors gathered in hatalar.
        var t = new Thread(() =>
        {
            try { RibbonuDolas(hatalar); }
            catch (Exception ex) { kurulum = ex; }
        });
        t.SetApartmentState(ApartmentState.STA);
        t.Start();
        t.Join();
        Assert.Null(kurulum);
        // Every error is written to the test output before the assert, so one failing run lists
        // each broken screen, not only the first.
        foreach (var h in hatalar) _out.WriteLine(h);
        Assert.Empty(hatalar);
    }

    private static void RibbonuDolas(List<string> hatalar)
    {
        TestDb.Fresh();
        TestLisans.DenemeBaslat();
        KullaniciSession.OturumAyarla(1, "admin", "Sistem Yöneticisi", "Admin", "");

        // simdiki names the item being clicked, so errors caught by the handlers below are
        // labelled with its page and caption; "(açılış)" marks errors raised while the main window
        // loads.
        string simdiki = "(açılış)";
        // Collects exceptions that escape event handlers run by this thread's message loop, so a
        // failing screen is recorded and the walk goes on.
        Application.ThreadException += (s, e) => hatalar.Add($"{simdiki}: {e.Exception.GetType().Name}: {e.Exception.Message}");
        var kapatici = new System.Windows.Forms.Timer { Interval = 150 };
        // Timer ticks still arrive while a modal dialog runs its own loop, so each tick closes
        // every modal form; one whose title contains "Hata" is also recorded, with its non-empty
        // control texts joined by " | ".
        kapatici.Tick += (s, e) =>
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!f.Modal) continue;
                string metin = string.Join(" | ", f.Controls.Cast<Control>().Select(c => c.Text).Where(x => !string.IsNullOrWhiteSpace(x)));
                if (f.Text.IndexOf("Hata", StringComparison.OrdinalIgnoreCase) >= 0)
                    hatalar.Add($"{simdiki}: hata penceresi '{f.Text}': {metin}");
                f.Close();
            }
        };
        kapatici.Start();

        var ana = new AnaForm();
        ana.Show();
        Pompala(3000);
        // Forms already open after the main window loads are remembered, so that after each click
        // only the forms it added are closed.
        var acik = new HashSet<Form>(Application.OpenForms.Cast<Form>());

        var ribbon = ana.Ribbon;
        foreach (var sayfa in ribbon.Pages.Cast<DevExpress.XtraBars.Ribbon.RibbonPage>().ToList())
        {
            foreach (var grup in sayfa.Groups.Cast<DevExpress.XtraBars.Ribbon.RibbonPageGroup>().ToList())
            {
                foreach (var link in grup.ItemLinks.Cast<BarItemLink>().ToList())
                {
                    // Only BarButtonItems that are always visible and enabled are clicked; other
                    // item kinds and hidden or disabled buttons are skipped.
                    if (!(link.Item is BarButtonItem oge) || oge.Visibility != BarItemVisibility.Always || !oge.Enabled) continue;
                    simdiki = $"{sayfa.Text} / {oge.Caption}";
                    // PerformClick is non-public, so it is invoked by reflection with the item's
                    // link; an exception thrown during the click arrives wrapped in
                    // TargetInvocationException, and its inner exception is what gets recorded.
                    try { typeof(BarItem).GetMethod("PerformClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(oge, new object[] { link }); }
                    catch (System.Reflection.TargetInvocationException ex) { hatalar.Add($"{simdiki}: {ex.InnerException.GetType().Name}: {ex.InnerException.Message}"); }
                    // 800 ms lets the screen open and load; every new form is then closed, and 200
                    // ms more lets those closes run before the next click.
                    Pompala(800);
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => !acik.Contains(f)).ToList())
                        f.Close();
                    Pompala(200);
                }
            }
        }
        kapatici.Stop();
        ana.Dispose();
    }

    [Fact]
    public void FieldViewUserOpensTheReconciliationAndAnnouncementScreensItSees()
    {
        var uyarilar = new List<string>();
        var acilan = new List<string>();
        bool gorunur = false;
        Exception hata = null;
        var t = new Thread(() =>
        {
            try
            {
                TestDb.Fresh();
                TestLisans.DenemeBaslat();
                // Logs in as user 2 with role "Özel" and a JSON holding only ofis.mobilSahaGor
                // under Ofis; the finally block restores the admin session so later tests in the
                // "db" collection do not run as this user.
                KullaniciSession.OturumAyarla(2, "saha", "Saha Kullanıcısı", "Özel", "{\"Ofis\":[\"ofis.mobilSahaGor\"]}");
                var kapatici = new System.Windows.Forms.Timer { Interval = 150 };
                kapatici.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        // For this user any modal form counts as a failure: its title and control
                        // texts go into uyarilar.
                        uyarilar.Add(f.Text + ": " + string.Join(" | ", f.Controls.Cast<Control>().Select(c => c.Text).Where(x => !string.IsNullOrWhiteSpace(x))));
                        f.Close();
                    }
                };
                kapatici.Start();
                using var ana = new AnaForm();
                ana.Show();
                Pompala(3000);
                // Both buttons are private fields of AnaForm, so they are read by reflection;
                // their visibility reflects the permissions applied during load.
                var alan = typeof(AnaForm).GetField("_btnPlasiyerMutabakat", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                var alan2 = typeof(AnaForm).GetField("_btnMobilDuyuru", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                gorunur = ((BarItem)alan.GetValue(ana)).Visibility == BarItemVisibility.Always && ((BarItem)alan2.GetValue(ana)).Visibility == BarItemVisibility.Always;
                // Dialogs raised during load are dropped, so only those raised by the two clicks
                // fail the test.
                uyarilar.Clear();
                foreach (var oge in new[] { (BarItem)alan.GetValue(ana), (BarItem)alan2.GetValue(ana) })
                {
                    // A null link is passed because these buttons are clicked directly, not
                    // through a ribbon link.
                    typeof(BarItem).GetMethod("PerformClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(oge, new object[] { null });
                    Pompala(800);
                }
                // Screens opened by the clicks are found as MDI children of the main window, by
                // type name.
                acilan.AddRange(ana.MdiChildren.Select(f => f.GetType().Name));
                kapatici.Stop();
            }
            catch (Exception ex) { hata = ex; }
            finally { KullaniciSession.OturumAyarla(1, "admin", "Sistem Yöneticisi", "Admin", ""); }
        });
        t.SetApartmentState(ApartmentState.STA);
        t.Start();
        t.Join();
        Assert.Null(hata);
        foreach (var u in uyarilar) _out.WriteLine("uyarı: " + u);
        Assert.True(gorunur);
        Assert.Empty(uyarilar);
        Assert.Contains("frmPlasiyerMutabakat", acilan);
        Assert.Contains("frmMobilDuyuruYonetimi", acilan);
    }

    [Fact]
    public void AssistantVoucherRequestOpensTheTypeChosenInTheWizard()
    {
        string cevap = null;
        var acilan = new List<string>();
        Exception hata = null;
        var t = new Thread(() =>
        {
            try
            {
                TestDb.Fresh();
                TestLisans.DenemeBaslat();
                KullaniciSession.OturumAyarla(1, "admin", "Sistem Yöneticisi", "Admin", "");
                // The user takes the wizard's first choice (Satış Fatura) with "Devam"; any other dialog is closed.
                var secici = new System.Windows.Forms.Timer { Interval = 200 };
                secici.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        // The wizard is answered by clicking its "Devam" button, which takes the
                        // first choice; First throws if the wizard has no button with that text.
                        if (f is frmFisSihirbazi) f.Controls.OfType<DevExpress.XtraEditors.SimpleButton>().First(b => b.Text == "Devam").PerformClick();
                        else f.Close();
                    }
                };
                secici.Start();
                using var ana = new AnaForm();
                ana.Show();
                Pompala(3000);
                // The returned message must start with "✅", and frmFisGiris must appear among the
                // MDI children after the pump below.
                cevap = ana.AsistanModulAc("fatura");
                secici.Stop();
                Pompala(800);
                acilan.AddRange(ana.MdiChildren.Select(f => f.GetType().Name));
            }
            catch (Exception ex) { hata = ex; }
        });
        t.SetApartmentState(ApartmentState.STA);
        t.Start();
        t.Join();
        Assert.Null(hata);
        _out.WriteLine(cevap);
        Assert.StartsWith("✅", cevap);
        Assert.Contains("frmFisGiris", acilan);
    }

    /// <summary>
    /// Pumps messages with DoEvents every 20 ms until ms has passed by the wall clock, so 800 gives
    /// about 40 rounds; sleeping alone would stall this thread's message loop, so no form would
    /// load or close.
    /// </summary>
    private static void Pompala(int ms)
    {
        var bitis = DateTime.Now.AddMilliseconds(ms);
        while (DateTime.Now < bitis) { Application.DoEvents(); Thread.Sleep(20); }
    }
}
