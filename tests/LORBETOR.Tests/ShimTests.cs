using Xunit;

namespace LORBETOR.Tests;

/// <summary>The schema and the statements of Program's self-test, through the SqlClient shim.</summary>
[Collection("db")]
public class ShimTests
{
    [Fact]
    public void FreshDatabaseHasSchemaAndSeedRows()
    {
        TestDb.Fresh();
        Assert.Equal("1234", TestDb.Scalar("SELECT Sifre FROM Kullanicilar WHERE KullaniciAdi = 'admin'"));
        Assert.Equal("Kasa", TestDb.Scalar("SELECT CariTipi FROM Cariler WHERE AdSoyad = 'MERKEZ KASA'"));
        Assert.Equal("DEP-01", TestDb.Scalar("SELECT DepoKodu FROM Depolar WHERE DepoAdi = 'MERKEZ DEPO'"));
    }

    [Fact]
    public void SelfTestStatementsGiveTheirValues()
    {
        TestDb.Fresh();
        using var conn = TestDb.Open();
        Assert.Equal("STK-00001", TestDb.Scalar("SELECT 'STK-' + RIGHT('00000' + CAST(ISNULL(MAX(StokID), 0) + 1 AS VARCHAR(10)), 5) FROM Stoklar", conn));
        Assert.Equal("DEP-02", TestDb.Scalar("SELECT 'DEP-' + RIGHT('00' + CAST(ISNULL(MAX(DepoID), 0) + 1 AS VARCHAR(10)), 2) FROM Depolar", conn));

        using var cmd = new SqlCommand(@"INSERT INTO Fisler (FisTuru, FisNo, Tarih, CariID, DepoID, Aciklama, AraToplam, ToplamKdv, GenelToplam, IskontoTutar)
            OUTPUT INSERTED.FisID
            VALUES (@tur, @no, GETDATE(), @cid, @depo, @ack, @ara, @kdv, @toplam, @isk)", conn);
        cmd.Parameters.AddWithValue("@tur", "Hızlı Satış");
        cmd.Parameters.AddWithValue("@no", "TEST-1");
        cmd.Parameters.AddWithValue("@cid", DBNull.Value);
        cmd.Parameters.AddWithValue("@depo", 1);
        cmd.Parameters.AddWithValue("@ack", "test");
        cmd.Parameters.AddWithValue("@ara", 100m);
        cmd.Parameters.AddWithValue("@kdv", 0m);
        cmd.Parameters.AddWithValue("@toplam", 100m);
        cmd.Parameters.AddWithValue("@isk", 0m);
        int fisId = Convert.ToInt32(cmd.ExecuteScalar());
        Assert.Equal(Convert.ToInt32(TestDb.Scalar("SELECT MAX(FisID) FROM Fisler", conn)), fisId);
        Assert.Equal(DateTime.Today, Convert.ToDateTime(TestDb.Scalar($"SELECT Tarih FROM Fisler WHERE FisID = {fisId}", conn)).Date);
    }

    [Fact]
    public void SqliteErrorSurfacesAsSqlException()
    {
        TestDb.Fresh();
        Assert.Throws<SqlException>(() => TestDb.Scalar("SELECT COUNT(*) FROM OlmayanTablo"));
    }
}
