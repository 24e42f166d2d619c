using System.Drawing;
using LORBETOR._4;
using Xunit;

namespace LORBETOR.Tests;

[Collection("db")]
public class CekEkranTests
{
    /// <summary>
    /// Çek Yönetimi, opened from the full-size main window, lists a cheque; its bottom summary label, docked Fill, keeps
    /// the size of its panel (it once resized itself against its dock without end and froze the program).
    /// </summary>
    [Fact]
    public void ChequeScreenOpensAtFullSizeAndListsACheque()
    {
        var basliklar = new List<string>();
        int satir = -1;
        Size etiket = Size.Empty, panel = Size.Empty;
        var calisan = new Thread(() => Ekran.Calistir(basliklar, null, () =>
        {
            Thread.CurrentThread.IsBackground = true;
            CekSenetServisi.CekKaydet(new CekModel { CekNo = "0012345", Tutar = 1500m, BankaAdi = "Akbank", PortfoyNo = CekSenetServisi.SonrakiCekPortfoyNoUret() });
            var ana = new AnaForm();
            ana.Show();
            ana.Bounds = new Rectangle(0, 0, 1600, 1000);
            Ekran.Pompala(500);
            ana.OpenCekYonetimi();
            Ekran.Pompala(500);
            var ekran = ana.MdiChildren.OfType<frmCekYonetimi>().Single();
            satir = Ekran.Alan<DevExpress.XtraGrid.Views.Grid.GridView>(ekran, "gvCekler").RowCount;
            var lbl = Ekran.Alan<Control>(ekran, "lblAltOzet");
            (etiket, panel) = (lbl.Size, lbl.Parent.ClientSize);
            ana.Dispose();
        }));
        calisan.Start();

        Assert.True(calisan.Join(TimeSpan.FromSeconds(60)), "Çek Yönetimi did not open");
        Assert.DoesNotContain(basliklar, b => b.StartsWith("Hata"));
        Assert.Equal(1, satir);
        Assert.Equal(panel, etiket);
    }
}
