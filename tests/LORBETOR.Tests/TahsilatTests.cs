/*
 * Runs a cash collection for a new customer through frmHareketGirDegistirSil, answering the POS
 * question with No. It then checks both sides of the booking: one credit movement on the
 * customer's account and one cash entry in the cash box, each for the typed amount.
 */
using DevExpress.XtraEditors;
using LORBETOR._4;
using Xunit;

namespace LORBETOR.Tests;

/// <summary>The collection [F2] of the account screen: a cash collection is written to the account and into the cash box.</summary>
[Collection("db")]
public class TahsilatTests
{
    [Fact]
    public void CashCollectionIsCreditedToTheCustomerAndEntersTheCashBox()
    {
        var basliklar = new List<string>();
        int cari = 0;
        // The POS question is answered "No": the collection is taken as cash.
        Ekran.Calistir(basliklar, "No", () =>
        {
            // The customer is created on its own connection, which the using block closes before
            // the form opens, and the id is read back from the insert.
            using (var conn = TestDb.Open())
            using (var cmd = new SqlCommand("INSERT INTO Cariler (CariKodu, AdSoyad, CariTipi, AktifMi) OUTPUT INSERTED.CariID VALUES (@kod, @ad, @tip, 1)", conn))
            {
                cmd.Parameters.AddWithValue("@kod", "M000001");
                cmd.Parameters.AddWithValue("@ad", "Deneme Ticaret");
                cmd.Parameters.AddWithValue("@tip", "Müşteri");
                cari = Convert.ToInt32(cmd.ExecuteScalar());
            }
            // As frmCariYonetimi.BtnTahsilat_Click opens it for the selected customer.
            var frm = new frmHareketGirDegistirSil(cari, "Müşteri", -1, true);
            frm.Show();
            Ekran.Pompala(500);
            // Typed with a decimal comma; the checks below expect it stored as 250.50.
            Ekran.Alan<TextEdit>(frm, "txtFiyat").Text = "250,50";
            Ekran.Pompala(200);
            Ekran.Alan<SimpleButton>(frm, "btnKaydet").PerformClick();
            Ekran.Pompala(500);
            frm.Close();
            frm.Dispose();
        });

        // The POS prompt must have been shown, and no caption containing Hata or Uyarı may appear.
        Assert.Contains("POS Cihazına Gönder", basliklar);
        Assert.DoesNotContain(basliklar, b => b.Contains("Hata") || b.Contains("Uyarı"));
        using var db = TestDb.Open();
        using (var cmd = new SqlCommand("SELECT IslemTipi, Tutar, Aciklama FROM CariHareketler WHERE CariID = @cid", db))
        {
            cmd.Parameters.AddWithValue("@cid", cari);
            using var r = cmd.ExecuteReader();
            Assert.True(r.Read());
            Assert.Equal("Alacak", r["IslemTipi"]);
            Assert.Equal(250.50m, Convert.ToDecimal(r["Tutar"]));
            Assert.Equal("TAHSİLAT", r["Aciklama"]);
            Assert.False(r.Read());
        }
        // This query has no filter, so the second Read returning false proves the cash box holds
        // only this entry, whose text joins the payment method with the customer's name.
        using (var cmd = new SqlCommand("SELECT IslemTipi, Tutar, Aciklama FROM KasaHareketleri", db))
        {
            using var r = cmd.ExecuteReader();
            Assert.True(r.Read());
            Assert.Equal("Nakit Giriş", r["IslemTipi"]);
            Assert.Equal(250.50m, Convert.ToDecimal(r["Tutar"]));
            Assert.Equal("Tahsilat (Nakit) - Deneme Ticaret", r["Aciklama"]);
            Assert.False(r.Read());
        }
    }
}
