using System;

namespace LORBETOR._4
{
    /// <summary>
    /// Static session for the signed-in user. Until OturumAyarla runs, it holds admin defaults.
    /// </summary>
    public static class KullaniciSession
    {
        public static int ID { get; set; } = 1;
        public static string KullaniciAdi { get; set; } = "admin";
        public static string AdSoyad { get; set; } = "Sistem Yöneticisi";
        public static string Yetkiler { get; set; } = "Admin";

        public static string YetkiDetayJson { get; set; } = string.Empty;

        private static string _cachedKey;
        private static YetkiDetayModel _cachedModel;

        public static YetkiDetayModel DetayModel
        {
            get
            {
                // The cache key covers every input to Coz, so changing any property directly
                // rebuilds the model on the next read.
                var key = $"{ID}|{KullaniciAdi}|{Yetkiler}|{YetkiDetayJson}";
                if (_cachedModel != null && _cachedKey == key)
                    return _cachedModel;
                _cachedModel = YetkiSistemi.Coz(KullaniciAdi, Yetkiler, YetkiDetayJson);
                _cachedKey = key;
                return _cachedModel;
            }
        }

        public static void OturumAyarla(int id, string kullaniciAdi, string adSoyad, string yetki, string yetkiDetayJson)
        {
            ID = id;
            KullaniciAdi = kullaniciAdi ?? string.Empty;
            AdSoyad = adSoyad ?? string.Empty;
            Yetkiler = yetki ?? string.Empty;
            YetkiDetayJson = yetkiDetayJson ?? string.Empty;
            // The cache is cleared here as well, so the next DetayModel read always parses again.
            _cachedKey = null;
            _cachedModel = null;
        }

        public static bool YetkiVarMi(string yetki)
        {
            // With no roles and no detail JSON, every check is denied, except for the admin user
            // name, which still goes through KontrolEt.
            if (string.IsNullOrEmpty(Yetkiler) && string.IsNullOrEmpty(YetkiDetayJson) && !string.Equals(KullaniciAdi, "admin", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            return YetkiSistemi.KontrolEt(DetayModel, yetki);
        }
    }
}
