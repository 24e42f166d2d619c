/*
 * Drives frmStokKarti the way a user would: it fills the editors by field name through Ekran,
 * clicks save, then reads the SQLite tables back to check what was written. The first test saves a
 * blank card. It expects the card row, one matching barcode row and a row in the stock list view.
 * The second seeds two cards that share one name, with one of them on a receipt line. It renames
 * the other card and expects only that card's name to change.
 */
using DevExpress.XtraEditors;
using LORBETOR._4;
using Xunit;

namespace LORBETOR.Tests;

/// <summary>The stock card: a new card filled in and saved is written with its barcode and appears in the stock list.</summary>
[Collection("db")]
public class StokKartiTests
{
    [Fact]
    public void NewCardSavedFromItsEditorsIsWrittenAndListed()
    {
        var basliklar = new List<string>();
        int stokId = 0;
        DialogResult sonuc = DialogResult.None;
        Ekran.Calistir(basliklar, null, () =>
        {
            // As frmStokYonetimi's "+ Yeni Stok (F3)" opens it: a blank card.
            var frm = new frmStokKarti(0);
            frm.Show();
            // Pumped after Show so the form's load finishes before its editors are set.
            Ekran.Pompala(500);
            Ekran.Alan<TextEdit>(frm, "txtStokAdi").Text = "TEST KALEM";
            Ekran.Alan<TextEdit>(frm, "txtBarkod").Text = "8690000000456";
            Ekran.Alan<SpinEdit>(frm, "spnSatisFiyat").Value = 7.50m;
            Ekran.Alan<SimpleButton>(frm, "btnKaydet").PerformClick();
            Ekran.Pompala(300);
            // DialogResult and KaydedilenStokID are read before Dispose; a positive id shows the
            // save produced a real StokID.
            sonuc = frm.DialogResult;
            stokId = frm.KaydedilenStokID;
            frm.Dispose();
        });

        // basliklar holds the captions Ekran recorded during the run, so an empty list means the
        // save raised no dialog.
        Assert.Empty(basliklar);
        Assert.Equal(DialogResult.OK, sonuc);
        Assert.True(stokId > 0);
        using var conn = TestDb.Open();
        using (var cmd = new SqlCommand("SELECT StokAdi, Barkod, SatisFiyati FROM Stoklar WHERE StokID = @sid", conn))
        {
            cmd.Parameters.AddWithValue("@sid", stokId);
            using var dr = cmd.ExecuteReader();
            Assert.True(dr.Read());
            Assert.Equal("TEST KALEM", dr["StokAdi"].ToString());
            Assert.Equal("8690000000456", dr["Barkod"].ToString());
            Assert.Equal(7.50m, Convert.ToDecimal(dr["SatisFiyati"]));
        }
        // The barcode must also be in StokBarkodlari exactly once, not only on the card row.
        using (var cmd = new SqlCommand("SELECT COUNT(1) FROM StokBarkodlari WHERE StokID = @sid AND Barkod = N'8690000000456'", conn))
        {
            cmd.Parameters.AddWithValue("@sid", stokId);
            Assert.Equal(1, Convert.ToInt32(cmd.ExecuteScalar()));
        }
        using (var cmd = new SqlCommand("SELECT StokAdi FROM vw_StokListesi WHERE StokID = @sid", conn))
        {
            cmd.Parameters.AddWithValue("@sid", stokId);
            Assert.Equal("TEST KALEM", cmd.ExecuteScalar()?.ToString());
        }
    }

    [Fact]
    public void RenamingACardLeavesTheReceiptLinesOfAnotherCardWithTheSameNameAlone()
    {
        var basliklar = new List<string>();
        long stokA = 0;
        Ekran.Calistir(basliklar, null, () =>
        {
            // One batch builds the setup. Card CAY-B goes in first, then a receipt whose id
            // last_insert_rowid() hands to the receipt line, with CAY-B's StokID taken from the
            // subquery. CAY-A is inserted last, so the final last_insert_rowid() returns CAY-A,
            // the card the form opens.
            stokA = Convert.ToInt64(TestDb.Scalar(@"INSERT INTO Stoklar (StokKodu, StokAdi, SatisFiyati, AktifMi) VALUES ('CAY-B', N'TEST ÇAY', 50, 1);
                INSERT INTO Fisler (FisTuru, FisNo, GenelToplam) VALUES (N'Satış Fatura', 'SF-CAY', 50);
                INSERT INTO FisKalemleri (FisID, StokID, UrunAdi, Miktar, BirimFiyat, ToplamTutar)
                    VALUES (last_insert_rowid(), (SELECT StokID FROM Stoklar WHERE StokKodu = 'CAY-B'), N'TEST ÇAY', 1, 50, 50);
                INSERT INTO Stoklar (StokKodu, StokAdi, SatisFiyati, AktifMi) VALUES ('CAY-A', N'TEST ÇAY', 50, 1);
                SELECT last_insert_rowid()"));
            // As a double click on the card in frmStokYonetimi opens it.
            var frm = new frmStokKarti((int)stokA);
            frm.Show();
            Ekran.Pompala(500);
            Ekran.Alan<TextEdit>(frm, "txtStokAdi").Text = "TEST ÇAY 1 KG";
            Ekran.Alan<SimpleButton>(frm, "btnKaydet").PerformClick();
            Ekran.Pompala(300);
            frm.Dispose();
        });

        Assert.Empty(basliklar);
        Assert.Equal("TEST ÇAY 1 KG", TestDb.Scalar($"SELECT StokAdi FROM Stoklar WHERE StokID = {stokA}")?.ToString());
        // The line on card CAY-B still carries the shared old name; a rename matched by name
        // instead of by StokID would have changed it.
        Assert.Equal("TEST ÇAY", TestDb.Scalar("SELECT fk.UrunAdi FROM FisKalemleri fk JOIN Fisler f ON f.FisID = fk.FisID WHERE f.FisNo = 'SF-CAY'")?.ToString());
    }
}
