/*
 * Calls StokDepoServisi directly on a fresh database, over one shim connection per test. The tests
 * find or create stock cards, record movements, read balances, resolve barcodes, generate EAN-13
 * codes, and delete the movements tied to a receipt or an account movement. Balances are read back
 * after each step, so every expected number can be traced from the entry and exit quantities
 * recorded before it. YeniDepo adds the second depot used by the per-depot balance test.
 */
using LORBETOR._4;
using Xunit;

namespace LORBETOR.Tests;

/// <summary>StokDepoServisi on a fresh database, through the SqlClient shim.</summary>
[Collection("db")]
public class StokDepoServisiTests
{
    /// <summary>
    /// Inserts an active, non-default depot and returns its DepoID through OUTPUT INSERTED.
    /// </summary>
    private static int YeniDepo(SqlConnection conn, string kod, string ad)
    {
        using var cmd = new SqlCommand("INSERT INTO Depolar (DepoKodu, DepoAdi, VarsayilanMi, AktifMi) OUTPUT INSERTED.DepoID VALUES (@k, @a, 0, 1)", conn);
        cmd.Parameters.AddWithValue("@k", kod);
        cmd.Parameters.AddWithValue("@a", ad);
        return Convert.ToInt32(cmd.ExecuteScalar());
    }

    [Fact]
    public void BalanceIsInMinusOutPerDepot()
    {
        TestDb.Fresh();
        using var conn = TestDb.Open();
        int merkez = StokDepoServisi.VarsayilanDepoIdGetir(conn);
        int yan = YeniDepo(conn, "DEP-02", "YAN DEPO");
        int stok = StokDepoServisi.StokIdBulVeyaOlustur("ÇAY 1 KG", 150m, 10m, null, conn);

        StokDepoServisi.StokHareketiKaydet(stok, merkez, "GİRİŞ", "Alış Fatura", 10, 100m, 1000m, 10m, null, null, null, "alış", 1, conn, null);
        StokDepoServisi.StokHareketiKaydet(stok, merkez, "ÇIKIŞ", "Hızlı Satış", 4, 150m, 600m, 10m, null, null, null, "satış", 1, conn, null);
        StokDepoServisi.StokHareketiKaydet(stok, yan, "GİRİŞ", "Depo Transferi", 2.5m, 100m, 250m, 0m, null, null, null, "transfer", 1, conn, null);

        // The central depot gets 10 in and 4 out, leaving 6, and the side depot gets only 2.5 in.
        // With a null depot the balance covers both: 6 + 2.5 = 8.5.
        Assert.Equal(6m, StokDepoServisi.StokBakiyeGetir(stok, merkez, conn));
        Assert.Equal(2.5m, StokDepoServisi.StokBakiyeGetir(stok, yan, conn));
        Assert.Equal(8.5m, StokDepoServisi.StokBakiyeGetir(stok, null, conn));
    }

    /// <summary>A name typed in another case finds its card, Turkish i/İ included (Satış Hareketi Gir upper-cases it).</summary>
    [Fact]
    public void NameInAnotherCaseFindsTheCard()
    {
        TestDb.Fresh();
        using var conn = TestDb.Open();
        int stok = StokDepoServisi.StokIdBulVeyaOlustur("Cimento 50kg", 100m, 20m, null, conn);

        // Under Turkish casing 'i' upper-cases to 'İ', so the differently cased name must return
        // the same StokID rather than create a new card.
        Assert.Equal(stok, StokDepoServisi.StokIdBulVeyaOlustur("CİMENTO 50KG", 100m, 20m, null, conn));
    }

    [Fact]
    public void BarcodeWithMultiplierResolvesToStockAndUnit()
    {
        TestDb.Fresh();
        using var conn = TestDb.Open();
        int stok = StokDepoServisi.StokIdBulVeyaOlustur("KOLA 330 ML", 10m, 20m, "8690000000017", conn);
        // Adds a second barcode for the same stock: unit Koli, multiplier 24 and special sale
        // price 216.
        using (var cmd = new SqlCommand("INSERT INTO StokBarkodlari (StokID, Barkod, Birim, Carpan, OzelSatisFiyati, VarsayilanMi) VALUES (@s, '8690000000024', 'Koli', 24, 216, 0)", conn))
        {
            cmd.Parameters.AddWithValue("@s", stok);
            cmd.ExecuteNonQuery();
        }

        var sonuc = StokDepoServisi.BarkodVeyaKodCozumle("8690000000024", conn);

        Assert.True(sonuc.Bulundu);
        Assert.Equal(stok, sonuc.StokID);
        Assert.Equal("KOLA 330 ML", sonuc.StokAdi);
        Assert.Equal(24m, sonuc.Carpan);
        Assert.Equal("Adet", sonuc.AnaBirim);
        Assert.Equal("8690000000024", sonuc.OkutulanBarkod);
        Assert.Equal("8690000000017", sonuc.AnaBarkod);
        // The expected 9 is the special price 216 spread over the multiplier: 216 / 24 = 9.
        Assert.Equal(9m, sonuc.EfektifBirimSatisFiyati);
        // An unknown code gives Bulundu false.
        Assert.False(StokDepoServisi.BarkodVeyaKodCozumle("0000000000000", conn).Bulundu);
    }

    [Fact]
    public void NewEan13HasValidCheckDigitAndIsUnused()
    {
        TestDb.Fresh();
        using var conn = TestDb.Open();
        // One code is taken in the database and another exists only on screen, and the generator
        // must avoid both.
        StokDepoServisi.StokIdBulVeyaOlustur("MEVCUT", 1m, 0m, "2000000000008", conn);
        var ekrandakiler = new HashSet<string> { "2000000000015" };

        for (int i = 0; i < 50; i++)
        {
            string ean = StokDepoServisi.YeniEan13BarkodUret(conn, ekrandakiler);
            Assert.Matches("^[0-9]{13}$", ean);
            int toplam = 0;
            // Weights 1 and 3 alternate from the first digit. For 2000000000008 the sum is 2, and
            // (10 − 2) % 10 = 8 is its last digit.
            for (int k = 0; k < 12; k++) toplam += (ean[k] - '0') * (k % 2 == 0 ? 1 : 3);
            Assert.Equal((10 - toplam % 10) % 10, ean[12] - '0');
            Assert.NotEqual("2000000000008", ean);
            Assert.DoesNotContain(ean, ekrandakiler);
            // Each generated code joins the set, so all 50 codes must differ from each other.
            ekrandakiler.Add(ean);
        }
    }

    [Fact]
    public void DeletingReceiptMovementsRestoresBalance()
    {
        TestDb.Fresh();
        using var conn = TestDb.Open();
        int depo = StokDepoServisi.VarsayilanDepoIdGetir(conn);
        int stok = StokDepoServisi.StokIdBulVeyaOlustur("UN 5 KG", 80m, 1m, null, conn);
        StokDepoServisi.StokHareketiKaydet(stok, depo, "GİRİŞ", "Alış Fatura", 10, 70m, 700m, 1m, null, null, null, "açılış", 1, conn, null);

        int fisId = Convert.ToInt32(TestDb.Scalar("INSERT INTO Fisler (FisTuru, FisNo) OUTPUT INSERTED.FisID VALUES ('Satış Fatura', 'F-1')", conn));
        StokDepoServisi.StokHareketiKaydet(stok, depo, "ÇIKIŞ", "Satış Fatura", 3, 80m, 240m, 1m, fisId, null, null, "F-1", 1, conn, null);
        Assert.Equal(7m, StokDepoServisi.StokBakiyeGetir(stok, depo, conn));
        // Passing fisId leaves that receipt's movements out of the balance: 7 + 3 = 10, the
        // balance before the sale.
        Assert.Equal(10m, StokDepoServisi.StokBakiyeGetir(stok, depo, conn, null, fisId));

        StokDepoServisi.FisStokHareketleriniSil(fisId, conn, null);

        // With the receipt's 3 out deleted, the balance is back to 10.
        Assert.Equal(10m, StokDepoServisi.StokBakiyeGetir(stok, depo, conn));
    }

    [Fact]
    public void SelfTestSequenceRecordsOneMovementPerAccountMovement()
    {
        TestDb.Fresh();
        using var conn = TestDb.Open();
        int stokId = StokDepoServisi.StokIdBulVeyaOlustur("XXXX", 100m, 0, null, conn);
        Assert.True(stokId > 0);
        // 'xxxx' finds the 'XXXX' card rather than creating another one.
        Assert.Equal(stokId, StokDepoServisi.StokIdBulVeyaOlustur("xxxx", 100m, 0, null, conn));

        int hareketId = Convert.ToInt32(TestDb.Scalar("INSERT INTO CariHareketler (CariID, IslemTipi, Tutar, Aciklama) OUTPUT INSERTED.HareketID VALUES (1, 'Borç', 100, 'XXXX')", conn));
        for (int i = 0; i < 2; i++)
        {
            // Program.cs's self-test: delete the account movement's stock movement, then record it again.
            StokDepoServisi.CariHareketStokHareketiniSil(hareketId, conn);
            // The movement is tied to hareketId. Deleting by that ID before each record keeps
            // repeated rounds from stacking up movements.
            StokDepoServisi.StokHareketiKaydet(stokId, 1, "ÇIKIŞ", "Cari Satış", 1, 100m, 100m, 0m, null, null, 1, "XXXX", 1, conn, null, hareketId, DateTime.Now);
        }

        // Two rounds leave one movement: a single 1 out in depot 1 with nothing in gives −1, and
        // deleting it by the account movement brings the balance back to 0.
        Assert.Equal(1, StokDepoServisi.StokHareketSayisiGetir(stokId, conn));
        Assert.Equal(-1m, StokDepoServisi.StokBakiyeGetir(stokId, 1, conn));
        StokDepoServisi.CariHareketStokHareketiniSil(hareketId, conn);
        Assert.Equal(0m, StokDepoServisi.StokBakiyeGetir(stokId, 1, conn));
    }
}
