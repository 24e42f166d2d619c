using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;

namespace LORBETOR._4
{
    /// <summary>
    /// The licence state of this machine: the 14-day trial, and the package, feature and limit checks that
    /// LisansPolitikasi defines. The trial is recorded twice, in a file beside the database and under the program's
    /// registry key; either record alone counts, so removing one of them gives no second trial. The project holds
    /// no scheme by which a licence key is made or checked, so no key can be verified here and every key is refused.
    /// </summary>
    public static class LisansManager
    {
        private const int DenemeGunSayisi = 14;
        // PaketBelirle maps this package type to Vip, so the trial opens every feature.
        private const string DenemeTuru = "Demo";
        private const string RegistryYolu = @"SOFTWARE\VELRELOR_DENEME";
        private const string RegistryOnEki = "Deneme";
        private static readonly string DenemeDosyasi = Path.Combine(SqliteSchemaInitializer.DataDirectory, "deneme.dat");
        // Small corrections of the clock (time synchronisation) are not taken for a clock set back.
        private static readonly TimeSpan SaatToleransi = TimeSpan.FromMinutes(10);
        // OzellikIzinliMi runs for every menu item and button, so the state is read at most once a minute.
        private static readonly TimeSpan OnbellekSuresi = TimeSpan.FromMinutes(1);

        private static readonly object Kilit = new object();
        private static (bool Gecerli, string Mesaj, string LisansTuru, DateTime? Bitis, int KalanGun)? _durum;
        private static DateTime _durumZamani;
        private static string _donanimId;

        /// <summary>A licence read from a verified key. None can be verified here, so none is ever made.</summary>
        public sealed class LisansBilgisi
        {
            private LisansBilgisi() { }
            public string PlanAdi { get; }
            public DateTime BitisTarihi { get; }
        }

        /// <summary>
        /// (valid, message, package type, end date, days left). The state is the trial's: none started, running,
        /// ended, or refused because the clock was set back or the record was altered.
        /// </summary>
        public static (bool Gecerli, string Mesaj, string LisansTuru, DateTime? Bitis, int KalanGun) LisansDurumunuGetir()
        {
            lock (Kilit)
            {
                DateTime simdi = DateTime.UtcNow;
                // A clock that moved back since the state was read invalidates the cached state.
                if (_durum.HasValue && simdi >= _durumZamani && simdi - _durumZamani < OnbellekSuresi)
                    return _durum.Value;

                var durum = DurumHesapla(simdi);
                _durum = durum;
                _durumZamani = simdi;
                return durum;
            }
        }

        private static (bool, string, string, DateTime?, int) DurumHesapla(DateTime simdi)
        {
            DenemeKaydi kayit = KayitOku();
            if (SaatGeriMi(kayit, simdi))
                return (false, "Sistem saati geri alınmış! Lütfen bilgisayarınızın tarih ve saatini düzeltiniz.", null, null, 0);
            SonGorulenZamaniKaydet(kayit, simdi);

            if (kayit.Bozuk)
                return (false, "Deneme sürümü kaydı bozulmuş veya bu bilgisayara ait değil; deneme süresi kullanılamaz.", null, null, 0);
            if (kayit.Baslangic == null)
                return (false, "Bu bilgisayarda etkin bir lisans veya deneme sürümü bulunamadı. 14 günlük ücretsiz deneme sürümünü lisans ekranından başlatabilirsiniz.", null, null, 0);

            DateTime bitis = kayit.Baslangic.Value.AddDays(DenemeGunSayisi);
            if (simdi >= bitis)
                return (false, $"14 günlük deneme süreniz {bitis.ToLocalTime():dd.MM.yyyy} tarihinde sona ermiştir.", DenemeTuru, bitis.ToLocalTime(), 0);

            int kalanGun = (int)Math.Ceiling((bitis - simdi).TotalDays);
            return (true, $"14 Günlük Deneme Sürümü Aktif (Kalan: {kalanGun} Gün)", DenemeTuru, bitis.ToLocalTime(), kalanGun);
        }

        public static LisansPaketi AktifPaketGetir()
        {
            var durum = LisansDurumunuGetir();
            return LisansPolitikasi.PaketBelirle(durum.LisansTuru, null, durum.Bitis ?? DateTime.MinValue, durum.Gecerli);
        }

        public static string AktifPaketAdiGetir()
        {
            var durum = LisansDurumunuGetir();
            LisansPaketi paket = AktifPaketGetir();
            return durum.Gecerli && durum.LisansTuru == DenemeTuru
                ? $"Deneme Sürümü ({LisansPolitikasi.PaketKisaRozetiGetir(paket)})"
                : LisansPolitikasi.PaketAdiGetir(paket);
        }

        /// <summary>
        /// Whether the active package opens the feature. When it does not and showDialog is set, the upgrade
        /// warning is shown over owner.
        /// </summary>
        public static bool OzellikIzinliMi(LisansOzellik ozellik, bool showDialog = false, Form owner = null)
        {
            LisansPaketi paket = AktifPaketGetir();
            if (LisansPolitikasi.OzellikPaketteAcikMi(paket, ozellik))
                return true;
            if (showDialog)
                LisansPolitikasi.YukseltmeUyarisiGoster(paket, ozellik, owner);
            return false;
        }

        public static string OzellikEtiketEki(LisansOzellik ozellik) => LisansPolitikasi.OzellikEtiketEki(AktifPaketGetir(), ozellik);

        public static int MaksimumKullaniciSayisi() => LisansPolitikasi.MaksimumKullaniciSayisi(AktifPaketGetir());

        public static int MaksimumDepoSayisi() => LisansPolitikasi.MaksimumDepoSayisi(AktifPaketGetir());

        /// <summary>Drops the cached state, so the next check reads the records again.</summary>
        public static void CacheTemizle()
        {
            lock (Kilit) { _durum = null; }
        }

        /// <summary>
        /// Whether the clock (or the given local time) lies before the latest time this machine has seen. When it
        /// does not, the time is recorded as the latest seen.
        /// </summary>
        public static bool SaatGeriAlinmisMi(DateTime? zaman = null)
        {
            DateTime simdi = zaman?.ToUniversalTime() ?? DateTime.UtcNow;
            lock (Kilit)
            {
                DenemeKaydi kayit = KayitOku();
                if (SaatGeriMi(kayit, simdi))
                    return true;
                SonGorulenZamaniKaydet(kayit, simdi);
                return false;
            }
        }

        /// <summary>Whether a trial was ever started on this machine (an altered record counts as used).</summary>
        public static bool DenemeSuresiDahaOnceKullanildiMi()
        {
            lock (Kilit)
            {
                DenemeKaydi kayit = KayitOku();
                return kayit.Bozuk || kayit.Baslangic != null;
            }
        }

        /// <summary>
        /// Starts the 14-day trial, once per machine: nothing is started when a trial was already used or the clock
        /// is set back. Returns whether it started now.
        /// </summary>
        public static bool DenemeSurumunuKontrolEtVeBaslat()
        {
            lock (Kilit)
            {
                DateTime simdi = DateTime.UtcNow;
                DenemeKaydi kayit = KayitOku();
                if (kayit.Bozuk || kayit.Baslangic != null || SaatGeriMi(kayit, simdi))
                    return false;
                if (KayitYaz(simdi, simdi) == 0)
                    throw new IOException("Deneme sürümü kaydı yazılamadı: " + DenemeDosyasi);
                return true;
            }
        }

        /// <summary>
        /// The machine code shown to the user: a hash of this machine's name, its machine ID (machine-id file or
        /// Windows MachineGuid) and its processor count, as five groups of four hex digits.
        /// </summary>
        public static string DonanimIDGetir()
        {
            if (_donanimId != null)
                return _donanimId;

            string makineKimligi = null;
            foreach (string yol in new[] { "/etc/machine-id", "/var/lib/dbus/machine-id" })
            {
                try { if (File.Exists(yol)) { makineKimligi = File.ReadAllText(yol).Trim(); break; } }
                catch { }
            }
            if (string.IsNullOrEmpty(makineKimligi))
            {
                try
                {
                    using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Cryptography"))
                        makineKimligi = key?.GetValue("MachineGuid")?.ToString();
                }
                catch { }
            }

            string kaynak = string.Join("|", Environment.MachineName, makineKimligi ?? "", Environment.ProcessorCount);
            string hex = Ozet(kaynak).Substring(0, 20);
            _donanimId = string.Join("-", Enumerable.Range(0, 5).Select(i => hex.Substring(i * 4, 4)));
            return _donanimId;
        }

        /// <summary>
        /// Checks a key against the machine code. No scheme that makes or checks keys is known, so no key can be
        /// verified: every key is refused (null).
        /// </summary>
        public static LisansBilgisi SabitLisansKontrolEt(string anahtar, string donanimId) => null;

        /// <summary>Stores a licence verified by SabitLisansKontrolEt. Nothing unverified is ever stored.</summary>
        public static void LisansDosyasiOlustur(LisansBilgisi lisans)
        {
            throw new InvalidOperationException("Doğrulanmamış bir lisans kaydedilemez.");
        }

        /// <summary>Applies a key for this machine; false when the key is refused (always, see SabitLisansKontrolEt).</summary>
        public static bool LisansiUygula(string anahtar)
        {
            LisansBilgisi lisans = SabitLisansKontrolEt(anahtar, DonanimIDGetir());
            if (lisans == null)
                return false;
            LisansDosyasiOlustur(lisans);
            CacheTemizle();
            return true;
        }

        #region Deneme kaydı

        /// <summary>The trial record, merged from the file and the registry (times in UTC).</summary>
        private struct DenemeKaydi
        {
            public DateTime? Baslangic;
            public DateTime? SonGorulen;
            public bool Bozuk;
        }

        private static bool SaatGeriMi(DenemeKaydi kayit, DateTime simdi)
        {
            // The record is written with the start time as the first time seen, so the latest time seen is enough.
            return kayit.SonGorulen.HasValue && simdi < kayit.SonGorulen.Value - SaatToleransi;
        }

        private static void SonGorulenZamaniKaydet(DenemeKaydi kayit, DateTime simdi)
        {
            // An altered record is left as it is: signing it again would make the alteration valid.
            if (kayit.Bozuk || (kayit.SonGorulen.HasValue && simdi <= kayit.SonGorulen.Value))
                return;
            KayitYaz(kayit.Baslangic, simdi);
        }

        private static DenemeKaydi KayitOku()
        {
            var kayit = new DenemeKaydi();
            foreach (Dictionary<string, string> degerler in new[] { DosyaOku(), RegistryOku() })
            {
                if (degerler == null)
                    continue;
                if (!Cozumle(degerler, out DateTime? baslangic, out DateTime sonGorulen))
                {
                    kayit.Bozuk = true;
                    continue;
                }
                if (baslangic.HasValue && (kayit.Baslangic == null || baslangic < kayit.Baslangic))
                    kayit.Baslangic = baslangic;
                if (kayit.SonGorulen == null || sonGorulen > kayit.SonGorulen)
                    kayit.SonGorulen = sonGorulen;
            }
            return kayit;
        }

        private static bool Cozumle(Dictionary<string, string> degerler, out DateTime? baslangic, out DateTime sonGorulen)
        {
            baslangic = null;
            sonGorulen = default;
            if (!degerler.TryGetValue("Baslangic", out string bas) || !degerler.TryGetValue("SonGorulen", out string son) ||
                !degerler.TryGetValue("Imza", out string imza) || imza != Imza(bas, son))
                return false;
            if (!long.TryParse(son, NumberStyles.None, CultureInfo.InvariantCulture, out long sonTicks) || sonTicks > DateTime.MaxValue.Ticks)
                return false;
            sonGorulen = new DateTime(sonTicks, DateTimeKind.Utc);
            if (bas.Length == 0)
                return true;
            if (!long.TryParse(bas, NumberStyles.None, CultureInfo.InvariantCulture, out long basTicks) || basTicks > DateTime.MaxValue.Ticks)
                return false;
            baslangic = new DateTime(basTicks, DateTimeKind.Utc);
            return true;
        }

        /// <summary>Writes the record to both places and returns in how many it was written.</summary>
        private static int KayitYaz(DateTime? baslangic, DateTime sonGorulen)
        {
            _durum = null;
            string bas = baslangic?.Ticks.ToString(CultureInfo.InvariantCulture) ?? "";
            string son = sonGorulen.Ticks.ToString(CultureInfo.InvariantCulture);
            string imza = Imza(bas, son);
            int yazilan = 0;

            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(DenemeDosyasi));
                string gecici = DenemeDosyasi + ".tmp";
                File.WriteAllText(gecici, $"Baslangic={bas}\nSonGorulen={son}\nImza={imza}\n");
                if (File.Exists(DenemeDosyasi))
                    File.Delete(DenemeDosyasi);
                File.Move(gecici, DenemeDosyasi);
                yazilan++;
            }
            catch { }

            try
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryYolu))
                {
                    key.SetValue(RegistryOnEki + "Baslangic", bas);
                    key.SetValue(RegistryOnEki + "SonGorulen", son);
                    key.SetValue(RegistryOnEki + "Imza", imza);
                }
                yazilan++;
            }
            catch { }

            return yazilan;
        }

        private static Dictionary<string, string> DosyaOku()
        {
            try
            {
                if (!File.Exists(DenemeDosyasi))
                    return null;
                var degerler = new Dictionary<string, string>();
                foreach (string satir in File.ReadAllLines(DenemeDosyasi))
                {
                    int esittir = satir.IndexOf('=');
                    if (esittir > 0)
                        degerler[satir.Substring(0, esittir)] = satir.Substring(esittir + 1);
                }
                return degerler;
            }
            catch
            {
                // A file that exists but cannot be read counts as an altered record.
                return new Dictionary<string, string>();
            }
        }

        private static Dictionary<string, string> RegistryOku()
        {
            try
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryYolu))
                {
                    if (key == null)
                        return null;
                    var degerler = new Dictionary<string, string>();
                    foreach (string ad in new[] { "Baslangic", "SonGorulen", "Imza" })
                    {
                        object deger = key.GetValue(RegistryOnEki + ad);
                        if (deger != null)
                            degerler[ad] = deger.ToString();
                    }
                    return degerler.Count == 0 ? null : degerler;
                }
            }
            catch
            {
                return null;
            }
        }

        // Binds the record to this machine, so an edited record, or one copied from another machine, is refused.
        private static string Imza(string baslangic, string sonGorulen) =>
            Ozet("VELRELOR_DENEME|" + DonanimIDGetir() + "|" + baslangic + "|" + sonGorulen);

        private static string Ozet(string metin)
        {
            using (SHA256 sha = SHA256.Create())
                return string.Concat(sha.ComputeHash(Encoding.UTF8.GetBytes(metin)).Select(b => b.ToString("X2")));
        }

        #endregion
    }
}
