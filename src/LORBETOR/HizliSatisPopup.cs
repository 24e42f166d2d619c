/*
 * Shows a grouped summary of one account's statement lines for a date range in a read-only grid,
 * plus a form type that appears without taking focus. The constructor stores the account ID, name
 * and range, sets the title, and builds the grid menus. Load then calls VerileriGetir before
 * restoring the saved layouts, and FormClosing saves them again. VerileriGetir queries
 * vw_CariEkstre and appends a bold total row. The _layoutYuklendi flag makes sure the layout XML
 * file is read only on the first fetch, not on later refreshes.
 */
using DevExpress.XtraEditors;
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid;
using DevExpress.XtraEditors.Repository;
using System.Data.SqlClient;
using Microsoft.Data.Sqlite;

namespace LORBETOR._4
{
    /// <summary>
    /// A window that can be shown and clicked without becoming the active window, so whichever
    /// window had focus keeps it.
    /// </summary>
    internal class NoFocusPopup : Form
    {
        private const int WM_MOUSEACTIVATE = 0x0021;
        private const int MA_NOACTIVATE = 0x0003;

        /// <summary>
        /// Makes Show() display the window without activating it; the WS_EX_NOACTIVATE style below
        /// covers activation through other paths.
        /// </summary>
        protected override bool ShowWithoutActivation => true;

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x00000080; // WS_EX_TOOLWINDOW (no taskbar, no alt-tab)
                cp.ExStyle |= 0x08000000; // WS_EX_NOACTIVATE
                return cp;
            }
        }

        /// <summary>
        /// Handles clicks on the window.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // Answering WM_MOUSEACTIVATE with MA_NOACTIVATE lets the click reach the window
            // without activating it; returning early keeps the base handler from overriding that
            // result.
            if (m.Msg == WM_MOUSEACTIVATE)
            {
                m.Result = (IntPtr)MA_NOACTIVATE;
                return;
            }
            base.WndProc(ref m);
        }
    }

    public partial class frmHareketOzeti : DevExpress.XtraEditors.XtraForm
    {
        private int _cariID;
        private string _cariAdi;
        private DateTime _baslangic;
        private DateTime _bitis;
        /// <summary>
        /// Becomes true after the first VerileriGetir call, so a refresh through F5 or the menu
        /// does not reapply the XML layout file over changes the user made since.
        /// </summary>
        private bool _layoutYuklendi = false;

        public frmHareketOzeti(int cariID, string cariAdi, DateTime baslangic, DateTime bitis)
        {
            InitializeComponent();
            _cariID = cariID;
            _cariAdi = cariAdi;
            _baslangic = baslangic;
            _bitis = bitis;

            this.Text = $"Hareket Özeti - {_cariAdi} ({_baslangic:dd.MM.yyyy} - {_bitis:dd.MM.yyyy})";

            this.Load += FrmHareketOzeti_Load;
            this.FormClosing += FrmHareketOzeti_FormClosing;

            SetupPopupMenu();
        }

        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.PopupMenu popupOzet;

        /// <summary>
        /// Styles the grid, then builds one popup menu with refresh, print, export, save-layout and
        /// reset-layout items. It also hooks PopupMenuShowing: the grid's own column-header menu
        /// gets save and reset items added, while a right-click on a row, a cell or the empty area
        /// below the rows opens popupOzet at the mouse position.
        /// </summary>
        private void SetupPopupMenu()
        {
            // Rows style
            gvOzet.Appearance.HeaderPanel.Font = new Font("Segoe UI", 9.75f, FontStyle.Bold);
            gvOzet.Appearance.Row.Font = new Font("Segoe UI", 9.75f, FontStyle.Regular);
            gvOzet.RowHeight = 28;
            gvOzet.OptionsView.EnableAppearanceEvenRow = false; // Remove even row background
            gvOzet.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.CellFocus;

            barManager1 = new DevExpress.XtraBars.BarManager();
            // The bar manager is attached to this form so the popup menu has an owner.
            barManager1.Form = this;
            popupOzet = new DevExpress.XtraBars.PopupMenu(barManager1);

            var btnYenile = new DevExpress.XtraBars.BarButtonItem(barManager1, "Yenile (F5)");
            btnYenile.ImageOptions.ImageUri.Uri = "Refresh";
            // If loading the SVG icon throws, the error is swallowed and the ImageUri set above
            // stays as the item's image, so a missing icon never stops the menu from being built.
            try { btnYenile.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/refresh"); } catch { }
            btnYenile.ItemClick += (s, e) => VerileriGetir();

            var btnYazdir = new DevExpress.XtraBars.BarButtonItem(barManager1, "Yazdır");
            btnYazdir.ImageOptions.ImageUri.Uri = "Print";
            try { btnYazdir.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/print"); } catch { }
            btnYazdir.ItemClick += (s, e) => GridExportYardimcisi.Yazdir(gcOzet, gvOzet, _cariAdi + " Özeti - Tarih: " + DateTime.Now.ToString("dd.MM.yyyy"));

            var btnDisariAktar = new DevExpress.XtraBars.BarButtonItem(barManager1, "Dışa Aktar");
            btnDisariAktar.ImageOptions.ImageUri.Uri = "ExportToXLSX";
            try { btnDisariAktar.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("export/exporttoxlsx"); } catch { }
            // Spaces in the account name become underscores in the suggested file name, which ends
            // with the current date as yyyyMMdd.
            btnDisariAktar.ItemClick += (s, e) => GridExportYardimcisi.ExportGrid(gcOzet, $"{_cariAdi.Replace(" ", "_")}_Ozet_{DateTime.Now:yyyyMMdd}");

            var btnGorunumuKaydet = new DevExpress.XtraBars.BarButtonItem(barManager1, "Görünümü Kaydet");
            MenuIconHelper.SetBarIcon(btnGorunumuKaydet, "save");
            btnGorunumuKaydet.ItemClick += (s, e) => {
                GridLayoutHelper.SaveLayout(gvOzet, this.Name, "gvOzet");
                DevExpress.XtraEditors.XtraMessageBox.Show("Görünüm ayarları kaydedildi.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
            };

            var btnGorunumuSifirla = new DevExpress.XtraBars.BarButtonItem(barManager1, "Görünümü Sıfırla");
            MenuIconHelper.SetBarIcon(btnGorunumuSifirla, "reset");
            btnGorunumuSifirla.ItemClick += (s, e) => {
                GridLayoutHelper.ResetLayout(gvOzet, this.Name, "gvOzet");
                DevExpress.XtraEditors.XtraMessageBox.Show("Görünüm varsayılana sıfırlandı.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
            };

            popupOzet.AddItems(new DevExpress.XtraBars.BarItem[] { btnYenile, btnYazdir, btnDisariAktar, btnGorunumuKaydet, btnGorunumuSifirla });

            gvOzet.PopupMenuShowing += (s, e) => {
                if (e.MenuType == DevExpress.XtraGrid.Views.Grid.GridMenuType.Column && e.Menu != null)
                {
                    // These items are created fresh each time the column menu opens. They call the
                    // same helpers as the bar buttons above.
                    var itemKaydet = new DevExpress.Utils.Menu.DXMenuItem("Görünümü Kaydet", (s1, ev1) => {
                        GridLayoutHelper.SaveLayout(gvOzet, this.Name, "gvOzet");
                        DevExpress.XtraEditors.XtraMessageBox.Show("Görünüm ayarları kaydedildi.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }) { BeginGroup = true };
                    MenuIconHelper.SetIcon(itemKaydet, "save");

                    var itemSifirla = new DevExpress.Utils.Menu.DXMenuItem("Görünümü Sıfırla", (s1, ev1) => {
                        GridLayoutHelper.ResetLayout(gvOzet, this.Name, "gvOzet");
                        DevExpress.XtraEditors.XtraMessageBox.Show("Görünüm varsayılana sıfırlandı.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    });
                    MenuIconHelper.SetIcon(itemSifirla, "reset");

                    e.Menu.Items.Add(itemKaydet);
                    e.Menu.Items.Add(itemSifirla);
                }
                else if (e.HitInfo.InRow || e.HitInfo.InRowCell || e.HitInfo.HitTest == DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitTest.EmptyRow)
                {
                    MenuIconHelper.ShowPopup(popupOzet, Control.MousePosition);
                }
            };

            gvOzet.OptionsSelection.EnableAppearanceFocusedCell = false; // Remove focused cell highlight
        }

        private void FrmHareketOzeti_Load(object sender, EventArgs e)
        {
            // Data is bound first so the grid has its columns before the saved layouts are applied
            // to them.
            VerileriGetir();
            GridLayoutHelper.RestoreAllLayouts(this, this.Name);
        }

        /// <summary>
        /// Groups the account's statement lines in the range by description and unit price, summing
        /// quantity and Borc+Alacak. Lines whose upper-cased description contains TAHSİLAT or
        /// ÖDEME, or starts with DÖNEM, are excluded. It then appends a total row, binds the table,
        /// formats columns and hooks the row styling. Any failure is shown in a message box and
        /// leaves the grid as it was.
        /// </summary>
        private void VerileriGetir()
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    // Grand Total for filtered list
                    string query = @"
                        SELECT 
                            [Açıklama], 
                            [B.Fiyat] AS [Birim Fiyat], 
                            SUM([Adet]) AS Miktar, 
                            SUM([Borc] + [Alacak]) AS [Toplam Tutar]
                        FROM vw_CariEkstre
                        WHERE CariID = @cariID AND Tarih >= @start AND Tarih <= @end
                        AND UPPER([Açıklama]) NOT LIKE '%TAHSİLAT%' 
                        AND UPPER([Açıklama]) NOT LIKE '%ÖDEME%' 
                        AND UPPER([Açıklama]) NOT LIKE 'DÖNEM%'
                        GROUP BY [Açıklama], [B.Fiyat]
                        ORDER BY [Açıklama] ASC
                    ";

                    SqlDataAdapter da = new SqlDataAdapter(query, conn);
                    da.SelectCommand.Parameters.AddWithValue("@cariID", _cariID);
                    da.SelectCommand.Parameters.AddWithValue("@start", _baslangic.Date);
                    // The end bound is the last tick of the end day, so rows stamped at any time
                    // on that day are included; the start bound is midnight of the start day.
                    da.SelectCommand.Parameters.AddWithValue("@end", _bitis.Date.AddDays(1).AddTicks(-1));

                    DataTable dt = new DataTable();
                    da.Fill(dt);

                    // Grand totals skip NULL sums. For example, groups with Miktar 2, NULL and 3
                    // give 5.
                    decimal grandMiktar = 0;
                    decimal grandToplam = 0;
                    foreach (DataRow r in dt.Rows)
                    {
                        if (r["Miktar"] != DBNull.Value) grandMiktar += Convert.ToDecimal(r["Miktar"]);
                        if (r["Toplam Tutar"] != DBNull.Value) grandToplam += Convert.ToDecimal(r["Toplam Tutar"]);
                    }

                    DataRow totalRow = dt.NewRow();
                    totalRow["Açıklama"] = "FİLTRE TOPLAMI";
                    // A total that is zero or negative is left unset, so the cell shows empty
                    // (DBNull) rather than 0.
                    if (grandMiktar > 0) totalRow["Miktar"] = grandMiktar;
                    if (grandToplam > 0) totalRow["Toplam Tutar"] = grandToplam;
                    // The total row is added after the ORDER BY result, so it sits last; turning
                    // off sorting below keeps it there.
                    dt.Rows.Add(totalRow);

                    gcOzet.DataSource = dt;

                    // Columns exist only once the DataSource has been set; each column is looked
                    // up by name and skipped if absent.
                    if (gvOzet.Columns.Count > 0)
                    {
                        if (gvOzet.Columns["Miktar"] != null)
                        {
                            gvOzet.Columns["Miktar"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                            // "0.##" drops trailing zeros: 3.50 shows as 3.5 and 4 shows as 4.
                            gvOzet.Columns["Miktar"].DisplayFormat.FormatString = "0.##";
                        }
                        if (gvOzet.Columns["Birim Fiyat"] != null)
                        {
                            gvOzet.Columns["Birim Fiyat"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                            gvOzet.Columns["Birim Fiyat"].DisplayFormat.FormatString = "N2";
                        }
                        if (gvOzet.Columns["Toplam Tutar"] != null)
                        {
                            gvOzet.Columns["Toplam Tutar"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                            gvOzet.Columns["Toplam Tutar"].DisplayFormat.FormatString = "N2";
                        }

                        gvOzet.OptionsCustomization.AllowSort = false;
                        gvOzet.OptionsView.ShowGroupPanel = false;
                        gvOzet.OptionsView.ShowFooter = false;
                    }

                    // The file under CommonApplicationData is read at most once per form instance.
                    // A missing file is skipped, any load error is ignored, and the flag is still
                    // set.
                    if (!_layoutYuklendi)
                    {
                        string dizin = Path.Combine(
                            Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                            "VELRELOR", "Layouts");
                        string fileLayout = Path.Combine(dizin, "frmHareketOzeti.xml");
                        if (File.Exists(fileLayout))
                        {
                            try { gvOzet.RestoreLayoutFromXml(fileLayout); } catch { }
                        }
                        _layoutYuklendi = true;
                    }

                    gvOzet.RowCellStyle += GvOzet_RowCellStyle;
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show("Özet bilgileri getirilirken bir hata oluştu:\n" + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Finds the total row by comparing its Açıklama value with "FİLTRE TOPLAMI", so any row
        /// with exactly that description gets the blue, bold style.
        /// </summary>
        private void GvOzet_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            var view = sender as GridView;
            if (view == null) return;

            var aciklamaVal = view.GetRowCellValue(e.RowHandle, "Açıklama")?.ToString();
            if (aciklamaVal == "FİLTRE TOPLAMI")
            {
                e.Appearance.BackColor = Color.LightSteelBlue;
                e.Appearance.Font = new Font(e.Appearance.Font, FontStyle.Bold);
            }
        }

        private void FrmHareketOzeti_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Saves the layouts on every close, whatever the close reason; kapanis marks the save
            // as coming from closing.
            GridLayoutHelper.SaveAllLayouts(this, this.Name, kapanis: true);
        }
    }
}
