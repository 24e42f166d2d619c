/*
 * Shows incoming e-invoices and e-despatch advices in two read-only grids on separate tabs. On
 * load each grid is bound to an empty DataTable with fixed headers, then its saved layout is
 * restored. On closing, the layout is saved again. A refresh button, or the Yenile item of the
 * context menu, reads the integration settings and fetches the list asynchronously. The fetched
 * list replaces the grid's data source. Each view's layout is stored under the form's Name plus
 * the view's name, and load, save, reset and close all use that same key.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid;

namespace LORBETOR._4
{
    public class frmEIslemler : XtraForm
    {
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraTab.XtraTabControl tabControl;
        private DevExpress.XtraTab.XtraTabPage tabFaturalar;
        private DevExpress.XtraTab.XtraTabPage tabIrsaliyeler;
        private DevExpress.XtraGrid.GridControl gridFaturalar;
        private DevExpress.XtraGrid.Views.Grid.GridView viewFaturalar;
        private DevExpress.XtraGrid.GridControl gridIrsaliyeler;
        private DevExpress.XtraGrid.Views.Grid.GridView viewIrsaliyeler;
        private DevExpress.XtraEditors.SimpleButton btnYenileFatura;
        private DevExpress.XtraEditors.SimpleButton btnYenileIrsaliye;

        public frmEIslemler()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Calls from the context menu pass null for both arguments, and the handler uses neither
        /// one. The button stays disabled while the fetch is awaited, so it cannot be clicked again
        /// until the call finishes.
        /// </summary>
        private async void BtnYenileFatura_Click(object sender, EventArgs e)
        {
            btnYenileFatura.Enabled = false;
            btnYenileFatura.Text = "Yükleniyor...";

            try
            {
                // Settings are read again on every refresh, so changes to the firm VKN or
                // credentials apply at the next click without reopening the form.
                var ayar = EEntegrasyonConfig.AyarlariGetir();
                var faturalar = await NorroRaServiceHelper.GetGelenFaturalarAsync(ayar.FirmaVkn, ayar.KullaniciAdi, ayar.Sifre);
                
                // This replaces the empty schema table that was bound in Load with the fetched
                // result.
                gridFaturalar.DataSource = faturalar;
                // Column widths are fitted to the newly bound content; otherwise they keep the
                // widths set for the empty table or the restored layout.
                viewFaturalar.BestFitColumns();
            }
            finally
            {
                // This runs in finally, so the button is re-enabled and relabelled even when
                // reading settings or fetching throws.
                btnYenileFatura.Enabled = true;
                btnYenileFatura.Text = "Yenile";
            }
        }

        /// <summary>
        /// Same as the invoice refresh, for the incoming despatch advices of the E-İrsaliyeler tab.
        /// </summary>
        private async void BtnYenileIrsaliye_Click(object sender, EventArgs e)
        {
            btnYenileIrsaliye.Enabled = false;
            btnYenileIrsaliye.Text = "Yükleniyor...";

            try
            {
                var ayar = EEntegrasyonConfig.AyarlariGetir();
                // The awaited result is bound straight to the grid, with no local variable as in
                // the invoice handler.
                gridIrsaliyeler.DataSource = await NorroRaServiceHelper.GetGelenIrsaliyelerAsync(ayar.FirmaVkn, ayar.KullaniciAdi, ayar.Sifre);
                viewIrsaliyeler.BestFitColumns();
            }
            finally
            {
                // Restored in finally so a failed fetch does not leave the despatch-advice tab's
                // button disabled.
                btnYenileIrsaliye.Enabled = true;
                btnYenileIrsaliye.Text = "Yenile";
            }
        }

        private void FrmEIslemler_Load(object sender, EventArgs e)
        {
            // Tablo şemasını oluştur (Veri gelmese de başlıklar gözüksün)
            var faturalar = new DataTable();
            // Columns added without a type are string columns; only Tutar is typed as decimal, so
            // it is the only column that holds numbers rather than text.
            faturalar.Columns.Add("Tarih");
            faturalar.Columns.Add("Fatura No");
            faturalar.Columns.Add("Cari Ünvan");
            faturalar.Columns.Add("Tutar", typeof(decimal));
            faturalar.Columns.Add("Durum");
            gridFaturalar.DataSource = faturalar;

            var irsaliyeler = new DataTable();
            irsaliyeler.Columns.Add("Tarih");
            irsaliyeler.Columns.Add("İrsaliye No");
            irsaliyeler.Columns.Add("Cari Ünvan");
            irsaliyeler.Columns.Add("Durum");
            gridIrsaliyeler.DataSource = irsaliyeler;

            // Runs after both tables are bound, so the views already have their columns when the
            // saved layout is applied.
            GridLayoutHelper.RestoreLayout(viewFaturalar, this.Name, "viewFaturalar");
            GridLayoutHelper.RestoreLayout(viewIrsaliyeler, this.Name, "viewIrsaliyeler");
        }

        protected override void Dispose(bool disposing)
        {
            // Only the designer-style container is disposed here; the grids and tabs are released
            // with the form's control tree.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the whole UI in code. Each tab gets a top-docked button panel, then a fill-docked
        /// grid. Calling BringToFront on the grid makes it dock last, so it fills the space below
        /// the panel instead of lying under it. Icon loading is wrapped in an empty catch, so a
        /// missing icon leaves a text-only button. SetupGridMenus is called only after both views
        /// exist, because it attaches handlers to them. FormClosing saves both layouts with
        /// kapanis: true.
        /// </summary>
        private void InitializeComponent()
        {
            this.Text = "E-Belge İşlemleri";
            this.Size = new Size(1000, 600);

            // Tab Control
            tabControl = new XtraTabControl();
            tabControl.Dock = DockStyle.Fill;
            this.Controls.Add(tabControl);

            // Faturalar Tab
            tabFaturalar = new XtraTabPage { Text = "E-Faturalar" };
            tabIrsaliyeler = new XtraTabPage { Text = "E-İrsaliyeler" };
            tabControl.TabPages.AddRange(new XtraTabPage[] { tabFaturalar, tabIrsaliyeler });

            // --- FATURALAR TAB UI ---
            var panelButtonsF = new DevExpress.XtraEditors.PanelControl { Dock = DockStyle.Top, Height = 40 };
            btnYenileFatura = new SimpleButton { Text = "Yenile", Bounds = new Rectangle(10, 5, 110, 30) };
            try { btnYenileFatura.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/refresh"); } catch {}
            panelButtonsF.Controls.Add(btnYenileFatura);
            btnYenileFatura.Click += BtnYenileFatura_Click;
            tabFaturalar.Controls.Add(panelButtonsF);

            gridFaturalar = new GridControl { Dock = DockStyle.Fill };
            viewFaturalar = new GridView(gridFaturalar);
            gridFaturalar.MainView = viewFaturalar;
            viewFaturalar.OptionsBehavior.Editable = false;
            
            // Grid Stilleri: Büyük Font ve Geniş Satır
            viewFaturalar.Appearance.HeaderPanel.Font = new Font("Segoe UI", 9.75f, FontStyle.Bold);
            viewFaturalar.Appearance.Row.Font = new Font("Segoe UI", 9.75f);
            viewFaturalar.RowHeight = 28;
            viewFaturalar.OptionsView.EnableAppearanceEvenRow = false;
            viewFaturalar.FocusRectStyle = DrawFocusRectStyle.RowFocus;

            tabFaturalar.Controls.Add(gridFaturalar);
            gridFaturalar.BringToFront();

            // İRSALİYELER TAB UI
            var panelButtonsI = new DevExpress.XtraEditors.PanelControl { Dock = DockStyle.Top, Height = 40 };
            btnYenileIrsaliye = new SimpleButton { Text = "Yenile", Bounds = new Rectangle(10, 5, 110, 30) };
            try { btnYenileIrsaliye.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/refresh"); } catch {}
            panelButtonsI.Controls.Add(btnYenileIrsaliye);
            btnYenileIrsaliye.Click += BtnYenileIrsaliye_Click;
            tabIrsaliyeler.Controls.Add(panelButtonsI);

            gridIrsaliyeler = new GridControl { Dock = DockStyle.Fill };
            viewIrsaliyeler = new GridView(gridIrsaliyeler);
            gridIrsaliyeler.MainView = viewIrsaliyeler;
            viewIrsaliyeler.OptionsBehavior.Editable = false;

            // Grid Stilleri: Büyük Font ve Geniş Satır
            viewIrsaliyeler.Appearance.HeaderPanel.Font = new Font("Segoe UI", 9.75f, FontStyle.Bold);
            viewIrsaliyeler.Appearance.Row.Font = new Font("Segoe UI", 9.75f);
            viewIrsaliyeler.RowHeight = 28;
            viewIrsaliyeler.OptionsView.EnableAppearanceEvenRow = false;
            viewIrsaliyeler.FocusRectStyle = DrawFocusRectStyle.RowFocus;

            tabIrsaliyeler.Controls.Add(gridIrsaliyeler);
            gridIrsaliyeler.BringToFront();

            // Grid Menülerini Ayarla
            SetupGridMenus();

            // Event Handlers
            this.Load += FrmEIslemler_Load;
            this.FormClosing += (s, e) =>
            {
                GridLayoutHelper.SaveLayout(viewFaturalar, this.Name, "viewFaturalar", kapanis: true);
                GridLayoutHelper.SaveLayout(viewIrsaliyeler, this.Name, "viewIrsaliyeler", kapanis: true);
            };
        }

        /// <summary>
        /// Builds one custom popup menu per grid and hooks each view's PopupMenuShowing event.
        /// Column-header menus keep their built-in items, with save and reset added. Other
        /// right-clicks are replaced by the custom menu.
        /// </summary>
        private void SetupGridMenus()
        {
            // 1. E-Fatura Listesi Menüsü
            var menuFatura = new DevExpress.Utils.Menu.DXPopupMenu();
            // Reuses the button handler directly, so the menu refresh also disables the button and
            // shows the loading text.
            menuFatura.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Yenile (F5)", (s, ev) => BtnYenileFatura_Click(null, null)) { ImageOptions = { SvgImage = MenuIconHelper.GetSvgImage("actions/refresh") } });
            // The print title ends with the current date in day.month.year form.
            menuFatura.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Listeyi Yazdır", (s, ev) => GridExportYardimcisi.Yazdir(gridFaturalar, viewFaturalar, "E-Fatura Listesi - " + DateTime.Now.ToString("dd.MM.yyyy"))) { BeginGroup = true, ImageOptions = { SvgImage = MenuIconHelper.GetSvgImage("actions/print") } });
            // The export file name is stamped with the date in yyyyMMdd form, so exports on the
            // same day get the same base name.
            menuFatura.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Dışa Aktar", (s, ev) => GridExportYardimcisi.ExportGrid(gridFaturalar, $"EFaturaListesi_{DateTime.Now:yyyyMMdd}")) { ImageOptions = { SvgImage = MenuIconHelper.GetSvgImage("export/exporttoxlsx") } });
            
            // A manual save passes no kapanis argument, unlike the save done on form closing.
            menuFatura.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Görünümü Kaydet", (s, ev) => 
            { 
                GridLayoutHelper.SaveLayout(viewFaturalar, this.Name, "viewFaturalar"); 
                XtraMessageBox.Show("Görünüm ayarları kaydedildi.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }) { BeginGroup = true, ImageOptions = { SvgImage = MenuIconHelper.GetSvgImage("save/save") } });

            menuFatura.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Görünümü Sıfırla", (s, ev) => 
            { 
                GridLayoutHelper.ResetLayout(viewFaturalar, this.Name, "viewFaturalar"); 
                XtraMessageBox.Show("Görünüm varsayılana sıfırlandı.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }) { ImageOptions = { SvgImage = MenuIconHelper.GetSvgImage("actions/reset") } });

            // This event fires for every context menu the view would show; the branch below
            // decides whether to extend that menu or replace it.
            viewFaturalar.PopupMenuShowing += (s, ev) => {
                // The built-in column menu is kept, and save and reset are added to it. New item
                // objects are created each time the menu opens.
                if (ev.MenuType == GridMenuType.Column && ev.Menu != null) {
                    ev.Menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Görünümü Kaydet", (s1, e1) => 
                    { 
                        GridLayoutHelper.SaveLayout(viewFaturalar, this.Name, "viewFaturalar"); 
                        XtraMessageBox.Show("Görünüm ayarları kaydedildi.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }) { BeginGroup = true, ImageOptions = { SvgImage = MenuIconHelper.GetSvgImage("save/save") } });
                    ev.Menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Görünümü Sıfırla", (s1, e1) => 
                    { 
                        GridLayoutHelper.ResetLayout(viewFaturalar, this.Name, "viewFaturalar"); 
                        XtraMessageBox.Show("Görünüm varsayılana sıfırlandı.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }) { ImageOptions = { SvgImage = MenuIconHelper.GetSvgImage("actions/reset") } });
                    // Returning here keeps the built-in column menu from also being replaced by
                    // the custom menu below.
                    return;
                }
                // This matches clicks on rows, cells, or any spot that is not a column header.
                if (ev.HitInfo.InRow || ev.HitInfo.InRowCell || ev.HitInfo.InColumn == false)
                {
                    // Setting Allow to false suppresses the grid's own menu, so only the custom
                    // menu appears, at the clicked point.
                    ev.Allow = false;
                    MenuIconHelper.ShowMenu(menuFatura, DevExpress.LookAndFeel.UserLookAndFeel.Default, null, gridFaturalar, ev.Point);
                }
            };

            // 2. E-İrsaliye Listesi Menüsü
            var menuIrsaliye = new DevExpress.Utils.Menu.DXPopupMenu();
            // This mirrors the invoice menu for the despatch-advice grid; only the grid, view,
            // titles and layout key differ.
            menuIrsaliye.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Yenile (F5)", (s, ev) => BtnYenileIrsaliye_Click(null, null)) { ImageOptions = { SvgImage = MenuIconHelper.GetSvgImage("actions/refresh") } });
            menuIrsaliye.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Listeyi Yazdır", (s, ev) => GridExportYardimcisi.Yazdir(gridIrsaliyeler, viewIrsaliyeler, "E-İrsaliye Listesi - " + DateTime.Now.ToString("dd.MM.yyyy"))) { BeginGroup = true, ImageOptions = { SvgImage = MenuIconHelper.GetSvgImage("actions/print") } });
            menuIrsaliye.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Dışa Aktar", (s, ev) => GridExportYardimcisi.ExportGrid(gridIrsaliyeler, $"EIrsaliyeListesi_{DateTime.Now:yyyyMMdd}")) { ImageOptions = { SvgImage = MenuIconHelper.GetSvgImage("export/exporttoxlsx") } });
            
            menuIrsaliye.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Görünümü Kaydet", (s, ev) => 
            { 
                GridLayoutHelper.SaveLayout(viewIrsaliyeler, this.Name, "viewIrsaliyeler"); 
                XtraMessageBox.Show("Görünüm ayarları kaydedildi.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }) { BeginGroup = true, ImageOptions = { SvgImage = MenuIconHelper.GetSvgImage("save/save") } });

            menuIrsaliye.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Görünümü Sıfırla", (s, ev) => 
            { 
                GridLayoutHelper.ResetLayout(viewIrsaliyeler, this.Name, "viewIrsaliyeler"); 
                XtraMessageBox.Show("Görünüm varsayılana sıfırlandı.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }) { ImageOptions = { SvgImage = MenuIconHelper.GetSvgImage("actions/reset") } });

            // Same extend-or-replace logic as the invoice view, applied to the despatch-advice
            // view.
            viewIrsaliyeler.PopupMenuShowing += (s, ev) => {
                if (ev.MenuType == GridMenuType.Column && ev.Menu != null) {
                    ev.Menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Görünümü Kaydet", (s1, e1) => 
                    { 
                        GridLayoutHelper.SaveLayout(viewIrsaliyeler, this.Name, "viewIrsaliyeler"); 
                        XtraMessageBox.Show("Görünüm ayarları kaydedildi.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }) { BeginGroup = true, ImageOptions = { SvgImage = MenuIconHelper.GetSvgImage("save/save") } });
                    ev.Menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Görünümü Sıfırla", (s1, e1) => 
                    { 
                        GridLayoutHelper.ResetLayout(viewIrsaliyeler, this.Name, "viewIrsaliyeler"); 
                        XtraMessageBox.Show("Görünüm varsayılana sıfırlandı.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }) { ImageOptions = { SvgImage = MenuIconHelper.GetSvgImage("actions/reset") } });
                    return;
                }
                // Same hit test as the invoice grid: rows, cells, or anything other than a column
                // header get the custom menu.
                if (ev.HitInfo.InRow || ev.HitInfo.InRowCell || ev.HitInfo.InColumn == false)
                {
                    ev.Allow = false;
                    MenuIconHelper.ShowMenu(menuIrsaliye, DevExpress.LookAndFeel.UserLookAndFeel.Default, null, gridIrsaliyeler, ev.Point);
                }
            };
        }


    }
}
