/*
 * Lists goods waiting at the loading point, merged from three database sources: YOL1 loading
 * orders with their line items, legacy receipts whose description marks them as sent to loading,
 * and customer movements flagged the same way. VerileriGetir reads all three into HamYuklemeKaydi
 * rows on one connection, groups them into one row per order or per customer per day, applies the
 * text and date filters in memory, and binds a freshly built DataTable to the grid. The focused
 * grid row then feeds delivery through frmKismiTeslimat, cancellation through TeslimatYonetimi,
 * and a read-only receipt view; delivery and cancellation reload the list when they succeed, and
 * the receipt view reloads it after it closes. The list also reloads on every activation of the
 * form, except the single activation that follows a failed load, which the _hataSonrasiAktiflesme
 * flag skips.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;

namespace LORBETOR._4
{
    public partial class frmYuklemeNoktasi : XtraForm
    {
        /// <summary>
        /// Wires events, icons, grid options and both context menus; no data is read here, because
        /// the first fetch happens in the Load handler once the form is being shown.
        /// </summary>
        public frmYuklemeNoktasi()
        {
            // Must run first, because every line below uses designer controls such as gvYukleme,
            // gcYukleme, pnlTop and the filter editors.
            InitializeComponent();

            // Form kapanırken bu ekrana özel farklı bir isimle hafızaya kaydet
            this.FormClosing += (s, e) => { GridLayoutHelper.SaveLayout(gvYukleme, this.Name, kapanis: true); };

            // The window title is set in code, so it replaces whatever the designer set.
            this.Text = "Yükleme Noktası Listesi";
            
            // When the form first opens, both Load and Activated run, and each calls
            // VerileriGetir, so the data can be read twice in a row on first show.
            this.Load += FrmYuklemeNoktasi_Load;
            // Activated reloads the list each time the user comes back to this form from another
            // window or dialog.
            this.Activated += FrmYuklemeNoktasi_Activated;
            
            // Refresh and Filter do the same work: the filter values are read from the text boxes
            // and date editors inside VerileriGetir, so a full reload is how a filter gets
            // applied.
            btnYenile.Click += (s, e) => VerileriGetir();
            btnFiltrele.Click += (s, e) => VerileriGetir();
            // Clear resets all four filter inputs and the grid's own auto-filter row, then
            // reloads.
            btnTemizle.Click += BtnTemizle_Click;
            // The button, the grid double-click and the context-menu item all route through
            // SeciliKaydiTeslimEt, so the permission check and the focused-row check apply to
            // every path.
            btnTeslimEt.Click += (s, e) => SeciliKaydiTeslimEt();
            
            // GridView DoubleClick (Çift Tıklama) Teslimat Ekranını açar
            gvYukleme.DoubleClick += GvYukleme_DoubleClick;

            // The cancel button is created only inside this check, so without the image cache it
            // is missing and cancellation is reachable only from the context menu.
            if (DevExpress.Images.ImageResourceCache.Default != null)
            {
                // Icons are looked up by path through MenuIconHelper and drawn at 16×16 pixels.
                btnFiltrele.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/filter");
                btnFiltrele.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
                
                btnTemizle.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/clear");
                btnTemizle.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
                
                btnYenile.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/refresh");
                btnYenile.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
                
                btnTeslimEt.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/apply");
                btnTeslimEt.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
                
                // The cancel button sits 10 pixels right of btnTeslimEt, using that button's
                // position at construction time, and is added to pnlTop at runtime rather than by
                // the designer.
                SimpleButton btnYuklemeIptal = new SimpleButton()
                {
                    Text = "Yüklemeyi İptal Et",
                    Size = new System.Drawing.Size(165, 29),
                    Location = new System.Drawing.Point(btnTeslimEt.Right + 10, btnTeslimEt.Top),
                    Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular)
                };
                btnYuklemeIptal.Appearance.ForeColor = System.Drawing.Color.FromArgb(220, 38, 38); // Danger Red
                // DevExpress applies an appearance colour only when its matching Use flag is set,
                // so without this line the red text would not show.
                btnYuklemeIptal.Appearance.Options.UseForeColor = true;
                
                btnYuklemeIptal.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/cancel");
                btnYuklemeIptal.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
                // Runs the same handler as the "Yükleme Emrini İptal Et" context-menu item.
                btnYuklemeIptal.Click += (s, e) => SeciliYuklemeyiIptalEt();
                pnlTop.Controls.Add(btnYuklemeIptal);
            }
            
            // Enter ile filtreleme destekle
            txtCariFiltre.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) VerileriGetir(); };
            // Only the two text boxes react to Enter; a changed date takes effect at the next
            // Filtrele, Yenile, activation or other reload.
            txtFisNoFiltre.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) VerileriGetir(); };

            // GridView Gelişmiş Ayarları
            gvYukleme.OptionsBehavior.Editable = false;
            // Single selection fits the actions below, which each read only the focused row
            // through GetFocusedDataRow.
            gvYukleme.OptionsSelection.MultiSelect = false;
            gvYukleme.OptionsSelection.EnableAppearanceFocusedRow = true;
            // The auto-filter row filters the rows already loaded into the grid, on the client. It
            // is separate from the text-box filters applied in VerileriGetir, and both Temizle and
            // Load clear it.
            gvYukleme.OptionsView.ShowAutoFilterRow = true;
            gvYukleme.OptionsView.ShowGroupPanel = true;
            // With the group panel shown, users can group by a column, which puts group rows into
            // the grid between data rows.
            gvYukleme.GroupPanelText = "Gruplamak istediğiniz sütun başlığını buraya sürükleyin (Örn: Müşteri / Cari Adı)";
            // The footer is needed for the Count and Sum summaries that VerileriGetir adds to the
            // columns after each reload.
            gvYukleme.OptionsView.ShowFooter = true;

            gvYukleme.Appearance.Row.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            // As with ForeColor, the font applies only with UseFont set.
            gvYukleme.Appearance.Row.Options.UseFont = true;


            // Sağ Tık Menüsü (Profesyonel)
            DXPopupMenu rightClickMenu = new DXPopupMenu();
            
            // The menu and its items are built once here and reused on every right-click in the
            // data area.
            DevExpress.Utils.Menu.DXMenuItem itemYenile = new DevExpress.Utils.Menu.DXMenuItem("Yenile (F5)", (s, e) => { VerileriGetir(); });
            MenuIconHelper.SetIcon(itemYenile, "refresh");
            
            // Passes the menu's sender and arguments to the double-click handler, which ignores
            // them and opens delivery for the focused row.
            DevExpress.Utils.Menu.DXMenuItem itemDetay = new DevExpress.Utils.Menu.DXMenuItem("Detayları Gör / Teslimat Ekranı", (s, e) => { GvYukleme_DoubleClick(s, e); });
            MenuIconHelper.SetIcon(itemDetay, "search");
            
            // Opens only the first receipt listed for the focused group, in read-only mode.
            DevExpress.Utils.Menu.DXMenuItem itemGecmis = new DevExpress.Utils.Menu.DXMenuItem("Fişi Aç (Görüntüle)", (s, e) => { IlkFisiAc(); });
            MenuIconHelper.SetIcon(itemGecmis, "open");
            
            // BeginGroup draws a separator above the item.
            DevExpress.Utils.Menu.DXMenuItem itemTeslimEt = new DevExpress.Utils.Menu.DXMenuItem("Teslim Edildi Olarak İşaretle", (s, e) => { SeciliKaydiTeslimEt(); }) { BeginGroup = true };
            MenuIconHelper.SetIcon(itemTeslimEt, "apply");

            // The print title ends with the current date formatted as dd.MM.yyyy.
            DevExpress.Utils.Menu.DXMenuItem itemYazdir = new DevExpress.Utils.Menu.DXMenuItem("Listeyi Yazdır", (s, e) => { 
                GridExportYardimcisi.Yazdir(gcYukleme, gvYukleme, "Yükleme Noktası Listesi - " + DateTime.Now.ToString("dd.MM.yyyy"));
            }) { BeginGroup = true };
            MenuIconHelper.SetIcon(itemYazdir, "print");
            
            // The export file name is "YuklemeNoktasi_" followed by the current date as yyyyMMdd.
            DevExpress.Utils.Menu.DXMenuItem itemExport = new DevExpress.Utils.Menu.DXMenuItem("Dışa Aktar", (s, e) => { GridExportYardimcisi.ExportGrid(gcYukleme, $"YuklemeNoktasi_{DateTime.Now:yyyyMMdd}"); });
            MenuIconHelper.SetIcon(itemExport, "export");
            
            // Saves under this form's Name without the kapanis flag, unlike the save that runs
            // when the form closes.
            DevExpress.Utils.Menu.DXMenuItem itemSaveLayout = new DevExpress.Utils.Menu.DXMenuItem("Görünümü Kaydet", (s, e) => { GridLayoutHelper.SaveLayout(gvYukleme, this.Name); XtraMessageBox.Show("Görünüm kaydedildi.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information); }) { BeginGroup = true };
            MenuIconHelper.SetIcon(itemSaveLayout, "save");
            
            // The grid is not reloaded here; the message tells the user to close and reopen the
            // screen.
            DevExpress.Utils.Menu.DXMenuItem itemResetLayout = new DevExpress.Utils.Menu.DXMenuItem("Görünümü Sıfırla", (s, e) => { GridLayoutHelper.ResetLayout(gvYukleme, this.Name); XtraMessageBox.Show("Görünüm varsayılana sıfırlandı. Lütfen ekranı kapatıp açın.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information); });
            MenuIconHelper.SetIcon(itemResetLayout, "reset");

            // Menu order: refresh, details, open receipt, then after a separator deliver and
            // cancel, then print and export, then the two layout items.
            rightClickMenu.Items.Add(itemYenile);
            rightClickMenu.Items.Add(itemDetay);
            rightClickMenu.Items.Add(itemGecmis);
            rightClickMenu.Items.Add(itemTeslimEt);
            
            // Added straight after the deliver item with no BeginGroup, so it sits in the same
            // separated block as delivery.
            DevExpress.Utils.Menu.DXMenuItem itemIptal = new DevExpress.Utils.Menu.DXMenuItem("Yükleme Emrini İptal Et", (s, e) => { SeciliYuklemeyiIptalEt(); });
            MenuIconHelper.SetIcon(itemIptal, "cancel");
            rightClickMenu.Items.Add(itemIptal);
        
            rightClickMenu.Items.Add(itemYazdir);
            rightClickMenu.Items.Add(itemExport);
            rightClickMenu.Items.Add(itemSaveLayout);
            rightClickMenu.Items.Add(itemResetLayout);
            // A column-header right-click keeps the grid's own menu and appends two layout items
            // to it. A click in a row or cell, or anywhere not on a column header, shows
            // rightClickMenu instead.
            gvYukleme.PopupMenuShowing += (s, e) =>
            {
                // These items are created anew each time a column menu opens and are appended to
                // the menu the grid supplies.
                if (e.MenuType == GridMenuType.Column && e.Menu is DevExpress.Utils.Menu.DXPopupMenu columnMenu)
                {
                    DevExpress.Utils.Menu.DXMenuItem itemSaveLayoutCol = new DevExpress.Utils.Menu.DXMenuItem("Görünümü Kaydet", (s1, e1) => { GridLayoutHelper.SaveLayout(gvYukleme, this.Name); XtraMessageBox.Show("Görünüm kaydedildi.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information); }) { BeginGroup = true };
                    MenuIconHelper.SetIcon(itemSaveLayoutCol, "save");
                    
                    DevExpress.Utils.Menu.DXMenuItem itemResetLayoutCol = new DevExpress.Utils.Menu.DXMenuItem("Görünümü Sıfırla", (s1, e1) => { GridLayoutHelper.ResetLayout(gvYukleme, this.Name); XtraMessageBox.Show("Görünüm sıfırlandı.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information); });
                    MenuIconHelper.SetIcon(itemResetLayoutCol, "reset");
                    
                    columnMenu.Items.Add(itemSaveLayoutCol);
                    columnMenu.Items.Add(itemResetLayoutCol);
                }
                else if (e.HitInfo.InRow || e.HitInfo.InRowCell || !e.HitInfo.InColumn)
                {
                    // Setting Allow to false stops the grid's own menu, so only the custom menu
                    // appears.
                    e.Allow = false;
                    // The menu opens at the clicked point, relative to gcYukleme.
                    MenuIconHelper.ShowMenu(rightClickMenu, DevExpress.LookAndFeel.UserLookAndFeel.Default, null, gcYukleme, e.Point);
                }
            };
        }

        /// <summary>
        /// Order matters: data first, then the saved layout, then caption and visibility overrides,
        /// so the overrides win over anything the saved layout holds.
        /// </summary>
        private void FrmYuklemeNoktasi_Load(object? sender, EventArgs e)
        {
            // This first fetch binds the DataTable, which gives the grid the columns that the
            // layout restore and the caption lines below act on.
            VerileriGetir();
            // The layout is restored only after the first load has created the columns. Saved
            // filters are then cleared so old criteria cannot hide waiting goods.
            GridLayoutHelper.RestoreLayout(gvYukleme, this.Name);
            
            // Clear any saved filters that might hide records
            gvYukleme.ActiveFilter.Clear();
            
            // Captions are set again after the restore so that a saved layout cannot bring back
            // other captions; VerileriGetir sets the same captions on each later reload.
            if (gvYukleme.Columns["Miktar"] != null) gvYukleme.Columns["Miktar"].Caption = "Sipariş";
            
            if (gvYukleme.Columns["TeslimMiktar"] != null)
            {
                gvYukleme.Columns["TeslimMiktar"].Caption = "Teslim Edilen";
                // The delivered column is forced visible even if the saved layout had hidden it.
                gvYukleme.Columns["TeslimMiktar"].Visible = true;
            }
            
            if (gvYukleme.Columns["KalanMiktar"] != null) gvYukleme.Columns["KalanMiktar"].Caption = "Bekleyen";
            
            // Admin/Yönetici toplam tutarı görür, diğerleri görmez
            bool adminMi = KullaniciSession.YetkiVarMi("Admin") || KullaniciSession.YetkiVarMi("Yönetici") || KullaniciSession.YetkiVarMi("Yonetici");
            
            // Column visibility is set here and again after every reload, because the restored
            // layout or a rebind could show the amount column again.
            if (!adminMi && gvYukleme.Columns["GenelToplam"] != null)
            {
                // This line only hides the column; showing it for managers is done in
                // VerileriGetir, which sets Visible to the result of the same role check.
                gvYukleme.Columns["GenelToplam"].Visible = false;
            }
        }
        
        // Formu her aktif ettiğimizde (başka ekrandan yeni geri dönüldüğünde) veritabanından aktifleri tazele
        private void FrmYuklemeNoktasi_Activated(object? sender, EventArgs e)
        {
            // The flag is true only after a failed load. Closing the modal error box activates the
            // form again; skipping that one activation keeps a failing load from reopening its
            // error box at once.
            if (_hataSonrasiAktiflesme)
            {
                // Cleared so that the next activation reloads normally.
                _hataSonrasiAktiflesme = false;
                return;
            }
            // After a dialog that already reloaded the list, such as a successful delivery, this
            // runs another reload when focus returns to the form.
            VerileriGetir();
        }

        /// <summary>
        /// Set only in VerileriGetir's catch block and cleared at the start of each load or by the
        /// next activation.
        /// </summary>
        private bool _hataSonrasiAktiflesme;

        private void BtnTemizle_Click(object? sender, EventArgs e)
        {
            txtCariFiltre.Text = "";
            txtFisNoFiltre.Text = "";
            // A null EditValue makes the start and end bounds in VerileriGetir null, so the date
            // range is dropped.
            deBaslangic.EditValue = null;
            deBitis.EditValue = null;
            // Also clears the grid's auto-filter row, which the reload itself does not touch.
            gvYukleme.ActiveFilter.Clear();
            VerileriGetir();
        }


        /// <summary>
        /// Rebuilds the grid source from the database on every call: three queries on one
        /// connection, an in-memory merge, the filters, a new DataTable, then column setup. An
        /// exception before the table is bound leaves the grid showing the previous data and shows
        /// an error box instead.
        /// </summary>
        private void VerileriGetir()
        {
            try
            {
                // Cleared at the start so that only a failure in this run can leave the flag set.
                _hataSonrasiAktiflesme = false;
                // Both calls run before every load. The form reloads on each activation, so this
                // happens often.
                SahaSiparisYonetimi.Yol1SemasiniGarantile();
                TeslimatYonetimi.TemizleYetimTeslimatLoglari();
                // Gathers raw rows from all three sources before any merging, with Kaynak
                // recording where each row came from.
                List<HamYuklemeKaydi> hamListe = new List<HamYuklemeKaydi>();

                // One connection serves all three queries; each reader is closed by its using
                // block before the next ExecuteReader, so the connection never has two readers
                // open at once.
                using (SqlConnection baglanti = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    baglanti.Open();

                    // YOL 1: Yeni pivot tabanli yukleme emirlerini oncelikli kaynak olarak al.
                    string sqlYeniYukleme = @"
                        SELECT
                            ye.EmirID,
                            ye.EmirNo,
                            ISNULL(ye.KaynakFisID, 0) AS KaynakFisID,
                            ISNULL(yek.FisID, 0) AS KalemFisID,
                            ISNULL(yek.CariHareketID, 0) AS CariHareketID,
                            ISNULL(ye.CariID, 0) AS CariID,
                            ISNULL(c.AdSoyad, N'Bilinmeyen Cari') AS CariAdi,
                            ye.Tarih,
                            ISNULL(yek.PlanlananMiktar, 0) AS PlanlananMiktar,
                            ISNULL(yek.TeslimEdilenMiktar, 0) AS TeslimEdilenMiktar,
                            ISNULL(yek.KalanMiktar, 0) AS KalanMiktar,
                            ISNULL(yek.BirimFiyat, 0) AS BirimFiyat,
                            ISNULL(yek.UrunAdi, '') AS UrunAdi,
                            ye.Durum
                        FROM dbo.YuklemeEmirleri ye
                        INNER JOIN dbo.YuklemeEmriKalemleri yek ON ye.EmirID = yek.EmirID
                        LEFT JOIN Cariler c ON ye.CariID = c.CariID
                        WHERE ye.Durum IN (N'Bekliyor', N'KismiTeslim')
                          AND yek.Durum <> N'Iptal'
                          AND yek.KalanMiktar > 0
                        ORDER BY ye.Tarih DESC, ye.EmirID DESC, yek.EmirKalemID ASC";

                    // Reads only orders in Bekliyor or KismiTeslim status, and only items that are
                    // not cancelled and still have KalanMiktar above zero, so a fully delivered
                    // item drops out of the list. Rows come newest order first, with items in
                    // item-id order.
                    using (SqlCommand cmdYeniYukleme = new SqlCommand(sqlYeniYukleme, baglanti))
                    using (SqlDataReader okuyucuYeniYukleme = cmdYeniYukleme.ExecuteReader())
                    {
                        while (okuyucuYeniYukleme.Read())
                        {
                            // EmirID is the inner-join key, so it is read without a null check;
                            // the other ids are mapped to 0 by ISNULL in the SQL.
                            int emirId = Convert.ToInt32(okuyucuYeniYukleme["EmirID"]);
                            int kalemFisId = Convert.ToInt32(okuyucuYeniYukleme["KalemFisID"]);
                            int kaynakFisId = Convert.ToInt32(okuyucuYeniYukleme["KaynakFisID"]);
                            int hareketId = Convert.ToInt32(okuyucuYeniYukleme["CariHareketID"]);

                            // The SQL already maps these nulls to 0; the checks keep the same 0 on
                            // the C# side.
                            decimal planlananMiktar = okuyucuYeniYukleme["PlanlananMiktar"] != DBNull.Value ? Convert.ToDecimal(okuyucuYeniYukleme["PlanlananMiktar"]) : 0m;
                            decimal teslimEdilenMiktar = okuyucuYeniYukleme["TeslimEdilenMiktar"] != DBNull.Value ? Convert.ToDecimal(okuyucuYeniYukleme["TeslimEdilenMiktar"]) : 0m;
                            decimal kalanMiktar = okuyucuYeniYukleme["KalanMiktar"] != DBNull.Value ? Convert.ToDecimal(okuyucuYeniYukleme["KalanMiktar"]) : 0m;
                            decimal birimFiyat = okuyucuYeniYukleme["BirimFiyat"] != DBNull.Value ? Convert.ToDecimal(okuyucuYeniYukleme["BirimFiyat"]) : 0m;
                            // The product name is passed through
                            // SahaSiparisYonetimi.TemizleHareketAciklamasi before it is shown as
                            // the description.
                            string urunAdi = SahaSiparisYonetimi.TemizleHareketAciklamasi(okuyucuYeniYukleme["UrunAdi"]?.ToString() ?? "");
                            // Example: 3 delivered and 7 remaining gives "3 Adet Teslim Edildi -
                            // Kalan 7 Adet"; the 0.## format prints at most two decimals and drops
                            // trailing zeros, so 2.50 prints as 2.5 in the current culture.
                            string teslimAciklama = teslimEdilenMiktar > 0
                                ? $"{teslimEdilenMiktar:0.##} Adet Teslim Edildi - Kalan {kalanMiktar:0.##} Adet"
                                : "Yükleme Noktasına Gönderildi";

                            // FisID prefers the item's own receipt and falls back to the order's
                            // source receipt; FisNo falls back to "EMR-" plus the id. GenelToplam
                            // prices only what is still waiting: 7 remaining at a unit price of
                            // 12.50 gives 87.50.
                            hamListe.Add(new HamYuklemeKaydi
                            {
                                EmirID = emirId,
                                FisID = kalemFisId > 0 ? kalemFisId : kaynakFisId,
                                HareketID = hareketId,
                                FisNo = !string.IsNullOrWhiteSpace(okuyucuYeniYukleme["EmirNo"]?.ToString()) ? okuyucuYeniYukleme["EmirNo"].ToString()! : $"EMR-{emirId}",
                                CariID = okuyucuYeniYukleme["CariID"] != DBNull.Value ? Convert.ToInt32(okuyucuYeniYukleme["CariID"]) : 0,
                                CariAdi = okuyucuYeniYukleme["CariAdi"]?.ToString() ?? "",
                                Tarih = Convert.ToDateTime(okuyucuYeniYukleme["Tarih"]),
                                Miktar = planlananMiktar,
                                TeslimMiktar = teslimEdilenMiktar,
                                KalanMiktar = kalanMiktar,
                                GenelToplam = kalanMiktar * birimFiyat,
                                Aciklama = urunAdi,
                                TeslimAciklama = teslimAciklama,
                                Kaynak = "YOL1",
                                DurumKod = okuyucuYeniYukleme["Durum"]?.ToString() ?? "Bekliyor"
                            });
                        }
                    }

                    // 1A. ESKİ SİSTEM: UI üzerinden oluşturulan ve Yükleme Noktasına pas atılan Fatura Fişleri
                    // YOL 1 emirine baglanmis gecmis kayitlari tekrar gostermemek icin filtrelenir.
                    string sqlFisler = @"
                        SELECT 
                            f.FisID,
                            f.FisNo,
                            f.CariID,
                            ISNULL(c.AdSoyad, N'Bilinmeyen Cari') AS CariAdi,
                            f.Tarih,
                            ISNULL((SELECT SUM(ISNULL(Miktar, 0)) FROM FisKalemleri WHERE FisID = f.FisID), 0) AS KalanMiktar,
                            ISNULL((SELECT SUM(fkT.Miktar) FROM FisKalemleri fkT INNER JOIN Fisler fT ON fkT.FisID = fT.FisID WHERE fT.FisNo LIKE f.FisNo + '-T%' AND fT.FisTuru = 'Teslim Edilen'), 0) AS TeslimMiktar,
                            f.GenelToplam,
                            ISNULL(f.Aciklama, '') AS Aciklama,
                            N'Yükleme Noktasına Gönderildi' AS TeslimAciklama
                        FROM Fisler f
                        LEFT JOIN Cariler c ON f.CariID = c.CariID
                        WHERE (f.Aciklama LIKE '%Y%kleme Noktas%na G%nderildi%' OR f.Aciklama LIKE '%Yükleme Noktası%' OR f.Aciklama LIKE '%Yukleme Noktasi%')
                          AND f.FisTuru NOT IN ('Bekleyen Teklif', 'Harici Teklif')
                          AND f.FisTuru NOT LIKE '%Teklif%'
                          AND f.FisTuru NOT LIKE '%Transfer%'
                          AND f.FisTuru NOT LIKE '%Sayım%'
                          AND f.FisTuru NOT LIKE '%Sayim%'
                          AND f.FisTuru NOT LIKE '%Fire%'
                          AND f.FisTuru NOT LIKE '%Zayi%'
                          AND f.FisTuru NOT LIKE '%Devir%'
                          AND f.CariID IS NOT NULL AND f.CariID > 0
                          AND ISNULL(c.AdSoyad, '') NOT IN (N'.NAKİT SATIŞLAR', N'PERAKENDE SATIŞ')
                          AND f.FisTuru NOT LIKE '%Iptal%'
                          AND f.FisTuru NOT LIKE '%İptal%'
                          AND f.FisTuru NOT LIKE '%Teslim%'
                          AND (f.Aciklama NOT LIKE '%Teslim Edildi%' OR f.Aciklama LIKE '%Kalanlar Y%klemede%' OR f.Aciklama LIKE '%Kalanlar Yuklemede%')
                          AND NOT EXISTS (SELECT 1 FROM dbo.YuklemeEmirleri yEx WHERE yEx.KaynakFisID = f.FisID AND yEx.Durum <> N'Iptal')
                          AND NOT EXISTS (SELECT 1 FROM dbo.YuklemeEmriKalemleri kEx WHERE kEx.FisID = f.FisID AND kEx.Durum <> N'Iptal')";

                    // Picks receipts by description text; the % wildcards stand in for Turkish
                    // letters so both spellings match. Quotes, transfers, counts, waste,
                    // carry-overs, cancellations and delivery receipts are excluded, as are the
                    // two cash-sale customers and receipts marked delivered unless their remainder
                    // was sent back to loading. TeslimMiktar sums items of "Teslim Edilen"
                    // receipts whose number starts with this FisNo plus "-T", so receipt A100
                    // counts A100-T1 and A100-T2.
                    using (SqlCommand cmdFisler = new SqlCommand(sqlFisler, baglanti))
                    using (SqlDataReader okuyucuFisler = cmdFisler.ExecuteReader())
                    {
                        while (okuyucuFisler.Read())
                        {
                            // KalanMiktar here is the sum of this receipt's own item quantities.
                            decimal kalanMiktar = okuyucuFisler["KalanMiktar"] != DBNull.Value ? Convert.ToDecimal(okuyucuFisler["KalanMiktar"]) : 0;
                            decimal teslimMiktar = okuyucuFisler["TeslimMiktar"] != DBNull.Value ? Convert.ToDecimal(okuyucuFisler["TeslimMiktar"]) : 0;
                            // The receipt's item total is treated as what is still waiting. The
                            // ordered quantity is rebuilt by adding deliveries found on "-T"
                            // receipts. Example: 10 waiting plus 3 delivered → 13.
                            decimal miktar = kalanMiktar + teslimMiktar;

                            // HareketID and EmirID stay 0, so a receipt row adds only to
                            // FisIDList. GenelToplam is the receipt's full total and is not
                            // reduced by deliveries, unlike the YOL1 amount.
                            hamListe.Add(new HamYuklemeKaydi
                            {
                                FisID = Convert.ToInt32(okuyucuFisler["FisID"]),
                                HareketID = 0,
                                FisNo = okuyucuFisler["FisNo"]?.ToString() ?? "",
                                CariID = okuyucuFisler["CariID"] != DBNull.Value ? Convert.ToInt32(okuyucuFisler["CariID"]) : 0,
                                CariAdi = okuyucuFisler["CariAdi"]?.ToString() ?? "",
                                Tarih = Convert.ToDateTime(okuyucuFisler["Tarih"]),
                                Miktar = miktar,
                                TeslimMiktar = teslimMiktar,
                                KalanMiktar = kalanMiktar,
                                GenelToplam = okuyucuFisler["GenelToplam"] != DBNull.Value ? Convert.ToDecimal(okuyucuFisler["GenelToplam"]) : 0,
                                Aciklama = okuyucuFisler["Aciklama"]?.ToString() ?? "",
                                TeslimAciklama = okuyucuFisler["TeslimAciklama"]?.ToString() ?? "",
                                Kaynak = "FIS"
                            });
                        }
                    }

                    // 1B. YENİ MOBİL SİSTEM: Mobilden gelen ve Fiş olarak oluşturulmayan Peşin/Perakende Hareketler
                    // YOL 1 emirine baglanmis gecmis kayitlari tekrar gostermemek icin filtrelenir.
                    string sqlHareketler = @"
                        SELECT 
                            h.HareketID,
                            'HRK-' + CAST(h.HareketID AS VARCHAR(20)) AS FisNo,
                            h.CariID,
                            ISNULL(c.AdSoyad, N'Bilinmeyen Cari') AS CariAdi,
                            h.Tarih,
                            ISNULL(h.Miktar, 1) AS Miktar,
                            ISNULL(h.KalanTeslimMiktar, ISNULL(h.Miktar, 1)) AS KalanMiktar,
                            CASE 
                                WHEN h.KalanTeslimMiktar IS NOT NULL AND h.Miktar > h.KalanTeslimMiktar 
                                THEN (h.Miktar - h.KalanTeslimMiktar) 
                                ELSE 0 
                            END AS TeslimMiktar,
                            CASE 
                                WHEN ISNULL(h.Miktar, 0) > 0 THEN ISNULL(h.KalanTeslimMiktar, h.Miktar) * (ISNULL(h.Tutar, 0) / h.Miktar) 
                                ELSE ISNULL(h.Tutar, 0) 
                            END AS GenelToplam,
                            ISNULL(h.Aciklama, '') AS Aciklama,
                            ISNULL(h.TeslimAciklama, '') AS TeslimAciklama
                        FROM CariHareketler h
                        LEFT JOIN Cariler c ON h.CariID = c.CariID
                        WHERE (
                               (h.Aciklama LIKE '%Y%kleme Noktas%na G%nderildi%' OR h.Aciklama LIKE '%Yükleme Noktası%' OR h.Aciklama LIKE '%Yukleme Noktasi%')
                               OR (ISNULL(h.TeslimAciklama, '') LIKE '%Y%kleme Noktas%na G%nderildi%' OR ISNULL(h.TeslimAciklama, '') LIKE '%Yükleme Noktası%' OR ISNULL(h.TeslimAciklama, '') LIKE '%Yukleme Noktasi%' OR (h.KalanTeslimMiktar IS NOT NULL AND h.KalanTeslimMiktar > 0 AND (ISNULL(h.TeslimAciklama, '') LIKE '%Kalan%' OR ISNULL(h.TeslimAciklama, '') LIKE '%Teslim%')))
                              )
                          AND (h.FisKalemID IS NULL OR h.FisKalemID = 0)
                          AND h.CariID IS NOT NULL AND h.CariID > 0
                          AND ISNULL(c.AdSoyad, '') NOT IN (N'.NAKİT SATIŞLAR', N'PERAKENDE SATIŞ')
                          AND h.Aciklama NOT LIKE '%MOBIL-%'
                          AND h.Aciklama NOT LIKE '%(Saha)%'
                          AND h.Aciklama NOT LIKE '%Fi% No:%'
                          AND h.Aciklama NOT LIKE '%Fis No:%'
                          AND ISNULL(h.KalanTeslimMiktar, ISNULL(h.Miktar, 1)) > 0
                          AND ISNULL(h.TeslimAciklama, '') NOT LIKE '%Iptal%'
                          AND ISNULL(h.TeslimAciklama, '') NOT LIKE '%İptal%'
                          AND h.Aciklama NOT LIKE '%Iptal%'
                          AND h.Aciklama NOT LIKE '%İptal%'
                          AND h.Aciklama NOT LIKE '%Tahsil%'
                          AND h.Aciklama NOT LIKE '%Ödeme%'
                          AND h.Aciklama NOT LIKE '%Transfer%'
                          AND h.Aciklama NOT LIKE '%Sayım%'
                          AND h.Aciklama NOT LIKE '%Sayim%'
                          AND NOT EXISTS (SELECT 1 FROM dbo.YuklemeEmriKalemleri kEx WHERE kEx.CariHareketID = h.HareketID AND kEx.Durum <> N'Iptal');";

                    // Reads customer movements that have no receipt item (FisKalemID null or 0),
                    // that are flagged by description or delivery text, or that still have a
                    // remaining quantity with "Kalan" or "Teslim" in their delivery text. Field,
                    // mobile, receipt-numbered, cancelled, collection, payment, transfer and count
                    // movements are excluded. In the SQL, with Miktar 10, remaining 4 and Tutar
                    // 500, TeslimMiktar is 10 − 4 = 6 and GenelToplam is 4 × (500 / 10) = 200.
                    using (SqlCommand cmdHareketler = new SqlCommand(sqlHareketler, baglanti))
                    using (SqlDataReader okuyucuHareketler = cmdHareketler.ExecuteReader())
                    {
                        while (okuyucuHareketler.Read())
                        {
                            // Raw description; the regex below trims it before display.
                            string ham = okuyucuHareketler["Aciklama"]?.ToString() ?? "";
                            // Removes the " - Yükleme Noktasına Gönderildi..." tail, and
                            // everything after it, from the description. Both dotted and undotted
                            // spellings match.
                            string tmpAciklama = System.Text.RegularExpressions.Regex.Replace(ham, @"\s*-\s*Y[üu]kleme\s*Noktas[ıi]na\s*G[öo]nderildi.*", "", System.Text.RegularExpressions.RegexOptions.IgnoreCase).Trim();
                            
                            // These fallbacks mirror the SQL defaults, so a null quantity still
                            // gives 1 ordered and 1 waiting.
                            decimal miktar = okuyucuHareketler["Miktar"] != DBNull.Value ? Convert.ToDecimal(okuyucuHareketler["Miktar"]) : 1;
                            decimal kalanMiktar = okuyucuHareketler["KalanMiktar"] != DBNull.Value ? Convert.ToDecimal(okuyucuHareketler["KalanMiktar"]) : miktar;
                            // The fallback is clamped at zero, so a remaining quantity above the
                            // ordered one never gives a negative delivered amount.
                            decimal teslimMiktar = okuyucuHareketler["TeslimMiktar"] != DBNull.Value ? Convert.ToDecimal(okuyucuHareketler["TeslimMiktar"]) : Math.Max(0, miktar - kalanMiktar);
                            
                            // FisID stays 0 and FisNo is the "HRK-" plus id text built in SQL, so
                            // a movement row adds only to HareketIDList.
                            hamListe.Add(new HamYuklemeKaydi
                            {
                                FisID = 0,
                                HareketID = Convert.ToInt32(okuyucuHareketler["HareketID"]),
                                FisNo = okuyucuHareketler["FisNo"]?.ToString() ?? "",
                                CariID = okuyucuHareketler["CariID"] != DBNull.Value ? Convert.ToInt32(okuyucuHareketler["CariID"]) : 0,
                                CariAdi = okuyucuHareketler["CariAdi"]?.ToString() ?? "",
                                Tarih = Convert.ToDateTime(okuyucuHareketler["Tarih"]),
                                Miktar = miktar,
                                TeslimMiktar = teslimMiktar,
                                KalanMiktar = kalanMiktar,
                                GenelToplam = okuyucuHareketler["GenelToplam"] != DBNull.Value ? Convert.ToDecimal(okuyucuHareketler["GenelToplam"]) : 0,
                                Aciklama = tmpAciklama,
                                TeslimAciklama = okuyucuHareketler["TeslimAciklama"]?.ToString() ?? "",
                                Kaynak = "HRK"
                            });
                        }
                    }
                }

                // 2. BİRİLEŞTİRME VE GRUPLAMA: Aynı gün, aynı müşteri ve aynı hesabı kapsayan farklı tablodan gelen hareketleri birleştir
                var groupedData = hamListe
                    .GroupBy(k => new 
                    { 
                        Key = k.Kaynak == "YOL1" ? 1000000000 + k.EmirID : (k.CariID > 0 ? k.CariID : -(k.HareketID > 0 ? k.HareketID : k.FisID)), 
                        k.CariID, 
                        TarihGun = k.Tarih.Date 
                    })
                    .Select(g => {
                        // A group counts as YOL1 when any member came from YOL1. YOL1 keys differ
                        // from legacy keys by the 1000000000 offset, so in practice the group is
                        // purely YOL1.
                        bool yeniYukleme = g.Any(x => x.Kaynak == "YOL1");
                        // First() with a predicate throws when no member has EmirID > 0. This
                        // holds only because every YOL1 row carries the EmirID read from the order
                        // table.
                        int emirId = yeniYukleme ? g.First(x => x.EmirID > 0).EmirID : 0;
                        // Counts raw rows in the group for the status label: 3 rows give "Yükleme
                        // Bekliyor (3 Kalem)", a single row gives "Yükleme Bekliyor".
                        int toplamSatir = g.Count();
                        // Any row with a receipt id counts here, including YOL1 rows whose item or
                        // source receipt is set, so a YOL1 group's FisIDList can hold receipt ids
                        // as well.
                        List<HamYuklemeKaydi> fisler = g.Where(x => x.FisID > 0).ToList();
                        // Grouping key: each YOL1 order gets its own key, 1000000000 + EmirID, so
                        // it never merges with customer keys. Legacy rows with a customer fall
                        // into one group per customer per calendar day. Rows without a customer
                        // get the negated HareketID, or FisID when there is none. Example: EmirID
                        // 57 → 1000000057; CariID 12 on two receipts of the same day → one group
                        // keyed 12.
                        List<HamYuklemeKaydi> hareketler = g.Where(x => x.HareketID > 0).ToList();
                        // Distinct non-blank numbers joined with ", ", for example "A100, A101";
                        // the Fiş No filter and the cancel prompt both work on this joined text.
                        var fisNoListesi = string.Join(", ", g.Select(x => x.FisNo).Where(s => !string.IsNullOrWhiteSpace(s)).Distinct());
                        string ozetDurum = toplamSatir > 1 ? $"Yükleme Bekliyor ({toplamSatir} Kalem)" : "Yükleme Bekliyor";
                        // Descriptions are joined with "; " and delivery texts with " | ", each
                        // with duplicates and blanks removed.
                        var birlesikAciklama = string.Join("; ", g.Select(x => x.Aciklama).Where(s => !string.IsNullOrWhiteSpace(s)).Distinct());
                        var birlesikTeslimAciklama = string.Join(" | ", g.Select(x => x.TeslimAciklama).Where(s => !string.IsNullOrWhiteSpace(s)).Distinct());

                        // GroupKey has one of three forms: "EMR_57" for an order, "GRP_12_" plus
                        // the day as yyyyMMdd for a customer-day group, or "RAW_" plus the first
                        // row's HareketID and FisID. Tarih is the latest time in the group,
                        // CariAdi comes from the first row, and the four amounts are sums over all
                        // rows.
                        return new
                        {
                            GroupKey = yeniYukleme ? $"EMR_{emirId}" : (g.Key.CariID > 0 ? $"GRP_{g.Key.CariID}_{g.Key.TarihGun:yyyyMMdd}" : $"RAW_{g.First().HareketID}_{g.First().FisID}"),
                            EmirID = emirId,
                            EmirIDList = string.Join(",", g.Select(x => x.EmirID).Where(id => id > 0).Distinct()),
                            KaynakTipi = yeniYukleme ? "YOL1" : "LEGACY",
                            CariID = g.Key.CariID,
                            CariAdi = g.First().CariAdi,
                            Tarih = g.Max(x => x.Tarih),
                            TarihGun = g.Key.TarihGun,
                            ToplamSatirSayisi = toplamSatir,
                            ToplamLabel = ozetDurum,
                            FisNo = fisNoListesi,
                            Miktar = g.Sum(x => x.Miktar),
                            TeslimMiktar = g.Sum(x => x.TeslimMiktar),
                            KalanMiktar = g.Sum(x => x.KalanMiktar),
                            GenelToplam = g.Sum(x => x.GenelToplam),
                            Aciklama = birlesikAciklama,
                            TeslimAciklama = birlesikTeslimAciklama,
                            FisIDList = string.Join(",", fisler.Select(x => x.FisID).Distinct()),
                            HareketIDList = string.Join(",", hareketler.Select(x => x.HareketID).Distinct()),
                            FirstFisID = fisler.FirstOrDefault()?.FisID ?? 0,
                            FirstHareketID = hareketler.FirstOrDefault()?.HareketID ?? 0
                        };
                    })
                    .ToList();

                // 2. Filtreleri Uygula
                string cariFiltre = txtCariFiltre.Text.Trim().ToLower(new System.Globalization.CultureInfo("tr-TR"));
                // Both filter texts and the compared values are lower-cased with the tr-TR
                // culture, so a typed "i" matches a stored "İ" and "ı" stays distinct from "i".
                string fisNoFiltre = txtFisNoFiltre.Text.Trim().ToLower(new System.Globalization.CultureInfo("tr-TR"));
                // Only the date part is compared, so both ends of the range include their whole
                // day.
                DateTime? bas = deBaslangic.EditValue != null && deBaslangic.DateTime != DateTime.MinValue ? deBaslangic.DateTime.Date : (DateTime?)null;
                // An editor holding DateTime.MinValue is treated the same as an empty one.
                DateTime? bit = deBitis.EditValue != null && deBitis.DateTime != DateTime.MinValue ? deBitis.DateTime.Date : (DateTime?)null;

                // Filtering runs on merged groups, not raw rows. A Fiş No filter therefore keeps
                // the whole group whenever any of its numbers match.
                var filteredData = groupedData.Where(g =>
                {
                    // Contains is a substring match: "yıl" matches any customer name containing
                    // those letters.
                    if (!string.IsNullOrEmpty(cariFiltre) && !g.CariAdi.ToLower(new System.Globalization.CultureInfo("tr-TR")).Contains(cariFiltre)) return false;
                    if (!string.IsNullOrEmpty(fisNoFiltre) && !g.FisNo.ToLower(new System.Globalization.CultureInfo("tr-TR")).Contains(fisNoFiltre)) return false;
                    // Compares the group's day key, so with a start day set, groups from that day
                    // are kept and earlier days are dropped.
                    if (bas.HasValue && g.TarihGun < bas.Value) return false;
                    if (bit.HasValue && g.TarihGun > bit.Value) return false;
                    return true;
                }).OrderByDescending(g => g.Tarih).ToList();

                // 3. DataTable'a Çevir ve Gride Bağla
                DataTable memTable = new DataTable();
                // A new table is built on every load. Later code reads its columns by name: the
                // delivery dialog receives the row, and cancel and receipt viewing read FisIDList,
                // HareketIDList, EmirIDList, EmirID, CariID, FisNo and CariAdi.
                memTable.Columns.Add("GroupKey", typeof(string));
                memTable.Columns.Add("EmirID", typeof(int));
                memTable.Columns.Add("EmirIDList", typeof(string));
                memTable.Columns.Add("KaynakTipi", typeof(string));
                memTable.Columns.Add("HareketID", typeof(int));
                memTable.Columns.Add("FisID", typeof(int));
                memTable.Columns.Add("HareketIDList", typeof(string));
                memTable.Columns.Add("FisIDList", typeof(string));
                memTable.Columns.Add("CariID", typeof(int));
                memTable.Columns.Add("FisNo", typeof(string));
                memTable.Columns.Add("CariAdi", typeof(string));
                memTable.Columns.Add("Tarih", typeof(DateTime));
                memTable.Columns.Add("Aciklama", typeof(string));
                memTable.Columns.Add("Miktar", typeof(decimal));
                memTable.Columns.Add("TeslimMiktar", typeof(decimal));
                memTable.Columns.Add("KalanMiktar", typeof(decimal));
                memTable.Columns.Add("GenelToplam", typeof(decimal));
                memTable.Columns.Add("TeslimAciklama", typeof(string));
                memTable.Columns.Add("FisTuru", typeof(string));

                foreach (var item in filteredData)
                {
                    // Values are positional and must follow the column order added above. The last
                    // value, ToplamLabel, lands in the column named FisTuru, which is shown with
                    // the caption "Durum".
                    memTable.Rows.Add(
                        item.GroupKey,
                        item.EmirID,
                        item.EmirIDList,
                        item.KaynakTipi,
                        item.FirstHareketID, 
                        item.FirstFisID, 
                        item.HareketIDList,
                        item.FisIDList,
                        item.CariID,
                        item.FisNo,
                        item.CariAdi,
                        item.Tarih,
                        item.Aciklama,
                        item.Miktar,
                        item.TeslimMiktar,
                        item.KalanMiktar,
                        item.GenelToplam,
                        item.TeslimAciklama,
                        item.ToplamLabel
                    );
                }

                // Column setup runs after binding; each block checks that the column exists in the
                // view and skips it otherwise.
                gcYukleme.DataSource = memTable;

                // Gorunurluk Ayarlari
                if (gvYukleme.Columns["GroupKey"] != null) gvYukleme.Columns["GroupKey"].Visible = false;
                // Hidden id columns stay in each DataRow, so the delivery, cancel and receipt
                // actions can still read them.
                if (gvYukleme.Columns["EmirID"] != null) gvYukleme.Columns["EmirID"].Visible = false;
                if (gvYukleme.Columns["EmirIDList"] != null) gvYukleme.Columns["EmirIDList"].Visible = false;
                if (gvYukleme.Columns["KaynakTipi"] != null) gvYukleme.Columns["KaynakTipi"].Visible = false;
                if (gvYukleme.Columns["HareketID"] != null) gvYukleme.Columns["HareketID"].Visible = false;
                if (gvYukleme.Columns["FisID"] != null) gvYukleme.Columns["FisID"].Visible = false;
                if (gvYukleme.Columns["HareketIDList"] != null) gvYukleme.Columns["HareketIDList"].Visible = false;
                if (gvYukleme.Columns["FisIDList"] != null) gvYukleme.Columns["FisIDList"].Visible = false;
                if (gvYukleme.Columns["CariID"] != null) gvYukleme.Columns["CariID"].Visible = false;

                if (gvYukleme.Columns["FisNo"] != null) { 
                    gvYukleme.Columns["FisNo"].Caption = "Fiş No"; 
                    gvYukleme.Columns["FisNo"].Width = 110;
                    gvYukleme.Columns["FisNo"].Summary.Clear();
                    // Counts grid rows, which are merged groups, not raw records.
                    gvYukleme.Columns["FisNo"].Summary.Add(DevExpress.Data.SummaryItemType.Count, "FisNo", "Toplam: {0} Kayıt");
                }
                if (gvYukleme.Columns["CariAdi"] != null) { gvYukleme.Columns["CariAdi"].Caption = "Müşteri / Cari Adı"; gvYukleme.Columns["CariAdi"].Width = 190; }
                if (gvYukleme.Columns["Tarih"] != null) { 
                    gvYukleme.Columns["Tarih"].Caption = "Tarih"; 
                    gvYukleme.Columns["Tarih"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                    // Shows both date and time; filtering uses only the date part.
                    gvYukleme.Columns["Tarih"].DisplayFormat.FormatString = "dd.MM.yyyy HH:mm";
                    gvYukleme.Columns["Tarih"].Width = 125;
                }
                if (gvYukleme.Columns["Aciklama"] != null) { gvYukleme.Columns["Aciklama"].Caption = "Ürün / Açıklama"; gvYukleme.Columns["Aciklama"].Width = 240; }
                if (gvYukleme.Columns["Miktar"] != null) { 
                    gvYukleme.Columns["Miktar"].Caption = "Sipariş"; 
                    gvYukleme.Columns["Miktar"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                    gvYukleme.Columns["Miktar"].DisplayFormat.FormatString = "N2";
                    gvYukleme.Columns["Miktar"].Width = 85;
                    gvYukleme.Columns["Miktar"].Summary.Clear();
                    // Sums the merged ordered quantities of the rows the grid currently shows.
                    gvYukleme.Columns["Miktar"].Summary.Add(DevExpress.Data.SummaryItemType.Sum, "Miktar", "{0:N2}");
                }
                if (gvYukleme.Columns["TeslimMiktar"] != null) { 
                    gvYukleme.Columns["TeslimMiktar"].Caption = "Teslim Edilen"; 
                    gvYukleme.Columns["TeslimMiktar"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                    gvYukleme.Columns["TeslimMiktar"].DisplayFormat.FormatString = "N2";
                    gvYukleme.Columns["TeslimMiktar"].Width = 95;
                    gvYukleme.Columns["TeslimMiktar"].Summary.Clear();
                    gvYukleme.Columns["TeslimMiktar"].Summary.Add(DevExpress.Data.SummaryItemType.Sum, "TeslimMiktar", "{0:N2}");
                }
                if (gvYukleme.Columns["KalanMiktar"] != null) { 
                    gvYukleme.Columns["KalanMiktar"].Caption = "Bekleyen"; 
                    gvYukleme.Columns["KalanMiktar"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                    gvYukleme.Columns["KalanMiktar"].DisplayFormat.FormatString = "N2";
                    gvYukleme.Columns["KalanMiktar"].Width = 85;
                    gvYukleme.Columns["KalanMiktar"].Summary.Clear();
                    gvYukleme.Columns["KalanMiktar"].Summary.Add(DevExpress.Data.SummaryItemType.Sum, "KalanMiktar", "{0:N2}");
                }
                if (gvYukleme.Columns["GenelToplam"] != null) { 
                    // Admin ve Yönetici roller görebilir
                    bool adminMi = KullaniciSession.YetkiVarMi("Admin") || KullaniciSession.YetkiVarMi("Yönetici") || KullaniciSession.YetkiVarMi("Yonetici");
                    // The role check runs on every reload, so visibility follows the current
                    // session each time.
                    gvYukleme.Columns["GenelToplam"].Visible = adminMi;
                    gvYukleme.Columns["GenelToplam"].Caption = "Toplam Tutar"; 
                    gvYukleme.Columns["GenelToplam"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                    gvYukleme.Columns["GenelToplam"].DisplayFormat.FormatString = "N2";
                    gvYukleme.Columns["GenelToplam"].Width = 110;
                    gvYukleme.Columns["GenelToplam"].Summary.Clear();
                    // The sum summary is added only for managers, so the footer does not show the
                    // total when the column is hidden.
                    if (adminMi)
                        gvYukleme.Columns["GenelToplam"].Summary.Add(DevExpress.Data.SummaryItemType.Sum, "GenelToplam", "{0:N2} TL");
                }
                if (gvYukleme.Columns["TeslimAciklama"] != null) { gvYukleme.Columns["TeslimAciklama"].Caption = "Teslimat Durumu / Açıklaması"; gvYukleme.Columns["TeslimAciklama"].Width = 230; }
                // This column holds the ToplamLabel status text, not a receipt type.
                if (gvYukleme.Columns["FisTuru"] != null) { gvYukleme.Columns["FisTuru"].Caption = "Durum"; gvYukleme.Columns["FisTuru"].Width = 120; }
            }
            catch (Exception ex)
            {
                // Set before the modal box opens, so the activation that follows closing it is
                // skipped instead of reloading.
                _hataSonrasiAktiflesme = true;
                XtraMessageBox.Show($"Yükleme listesi alınırken hata oluştu: {ex.Message}", "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void SeciliKaydiTeslimEt()
        {
            // Delivery needs the "ofis.mobilYukleme" permission; the method stops silently after
            // the warning.
            if (!YetkiSistemi.UyariGosterIfYok("ofis.mobilYukleme", null)) return;

            // Returns null when no data row is focused, such as when the grid is empty or a group
            // row is focused.
            var row = gvYukleme.GetFocusedDataRow();
            if (row == null)
            {
                XtraMessageBox.Show("Lütfen listeden teslim edilecek bir yükleme emri seçin.", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The dialog gets the merged grid row. The list is reloaded only when it returns OK.
            using (frmKismiTeslimat teslimatForm = new frmKismiTeslimat(row))
            {
                // Cancelling the dialog leaves the list as it is.
                if (teslimatForm.ShowDialog() == DialogResult.OK)
                {
                    VerileriGetir();
                }
            }
        }

        /// <summary>
        /// Collects the three id lists from the focused row, checks the database for earlier
        /// deliveries to choose between a plain and a stronger confirmation, then passes the lists
        /// to TeslimatYonetimi.YuklemeEmriIptalEt and reloads on success. Errors during the
        /// delivery check are only logged, and the user is still asked to confirm.
        /// </summary>
        private void SeciliYuklemeyiIptalEt()
        {
            if (!YetkiSistemi.UyariGosterIfYok("ofis.mobilYukleme", null)) return;

            var row = gvYukleme.GetFocusedDataRow();
            if (row == null)
            {
                XtraMessageBox.Show("Lütfen iptal edilecek bir yükleme emri seçin.", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            string fisNo = row["FisNo"]?.ToString() ?? "";
            string cariAdi = row["CariAdi"]?.ToString() ?? "";
            string idList = row["FisIDList"]?.ToString() ?? "";
            string hareketIdList = row["HareketIDList"]?.ToString() ?? "";
            // Checks that the column exists before reading it, and maps a missing column to an
            // empty list.
            string emirIdList = row.Table.Columns.Contains("EmirIDList")
                ? row["EmirIDList"]?.ToString() ?? ""
                : "";
            // Falls back to the single EmirID when the list column is blank.
            if (string.IsNullOrWhiteSpace(emirIdList) && row.Table.Columns.Contains("EmirID") && row["EmirID"] != DBNull.Value && Convert.ToInt32(row["EmirID"]) > 0)
            {
                emirIdList = row["EmirID"].ToString()!;
            }
            
            // Each check below runs only while this is still false, so the first check that finds
            // a delivery skips the rest.
            bool hasPartialDelivery = false;
            
            try
            {
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();

                    // Non-numeric or zero entries parse to 0 and are dropped, so a malformed list
                    // never reaches the IN clause.
                    List<int> emirIds = emirIdList
                        .Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                        .Select(s => { int.TryParse(s.Trim(), out int val); return val; })
                        .Where(x => x > 0)
                        .Distinct()
                        .ToList();

                    // Counts non-cancelled items of these orders that have any delivered quantity;
                    // one such item is enough.
                    if (emirIds.Count > 0)
                    {
                        // One named parameter per id, e.g. three ids → "@e0,@e1,@e2".
                        string[] emirParams = emirIds.Select((_, idx) => $"@e{idx}").ToArray();
                        using (SqlCommand cmd = new SqlCommand($"SELECT COUNT(*) FROM dbo.YuklemeEmriKalemleri WHERE EmirID IN ({string.Join(",", emirParams)}) AND Durum <> N'Iptal' AND ISNULL(TeslimEdilenMiktar, 0) > 0", conn))
                        {
                            for (int i = 0; i < emirIds.Count; i++) cmd.Parameters.AddWithValue(emirParams[i], emirIds[i]);
                            if (Convert.ToInt32(cmd.ExecuteScalar()) > 0)
                            {
                                hasPartialDelivery = true;
                            }
                        }
                    }

                    // Parsed the same way as the order ids: blanks, non-numbers and zeros are
                    // dropped.
                    List<int> hareketIds = hareketIdList
                        .Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                        .Select(s => { int.TryParse(s.Trim(), out int val); return val; })
                        .Where(x => x > 0)
                        .Distinct()
                        .ToList();

                    if (!hasPartialDelivery && hareketIds.Count > 0)
                    {
                        string[] hareketParams = hareketIds.Select((_, idx) => $"@h{idx}").ToArray();
                        // A movement counts as partly delivered when its remaining quantity is
                        // below its ordered quantity. A null remaining counts as untouched.
                        using (SqlCommand cmd = new SqlCommand($"SELECT COUNT(*) FROM CariHareketler WHERE HareketID IN ({string.Join(",", hareketParams)}) AND ISNULL(KalanTeslimMiktar, Miktar) < Miktar", conn))
                        {
                            for (int i = 0; i < hareketIds.Count; i++) cmd.Parameters.AddWithValue(hareketParams[i], hareketIds[i]);
                            if (Convert.ToInt32(cmd.ExecuteScalar()) > 0)
                            {
                                hasPartialDelivery = true;
                            }
                        }
                    }

                    // For legacy receipt groups this checks any delivery receipt for the same
                    // customer, not just this receipt.
                    if (!hasPartialDelivery && string.IsNullOrEmpty(emirIdList) && !string.IsNullOrEmpty(idList))
                    {
                        using (SqlCommand cmd = new SqlCommand("SELECT COUNT(*) FROM Fisler WHERE FisNo LIKE '%-T%' AND FisTuru = 'Teslim Edilen' AND CariID = @cid", conn))
                        {
                            // A null CariID sends 0 as the parameter.
                            cmd.Parameters.AddWithValue("@cid", row["CariID"] != DBNull.Value ? Convert.ToInt32(row["CariID"]) : 0);
                            if (Convert.ToInt32(cmd.ExecuteScalar()) > 0)
                            {
                                hasPartialDelivery = true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The failure is only logged; hasPartialDelivery keeps the value it had reached,
                // so the prompt may fall back to the plain confirmation.
                Logger.Kaydet("Uyari", "frmYuklemeNoktasi", "Kismi teslimat kontrol hatasi: " + ex.Message);
            }
            
            string confirmMsg = hasPartialDelivery 
                ? "⚠️ DİKKAT: Bu siparişe ait daha önce yapılmış kısmi teslimat(lar) bulunmaktadır!\n\n" +
                  "Yükleme emrini iptal ettiğinizde:\n" +
                  "• Daha önce teslim edilmiş ürünler ve teslimat kayıtları da iptal edilecektir.\n" +
                  "• Kalan bekleyen teslimat yükleme noktasından kaldırılacaktır.\n\n" +
                  $"Müşteri: {cariAdi}\nFiş / Sipariş: {fisNo}\n\n" +
                  "İptal işlemini onaylıyor musunuz?"
                : $"'{cariAdi}' adlı müşteriye ait ({fisNo}) yükleme emrini iptal etmek istediğinize emin misiniz?\n\nBu işlem yükleme emrini iptal ederek yükleme noktasından kaldıracaktır.";

            // The warning icon goes with the partial-delivery text and the question icon with the
            // plain one; any answer other than Yes ends the method with nothing changed.
            var r = XtraMessageBox.Show(confirmMsg, "Yükleme Emri İptal Onayı", MessageBoxButtons.YesNo, hasPartialDelivery ? MessageBoxIcon.Warning : MessageBoxIcon.Question);
            
            if (r == DialogResult.Yes)
            {
                // The operator is recorded by full name, or by user name when the full name is
                // blank.
                string islemYapan = !string.IsNullOrWhiteSpace(KullaniciSession.AdSoyad) 
                    ? KullaniciSession.AdSoyad 
                    : KullaniciSession.KullaniciAdi;

                // All three id lists go through unchanged, so the cancellation covers every source
                // merged into the row.
                if (TeslimatYonetimi.YuklemeEmriIptalEt(idList, hareketIdList, islemYapan, out string hataMesaji, emirIdList))
                {
                    XtraMessageBox.Show("Yükleme emri ve ilişkili teslimatlar başarıyla iptal edildi.", "Başarılı", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    VerileriGetir();
                }
                else
                {
                    // On failure the list is not reloaded; the message carries the text returned
                    // through hataMesaji.
                    XtraMessageBox.Show("Yükleme emri iptal edilirken hata oluştu: " + hataMesaji, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Opens the focused group's first receipt read-only; groups with no receipt id only get an
        /// information message.
        /// </summary>
        private void IlkFisiAc()
        {
            var row = gvYukleme.GetFocusedDataRow();
            // Returns silently when no data row is focused, with no message.
            if (row == null) return;

            string idList = row["FisIDList"]?.ToString() ?? "";
            if (!string.IsNullOrEmpty(idList))
            {
                var ids = idList.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                // Only the first receipt of a merged group is opened.
                if (ids.Length > 0 && int.TryParse(ids[0], out int fisId))
                {
                    // The receipt form gets an empty first argument and the receipt id, and is
                    // made read-only before it is shown.
                    var fisForm = new frmFisGiris("", fisId);
                    fisForm.MakeReadOnly();
                    fisForm.StartPosition = FormStartPosition.CenterParent;
                    fisForm.ShowDialog();
                    
                    // Fiş formdan geri dönünce listeyi yenile (teslim vb işlemlerden dönmüş olabilir)
                    VerileriGetir();
                    // Returning here skips the information message below.
                    return;
                }
            }
            
            // Reached when the group has no receipt id or the first entry does not parse as a
            // number.
            XtraMessageBox.Show("Bu kayıtta açılabilecek standart fiş kaydı bulunmamaktadır (Cari hareket kaydıdır).", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void GvYukleme_DoubleClick(object? sender, EventArgs e)
        {
            // The sender and event arguments are not used; delivery always works on the focused
            // row.
            SeciliKaydiTeslimEt();
        }

        // Geçici Bellek Modeli (Veri Türleri Karışmasın Diye)
        private class HamYuklemeKaydi
        {
            /// <summary>
            /// Set only for YOL1 rows; receipt and movement rows keep 0, which also keeps them out
            /// of EmirIDList.
            /// </summary>
            public int EmirID { get; set; }
            /// <summary>
            /// Stays 0 for movement rows; the grouping step collects only rows with a positive
            /// value into FisIDList.
            /// </summary>
            public int FisID { get; set; }
            /// <summary>
            /// Stays 0 for receipt rows; only positive values reach HareketIDList.
            /// </summary>
            public int HareketID { get; set; }
            public string FisNo { get; set; } = "";
            public int CariID { get; set; }
            public string CariAdi { get; set; } = "";
            public DateTime Tarih { get; set; }
            /// <summary>
            /// Ordered quantity: the planned amount for YOL1, remaining plus delivered for
            /// receipts, and the movement's own quantity for movements.
            /// </summary>
            public decimal Miktar { get; set; }
            public decimal TeslimMiktar { get; set; }
            public decimal KalanMiktar { get; set; }
            /// <summary>
            /// The meaning differs by source: remaining times unit price for YOL1, the full receipt
            /// total for receipts, and the remaining share of the amount for movements.
            /// </summary>
            public decimal GenelToplam { get; set; }
            public string Aciklama { get; set; } = "";
            public string TeslimAciklama { get; set; } = "";
            /// <summary>
            /// Only "YOL1" is compared in the grouping step; the other two values are treated
            /// alike.
            /// </summary>
            public string Kaynak { get; set; } = ""; // "YOL1", "FIS" veya "HRK"
            /// <summary>
            /// Set only for YOL1 rows, from the order's status, with "Bekliyor" when it reads as
            /// null.
            /// </summary>
            public string DurumKod { get; set; } = "";
        }
    }
}
