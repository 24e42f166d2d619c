/*
 * Sets up a stock management form with two grids: a stock list and a movement statement for one
 * stock. The constructor builds the designer controls and rearranges the top and statement panels.
 * It then subscribes handlers, and most of the work runs later in the Load event: date range,
 * menus, grid appearance, first listing, permission checks, layout restore and button icons. While
 * the form is open, selection, filter and click events on the stock grid keep the info panel in
 * step with the focused row. Double-clicks open the statement or a single movement, CustomDrawCell
 * and RowStyle colour rows by status and sign, and right-clicks show popup menus. On closing,
 * filters are cleared and both grid layouts are saved under the form's name.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Base;

namespace LORBETOR._4
{
    public partial class frmStokYonetimi : DevExpress.XtraEditors.XtraForm
    {
        private bool _isEkstreModu;
        /// <summary>
        /// Cleared whenever the user clicks a stock row, so later keyboard or grid navigation is
        /// treated as coming from the grid rather than from the search box.
        /// </summary>
        private bool _enteredFromSearch;
        /// <summary>
        /// The captions of these two popup items are rewritten on every right-click of a stock row,
        /// so they always describe the action for that row's current state.
        /// </summary>
        private BarButtonItem btnPasifMenu;
        private BarButtonItem btnKirmiziListeMenu;
        private System.ComponentModel.IContainer components;
        private BarManager barManager1;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private DevExpress.XtraBars.PopupMenu popupStoklar;
        private DevExpress.XtraBars.PopupMenu popupHareketler;
        private PanelControl pnlTopInfo;
        private LabelControl lblUrunBaslik;
        private LabelControl lblUrunAdi;
        private LabelControl lblBarkodBaslik;
        private LabelControl lblBarkod;
        private LabelControl lblKategoriBaslik;
        private LabelControl lblKategori;
        private LabelControl lblBirimBaslik;
        private LabelControl lblBirim;
        private LabelControl lblKritikBaslik;
        private LabelControl lblKritikStok;
        private SearchControl searchControl1;
        private ComboBoxEdit cmbAramaTipi;
        private RadioGroup radioGroupFiltre;
        private LabelControl lblToplamGiris;
        private LabelControl lblToplamCikis;
        private LabelControl lblBakiyeBaslik;
        private LabelControl lblCanliBakiye;
        private LabelControl lblDepoDagilimi;
        private PanelControl pnlHareketlerTop;
        private SimpleButton btnGeri;
        private SearchControl searchControlHareketler;
        private LabelControl lblBaslangic;
        private DateEdit dtBaslangic;
        private LabelControl lblBitis;
        private DateEdit dtBitis;
        private SimpleButton btnFiltrele;
        private LabelControl lblEkstreGiris;
        private LabelControl lblEkstreCikis;
        private LabelControl lblEkstreBakiye;
        private GridControl gcStoklar;
        private GridView gvStoklar;
        private GridColumn colStokID;
        private GridColumn colStokKodu;
        private GridColumn colBarkod;
        private GridColumn colStokAdi;
        private GridColumn colKategori;
        private GridColumn colBirim;
        private GridColumn colAlisFiyati;
        private GridColumn colSatisFiyati;
        private GridColumn colKdvOrani;
        private GridColumn colKritikStok;
        private GridColumn colMevcutStok;
        private GridColumn colDurum;
        private GridColumn colKirmiziListe;
        private GridControl gcHareketler;
        private GridView gvHareketler;
        private GridColumn colHrkTarih;
        private GridColumn colHrkHareketYonu;
        private GridColumn colHrkHareketTuru;
        private GridColumn colHrkDepoAdi;
        private GridColumn colHrkMiktar;
        private GridColumn colHrkBirimFiyat;
        private GridColumn colHrkToplamTutar;
        private GridColumn colHrkCariVeFis;
        private GridColumn colHrkAciklama;
        private GridColumn colHrkHareketID;
        private GridColumn colHrkFisID;
        private GridColumn colHrkCariHareketID;
        private PanelControl pnlBottom;
        private LabelControl lblAltToplam;
        private SimpleButton btnYeni;
        private SimpleButton btnDuzenle;
        private SimpleButton btnHareketler;
        private SimpleButton btnDepoTransfer;
        private SimpleButton btnHizliGirisCikis;
        private SimpleButton btnDepoStoklari;
        private SimpleButton btnDepolar;
        private SimpleButton btnSil;
        private SimpleButton btnYenile;
        private SimpleButton btnKapat;
        /// <summary>
        /// Starts at -1; nothing in the constructor changes it.
        /// </summary>
        private int _seciliStokID = -1;
        private string _seciliStokAdi = "";

        public frmStokYonetimi() 
        { 
            // Must run before everything else here, because every following line reaches
            // designer-created controls and subscribing to a control that does not exist yet would
            // throw.
            InitializeComponent(); 
            UstVeEkstrePanelleriniDuzenle();
            // Order matters inside this handler: the stock list is loaded and the grid style
            // applied before the saved layout is restored, and the style is then applied again
            // after the restore.
            this.Load += (s, e) => {
                dtBaslangic.DateTime = new DateTime(2000, 1, 1);
                // End of today to the last tick, e.g. today's midnight plus one day minus one tick
                // gives 23:59:59.9999999 today, so movements recorded later today still fall
                // inside the range.
                dtBitis.DateTime = DateTime.Now.Date.AddDays(1).AddTicks(-1);
                InitializeDevExpressMenus();
                UygulaCariTarziGridGorunumu();
                Listele();

                // Yetki Kontroller
                if (btnYeni != null) btnYeni.Enabled = KullaniciSession.YetkiVarMi("ofis.stokEkle");
                // Each button is enabled only if the session reports the matching permission key;
                // the null checks keep a missing button from throwing.
                if (btnDuzenle != null) btnDuzenle.Enabled = KullaniciSession.YetkiVarMi("ofis.stokDuzenle");
                if (btnSil != null) btnSil.Enabled = KullaniciSession.YetkiVarMi("ofis.stokSil");
                if (btnHizliGirisCikis != null) btnHizliGirisCikis.Enabled = KullaniciSession.YetkiVarMi("ofis.depoSayim");
                if (btnDepoTransfer != null) btnDepoTransfer.Enabled = KullaniciSession.YetkiVarMi("ofis.depoTransfer");
                if (btnDepolar != null) btnDepolar.Enabled = KullaniciSession.YetkiVarMi("ofis.depoGor");

                GridLayoutHelper.RestoreLayout(gvStoklar, this.Name);
                // Calling it only before the restore would let column settings from the saved
                // layout override the custom look.
                UygulaCariTarziGridGorunumu(); // Kayıtlı görünüm yüklendikten sonra tekrar uygula

                // Icons are assigned only when the DevExpress image cache is available; each
                // button gets a 16x16 SVG looked up by a path-like key.
                if (DevExpress.Images.ImageResourceCache.Default != null)
                {
                    btnYeni.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/add");
                    btnYeni.ImageOptions.SvgImageSize = new Size(16, 16);
                    
                    btnDuzenle.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/edit");
                    btnDuzenle.ImageOptions.SvgImageSize = new Size(16, 16);
                    
                    btnHareketler.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("reports/report");
                    btnHareketler.ImageOptions.SvgImageSize = new Size(16, 16);
                    
                    btnHizliGirisCikis.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/open");
                    btnHizliGirisCikis.ImageOptions.SvgImageSize = new Size(16, 16);
                    
                    btnDepoTransfer.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("navigation");
                    btnDepoTransfer.ImageOptions.SvgImageSize = new Size(16, 16);
                    
                    btnDepoStoklari.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("business/money");
                    btnDepoStoklari.ImageOptions.SvgImageSize = new Size(16, 16);
                    
                    btnDepolar.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("business/home");
                    btnDepolar.ImageOptions.SvgImageSize = new Size(16, 16);
                    
                    btnSil.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/delete");
                    btnSil.ImageOptions.SvgImageSize = new Size(16, 16);
                    
                    btnYenile.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/refresh");
                    btnYenile.ImageOptions.SvgImageSize = new Size(16, 16);
                    
                    btnKapat.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/cancel");
                    btnKapat.ImageOptions.SvgImageSize = new Size(16, 16);
                }
            };
            this.FormClosing += (s, e) => {
                // The whole closing routine sits in a try with an empty catch, so a failure while
                // clearing filters or saving a layout never stops the form from closing.
                try
                {
                    // Filtreleri temizle (yeniden açılışta eski filtre kalmasın)
                    if (gvStoklar != null)
                    {
                        gvStoklar.ActiveFilter.Clear();
                    }

                    if (gvHareketler != null)
                    {
                        gvHareketler.ActiveFilter.Clear();
                    }

                    // Layout Kaydet
                    GridLayoutHelper.SaveLayout(gvStoklar, this.Name, kapanis: true);
                    // The statement grid's layout is saved only when it has the "Giren Miktar"
                    // column, so a grid that has not yet been filled with the statement columns
                    // does not overwrite the stored layout under the "gvHareketlerV4" key.
                    if (gvHareketler != null && gvHareketler.Columns["Giren Miktar"] != null)
                    {
                        GridLayoutHelper.SaveLayout(gvHareketler, this.Name, "gvHareketlerV4", kapanis: true);
                    }
                }
                catch { }
            };

            // Klavye ve fare olayları
            searchControl1.PreviewKeyDown += SearchControl1_PreviewKeyDown;
            // Keyboard and wheel handlers are attached here; both grid controls share one wheel
            // handler.
            searchControl1.KeyDown += SearchControl1_KeyDown;
            searchControlHareketler.PreviewKeyDown += SearchControlHareketler_PreviewKeyDown;
            gvStoklar.KeyDown += GvStoklar_KeyDown;
            gvHareketler.KeyDown += GvHareketler_KeyDown;
            gcStoklar.MouseWheel += GridControl_MouseWheel;
            gcHareketler.MouseWheel += GridControl_MouseWheel;

            // Negative row handles are group rows, the new-item row or no row at all, so the panel
            // is refreshed only when a real data row has focus; the same check guards the filter
            // and focus handlers below.
            gvStoklar.RowCountChanged += (s, e) => {
                if (gvStoklar.FocusedRowHandle >= 0) BilgiPaneliniGuncelle();
            };

            // Filtre değiştirildiğinde panel tazelenmesi için DevExpress event kancalanıyor
            gvStoklar.ColumnFilterChanged += (s, e) => {
                if (gvStoklar.FocusedRowHandle >= 0) BilgiPaneliniGuncelle();
            };

            gvStoklar.RowClick += (s, e) => {
                this._enteredFromSearch = false; // Kullanıcıyla doğrudan tıkla klavye/grid navigasyonları başlatıldı
                // Moves input focus from the search box to the grid so arrow keys act on the rows
                // after a click.
                gcStoklar.Focus();
                if (e.RowHandle >= 0) BilgiPaneliniGuncelle();
            };

            gvStoklar.FocusedRowChanged += (s, e) => {
                if (gvStoklar.FocusedRowHandle >= 0) BilgiPaneliniGuncelle();
            };

            // Çift Tık (Stoklar)
            gvStoklar.DoubleClick += (s, e) => {
                // DoubleClick carries no position, so the hit is computed from the cursor
                // converted to grid coordinates; double-clicks on headers or empty space are
                // ignored.
                var info = gvStoklar.CalcHitInfo(gcStoklar.PointToClient(Cursor.Position));
                if (info.InRow || info.InRowCell)
                {
                    EkstreEkraninaGec();
                }
            };

            // Çift Tık (Hareketler)
            gvHareketler.DoubleClick += (s, e) => {
                // Same hit test as the stock grid, but a row double-click here opens the single
                // movement instead of switching screens.
                var info = gvHareketler.CalcHitInfo(gcHareketler.PointToClient(Cursor.Position));
                if (info.InRow || info.InRowCell)
                {
                    EkstreHareketiAc();
                }
            };

            // Changing the status filter or the search type re-applies filtering immediately.
            radioGroupFiltre.SelectedIndexChanged += (s, e) => { FiltreyiUygula(); };
            cmbAramaTipi.SelectedIndexChanged += (s, e) => { AramaFiltresiniGuncelle(); };

            // Stoklar hücre renklendirme
            gvStoklar.CustomDrawCell += (s, e) =>
            {
                // Skips group and other non-data rows, which have negative handles.
                if (e.RowHandle < 0) return;
                // A null red-list value counts as false. Red-listed rows win over passive ones: a
                // red-listed passive stock is drawn crimson and bold, not grey.
                bool kirmiziListe = Convert.ToBoolean(gvStoklar.GetRowCellValue(e.RowHandle, "KirmiziListe") ?? false);
                string durum = gvStoklar.GetRowCellValue(e.RowHandle, "Durum")?.ToString() ?? "";
                if (kirmiziListe)
                {
                    e.Appearance.ForeColor = System.Drawing.Color.Crimson;
                    e.Appearance.Font = new System.Drawing.Font(e.Appearance.Font, System.Drawing.FontStyle.Bold);
                }
                else if (durum == "Pasif")
                {
                    e.Appearance.ForeColor = System.Drawing.Color.DarkGray;
                }

                // The stock quantity cell gets its own formatting on top of the row colour.
                if (e.Column.FieldName == "Mevcut Stok")
                {
                    decimal deger = 0;
                    if (e.CellValue != null && e.CellValue != DBNull.Value && decimal.TryParse(e.CellValue.ToString(), out decimal result))
                    {
                        deger = result;
                        // Parsed values are shown with two decimals, e.g. 12.5 becomes "12.50" in
                        // the current culture's format; text that does not parse keeps its
                        // original display text and is treated as 0.
                        e.DisplayText = deger.ToString("N2");
                    }

                    // Negative stock is always crimson. Positive stock is green only on active,
                    // non-red-listed rows, so grey and red rows keep their colour; zero keeps the
                    // row colour.
                    if (deger < 0)
                    {
                        e.Appearance.ForeColor = System.Drawing.Color.Crimson;
                    }
                    else if (deger > 0 && !kirmiziListe && durum != "Pasif")
                    {
                        e.Appearance.ForeColor = System.Drawing.Color.DarkGreen;
                    }
                }
            };

            // Hareketler satır stili (açılış/devir satırları)
            gvHareketler.RowStyle += (s, e) =>
            {
                if (e.RowHandle < 0) return;
                var hareketIdObj = gvHareketler.GetRowCellValue(e.RowHandle, "HareketID");
                // Rows whose HareketID is zero or negative are the opening or carry-over rows.
                if (hareketIdObj != null && hareketIdObj != DBNull.Value && Convert.ToInt32(hareketIdObj) <= 0)
                {
                    e.Appearance.BackColor = System.Drawing.Color.LightYellow;
                    e.Appearance.Font = new System.Drawing.Font(e.Appearance.Font, System.Drawing.FontStyle.Bold);
                    // HighPriority lets this yellow bold style override the focused and selected
                    // row appearance, so the opening row stays marked even when selected.
                    e.HighPriority = true;
                }
            };

            // Hareketler hücre renklendirme
            gvHareketler.CustomDrawCell += (s, e) =>
            {
                if (e.RowHandle < 0) return;
                
                // Açılış/devir satırları hariç
                var hareketIdObj = gvHareketler.GetRowCellValue(e.RowHandle, "HareketID");
                // A null or DBNull id becomes 0, so such rows are treated as opening rows and keep
                // only the row style.
                int hareketId = hareketIdObj != null && hareketIdObj != DBNull.Value ? Convert.ToInt32(hareketIdObj) : 0;
                bool isOpening = hareketId <= 0;
                if (isOpening) return; 

                string colName = e.Column.FieldName;
                // Entry columns turn green only for values above zero; zero or unparsable entries
                // keep the default colour so empty sides of a movement stay plain.
                if (colName == "Giren Miktar" || colName == "Giriş Fiyat" || colName == "Giriş Tutar")
                {
                    decimal val = 0;
                    if (e.CellValue != null && e.CellValue != DBNull.Value && decimal.TryParse(e.CellValue.ToString(), out val) && val > 0)
                    {
                        e.Appearance.ForeColor = System.Drawing.Color.FromArgb(0, 140, 20); // Koyu Yeşil
                    }
                }
                else if (colName == "Çıkan Miktar" || colName == "Çıkış Fiyat" || colName == "Çıkış Tutar")
                {
                    decimal val = 0;
                    if (e.CellValue != null && e.CellValue != DBNull.Value && decimal.TryParse(e.CellValue.ToString(), out val) && val > 0)
                    {
                        e.Appearance.ForeColor = System.Drawing.Color.Crimson; // Kırmızı
                    }
                }
                else if (colName == "Kalan Miktar" || colName == "Kalan Tutar")
                {
                    // Running balance cells are always bold; negative values are crimson, positive
                    // dark blue, and zero keeps the default colour.
                    e.Appearance.Font = new System.Drawing.Font(e.Appearance.Font, System.Drawing.FontStyle.Bold);
                    decimal val = 0;
                    if (e.CellValue != null && e.CellValue != DBNull.Value && decimal.TryParse(e.CellValue.ToString(), out val))
                    {
                        if (val < 0)
                        {
                            e.Appearance.ForeColor = System.Drawing.Color.Crimson; // Kırmızı
                        }
                        else if (val > 0)
                        {
                            e.Appearance.ForeColor = System.Drawing.Color.DarkBlue; // Koyu Mavi
                        }
                    }
                }
                else if (colName == "Kâr Akışı")
                {
                    // The profit-flow column is always bold; a loss (below zero) is crimson, a
                    // profit (above zero) green, and zero stays uncoloured.
                    e.Appearance.Font = new System.Drawing.Font(e.Appearance.Font, System.Drawing.FontStyle.Bold);
                    decimal val = 0;
                    if (e.CellValue != null && e.CellValue != DBNull.Value && decimal.TryParse(e.CellValue.ToString(), out val))
                    {
                        if (val < 0)
                        {
                            e.Appearance.ForeColor = System.Drawing.Color.Crimson; // Zarar: Kırmızı
                        }
                        else if (val > 0)
                        {
                            e.Appearance.ForeColor = System.Drawing.Color.FromArgb(0, 140, 20); // Kâr: Koyu Yeşil
                        }
                    }
                }
            };

            // Stoklar Grid Menüsü
            gvStoklar.PopupMenuShowing += (s, e) =>
            {
                // A header right-click keeps the grid's built-in column menu and appends save and
                // reset items; BeginGroup draws a separator before them.
                if (e.MenuType == GridMenuType.Column && e.Menu != null)
                {
                    var itemSave = new DevExpress.Utils.Menu.DXMenuItem("Görünümü Kaydet", (s1, e1) =>
                    {
                        // Saved without the closing flag, unlike the save in FormClosing.
                        GridLayoutHelper.SaveLayout(gvStoklar, this.Name);
                        DevExpress.XtraEditors.XtraMessageBox.Show("Stok listesi sütun ve görünüm ayarları kaydedildi.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    })
                    {
                        BeginGroup = true
                    };
                    
                    MenuIconHelper.SetIcon(itemSave, "save");

                    var itemReset = new DevExpress.Utils.Menu.DXMenuItem("Görünümü Sıfırla", (s1, e1) =>
                    {
                        GridLayoutHelper.ResetLayout(gvStoklar, this.Name);
                        DevExpress.XtraEditors.XtraMessageBox.Show("Görünüm varsayılana sıfırlandı. Ekranı kapatıp açtığınızda standart görünüm geçerli olacaktır.", "Görünüm Sıfırlandı", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    });
                    
                    MenuIconHelper.SetIcon(itemReset, "reset");
                    
                    e.Menu.Items.Add(itemSave);
                    e.Menu.Items.Add(itemReset);
                }
                else if (e.HitInfo.InRow || e.HitInfo.InRowCell)
                {
                    // The clicked row is focused and the panel refreshed before the popup opens,
                    // so menu actions apply to the row under the mouse, not to the previously
                    // focused row.
                    gvStoklar.FocusedRowHandle = e.HitInfo.RowHandle;
                    BilgiPaneliniGuncelle();

                    // Read again from the clicked row to set the toggle captions: "Aktif Yap" for
                    // a passive stock, "Pasif Yap" otherwise, and the red-list caption offers
                    // removal or addition.
                    string durum = gvStoklar.GetRowCellValue(e.HitInfo.RowHandle, "Durum")?.ToString() ?? "";
                    bool kirmiziListe = Convert.ToBoolean(gvStoklar.GetRowCellValue(e.HitInfo.RowHandle, "KirmiziListe") ?? false);
                    
                    if (btnPasifMenu != null) 
                        btnPasifMenu.Caption = durum == "Pasif" ? "Aktif Yap" : "Pasif Yap";
                        
                    if (btnKirmiziListeMenu != null) 
                        btnKirmiziListeMenu.Caption = kirmiziListe ? "Kırmızı Listeden Çıkar" : "Kırmızı Listeye Ekle";
                        
                    MenuIconHelper.ShowPopup(popupStoklar, Control.MousePosition);
                }
                else if (e.HitInfo.HitTest == GridHitTest.EmptyRow)
                {
                    // Right-clicking empty grid space opens the same stock menu without changing
                    // the focused row.
                    MenuIconHelper.ShowPopup(popupStoklar, Control.MousePosition);
                }
            };

            // Hareketler Grid Menüsü
            gvHareketler.PopupMenuShowing += (s, e) =>
            {
                // Same save and reset items as the stock grid, but stored under the
                // "gvHareketlerV4" key that FormClosing also uses, so a manual save and the save
                // on close share one layout.
                if (e.MenuType == GridMenuType.Column && e.Menu != null)
                {
                    var itemSave = new DevExpress.Utils.Menu.DXMenuItem("Görünümü Kaydet", (s1, e1) =>
                    {
                        GridLayoutHelper.SaveLayout(gvHareketler, this.Name, "gvHareketlerV4");
                        DevExpress.XtraEditors.XtraMessageBox.Show("Stok ekstresi sütun ve görünüm ayarları kaydedildi.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    })
                    {
                        BeginGroup = true
                    };
                    
                    MenuIconHelper.SetIcon(itemSave, "save");

                    var itemReset = new DevExpress.Utils.Menu.DXMenuItem("Görünümü Sıfırla", (s1, e1) =>
                    {
                        GridLayoutHelper.ResetLayout(gvHareketler, this.Name, "gvHareketlerV4");
                        DevExpress.XtraEditors.XtraMessageBox.Show("Görünüm varsayılana sıfırlandı. Ekranı kapatıp açtığınızda standart görünüm geçerli olacaktır.", "Görünüm Sıfırlandı", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    });
                    
                    MenuIconHelper.SetIcon(itemReset, "reset");
                    
                    e.Menu.Items.Add(itemSave);
                    e.Menu.Items.Add(itemReset);
                }
                else if (e.HitInfo.InRow || e.HitInfo.InRowCell || e.HitInfo.HitTest == GridHitTest.EmptyRow)
                {
                    // Empty-area clicks have no valid row handle, so focus moves only when the
                    // click hit a real row; the popup opens in both cases.
                    if (e.HitInfo.RowHandle >= 0)
                    {
                        gvHareketler.FocusedRowHandle = e.HitInfo.RowHandle;
                    }
                    MenuIconHelper.ShowPopup(popupHareketler, Control.MousePosition);
                }
            };
        }
    }
}
