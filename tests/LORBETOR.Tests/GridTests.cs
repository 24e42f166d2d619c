/*
 * Drives the receipt-entry, depot-transfer, account-list and cash screens through their grids much
 * as a user would. Each test seeds data with TestDb or StokDepoServisi and opens a form inside
 * Ekran.Calistir. It then reaches the form's controls and fields by name through Ekran.Alan, and
 * calls non-public handlers by reflection through Cagir. Values read from the screen are copied
 * into locals inside the callback and asserted only after Calistir returns. Every test also
 * requires that no string gathered in basliklar contains "Hata", and every form is disposed inside
 * the callback.
 */
using System.Data;
using System.Reflection;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using LORBETOR._4;
using Xunit;

namespace LORBETOR.Tests;

/// <summary>The line grids of the receipt and transfer screens while a cell editor is open, and the account list after a search that matched nothing.</summary>
[Collection("db")]
public class GridTests
{
    /// <summary>
    /// Looks up a non-public instance method by name on the object's runtime type and invokes it
    /// with args, returning its result, or null for a void method. A wrong name leaves GetMethod
    /// null, so the call throws NullReferenceException. An overloaded name makes GetMethod throw
    /// AmbiguousMatchException. An exception inside the method arrives wrapped in
    /// TargetInvocationException. Inherited protected methods are found too, which is how
    /// TextEdit's OnKeyDown is reached below.
    /// </summary>
    private static object Cagir(object frm, string ad, params object[] args) =>
        frm.GetType().GetMethod(ad, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(frm, args);

    /// <summary>
    /// Reloads a saved receipt while the grid's first cell editor is still open. The load must
    /// succeed, and the grid must then show the saved line as its only row.
    /// </summary>
    [Fact]
    public void SavedReceiptOpenedWhileTheProductCellIsEditedFinishesLoading()
    {
        var basliklar = new List<string>();
        bool yuklendi = false;
        int satir = -1;
        object urun = null;
        Ekran.Calistir(basliklar, null, () =>
        {
            // last_insert_rowid() ties the line to the receipt inserted by the first statement of
            // the same batch. The line's total of 3 × 10 = 30 matches GenelToplam.
            TestDb.Scalar(@"INSERT INTO Fisler (FisTuru, FisNo, GenelToplam) VALUES (N'Satış Fatura', 'SF-1', 30);
                INSERT INTO FisKalemleri (FisID, UrunAdi, Miktar, BirimFiyat, ToplamTutar) VALUES (last_insert_rowid(), N'KALEM', 3, 10, 30)");
            // Opened as a new receipt of the same type as SF-1, so the load below switches the
            // form from a blank entry to the saved one.
            var frm = new frmFisGiris("Satış Fatura", 0, 0);
            frm.Show();
            Ekran.Pompala(1000);
            var gv = Ekran.Alan<GridView>(frm, "gvKalemler");
            Assert.True(gv.IsEditing); // a new receipt starts with the "Ürün Adı" cell in edit mode
            yuklendi = frm.FisNoIleYukle("SF-1"); // as after a choice in the receipt list
            Ekran.Pompala(500);
            // Read before Close, while the form still holds the loaded receipt.
            satir = gv.RowCount;
            urun = gv.GetRowCellValue(0, "UrunAdi");
            frm.Close();
            frm.Dispose();
        });

        Assert.True(yuklendi);
        Assert.Equal(1, satir);
        Assert.Equal("KALEM", urun);
        Assert.DoesNotContain(basliklar, b => b.Contains("Hata"));
    }

    /// <summary>
    /// Puts 10 units of stock priced at 80 into the default depot, adds a transfer line by barcode
    /// and edits its quantity to 4. The line must then hold 4 and a total of 4 × 80 = 320.
    /// </summary>
    [Fact]
    public void QuantityTypedIntoTheTransferCellIsPostedOnce()
    {
        var basliklar = new List<string>();
        object miktar = null, tutar = null;
        Ekran.Calistir(basliklar, null, () =>
        {
            int merkez;
            using (var conn = TestDb.Open())
            {
                // merkez is the default depot's ID: the stock below is entered there, and it is
                // passed to the transfer form as its third argument.
                merkez = StokDepoServisi.VarsayilanDepoIdGetir(conn);
                // The barcode given to the card here is the one typed into txtBarkod below.
                int stok = StokDepoServisi.StokIdBulVeyaOlustur("TEST UN 5 KG", 80m, 1m, "8690000000222", conn);
                // Enters 10 units at 80, 800 in all, into merkez on the same connection.
                StokDepoServisi.StokHareketiKaydet(stok, merkez, "GİRİŞ", "Alış Fatura", 10, 80m, 800m, 1m, null, null, null, "alış", 1, conn, null);
            }
            var frm = new frmDepoTransfer(0, 0, merkez, 0, 0m);
            frm.Show();
            Ekran.Pompala(500);
            var barkod = Ekran.Alan<TextEdit>(frm, "txtBarkod");
            barkod.Text = "8690000000222";
            // Enter in the barcode box runs the form's own KeyDown handler, which must leave the
            // line that is read back at row 0.
            Cagir(frm, "TxtBarkod_KeyDown", barkod, new KeyEventArgs(Keys.Enter));
            var gv = Ekran.Alan<GridView>(frm, "gvKalemler");
            // Focusing row 0's Miktar cell and then opening, setting and closing its editor is the
            // path a typed value takes into the row.
            gv.FocusedRowHandle = 0;
            gv.FocusedColumn = gv.Columns["Miktar"];
            gv.ShowEditor();
            gv.ActiveEditor.EditValue = 4m;
            gv.CloseEditor();
            Ekran.Pompala(300);
            miktar = gv.GetRowCellValue(0, "Miktar");
            // ToplamTutar must follow the edited quantity: 4 × 80 = 320.
            tutar = gv.GetRowCellValue(0, "ToplamTutar");
            frm.Close();
            frm.Dispose();
        });

        Assert.Equal(4m, miktar);
        Assert.Equal(320m, tutar);
        Assert.DoesNotContain(basliklar, b => b.Contains("Hata"));
    }

    /// <summary>
    /// A half-typed name, a pick from the popup and Enter must leave one line named "KALEM". They
    /// must also create no stock card named after the typed text.
    /// </summary>
    [Fact]
    public void ProductPickedFromTheNamePopupIsTheOnlyLineAdded()
    {
        var basliklar = new List<string>();
        var urunler = new List<string>();
        Ekran.Calistir(basliklar, null, () =>
        {
            StokDepoServisi.StokIdBulVeyaOlustur("KALEM", 10m, 20m);
            var frm = new frmFisGiris("Satış Fatura", 0, 0);
            frm.Show();
            Ekran.Pompala(1000);
            var gv = Ekran.Alan<GridView>(frm, "gvKalemler");
            // The new receipt opens with its product cell in edit mode, so ActiveEditor is that
            // cell's TextEdit. With no editor open, hucre would be null and the next line would
            // throw.
            var hucre = (TextEdit)gv.ActiveEditor;
            hucre.Text = "Kal"; // half typed; the popup offers "KALEM"
            // Fills the suggestions for the cell's current text before Enter picks one.
            Cagir(frm, "PopupGetirForCell", hucre, false);
            Cagir(frm, "ActiveEditor_KeyDown", hucre, new KeyEventArgs(Keys.Enter));
            Ekran.Pompala(800);
            // CloseEditor posts the cell's value and UpdateCurrentRow ends the row's edit, so
            // dtKalemler holds the committed row when it is read.
            gv.CloseEditor();
            gv.UpdateCurrentRow();
            // Every row of the bound table is collected, so any second line, such as one named
            // "Kal", fails the exact comparison below.
            foreach (DataRow r in Ekran.Alan<DataTable>(frm, "dtKalemler").Rows) urunler.Add(r["UrunAdi"].ToString());
            frm.Close();
            frm.Dispose();
        });

        Assert.Equal(new[] { "KALEM" }, urunler);
        // Convert.ToInt64 lets the comparison hold whatever integer type the provider returns for
        // COUNT(*).
        Assert.Equal(0L, Convert.ToInt64(TestDb.Scalar("SELECT COUNT(*) FROM Stoklar WHERE StokAdi = 'Kal'")));
        Assert.DoesNotContain(basliklar, b => b.Contains("Hata"));
    }

    /// <summary>
    /// A barcode typed into the product cell followed by Enter must leave the stock card's name in
    /// the row, not the barcode digits.
    /// </summary>
    [Fact]
    public void BarcodeTypedIntoTheProductCellAndEnterLeavesTheCardsName()
    {
        var basliklar = new List<string>();
        var urunler = new List<string>();
        Ekran.Calistir(basliklar, null, () =>
        {
            // The card is created with the barcode that is typed into the cell below.
            StokDepoServisi.StokIdBulVeyaOlustur("ZEYTINYAGI 1L", 90m, 20m, "8690001000011");
            var frm = new frmFisGiris("Alış Fatura", 0, 0);
            frm.Show();
            Ekran.Pompala(1000);
            var gv = Ekran.Alan<GridView>(frm, "gvKalemler");
            var hucre = (TextEdit)gv.ActiveEditor;
            hucre.Text = "8690001000011"; // as a scanner types it
            Cagir(hucre, "OnKeyDown", new KeyEventArgs(Keys.Enter)); // the program's handler, then the grid's
            Ekran.Pompala(500);
            gv.CloseEditor();
            gv.UpdateCurrentRow();
            foreach (DataRow r in Ekran.Alan<DataTable>(frm, "dtKalemler").Rows) urunler.Add(r["UrunAdi"].ToString());
            frm.Close();
            frm.Dispose();
        });

        Assert.Equal(new[] { "ZEYTINYAGI 1L" }, urunler);
        Assert.DoesNotContain(basliklar, b => b.Contains("Hata"));
    }

    /// <summary>
    /// Focuses another account, then searches for text that matches nothing and then for text that
    /// matches Ahmet Yilmaz. The name and balance labels must end up showing Ahmet Yilmaz.
    /// </summary>
    [Fact]
    public void SearchWithNoMatchThenAMatchShowsTheMatchingAccount()
    {
        var basliklar = new List<string>();
        string ad = null, bakiye = null;
        Ekran.Calistir(basliklar, null, () =>
        {
            // OUTPUT INSERTED.CariID returns each new ID, which the later steps use to focus a row
            // and to attach a movement.
            int ahmet = Convert.ToInt32(TestDb.Scalar("INSERT INTO Cariler (CariKodu, AdSoyad, CariTipi, AktifMi) OUTPUT INSERTED.CariID VALUES ('M000001', 'Ahmet Yilmaz', 'Müşteri', 1)"));
            int isik = Convert.ToInt32(TestDb.Scalar("INSERT INTO Cariler (CariKodu, AdSoyad, CariTipi, AktifMi) OUTPUT INSERTED.CariID VALUES ('M000002', 'Işık İnşaat', 'Müşteri', 1)"));
            // Ahmet's only movement is a debit of 1400, expected in the label as "1.400,00 TL",
            // with a dot for thousands and a comma for decimals.
            TestDb.Scalar($"INSERT INTO CariHareketler (CariID, IslemTipi, Tutar, Aciklama) VALUES ({ahmet}, 'Borç', 1400, 'SATIS')");

            var frm = new frmCariYonetimi(); // as Cari Hesap Yönetimi opens it
            frm.Show();
            Ekran.Pompala(800);
            var gv = Ekran.Alan<GridView>(frm, "gvCariler");
            // The search starts from Işık İnşaat in focus, which is a different account from the
            // one the search finally finds.
            gv.FocusedRowHandle = gv.LocateByValue("CariID", isik);
            Ekran.Pompala(200);
            var ara = Ekran.Alan<SearchControl>(frm, "searchControl1");
            ara.Text = "ILKER"; // matches no account
            Ekran.Pompala(200);
            // The matching search is typed only after the empty result, and the labels are read
            // once the pump has run.
            ara.Text = "ahmet";
            Ekran.Pompala(300);
            ad = frm.lblMusteriAdi.Text;
            bakiye = frm.lblCanliBakiye.Text;
            frm.Dispose();
        });

        Assert.Equal("Ahmet Yilmaz", ad);
        Assert.Equal("1.400,00 TL", bakiye);
        Assert.DoesNotContain(basliklar, b => b.Contains("Hata"));
    }

    /// <summary>
    /// The layout file of gvKasa must be written when the screen is closed normally. The menu's
    /// "Görünümü Sıfırla" must remove it, and it must stay removed through that screen's close. The
    /// next normal close must write it again.
    /// </summary>
    [Fact]
    public void LayoutResetFromTheMenuIsNotSavedAgainWhenTheScreenIsClosed()
    {
        var basliklar = new List<string>();
        bool kapanistaKaydedildi = false, sifirlaninca = true, yenidenKaydedildi = false;
        Ekran.Calistir(basliklar, null, () =>
        {
            // The file is deleted first, so its existence afterwards can only come from this run's
            // closings; File.Delete does nothing when the file is absent.
            string dosya = GridLayoutHelper.GetLayoutFilePath("frmKasaYonetimi", "gvKasa");
            File.Delete(dosya);
            // Ac opens the screen, pumps, applies islem, then closes and disposes it. Each
            // File.Exists check therefore follows a complete open-and-close cycle.
            void Ac(Action<frmKasaYonetimi> islem)
            {
                var frm = new frmKasaYonetimi(); // as Kasa Yönetimi opens it
                frm.Show();
                Ekran.Pompala(500);
                islem(frm);
                frm.Close();
                frm.Dispose();
            }
            Ac(frm => { });
            kapanistaKaydedildi = File.Exists(dosya);
            Ac(frm =>
            {
                // The reset item is found by its caption among the popup's links; First throws if
                // no link has that caption.
                var link = Ekran.Alan<PopupMenu>(frm, "popupMenu1").ItemLinks.Cast<BarItemLink>().First(l => l.Item.Caption == "Görünümü Sıfırla");
                // BarItem.PerformClick(BarItemLink) is not public, so it is invoked by reflection
                // with the link found above.
                typeof(BarItem).GetMethod("PerformClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(link.Item, new object[] { link });
                Ekran.Pompala(300);
            });
            // Checked after the screen that ran the reset has closed, so its own close must not
            // have saved the layout again.
            sifirlaninca = File.Exists(dosya);
            Ac(frm => { });
            // A plain open and close after the reset writes the file once more.
            yenidenKaydedildi = File.Exists(dosya);
        });

        Assert.True(kapanistaKaydedildi);
        Assert.False(sifirlaninca); // the standard view comes back on the next opening
        Assert.True(yenidenKaydedildi);
        Assert.Contains("Görünüm Sıfırlandı", basliklar);
        Assert.DoesNotContain(basliklar, b => b.Contains("Hata"));
    }
}
