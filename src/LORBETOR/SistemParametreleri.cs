/*
 * Holds machine-wide settings for printing, the quick-sale screen, the POS device link and service
 * addresses, and stores them as indented JSON under the common application data folder. Guncel
 * loads one shared instance on first read through Yukle. Both save methods write the file and then
 * make the passed object that shared instance, so later readers of Guncel see it. Yukle falls back
 * to a new instance with the initializer defaults when the file is missing, unreadable or
 * deserializes to null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace LORBETOR._4
{
    public class SistemParametreleri
    {
        /// <summary>
        /// CommonApplicationData is shared by every user account on the machine, so these settings
        /// are per machine, not per user.
        /// </summary>
        private static readonly string ConfigDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "VELRELOR");
        private static readonly string ConfigFile = Path.Combine(ConfigDir, "sistem_parametreleri.json");

        public string SecilenYaziciAdi { get; set; } = "(Varsayılan Windows Yazıcısı)";
        public string YazdirmaSablonAdi { get; set; } = "Termal_80mm_Dekont.repx";
        public int KopyaSayisi { get; set; } = 1;
        public bool HizliSatisFisYazdirVarsayilan { get; set; } = true;
        public bool HizliSatisStokMiktarKontrolu { get; set; } = true;
        public bool HizliSatisCariLimitKontrolu { get; set; } = true;

        public string HizliSatisYaziciAdi { get; set; } = "(Varsayılan Windows Yazıcısı)";
        public string HizliSatisSablonAdi { get; set; } = "Termal_80mm_Dekont.repx";
        public int HizliSatisKopyaSayisi { get; set; } = 1;

        public List<int> HizliUrunIDleri { get; set; } = new List<int>();
        public Dictionary<int, string> HizliUrunEtiketleri { get; set; } = new Dictionary<int, string>();
        public int HizliSatisVitrinOlcekYuzde { get; set; } = 100;
        public int HizliSatisSplitterKonum { get; set; } = 650;
        public string HizliSatisSonKategori { get; set; } = "Vitrin";
        public int VitrinSecimSplitterKonum { get; set; } = 490;

        public bool SahaSabitFiyatKullan { get; set; } = false;
        public bool MobilSiparisOtomatikYazdir { get; set; } = false;
        public bool MobildeYazdirmaSorulsunMu { get; set; } = false;
        public int HizliSatisSonDepoId { get; set; } = 0;
        public bool HizliSatisYuklemeNoktasiVarsayilan { get; set; } = false;
        public bool PosEntegrasyonuAktif { get; set; } = false;
        public string PosBaglantiTuru { get; set; } = "SeriPort"; // SeriPort, TCP/IP, Bluetooth
        public string PosPortAdi { get; set; } = "";
        public int PosBaudRate { get; set; } = 9600;
        public string PosIpAdresi { get; set; } = "";
        public int PosTcpPort { get; set; } = 5000;
        public string PosBluetoothCihazAdi { get; set; } = "";
        public string PosBluetoothAdres { get; set; } = "";
        public string PosModeli { get; set; } = "Standart POS (GMP-3)";
        public int PosZamanAsimiSaniye { get; set; } = 30;

        // Yapay zeka servisinin (Gemini REST) kök adresi ve güncelleme paketinin indirme adresi (boşsa resmi sunucular)
        public string YapayZekaSunucuAdresi { get; set; } = "https://generativelanguage.googleapis.com";
        public string GuncellemeIndirmeAdresi { get; set; } = "";

        private static SistemParametreleri _cached = null;
        private static readonly object _lock = new object();

        /// <summary>
        /// The returned object is shared and mutable, so changing its properties affects every
        /// caller at once, even before anything is saved.
        /// </summary>
        public static SistemParametreleri Guncel
        {
            get
            {
                // The first test skips the lock once a value is cached. The second test, inside
                // the lock, stops two threads that both saw null from each calling Yukle and
                // overwriting each other's result.
                if (_cached == null)
                {
                    lock (_lock)
                    {
                        if (_cached == null)
                        {
                            _cached = Yukle();
                        }
                    }
                }
                return _cached;
            }
        }

        public static SistemParametreleri Yukle()
        {
            try
            {
                if (File.Exists(ConfigFile))
                {
                    string json = File.ReadAllText(ConfigFile);
                    // Properties absent from the JSON keep their initializer values. For example,
                    // a file holding only KopyaSayisi 3 gives 3 copies and the defaults for
                    // everything else. A file containing just null makes this return null, which
                    // falls through to the defaults below.
                    var parametreler = JsonSerializer.Deserialize<SistemParametreleri>(json);
                    if (parametreler != null) return parametreler;
                }
            }
            catch (Exception ex)
            {
                Logger.Kaydet("Hata", "Sistem Parametreleri", "Parametreler yüklenirken hata: " + ex.Message);
            }
            // Yukle does not set _cached itself, so calling it directly returns an instance
            // separate from Guncel.
            return new SistemParametreleri();
        }

        /// <summary>
        /// Does the same as Kaydet but neither logs nor rethrows, so the caller cannot tell whether
        /// the save succeeded.
        /// </summary>
        public static void KaydetSessiz(SistemParametreleri p)
        {
            try
            {
                if (!Directory.Exists(ConfigDir)) Directory.CreateDirectory(ConfigDir);
                string json = JsonSerializer.Serialize(p, new JsonSerializerOptions { WriteIndented = true });
                File.WriteAllText(ConfigFile, json);
                // The cache is replaced only after the write succeeds. If serializing or writing
                // throws, Guncel keeps returning the previous object.
                lock (_lock) { _cached = p; }
            }
            catch { }
        }

        public static void Kaydet(SistemParametreleri p)
        {
            try
            {
                if (!Directory.Exists(ConfigDir)) Directory.CreateDirectory(ConfigDir);
                string json = JsonSerializer.Serialize(p, new JsonSerializerOptions { WriteIndented = true });
                File.WriteAllText(ConfigFile, json);
                lock (_lock) { _cached = p; }
                Logger.Kaydet("Sistem Parametreleri", "Ayar", "Sistem parametreleri güncellendi.");
            }
            catch (Exception ex)
            {
                Logger.Kaydet("Hata", "Sistem Parametreleri", "Parametreler kaydedilemedi: " + ex.Message);
                // A bare throw rethrows the original exception with its stack trace, after the
                // failure has been logged.
                throw;
            }
        }
    }
}
