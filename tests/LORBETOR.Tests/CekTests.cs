/*
 * Walks a customer cheque through the two dialogs the cheque screen opens. The entry form is
 * filled for an inserted account and saved, then the status dialog moves the cheque to collected.
 * Afterwards the database must hold exactly one cheque with the entered values. It must also hold
 * two account entries in order: the customer's credit, then the cash account's.
 */
using DevExpress.XtraEditors;
using LORBETOR._4;
using Xunit;

namespace LORBETOR.Tests;

/// <summary>The cheque portfolio: a customer cheque taken in is credited to the customer, then collected to cash.</summary>
[Collection("db")]
public class CekTests
{
    [Fact]
    public void CustomerChequeIsCreditedToTheAccountAndCollectedToCash()
    {
        var basliklar = new List<string>();
        int cari = 0;
        // The due date is kept so it can be compared with the stored one by date only.
        DateTime vade = DateTime.Today.AddDays(45);
        Ekran.Calistir(basliklar, null, () =>
        {
            using (var conn = TestDb.Open())
            using (var cmd = new SqlCommand("INSERT INTO Cariler (CariKodu, AdSoyad, CariTipi, AktifMi) OUTPUT INSERTED.CariID VALUES (@kod, @ad, @tip, 1)", conn))
            {
                cmd.Parameters.AddWithValue("@kod", "M000001");
                cmd.Parameters.AddWithValue("@ad", "Deneme Ticaret");
                cmd.Parameters.AddWithValue("@tip", "Müşteri");
                // The new account's ID, read back through OUTPUT INSERTED, is the value the entry
                // form's account picker is set to.
                cari = Convert.ToInt32(cmd.ExecuteScalar());
            }
            // As frmCekYonetimi's [F1] (btnMusteriCekiEkle) opens it.
            var giris = new frmCekGiris(0, "Müşteri Çeki");
            giris.Show();
            Ekran.Pompala(500);
            Ekran.Alan<SearchLookUpEdit>(giris, "sluCari").EditValue = cari;
            Ekran.Alan<SpinEdit>(giris, "spinTutar").Value = 1500.75m;
            Ekran.Alan<DateEdit>(giris, "dtVade").DateTime = vade;
            Ekran.Alan<ComboBoxEdit>(giris, "cmbBanka").Text = "Akbank";
            Ekran.Alan<TextEdit>(giris, "txtCekNo").Text = "0012345";
            Ekran.Alan<SimpleButton>(giris, "btnKaydet").PerformClick();
            Ekran.Pompala(500);
            // OK means the entry dialog accepted the values and wrote the cheque.
            Assert.Equal(DialogResult.OK, giris.DialogResult);
            giris.Dispose();

            // As frmCekYonetimi.DurumDegistir [F4] opens it for the selected cheque.
            int cekId = Convert.ToInt32(TestDb.Scalar("SELECT CekID FROM Cekler"));
            var durum = new frmCekSenetDurumDegistir(true, cekId, "Çek No: <b>0012345</b> (Akbank)", "Portföyde");
            durum.Show();
            Ekran.Pompala(300);
            Ekran.Alan<ComboBoxEdit>(durum, "cmbYeniDurum").SelectedItem = "Tahsil Edildi";
            Ekran.Alan<SimpleButton>(durum, "btnUygula").PerformClick();
            Ekran.Pompala(500);
            Assert.Equal(DialogResult.OK, durum.DialogResult);
            durum.Dispose();
        });

        // Exactly these two titles, in this order: a success message from saving the cheque and an
        // information message from the status change, with nothing else shown.
        Assert.Equal(new[] { "Başarılı", "Bilgi" }, basliklar);
        using var db = TestDb.Open();
        using (var cmd = new SqlCommand("SELECT CekTuru, CekNo, Tutar, VadeTarihi, BankaAdi, Kesideci, CariID, Durum, PortfoyNo FROM Cekler", db))
        using (var r = cmd.ExecuteReader())
        {
            Assert.True(r.Read());
            Assert.Equal("Müşteri Çeki", r["CekTuru"]);
            Assert.Equal("0012345", r["CekNo"]);
            Assert.Equal(1500.75m, Convert.ToDecimal(r["Tutar"]));
            Assert.Equal(vade, Convert.ToDateTime(r["VadeTarihi"]).Date);
            Assert.Equal("Akbank", r["BankaAdi"]);
            // The drawer name is never typed in; it comes from the chosen account.
            Assert.Equal("Deneme Ticaret", r["Kesideci"]);
            Assert.Equal(cari, Convert.ToInt32(r["CariID"]));
            Assert.Equal("Tahsil Edildi", r["Durum"]);
            Assert.False(string.IsNullOrEmpty(r["PortfoyNo"].ToString()));
            Assert.False(r.Read());
        }
        // The customer's debt drops by the cheque; the collection enters the central cash account as income.
        using (var cmd = new SqlCommand("SELECT c.CariTipi, h.IslemTipi, h.Tutar FROM CariHareketler h JOIN Cariler c ON c.CariID = h.CariID ORDER BY h.HareketID", db))
        using (var r = cmd.ExecuteReader())
        {
            // Ordered by HareketID, the entry's credit to the customer comes before the
            // collection's cash entry, each for the full cheque amount.
            Assert.True(r.Read());
            Assert.Equal("Müşteri", r["CariTipi"]);
            Assert.Equal("Alacak", r["IslemTipi"]);
            Assert.Equal(1500.75m, Convert.ToDecimal(r["Tutar"]));
            Assert.True(r.Read());
            Assert.Equal("Kasa", r["CariTipi"]);
            Assert.Equal("Alacak", r["IslemTipi"]);
            Assert.Equal(1500.75m, Convert.ToDecimal(r["Tutar"]));
            Assert.False(r.Read());
        }
    }
}
