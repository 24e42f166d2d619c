/*
 * Checks that a backup taken while a transaction is still open holds only committed rows. A depot
 * committed before the backup is in the copy, and a depot inserted in the open transaction and
 * rolled back afterwards is not. The manager must also report the file as its last backup, with a
 * time.
 */
using LORBETOR._4;
using Microsoft.Data.Sqlite;
using Xunit;

namespace LORBETOR.Tests;

[Collection("db")]
public class AutoBackupManagerTests
{
    [Fact]
    public void BackupTakenWhileTheProgramWritesOpensAndHoldsTheData()
    {
        TestDb.Fresh();
        string yedek = Path.Combine(Path.GetTempPath(), "yedek_" + Guid.NewGuid().ToString("N") + ".bak");
        try
        {
            using var conn = TestDb.Open();
            TestDb.Scalar("INSERT INTO Depolar (DepoKodu, DepoAdi, VarsayilanMi, AktifMi) VALUES ('DEP-02', 'YEDEK DEPO', 0, 1)", conn);
            using (var tran = conn.BeginTransaction())
            using (var cmd = new SqlCommand("INSERT INTO Depolar (DepoKodu, DepoAdi, VarsayilanMi, AktifMi) VALUES ('DEP-03', 'YARIM DEPO', 0, 1)", conn, tran))
            {
                cmd.ExecuteNonQuery();
                // The backup runs between the uncommitted insert and its rollback, on the same
                // connection's thread, so the open transaction is live while the copy is made.
                AutoBackupManager.ExecuteSafeBackup(yedek);
                tran.Rollback();
            }

            using var kopya = new SqliteConnection($"Data Source={yedek};Mode=ReadOnly;Pooling=False");
            kopya.Open();
            SqliteSchemaInitializer.RegisterCustomFunctions(kopya);
            using var oku = kopya.CreateCommand();
            oku.CommandText = "SELECT group_concat(DepoAdi, '|') FROM (SELECT DepoAdi FROM Depolar ORDER BY DepoID)";
            Assert.Equal("MERKEZ DEPO|YEDEK DEPO", oku.ExecuteScalar());
            Assert.True(AutoBackupManager.GetLastBackupInfo(out string yol, out DateTime? tarih));
            Assert.Equal(yedek, yol);
            Assert.NotNull(tarih);
        }
        finally { File.Delete(yedek); }
    }
}
