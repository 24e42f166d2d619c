/*
 * Supplies the connection string for the local SQLite database and records it in db_config.txt in
 * the SQLite data directory. IsSqlite is fixed at true, and BaglantiDizesiAl makes sure the
 * database is initialized before it returns the default string.
 */
using System.IO;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace LORBETOR._4
{
    public static class DatabaseHelper
    {
        private static readonly string KlasorYolu =
            SqliteSchemaInitializer.DataDirectory;
        private static readonly string DosyaYolu = Path.Combine(KlasorYolu, "db_config.txt");

        // ARTIK HEP SQLITE
        public static bool IsSqlite => true;

        // Varsayılan SQLite bağlantı dizesi
        public static string BaglantiDizesiAl()
        {
            SqliteSchemaInitializer.EnsureDatabaseInitialized();
            return SqliteSchemaInitializer.GetDefaultConnectionString();
        }
        public static void BaglantiDizesiKaydet(string dize)
        {
            // Gelen dize yok sayılır, her zaman SQLite bağlantı dizesi yazılır
            try
            {
                if (!Directory.Exists(KlasorYolu)) Directory.CreateDirectory(KlasorYolu);
                // Errors from creating the folder or writing the file are swallowed, so the caller
                // gets no sign that the save failed.
                File.WriteAllText(DosyaYolu, SqliteSchemaInitializer.GetDefaultConnectionString());
            }
            catch { }
        }
    }
}
