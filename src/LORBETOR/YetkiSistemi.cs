/*
 * Defines the catalogue of office (ofis.*) and mobile (mobil.*) permission keys and turns a user's
 * name, legacy role string and stored JSON detail into a YetkiDetayModel. Coz resolves in a fixed
 * order: admin check first, then the stored JSON, then substring rules on the role text. KontrolEt
 * answers key checks against that model, and BuildMobilPermissionMap and UyariGosterIfYok build on
 * it. SemaGarantile runs idempotent DDL for the permission column and the mobile session and
 * announcement tables, using a shared lock and a once-only flag.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Text.Json;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace LORBETOR._4
{
    /// <summary>
    /// Stateless apart from the schema flag; every permission method takes its model or raw inputs
    /// as arguments, and only UyariGosterIfYok reads the current session.
    /// </summary>
    public static class YetkiSistemi
    {
        /// <summary>
        /// Case-insensitive property matching lets stored JSON with differently cased names, such
        /// as "tumYetkiler" or "TumYetkiler", bind to the same model properties.
        /// </summary>
        private static readonly JsonSerializerOptions _jsonOpts = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };
        /// <summary>
        /// Guards both SemaGarantile overloads; Monitor locks are re-entrant, so the parameterless
        /// overload can call the connection overload while holding it.
        /// </summary>
        private static readonly object _schemaLock = new object();
        /// <summary>
        /// Set only after the DDL batch completes without an exception, so a failed attempt leaves
        /// it false and the next parameterless call tries again.
        /// </summary>
        private static bool _schemaCheckedOnce;

        /// <summary>
        /// Office permission definitions with key, display title and group. Templates filter this
        /// list by group name and key suffix ("Sil", "Gor"), so renaming a key or group changes
        /// which templates include it. UyariGosterIfYok also looks titles up here.
        /// </summary>
        public static readonly YetkiTanimi[] OfisTanimlari = new YetkiTanimi[]
        {
            new YetkiTanimi("ofis.dashboard", "Gösterge Paneli (Dashboard)", "Genel & Rapor"),
            new YetkiTanimi("ofis.hizliSatis", "Hızlı Satış (POS) Ekranı", "Satış & Fişler"),
            new YetkiTanimi("ofis.raporlarGor", "Gelişmiş Raporlar & Veri Ambarı", "Genel & Rapor"),
            new YetkiTanimi("ofis.gunSonuZ", "Gün Sonu Z-Raporu", "Genel & Rapor"),

            new YetkiTanimi("ofis.cariGor", "Cari Listesi & Ekstre Görüntüle", "Cari Yönetimi"),
            new YetkiTanimi("ofis.cariEkle", "Yeni Cari Kartı Aç", "Cari Yönetimi"),
            new YetkiTanimi("ofis.cariDuzenle", "Cari Kart & Hareket Düzenle", "Cari Yönetimi"),
            new YetkiTanimi("ofis.cariSil", "Cari Kart & Hareket Sil", "Cari Yönetimi"),
            new YetkiTanimi("ofis.cariHareket", "Tahsilat / Borç-Alacak / İskonto Gir", "Cari Yönetimi"),
            new YetkiTanimi("ofis.cariTopluIslem", "Pasif / Kırmızı Liste / Mutabakat / Hatırlat", "Cari Yönetimi"),

            new YetkiTanimi("ofis.stokGor", "Stok Listesi & Ekstre Görüntüle", "Stok Yönetimi"),
            new YetkiTanimi("ofis.stokEkle", "Yeni Stok Kartı Aç", "Stok Yönetimi"),
            new YetkiTanimi("ofis.stokDuzenle", "Stok Kartı Düzenle", "Stok Yönetimi"),
            new YetkiTanimi("ofis.stokSil", "Stok Sil & Pasif/Kırmızı Liste", "Stok Yönetimi"),
            new YetkiTanimi("ofis.stokFiyat", "Toplu Fiyat Güncelle & Barkod Etiket", "Stok Yönetimi"),

            new YetkiTanimi("ofis.depoGor", "Depo Yönetimi & Envanter Görüntüle", "Depo & Envanter"),
            new YetkiTanimi("ofis.depoEkleDuzenle", "Depo Kartı Aç / Düzenle / Varsayılan", "Depo & Envanter"),
            new YetkiTanimi("ofis.depoSil", "Depo Sil / Pasife Al", "Depo & Envanter"),
            new YetkiTanimi("ofis.depoSayim", "Depo Sayım & Hızlı Stok Giriş/Çıkış", "Depo & Envanter"),
            new YetkiTanimi("ofis.depoTransfer", "Depolar Arası Transfer Fişi", "Depo & Envanter"),

            new YetkiTanimi("ofis.fisGor", "Fiş & Fatura Listesi Görüntüle", "Satış & Fişler"),
            new YetkiTanimi("ofis.fisEkle", "Yeni Fiş / Fatura Oluştur", "Satış & Fişler"),
            new YetkiTanimi("ofis.fisDuzenle", "Mevcut Fiş / Fatura Düzenle", "Satış & Fişler"),
            new YetkiTanimi("ofis.fisSil", "Fiş / Fatura Sil & İptal Et", "Satış & Fişler"),

            new YetkiTanimi("ofis.kasaGor", "Kasa Hareketlerini Görüntüle", "Finans & Kasa"),
            new YetkiTanimi("ofis.kasaEkle", "Kasa Gelir / Gider Ekle", "Finans & Kasa"),
            new YetkiTanimi("ofis.kasaDuzenle", "Kasa Hareketini Düzenle", "Finans & Kasa"),
            new YetkiTanimi("ofis.kasaSil", "Kasa Hareketini Sil", "Finans & Kasa"),
            new YetkiTanimi("ofis.cekSenetGor", "Çek & Senet Listesi Görüntüle", "Finans & Kasa"),
            new YetkiTanimi("ofis.cekSenetEkleDuzenle", "Çek / Senet Ekle, Düzenle & Tahsil/Ciro", "Finans & Kasa"),
            new YetkiTanimi("ofis.cekSenetSil", "Çek / Senet Kaydı Sil", "Finans & Kasa"),

            new YetkiTanimi("ofis.mobilSahaGor", "Ofis 'Mobil Saha' Menüsünü Görüntüle", "Ofis Mobil Saha"),
            new YetkiTanimi("ofis.mobilBekleyenOnay", "Bekleyen Teklif & Harici Teklif Onayla/İptal", "Ofis Mobil Saha"),
            new YetkiTanimi("ofis.mobilYukleme", "Yükleme Noktası & Teslim Edilenler İşlemleri", "Ofis Mobil Saha"),
            new YetkiTanimi("ofis.mobilSayimOnay", "Mobil Depo Sayım & Transfer Fişleri", "Ofis Mobil Saha"),
            new YetkiTanimi("ofis.mobilMutabakatMesaj", "Plasiyer Mutabakat & Sahaya Mesaj/Görev", "Ofis Mobil Saha"),
            new YetkiTanimi("ofis.mobilAyarlar", "Mobil VDS Ayarları & Aktif Cihaz Oturumları", "Ofis Mobil Saha"),

            new YetkiTanimi("ofis.yedekle", "Veritabanı Yedekle & Geri Yükle", "Sistem & Yönetim"),
            new YetkiTanimi("ofis.eIslemler", "e-Fatura / e-Arşiv İşlemleri", "Sistem & Yönetim"),
            new YetkiTanimi("ofis.sistemAyarlari", "Firma, Parametreler, Tasarımlar, Log & SQL", "Sistem & Yönetim"),
            new YetkiTanimi("ofis.kullaniciYonetimi", "Kullanıcı & Yetki Yönetimi", "Sistem & Yönetim"),
            new YetkiTanimi("ofis.aiAsistan", "Masaüstü Yapay Zeka Asistanı", "Sistem & Yönetim"),
        };

        /// <summary>
        /// Mobile permission definitions; 36 entries, each passed with the extra true flag.
        /// BuildMobilPermissionMap emits exactly one map entry per entry here, and the Admin and
        /// "Salt Okunur" templates iterate this list.
        /// </summary>
        public static readonly YetkiTanimi[] MobilTanimlari = new YetkiTanimi[]
        {
            new YetkiTanimi("mobil.erisimAktif", "Mobil Uygulamaya (PWA / Web) Giriş İzni", "Giriş & Rol", true),

            new YetkiTanimi("mobil.siparisGiris", "Sipariş Oluştur (Ofise Gönder + Son Sipariş Tekrarı)", "Sipariş & Teklif", true),
            new YetkiTanimi("mobil.hariciTeklifGonder", "Harici Teklif Gönder", "Sipariş & Teklif", true),
            new YetkiTanimi("mobil.hariciTeklifListe", "Harici Teklifler Listesi & Onaya Çek / İptal", "Sipariş & Teklif", true),
            new YetkiTanimi("mobil.alisIadeGiris", "Alış & İade Fişi Oluştur (+ Alış / İade)", "Sipariş & Teklif", true),

            new YetkiTanimi("mobil.bekleyenGor", "Bekleyen İşlemleri Görüntüle", "Bekleyen İşlemler", true),
            new YetkiTanimi("mobil.bekleyenDuzenle", "Bekleyen İşlem Fişini Düzenle", "Bekleyen İşlemler", true),
            new YetkiTanimi("mobil.bekleyenOnayla", "Bekleyen İşlemi Onayla / Tahsil Et", "Bekleyen İşlemler", true),
            new YetkiTanimi("mobil.bekleyenIptalSil", "Bekleyen İşlemi İptal Et / Sil", "Bekleyen İşlemler", true),

            new YetkiTanimi("mobil.yuklemeMerkezi", "Yükleme Noktası Listesi Görüntüle", "Lojistik & Depo", true),
            new YetkiTanimi("mobil.teslimatYap", "Teslimat Onayla / Kısmi Teslimat Yap", "Lojistik & Depo", true),
            new YetkiTanimi("mobil.teslimEdilenlerGor", "Teslim Edilenler Listesi Görüntüle", "Lojistik & Depo", true),
            new YetkiTanimi("mobil.depoSayim", "Mobil Depo Sayım Fişi Gir / Kaydet", "Lojistik & Depo", true),
            new YetkiTanimi("mobil.depoTransfer", "Mobilden Depolar Arası Transfer Yap", "Lojistik & Depo", true),

            new YetkiTanimi("mobil.fiyatStokGor", "Hızlı Fiyat & Stok Sorgula", "Stok & Fiyat", true),
            new YetkiTanimi("mobil.stokKartAcDuzenle", "Yeni Stok Kartı Aç & Stok Düzenle", "Stok & Fiyat", true),
            new YetkiTanimi("mobil.hizliFiyatGuncelle", "Mobilden Hızlı Fiyat Güncelle", "Stok & Fiyat", true),
            new YetkiTanimi("mobil.kritikStokGor", "Kritik Stok Listesi Görüntüle", "Stok & Fiyat", true),
            new YetkiTanimi("mobil.kritikStokSiparis", "Kritik Stoktan Tedarik Siparişi Oluştur", "Stok & Fiyat", true),

            new YetkiTanimi("mobil.cariGor", "Cari Listesi & Hareket Geçmişini Görüntüle", "Cari & Tahsilat", true),
            new YetkiTanimi("mobil.cariBakiyeRiskGor", "Seçili Cari Anlık Bakiye / Risk / Kırmızı Liste", "Cari & Tahsilat", true),
            new YetkiTanimi("mobil.cariEkleDuzenle", "Yeni Cari Aç & Cari Kart Düzenle / Pasif Yap", "Cari & Tahsilat", true),
            new YetkiTanimi("mobil.cariSil", "Cari Kart Sil", "Cari & Tahsilat", true),
            new YetkiTanimi("mobil.cariHareketEkle", "Cari Tahsilat / Ödeme / Borç Hareketi Ekle", "Cari & Tahsilat", true),
            new YetkiTanimi("mobil.cariHareketDuzenleSil", "Cari Hareketini Düzenle / Sil", "Cari & Tahsilat", true),
            new YetkiTanimi("mobil.ekstreMakbuzPaylas", "WhatsApp & PDF Makbuz / Ekstre Paylaş", "Cari & Tahsilat", true),

            new YetkiTanimi("mobil.kasaGor", "Kasa Bakiyesi & Hareketleri Görüntüle", "Kasa & Rapor & AI", true),
            new YetkiTanimi("mobil.kasaIslem", "Kasa Gelir / Gider Ekle & Düzenle / Sil", "Kasa & Rapor & AI", true),
            new YetkiTanimi("mobil.raporlarGor", "Gelişmiş Raporlar Ekranını Çalıştır", "Kasa & Rapor & AI", true),
            new YetkiTanimi("mobil.patronOzeti", "Canlı Patron Özeti (Tüm Şirket Dashboard)", "Kasa & Rapor & AI", true),
            new YetkiTanimi("mobil.plasiyerGunlukOzet", "Bugünkü İşlemlerim (Plasiyer Günlük Özet)", "Kasa & Rapor & AI", true),
            new YetkiTanimi("mobil.tahsilatRota", "Günlük Ziyaret / Tahsilat Rotası & Ofis Mesajları", "Kasa & Rapor & AI", true),
            new YetkiTanimi("mobil.hatirlatmaGor", "Tahsilat Hatırlatmalarını Görüntüle", "Kasa & Rapor & AI", true),
            new YetkiTanimi("mobil.hatirlatmaIslem", "Hatırlatma Ekle / Durum Değiştir / Sil", "Kasa & Rapor & AI", true),
            new YetkiTanimi("mobil.cekSenetRapor", "Çek & Senet Vade Raporu Görüntüle", "Kasa & Rapor & AI", true),
            new YetkiTanimi("mobil.aiAsistan", "Mobil Yapay Zeka Asistanı", "Kasa & Rapor & AI", true),
        };

        /// <summary>
        /// Decides full-access status. Precedence is username, then parsed JSON, then role text, so
        /// a parsable JSON detail overrides the role string: role "Admin" with JSON
        /// {"TumYetkiler":false} returns false.
        /// </summary>
        public static bool IsAdminKullanici(string kullaniciAdi, string yetki, string yetkiDetayJson)
        {
            // The username "admin" (trimmed, any case) is always full access, whatever the role or
            // JSON says.
            if (string.Equals((kullaniciAdi ?? "").Trim(), "admin", StringComparison.OrdinalIgnoreCase))
                return true;

            // Malformed JSON throws and is caught, and JSON that deserializes to null ("null")
            // also falls through, so both cases drop to the role-text check.
            if (!string.IsNullOrWhiteSpace(yetkiDetayJson))
            {
                try
                {
                    YetkiDetayModel? detay = JsonSerializer.Deserialize<YetkiDetayModel>(yetkiDetayJson, _jsonOpts);
                    if (detay != null) return detay.TumYetkiler;
                }
                catch { }
            }

            // Legacy role text compared exactly after trimming and ignoring case; both the dotted
            // and ASCII spellings of Yönetici are accepted, but "Admin User" does not match.
            string y = (yetki ?? "").Trim();
            if (string.Equals(y, "Admin", StringComparison.OrdinalIgnoreCase) ||
                string.Equals(y, "Yönetici", StringComparison.OrdinalIgnoreCase) ||
                string.Equals(y, "Yonetici", StringComparison.OrdinalIgnoreCase))
                return true;

            return false;
        }

        /// <summary>
        /// Produces the effective permission model. Admins get the full Admin template; otherwise
        /// the stored JSON wins when it parses; otherwise permissions are inferred from keywords in
        /// the role text. Never returns null.
        /// </summary>
        public static YetkiDetayModel Coz(string kullaniciAdi, string yetki, string yetkiDetayJson)
        {
            // The JSON is parsed here and again below; the admin check must run first so a
            // full-access user never receives a partial set from JSON.
            if (IsAdminKullanici(kullaniciAdi, yetki, yetkiDetayJson))
                return SablonOlustur("Admin");

            if (!string.IsNullOrWhiteSpace(yetkiDetayJson))
            {
                try
                {
                    YetkiDetayModel? detay = JsonSerializer.Deserialize<YetkiDetayModel>(yetkiDetayJson, _jsonOpts);
                    if (detay != null)
                    {
                        // Rebuilding both sets with OrdinalIgnoreCase means later Contains checks
                        // in KontrolEt ignore key case. It also turns a missing or null array in
                        // the JSON into an empty set instead of null.
                        detay.Ofis = detay.Ofis != null ? new HashSet<string>(detay.Ofis, StringComparer.OrdinalIgnoreCase) : new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                        detay.Mobil = detay.Mobil != null ? new HashSet<string>(detay.Mobil, StringComparer.OrdinalIgnoreCase) : new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                        // Falls back to the trimmed legacy role, or "Özel Yetkili" when that is
                        // blank too, so the resolved model always has a role name.
                        if (string.IsNullOrWhiteSpace(detay.RolAdi))
                            detay.RolAdi = !string.IsNullOrWhiteSpace(yetki) ? yetki.Trim() : "Özel Yetkili";
                        return detay;
                    }
                }
                catch { }
            }

            // Keyword-inference path, reached when there is no JSON or it failed to parse or was
            // null.
            YetkiDetayModel m = new YetkiDetayModel { TumYetkiler = false };
            string ys = (yetki ?? string.Empty).Trim();
            // Turkish-culture lowercasing maps 'İ' to 'i', so input such as "CARİ" lowers to
            // "cari" and matches the keywords below.
            string lower = ys.ToLower(new CultureInfo("tr-TR"));

            // Checked before any other keyword and returns the whole Depocu template, so "Depocu
            // Kasa" gets no kasa rights. Because "depocu" contains "depo", this check has to stay
            // ahead of the depo rule.
            if (lower.Contains("depocu")) return SablonOlustur("Depocu");

            // Keywords are independent substring tests and accumulate. Example: "Cari, Kasa" gives
            // RolAdi "Cari, Kasa" and 13 office keys (6 cari, 3 çek/senet, 4 kasa). An empty role
            // gives "Plasiyer" with no office keys.
            m.RolAdi = string.IsNullOrWhiteSpace(ys) ? "Plasiyer" : ys;
            if (lower.Contains("dashboard")) m.Ofis.Add("ofis.dashboard");
            // A "cari" role also receives all three çek/senet keys, although those belong to the
            // Finans & Kasa group.
            if (lower.Contains("cari"))
            {
                m.Ofis.Add("ofis.cariGor"); m.Ofis.Add("ofis.cariEkle"); m.Ofis.Add("ofis.cariDuzenle"); m.Ofis.Add("ofis.cariSil"); m.Ofis.Add("ofis.cariHareket"); m.Ofis.Add("ofis.cariTopluIslem");
                m.Ofis.Add("ofis.cekSenetGor"); m.Ofis.Add("ofis.cekSenetEkleDuzenle"); m.Ofis.Add("ofis.cekSenetSil");
            }
            // A "stok" role also receives depo view, count and transfer, but not depo create/edit
            // or delete.
            if (lower.Contains("stok"))
            {
                m.Ofis.Add("ofis.stokGor"); m.Ofis.Add("ofis.stokEkle"); m.Ofis.Add("ofis.stokDuzenle"); m.Ofis.Add("ofis.stokSil"); m.Ofis.Add("ofis.stokFiyat");
                m.Ofis.Add("ofis.depoGor"); m.Ofis.Add("ofis.depoSayim"); m.Ofis.Add("ofis.depoTransfer");
            }
            // Same three depo keys the stok rule adds, so a role containing both words ends with
            // the same depo rights.
            if (lower.Contains("depo")) { m.Ofis.Add("ofis.depoGor"); m.Ofis.Add("ofis.depoSayim"); m.Ofis.Add("ofis.depoTransfer"); }
            if (lower.Contains("rapor")) { m.Ofis.Add("ofis.raporlarGor"); m.Ofis.Add("ofis.gunSonuZ"); }
            if (lower.Contains("yedek")) m.Ofis.Add("ofis.yedekle");
            if (lower.Contains("kasa")) { m.Ofis.Add("ofis.kasaGor"); m.Ofis.Add("ofis.kasaEkle"); m.Ofis.Add("ofis.kasaDuzenle"); m.Ofis.Add("ofis.kasaSil"); }

            // Every inferred, non-depocu role gets these 9 mobile keys regardless of keywords;
            // unlike the Plasiyer template it gets no cari or reminder mobile keys and no
            // ofis.mobilSahaGor.
            m.Mobil.Add("mobil.erisimAktif"); m.Mobil.Add("mobil.siparisGiris"); m.Mobil.Add("mobil.hariciTeklifGonder"); m.Mobil.Add("mobil.yuklemeMerkezi");
            m.Mobil.Add("mobil.teslimatYap"); m.Mobil.Add("mobil.teslimEdilenlerGor"); m.Mobil.Add("mobil.fiyatStokGor"); m.Mobil.Add("mobil.plasiyerGunlukOzet"); m.Mobil.Add("mobil.tahsilatRota");
            return m;
        }

        /// <summary>
        /// Builds a fresh model for a named role template. Names match exactly and case-sensitively
        /// after trimming; unknown, null or empty names give an empty "Özel Yetkili" model.
        /// </summary>
        public static YetkiDetayModel SablonOlustur(string sablon)
        {
            YetkiDetayModel m = new YetkiDetayModel();
            switch ((sablon ?? "").Trim())
            {
                case "Admin":
                    // Admin both sets TumYetkiler and lists every defined key, so per-key lookups
                    // succeed even for code that inspects the sets directly.
                    m.TumYetkiler = true;
                    m.RolAdi = "Admin";
                    foreach (YetkiTanimi a in OfisTanimlari) m.Ofis.Add(a.Anahtar);
                    foreach (YetkiTanimi a in MobilTanimlari) m.Mobil.Add(a.Anahtar);
                    return m;
                case "Plasiyer":
                    m.TumYetkiler = false;
                    m.RolAdi = "Plasiyer";
                    m.Ofis.Add("ofis.mobilSahaGor");
                    m.Mobil.Add("mobil.erisimAktif");
                    m.Mobil.Add("mobil.siparisGiris"); m.Mobil.Add("mobil.hariciTeklifGonder"); m.Mobil.Add("mobil.yuklemeMerkezi"); m.Mobil.Add("mobil.teslimatYap");
                    m.Mobil.Add("mobil.teslimEdilenlerGor"); m.Mobil.Add("mobil.fiyatStokGor"); m.Mobil.Add("mobil.cariGor"); m.Mobil.Add("mobil.cariBakiyeRiskGor");
                    m.Mobil.Add("mobil.cariHareketEkle"); m.Mobil.Add("mobil.ekstreMakbuzPaylas");
                    m.Mobil.Add("mobil.plasiyerGunlukOzet"); m.Mobil.Add("mobil.tahsilatRota"); m.Mobil.Add("mobil.hatirlatmaGor");
                    return m;
                case "Depocu":
                    m.TumYetkiler = false;
                    m.RolAdi = "Depocu";
                    m.Ofis.Add("ofis.stokGor"); m.Ofis.Add("ofis.depoGor"); m.Ofis.Add("ofis.depoSayim"); m.Ofis.Add("ofis.depoTransfer"); m.Ofis.Add("ofis.mobilSahaGor");
                    m.Ofis.Add("ofis.mobilYukleme"); m.Ofis.Add("ofis.mobilSayimOnay");
                    m.Mobil.Add("mobil.erisimAktif");
                    m.Mobil.Add("mobil.yuklemeMerkezi"); m.Mobil.Add("mobil.teslimatYap"); m.Mobil.Add("mobil.teslimEdilenlerGor");
                    m.Mobil.Add("mobil.fiyatStokGor"); m.Mobil.Add("mobil.depoSayim"); m.Mobil.Add("mobil.depoTransfer");
                    m.Mobil.Add("mobil.kritikStokGor");
                    return m;
                case "Ön Muhasebe":
                    m.TumYetkiler = false;
                    m.RolAdi = "Ön Muhasebe";
                    // Worked count: the 42 office definitions lose the 5 in "Sistem & Yönetim",
                    // then the 6 keys ending in "Sil", then ofis.mobilAyarlar, leaving 30 office
                    // keys. The suffix test is ordinal, so only an exact "Sil" ending is excluded.
                    foreach (YetkiTanimi t in OfisTanimlari) if (t.Grup != "Sistem & Yönetim" && !t.Anahtar.EndsWith("Sil", StringComparison.Ordinal) && t.Anahtar != "ofis.mobilAyarlar" && t.Anahtar != "ofis.kullaniciYonetimi") m.Ofis.Add(t.Anahtar);
                    m.Mobil.Add("mobil.erisimAktif"); m.Mobil.Add("mobil.siparisGiris"); m.Mobil.Add("mobil.hariciTeklifGonder"); m.Mobil.Add("mobil.hariciTeklifListe");
                    m.Mobil.Add("mobil.alisIadeGiris"); m.Mobil.Add("mobil.bekleyenGor"); m.Mobil.Add("mobil.bekleyenDuzenle"); m.Mobil.Add("mobil.bekleyenOnayla");
                    m.Mobil.Add("mobil.fiyatStokGor"); m.Mobil.Add("mobil.kritikStokGor"); m.Mobil.Add("mobil.cariGor"); m.Mobil.Add("mobil.cariBakiyeRiskGor");
                    m.Mobil.Add("mobil.cariEkleDuzenle"); m.Mobil.Add("mobil.cariHareketEkle"); m.Mobil.Add("mobil.ekstreMakbuzPaylas");
                    m.Mobil.Add("mobil.kasaGor"); m.Mobil.Add("mobil.raporlarGor"); m.Mobil.Add("mobil.hatirlatmaGor"); m.Mobil.Add("mobil.hatirlatmaIslem"); m.Mobil.Add("mobil.cekSenetRapor");
                    return m;
                case "Salt Okunur":
                    m.TumYetkiler = false;
                    m.RolAdi = "Denetçi";
                    // Read-only template, stored under the role name "Denetçi". Office keys ending
                    // exactly in "Gor" (8 of them, including ofis.mobilSahaGor) plus dashboard and
                    // the Z report give 10.
                    foreach (YetkiTanimi t in OfisTanimlari) if (t.Anahtar.EndsWith("Gor", StringComparison.Ordinal) || t.Anahtar == "ofis.dashboard" || t.Anahtar == "ofis.gunSonuZ") m.Ofis.Add(t.Anahtar);
                    m.Mobil.Add("mobil.erisimAktif");
                    // Mobile keys ending in "Gor" (9) plus patron summary, çek/senet report and
                    // loading centre give 12; erisimAktif is added separately above, for 13 in
                    // total. bekleyenGor already ends in "Gor", so naming it again adds nothing
                    // new.
                    foreach (YetkiTanimi t in MobilTanimlari) if (t.Anahtar.EndsWith("Gor", StringComparison.Ordinal) || t.Anahtar == "mobil.patronOzeti" || t.Anahtar == "mobil.cekSenetRapor" || t.Anahtar == "mobil.yuklemeMerkezi" || t.Anahtar == "mobil.bekleyenGor") m.Mobil.Add(t.Anahtar);
                    return m;
                // The empty fallback grants nothing, so a typo in a template name yields a user
                // with no rights.
                default:
                    m.TumYetkiler = false;
                    m.RolAdi = "Özel Yetkili";
                    return m;
            }
        }

        /// <summary>
        /// Answers a single permission query. Null model or blank key denies; full access grants
        /// everything before any lookup. Fully qualified keys are looked up in their own set, and
        /// short legacy names map to group prefix checks.
        /// </summary>
        public static bool KontrolEt(YetkiDetayModel model, string key)
        {
            if (model == null) return false;
            if (string.IsNullOrWhiteSpace(key)) return false;
            if (model.TumYetkiler) return true;
            string k = key.Trim();
            // Prefix routing ignores case, but the Contains result depends on the set's comparer.
            // Sets rebuilt by Coz's JSON path ignore case.
            if (k.StartsWith("ofis.", StringComparison.OrdinalIgnoreCase)) return model.Ofis.Contains(k);
            if (k.StartsWith("mobil.", StringComparison.OrdinalIgnoreCase)) return model.Mobil.Contains(k);
            // Legacy short names. Example: a model holding only ofis.cekSenetGor passes "cek",
            // "senet" and "ceksenet" but fails "cari", since "ofis.cekSenetGor" does not start
            // with "ofis.cari".
            switch (k.ToLowerInvariant())
            {
                case "admin": return model.TumYetkiler;
                case "dashboard": return model.Ofis.Contains("ofis.dashboard");
                case "cari": return model.Ofis.Any(x => x.StartsWith("ofis.cari", StringComparison.OrdinalIgnoreCase));
                case "stok": return model.Ofis.Any(x => x.StartsWith("ofis.stok", StringComparison.OrdinalIgnoreCase));
                case "depo": return model.Ofis.Any(x => x.StartsWith("ofis.depo", StringComparison.OrdinalIgnoreCase));
                case "fis": return model.Ofis.Any(x => x.StartsWith("ofis.fis", StringComparison.OrdinalIgnoreCase));
                case "hizlisatis": return model.Ofis.Contains("ofis.hizliSatis");
                case "kasa": return model.Ofis.Any(x => x.StartsWith("ofis.kasa", StringComparison.OrdinalIgnoreCase));
                case "senet":
                case "cek":
                case "ceksenet": return model.Ofis.Any(x => x.StartsWith("ofis.cekSenet", StringComparison.OrdinalIgnoreCase));
                // Either the reports screen or the Z report is enough to pass the legacy
                // "raporlar" check.
                case "raporlar": return model.Ofis.Contains("ofis.raporlarGor") || model.Ofis.Contains("ofis.gunSonuZ");
                case "yedekle": return model.Ofis.Contains("ofis.yedekle");
                case "mobilsaha": return model.Ofis.Any(x => x.StartsWith("ofis.mobil", StringComparison.OrdinalIgnoreCase));
                case "eislemler": return model.Ofis.Contains("ofis.eIslemler");
                // Any other unprefixed key is looked up as written in both sets, so it passes only
                // if stored without an ofis. or mobil. prefix.
                default: return model.Ofis.Contains(k) || model.Mobil.Contains(k);
            }
        }

        /// <summary>
        /// A null model serializes as a default empty model, so callers always get a JSON object to
        /// store. Default serializer options are used here; reading back relies on _jsonOpts.
        /// </summary>
        public static string Serialize(YetkiDetayModel model) => JsonSerializer.Serialize(model ?? new YetkiDetayModel());

        /// <summary>
        /// Flattens a model into key→bool for every mobile definition, evaluated through KontrolEt.
        /// A full-access model yields 36 true entries and a null model 36 false; keys absent from
        /// MobilTanimlari never appear. Lookups on the map ignore case.
        /// </summary>
        public static Dictionary<string, bool> BuildMobilPermissionMap(YetkiDetayModel model)
        {
            Dictionary<string, bool> map = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
            YetkiTanimi[] mobilTanimlar = YetkiSistemi.MobilTanimlari;
            int i = 0;
            while (i < mobilTanimlar.Length) { YetkiTanimi y = mobilTanimlar[i]; map[y.Anahtar] = KontrolEt(model, y.Anahtar); i++; }
            return map;
        }

        /// <summary>
        /// Returns true silently when the session holds the permission; otherwise it shows a modal
        /// warning and returns false, so callers use it as a guard before an action.
        /// </summary>
        public static bool UyariGosterIfYok(string yetkiAnahtari, string islemAdi = null)
        {
            // The allow/deny decision comes from the session, not from a model passed in.
            if (KullaniciSession.YetkiVarMi(yetkiAnahtari)) return true;
            string ib = islemAdi;
            if (string.IsNullOrWhiteSpace(ib))
            {
                // Only office definitions are searched for a title, so a mobile key or unknown key
                // is shown as the raw key unless islemAdi is given.
                YetkiTanimi bulunan = OfisTanimlari.FirstOrDefault(x => string.Equals(x.Anahtar, yetkiAnahtari, StringComparison.OrdinalIgnoreCase));
                ib = bulunan?.Baslik ?? yetkiAnahtari;
            }
            // The message shows the required permission label and the current user's name with
            // their role string.
            XtraMessageBox.Show($"Bu işlem için yetkiniz bulunmamaktadır.\n\nGerekli İzin: {ib}\nAktif Kullanıcı: {KullaniciSession.AdSoyad} ({KullaniciSession.Yetkiler})", "Yetki Yetersiz", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return false;
        }

        /// <summary>
        /// Hex SHA-256 of the UTF-8 bytes of the input; null hashes like an empty string.
        /// </summary>
        public static string Sha256Hex(string raw)
        {
            using (var sha = System.Security.Cryptography.SHA256.Create())
            {
                byte[] h = sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes(raw ?? string.Empty));
                var sb = new System.Text.StringBuilder(h.Length * 2);
                // 32 hash bytes × "x2" give 64 lowercase hex characters, which fits the
                // 128-character TokenHash column created below.
                foreach (byte b in h) sb.Append(b.ToString("x2"));
                return sb.ToString();
            }
        }

        /// <summary>
        /// Lazy, once-per-process schema setup using double-checked locking: the unlocked read
        /// skips the lock after success, and the second read inside the lock stops a thread that
        /// waited from repeating the work.
        /// </summary>
        public static void SemaGarantile()
        {
            if (_schemaCheckedOnce) return;
            lock (_schemaLock)
            {
                if (_schemaCheckedOnce) return;
                // Opens its own connection, disposed on exit, and delegates. Connection and DDL
                // failures are ignored here, leaving the flag false so a later call retries.
                try { using (var c = new SqlConnection(DatabaseHelper.BaglantiDizesiAl())) { c.Open(); SemaGarantile(c); } } catch { }
                return;
            }
        }

        /// <summary>
        /// Runs the DDL on the caller's open connection every time it is called, without checking
        /// the flag, so repeated calls are harmless only because each statement checks for existing
        /// objects first. A null connection is a no-op.
        /// </summary>
        public static void SemaGarantile(SqlConnection conn)
        {
            if (conn == null) return;
            // Shares the lock with the parameterless overload so two threads never run the DDL
            // concurrently.
            lock (_schemaLock)
            {
                try
                {
                    // The branch is chosen by DatabaseHelper.IsSqlite; each branch issues its own
                    // dialect's statements through the same command type.
                    if (DatabaseHelper.IsSqlite)
                    {
                        HashSet<string> columns = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                        using (SqlCommand pragmaCmd = new SqlCommand("PRAGMA table_info(Kullanicilar);", conn))
                        using (SqlDataReader pragmaDr = pragmaCmd.ExecuteReader())
                            while (pragmaDr.Read()) columns.Add(pragmaDr["name"]?.ToString() ?? string.Empty);
                        if (columns.Count > 0 && !columns.Contains("YetkiDetay"))
                            using (SqlCommand alterCmd = new SqlCommand("ALTER TABLE Kullanicilar ADD COLUMN YetkiDetay TEXT;", conn)) alterCmd.ExecuteNonQuery();
                        // Both tables are created only if absent; existing tables and their data
                        // are left untouched.
                        using (SqlCommand sqliteCmd = new SqlCommand(
                            @"
                            CREATE TABLE IF NOT EXISTS MobilAktifOturumlar (
                                OturumID INTEGER PRIMARY KEY AUTOINCREMENT,
                                KullaniciID INTEGER NOT NULL,
                                KullaniciAdi TEXT NOT NULL,
                                AdSoyad TEXT,
                                Rol TEXT,
                                CihazBilgisi TEXT,
                                SonIp TEXT,
                                GirisTarihi DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
                                SonGorulme DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
                                TokenHash TEXT NOT NULL,
                                AktifMi BIT NOT NULL DEFAULT 1
                            );
                            CREATE TABLE IF NOT EXISTS MobilSahaDuyurulari (
                                DuyuruID INTEGER PRIMARY KEY AUTOINCREMENT,
                                Baslik TEXT NOT NULL,
                                Mesaj TEXT NOT NULL,
                                HedefKullaniciID INTEGER NOT NULL DEFAULT 0,
                                HedefCariID INTEGER NOT NULL DEFAULT 0,
                                HedefCariAdi TEXT,
                                Oncelik TEXT NOT NULL DEFAULT 'Normal',
                                Olusturan TEXT,
                                Tarih DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
                                AktifMi BIT NOT NULL DEFAULT 1,
                                OkunduTarihi DATETIME NULL,
                                TamamlandiMi BIT NOT NULL DEFAULT 0,
                                ZiyaretNotu TEXT
                            );", conn)) sqliteCmd.ExecuteNonQuery();
                    }
                    else
                    {
                        // Single batch. Kullanicilar is altered only if it exists. The Yetki
                        // widening fires only for lengths 1–199: nvarchar(50) becomes
                        // nvarchar(250), while nvarchar(max) reports -1 and is left alone. The two
                        // mobile tables are created only when missing.
                        using (SqlCommand serverCmd = new SqlCommand(
                            @"
                            IF OBJECT_ID('dbo.Kullanicilar', 'U') IS NOT NULL
                            BEGIN
                                IF COL_LENGTH('dbo.Kullanicilar', 'YetkiDetay') IS NULL
                                    ALTER TABLE [dbo].[Kullanicilar] ADD [YetkiDetay] [nvarchar](max) NULL;
                                IF EXISTS (SELECT 1 FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'Kullanicilar' AND COLUMN_NAME = 'Yetki' AND CHARACTER_MAXIMUM_LENGTH > 0 AND CHARACTER_MAXIMUM_LENGTH < 200)
                                    ALTER TABLE [dbo].[Kullanicilar] ALTER COLUMN [Yetki] [nvarchar](250) NULL;
                            END
                            IF OBJECT_ID('dbo.MobilAktifOturumlar', 'U') IS NULL
                            BEGIN
                                CREATE TABLE [dbo].[MobilAktifOturumlar](
                                    [OturumID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
                                    [KullaniciID] [int] NOT NULL,
                                    [KullaniciAdi] [nvarchar](80) NOT NULL,
                                    [AdSoyad] [nvarchar](120) NULL,
                                    [Rol] [nvarchar](60) NULL,
                                    [CihazBilgisi] [nvarchar](300) NULL,
                                    [SonIp] [nvarchar](80) NULL,
                                    [GirisTarihi] [datetime] NOT NULL DEFAULT(GETDATE()),
                                    [SonGorulme] [datetime] NOT NULL DEFAULT(GETDATE()),
                                    [TokenHash] [nvarchar](128) NOT NULL,
                                    [AktifMi] [bit] NOT NULL DEFAULT(1)
                                );
                            END
                            IF OBJECT_ID('dbo.MobilSahaDuyurulari', 'U') IS NULL
                            BEGIN
                                CREATE TABLE [dbo].[MobilSahaDuyurulari](
                                    [DuyuruID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
                                    [Baslik] [nvarchar](160) NOT NULL,
                                    [Mesaj] [nvarchar](1000) NOT NULL,
                                    [HedefKullaniciID] [int] NOT NULL DEFAULT(0),
                                    [HedefCariID] [int] NOT NULL DEFAULT(0),
                                    [HedefCariAdi] [nvarchar](200) NULL,
                                    [Oncelik] [nvarchar](30) NOT NULL DEFAULT(N'Normal'),
                                    [Olusturan] [nvarchar](100) NULL,
                                    [Tarih] [datetime] NOT NULL DEFAULT(GETDATE()),
                                    [AktifMi] [bit] NOT NULL DEFAULT(1),
                                    [OkunduTarihi] [datetime] NULL,
                                    [TamamlandiMi] [bit] NOT NULL DEFAULT(0),
                                    [ZiyaretNotu] [nvarchar](500) NULL
                                );
                            END", conn)) serverCmd.ExecuteNonQuery();
                    }
                    // Reached only when the whole branch ran without an exception; any exception
                    // skips this line and is swallowed below.
                    _schemaCheckedOnce = true;
                }
                catch { }
            }
        }
    }
}
