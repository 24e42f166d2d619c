/*
 * Holds the company's identity, address, tax and bank details and keeps them as UTF-8 JSON in
 * firma_bilgileri.json under the common application data VELRELOR folder. FirmaBilgisiGetir reads
 * the file once and caches the result. When the file is absent, unreadable or parses to null, it
 * builds defaults and copies company fields from the e-integration settings if those have a name.
 * FirmaBilgisiKaydet marks setup as done, writes the file, updates the cache and copies the fields
 * back into the e-integration settings.
 */
using System;
using System.IO;
using System.Text;
using System.Text.Json;
using System.Collections.Generic;

namespace LORBETOR._4
{
    // ─── KENDİ SINIFI: FİRMA BİLGİSİ ──────────────────────────────────────────
    public class FirmaBilgisi
    {
        public bool KurulumYapildiMi { get; set; }

        public string FirmaUnvan { get; set; } = string.Empty;
        public string KisaAd { get; set; } = string.Empty;
        public string Yetkili { get; set; } = string.Empty;

        public string VergiDairesi { get; set; } = string.Empty;
        public string VergiNo { get; set; } = string.Empty;
        public string TicaretSicilNo { get; set; } = string.Empty;
        public string MersisNo { get; set; } = string.Empty;

        public string Adres { get; set; } = string.Empty;
        public string Il { get; set; } = string.Empty;
        public string Ilce { get; set; } = string.Empty;
        public string Telefon { get; set; } = string.Empty;
        public string Gsm { get; set; } = string.Empty;
        public string Eposta { get; set; } = string.Empty;
        public string WebSitesi { get; set; } = string.Empty;

        public string BankaBilgileri { get; set; } = string.Empty;
        public string BankaAdi { get; set; } = string.Empty;
        public string Iban { get; set; } = string.Empty;

        public string LogoYolu { get; set; } = string.Empty;

        /// <summary>
        /// Joins district and province as "Ilce / Il" when both are set, otherwise uses whichever
        /// one is set, then puts the street address in front with a space. For example, "Cad. 5",
        /// "Şişli" and "İstanbul" give "Cad. 5 Şişli / İstanbul". With no street address the result
        /// is just "Şişli / İstanbul", and with every field blank it is empty.
        /// </summary>
        public string TamAdres
        {
            get
            {
                string ilIlce = "";
                if (!string.IsNullOrWhiteSpace(Ilce) && !string.IsNullOrWhiteSpace(Il)) ilIlce = $"{Ilce} / {Il}";
                else if (!string.IsNullOrWhiteSpace(Il)) ilIlce = Il;
                else if (!string.IsNullOrWhiteSpace(Ilce)) ilIlce = Ilce;

                if (!string.IsNullOrWhiteSpace(Adres) && !string.IsNullOrWhiteSpace(ilIlce))
                    return $"{Adres} {ilIlce}";
                else if (string.IsNullOrWhiteSpace(Adres))
                    return ilIlce;
                else
                    return Adres;
            }
        }

        /// <summary>
        /// Gives "X V.D. - 123" when both tax office and number are set, otherwise whichever one is
        /// set. When both are blank it returns VergiDairesi as it stands.
        /// </summary>
        public string VergiDairesiVeNo
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(VergiDairesi) && !string.IsNullOrWhiteSpace(VergiNo))
                    return $"{VergiDairesi} V.D. - {VergiNo}";
                else if (string.IsNullOrWhiteSpace(VergiNo))
                    return VergiDairesi;
                else
                    return VergiNo;
            }
        }

        /// <summary>
        /// Includes only the phone, mobile and e-mail values that are not blank, each with its
        /// label, joined by "  |  ". With none set the result is an empty string.
        /// </summary>
        public string IletisimDetay
        {
            get
            {
                List<string> parcalar = new List<string>();
                if (!string.IsNullOrWhiteSpace(Telefon)) parcalar.Add($"Tel: {Telefon}");
                if (!string.IsNullOrWhiteSpace(Gsm)) parcalar.Add($"Gsm: {Gsm}");
                if (!string.IsNullOrWhiteSpace(Eposta)) parcalar.Add($"E-Posta: {Eposta}");

                return string.Join("  |  ", parcalar);
            }
        }
    }

    // ─── CONFIG YÖNETİCİSİ ───────────────────────────────────────────────────
    public static class FirmaConfig
    {
        private static readonly string ConfigDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "VELRELOR");
        private static readonly string ConfigFile = Path.Combine(ConfigDir, "firma_bilgileri.json");

        /// <summary>
        /// Holds the last record loaded or saved. CacheTemizle resets it, so the next read goes
        /// back to the file.
        /// </summary>
        private static FirmaBilgisi _cachedFirma = null;

        public static FirmaBilgisi FirmaBilgisiGetir()
        {
            if (_cachedFirma != null) return _cachedFirma;

            if (File.Exists(ConfigFile))
            {
                try
                {
                    string json = File.ReadAllText(ConfigFile, Encoding.UTF8);
                    // A file holding JSON null leaves the cache null, so control falls through to
                    // the defaults below.
                    _cachedFirma = JsonSerializer.Deserialize<FirmaBilgisi>(json);
                    if (_cachedFirma != null) return _cachedFirma;
                }
                catch { }
            }

            FirmaBilgisi varsayilan = new FirmaBilgisi();
            try
            {
                var entegrasyon = EEntegrasyonConfig.AyarlariGetir();
                if (!string.IsNullOrWhiteSpace(entegrasyon.FirmaUnvan))
                {
                    varsayilan.FirmaUnvan = entegrasyon.FirmaUnvan;
                    varsayilan.VergiNo = entegrasyon.FirmaVkn;
                    varsayilan.VergiDairesi = entegrasyon.VergiDairesi;
                    varsayilan.Adres = entegrasyon.Adres;
                    varsayilan.Telefon = entegrasyon.Telefon;
                    varsayilan.KurulumYapildiMi = true; // İşNet'ten gelen bilgi eksiksiz kabul edilir
                }
            }
            catch { }

            // Defaults are cached as well, so a file that appears later is not read until
            // CacheTemizle is called.
            _cachedFirma = varsayilan;
            return _cachedFirma;
        }

        public static bool KurulumYapildiMi()
        {
            // Sadece sihirbaz tamamlandığında oluşan dosyayı kontrol et
            if (!File.Exists(ConfigFile)) return false;

            var firma = FirmaBilgisiGetir();
            // KurulumYapildiMi bayrağı da true olmalı ve firma adı olmalı.
            // "İşNet Test" firma adı exe'de seedlenmiş başlangıç değeri; gerçek kurulum sayılmaz.
            return firma.KurulumYapildiMi
                && !string.IsNullOrWhiteSpace(firma.FirmaUnvan)
                && !firma.FirmaUnvan.Contains("İşNet Test");
        }

        public static void FirmaBilgisiKaydet(FirmaBilgisi firma)
        {
            try
            {
                if (!Directory.Exists(ConfigDir)) Directory.CreateDirectory(ConfigDir);

                // Forcing the flag means any saved record passes the first check in
                // KurulumYapildiMi.
                firma.KurulumYapildiMi = true;

                string json = JsonSerializer.Serialize(firma, new JsonSerializerOptions { WriteIndented = true });
                File.WriteAllText(ConfigFile, json, Encoding.UTF8);

                // The cache is updated only after the write succeeds, so a failed write leaves the
                // old cached record in place.
                _cachedFirma = firma; // KESİN KURAL: CACHE ATANDI

                // Firma bilgisi EEntegrasyonConfig'e de aktarılır.
                try
                {
                    // A failure while syncing the e-integration settings is ignored, and the
                    // company file save still counts as done.
                    var eEntegrasyonAyarlari = EEntegrasyonConfig.AyarlariGetir();
                    eEntegrasyonAyarlari.FirmaUnvan = firma.FirmaUnvan;
                    eEntegrasyonAyarlari.FirmaVkn = firma.VergiNo;
                    eEntegrasyonAyarlari.VergiDairesi = firma.VergiDairesi;
                    eEntegrasyonAyarlari.Adres = firma.TamAdres;
                    // Uses the mobile number when the landline is blank. The address sent on is
                    // the combined TamAdres value.
                    eEntegrasyonAyarlari.Telefon = !string.IsNullOrWhiteSpace(firma.Telefon) ? firma.Telefon : firma.Gsm;
                    EEntegrasyonConfig.AyarlariKaydet(eEntegrasyonAyarlari);
                }
                catch { }
            }
            catch { throw; }
        }

        public static void CacheTemizle() { _cachedFirma = null; }
    }
}
