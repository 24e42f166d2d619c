/*
 * Exercises TopluVeriDosyaOkuyucu, which reads rows from a file or the clipboard, finds the header
 * row and maps columns to account or stock fields by their captions. It also covers its amount and
 * unit parsing. The last test has the bulk account form save a list that names one account twice.
 */
using LORBETOR._4;
using Xunit;

namespace LORBETOR.Tests;

/// <summary>Bulk import of account and stock lists (frmTopluCariAc, frmTopluStokAc).</summary>
[Collection("db")]
public class TopluVeriDosyaOkuyucuTests
{
    [Fact]
    public void CsvWithHeaderRowMapsColumnsToAccountFields()
    {
        string path = Path.Combine(Path.GetTempPath(), "cariler_" + Guid.NewGuid().ToString("N") + ".csv");
        // Row 0 is a title line, so the header is expected at row 1; the quoted cell keeps its
        // semicolon as text and must come back whole without quotes.
        File.WriteAllText(path, "Müşteri Listesi\nKodu;Ünvan;Vergi No;Bakiye\nC-1;\"ÖZ GIDA; LTD\";1234567890;1.250,50\n");
        try
        {
            var rows = TopluVeriDosyaOkuyucu.DosyadanSatirlariOku(path, out _);
            var sonuc = TopluVeriDosyaOkuyucu.AkilliAnalizVeEslestir(rows, TopluVeriDosyaOkuyucu.CariAlanTanimlari, "cariler.csv", "");

            Assert.Equal(1, sonuc.AlgilananBaslikSatiri);
            Assert.Equal(1, sonuc.AlanSutunHaritasi["AdSoyad"]);
            Assert.Equal(0, sonuc.AlanSutunHaritasi["CariKodu"]);
            Assert.Equal(2, sonuc.AlanSutunHaritasi["VergiNo"]);
            Assert.Equal("ÖZ GIDA; LTD", rows[2][1]);
        }
        finally { File.Delete(path); }
    }

    [Fact]
    public void TabSeparatedClipboardMapsToStockFields()
    {
        Exception hata = null;
        DosyaOkumaSonucu sonuc = null;
        // The clipboard needs an STA thread; exceptions are caught there and asserted here so a
        // failure fails this test.
        var t = new Thread(() =>
        {
            try
            {
                Clipboard.SetText("Barkod\tÜrün Adı\tSatış Fiyatı\tBirim\n8690000000011\tÇAY 1KG\t149,90\tAD\n");
                var rows = TopluVeriDosyaOkuyucu.PanodanSatirlariOku(out _);
                sonuc = TopluVeriDosyaOkuyucu.AkilliAnalizVeEslestir(rows, TopluVeriDosyaOkuyucu.StokAlanTanimlari, "Pano", "");
            }
            catch (Exception ex) { hata = ex; }
        });
        t.SetApartmentState(ApartmentState.STA);
        t.Start();
        t.Join();

        Assert.Null(hata);
        Assert.Equal(0, sonuc.AlgilananBaslikSatiri);
        Assert.Equal(0, sonuc.AlanSutunHaritasi["Barkod"]);
        Assert.Equal(1, sonuc.AlanSutunHaritasi["StokAdi"]);
        Assert.Equal(2, sonuc.AlanSutunHaritasi["SatisFiyati"]);
        // HamSatirlar keeps the header at index 0, so row 1 is the first data row and its unit
        // cell AD normalises to Adet.
        Assert.Equal("Adet", TopluVeriDosyaOkuyucu.NormalizeBirimAdi(sonuc.HamSatirlar[1][3]));
    }

    /// <summary>
    /// Expected amounts are given as double because attribute arguments cannot be decimal; text
    /// with no number in it, such as yok, returns the 7 passed as fallback.
    /// </summary>
    [Theory]
    [InlineData("1.250,50", 1250.50)]
    [InlineData("1,250.50", 1250.50)]
    [InlineData("₺ 2.500 TL", 2500)]
    [InlineData("-12,5", -12.5)]
    [InlineData("yok", 7)]
    public void AmountsParseInTurkishAndInvariantForms(string metin, double beklenen)
    {
        Assert.Equal((decimal)beklenen, TopluVeriDosyaOkuyucu.ParseDecimalSafe(metin, 7m));
    }

    /// <summary>A list naming the same account twice, with balances 500 and 800: the second row is an in-list duplicate.</summary>
    [Fact]
    public void BulkAccountImportSavesAnInListDuplicateOnce()
    {
        var basliklar = new List<string>();
        Ekran.Calistir(basliklar, "OK", () =>
        {
            var frm = new frmTopluCariAc();
            frm.Show();
            Ekran.Pompala(300);
            var dt = Ekran.Alan<System.Data.DataTable>(frm, "_dtCariler");
            dt.Rows.Add(null, "ÖRNEK YAPI", "Müşteri", null, null, null, null, null, null, null, null, 10000m, 500m, "Borçlu");
            dt.Rows.Add(null, "ÖRNEK YAPI", "Müşteri", null, null, null, null, null, null, null, null, 10000m, 800m, "Borçlu");
            Ekran.Alan<DevExpress.XtraEditors.SimpleButton>(frm, "_btnKaydet").PerformClick();
            Ekran.Pompala(300);
            frm.Dispose();
        });

        // Only one account is saved, and a movement sum of 500 shows the first row's balance was
        // kept while the 800 row wrote nothing.
        Assert.Equal(1L, Convert.ToInt64(TestDb.Scalar("SELECT COUNT(*) FROM Cariler WHERE AdSoyad = 'ÖRNEK YAPI'")));
        Assert.Equal(500m, Convert.ToDecimal(TestDb.Scalar("SELECT SUM(h.Tutar) FROM CariHareketler h JOIN Cariler c ON c.CariID = h.CariID WHERE c.AdSoyad = 'ÖRNEK YAPI'")));
    }
}
