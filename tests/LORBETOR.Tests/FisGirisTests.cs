/*
 * Drives the receipt entry form on a sales invoice in three ways. It saves one new line for an
 * inserted account, and it deletes one of two receipts whose numbers end alike. It also opens the
 * partial delivery take-back on the second of two movements delivered together. Each run gathers
 * message titles, which must show no error, and then the database or the form's label is checked.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using LORBETOR._4;
using Xunit;

namespace LORBETOR.Tests;

/// <summary>The receipt entry: a sales invoice with an account and one line, finished with "Kaydet", is written with its line.</summary>
[Collection("db")]
public class FisGirisTests
{
    [Fact]
    public void SalesInvoiceFinishedWithKaydetWritesTheReceiptAndItsLine()
    {
        var basliklar = new List<string>();
        int cari = 0;
        Ekran.Calistir(basliklar, "Kaydet [Enter]", () =>
        {
            using (var conn = TestDb.Open())
            using (var cmd = new SqlCommand("INSERT INTO Cariler (AdSoyad, CariTipi, AktifMi) OUTPUT INSERTED.CariID VALUES (@ad, N'Müşteri', 1)", conn))
            {
                cmd.Parameters.AddWithValue("@ad", "AHMET YILMAZ");
                cari = Convert.ToInt32(cmd.ExecuteScalar());
            }
            // As AnaForm opens it after the wizard's "Satış" + "Fatura".
            var frm = new frmFisGiris("Satış Fatura", 0, 0);
            frm.Show();
            Ekran.Pompala(1000);
            Ekran.Alan<SearchLookUpEdit>(frm, "sluCari").EditValue = cari;
            var gv = Ekran.Alan<GridView>(frm, "gvKalemler");
            // Values go into whichever row is focused on opening; UpdateCurrentRow commits the
            // edits so the save sees them.
            int satir = gv.FocusedRowHandle;
            gv.SetRowCellValue(satir, "UrunAdi", "DEFTER A4");
            gv.SetRowCellValue(satir, "Miktar", 3m);
            gv.SetRowCellValue(satir, "BirimFiyat", 10m);
            gv.UpdateCurrentRow();
            Ekran.Alan<SimpleButton>(frm, "btnFisBitti").PerformClick();
            Ekran.Pompala(500);
            frm.Close();
            frm.Dispose();
        });

        // A "Fiş Bitti" message must have appeared during the save, and no title may contain
        // "Hata".
        Assert.Contains(basliklar, b => b.StartsWith("Fiş Bitti"));
        Assert.DoesNotContain(basliklar, b => b.Contains("Hata"));
        using var conn = TestDb.Open();
        using var cmd = new SqlCommand(@"SELECT f.GenelToplam, k.UrunAdi, k.Miktar, k.ToplamTutar FROM Fisler f
            JOIN FisKalemleri k ON k.FisID = f.FisID WHERE f.FisTuru = N'Satış Fatura' AND f.CariID = @cid", conn);
        cmd.Parameters.AddWithValue("@cid", cari);
        using var r = cmd.ExecuteReader();
        Assert.True(r.Read());
        // 3 × 10 = 30, and 36 is that 30 raised by a fifth; the receipt total and the line total
        // both carry 36.
        Assert.Equal(36m, Convert.ToDecimal(r["GenelToplam"]));
        Assert.Equal("DEFTER A4", r["UrunAdi"]);
        Assert.Equal(3m, Convert.ToDecimal(r["Miktar"]));
        Assert.Equal(36m, Convert.ToDecimal(r["ToplamTutar"]));
        // Exactly one line is joined to this account's sales invoice.
        Assert.False(r.Read());
    }

    [Fact]
    public void DeletedReceiptTakesOnlyItsOwnAccountEntry()
    {
        var basliklar = new List<string>();
        Ekran.Calistir(basliklar, null, () =>
        {
            int fis12 = 0;
            using (var conn = TestDb.Open())
            {
                int cari = Convert.ToInt32(TestDb.Scalar("INSERT INTO Cariler (AdSoyad, CariTipi, AktifMi) OUTPUT INSERTED.CariID VALUES (N'AHMET YILMAZ', N'Müşteri', 1)", conn));
                // 12 and 112 are chosen because one number ends with the other. Each gets its own
                // receipt and a debit entry of 50 whose description ends in its number.
                foreach (var no in new[] { "12", "112" })
                {
                    using (var cmd = new SqlCommand("INSERT INTO Fisler (FisTuru, FisNo, CariID, GenelToplam) OUTPUT INSERTED.FisID VALUES (N'Satış Fatura', @no, @cid, 50)", conn))
                    {
                        cmd.Parameters.AddWithValue("@no", no);
                        cmd.Parameters.AddWithValue("@cid", cari);
                        int id = Convert.ToInt32(cmd.ExecuteScalar());
                        // Only receipt 12's ID is kept; the form is opened on it.
                        if (no == "12") fis12 = id;
                    }
                    using (var cmd = new SqlCommand("INSERT INTO CariHareketler (CariID, IslemTipi, Aciklama, Miktar, BirimFiyat, Tutar, Tarih) VALUES (@cid, N'Borç', @ack, 1, 50, 50, GETDATE())", conn))
                    {
                        cmd.Parameters.AddWithValue("@cid", cari);
                        cmd.Parameters.AddWithValue("@ack", "Satış Fatura - Fiş No: " + no);
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            var frm = new frmFisGiris("Satış Fatura", fis12, 0);
            frm.Show();
            Ekran.Pompala(1000);
            Ekran.Alan<SimpleButton>(frm, "btnFisiSil").PerformClick();
            Ekran.Pompala(500);
            frm.Close();
            frm.Dispose();
        }, f => { if (f.Text != "Silme Onayı") return false; f.DialogResult = DialogResult.Yes; return true; });

        Assert.DoesNotContain(basliklar, b => b.Contains("Hata"));
        Assert.Equal(0L, Convert.ToInt64(TestDb.Scalar("SELECT COUNT(*) FROM Fisler WHERE FisNo = '12'")));
        // Receipt 12's entry is gone, while 112's, whose description also ends in "12", is left.
        Assert.Equal(0L, Convert.ToInt64(TestDb.Scalar("SELECT COUNT(*) FROM CariHareketler WHERE Aciklama = N'Satış Fatura - Fiş No: 12'")));
        Assert.Equal(1L, Convert.ToInt64(TestDb.Scalar("SELECT COUNT(*) FROM CariHareketler WHERE Aciklama = N'Satış Fatura - Fiş No: 112'")));
    }

    [Fact]
    public void DeliveryTakeBackOfTheSecondOfTwoMovementsDeliveredTogetherShowsOnlyItsOwnAmount()
    {
        var basliklar = new List<string>();
        string teslim = "";
        Ekran.Calistir(basliklar, null, () =>
        {
            // Delivers two movements together and keeps the second one's ID.
            var (_, b) = MobilRotaTests.IkiHareketTeslimEt();
            // The delivery receipt is read from that movement's log row.
            int fisId = Convert.ToInt32(TestDb.Scalar($"SELECT FisID FROM TeslimatHareketleri WHERE HareketID = {b}"));
            // The take-back form opened on the second movement and the delivery receipt its log points at.
            var frm = new frmKismiTeslimatGeriAl(b, "AHMET YILMAZ", fisId);
            frm.Show();
            Ekran.Pompala(500);
            teslim = Ekran.Alan<LabelControl>(frm, "lblBilgiTeslim").Text;
            frm.Close();
            frm.Dispose();
        });

        Assert.DoesNotContain(basliklar, b => b.Contains("Hata"));
        // Shows only the second movement's quantity, 3, with two decimals and the unit, not a sum
        // with the first movement.
        Assert.Equal("3,00 Adet", teslim);
    }
}
