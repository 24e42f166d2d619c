/*
 * Arranges the stock form's header and statement labels, styles the two grids, builds the
 * right-click menus for the stock list and the stock statement, and reloads the stock list from
 * SQL Server. Listele computes each product's current quantity from its movement rows, rebinds
 * gcStoklar, runs FiltreyiUygula, then puts back the focused row and scroll position before
 * refreshing the info panel. The menu items only forward to handlers elsewhere on the form, and
 * they share state through _seciliStokID and _seciliStokAdi. InitializeDevExpressMenus clears both
 * popups first, so calling it again rebuilds them instead of appending duplicate links.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;


namespace LORBETOR._4
{
    public partial class frmStokYonetimi
    {
        /// <summary>
        /// Places the header captions and value labels at fixed pixel positions on a single row,
        /// and sets up the three statement labels to dock right.
        /// </summary>
        private void UstVeEkstrePanelleriniDuzenle()
        {
            // The empty catch swallows any exception, so if one step throws, the layout steps
            // after it are skipped without any message.
            try
            {
                // AutoSizeMode must be None for the fixed Size to take effect. Ellipsis trimming
                // then cuts a long product name instead of letting it spill past the 495 pixel
                // width.
                lblUrunAdi.AutoSizeMode = LabelAutoSizeMode.None;
                lblUrunAdi.Location = new Point(100, 4);
                lblUrunAdi.Size = new Size(495, 24);
                lblUrunAdi.Appearance.Options.UseTextOptions = true;
                lblUrunAdi.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;

                // Each value label starts just after its caption and ends before the next caption.
                // For example, the barcode value spans 54 to 144, which is clear of the category
                // caption at 148, and the category value spans 198 to 288, which is clear of the
                // unit caption at 294.
                lblBarkodBaslik.Location = new Point(10, 33);
                lblBarkod.Location = new Point(54, 32);
                lblBarkod.AutoSizeMode = LabelAutoSizeMode.None;
                lblBarkod.Size = new Size(90, 16);
                lblBarkod.Appearance.Options.UseTextOptions = true;
                lblBarkod.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;

                lblKategoriBaslik.Location = new Point(148, 33);
                lblKategori.Location = new Point(198, 32);
                lblKategori.AutoSizeMode = LabelAutoSizeMode.None;
                lblKategori.Size = new Size(90, 16);
                lblKategori.Appearance.Options.UseTextOptions = true;
                lblKategori.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;

                lblBirimBaslik.Location = new Point(294, 33);
                lblBirim.Location = new Point(328, 32);
                lblBirim.AutoSizeMode = LabelAutoSizeMode.None;
                lblBirim.Size = new Size(55, 16);
                lblBirim.Appearance.Options.UseTextOptions = true;
                lblBirim.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;

                lblKritikBaslik.Location = new Point(390, 33);
                lblKritikStok.Location = new Point(460, 32);
                lblKritikStok.AutoSizeMode = LabelAutoSizeMode.None;
                lblKritikStok.Size = new Size(125, 16);
                lblKritikStok.Appearance.Options.UseTextOptions = true;
                lblKritikStok.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;

                // Ekstre Kartları Taban Düzenleme (CariHareketler Gibi)
                foreach (var c in new[] { lblEkstreGiris, lblEkstreCikis, lblEkstreBakiye })
                {
                    // Anchor is cleared so that Dock decides the position. Horizontal autosize
                    // makes each label's width follow its text, plus the 10 pixel padding on each
                    // side.
                    c.Anchor = AnchorStyles.None;
                    c.Dock = DockStyle.Right;
                    c.AutoSizeMode = LabelAutoSizeMode.Horizontal;
                    c.Padding = new Padding(10, 0, 10, 0);
                    c.Appearance.Options.UseTextOptions = true;
                    c.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
                }
                // Docked controls take their edges in reverse z-order. Sending the balance label
                // to the back docks it first at the far right; bringing the exit and then the
                // entry label to the front places them to its left, giving entry, exit, balance
                // from left to right.
                lblEkstreBakiye.SendToBack();
                lblEkstreCikis.BringToFront();
                lblEkstreGiris.BringToFront();
            }
            catch { }
        }

        /// <summary>
        /// Makes the stock and movement grids highlight whole rows and enlarges small fonts. Each
        /// grid is skipped if it is null.
        /// </summary>
        private void UygulaCariTarziGridGorunumu()
        {
            if (gvStoklar != null)
            {
                // The increase only applies while the row font is under 10, so repeated calls do
                // not keep growing it: 8.25 becomes 10.25, and the next call sees 10.25 and leaves
                // it alone. The header font grows by 2 from its own size, but only when this
                // row-font check passes.
                if (gvStoklar.Appearance.Row.Font.Size < 10f)
                {
                    gvStoklar.Appearance.Row.Font = new System.Drawing.Font(gvStoklar.Appearance.Row.Font.FontFamily, gvStoklar.Appearance.Row.Font.Size + 2f);
                    gvStoklar.Appearance.HeaderPanel.Font = new System.Drawing.Font(gvStoklar.Appearance.HeaderPanel.Font.FontFamily, gvStoklar.Appearance.HeaderPanel.Font.Size + 2f);
                }
                gvStoklar.OptionsView.EnableAppearanceEvenRow = false;
                // With even-row coloring and single-cell focus highlighting off, the RowFocus
                // style draws the focus around the whole row.
                gvStoklar.OptionsSelection.EnableAppearanceFocusedCell = false;
                gvStoklar.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
                gvStoklar.OptionsView.ShowColumnHeaders = true;
                gvStoklar.ColumnPanelRowHeight = 32;
                if (colMevcutStok != null)
                {
                    // Turning off UseFont makes the stock column use the row font that was just
                    // set, instead of any font assigned to the column itself.
                    colMevcutStok.AppearanceCell.Options.UseFont = false;
                }
            }

            if (gvHareketler != null)
            {
                if (gvHareketler.Appearance.Row.Font.Size < 10f)
                {
                    gvHareketler.Appearance.Row.Font = new System.Drawing.Font(gvHareketler.Appearance.Row.Font.FontFamily, gvHareketler.Appearance.Row.Font.Size + 2f);
                    gvHareketler.Appearance.HeaderPanel.Font = new System.Drawing.Font(gvHareketler.Appearance.HeaderPanel.Font.FontFamily, gvHareketler.Appearance.HeaderPanel.Font.Size + 2f);
                }
                gvHareketler.OptionsView.EnableAppearanceEvenRow = false;
                gvHareketler.OptionsSelection.EnableAppearanceFocusedCell = false;
                gvHareketler.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
                gvHareketler.OptionsView.ShowColumnHeaders = true;
                gvHareketler.OptionsView.ShowFooter = false;
                gvHareketler.ColumnPanelRowHeight = 30;
            }
        }

        private void InitializeDevExpressMenus()
        {
            // Every item below is created on barManager1, so each popup must be attached to that
            // manager. An existing manager is left in place.
            if (popupStoklar.Manager == null) popupStoklar.Manager = barManager1;
            if (popupHareketler.Manager == null) popupHareketler.Manager = barManager1;

            // Clearing the links first keeps a second call from adding every item twice.
            popupStoklar.ClearLinks();
            popupHareketler.ClearLinks();

            // 1. Ana Stoklar Görünümü (popupStoklar)
            var btnYenile = new BarButtonItem(barManager1, "Yenile") { ImageOptions = { ImageUri = { Uri = "Refresh" } } };
            // Listele with no arguments refocuses the stock in _seciliStokID and keeps the
            // previous scroll position.
            btnYenile.ItemClick += (s, e) => Listele();

            var btnYeniMenu = new BarButtonItem(barManager1, "Yeni Stok Kartı Ekle (F3)") { ImageOptions = { ImageUri = { Uri = "Add" } } };
            btnYeniMenu.ItemClick += (s, e) => btnYeni_Click(s, e);

            var btnDuzenleMenu = new BarButtonItem(barManager1, "Düzenle (F4)") { ImageOptions = { ImageUri = { Uri = "Edit" } } };
            btnDuzenleMenu.ItemClick += (s, e) => btnDuzenle_Click(s, e);

            var btnSayimOlusturMenu = new BarButtonItem(barManager1, "Sayım Fişi Oluştur") { ImageOptions = { SvgImage = MenuIconHelper.GetSvgImage("actions/new") } };
            btnSayimOlusturMenu.ItemClick += (s, e) => SayimFisiOlusturAc();

            var btnHizliMenu = new BarButtonItem(barManager1, "+ Sayım / Giriş-Çıkış Hareketi") { ImageOptions = { ImageUri = { Uri = "NewOrder" } } };
            btnHizliMenu.ItemClick += (s, e) => btnHizliGirisCikis_Click(s, e);

            var btnDepoTransferMenu = new BarButtonItem(barManager1, "Depo Transfer Fişi") { ImageOptions = { ImageUri = { Uri = "Navigation" } } };
            btnDepoTransferMenu.ItemClick += (s, e) => btnDepoTransfer_Click(s, e);

            var btnDepoDagilimMenu = new BarButtonItem(barManager1, "Depo Dağılımı") { ImageOptions = { ImageUri = { Uri = "Home" } } };
            btnDepoDagilimMenu.ItemClick += (s, e) => DepoDagilimiGoster();

            var btnDepoYonetimiMenu = new BarButtonItem(barManager1, "Depo Yönetimi") { ImageOptions = { ImageUri = { Uri = "Navigation" } } };
            btnDepoYonetimiMenu.ItemClick += (s, e) => DepoYonetimiAc();

            var btnTopluZamMenu = new BarButtonItem(barManager1, "Toplu Fiyat Güncelle (Zam / İndirim)") { ImageOptions = { SvgImage = MenuIconHelper.GetSvgImage("business/money") } };
            btnTopluZamMenu.ItemClick += (s, e) => TopluFiyatGuncelleAc();

            var btnSiparisListeMenu = new BarButtonItem(barManager1, "Kritik Stok ve Sipariş İhtiyaç Listesi") { ImageOptions = { SvgImage = MenuIconHelper.GetSvgImage("actions/warning") } };
            btnSiparisListeMenu.ItemClick += (s, e) => KritikStokSiparisAc();

            var btnBarkodMenu = new BarButtonItem(barManager1, "Seçili Ürün Barkod / Etiket Bas") { ImageOptions = { SvgImage = MenuIconHelper.GetSvgImage("barcode/barcode") } };
            btnBarkodMenu.ItemClick += (s, e) => SeciliUrunBarkodBas();

            var btnEkstreMenu = new BarButtonItem(barManager1, "Stok Ekstresi (Çift Tık)") { ImageOptions = { ImageUri = { Uri = "List" } } };
            btnEkstreMenu.ItemClick += (s, e) => EkstreEkraninaGec();

            var btnSilMenu = new BarButtonItem(barManager1, "Sil (Del)") { ImageOptions = { ImageUri = { Uri = "Delete" } } };
            btnSilMenu.ItemClick += (s, e) => StokSilIslemi();

            // This item and the red-list item are stored in fields, not locals, so other members
            // of the form can still reach them after this method returns.
            btnPasifMenu = new BarButtonItem(barManager1, "Pasif Yap / Aktif Yap") { ImageOptions = { ImageUri = { Uri = "Cancel" } } };
            btnPasifMenu.ItemClick += (s, e) => PasifDurumDegistir();

            var btnPasifListeMenu = new BarButtonItem(barManager1, "Pasifler Listesi") { ImageOptions = { ImageUri = { Uri = "ShowWorkTimeOnly" } } };
            // Switches to the passive list by setting the filter radio group's value instead of
            // calling a listing method.
            btnPasifListeMenu.ItemClick += (s, e) => { radioGroupFiltre.EditValue = "Pasifler"; };

            btnKirmiziListeMenu = new BarButtonItem(barManager1, "Kırmızı Listeye Ekle / Çıkar") { ImageOptions = { ImageUri = { Uri = "Warning" } } };
            btnKirmiziListeMenu.ItemClick += (s, e) => KirmiziListeDegistir();

            var btnYazdirMenu = new BarButtonItem(barManager1, "Stok Listesini Yazdır") { ImageOptions = { ImageUri = { Uri = "Print" } } };
            // The print title ends with today's date in dd.MM.yyyy format.
            btnYazdirMenu.ItemClick += (s, e) => GridExportYardimcisi.Yazdir(gcStoklar, gvStoklar, "Stok Kartları ve Envanter Listesi - " + DateTime.Now.ToString("dd.MM.yyyy"));

            var btnExcelMenu = new BarButtonItem(barManager1, "Stok Listesini Dışa Aktar") { ImageOptions = { ImageUri = { Uri = "ExportFile" } } };
            // The export file name is StokListesi_ followed by the date in yyyyMMdd format.
            btnExcelMenu.ItemClick += (s, e) => GridExportYardimcisi.ExportGrid(gcStoklar, $"StokListesi_{DateTime.Now:yyyyMMdd}");

            var btnEkstreYazdirMenu = new BarButtonItem(barManager1, "Ekstre Yazdır") { ImageOptions = { ImageUri = { Uri = "Print" } } };
            // When no stock is selected, the statement title falls back to the word Stok.
            btnEkstreYazdirMenu.ItemClick += (s, e) => { string sAdi = !string.IsNullOrEmpty(_seciliStokAdi) ? _seciliStokAdi : "Stok"; GridExportYardimcisi.Yazdir(gcHareketler, gvHareketler, sAdi + " Ekstresi - Tarih: " + DateTime.Now.ToString("dd.MM.yyyy")); };
            var btnEkstreExcelMenu = new BarButtonItem(barManager1, "Ekstre Dışa Aktar") { ImageOptions = { ImageUri = { Uri = "ExportFile" } } };
            // Spaces become underscores in the whole file name, so a product named Su Pompasi
            // gives Su_Pompasi_StokEkstresi_ followed by the date.
            btnEkstreExcelMenu.ItemClick += (s, e) => { string sAdi = !string.IsNullOrEmpty(_seciliStokAdi) ? _seciliStokAdi : "Stok"; GridExportYardimcisi.ExportGrid(gcHareketler, $"{sAdi}_StokEkstresi_{DateTime.Now:yyyyMMdd}".Replace(" ", "_")); };

            var btnSenkronizeMenu = new BarButtonItem(barManager1, "Geçmiş Hareketleri Depoyla Eşitle") { ImageOptions = { ImageUri = { Uri = "Recurrence" } } };
            btnSenkronizeMenu.ItemClick += (s, e) => btnGecmisSenkronize_Click(s, e);

            var btnKaydetMenu = new BarButtonItem(barManager1, "Görünümü Kaydet") { ImageOptions = { ImageUri = { Uri = "Save" } } };
            btnKaydetMenu.ItemClick += (s, e) => 
            { 
                // The layout is stored under the form's Name, which is the same key the reset item
                // below uses.
                GridLayoutHelper.SaveLayout(gvStoklar, this.Name); 
                XtraMessageBox.Show("Stok listesi sütun ve görünüm ayarları kaydedildi.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information); 
            };

            var btnResetMenu = new BarButtonItem(barManager1, "Görünümü Sıfırla") { ImageOptions = { ImageUri = { Uri = "Reset" } } };
            btnResetMenu.ItemClick += (s, e) => 
            { 
                GridLayoutHelper.ResetLayout(gvStoklar, this.Name); 
                XtraMessageBox.Show("Görünüm varsayılana sıfırlandı. Ekranı kapatıp açtığınızda standart görünüm geçerli olacaktır.", "Görünüm Sıfırlandı", MessageBoxButtons.OK, MessageBoxIcon.Information); 
            };

            // The order of this array sets the order of the items in the stock list's context
            // menu.
            popupStoklar.AddItems(new BarItem[] 
            { 
                btnYenile, btnYeniMenu, btnDuzenleMenu, btnSayimOlusturMenu, btnHizliMenu, btnDepoTransferMenu, btnDepoDagilimMenu, btnDepoYonetimiMenu, 
                btnTopluZamMenu, btnSiparisListeMenu, btnBarkodMenu, btnEkstreMenu, 
                btnSilMenu, btnPasifMenu, btnPasifListeMenu, btnKirmiziListeMenu, 
                btnYazdirMenu, btnExcelMenu, btnEkstreYazdirMenu, btnEkstreExcelMenu, btnSenkronizeMenu, btnKaydetMenu, btnResetMenu 
            });

            // 2. Stok Ekstresi Görünümü (popupHareketler)
            var btnEkstreYenileMenu = new BarButtonItem(barManager1, "Ekstreyi Yenile") { ImageOptions = { ImageUri = { Uri = "Refresh" } } };
            // Reloads the statement for whichever stock _seciliStokID currently holds.
            btnEkstreYenileMenu.ItemClick += (s, e) => EkstreyiDoldur(_seciliStokID);

            var btnHareketDuzenleMenu = new BarButtonItem(barManager1, "Hareketi Aç / Düzenle") { ImageOptions = { ImageUri = { Uri = "Edit" } } };
            btnHareketDuzenleMenu.ItemClick += (s, e) => EkstreHareketiAc();

            var btnEkstreYazdirSub = new BarButtonItem(barManager1, "Ekstre Yazdır") { ImageOptions = { ImageUri = { Uri = "Print" } } };
            btnEkstreYazdirSub.ItemClick += (s, e) => { string sAdi = !string.IsNullOrEmpty(_seciliStokAdi) ? _seciliStokAdi : "Stok"; GridExportYardimcisi.Yazdir(gcHareketler, gvHareketler, sAdi + " Ekstresi - Tarih: " + DateTime.Now.ToString("dd.MM.yyyy")); };

            var btnEkstreExcelSub = new BarButtonItem(barManager1, "Ekstre Dışa Aktar") { ImageOptions = { ImageUri = { Uri = "ExportFile" } } };
            btnEkstreExcelSub.ItemClick += (s, e) => { string sAdi = !string.IsNullOrEmpty(_seciliStokAdi) ? _seciliStokAdi : "Stok"; GridExportYardimcisi.ExportGrid(gcHareketler, $"{sAdi}_StokEkstresi_{DateTime.Now:yyyyMMdd}".Replace(" ", "_")); };

            var btnEkstreKaydetMenu = new BarButtonItem(barManager1, "Görünümü Kaydet") { ImageOptions = { ImageUri = { Uri = "Save" } } };
            btnEkstreKaydetMenu.ItemClick += (s, e) => 
            { 
                // The extra gvHareketlerV4 key keeps the statement grid's layout apart from the
                // stock grid's layout under the same form name. Save and reset must pass the same
                // key.
                GridLayoutHelper.SaveLayout(gvHareketler, this.Name, "gvHareketlerV4"); 
                XtraMessageBox.Show("Stok ekstresi sütun ve görünüm ayarları kaydedildi.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information); 
            };

            var btnEkstreResetMenu = new BarButtonItem(barManager1, "Görünümü Sıfırla") { ImageOptions = { ImageUri = { Uri = "Reset" } } };
            btnEkstreResetMenu.ItemClick += (s, e) => 
            { 
                GridLayoutHelper.ResetLayout(gvHareketler, this.Name, "gvHareketlerV4"); 
                XtraMessageBox.Show("Görünüm varsayılana sıfırlandı. Ekranı kapatıp açtığınızda standart görünüm geçerli olacaktır.", "Görünüm Sıfırlandı", MessageBoxButtons.OK, MessageBoxIcon.Information); 
            };

            var btnBackwardMenu = new BarButtonItem(barManager1, "Geri Dön (Stoklar)") { ImageOptions = { ImageUri = { Uri = "Backward" } } };
            // Returns to the stock list through the same handler as the on-screen back button.
            btnBackwardMenu.ItemClick += (s, e) => btnGeri_Click(s, e);

            popupHareketler.AddItems(new BarItem[] 
            { 
                btnEkstreYenileMenu, btnHareketDuzenleMenu, btnEkstreYazdirSub, btnEkstreExcelSub, btnEkstreKaydetMenu, btnEkstreResetMenu, btnBackwardMenu 
            });
        }

        /// <summary>
        /// Reloads all stock cards and keeps the user's place. hedefStokId picks the row to focus
        /// by StokID, and eskiRowHandle overrides the handle to fall back to when that stock is not
        /// found.
        /// </summary>
        public void Listele(int? hedefStokId = null, int? eskiRowHandle = null)
        {
            try
            {
                // The scroll position and focus are read before the DataSource is replaced, so
                // they can be applied to the new rows.
                int eskiTopIndex = gvStoklar != null ? gvStoklar.TopRowIndex : 0;
                int oncekiOdak = eskiRowHandle ?? (gvStoklar != null ? gvStoklar.FocusedRowHandle : 0);
                // With no explicit target, the current selection _seciliStokID is refocused.
                int hedefStok = hedefStokId ?? _seciliStokID;

                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    // Current stock is the sum of GİRİŞ quantities minus ÇIKIŞ quantities, and any
                    // other direction counts as zero. For example, entries of 10 and 5 with an
                    // exit of 3 give 12, and a stock with no movements gets 0 through the outer
                    // ISNULL. Rows with VaryantAnaKartiMi = 1 are left out, while NULL counts as 0
                    // and those rows stay in.
                    string query = @"
                    SELECT 
                        s.StokID,
                        s.StokKodu,
                        s.Barkod,
                        s.StokAdi,
                        s.Kategori,
                        s.Birim,
                        s.AlisFiyati,
                        s.SatisFiyati,
                        s.KdvOrani,
                        s.KritikStok,
                        ISNULL(s.KirmiziListe, 0) AS KirmiziListe,
                        ISNULL((SELECT SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN sh.Miktar WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -sh.Miktar ELSE 0 END) 
                                FROM dbo.StokHareketleri sh WHERE sh.StokID = s.StokID), 0) AS [Mevcut Stok],
                        CASE WHEN s.AktifMi = 1 THEN 'Aktif' ELSE 'Pasif' END AS [Durum]
                    FROM dbo.Stoklar s
                    WHERE ISNULL(s.VaryantAnaKartiMi, 0) = 0
                    ORDER BY s.StokAdi ASC";

                    using (SqlDataAdapter da = new SqlDataAdapter(query, conn))
                    {
                        DataTable dt = new DataTable();
                        da.Fill(dt);
                        gcStoklar.DataSource = dt;
                        // FiltreyiUygula runs after binding and before focus is restored, so
                        // RowCount and the lookup below work on the view as it stands after that
                        // call.
                        FiltreyiUygula();

                        if (gvStoklar.RowCount > 0)
                        {
                            // int.MinValue is the not-found value. When hedefStok is 0 or less, no
                            // lookup happens and the range check below fails.
                            int bulunanIndex = int.MinValue;
                            if (hedefStok > 0)
                            {
                                bulunanIndex = gvStoklar.LocateByValue("StokID", hedefStok);
                            }

                            // If the stock is not in the visible rows, focus falls back to the
                            // earlier row handle.
                            if (bulunanIndex >= 0 && bulunanIndex < gvStoklar.RowCount)
                            {
                                gvStoklar.FocusedRowHandle = bulunanIndex;
                            }
                            else if (oncekiOdak >= 0)
                            {
                                // The old handle is clamped to the new row count. Focus at 12 with
                                // only 8 rows left lands on 7.
                                int safeIndex = Math.Min(oncekiOdak, gvStoklar.RowCount - 1);
                                gvStoklar.FocusedRowHandle = safeIndex;
                            }

                            // The old top row is only put back if it still exists.
                            if (eskiTopIndex >= 0 && eskiTopIndex < gvStoklar.RowCount)
                            {
                                gvStoklar.TopRowIndex = eskiTopIndex;
                            }
                            // The restored top row may have scrolled the focused row out of view,
                            // so it is brought back into sight.
                            gvStoklar.MakeRowVisible(gvStoklar.FocusedRowHandle);
                        }
                        // The info panel is refreshed even when the list comes back empty.
                        BilgiPaneliniGuncelle();
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure in the connection, the query or the rebinding is shown to the user and
                // not rethrown.
                XtraMessageBox.Show("Stok listesi yüklenemedi: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
