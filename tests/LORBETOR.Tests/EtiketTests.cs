using DevExpress.XtraEditors;
using LORBETOR._4;
using Xunit;

namespace LORBETOR.Tests;

/// <summary>Captions beside their values, and the print preview's PDF under a title that ends in a date (under Xvfb).</summary>
[Collection("db")]
public class EtiketTests
{
    /// <summary>Fiş Girişi: the "Alacak Bakiye:" caption, wider in the fonts here, lies behind its value's box.</summary>
    [Fact]
    public void ReceiptBalanceCaptionDoesNotHideItsValue()
    {
        var basliklar = new List<string>();
        LabelControl lbl = null;
        TextEdit txt = null;
        Ekran.Calistir(basliklar, null, () =>
        {
            var frm = new frmFisGiris("Satış Fatura", 0, 0);
            frm.Show();
            Ekran.Pompala(1000);
            lbl = Ekran.Alan<LabelControl>(frm, "lblAlacakB");
            txt = Ekran.Alan<TextEdit>(frm, "txtAlacakBakiye");
            Assert.True(!lbl.Bounds.IntersectsWith(txt.Bounds) || lbl.Parent.Controls.GetChildIndex(txt) < lbl.Parent.Controls.GetChildIndex(lbl));
            frm.Close();
            frm.Dispose();
        });
    }

    /// <summary>Kasa Yönetimi: the docked "TOPLAM GELİR … NET KASA" label keeps its place in the bottom bar's docking order when painted.</summary>
    [Fact]
    public void CashBottomBarKeepsItsDockingOrder()
    {
        var basliklar = new List<string>();
        Ekran.Calistir(basliklar, null, () =>
        {
            var frm = new frmKasaYonetimi();
            frm.Show();
            Ekran.Pompala(1000);
            var lbl = Ekran.Alan<LabelControl>(frm, "lblKasaBakiye");
            Assert.Equal(0, lbl.Parent.Controls.GetChildIndex(lbl));
            frm.Close();
            frm.Dispose();
        });
    }

    /// <summary>Veri Ambarı → Yazdır → "PDF Olarak Kaydet..." under the suggested name "… - Tarih_ dd.MM.yyyy": a .pdf.</summary>
    [Fact]
    public void PreviewSavesAPdfUnderASuggestedNameEndingInADate()
    {
        string klasor = Path.Combine(Path.GetTempPath(), "EtiketTests_" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(klasor);
        var basliklar = new List<string>();
        bool basildi = false;
        Ekran.Calistir(basliklar, null, () =>
        {
            var frm = new frmRaporlar();
            frm.Show();
            Ekran.Pompala(1000);
            Ekran.Alan<SimpleButton>(frm, "btnTopYazdir").PerformClick();
            frm.Close();
            frm.Dispose();
        }, f =>
        {
            // The preview: its "PDF Olarak Kaydet..." is pressed once, and it stays open until the save is told.
            var pdf = Ekran.Kontroller(f).OfType<ToolStrip>().SelectMany(b => b.Items.Cast<ToolStripItem>()).FirstOrDefault(i => i.Text.StartsWith("PDF Olarak"));
            if (pdf != null)
            {
                if (!basildi) { basildi = true; f.BeginInvoke(new Action(pdf.PerformClick)); }
                return !basliklar.Contains("Bilgi");
            }
            // The save dialog: the suggested name, in the test's folder, saved.
            var ad = Ekran.Kontroller(f).OfType<ComboBox>().FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown);
            if (ad == null || f.AcceptButton == null) return false;
            ad.Text = Path.Combine(klasor, ad.Text);
            f.AcceptButton.PerformClick();
            return true;
        });

        string dosya = Directory.GetFiles(klasor).Single(), metin = File.ReadAllText(dosya);
        Directory.Delete(klasor, true);
        Assert.Matches(@" - Tarih_ \d\d\.\d\d\.\d{4}\.pdf$", dosya);
        Assert.StartsWith("%PDF", metin);
    }
}
