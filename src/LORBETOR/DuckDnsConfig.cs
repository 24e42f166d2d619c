/*
 * Loads and saves the DuckDNS and tunnel settings as indented JSON in a VELRELOR folder under the
 * common application data directory. Reading never throws: a missing file, a null parse result or
 * any read or parse error gives a new settings object with its defaults (empty strings, port
 * 5000), and errors are logged. Saving creates the folder when it is missing and logs the new port
 * on success. It logs any failure instead of throwing it.
 */
using System;
using System.IO;
using System.Text.Json;

namespace LORBETOR._4
{
    // Ayarların Veri Modeli
    public class DuckDnsSettings
    {
        public string Domain { get; set; } = "";
        public string Token { get; set; } = "";
        public int Port { get; set; } = 5000;
        // Tünel sunucusu (VDS): adres ve ajan portu; boşsa tünel kurulmaz (TunnelManager).
        public string TunelSunucu { get; set; } = "";
        /// <summary>
        /// Has no initializer, so it is 0 unless set or read from the file.
        /// </summary>
        public int TunelPort { get; set; }
    }

    public static class DuckDnsConfig
    {
        // Ayarlar ProgramData altında tutulur.
        private static readonly string ConfigDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "VELRELOR");
        private static readonly string ConfigFile = Path.Combine(ConfigDir, "duckdns_config.json");

        public static DuckDnsSettings AyarlariGetir()
        {
            // Dosya yoksa boş döndür
            if (!File.Exists(ConfigFile)) return new DuckDnsSettings();

            try
            {
                // The ?? handles a file whose JSON is the literal null.
                return JsonSerializer.Deserialize<DuckDnsSettings>(File.ReadAllText(ConfigFile)) ?? new DuckDnsSettings();
            }
            catch (Exception ex)
            {
                Logger.Kaydet("DuckDNS Config Hatası", "Sistem", ex.Message);
                return new DuckDnsSettings();
            }
        }

        public static void AyarlariKaydet(DuckDnsSettings settings)
        {
            try
            {
                if (!Directory.Exists(ConfigDir)) Directory.CreateDirectory(ConfigDir);
                string json = JsonSerializer.Serialize(settings, new JsonSerializerOptions { WriteIndented = true });
                File.WriteAllText(ConfigFile, json);

                Logger.Kaydet("DuckDNS Ayarları", "Sistem", "Ayarlar güncellendi. Port: " + settings.Port);
            }
            catch (Exception ex) { Logger.Kaydet("DuckDNS Config Kayıt Hatası", "Sistem", ex.Message); }
        }
    }
}
