/*
 * Sets up two active depots and a 10-unit purchase entry of one product into the default depot. It
 * then drives the transfer slip through its own controls to move 4 units to the second depot. The
 * balances must end as 6 and 4, with the finish and success messages seen and no error.
 */
using System.Reflection;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using LORBETOR._4;
using Xunit;

namespace LORBETOR.Tests;

/// <summary>The depot-transfer slip: a finished transfer moves the quantity out of the source depot into the target.</summary>
[Collection("db")]
public class DepoTransferTests
{
    [Fact]
    public void FinishedTransferMovesTheQuantityFromSourceToTargetDepot()
    {
        var basliklar = new List<string>();
        int stok = 0, merkez = 0, yan = 0;
        Ekran.Calistir(basliklar, "Kaydet [Enter]", () =>
        {
            using (var conn = TestDb.Open())
            {
                merkez = StokDepoServisi.VarsayilanDepoIdGetir(conn);
                using (var cmd = new SqlCommand("INSERT INTO Depolar (DepoKodu, DepoAdi, VarsayilanMi, AktifMi) OUTPUT INSERTED.DepoID VALUES (@k, @a, 0, 1)", conn))
                {
                    cmd.Parameters.AddWithValue("@k", "DEP-02");
                    cmd.Parameters.AddWithValue("@a", "YAN DEPO");
                    yan = Convert.ToInt32(cmd.ExecuteScalar());
                }
                stok = StokDepoServisi.StokIdBulVeyaOlustur("TEST UN 5 KG", 80m, 1m, "8690000000222", conn);
                // Books 10 units into the default depot, so the source holds enough for a transfer
                // of 4.
                StokDepoServisi.StokHareketiKaydet(stok, merkez, "GİRİŞ", "Alış Fatura", 10, 80m, 800m, 1m, null, null, null, "alış", 1, conn, null);
            }

            // As frmDepoYonetimi opens it with no stock row focused: the current depot is the source.
            var frm = new frmDepoTransfer(0, 0, merkez, 0, 0m);
            frm.Show();
            Ekran.Pompala(500);
            Ekran.Alan<SearchLookUpEdit>(frm, "sluKaynakDepo").EditValue = merkez;
            Ekran.Alan<SearchLookUpEdit>(frm, "sluHedefDepo").EditValue = yan;
            var barkod = Ekran.Alan<TextEdit>(frm, "txtBarkod");
            barkod.Text = "8690000000222";
            // Invokes the private Enter handler as a scan would; it must add exactly one line for
            // the barcode.
            typeof(frmDepoTransfer).GetMethod("TxtBarkod_KeyDown", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(frm, new object[] { barkod, new KeyEventArgs(Keys.Enter) });
            var gv = Ekran.Alan<GridView>(frm, "gvKalemler");
            Assert.Equal(1, gv.RowCount);
            gv.SetRowCellValue(0, "Miktar", 4m);
            Ekran.Alan<SimpleButton>(frm, "btnKaydet").PerformClick();
            Ekran.Pompala(500);
            // The save may close and dispose the slip by itself, so the slip is closed here only
            // if it is still alive.
            if (!frm.IsDisposed) { frm.Close(); frm.Dispose(); }
        });

        // The "Fiş Bitti" title must have come up during the save, and with it a success message.
        Assert.Contains(basliklar, b => b.StartsWith("Fiş Bitti"));
        Assert.Contains("Başarılı", basliklar);
        Assert.DoesNotContain(basliklar, b => b.Contains("Hata"));
        // 10 in and 4 moved: 10 − 4 = 6 stays in the default depot, and the 4 arrive in the
        // second.
        Assert.Equal(6m, StokDepoServisi.StokBakiyeGetir(stok, merkez));
        Assert.Equal(4m, StokDepoServisi.StokBakiyeGetir(stok, yan));
    }
}
