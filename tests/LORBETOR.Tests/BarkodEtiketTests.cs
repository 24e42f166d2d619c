/*
 * Drives the barcode label screen through its own controls and private handlers, in three tests.
 * One scans a product, sets it to two copies and exports the chosen template to PDF. One loads a
 * receipt's line where two cards share a name. One loads a template by its name without the
 * extension. Titles raised during each screen run are gathered and checked for errors.
 */
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using LORBETOR._4;
using Xunit;

namespace LORBETOR.Tests;

/// <summary>The label screen: a scanned product set to two copies comes out of the chosen template as two labels in the PDF.</summary>
[Collection("db")]
public class BarkodEtiketTests
{
    [Fact]
    public void AScannedProductWithTwoCopiesExportsTwoLabelsToPdf()
    {
        var basliklar = new List<string>();
        string pdf = Path.Combine(Path.GetTempPath(), "lorbetor_etiket_" + Guid.NewGuid().ToString("N") + ".pdf");
        Ekran.Calistir(basliklar, null, () =>
        {
            // Creates the card that the scan then finds by this barcode; the 12.50 given here is
            // what the labels show as "12,50 TL".
            StokDepoServisi.StokIdBulVeyaOlustur("TEST ÇÖREK", 12.50m, 10m, "8690000000456");
            var frm = new frmBarkodEtiketBasimi();
            frm.Show();
            Ekran.Pompala(1000);
            var barkod = Ekran.Alan<TextEdit>(frm, "txtHizliBarkod");
            barkod.Text = "8690000000456";
            // Calls the private Enter handler directly, as a key press would, and the scanned
            // product becomes the grid's first row, which the next line edits.
            typeof(frmBarkodEtiketBasimi).GetMethod("TxtHizliBarkod_KeyDown", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(frm, new object[] { barkod, new KeyEventArgs(Keys.Enter) });
            Ekran.Alan<GridView>(frm, "gvEtiketler").SetRowCellValue(0, "BasimAdedi", 2);
            var sablon = Ekran.Alan<ComboBoxEdit>(frm, "cmbSablon");
            sablon.SelectedItem = "Standart_50x30mm.repx";
            // The preview's "PDF Olarak Kaydet" writes the report the preview button prepares, so the same report is exported here to a given path.
            var liste = Ekran.Alan<System.ComponentModel.BindingList<BarkodEtiketRaporModel>>(frm, "_etiketListesi").ToList();
            BarkodRaporYardimcisi.RaporHazirla(sablon.SelectedItem?.ToString(), liste).ExportToPdf(pdf);
            frm.Close();
            frm.Dispose();
        });

        Assert.DoesNotContain(basliklar, b => b.Contains("Hata") || b.Contains("Bulunamadı"));
        Assert.True(File.Exists(pdf));
        // Latin-1 turns each byte into exactly one character, so the whole file can be searched as
        // text for the name and the price.
        string metin = Encoding.GetEncoding("ISO-8859-1").GetString(File.ReadAllBytes(pdf));
        File.Delete(pdf);
        // Each label is expected to carry the name and the price once, so two copies give exactly
        // two matches of each.
        Assert.Equal(2, Regex.Matches(metin, Regex.Escape("TEST ÇÖREK")).Count);
        Assert.Equal(2, Regex.Matches(metin, Regex.Escape("12,50 TL")).Count);
    }

    [Fact]
    public void AReceiptLineOfOneOfTwoSameNamedCardsGivesItsQuantityOfLabelsOnce()
    {
        var basliklar = new List<string>();
        List<BarkodEtiketRaporModel> liste = null;
        Ekran.Calistir(basliklar, null, () =>
        {
            // Two cards sharing one name, as variants of one product often do; the receipt line points at the first.
            long fisId = Convert.ToInt64(TestDb.Scalar(@"INSERT INTO Stoklar (StokKodu, StokAdi, Barkod, SatisFiyati, AktifMi) VALUES ('GOM-1', N'TEST GÖMLEK', '8690000000601', 100, 1);
                INSERT INTO Stoklar (StokKodu, StokAdi, Barkod, SatisFiyati, AktifMi) VALUES ('GOM-2', N'TEST GÖMLEK', '8690000000602', 100, 1);
                INSERT INTO Fisler (FisTuru, FisNo, GenelToplam) VALUES (N'Alış Fatura', 'AF-GOM', 300);
                INSERT INTO FisKalemleri (FisID, StokID, Barkod, UrunAdi, Miktar, BirimFiyat, ToplamTutar)
                    VALUES (last_insert_rowid(), (SELECT StokID FROM Stoklar WHERE StokKodu = 'GOM-1'), '8690000000601', N'TEST GÖMLEK', 3, 100, 300);
                SELECT FisID FROM Fisler WHERE FisNo = 'AF-GOM'"));
            var frm = new frmBarkodEtiketBasimi();
            frm.Show();
            Ekran.Pompala(1000);
            // As the "Fişten Aktar" dialog's choice loads the receipt's lines.
            typeof(frmBarkodEtiketBasimi).GetMethod("FisDetaylariniYukle", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(frm, new object[] { (int)fisId, "AF-GOM" });
            liste = Ekran.Alan<System.ComponentModel.BindingList<BarkodEtiketRaporModel>>(frm, "_etiketListesi").ToList();
            frm.Close();
            frm.Dispose();
        });

        Assert.DoesNotContain(basliklar, b => b.Contains("Hata"));
        // One row, not two: the line is matched to GOM-1 through its own card, so the same-named
        // GOM-2 gets no label, and the line's quantity 3 becomes the copy count.
        var satir = Assert.Single(liste);
        Assert.Equal(3, satir.BasimAdedi);
        Assert.Equal("8690000000601", satir.Barkod);
    }

    [Fact]
    public void ATemplateNamedWithoutItsExtensionLoadsTheSavedTemplate()
    {
        // Writes a 60 by 40 template file into the template folder; the finally removes it again.
        BarkodRaporYardimcisi.YeniSablonOlustur("Raf_Etiketi.repx", 60, 40, false);
        string dosya = Path.Combine(BarkodRaporYardimcisi.BarkodSablonKlasoru, "Raf_Etiketi.repx");
        try
        {
            // The name is given without ".repx". A PageWidth of 600, tenfold the 60 the template
            // was created with, shows the saved template was found and loaded.
            var rapor = BarkodRaporYardimcisi.RaporHazirla("Raf_Etiketi", BarkodRaporYardimcisi.GetOrnekVeri());
            Assert.Equal(600, rapor.PageWidth);
        }
        finally { File.Delete(dosya); }
    }
}
