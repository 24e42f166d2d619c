/*
 * Decides which license package a customer has and what that package allows. PaketBelirle turns
 * the stored package type, plan name and end date into a LisansPaketi. GerekenPaket gives the
 * lowest package each feature needs, and the other helpers build the names, badges and warnings
 * shown to the user. The last two methods read the Kullanicilar table to cap how many active users
 * may log in under a package.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace LORBETOR._4
{
    public static class LisansPolitikasi
    {
        /// <summary>
        /// Finds the package in a fixed order: inactive flag first, then an exact match on the type
        /// code, then words in the plan name, and last the days left until the end date. The first
        /// rule that matches wins.
        /// </summary>
        public static LisansPaketi PaketBelirle(string paketTipi, string planAdi, DateTime bitisTarihi, bool lisansAktifMi)
        {
            // An inactive license yields SuresizDolmus whatever the other arguments say.
            if (!lisansAktifMi) return LisansPaketi.SuresizDolmus;

            // Null inputs become empty strings, so every Equals and Contains check below works
            // without null checks.
            string tip = (paketTipi ?? string.Empty).Trim();
            string ad = (planAdi ?? string.Empty).Trim();

            // A Demo type code is given the full Vip package.
            if (tip.Equals("Demo", StringComparison.OrdinalIgnoreCase))
                return LisansPaketi.Vip;

            if (tip.Equals("Sinirsiz", StringComparison.OrdinalIgnoreCase) ||
                tip.Equals("Vip", StringComparison.OrdinalIgnoreCase) ||
                tip.Equals("Lifetime", StringComparison.OrdinalIgnoreCase) ||
                tip.Equals("OmurBoyu", StringComparison.OrdinalIgnoreCase))
                return LisansPaketi.Vip;

            if (tip.Equals("ProErp", StringComparison.OrdinalIgnoreCase) ||
                tip.Equals("Pro", StringComparison.OrdinalIgnoreCase) ||
                tip.Equals("1Y", StringComparison.OrdinalIgnoreCase) ||
                tip.Equals("1Yil", StringComparison.OrdinalIgnoreCase))
                return LisansPaketi.ProErp;

            if (tip.Equals("Avantajli", StringComparison.OrdinalIgnoreCase) ||
                tip.Equals("Ticari", StringComparison.OrdinalIgnoreCase) ||
                tip.Equals("6M", StringComparison.OrdinalIgnoreCase) ||
                tip.Equals("6Ay", StringComparison.OrdinalIgnoreCase))
                return LisansPaketi.Avantajli;

            if (tip.Equals("Esnaf", StringComparison.OrdinalIgnoreCase) ||
                tip.Equals("3M", StringComparison.OrdinalIgnoreCase) ||
                tip.Equals("3Ay", StringComparison.OrdinalIgnoreCase))
                return LisansPaketi.Esnaf;

            if (tip.Equals("Baslangic", StringComparison.OrdinalIgnoreCase) ||
                tip.Equals("1M", StringComparison.OrdinalIgnoreCase) ||
                tip.Equals("1Ay", StringComparison.OrdinalIgnoreCase))
                return LisansPaketi.Baslangic;

            // The plan name is upper-cased with the invariant culture, and both the Turkish-letter
            // and ASCII spellings are checked. The order matters: "VIP PRO" hits the VIP test
            // first and gives Vip. An end year after 2090 also counts as Vip.
            string adUp = ad.ToUpperInvariant();
            if (adUp.Contains("VIP") || adUp.Contains("SINIRSIZ") || adUp.Contains("ÖMÜR") || adUp.Contains("OMUR") || adUp.Contains("LIFETIME") || bitisTarihi.Year > 2090)
                return LisansPaketi.Vip;

            if (adUp.Contains("PRO") || adUp.Contains("1 YIL") || adUp.Contains("1YIL"))
                return LisansPaketi.ProErp;

            if (adUp.Contains("AVANTAJ") || adUp.Contains("TİCARİ") || adUp.Contains("TICARI") || adUp.Contains("6 AY") || adUp.Contains("6AY"))
                return LisansPaketi.Avantajli;

            if (adUp.Contains("ESNAF") || adUp.Contains("3 AY") || adUp.Contains("3AY"))
                return LisansPaketi.Esnaf;

            if (adUp.Contains("BAŞLANGIÇ") || adUp.Contains("BASLANGIC") || adUp.Contains("1 AY") || adUp.Contains("1AY"))
                return LisansPaketi.Baslangic;

            // If nothing else matched, the package comes from the days left. For example, 300 days
            // left passes the 220 threshold and gives ProErp, and 100 days left gives Baslangic.
            // An end date already in the past gives a negative value and so Baslangic.
            double gunkaldi = (bitisTarihi - DateTime.Now).TotalDays;
            if (gunkaldi > 450) return LisansPaketi.Vip;
            if (gunkaldi > 220) return LisansPaketi.ProErp;
            if (gunkaldi > 110) return LisansPaketi.Avantajli;
            if (gunkaldi > 45) return LisansPaketi.Esnaf;
            return LisansPaketi.Baslangic;
        }

        /// <summary>
        /// Maps each feature to the lowest package that unlocks it. OzellikPaketteAcikMi,
        /// OzellikEtiketEki and UyariMetniOlustur all rely on this mapping.
        /// </summary>
        public static LisansPaketi GerekenPaket(LisansOzellik ozellik)
        {
            switch (ozellik)
            {
                // Backup needs only SuresizDolmus, so it stays open even with an inactive license.
                case LisansOzellik.Yedekleme:
                    return LisansPaketi.SuresizDolmus;

                case LisansOzellik.CariTemel:
                    return LisansPaketi.Baslangic;

                case LisansOzellik.KasaYonetimi:
                case LisansOzellik.StokVeFis:
                case LisansOzellik.HizliSatisVeZ:
                case LisansOzellik.WhatsAppEkstreVeMutabakat:
                case LisansOzellik.TahsilatPlanVeHatirlatma:
                case LisansOzellik.KirmiziListeVeRisk:
                case LisansOzellik.IskontoIslemi:
                case LisansOzellik.Dashboard:
                case LisansOzellik.CekVeSenet:
                case LisansOzellik.BarkodEtiket:
                    return LisansPaketi.Esnaf;

                case LisansOzellik.CokluDepoTransfer:
                case LisansOzellik.VeriAmbariRapor:
                case LisansOzellik.TopluFiyatGuncelle:
                case LisansOzellik.StokCariBirlestir:
                case LisansOzellik.SistemLoglari:
                    return LisansPaketi.Avantajli;

                case LisansOzellik.FizikiPos:
                case LisansOzellik.EBelge:
                case LisansOzellik.SqlScript:
                case LisansOzellik.MasauastuAiVePatronZ:
                    return LisansPaketi.ProErp;

                case LisansOzellik.MobilSaha:
                    return LisansPaketi.Vip;

                // Any feature not listed above needs Vip.
                default:
                    return LisansPaketi.Vip;
            }
        }

        /// <summary>
        /// Compares the enum values directly. A feature is open when the current package's value is
        /// at least the required package's value.
        /// </summary>
        public static bool OzellikPaketteAcikMi(LisansPaketi mevcutPaket, LisansOzellik ozellik)
        {
            LisansPaketi gerekenPaket = GerekenPaket(ozellik);
            return mevcutPaket >= gerekenPaket;
        }

        /// <summary>
        /// Default 1 covers SuresizDolmus and any unknown value. Vip's int.MaxValue is treated as
        /// "unlimited" by KullaniciGirisIzniVarMi.
        /// </summary>
        public static int MaksimumKullaniciSayisi(LisansPaketi paket)
        {
            switch (paket)
            {
                case LisansPaketi.Baslangic: return 1;
                case LisansPaketi.Esnaf: return 2;
                case LisansPaketi.Avantajli: return 3;
                case LisansPaketi.ProErp: return 5;
                case LisansPaketi.Vip: return int.MaxValue;
                default: return 1;
            }
        }

        /// <summary>
        /// Only Avantajli and higher lift the warehouse limit; the lower packages and any unknown
        /// value get one.
        /// </summary>
        public static int MaksimumDepoSayisi(LisansPaketi paket)
        {
            switch (paket)
            {
                case LisansPaketi.Baslangic: return 1;
                case LisansPaketi.Esnaf: return 1;
                case LisansPaketi.Avantajli: return int.MaxValue;
                case LisansPaketi.ProErp: return int.MaxValue;
                case LisansPaketi.Vip: return int.MaxValue;
                default: return 1;
            }
        }

        public static string PaketAdiGetir(LisansPaketi paket)
        {
            switch (paket)
            {
                case LisansPaketi.SuresizDolmus: return "Lisans Yok / Süresi Dolmuş";
                case LisansPaketi.Baslangic: return "Başlangıç (1 Aylık)";
                case LisansPaketi.Esnaf: return "Esnaf (3 Aylık)";
                case LisansPaketi.Avantajli: return "Avantajlı (6 Aylık)";
                case LisansPaketi.ProErp: return "Pro ERP (1 Yıllık)";
                case LisansPaketi.Vip: return "Ömür Boyu Sınırsız VIP";
                default: return "Bilinmeyen Paket";
            }
        }

        /// <summary>
        /// The trailing "+" on each badge means "this package or higher". SuresizDolmus falls to
        /// the generic default.
        /// </summary>
        public static string PaketKisaRozetiGetir(LisansPaketi paket)
        {
            switch (paket)
            {
                case LisansPaketi.Baslangic: return "Başlangıç+";
                case LisansPaketi.Esnaf: return "Esnaf+";
                case LisansPaketi.Avantajli: return "Avantajlı+";
                case LisansPaketi.ProErp: return "Pro ERP+";
                case LisansPaketi.Vip: return "VIP";
                default: return "Lisanslı";
            }
        }

        public static string OzellikAdiGetir(LisansOzellik ozellik)
        {
            switch (ozellik)
            {
                case LisansOzellik.Yedekleme: return "Veritabanı Yedekleme & Geri Yükleme";
                case LisansOzellik.CariTemel: return "Cari Hesap Takibi";
                case LisansOzellik.KasaYonetimi: return "Kasa Yönetimi (Gelir / Gider)";
                case LisansOzellik.StokVeFis: return "Stok Yönetimi & Satış/Alış Fişleri";
                case LisansOzellik.HizliSatisVeZ: return "Dokunmatik Hızlı Satış [F10] & Gün Sonu Z Raporu";
                case LisansOzellik.WhatsAppEkstreVeMutabakat: return "WhatsApp Ekstre & Mutabakat Mektubu";
                case LisansOzellik.TahsilatPlanVeHatirlatma: return "Tahsilat Günü, Plan Listesi & Hatırlatmalar";
                case LisansOzellik.KirmiziListeVeRisk: return "Kırmızı Liste & Risk Limiti Kontrolü";
                case LisansOzellik.IskontoIslemi: return "Cari İskonto İşleme";
                case LisansOzellik.Dashboard: return "Finansal Gösterge Paneli (Dashboard)";
                case LisansOzellik.CekVeSenet: return "Çek ve Senet Yönetimi";
                case LisansOzellik.BarkodEtiket: return "Barkod Etiket Basımı & Tasarımcı";
                case LisansOzellik.CokluDepoTransfer: return "Çoklu Depo, Transfer Fişi & Sayım Fişi";
                case LisansOzellik.VeriAmbariRapor: return "Veri Ambarı & Gelişmiş Raporlar";
                case LisansOzellik.TopluFiyatGuncelle: return "Toplu Fiyat Güncelleme (Zam / İndirim)";
                case LisansOzellik.StokCariBirlestir: return "Stok & Cari Birleştirme Araçları";
                case LisansOzellik.SistemLoglari: return "Sistem Güvenlik ve İşlem Logları";
                case LisansOzellik.FizikiPos: return "Fiziki POS Cihazı Entegrasyonu ([F6] / POS'a Gönder)";
                case LisansOzellik.EBelge: return "GİB e-Fatura / e-Arşiv / e-İrsaliye Entegrasyonu";
                case LisansOzellik.SqlScript: return "SQL Script Çalıştırma Konsolu";
                case LisansOzellik.MasauastuAiVePatronZ: return "Masaüstü Yapay Zeka Asistanı & Patron WhatsApp Z-Raporu";
                case LisansOzellik.MobilSaha: return "Mobil Saha PWA & Ofis Mobil Saha Modülü";
                // Features without a display name fall back to the enum member name.
                default: return ozellik.ToString();
            }
        }

        /// <summary>
        /// Returns an empty suffix when the feature is open. Otherwise it returns a lock badge
        /// naming the required package: CekVeSenet under Baslangic gives " [🔒 Esnaf+]".
        /// </summary>
        public static string OzellikEtiketEki(LisansPaketi mevcutPaket, LisansOzellik ozellik)
        {
            if (OzellikPaketteAcikMi(mevcutPaket, ozellik))
                return string.Empty;

            LisansPaketi gerekenPaket = GerekenPaket(ozellik);
            return $" [🔒 {PaketKisaRozetiGetir(gerekenPaket)}]";
        }

        /// <summary>
        /// Builds the warning text from the feature name, the full name of the current package and
        /// the full name of the required package.
        /// </summary>
        public static string UyariMetniOlustur(LisansPaketi mevcutPaket, LisansOzellik ozellik)
        {
            string ozellikAdi = OzellikAdiGetir(ozellik);
            string paketAdi = PaketAdiGetir(mevcutPaket);
            string gerekenAdi = PaketAdiGetir(GerekenPaket(ozellik));

            return $"🔒 '{ozellikAdi}' özelliği mevcut lisans paketinizde kapalıdır.\n\n" +
                   $"• Mevcut Paketiniz: {paketAdi}\n" +
                   $"• Gerekli En Düşük Paket: {gerekenAdi}\n\n" +
                   $"Lisans & Paket Yönetimi ekranını açıp paketinizi yükseltmek ister misiniz?";
        }

        /// <summary>
        /// Opens the license and package screen. Any exception is swallowed, so the caller gets no
        /// sign of failure.
        /// </summary>
        public static void LisansEkraniAc(Form owner)
        {
            try
            {
                // When the owner is itself a modal dialog, the license form is shown as a dialog
                // over it instead of in a tab.
                if (owner != null && !owner.IsDisposed && owner.Modal)
                {
                    using (frmLisansVePaketler frm0 = new frmLisansVePaketler())
                    {
                        frm0.ShowDialog(owner);
                        return;
                    }
                }

                // Looks for the main form in order: the owner itself, then the owner's MDI parent,
                // then any open main form that is not disposed.
                AnaForm ana = owner as AnaForm ?? owner?.MdiParent as AnaForm ?? Application.OpenForms.OfType<AnaForm>().FirstOrDefault(x => !x.IsDisposed);
                if (ana != null)
                {
                    ana.OpenFormInTab(new frmLisansVePaketler());
                }
                else
                {
                    // With no main form available, it falls back to a modal dialog; owner may be
                    // null here.
                    using (frmLisansVePaketler frm0 = new frmLisansVePaketler())
                    {
                        frm0.ShowDialog(owner);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Shows the upgrade warning and opens the license screen only if the user answers Yes.
        /// </summary>
        public static void YukseltmeUyarisiGoster(LisansPaketi mevcutPaket, LisansOzellik ozellik, Form owner = null)
        {
            string mesaj = UyariMetniOlustur(mevcutPaket, ozellik);
            if (XtraMessageBox.Show(mesaj, "Lisans Paketi Yükseltme Gerekli", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
            {
                LisansEkraniAc(owner);
            }
        }

        /// <summary>
        /// Expects an open connection. Rows with a NULL or false IsActive are skipped, and a NULL
        /// KullaniciID becomes 0.
        /// </summary>
        public static List<(int Id, string Ad, bool Aktif)> AktifKullanicilariGetir(SqlConnection conn)
        {
            List<(int Id, string Ad, bool Aktif)> liste = new List<(int Id, string Ad, bool Aktif)>();
            using (SqlCommand cmdList = new SqlCommand("SELECT KullaniciID, KullaniciAdi, IsActive FROM Kullanicilar", conn))
            using (SqlDataReader rdrList = cmdList.ExecuteReader())
            {
                while (rdrList.Read())
                {
                    int id = rdrList["KullaniciID"] != DBNull.Value ? Convert.ToInt32(rdrList["KullaniciID"]) : 0;
                    string ad = rdrList["KullaniciAdi"]?.ToString() ?? string.Empty;
                    bool aktifMi = rdrList["IsActive"] != DBNull.Value && Convert.ToBoolean(rdrList["IsActive"]);

                    if (aktifMi)
                    {
                        liste.Add((id, ad, aktifMi));
                    }
                }

                // Puts "admin" first (compared case-insensitively), then sorts by Id. This order
                // sets each user's seat number in KullaniciGirisIzniVarMi.
                return liste.OrderBy(x => string.Equals(x.Ad, "admin", StringComparison.OrdinalIgnoreCase) ? 0 : 1).ThenBy(x => x.Id).ToList();
            }
        }

        /// <summary>
        /// Decides if a user may log in under the package's user limit. It reports the active
        /// count, the limit and the user's seat number through the out parameters.
        /// </summary>
        public static bool KullaniciGirisIzniVarMi(SqlConnection conn, string kullaniciAdi, LisansPaketi paket, out int aktifSayisi, out int maxLimit, out int siraNo)
        {
            List<(int Id, string Ad, bool Aktif)> aktifKullanicilar = AktifKullanicilariGetir(conn);
            aktifSayisi = aktifKullanicilar.Count;
            maxLimit = MaksimumKullaniciSayisi(paket);

            // Admin always gets in with seat 1, even when the limit is exceeded.
            if (string.Equals(kullaniciAdi?.Trim(), "admin", StringComparison.OrdinalIgnoreCase))
            {
                siraNo = 1;
                return true;
            }

            // If the package is unlimited or the active count fits the limit, everyone gets in and
            // is reported as seat 1.
            if (maxLimit == int.MaxValue || aktifSayisi <= maxLimit)
            {
                siraNo = 1;
                return true;
            }

            // When over the limit, the seat is the user's 1-based position in the ordered list.
            // Example: Esnaf has a limit of 2 and the active users are admin, ali (Id 5) and veli
            // (Id 7). Ali gets seat 2 and is allowed; veli gets seat 3 and is refused. A name not
            // in the list gets seat count+1 and is refused.
            int girilenIndex = aktifKullanicilar.FindIndex(x => string.Equals(x.Ad.Trim(), (kullaniciAdi ?? "").Trim(), StringComparison.OrdinalIgnoreCase));
            siraNo = girilenIndex >= 0 ? girilenIndex + 1 : aktifSayisi + 1;

            return siraNo <= maxLimit;
        }
    }
}
