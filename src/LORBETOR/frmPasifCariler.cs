/*
 * Lists customer accounts whose AktifMi flag is 0 in a grid and lets the user turn selected ones
 * back on by setting AktifMi to 1 in the Cariler table. The constructor wires the activate button,
 * the grid's right-click handler and a bar popup menu whose items reload, activate, print, export,
 * and save or reset the grid layout. Load fills the grid, restores the saved layout and then
 * raises _layoutYuklendi; closing saves layouts only when that flag is set. Activation reads the
 * raw CariID of each selected row through GetUnderlyingValue, updates each account on one
 * connection, then reloads the list and sets DialogResult.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;         // BarManager, PopupMenu, BarButtonItem icin
using DevExpress.Utils;            // ImageOptions icin
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraPrinting;

namespace LORBETOR._4
{
    public class frmPasifCariler : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Becomes true only as the last step of Load. If the query or the restore throws first, it
        /// stays false and closing skips the layout save.
        /// </summary>
        private bool _layoutYuklendi = false;

        /// <summary>
        /// InitializeComponent has to run first, because every later line uses fields it creates
        /// (btnAktifEt, gvPasifler, barManager1, popupPasifler), and these are null before it runs.
        /// </summary>
        public frmPasifCariler()
        {
            InitializeComponent();
            this.Load += FrmPasifCariler_Load;
            this.FormClosing += FrmPasifCariler_FormClosing;

            // Olaylari baglama
            this.btnAktifEt.Click += BtnAktifEt_Click;
            // Adds layout items to column header menus and opens popupPasifler for right-clicks on
            // rows.
            this.gvPasifler.PopupMenuShowing += GvPasifler_PopupMenuShowing;

            DevExpress.XtraBars.BarButtonItem menuYenile = new DevExpress.XtraBars.BarButtonItem(barManager1, "Yenile");
            menuYenile.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/refresh");
            // Every bar item is created against barManager1, because a PopupMenu can only show
            // items that belong to its own manager.
            menuYenile.ItemClick += (s, e) => PasifleriListele();

            DevExpress.XtraBars.BarButtonItem menuAktifEt = new DevExpress.XtraBars.BarButtonItem(barManager1, "Seçili Carileri Aktif Et");
            menuAktifEt.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/apply");
            // The menu entry shares the button's handler, so it asks for the same confirmation and
            // applies the same empty-selection check.
            menuAktifEt.ItemClick += BtnAktifEt_Click;

            DevExpress.XtraBars.BarButtonItem menuYazdir = new DevExpress.XtraBars.BarButtonItem(barManager1, "Pasif Carileri Yazdır");
            menuYazdir.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/print");
            menuYazdir.ItemClick += (s, e) =>
            {
                // The print title carries the current date in day.month.year form.
                GridExportYardimcisi.Yazdir(gcPasifler, gvPasifler, "Pasif Cariler Listesi - " + DateTime.Now.ToString("dd.MM.yyyy"));
            };

            DevExpress.XtraBars.BarButtonItem menuDisaAktar = new DevExpress.XtraBars.BarButtonItem(barManager1, "Dışa Aktar");
            menuDisaAktar.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("export/exporttoxlsx");
            menuDisaAktar.ItemClick += (s, e) =>
            {
                // The export name gets a year-month-day stamp.
                GridExportYardimcisi.ExportGrid(gcPasifler, $"PasifCariler_{DateTime.Now:yyyyMMdd}");
            };

            BarButtonItem menuKaydet = new BarButtonItem(barManager1, "Görünümü Kaydet");
            MenuIconHelper.SetBarIcon(menuKaydet, "save");
            menuKaydet.ItemClick += (s, e) =>
            {
                // Saves only gvPasifler under the form's Name, the same key that Load and
                // FormClosing pass to the whole-form restore and save.
                GridLayoutHelper.SaveLayout(gvPasifler, this.Name);
                XtraMessageBox.Show("Görünüm kaydedildi.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
            };

            BarButtonItem menuSifirla = new BarButtonItem(barManager1, "Görünümü Sıfırla");
            MenuIconHelper.SetBarIcon(menuSifirla, "reset");
            menuSifirla.ItemClick += (s, e) =>
            {
                GridLayoutHelper.ResetLayout(gvPasifler, this.Name);
                // The saved layout is reset here, but the message tells the user the standard view
                // applies only after reopening the screen.
                XtraMessageBox.Show("Görünüm varsayılana sıfırlandı. Ekranı kapatıp açtığınızda standart görünüm geçerli olacaktır.", "Görünüm Sıfırlandı", MessageBoxButtons.OK, MessageBoxIcon.Information);
            };

            // Menuyu doldurma (BarManager ile)
            popupPasifler.AddItems(new BarItem[] { menuYenile, menuAktifEt, menuYazdir, menuDisaAktar, menuKaydet, menuSifirla });
        }

        /// <summary>
        /// Runs once when the form is first shown.
        /// </summary>
        private void FrmPasifCariler_Load(object sender, EventArgs e)
        {
            PasifleriListele();
            // Restore runs after the data source is set so the saved column layout is applied to
            // the columns the query just created.
            GridLayoutHelper.RestoreAllLayouts(this, this.Name);
            _layoutYuklendi = true;
        }

        private void FrmPasifCariler_FormClosing(object sender, FormClosingEventArgs e)
        {
            // SADECE baslangicta basariyla yuklendiyse kaydet
            if (_layoutYuklendi)
            {
                GridLayoutHelper.SaveAllLayouts(this, this.Name, kapanis: true);
            }
        }

        /// <summary>
        /// For a column header menu, two new items are appended to the grid's own menu each time it
        /// opens; BeginGroup on the first item puts a separator before the pair. This reset message
        /// leaves out the reopen note that the bar menu gives.
        /// </summary>
        private void GvPasifler_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            // Kolon menusu ise gorunum kaydet/sifirla ogelerini ekle
            if (e.MenuType == GridMenuType.Column && e.Menu != null)
            {
                DevExpress.Utils.Menu.DXMenuItem itemKaydet = new DevExpress.Utils.Menu.DXMenuItem("Görünümü Kaydet", (s1, e1) =>
                {
                    GridLayoutHelper.SaveLayout(gvPasifler, this.Name);
                    XtraMessageBox.Show("Görünüm kaydedildi.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                })
                { BeginGroup = true };
                MenuIconHelper.SetIcon(itemKaydet, "save");

                DevExpress.Utils.Menu.DXMenuItem itemSifirla = new DevExpress.Utils.Menu.DXMenuItem("Görünümü Sıfırla", (s1, e1) =>
                {
                    GridLayoutHelper.ResetLayout(gvPasifler, this.Name);
                    XtraMessageBox.Show("Görünüm varsayılana sıfırlandı.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                });
                MenuIconHelper.SetIcon(itemSifirla, "reset");

                e.Menu.Items.Add(itemKaydet);
                e.Menu.Items.Add(itemSifirla);
            }
            // Gridin icindeki bir satira sag tiklandigindaysa
            else if (e.HitInfo.InRow || e.HitInfo.InRowCell || e.HitInfo.HitTest == GridHitTest.EmptyRow)
            {
                // A right-click on an unselected row makes that row the only selection, so the
                // menu's activate command acts on the row under the cursor; a click on an already
                // selected row keeps a multi-row selection intact.
                if (e.HitInfo.RowHandle >= 0 && !gvPasifler.IsRowSelected(e.HitInfo.RowHandle))
                {
                    gvPasifler.ClearSelection();
                    gvPasifler.SelectRow(e.HitInfo.RowHandle);
                }
                
                // The popup opens at the cursor's screen position. On an empty area below the
                // rows, RowHandle is not a data row, so the check above leaves the current
                // selection as it is.
                MenuIconHelper.ShowPopup(popupPasifler, Control.MousePosition);
            }
        }

        /// <summary>
        /// Called from Load, from the Yenile menu item and after a successful activation.
        /// </summary>
        private void PasifleriListele()
        {
            // The adapter opens and closes the connection itself during Fill, so no explicit Open
            // is needed here.
            using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
            {
                // Only accounts with AktifMi = 0 are listed; the column names must match the view,
                // and CariID must remain in the result because activation reads it by name.
                SqlDataAdapter da = new SqlDataAdapter("SELECT CariID, Tipi, [Müşteri Adı], [Güncel Bakiye] FROM vw_CariListesi WHERE AktifMi = 0", conn);
                DataTable dt = new DataTable();
                da.Fill(dt);
                // Assigning a new table replaces the grid's data, so the selection from before a
                // refresh does not carry over.
                gcPasifler.DataSource = dt;
            }
        }

        /// <summary>
        /// Verilen satir ve kolon adindan lookup icermeyen ham kaynak degeri doner.
        /// Kolon bulunamazsa null doner.
        /// </summary>
        private object GetUnderlyingValue(int rowHandle, string fieldName)
        {
            // Any exception from GetRow or the indexer is swallowed and reported as null. A handle
            // whose row is not a DataRowView, such as a group row, also yields null, and the
            // caller skips nulls.
            try
            {
                DataRowView row = gvPasifler.GetRow(rowHandle) as DataRowView;
                if (row != null && row.DataView.Table.Columns.Contains(fieldName))
                    return row[fieldName];
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Shared by the button and the popup menu entry. The selection is read before the
        /// confirmation box, so the count in the question matches the rows processed. Example:
        /// three rows selected, one with a DBNull CariID, gives two updates and reports "2 adet".
        /// </summary>
        private void BtnAktifEt_Click(object sender, EventArgs e)
        {
            int[] secilenler = gvPasifler.GetSelectedRows();
            if (secilenler.Length == 0)
            {
                MessageBox.Show("Lütfen aktif edilecek cari(leri) seçiniz.", "Uyari", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Any answer other than Yes returns with nothing changed.
            if (MessageBox.Show($"{secilenler.Length} adet cariyi tekrar aktif etmek istediğinize emin misiniz?", "Onay", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                int basariliSayisi = 0;
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    // Unlike the adapter's Fill, ExecuteNonQuery needs a connection that is
                    // already open.
                    conn.Open();
                    // Each account is updated with its own command on one open connection, with no
                    // transaction; if an update throws, earlier rows stay active and the list is
                    // not reloaded.
                    foreach (int rowHandle in secilenler)
                    {
                        // Ham ID veri kaynagindan okunuyor
                        object cariIdObj = GetUnderlyingValue(rowHandle, "CariID");
                        // Rows without a readable CariID are skipped and not counted, so the
                        // reported total can be lower than the number of selected rows.
                        if (cariIdObj != null && cariIdObj != DBNull.Value)
                        {
                            // The update targets the Cariler table, while the list comes from the
                            // vw_CariListesi view. Convert.ToInt32 throws on a value that is not
                            // numeric or out of range, and that stops the loop.
                            SqlCommand cmd = new SqlCommand("UPDATE Cariler SET AktifMi = 1 WHERE CariID = @id", conn);
                            cmd.Parameters.AddWithValue("@id", Convert.ToInt32(cariIdObj));
                            cmd.ExecuteNonQuery();
                            // Counts commands that ran, not rows affected. An id whose row no
                            // longer exists still adds one to the total.
                            basariliSayisi++;
                        }
                    }
                }

                // When nothing was updated, no message is shown, the list is not refreshed and
                // DialogResult is left unchanged.
                if (basariliSayisi > 0)
                {
                    MessageBox.Show($"{basariliSayisi} adet cari tekrar aktif edildi.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    PasifleriListele(); // Listeyi tekrar yukle
                    // Setting DialogResult on a form shown as a dialog also closes it, so the
                    // reload above matters only when the form is shown non-modally.
                    this.DialogResult = DialogResult.OK; // Ana formun geri getirim yapmasi icin
                }
            }
        }
        #region Designer Generated Code
        /// <summary>
        /// barManager1 and popupPasifler are created with this container, so Dispose releases them
        /// with it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraGrid.GridControl gcPasifler;
        private DevExpress.XtraGrid.Views.Grid.GridView gvPasifler;
        private DevExpress.XtraEditors.PanelControl pnlAltBar;
        private DevExpress.XtraEditors.SimpleButton btnAktifEt;
        private DevExpress.XtraEditors.LabelControl lblBilgi;
        private BarManager barManager1;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        /// <summary>
        /// Filled in the constructor and shown only from the row branch of the grid's right-click
        /// handler.
        /// </summary>
        private DevExpress.XtraBars.PopupMenu popupPasifler;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// CheckBoxRowSelect with MultiSelect gives a check box column, and GetSelectedRows returns
        /// the checked rows. Editable is off, so cells cannot be changed. gcPasifler is added to
        /// Controls first, so it is docked last and fills the space the bottom panel and dock
        /// controls leave.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.gcPasifler = new DevExpress.XtraGrid.GridControl();
            this.gvPasifler = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.pnlAltBar = new DevExpress.XtraEditors.PanelControl();
            this.btnAktifEt = new DevExpress.XtraEditors.SimpleButton();
            this.lblBilgi = new DevExpress.XtraEditors.LabelControl();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.popupPasifler = new DevExpress.XtraBars.PopupMenu(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            ((System.ComponentModel.ISupportInitialize)(this.gcPasifler)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvPasifler)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlAltBar)).BeginInit();
            this.pnlAltBar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupPasifler)).BeginInit();
            this.SuspendLayout();
            // 
            // gcPasifler
            // 
            this.gcPasifler.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcPasifler.Location = new System.Drawing.Point(0, 0);
            this.gcPasifler.MainView = this.gvPasifler;
            this.gcPasifler.Name = "gcPasifler";
            this.gcPasifler.Size = new System.Drawing.Size(784, 481);
            this.gcPasifler.TabIndex = 0;
            this.gcPasifler.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvPasifler});
            // 
            // gvPasifler
            // 
            this.gvPasifler.GridControl = this.gcPasifler;
            this.gvPasifler.Name = "gvPasifler";
            this.gvPasifler.OptionsView.ShowGroupPanel = false;
            this.gvPasifler.OptionsBehavior.Editable = false;
            this.gvPasifler.OptionsSelection.MultiSelect = true;
            this.gvPasifler.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CheckBoxRowSelect;
            // 
            // pnlAltBar
            // 
            this.pnlAltBar.Controls.Add(this.btnAktifEt);
            this.pnlAltBar.Controls.Add(this.lblBilgi);
            this.pnlAltBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlAltBar.Location = new System.Drawing.Point(0, 481);
            this.pnlAltBar.Name = "pnlAltBar";
            this.pnlAltBar.Size = new System.Drawing.Size(784, 60);
            this.pnlAltBar.TabIndex = 1;
            // 
            // btnAktifEt
            // 
            this.btnAktifEt.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnAktifEt.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btnAktifEt.Appearance.Options.UseFont = true;
            this.btnAktifEt.ImageOptions.ImageUri.Uri = "Apply";
            this.btnAktifEt.Location = new System.Drawing.Point(620, 10);
            this.btnAktifEt.Name = "btnAktifEt";
            this.btnAktifEt.Size = new System.Drawing.Size(150, 40);
            this.btnAktifEt.TabIndex = 0;
            this.btnAktifEt.Text = "Seçilenleri\r\nAktif Et";
            // 
            // lblBilgi
            // 
            this.lblBilgi.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Italic);
            this.lblBilgi.Appearance.Options.UseFont = true;
            this.lblBilgi.Location = new System.Drawing.Point(12, 23);
            this.lblBilgi.Name = "lblBilgi";
            this.lblBilgi.Size = new System.Drawing.Size(306, 14);
            this.lblBilgi.TabIndex = 1;
            this.lblBilgi.Text = "* Geri almak istediginiz carileri secip Aktif Et'e tiklayiniz.";
            // 
            // barManager1
            // 
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.MaxItemId = 0;
            // 
            // popupPasifler
            // 
            this.popupPasifler.Manager = this.barManager1;
            this.popupPasifler.Name = "popupPasifler";
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager1;
            this.barDockControlTop.Size = new System.Drawing.Size(784, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 541);
            this.barDockControlBottom.Manager = this.barManager1;
            this.barDockControlBottom.Size = new System.Drawing.Size(784, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Manager = this.barManager1;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 541);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(784, 0);
            this.barDockControlRight.Manager = this.barManager1;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 541);
            // 
            // frmPasifCariler
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 541);
            this.Controls.Add(this.gcPasifler);
            this.Controls.Add(this.pnlAltBar);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "frmPasifCariler";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Pasif Cari Listesi ve Geri Yukleme";
            ((System.ComponentModel.ISupportInitialize)(this.gcPasifler)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvPasifler)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlAltBar)).EndInit();
            this.pnlAltBar.ResumeLayout(false);
            this.pnlAltBar.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupPasifler)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
