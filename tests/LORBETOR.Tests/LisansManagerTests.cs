/*
 * Tests LisansManager's trial and licence checks against a trial record kept in a file and three
 * registry values. xUnit builds a new instance for each test, so the constructor saves this
 * machine's record and wipes it before every test. Dispose then wipes whatever the test left and
 * writes the saved record back. KaydiSil deletes the file and the values and then calls
 * CacheTemizle. Dispose calls CacheTemizle once more after restoring.
 */
using LORBETOR._4;
using Microsoft.Win32;
using Xunit;

namespace LORBETOR.Tests;

/// <summary>The trial and the licence checks of LisansManager, each starting on a machine with no trial record.</summary>
[Collection("db")]
public class LisansManagerTests : IDisposable
{
    // Where LisansManager records the trial: a file beside the database and values under the program's registry key.
    private static readonly string Dosya = Path.Combine(SqliteSchemaInitializer.DataDirectory, "deneme.dat");
    private const string RegistryYolu = @"SOFTWARE\VELRELOR_DENEME";
    /// <summary>
    /// Only these three value names are backed up, deleted and restored. Any other value under the
    /// key is left alone.
    /// </summary>
    private static readonly string[] Degerler = { "DenemeBaslangic", "DenemeSonGorulen", "DenemeImza" };
    /// <summary>
    /// Stays null when no file existed, and in that case Dispose writes no file back.
    /// </summary>
    private readonly byte[] _eskiDosya;
    /// <summary>
    /// Holds only the values that were present, so an absent value is not recreated.
    /// </summary>
    private readonly Dictionary<string, object> _eskiDegerler = new();

    public LisansManagerTests()
    {
        // This machine's own record is set aside and put back afterwards.
        _eskiDosya = File.Exists(Dosya) ? File.ReadAllBytes(Dosya) : null;
        // A missing key gives null, so key?.GetValue yields null and nothing is saved.
        using (var key = Registry.CurrentUser.OpenSubKey(RegistryYolu))
            foreach (var ad in Degerler)
                if (key?.GetValue(ad) is object deger) _eskiDegerler[ad] = deger;
        KaydiSil();
    }

    public void Dispose()
    {
        KaydiSil();
        // The file is written back only if one was saved. The key is recreated only if at least
        // one value was saved.
        if (_eskiDosya != null) File.WriteAllBytes(Dosya, _eskiDosya);
        if (_eskiDegerler.Count > 0)
            using (var key = Registry.CurrentUser.CreateSubKey(RegistryYolu))
                foreach (var d in _eskiDegerler) key.SetValue(d.Key, d.Value);
        LisansManager.CacheTemizle();
    }

    /// <summary>Removes the trial record, as on a fresh machine.</summary>
    private static void KaydiSil()
    {
        File.Delete(Dosya);
        // Opened writable. A missing key gives null and nothing is deleted, and DeleteValue with
        // false does not throw for a missing value.
        using (var key = Registry.CurrentUser.OpenSubKey(RegistryYolu, true))
            foreach (var ad in Degerler) key?.DeleteValue(ad, false);
        LisansManager.CacheTemizle();
    }

    [Fact]
    public void FreshMachineIsNotLicensed()
    {
        var durum = LisansManager.LisansDurumunuGetir();
        Assert.False(durum.Item1);
        // No licence and no days left, without a trial ever started.
        Assert.Equal(0, durum.Item5);
        Assert.False(LisansManager.DenemeSuresiDahaOnceKullanildiMi());
        Assert.Equal(LisansPaketi.SuresizDolmus, LisansManager.AktifPaketGetir());
    }

    [Fact]
    public void StartedTrialIsValidFor14DaysWithVipFeatures()
    {
        Assert.True(LisansManager.DenemeSurumunuKontrolEtVeBaslat());
        var durum = LisansManager.LisansDurumunuGetir();
        Assert.True(durum.Item1);
        // The 13.99 lower bound allows 0.01 day, about 14 minutes, between starting the trial and
        // reading its end in Item4.
        Assert.Equal(14, durum.Item5);
        Assert.InRange((durum.Item4.Value - DateTime.Now).TotalDays, 13.99, 14.0);
        Assert.Equal(LisansPaketi.Vip, LisansManager.AktifPaketGetir());
        Assert.True(LisansManager.OzellikIzinliMi(LisansOzellik.MobilSaha));
        Assert.Equal(int.MaxValue, LisansManager.MaksimumKullaniciSayisi());
    }

    [Fact]
    public void SecondTrialIsRefusedOnceOneWasUsed()
    {
        Assert.True(LisansManager.DenemeSurumunuKontrolEtVeBaslat());
        // A second start right after the first is refused.
        Assert.False(LisansManager.DenemeSurumunuKontrolEtVeBaslat());
        // Removing the file still leaves the registry record: the trial stays used.
        File.Delete(Dosya);
        Assert.True(LisansManager.DenemeSuresiDahaOnceKullanildiMi());
        Assert.False(LisansManager.DenemeSurumunuKontrolEtVeBaslat());
    }

    [Fact]
    public void ClockSetBackIsDetected()
    {
        // The machine has seen a later time than its clock now shows.
        Assert.False(LisansManager.SaatGeriAlinmisMi(DateTime.Now.AddDays(1)));
        // null gives true. In the same test the trial then refuses to start, and
        // LisansDurumunuGetir reports no licence.
        Assert.True(LisansManager.SaatGeriAlinmisMi(null));
        Assert.False(LisansManager.DenemeSurumunuKontrolEtVeBaslat());
        Assert.False(LisansManager.LisansDurumunuGetir().Item1);
    }

    [Fact]
    public void FeatureOutsideActivePackageIsRefused()
    {
        // With no trial started, Yedekleme is allowed while CariTemel is refused when called with
        // false and null. MobilSaha gets the VIP lock suffix, and one depot is the limit.
        Assert.True(LisansManager.OzellikIzinliMi(LisansOzellik.Yedekleme));
        Assert.False(LisansManager.OzellikIzinliMi(LisansOzellik.CariTemel, false, null));
        Assert.Equal(" [🔒 VIP]", LisansManager.OzellikEtiketEki(LisansOzellik.MobilSaha));
        Assert.Equal(1, LisansManager.MaksimumDepoSayisi());
    }

    [Fact]
    public void KeyIsRefused()
    {
        // An arbitrary key gives null against this machine's hardware ID. Applying it fails and
        // leaves no active licence.
        Assert.Null(LisansManager.SabitLisansKontrolEt("ABCD-1234-EFGH-5678", LisansManager.DonanimIDGetir()));
        Assert.False(LisansManager.LisansiUygula("ABCD-1234-EFGH-5678"));
        Assert.False(LisansManager.LisansDurumunuGetir().Item1);
    }
}
