/*
 * Lists payment-promise reminders whose promise date falls in a chosen range, joining each
 * reminder to its customer and showing that customer's current balance computed from all of their
 * account movements. The quick range buttons only set the two date pickers and then press the
 * filter button, so every path to the data goes through ListeyiDoldur. The grid is made editable
 * solely so the unbound delete-button column responds; every data column is locked again after
 * each reload. Editing opens frmTahsilatGunuAl and deleting runs a direct DELETE, and both reload
 * the list and set isDataChanged, which makes the form close with DialogResult.OK. Saved grid
 * layouts are restored after the first load and saved again when the form closes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Microsoft.Data.Sqlite;
using System.Drawing;

using DevExpress.XtraGrid.Columns;
using System.Data.SqlClient;

using DevExpress.XtraBars;
using DevExpress.Utils.Menu;

namespace LORBETOR._4
{
    /// <summary>
    /// Form that is meant to be shown as a dialog: a caller can check for DialogResult.OK after it
    /// closes to learn whether any reminder was edited or deleted.
    /// </summary>
    public class frmTahsilatGunleriListesi : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Set after a successful edit or delete; OnFormClosing reads it to decide the dialog
        /// result.
        /// </summary>
        private bool isDataChanged = false;

        /// <summary>
        /// Set to true at the end of OnLoad, once the list is filled and the saved layouts are
        /// restored.
        /// </summary>
        private bool isLayoutLoaded = false;
        /// <summary>
        /// Repository editor behind the unbound "SilCol" column; the menu's "Sil" item in
        /// InitializeDevExpressMenus is a separate local variable with the same name.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit btnSil;

        private BarManager barManager1;
        private PopupMenu popupHatirlatmalar;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.PanelControl pnlUst;
        private DevExpress.XtraEditors.DateEdit dtpBaslangic;
        private DevExpress.XtraEditors.DateEdit dtpBitis;
        private DevExpress.XtraEditors.SimpleButton btnListele;
        private DevExpress.XtraEditors.SimpleButton btnBugun;
        private DevExpress.XtraEditors.SimpleButton btnBuHafta;
        private DevExpress.XtraEditors.SimpleButton btnBuAy;
        private DevExpress.XtraEditors.SimpleButton btnTumu;
        private DevExpress.XtraEditors.LabelControl lblHizliAra;
        private DevExpress.XtraEditors.TextEdit txtHizliAra;
        private GridControl gcHatirlatmalar;
        private GridView gvHatirlatmalar;

        public frmTahsilatGunleriListesi()
        {
            InitializeComponent();

            // BUTON OLAYLARI: Tarih filtreleri
            btnListele.Click += BtnListele_Click;
            txtHizliAra.TextChanged += TxtHizliAra_TextChanged;

            // Start is today at midnight; the end's time of day does not matter because
            // ListeyiDoldur extends it to 23:59:59 of the same day.
            btnBugun.Click += (s, e) => {
                dtpBaslangic.DateTime = DateTime.Today;
                dtpBitis.DateTime = DateTime.Now;
                btnListele.PerformClick();
            };

            btnBuHafta.Click += (s, e) => {
                int gunSayisi = 7;
                // Days elapsed since Monday, given that DayOfWeek numbers Sunday as 0: Wednesday
                // (3) gives (7 + 2) % 7 = 2, so the start moves back to Monday, and Sunday (0)
                // gives (7 - 1) % 7 = 6, back to the previous Monday.
                int haftaninBasi = (gunSayisi + ((int)DateTime.Now.DayOfWeek - 1)) % 7;
                dtpBaslangic.DateTime = DateTime.Now.AddDays(-1 * haftaninBasi).Date;
                dtpBitis.DateTime = DateTime.Now;
                btnListele.PerformClick();
            };

            btnBuAy.Click += (s, e) => {
                dtpBaslangic.DateTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
                dtpBitis.DateTime = DateTime.Now;
                btnListele.PerformClick();
            };

            btnTumu.Click += (s, e) => {
                // Fixed bounds; reminders dated before 2000-01-01 or after 2099-01-01 23:59:59 are
                // not listed.
                dtpBaslangic.DateTime = new DateTime(2000, 1, 1);
                dtpBitis.DateTime = new DateTime(2099, 1, 1);
                btnListele.PerformClick();
            };

            // Initial range is the first day of the current month through 2099-01-01, so the first
            // load in OnLoad shows this month's reminders and all later ones.
            dtpBaslangic.DateTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            dtpBitis.DateTime = new DateTime(2099, 1, 1);

            // Editable is switched back to true further down; the later assignment is the one in
            // effect.
            gvHatirlatmalar.OptionsBehavior.Editable = false;
            gvHatirlatmalar.OptionsView.ShowGroupPanel = false;
            gvHatirlatmalar.OptionsView.ColumnAutoWidth = true;
            gvHatirlatmalar.OptionsFind.AlwaysVisible = false;

            gvHatirlatmalar.Appearance.Row.Font = new Font("Tahoma", 11.25f, FontStyle.Regular, GraphicsUnit.Point);
            gvHatirlatmalar.Appearance.HeaderPanel.Font = new Font("Tahoma", 11.25f, FontStyle.Bold, GraphicsUnit.Point);
            gvHatirlatmalar.RowHeight = 35;

            gvHatirlatmalar.CustomDrawCell += GvHatirlatmalar_CustomDrawCell;
            gvHatirlatmalar.RowStyle += GvHatirlatmalar_RowStyle;
            gvHatirlatmalar.DoubleClick += GvHatirlatmalar_DoubleClick;

            // Builds the row popup and the header-menu handler; it does not depend on the btnSil
            // field created below, because the menu uses its own local item.
            InitializeDevExpressMenus();
            btnSil = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            btnSil.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            btnSil.Buttons[0].Kind = DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph;
            btnSil.Buttons[0].Caption = "✖";
            // Acts on the focused row, which relies on the clicked row becoming focused when the
            // button editor opens on mouse down.
            btnSil.ButtonClick += (s, ev) => 
            { 
                if (gvHatirlatmalar.FocusedRowHandle >= 0) 
                { 
                    Sil(gvHatirlatmalar.FocusedRowHandle); 
                } 
            };
            // The editor must be registered in the grid's repository before ListeyiDoldur assigns
            // it to the "SilCol" column.
            gcHatirlatmalar.RepositoryItems.Add(btnSil);
            // Replaces the Tahoma fonts assigned earlier; these Segoe UI fonts are the ones the
            // grid ends up using.
            gvHatirlatmalar.Appearance.Row.Font = new System.Drawing.Font("Segoe UI", 11.25F);
            gvHatirlatmalar.Appearance.HeaderPanel.Font = new System.Drawing.Font("Segoe UI", 11.25F, FontStyle.Bold);
            gvHatirlatmalar.OptionsView.EnableAppearanceEvenRow = true;
            gvHatirlatmalar.OptionsSelection.EnableAppearanceFocusedCell = false;
            gvHatirlatmalar.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.CellFocus;
            
            // Required so the delete button can be clicked; ListeyiDoldur turns AllowEdit off for
            // every other column, so only "SilCol" takes an editor.
            gvHatirlatmalar.OptionsBehavior.Editable = true;
            gvHatirlatmalar.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.MouseDown;
        }
        /// <summary>
        /// Creates the BarManager-backed popup used for right-clicks on rows, and hooks
        /// PopupMenuShowing to choose between adding layout items to the grid's own header menu and
        /// showing that popup.
        /// </summary>
        private void InitializeDevExpressMenus()
        {
            barManager1 = new BarManager();
            barManager1.Form = this;
            popupHatirlatmalar = new PopupMenu(barManager1);

            DevExpress.XtraBars.BarButtonItem btnDuzenle = new DevExpress.XtraBars.BarButtonItem(barManager1, "Düzenle");
            btnDuzenle.ImageOptions.ImageUri.Uri = "Edit";
            btnDuzenle.ItemClick += (s, e) =>
            {
                if (gvHatirlatmalar.FocusedRowHandle >= 0)
                    Duzenle(gvHatirlatmalar.FocusedRowHandle);
            };

            // Local item that shadows the btnSil field; it goes through the same Sil path,
            // including the status check and confirmation.
            DevExpress.XtraBars.BarButtonItem btnSil = new DevExpress.XtraBars.BarButtonItem(barManager1, "Sil");
            btnSil.ImageOptions.ImageUri.Uri = "Delete";
            btnSil.ItemClick += (s, e) =>
            {
                if (gvHatirlatmalar.FocusedRowHandle >= 0)
                    Sil(gvHatirlatmalar.FocusedRowHandle);
            };

            DevExpress.XtraBars.BarButtonItem btnYenile = new DevExpress.XtraBars.BarButtonItem(barManager1, "Yenile");
            btnYenile.ImageOptions.ImageUri.Uri = "Refresh";
            // Reloads with whatever dates the pickers currently hold.
            btnYenile.ItemClick += (s, e) => ListeyiDoldur();

            DevExpress.XtraBars.BarButtonItem btnYazdir = new DevExpress.XtraBars.BarButtonItem(barManager1, "Listeyi Yazdır");
            btnYazdir.ImageOptions.ImageUri.Uri = "Print";
            btnYazdir.ItemClick += (s, e) => GridExportYardimcisi.Yazdir(gcHatirlatmalar, gvHatirlatmalar, "Hatırlatmalar Listesi - Tarih: " + System.DateTime.Now.ToString("dd.MM.yyyy"));

            DevExpress.XtraBars.BarButtonItem btnExport = new DevExpress.XtraBars.BarButtonItem(barManager1, "Listeyi Dışa Aktar");
            btnExport.ImageOptions.ImageUri.Uri = "ExportFile";
            // The exported file name ends with the current date in yyyyMMdd form.
            btnExport.ItemClick += (s, e) => GridExportYardimcisi.ExportGrid(gcHatirlatmalar, $"PlanListesi_{DateTime.Now:yyyyMMdd}");

            DevExpress.XtraBars.BarButtonItem btnSaveLayout = new DevExpress.XtraBars.BarButtonItem(barManager1, "Görünümü Kaydet");
            MenuIconHelper.SetBarIcon(btnSaveLayout, "save");
            btnSaveLayout.ItemClick += (s, e) => 
            {
                // Layouts are keyed by the form's Name, so the same key is used by
                // RestoreAllLayouts in OnLoad and by SaveAllLayouts in OnFormClosing.
                GridLayoutHelper.SaveLayout(gvHatirlatmalar, this.Name, null);
                DevExpress.XtraEditors.XtraMessageBox.Show("Görünüm kaydedildi.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
            };

            DevExpress.XtraBars.BarButtonItem btnResetLayout = new DevExpress.XtraBars.BarButtonItem(barManager1, "Görünümü Sıfırla");
            MenuIconHelper.SetBarIcon(btnResetLayout, "reset");
            btnResetLayout.ItemClick += (s, e) => 
            {
                GridLayoutHelper.ResetLayout(gvHatirlatmalar, this.Name, null);
                DevExpress.XtraEditors.XtraMessageBox.Show("Görünüm varsayılana sıfırlandı. Ekranı kapatıp açtığınızda standart görünüm geçerli olacaktır.", "Görünüm Sıfırlandı", MessageBoxButtons.OK, MessageBoxIcon.Information);
            };

            popupHatirlatmalar.AddItems(new BarItem[] {
                btnDuzenle,
                btnSil,
                btnYenile,
                btnYazdir,
                btnExport,
                btnSaveLayout,
                btnResetLayout
            });

            // Column-header menus get Save and Reset items appended to the grid's built-in menu;
            // right-clicks on a row move focus to that row first, while a right-click on the empty
            // area leaves focus unchanged, so Edit and Delete there act on whichever row was
            // already focused, if any.
            gvHatirlatmalar.PopupMenuShowing += (s, e) =>
            {
                if (e.MenuType == GridMenuType.Column && e.Menu != null)
                {
                    DevExpress.Utils.Menu.DXMenuItem btnGrdSave = new DevExpress.Utils.Menu.DXMenuItem("Görünümü Kaydet", (s1, e1) => 
                    {
                        GridLayoutHelper.SaveLayout(gvHatirlatmalar, this.Name, null);
                        DevExpress.XtraEditors.XtraMessageBox.Show("Görünüm kaydedildi.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }) { BeginGroup = true };
                    MenuIconHelper.SetIcon(btnGrdSave, "save");

                    DevExpress.Utils.Menu.DXMenuItem btnGrdReset = new DevExpress.Utils.Menu.DXMenuItem("Görünümü Sıfırla", (s1, e1) => 
                    {
                        GridLayoutHelper.ResetLayout(gvHatirlatmalar, this.Name, null);
                        DevExpress.XtraEditors.XtraMessageBox.Show("Görünüm varsayılana sıfırlandı.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    });
                    MenuIconHelper.SetIcon(btnGrdReset, "reset");

                    e.Menu.Items.Add(btnGrdSave);
                    e.Menu.Items.Add(btnGrdReset);
                }
                else if (e.HitInfo.InRow || e.HitInfo.InRowCell || e.HitInfo.HitTest == DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitTest.EmptyRow)
                {
                    if (e.HitInfo.InRow || e.HitInfo.InRowCell)
                    {
                        gvHatirlatmalar.FocusedRowHandle = e.HitInfo.RowHandle;
                    }
                    MenuIconHelper.ShowPopup(popupHatirlatmalar, Control.MousePosition);
                }
            };
        }

        /// <summary>
        /// The list is filled before layouts are restored, so the saved layout is applied to the
        /// columns that the data binding has just created.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            ListeyiDoldur();
            GridLayoutHelper.RestoreAllLayouts(this, this.Name);
            isLayoutLoaded = true;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Layouts are saved on every close, whether or not any data changed.
            GridLayoutHelper.SaveAllLayouts(this, this.Name, kapanis: true);

            if (isDataChanged)
            {
                // Lets the caller that opened this form with ShowDialog know it should refresh its
                // own data.
                this.DialogResult = DialogResult.OK;
            }
            base.OnFormClosing(e);
        }

        private void BtnListele_Click(object sender, EventArgs e) => ListeyiDoldur();

        private void TxtHizliAra_TextChanged(object sender, EventArgs e)
        {
            // Uses the grid's find filter, which matches the typed text against the grid's
            // displayed columns while the search panel itself stays hidden.
            if (gvHatirlatmalar != null)
                gvHatirlatmalar.ApplyFindFilter(txtHizliAra.Text);
        }

        /// <summary>
        /// Opens a new connection on each call and rebinds the grid to a fresh DataTable; the
        /// balance column sums the customer's CariHareketler rows with 'Borç' counted positive,
        /// 'Alacak' negative and any other type as 0, and ISNULL turns a customer with no movements
        /// into 0, so Borç 500 plus Alacak 200 gives 300.
        /// </summary>
        private void ListeyiDoldur()
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    
                    string sorgu = @"
                        SELECT 
                            h.HatirlatmaID,
                            c.CariID,
                            c.CariKodu,
                            c.CariTipi AS Tipi,
                            c.AdSoyad AS [Müşteri Adı],
                            c.Telefon,
                            ISNULL((SELECT SUM(CASE WHEN IslemTipi = 'Borç' THEN Tutar WHEN IslemTipi = 'Alacak' THEN -Tutar ELSE 0 END) 
                                    FROM CariHareketler WHERE CariID = c.CariID), 0) AS [Güncel Bakiye],
                            h.AlinacakTutar AS [Tutar],
                            h.TaahhutTarihi AS [Tarih],
                            h.Durum
                        FROM CariHatirlatmalar h
                        INNER JOIN Cariler c ON h.CariID = c.CariID
                        WHERE h.TaahhutTarihi >= @Baslangic AND h.TaahhutTarihi <= @Bitis
                        ORDER BY h.TaahhutTarihi ASC";
                    
                    SqlCommand cmd = new SqlCommand(sorgu, conn);
                    // Both pickers are reduced to whole days and the range is inclusive: a start
                    // of the 5th at 14:30 becomes the 5th at 00:00:00, and an end of the 12th
                    // becomes the 12th at 23:59:59.
                    DateTime baslangic = new DateTime(dtpBaslangic.DateTime.Year, dtpBaslangic.DateTime.Month, dtpBaslangic.DateTime.Day, 0, 0, 0);
                    DateTime bitis = new DateTime(dtpBitis.DateTime.Year, dtpBitis.DateTime.Month, dtpBitis.DateTime.Day, 23, 59, 59);
                    
                    cmd.Parameters.AddWithValue("@Baslangic", baslangic);
                    cmd.Parameters.AddWithValue("@Bitis", bitis);
                    
                    using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                    {
                        DataTable dt = new DataTable();
                        da.Fill(dt);
                        // Binding a new DataTable makes the grid create its columns from the
                        // table's columns, named after the query's aliases such as "Güncel Bakiye"
                        // and "Tarih".
                        gcHatirlatmalar.DataSource = dt;
                        
                        // When the query returns no rows, hiding the ID, number and date
                        // formatting and adding the delete column are all skipped for this call.
                        if(dt.Rows.Count > 0 && gvHatirlatmalar.Columns["HatirlatmaID"] != null)
                        {
                            gvHatirlatmalar.Columns["HatirlatmaID"].Visible = false;
                            
                            if (gvHatirlatmalar.Columns["Güncel Bakiye"] != null)
                            {
                                gvHatirlatmalar.Columns["Güncel Bakiye"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                                gvHatirlatmalar.Columns["Güncel Bakiye"].DisplayFormat.FormatString = "N2";
                            }
                            if (gvHatirlatmalar.Columns["Tutar"] != null)
                            {
                                gvHatirlatmalar.Columns["Tutar"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                                gvHatirlatmalar.Columns["Tutar"].DisplayFormat.FormatString = "N2";
                            }
                            if (gvHatirlatmalar.Columns["Tarih"] != null)
                            {
                                gvHatirlatmalar.Columns["Tarih"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                                gvHatirlatmalar.Columns["Tarih"].DisplayFormat.FormatString = "dd.MM.yyyy HH:mm";
                            }

                            // Checked by field name so repeated reloads add the delete column only
                            // once; it is unbound with no value of its own and exists only to show
                            // the button.
                            if (gvHatirlatmalar.Columns["SilCol"] == null)
                            {
                                DevExpress.XtraGrid.Columns.GridColumn col = gvHatirlatmalar.Columns.AddVisible("SilCol", "Sil");
                                col.UnboundDataType = typeof(string);
                                col.ColumnEdit = btnSil;
                                col.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
                                // Setting the index to the column count places the button column
                                // after every other visible column.
                                col.VisibleIndex = gvHatirlatmalar.Columns.Count; 
                                col.Width = 40;
                                col.OptionsColumn.FixedWidth = true;
                                col.OptionsColumn.AllowEdit = true;
                            }

                            // Locks every data column so that making the view editable only lets
                            // the delete button through.
                            foreach (GridColumn c in gvHatirlatmalar.Columns)
                            {
                                if (c.FieldName != "SilCol")
                                    c.OptionsColumn.AllowEdit = false; 
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while connecting, querying or configuring columns is reported in a
                // message box, and the method returns without rethrowing.
                MessageBox.Show("Hatırlatmalar getirilirken hata: " + ex.Message);
            }
        }

        /// <summary>
        /// Colors the balance and amount cells: a negative value is drawn in bold crimson and a
        /// positive one in bold dark green, while zero and values that do not parse as decimal keep
        /// the default look.
        /// </summary>
        private void GvHatirlatmalar_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            if (e.Column.FieldName == "Güncel Bakiye" || e.Column.FieldName == "Tutar")
            {
                if (e.CellValue != null && decimal.TryParse(e.CellValue.ToString(), out decimal val))
                {
                    if (val < 0) 
                    {
                        e.Appearance.ForeColor = System.Drawing.Color.Crimson;
                        e.Appearance.Font = new System.Drawing.Font(e.Appearance.Font, System.Drawing.FontStyle.Bold);
                    }
                    else if (val > 0) 
                    {
                        e.Appearance.ForeColor = System.Drawing.Color.DarkGreen;
                        e.Appearance.Font = new System.Drawing.Font(e.Appearance.Font, System.Drawing.FontStyle.Bold);
                    }
                }
            }
        }

        /// <summary>
        /// Reminders with Durum exactly "Iptal" or "Ödendi" are drawn in gray with strikeout; the
        /// comparison is exact and case-sensitive, so other spellings keep the normal style.
        /// </summary>
        private void GvHatirlatmalar_RowStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowStyleEventArgs e)
        {
            GridView view = sender as GridView;
            if (e.RowHandle >= 0)
            {
                object durumObj = view.GetRowCellValue(e.RowHandle, "Durum");
                if (durumObj != null)
                {
                    string durum = durumObj.ToString();
                    if (durum == "Iptal" || durum == "Ödendi")
                    {
                        e.Appearance.ForeColor = System.Drawing.Color.DimGray;
                        e.Appearance.Font = new System.Drawing.Font(e.Appearance.Font, System.Drawing.FontStyle.Strikeout);
                    }
                }
            }
        }

        private void GvHatirlatmalar_DoubleClick(object sender, EventArgs e)
        {
            // Negative handles belong to special rows such as group rows, which have no reminder
            // behind them.
            if (gvHatirlatmalar.FocusedRowHandle >= 0)
            {
                Duzenle(gvHatirlatmalar.FocusedRowHandle);
            }
        }

        /// <summary>
        /// Reads the hidden HatirlatmaID and the CariID from the query's result row and opens the
        /// edit dialog for that customer and reminder; the list reloads and isDataChanged is set
        /// only if the dialog returns OK.
        /// </summary>
        private void Duzenle(int rowHandle)
        {
            int hatirlatmaId = Convert.ToInt32(gvHatirlatmalar.GetRowCellValue(rowHandle, "HatirlatmaID"));
            int cariId = Convert.ToInt32(gvHatirlatmalar.GetRowCellValue(rowHandle, "CariID"));
            
            using (frmTahsilatGunuAl frm = new frmTahsilatGunuAl(cariId, hatirlatmaId))
            {
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    ListeyiDoldur();
                    isDataChanged = true;
                }
            }
        }

        /// <summary>
        /// Only reminders whose Durum is "Bekliyor" may be deleted; a SQL NULL status comes back as
        /// DBNull, whose text is empty, so it is blocked as well.
        /// </summary>
        private void Sil(int rowHandle)
        {
            object durumObj = gvHatirlatmalar.GetRowCellValue(rowHandle, "Durum");
            if (durumObj != null && durumObj.ToString() != "Bekliyor")
            {
                MessageBox.Show("Sadece 'Bekliyor' durumundaki hatırlatmalar silinebilir. Tahsil edilen veya iptal edilen kayıtlar silinemez.", "Hata", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // After confirmation the row is removed permanently with a parameterized DELETE on its
            // HatirlatmaID, and then the list is reloaded with the same date range.
            if (MessageBox.Show("Seçili kayıt kalıcı olarak silinecek. Emin misiniz?", "Silme Onayı", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                int id = Convert.ToInt32(gvHatirlatmalar.GetRowCellValue(rowHandle, "HatirlatmaID"));
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    string sorgu = "DELETE FROM CariHatirlatmalar WHERE HatirlatmaID=@HatirlatmaID";
                    SqlCommand cmd = new SqlCommand(sorgu, conn);
                    cmd.Parameters.AddWithValue("@HatirlatmaID", id);
                    cmd.ExecuteNonQuery();
                }
                ListeyiDoldur();
                // Marks the form so it closes with DialogResult.OK.
                isDataChanged = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Standard designer disposal: the components container is disposed only when disposing
            // is true and the container exists.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Form Bileşenlerinin Kodla Yazilabilmesi
        /// <summary>
        /// Tasarimci destegi icin gerekli metot - bu metodun 
        /// icerigini kod duzenleyici ile degistirmeyin.
        /// </summary>
        private void InitializeComponent()
        {
            pnlUst = new DevExpress.XtraEditors.PanelControl();
            txtHizliAra = new DevExpress.XtraEditors.TextEdit();
            lblHizliAra = new DevExpress.XtraEditors.LabelControl();
            btnTumu = new DevExpress.XtraEditors.SimpleButton();
            btnBuAy = new DevExpress.XtraEditors.SimpleButton();
            btnBuHafta = new DevExpress.XtraEditors.SimpleButton();
            btnBugun = new DevExpress.XtraEditors.SimpleButton();
            btnListele = new DevExpress.XtraEditors.SimpleButton();
            dtpBitis = new DevExpress.XtraEditors.DateEdit();
            dtpBaslangic = new DevExpress.XtraEditors.DateEdit();
            gcHatirlatmalar = new DevExpress.XtraGrid.GridControl();
            gvHatirlatmalar = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)pnlUst).BeginInit();
            pnlUst.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)txtHizliAra.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dtpBitis.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dtpBitis.Properties.CalendarTimeProperties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dtpBaslangic.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dtpBaslangic.Properties.CalendarTimeProperties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gcHatirlatmalar).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gvHatirlatmalar).BeginInit();
            SuspendLayout();
            // 
            // pnlUst
            // 
            pnlUst.Controls.Add(txtHizliAra);
            pnlUst.Controls.Add(lblHizliAra);
            pnlUst.Controls.Add(btnTumu);
            pnlUst.Controls.Add(btnBuAy);
            pnlUst.Controls.Add(btnBuHafta);
            pnlUst.Controls.Add(btnBugun);
            pnlUst.Controls.Add(btnListele);
            pnlUst.Controls.Add(dtpBitis);
            pnlUst.Controls.Add(dtpBaslangic);
            pnlUst.Dock = System.Windows.Forms.DockStyle.Top;
            pnlUst.Location = new System.Drawing.Point(0, 0);
            pnlUst.Name = "pnlUst";
            pnlUst.Size = new System.Drawing.Size(1000, 60);
            pnlUst.TabIndex = 0;
            // 
            // txtHizliAra
            // 
            txtHizliAra.Location = new System.Drawing.Point(704, 17);
            txtHizliAra.Name = "txtHizliAra";
            txtHizliAra.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 11.25F);
            txtHizliAra.Properties.Appearance.Options.UseFont = true;
            txtHizliAra.Size = new System.Drawing.Size(262, 26);
            txtHizliAra.TabIndex = 8;
            // 
            // lblHizliAra
            // 
            lblHizliAra.Appearance.Font = new System.Drawing.Font("Segoe UI", 11.25F);
            lblHizliAra.Appearance.Options.UseFont = true;
            lblHizliAra.Location = new System.Drawing.Point(636, 20);
            lblHizliAra.Name = "lblHizliAra";
            lblHizliAra.Size = new System.Drawing.Size(59, 20);
            lblHizliAra.TabIndex = 7;
            lblHizliAra.Text = "Hızlı Ara:";
            // 
            // btnTumu
            // 
            btnTumu.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            btnTumu.Appearance.Options.UseFont = true;
            btnTumu.Location = new System.Drawing.Point(553, 15);
            btnTumu.Name = "btnTumu";
            btnTumu.Size = new System.Drawing.Size(65, 30);
            btnTumu.TabIndex = 6;
            btnTumu.Text = "Tümü";
            // 
            // btnBuAy
            // 
            btnBuAy.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            btnBuAy.Appearance.Options.UseFont = true;
            btnBuAy.Location = new System.Drawing.Point(482, 15);
            btnBuAy.Name = "btnBuAy";
            btnBuAy.Size = new System.Drawing.Size(65, 30);
            btnBuAy.TabIndex = 5;
            btnBuAy.Text = "Bu Ay";
            // 
            // btnBuHafta
            // 
            btnBuHafta.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            btnBuHafta.Appearance.Options.UseFont = true;
            btnBuHafta.Location = new System.Drawing.Point(401, 15);
            btnBuHafta.Name = "btnBuHafta";
            btnBuHafta.Size = new System.Drawing.Size(75, 30);
            btnBuHafta.TabIndex = 4;
            btnBuHafta.Text = "Bu Hafta";
            // 
            // btnBugun
            // 
            btnBugun.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            btnBugun.Appearance.Options.UseFont = true;
            btnBugun.Location = new System.Drawing.Point(330, 15);
            btnBugun.Name = "btnBugun";
            btnBugun.Size = new System.Drawing.Size(65, 30);
            btnBugun.TabIndex = 3;
            btnBugun.Text = "Bugün";
            // 
            // btnListele
            // 
            btnListele.Appearance.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Bold);
            btnListele.Appearance.Options.UseFont = true;
            btnListele.ImageOptions.ImageUri.Uri = "Zoom";
            btnListele.Location = new System.Drawing.Point(219, 13);
            btnListele.Name = "btnListele";
            btnListele.Size = new System.Drawing.Size(95, 34);
            btnListele.TabIndex = 2;
            btnListele.Text = "Filtrele";
            // 
            // dtpBitis
            // 
            dtpBitis.EditValue = null;
            dtpBitis.Location = new System.Drawing.Point(117, 18);
            dtpBitis.Name = "dtpBitis";
            dtpBitis.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 11.25F);
            dtpBitis.Properties.Appearance.Options.UseFont = true;
            dtpBitis.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            dtpBitis.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            dtpBitis.Size = new System.Drawing.Size(96, 26);
            dtpBitis.TabIndex = 1;
            // 
            // dtpBaslangic
            // 
            dtpBaslangic.EditValue = null;
            dtpBaslangic.Location = new System.Drawing.Point(12, 18);
            dtpBaslangic.Name = "dtpBaslangic";
            dtpBaslangic.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 11.25F);
            dtpBaslangic.Properties.Appearance.Options.UseFont = true;
            dtpBaslangic.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            dtpBaslangic.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            dtpBaslangic.Size = new System.Drawing.Size(99, 26);
            dtpBaslangic.TabIndex = 0;
            // 
            // gcHatirlatmalar
            // 
            gcHatirlatmalar.Dock = System.Windows.Forms.DockStyle.Fill;
            gcHatirlatmalar.Location = new System.Drawing.Point(0, 60);
            gcHatirlatmalar.MainView = gvHatirlatmalar;
            gcHatirlatmalar.Name = "gcHatirlatmalar";
            gcHatirlatmalar.Size = new System.Drawing.Size(1000, 540);
            gcHatirlatmalar.TabIndex = 1;
            gcHatirlatmalar.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gvHatirlatmalar });
            // 
            // gvHatirlatmalar
            // 
            gvHatirlatmalar.GridControl = gcHatirlatmalar;
            gvHatirlatmalar.Name = "gvHatirlatmalar";
            // 
            // frmTahsilatGunleriListesi
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(1000, 600);
            Controls.Add(gcHatirlatmalar);
            Controls.Add(pnlUst);
            Name = "frmTahsilatGunleriListesi";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Tahsilat Günleri Listesi";
            ((System.ComponentModel.ISupportInitialize)pnlUst).EndInit();
            pnlUst.ResumeLayout(false);
            pnlUst.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)txtHizliAra.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)dtpBitis.Properties.CalendarTimeProperties).EndInit();
            ((System.ComponentModel.ISupportInitialize)dtpBitis.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)dtpBaslangic.Properties.CalendarTimeProperties).EndInit();
            ((System.ComponentModel.ISupportInitialize)dtpBaslangic.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)gcHatirlatmalar).EndInit();
            ((System.ComponentModel.ISupportInitialize)gvHatirlatmalar).EndInit();
            ResumeLayout(false);
        }
        #endregion
    }
}
