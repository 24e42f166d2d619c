/*
 * Holds the signed-in user's identity and permission strings in process-wide static properties.
 * Until OturumAyarla runs, the defaults describe the admin user. DetayModel builds a permission
 * model from these values and caches it until any input changes. Stored passwords are
 * PBKDF2-SHA256 strings, checked by recomputing with the stored salt and iteration count; plain
 * stored values are still compared directly. YetkiVarMi refuses early when a non-admin user has no
 * permission data, and otherwise passes the cached model to the permission check.
 */
using System;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Text;

namespace LORBETOR._4
{
    public static class KullaniciSession
    {
        public static int ID { get; set; } = 1;
        public static string KullaniciAdi { get; set; } = "admin";
        public static string AdSoyad { get; set; } = "Sistem Yöneticisi";
        public static string Yetkiler { get; set; } = "Admin";

        public static string YetkiDetayJson { get; set; } = string.Empty;

        /// <summary>
        /// The key and model are always set together; a mismatched key forces a rebuild.
        /// </summary>
        private static string _cachedKey;
        private static YetkiDetayModel _cachedModel;

        public static YetkiDetayModel DetayModel
        {
            get
            {
                // With the defaults the key is "1|admin|Admin|". Because the setters are public, a
                // direct change to any of these four properties also triggers a rebuild.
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
            // Nulls become empty strings, so the key and the checks below never see null.
            KullaniciAdi = kullaniciAdi ?? string.Empty;
            AdSoyad = adSoyad ?? string.Empty;
            Yetkiler = yetki ?? string.Empty;
            YetkiDetayJson = yetkiDetayJson ?? string.Empty;
            _cachedKey = null;
            _cachedModel = null;
        }

        /// <summary>
        /// Kullanicilar.Sifre value for a password: a salted PBKDF2 hash stored as "PBKDF2$iterations$salt$hash".
        /// </summary>
        public static string SifreHashle(string sifre)
        {
            // A fresh 16-byte salt each call means hashing the same password twice gives different
            // strings. SifreDogrula reads the iteration count and salt back from the stored value.
            byte[] tuz = new byte[16];
            using (var rng = RandomNumberGenerator.Create()) rng.GetBytes(tuz);
            const int tur = 100000;
            using (var kdf = new Rfc2898DeriveBytes(sifre ?? string.Empty, tuz, tur, HashAlgorithmName.SHA256))
                return $"PBKDF2${tur}${Convert.ToBase64String(tuz)}${Convert.ToBase64String(kdf.GetBytes(32))}";
        }

        /// <summary>
        /// Checks a password against a stored Kullanicilar.Sifre value. A value that is not a hash (the seeded admin,
        /// rows of older databases) is still compared as plain text; duzMetin then tells the caller to store the hash.
        /// </summary>
        public static bool SifreDogrula(string sifre, string kayitli, out bool duzMetin)
        {
            kayitli = kayitli ?? string.Empty;
            // Base64 never contains '$', so a hash made by SifreHashle splits into exactly four
            // parts.
            string[] p = kayitli.Split('$');
            duzMetin = !(p.Length == 4 && p[0] == "PBKDF2");
            if (duzMetin)
                return SabitSureliEsit(Encoding.UTF8.GetBytes(sifre ?? string.Empty), Encoding.UTF8.GetBytes(kayitli));
            try
            {
                // The stored hash length decides how many bytes are derived. Bad Base64 or a bad
                // iteration count lands in the catch and gives false.
                byte[] hash = Convert.FromBase64String(p[3]);
                using (var kdf = new Rfc2898DeriveBytes(sifre ?? string.Empty, Convert.FromBase64String(p[2]), int.Parse(p[1]), HashAlgorithmName.SHA256))
                    return SabitSureliEsit(kdf.GetBytes(hash.Length), hash);
            }
            catch { return false; }
        }

        /// <summary>
        /// Stores the hash of a user's password in place of the plain one still in the row (frmLogin, mobile login).
        /// </summary>
        public static void SifreHashKaydet(SqlConnection conn, int kullaniciId, string sifre)
        {
            using (var cmd = new SqlCommand("UPDATE Kullanicilar SET Sifre = @sifre WHERE KullaniciID = @id", conn))
            {
                // The connection must already be open for ExecuteNonQuery.
                cmd.Parameters.AddWithValue("@sifre", SifreHashle(sifre));
                cmd.Parameters.AddWithValue("@id", kullaniciId);
                cmd.ExecuteNonQuery();
            }
        }

        private static bool SabitSureliEsit(byte[] a, byte[] b)
        {
            // Seeded with the XOR of the lengths, then each byte difference is OR-ed in with no
            // early exit. The result is zero only when the lengths and all bytes match.
            int fark = a.Length ^ b.Length;
            for (int i = 0; i < a.Length && i < b.Length; i++) fark |= a[i] ^ b[i];
            return fark == 0;
        }

        public static bool YetkiVarMi(string yetki)
        {
            // A non-admin user with no permission data is refused outright. An admin name,
            // compared case-insensitively, still reaches the check below.
            if (string.IsNullOrEmpty(Yetkiler) && string.IsNullOrEmpty(YetkiDetayJson) && !string.Equals(KullaniciAdi, "admin", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            return YetkiSistemi.KontrolEt(DetayModel, yetki);
        }
    }
}
