using System;
using System.IO;
using System.Net.Http;
using System.Text.Json;

namespace LORBETOR._4
{
    // ─── İŞNET JSON CONFIG MODELİ ────────────────────────────────────────────
    public class EEntegrasyonSettings
    {
        // AĞ BAĞLANTI AYARLARI (VDS ÜZERİNDEN)
        public string VdsAdresi { get; set; } = "http://203.0.113.10:5100";
        public string ApiKey { get; set; } = "API_KEY_PLACEHOLDER";

        // Entegratör Bilgileri
        public string EntegratorAdi { get; set; } = "İşNet (NetteFatura)";
        public string KullaniciAdi { get; set; } = "";
        public string Sifre { get; set; } = "";
        public bool TestModu { get; set; } = true;
        // e-Fatura servis adresi (AllaRel InvoiceServiceClient); boş = istemcinin kendi (üretilmiş) adresi
        public string ServisAdresi { get; set; } = "";

        // Firma Bilgileri
        public string FirmaVkn { get; set; } = "4810173324";
        public string FirmaUnvan { get; set; } = "İşNet Test Firması";
        public string VergiDairesi { get; set; } = "Boğaziçi Kurumlar V.D.";
        public string Il { get; set; } = "İstanbul";
        public string Ilce { get; set; } = "Şişli";
        public string Adres { get; set; } = "Büyükdere Cad. No:100";
        public string Telefon { get; set; } = "0850 123 4567";
        public string Eposta { get; set; } = "fatura@firma.com";
        public string WebSite { get; set; } = "";
        public string MersisNo { get; set; } = "";
        public string TicaretSicilNo { get; set; } = "";

        // Belge Önekleri
        public string FaturaOnEk { get; set; } = "XDF";
        public string ArsivOnEk { get; set; } = "EAR";
        public string IrsaliyeOnEk { get; set; } = "IRS";

        // Mükellef Posta Kutusu / Gönderici Birim Etiketi (UBL-TR <cac:PostboxList> ve <cac:PartyIdentificationList>)
        // Varsayılan İşNet test etiketleri. Canlı kullanımda sizin kutunuzdaki değer ile DEĞİŞTİRİN.
        // Örnek format: "urn:mail:defaultpk@norrora.net.tr" veya "urn:mail:<firmaEtiketi>@norrora.net.tr"
        public string PostaKutusuEtiketi { get; set; } = "urn:mail:defaultpk@norrora.net.tr";
        /// <summary>
        /// Both labels go into the UBL-TR party data, so they must match the mailbox registered
        /// with the integrator.
        /// </summary>
        public string GondericiBirimEtiketi { get; set; } = "urn:mail:defaultgb@norrora.net.tr";
    }

    // ─── CONFIG YÖNETİCİSİ ───────────────────────────────────────────────────
    public static class EEntegrasyonConfig
    {
        private static readonly string ConfigDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "VELRELOR");
        private static readonly string ConfigFile = Path.Combine(ConfigDir, "e_entegrasyon_config.json");

        /// <summary>
        /// Null until the first read or save. After that every caller shares one instance, so edits
        /// to a returned object are seen everywhere even before saving.
        /// </summary>
        private static EEntegrasyonSettings _cached = null;

        public static EEntegrasyonSettings AyarlariGetir()
        {
            // The file is read only once per process; later edits to it on disk are not picked up.
            if (_cached != null) return _cached;
            if (!File.Exists(ConfigFile)) { _cached = new EEntegrasyonSettings(); return _cached; }
            try
            {
                string json = File.ReadAllText(ConfigFile);
                // A null result caches the defaults; a read or parse error returns them without
                // caching, so the file is tried again on the next call.
                _cached = JsonSerializer.Deserialize<EEntegrasyonSettings>(json) ?? new EEntegrasyonSettings();
                return _cached;
            }
            catch { return new EEntegrasyonSettings(); }
        }

        public static void AyarlariKaydet(EEntegrasyonSettings settings)
        {
            try
            {
                // The cache is set before the write, so the new values are used in memory even if
                // writing then fails; the failure goes on to the caller.
                _cached = settings; // DİKKAT: KESİN KURAL GEREĞİ CACHE ATANDI
                if (!Directory.Exists(ConfigDir)) Directory.CreateDirectory(ConfigDir);
                string json = JsonSerializer.Serialize(settings, new JsonSerializerOptions { WriteIndented = true });
                File.WriteAllText(ConfigFile, json);
            }
            catch { throw; }
        }
    }
}
