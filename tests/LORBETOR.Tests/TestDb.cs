extern alias LB;
global using SqlConnection = LB::System.Data.SqlClient.SqlConnection;
global using SqlCommand = LB::System.Data.SqlClient.SqlCommand;
global using SqlException = LB::System.Data.SqlClient.SqlException;
// The program carries its own System.Data.SqlClient over SQLite; these aliases pick it over System.Data's.
using LORBETOR._4;
using Microsoft.Data.Sqlite;
using Xunit;

namespace LORBETOR.Tests;

/// <summary>Tests that use the program's one SQLite file run one at a time in this collection.</summary>
[CollectionDefinition("db", DisableParallelization = true)]
public class DbCollection { }

internal static class TestDb
{
    /// <summary>Deletes the database file, as on a fresh machine, and lets the program create it again.</summary>
    public static void Fresh()
    {
        SqliteConnection.ClearAllPools();
        foreach (var suffix in new[] { "", "-wal", "-shm" })
            File.Delete(SqliteSchemaInitializer.DatabaseFilePath + suffix);
        SqliteSchemaInitializer.ResetInitializationFlag();
        SqliteSchemaInitializer.EnsureDatabaseInitialized();
    }

    public static SqlConnection Open()
    {
        var conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl());
        conn.Open();
        return conn;
    }

    public static object Scalar(string sql, SqlConnection conn = null)
    {
        using var own = conn == null ? Open() : null;
        using var cmd = new SqlCommand(sql, conn ?? own);
        return cmd.ExecuteScalar();
    }
}

internal static class TestLisans
{
    /// <summary>
    /// Makes sure a trial is running, as after "14 Günlük Ücretsiz Demo Başlat" on a fresh machine: a used or
    /// ended trial record is removed first (the test's own setup; the program has no such path).
    /// </summary>
    public static void DenemeBaslat()
    {
        LisansManager.CacheTemizle();
        if (LisansManager.LisansDurumunuGetir().Gecerli) return;
        File.Delete(Path.Combine(SqliteSchemaInitializer.DataDirectory, "deneme.dat"));
        using (var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"SOFTWARE\VELRELOR_DENEME", true))
            foreach (var ad in new[] { "DenemeBaslangic", "DenemeSonGorulen", "DenemeImza" }) key?.DeleteValue(ad, false);
        LisansManager.CacheTemizle();
        LisansManager.DenemeSurumunuKontrolEtVeBaslat();
        LisansManager.CacheTemizle();
    }
}
