using System;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.Data.Sqlite;
using Microsoft.Win32;

namespace LORBETOR._4
{
    /// <summary>
    /// Safe copies of the SQLite database: the hourly automatic copy into the folder chosen in the
    /// backup screen (registry value AutoBackupPath, by default the program's data folder) and the
    /// manual copy. Each copy is made with SQLite's online backup, so it is a consistent database
    /// even while the program is writing.
    /// </summary>
    public static class AutoBackupManager
    {
        private const string RegistryYolu = @"SOFTWARE\VELRELOR_DENEME";
        private const string OtoYedekOnEki = "VELRELOR_OtoYedek_";
        /// <summary>The automatic copies of the last day are kept; older ones are removed.</summary>
        private const int SaklananOtoYedek = 24;
        private static readonly TimeSpan Aralik = TimeSpan.FromHours(1);
        private static System.Threading.Timer _zamanlayici;
        private static readonly object _kilit = new object();

        public static event Action BackupCompleted;

        /// <summary>Starts the hourly copy once per process; the first copy is due an hour after the last one.</summary>
        public static void Start()
        {
            lock (_kilit)
            {
                if (_zamanlayici != null) return;
                TimeSpan ilk = TimeSpan.Zero;
                if (GetLastBackupInfo(out _, out DateTime? son) && son.HasValue && DateTime.Now - son.Value < Aralik)
                    ilk = Aralik - (DateTime.Now - son.Value);
                _zamanlayici = new System.Threading.Timer(_ => OtomatikYedekAl(), null, ilk, Aralik);
            }
        }

        public static string GetAutoBackupFolder()
        {
            try
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryYolu))
                {
                    string yol = key?.GetValue("AutoBackupPath")?.ToString();
                    if (!string.IsNullOrWhiteSpace(yol)) return yol;
                }
            }
            catch { }
            return SqliteSchemaInitializer.DataDirectory;
        }

        /// <summary>Copies the live database into the given file (replacing it) and records it as the last backup.</summary>
        public static void ExecuteSafeBackup(string path)
        {
            if (string.IsNullOrWhiteSpace(path)) throw new ArgumentException("Yedek dosyası belirtilmedi.", nameof(path));
            string klasor = Path.GetDirectoryName(Path.GetFullPath(path));
            if (!Directory.Exists(klasor)) Directory.CreateDirectory(klasor);
            if (File.Exists(path)) File.Delete(path);

            using (var kaynak = new SqliteConnection(SqliteSchemaInitializer.GetDefaultConnectionString()))
            using (var hedef = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path, Pooling = false }.ToString()))
            {
                kaynak.Open();
                hedef.Open();
                kaynak.BackupDatabase(hedef);
            }

            try
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryYolu))
                {
                    key.SetValue("LastBackupPath", Path.GetFullPath(path));
                    key.SetValue("LastBackupDate", DateTime.Now.ToString("o"));
                }
            }
            catch { }
            BackupCompleted?.Invoke();
        }

        public static bool GetLastBackupInfo(out string filePath, out DateTime? lastDate)
        {
            filePath = null;
            lastDate = null;
            try
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryYolu))
                {
                    filePath = key?.GetValue("LastBackupPath")?.ToString();
                    if (DateTime.TryParse(key?.GetValue("LastBackupDate")?.ToString(), null, System.Globalization.DateTimeStyles.RoundtripKind, out DateTime tarih))
                        lastDate = tarih;
                }
            }
            catch { }
            return !string.IsNullOrEmpty(filePath);
        }

        private static void OtomatikYedekAl()
        {
            try
            {
                string klasor = GetAutoBackupFolder();
                ExecuteSafeBackup(Path.Combine(klasor, $"{OtoYedekOnEki}{DateTime.Now:yyyyMMdd_HHmmss}.bak"));
                foreach (var eski in new DirectoryInfo(klasor).GetFiles(OtoYedekOnEki + "*.bak")
                             .OrderByDescending(f => f.Name).Skip(SaklananOtoYedek))
                    eski.Delete();
            }
            catch (Exception ex)
            {
                Logger.Kaydet("Hata", "Otomatik Yedek", "Otomatik yedek alınamadı: " + ex.Message);
            }
        }
    }
}
