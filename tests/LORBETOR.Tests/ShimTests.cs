/*
 * Runs the program's SQL Server-style statements through the SqlClient shim against a freshly
 * built database and checks what comes back. Each test starts from TestDb.Fresh, either directly
 * or through Ekran.Calistir, so the seed rows (the admin user, MERKEZ KASA, DEP-01) are the only
 * data before the test inserts its own. The checks read results with SQLite's GROUP_CONCAT and the
 * || operator, while the statements under test keep their T-SQL forms: IF EXISTS, OUTPUT INSERTED,
 * UPDATE or DELETE by alias with a join, TOP (n) and CONVERT style 120. The LB alias reaches types
 * of a referenced assembly: the data adapter, the delivery cleanup and a program form.
 */
extern alias LB;
using System.Data;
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
        // MAX(StokID) over the empty Stoklar is NULL, and ISNULL turns it into 0, so adding 1
        // gives 1. '00000' + '1' is '000001', and RIGHT(..., 5) keeps '00001', which gives
        // STK-00001.
        Assert.Equal("STK-00001", TestDb.Scalar("SELECT 'STK-' + RIGHT('00000' + CAST(ISNULL(MAX(StokID), 0) + 1 AS VARCHAR(10)), 5) FROM Stoklar", conn));
        // The seeded MERKEZ DEPO makes MAX(DepoID) 1, so 2 is padded to '002' and cut to two
        // characters, which gives DEP-02.
        Assert.Equal("DEP-02", TestDb.Scalar("SELECT 'DEP-' + RIGHT('00' + CAST(ISNULL(MAX(DepoID), 0) + 1 AS VARCHAR(10)), 2) FROM Depolar", conn));

        // OUTPUT INSERTED.FisID makes ExecuteScalar return the new key. The asserts below require
        // it to equal the highest FisID and require GETDATE() to have stored today's date.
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
        // A missing table must raise SqlException, so code that catches SqlException still sees
        // the failure.
        Assert.Throws<SqlException>(() => TestDb.Scalar("SELECT COUNT(*) FROM OlmayanTablo"));
    }

    [Fact]
    public void CastAsDateTakesTheWholeLastDayWithALiteralOrADateParameter()
    {
        TestDb.Fresh();
        using var conn = TestDb.Open();
        // Tarih is left to the table's default, and the count of 1 below shows that the default
        // falls on today.
        TestDb.Scalar("INSERT INTO SistemLoglari (IslemTipi) VALUES ('test')", conn);
        string bugun = DateTime.Today.ToString("yyyy-MM-dd");
        // As Veri Ambarı builds it (frmRaporlar.RunReport.cs, d1/d2).
        Assert.Equal(1, TestDb.Scalar($"SELECT COUNT(*) FROM SistemLoglari WHERE IslemTipi = 'test' AND CAST(Tarih AS DATE) >= '{bugun}' AND CAST(Tarih AS DATE) <= '{bugun}'", conn));
        // As the log screen binds it (frmLoglar.cs).
        using var cmd = new SqlCommand("SELECT COUNT(*) FROM SistemLoglari L WHERE IslemTipi = 'test' AND CAST(L.Tarih AS DATE) >= @Bas AND CAST(L.Tarih AS DATE) <= @Bit", conn);
        // With a DateTime parameter at both ends, the row must still count. CAST(... AS DATE)
        // drops the time of day, so a row stamped later on the last day is not cut off by the
        // upper bound.
        cmd.Parameters.AddWithValue("@Bas", DateTime.Today);
        cmd.Parameters.AddWithValue("@Bit", DateTime.Today);
        Assert.Equal(1, cmd.ExecuteScalar());
    }

    [Fact]
    public void IfExistsRunsOnlyTheChosenBranch()
    {
        TestDb.Fresh();
        using var conn = TestDb.Open();
        // frmIskonto.cs: the second discount must not insert 'İSKONTO' again (it is the key).
        for (int n = 0; n < 2; n++)
            new SqlCommand("IF NOT EXISTS (SELECT 1 FROM GizliAciklamalar WHERE Aciklama = 'İSKONTO') INSERT INTO GizliAciklamalar (Aciklama) VALUES ('İSKONTO')", conn).ExecuteNonQuery();
        Assert.Equal(1, TestDb.Scalar("SELECT COUNT(*) FROM GizliAciklamalar WHERE Aciklama = 'İSKONTO'", conn));

        // frmStokKarti.cs: a barcode is inserted once, then moved to the other stock.
        foreach (int sid in new[] { 7, 8 })
        {
            // The first pass (StokID 7) finds no row and takes the INSERT branch. The second pass
            // (StokID 8) finds the barcode and takes the UPDATE branch, so one row remains and it
            // points at 8.
            using var cmd = new SqlCommand(@"
                IF EXISTS (SELECT 1 FROM dbo.StokBarkodlari WHERE Barkod = @bar)
                    UPDATE dbo.StokBarkodlari SET StokID = @sid WHERE Barkod = @bar;
                ELSE
                    INSERT INTO dbo.StokBarkodlari (StokID, Barkod) VALUES (@sid, @bar);", conn);
            cmd.Parameters.AddWithValue("@sid", sid);
            cmd.Parameters.AddWithValue("@bar", "869000000001");
            cmd.ExecuteNonQuery();
        }
        Assert.Equal(8, TestDb.Scalar("SELECT StokID FROM StokBarkodlari WHERE Barkod = '869000000001'", conn));
        Assert.Equal(1, TestDb.Scalar("SELECT COUNT(*) FROM StokBarkodlari", conn));
    }

    [Fact]
    public void ComputedColumnKeepsFractionsAfterAWholeFirstRow()
    {
        TestDb.Fresh();
        using var conn = TestDb.Open();
        // The rows sort as A then B, so the whole 80 is read before 12.50. The assert needs 12.50
        // back with its fraction, even though the first row's value is a whole number.
        foreach (var (ad, fiyat) in new[] { ("A", 80m), ("B", 12.50m) })
        {
            using var ekle = new SqlCommand("INSERT INTO Stoklar (StokAdi, AlisFiyati) VALUES (@ad, @fiyat)", conn);
            ekle.Parameters.AddWithValue("@ad", ad);
            ekle.Parameters.AddWithValue("@fiyat", fiyat);
            ekle.ExecuteNonQuery();
        }
        // As Kritik Stok Siparişi reads it (frmKritikStokSiparis.cs).
        var dt = new DataTable();
        using (var da = new LB::System.Data.SqlClient.SqlDataAdapter(new SqlCommand("SELECT ISNULL(AlisFiyati, 0) AS BirimAlisFiyati FROM Stoklar ORDER BY StokAdi", conn)))
            da.Fill(dt);
        Assert.Equal(new object[] { 80m, 12.50m }, dt.Rows.Cast<DataRow>().Select(r => r["BirimAlisFiyati"]).ToArray());
    }

    [Fact]
    public void UpdateAliasFromJoinSetsTheAliasedRowsFromTheJoinedRow()
    {
        TestDb.Fresh();
        using var conn = TestDb.Open();
        // FisID 10 owns KalemID 1 and FisID 11 owns KalemID 2, and each account row links to one
        // of them through FisKalemID.
        TestDb.Scalar("INSERT INTO FisKalemleri (KalemID, FisID, UrunAdi, Miktar) VALUES (1, 10, 'A', 5), (2, 11, 'B', 9)", conn);
        TestDb.Scalar("INSERT INTO CariHareketler (CariID, IslemTipi, FisKalemID, KalanTeslimMiktar, Aciklama) VALUES (1, 'Satış', 1, 0, 'x (Kısmi Sevk - Kalanlar Yüklemede)'), (1, 'Satış', 2, 0, 'y')", conn);
        // TeslimatYonetimi.TeslimatiGeriAlByFisId, as it puts an original fiş back to the loading point.
        using var cmd = new SqlCommand(@"
                                        UPDATE ch
                                        SET ch.KalanTeslimMiktar = fk.Miktar,
                                            ch.TeslimAciklama = N'(Yükleme Noktasına Gönderildi) - kalan ' + CAST(fk.Miktar AS NVARCHAR(20)),
                                            ch.Aciklama = REPLACE(REPLACE(ch.Aciklama, ' (Kısmi Sevk - Kalanlar Yüklemede)', ''), ' (Kısmi Teslim Edildi - Kalanlar Yüklemede)', '')
                                        FROM CariHareketler ch
                                        INNER JOIN FisKalemleri fk ON ch.FisKalemID = fk.KalemID
                                        WHERE fk.FisID = @ofid", conn);
        cmd.Parameters.AddWithValue("@ofid", 10);
        // Only the row joined to FisID 10 changes. KalanTeslimMiktar becomes fk.Miktar 5,
        // TeslimAciklama ends in 'kalan 5', and the Kısmi Sevk suffix is stripped, leaving 'x'.
        // The row for FisID 11 keeps 0, an empty TeslimAciklama and 'y'.
        Assert.Equal(1, cmd.ExecuteNonQuery());
        Assert.Equal("5|(Yükleme Noktasına Gönderildi) - kalan 5|x;0||y", TestDb.Scalar("SELECT GROUP_CONCAT(CAST(KalanTeslimMiktar AS TEXT) || '|' || IFNULL(TeslimAciklama, '') || '|' || Aciklama, ';') FROM CariHareketler", conn));
    }

    [Fact]
    public void DeleteAliasFromJoinDeletesOnlyTheSelectedRows()
    {
        TestDb.Fresh();
        using var conn = TestDb.Open();
        // Movement 1 still has all 5 of 5 to deliver and movement 2 has 2 of 5 left. Each movement
        // has one delivery log row.
        TestDb.Scalar("INSERT INTO CariHareketler (HareketID, CariID, IslemTipi, Miktar, KalanTeslimMiktar) VALUES (1, 1, 'Satış', 5, 5), (2, 1, 'Satış', 5, 2)", conn);
        TestDb.Scalar("INSERT INTO TeslimatHareketleri (HareketID, IslemTuru, TeslimMiktar) VALUES (1, 'Teslim', 3), (2, 'Teslim', 3)", conn);
        // As opening Yükleme Noktası runs it: the log of a movement with nothing delivered goes (errors are only logged).
        LB::LORBETOR._4.TeslimatYonetimi.TemizleYetimTeslimatLoglari();
        // Only the log of movement 2 remains. Because the cleanup only logs its errors, this row
        // check is what shows that the delete ran.
        Assert.Equal(2, TestDb.Scalar("SELECT HareketID FROM TeslimatHareketleri", conn));
    }

    [Fact]
    public void MovementDeleteOfAReceiptEntryTakesItsMatchingLine()
    {
        var basliklar = new List<string>();
        // With dugme set to "Yes", any dialog that holds a button whose text contains Yes gets
        // that button clicked.
        Ekran.Calistir(basliklar, "Yes", () =>
        {
            int cari = Convert.ToInt32(TestDb.Scalar("INSERT INTO Cariler (AdSoyad, CariTipi, AktifMi) OUTPUT INSERTED.CariID VALUES (N'AHMET YILMAZ', N'Müşteri', 1)"));
            // Receipt SF-1 totals 130: line A is 2 × 50 = 100 and line B is 1 × 30 = 30. The
            // account entry below carries line B's quantity 1, price 30 and amount 30, and its
            // text names Fiş No SF-1.
            TestDb.Scalar($"INSERT INTO Fisler (FisID, FisTuru, FisNo, CariID, GenelToplam) VALUES (1, N'Satış Fatura', 'SF-1', {cari}, 130)");
            TestDb.Scalar("INSERT INTO FisKalemleri (FisID, UrunAdi, Miktar, BirimFiyat) VALUES (1, 'A', 2, 50), (1, 'B', 1, 30)");
            int hareket = Convert.ToInt32(TestDb.Scalar($"INSERT INTO CariHareketler (CariID, IslemTipi, Aciklama, Miktar, BirimFiyat, Tutar, Tarih) OUTPUT INSERTED.HareketID VALUES ({cari}, N'Borç', N'Satış Fatura - Fiş No: SF-1', 1, 30, 30, GETDATE())"));
            // As Cari Hesap Yönetimi opens an entry for edit/delete, then "Sil" and the confirmation.
            var frm = new LB::LORBETOR._4.frmHareketGirDegistirSil(cari, "Müşteri", hareket);
            frm.Show();
            Ekran.Pompala(500);
            Ekran.Alan<DevExpress.XtraEditors.SimpleButton>(frm, "btnSil").PerformClick();
            Ekran.Pompala(300);
            frm.Dispose();
        });
        // The Kritik Onay caption shows that the delete asked for confirmation. The expected
        // string then requires that only line A is left, the total drops from 130 to 100, and no
        // account movement remains.
        Assert.Contains("Kritik Onay", basliklar);
        Assert.Equal("A|100|0", TestDb.Scalar("SELECT GROUP_CONCAT(UrunAdi) || '|' || CAST((SELECT GenelToplam FROM Fisler) AS TEXT) || '|' || (SELECT COUNT(*) FROM CariHareketler) FROM FisKalemleri"));
    }

    [Fact]
    public void SelectTopInParenthesesBeforeTheColumnsLimitsTheRows()
    {
        TestDb.Fresh();
        using var conn = TestDb.Open();
        TestDb.Scalar("INSERT INTO Depolar (DepoKodu, DepoAdi) VALUES ('DEP-02', 'ikinci'), ('DEP-03', 'ucuncu')", conn);
        // Fresh seeds DEP-01 and two more depots are inserted, so three rows exist and TOP (2)
        // must stop at DEP-01 and DEP-02.
        using var cmd = new SqlCommand("SELECT TOP (2) DepoKodu FROM Depolar ORDER BY DepoKodu", conn);
        var kodlar = new List<string>();
        using (var rd = cmd.ExecuteReader())
            while (rd.Read()) kodlar.Add(rd.GetString(0));
        Assert.Equal(new[] { "DEP-01", "DEP-02" }, kodlar);
    }

    [Fact]
    public void CastAndConvertToDateTimeKeepTheWholeDate()
    {
        TestDb.Fresh();
        using var conn = TestDb.Open();
        // Style 120 is the yyyy-mm-dd hh:mi:ss form. InvariantCulture keeps the conversion
        // independent of the thread's culture if the value comes back as text.
        Assert.Equal(new DateTime(2024, 5, 6), Convert.ToDateTime(TestDb.Scalar("SELECT CAST('2024-05-06' AS DATETIME)", conn), System.Globalization.CultureInfo.InvariantCulture));
        Assert.Equal(new DateTime(2024, 5, 6, 14, 30, 0), Convert.ToDateTime(TestDb.Scalar("SELECT CONVERT(DATETIME, '2024-05-06 14:30:00', 120)", conn), System.Globalization.CultureInfo.InvariantCulture));
    }
}
