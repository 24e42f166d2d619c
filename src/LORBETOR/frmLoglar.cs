/*
 * Shows a system log screen: rows from SistemLoglari, joined to user names, are filtered by a date
 * range and an optional keyword and shown in a grid. Each grid row can carry an "İşleme Git"
 * button that opens the related voucher or customer record. The constructor builds the controls
 * and the context menu and wires the events. Load sets the default dates, calls LoadLogs and then
 * restores the saved layouts. LoadLogs rebinds the grid each time and builds the row editors on
 * its first run. CustomRowCellEdit picks an editor for each row, and the button handler reads the
 * row's detail text with regular expressions to find its target.
 */
using DevExpress.XtraEditors;
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraBars;
using System.Text.RegularExpressions;
using System.Data.SqlClient;

namespace LORBETOR._4
{
    public class frmLoglar : XtraForm
    {
        #region UI Components
        /// <summary>
        /// Stays null until the first LoadLogs run. InitializeGridControls uses its null state to
        /// know whether the editors have been built yet.
        /// </summary>
        private RepositoryItemButtonEdit repoBtnIslemeGit;
        /// <summary>
        /// Read-only editor given to rows that have no record to open, so their button cell stays
        /// blank.
        /// </summary>
        private RepositoryItemTextEdit repoEmpty;
        /// <summary>
        /// Container that the designer-created bar manager and popup menu register with. Dispose
        /// releases it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private DevExpress.XtraEditors.PanelControl pnlTop;
        private DevExpress.XtraEditors.LabelControl lblBas;
        private DevExpress.XtraEditors.DateEdit dtBaslangic;
        private DevExpress.XtraEditors.LabelControl lblBit;
        private DevExpress.XtraEditors.DateEdit dtBitis;
        private DevExpress.XtraEditors.LabelControl lblAra;
        private DevExpress.XtraEditors.TextEdit txtKelime;
        private DevExpress.XtraEditors.SimpleButton btnFiltrele;
        private DevExpress.XtraGrid.GridControl gridLoglar;
        private DevExpress.XtraGrid.Views.Grid.GridView gvLoglar;
        /// <summary>
        /// InitializeComponent creates this field and popupMenu, then InitializeContextMenu assigns
        /// new instances. The menu that is shown is the one built there.
        /// </summary>
        private BarManager barManager;
        private PopupMenu popupMenu;
        #endregion

        public frmLoglar()
        {
            // Must run first, because the next call subscribes to gvLoglar events and btnFiltrele
            // is used below.
            InitializeComponent();
            InitializeContextMenu();
            this.Load += FrmLoglar_Load;

            // Ekran kapatılırken kaydet
            this.FormClosing += (s, e) =>
            {
                // All grid layouts of this form are saved on every close, not only when the user
                // asks, except a layout reset and not saved since.
                GridLayoutHelper.SaveAllLayouts(this, this.Name, kapanis: true);
            };
            // Filtrele reruns the query with whatever dates and keyword are in the editors at the
            // time of the click.
            btnFiltrele.Click += BtnFiltrele_Click;
        }

        /// <summary>
        /// Builds the bar popup with refresh, print, export, save-layout and reset-layout items. It
        /// also hooks PopupMenuShowing, which decides whether the header menu or the bar popup
        /// appears.
        /// </summary>
        private void InitializeContextMenu()
        {
            barManager = new BarManager();
            // Binding the manager to this form lets its popup items work on this window.
            barManager.Form = this;
            popupMenu = new PopupMenu(barManager);

            BarButtonItem itemYenile = new BarButtonItem(barManager, "Yenile");
            itemYenile.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/refresh");
            // Yenile uses the current filter values, exactly like the Filtrele button.
            itemYenile.ItemClick += (s, e) => LoadLogs();

            BarButtonItem itemYazdir = new BarButtonItem(barManager, "Yazdır");
            itemYazdir.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/print");
            // The printed title ends with today's date in day.month.year form, separated by dots.
            itemYazdir.ItemClick += (s, e) => GridExportYardimcisi.Yazdir(gridLoglar, gvLoglar, "Sistem Günlüğü - Tarih: " + DateTime.Now.ToString("dd.MM.yyyy"));

            BarButtonItem itemXls = new BarButtonItem(barManager, "Dışa Aktar");
            itemXls.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("export/exporttoxlsx");
            // The file name stem ends in yyyyMMdd, so sorting exported files by name also sorts
            // them by day.
            itemXls.ItemClick += (s, e) => GridExportYardimcisi.ExportGrid(gridLoglar, "SistemGunlugu_" + DateTime.Now.ToString("yyyyMMdd"));

            // Grid Layout Save/Reset Items
            BarButtonItem itemSaveLayout = new BarButtonItem(barManager, "Görünümü Kaydet");
            MenuIconHelper.SetBarIcon(itemSaveLayout, "save");
            itemSaveLayout.ItemClick += (s, e) =>
            {
                // Only gvLoglar is saved here, keyed by the form Name, which InitializeComponent
                // sets to "frmLoglar".
                GridLayoutHelper.SaveLayout(gvLoglar, this.Name);
                XtraMessageBox.Show("Görünüm kaydedildi.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
            };

            BarButtonItem itemResetLayout = new BarButtonItem(barManager, "Görünümü Sıfırla");
            MenuIconHelper.SetBarIcon(itemResetLayout, "reset");
            itemResetLayout.ItemClick += (s, e) =>
            {
                // Uses the same key as the save items, so it acts on the layout those items
                // stored.
                GridLayoutHelper.ResetLayout(gvLoglar, this.Name);
                // The reset takes full effect only after the screen is reopened, as the message
                // tells the user.
                XtraMessageBox.Show("Görünüm varsayılana sıfırlandı. Ekranı kapatıp açtığınızda standart görünüm geçerli olacaktır.", "Görünüm Sıfırlandı", MessageBoxButtons.OK, MessageBoxIcon.Information);
            };

            // The items appear in the menu in the order they are added.
            popupMenu.AddItem(itemYenile);
            popupMenu.AddItem(itemYazdir);
            popupMenu.AddItem(itemXls);
            popupMenu.AddItem(itemSaveLayout);
            popupMenu.AddItem(itemResetLayout);

            gvLoglar.PopupMenuShowing += (s, e) =>
            {
                // Right-clicking a column header adds the save and reset items to the grid's own
                // header menu. The bar popup is left out.
                if (e.MenuType == GridMenuType.Column && e.Menu != null)
                {
                    // These items are created every time a header is right-clicked. BeginGroup
                    // draws a separator above the save item.
                    var itemSave = new DevExpress.Utils.Menu.DXMenuItem("Görünümü Kaydet", (s1, e1) => {
                        GridLayoutHelper.SaveLayout(gvLoglar, this.Name);
                        XtraMessageBox.Show("Görünüm kaydedildi.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }) { BeginGroup = true };
                    MenuIconHelper.SetIcon(itemSave, "save");

                    var itemReset = new DevExpress.Utils.Menu.DXMenuItem("Görünümü Sıfırla", (s1, e1) => {
                        GridLayoutHelper.ResetLayout(gvLoglar, this.Name);
                        XtraMessageBox.Show("Görünüm varsayılana sıfırlandı.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    });
                    MenuIconHelper.SetIcon(itemReset, "reset");

                    e.Menu.Items.Add(itemSave);
                    e.Menu.Items.Add(itemReset);
                    // Returning here keeps the bar popup from opening on top of the header menu.
                    return;
                }

                // The bar popup opens only over rows or the row indicator. Clicks on empty grid
                // space show nothing.
                if (e.HitInfo.InRow || e.HitInfo.InRowCell || e.HitInfo.HitTest == DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitTest.RowIndicator)
                {
                    // Control.MousePosition is in screen coordinates, so the popup opens where the
                    // cursor is.
                    MenuIconHelper.ShowPopup(popupMenu, Control.MousePosition);
                }
            };
        }

        /// <summary>
        /// The default range runs from seven days ago through today, which is eight calendar days.
        /// </summary>
        private void FrmLoglar_Load(object sender, EventArgs e)
        {
            // DateTime.Today has no time part, so both editors hold midnight values.
            dtBaslangic.DateTime = DateTime.Today.AddDays(-7);
            dtBitis.DateTime = DateTime.Today;
            // The logs load before the layouts are restored, so the columns exist when the saved
            // layout is applied.
            LoadLogs();
            GridLayoutHelper.RestoreAllLayouts(this, this.Name);
        }

        /// <summary>
        /// Uses whatever dates and keyword are in the editors at click time.
        /// </summary>
        private void BtnFiltrele_Click(object sender, EventArgs e) => LoadLogs();

        /// <summary>
        /// Builds the button editors once. LoadLogs calls this on every refresh, and the null check
        /// keeps the editors and the CustomRowCellEdit handler from being added again.
        /// </summary>
        private void InitializeGridControls()
        {
            if (repoBtnIslemeGit == null)
            {
                repoBtnIslemeGit = new RepositoryItemButtonEdit();
                // Only the button is drawn. The empty text that the query returns for this column
                // is never shown or edited.
                repoBtnIslemeGit.TextEditStyle = TextEditStyles.HideTextEditor;
                var btn = new EditorButton(ButtonPredefines.Glyph);
                btn.Caption = "İşleme Git";
                // Removes the default button, so the captioned glyph button is the only one left.
                repoBtnIslemeGit.Buttons.Clear();
                repoBtnIslemeGit.Buttons.Add(btn);
                repoBtnIslemeGit.ButtonClick += RepoBtnIslemeGit_ButtonClick;

                repoEmpty = new RepositoryItemTextEdit();
                repoEmpty.ReadOnly = true;

                // Registering the editors with the grid lets the cell-edit handler assign them to
                // cells.
                gridLoglar.RepositoryItems.Add(repoBtnIslemeGit);
                gridLoglar.RepositoryItems.Add(repoEmpty);
                gvLoglar.CustomRowCellEdit += GvLoglar_CustomRowCellEdit;
            }
        }

        /// <summary>
        /// Gives each row either the go-to button or a read-only empty cell. The choice depends on
        /// the row's İşlem Türü text.
        /// </summary>
        private void GvLoglar_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
        {
            // Cells in other columns keep their default editors.
            if (e.Column.FieldName == "IslemeGit")
            {
                // A null type becomes "", which contains none of the words below, so such a row
                // gets the button. Contains here is case-sensitive.
                string tur = gvLoglar.GetRowCellValue(e.RowHandle, "İşlem Türü")?.ToString() ?? "";
                // Rows whose type contains any of these words get no button, because they have no
                // record to open.
                if (tur.Contains("Görüntüleme") || tur.Contains("İzleme") || tur.Contains("Oturum") || tur.Contains("Aktarım") || tur.Contains("Yedekleme"))
                {
                    e.RepositoryItem = repoEmpty;
                }
                else
                {
                    e.RepositoryItem = repoBtnIslemeGit;
                }
            }
        }

        /// <summary>
        /// Opens the record behind the focused log row, trying in this order: a deleted record,
        /// then a voucher, then a customer account. Anything else ends in the final message.
        /// </summary>
        private void RepoBtnIslemeGit_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // The editor opens in the focused row, so the focused handle identifies the row whose
            // button was pressed.
            int rh = gvLoglar.FocusedRowHandle;
            // Negative handles are not data rows, so there is nothing to read from them.
            if (rh < 0) return;

            string tur = gvLoglar.GetRowCellValue(rh, "İşlem Türü")?.ToString() ?? "";
            string detay = gvLoglar.GetRowCellValue(rh, "İşlem Detayı")?.ToString() ?? "";

            // Silinen İşlem Kontrolü
            if (tur.Contains("Silindi") || tur.Contains("Sildi") || detay.ToLower().Contains("silindi"))
            {
                // The type checks are case-sensitive, while the detail check lowercases first. A
                // type of "Fiş Silindi" ends here before any voucher lookup.
                XtraMessageBox.Show("SİLİNEN İŞLEM DETAYI:\n\n" + detay, "İşlem Detayı", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Regex ile Fiş No extraction
            Match fisMatch = Regex.Match(detay, @"Fiş No:\s*([A-Za-z0-9\-]+)", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
            // The first pattern captures letters, digits and hyphens after "Fiş No:" and optional
            // spaces. "Fiş No: SF-0012 kaydedildi" yields "SF-0012".
            if (!fisMatch.Success)
            {
                // The looser pattern accepts any characters after "Fi" up to the space, so
                // spelling variants of "Fiş" still match. Only letters, digits and hyphens are
                // captured as the number.
                fisMatch = Regex.Match(detay, @"Fi[^\s:]* No:\s*([A-Za-z0-9\-]+)", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
            }

            // A type containing "Fi" enters this branch even when no number was captured. That
            // case falls through, as the comment below explains.
            if (fisMatch.Success || tur.Contains("Fiş") || tur.Contains("Fi"))
            {
                // Group 1 holds only the captured number, without the "Fiş No:" label.
                string fisNo = fisMatch.Success ? fisMatch.Groups[1].Value : "";
                // With no number captured, or with no AnaForm parent, this branch does not return.
                // Control falls through to the Cari ID check.
                if (!string.IsNullOrEmpty(fisNo))
                {
                    var parent = this.MdiParent;
                    // The lookup runs only when this log form sits inside an AnaForm MDI parent.
                    if (parent is AnaForm anaForm)
                    {
                        // The first open voucher form under the same parent is reused, so two
                        // voucher screens are not opened for one parent.
                        var fisForm = Application.OpenForms.OfType<frmFisGiris>().FirstOrDefault(x => x.MdiParent == anaForm);
                        if (fisForm != null)
                        {
                            // A voucher that is already being entered is never overwritten. The
                            // user is sent to it instead, and nothing is loaded.
                            if (!fisForm.IsFisBosMu())
                            {
                                XtraMessageBox.Show("Şu anda ekranda açık bir fiş girişi işlemi bulunmaktadır.\nLütfen mevcut fiş işlemini tamamlayınız veya yeni fişe geçiniz.", "Açık Fiş Uyarısı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                fisForm.Activate();
                                return;
                            }
                            // The form is activated before loading, so any not-found message
                            // appears over it.
                            fisForm.Activate();
                            // A false result means no voucher had that number. The form stays open
                            // and active either way.
                            if (!fisForm.FisNoIleYukle(fisNo))
                            {
                                XtraMessageBox.Show("'" + fisNo + "' numaralı fiş veritabanında bulunamadı.", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                            return;
                        }
                        else
                        {
                            // The new form always gets these constructor arguments, whatever the
                            // voucher's type. FisNoIleYukle then loads the voucher by its number.
                            fisForm = new frmFisGiris("Satış Fatura", 0, 0) { MdiParent = anaForm };
                            // The form is shown before loading, so the user sees the voucher
                            // screen even when the number is not found.
                            fisForm.Show();
                            fisForm.Activate();
                            if (!fisForm.FisNoIleYukle(fisNo))
                            {
                                XtraMessageBox.Show("'" + fisNo + "' numaralı fiş veritabanında bulunamadı.", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                            return;
                        }
                    }
                }
            }

            // Cari Extraction
            Match cariMatch = Regex.Match(detay, @"Cari ID:\s*(\d+)");
            // When Cari ID is present, this branch always returns. An ID of zero returns silently.
            if (cariMatch.Success)
            {
                // The pattern leaves only digits, so the parse fails only on a value beyond the
                // int range.
                int cariID = int.Parse(cariMatch.Groups[1].Value);
                if (cariID > 0)
                {
                    // -1 marks that the detail text has no Hareket ID.
                    int refID = -1;
                    // The movement ID is optional. "Cari ID: 15, Hareket ID: 402" gives cariID 15
                    // and refID 402, while "Cari ID: 15" alone gives refID -1.
                    Match refMatch = Regex.Match(detay, @"Hareket ID:\s*(\d+)");
                    if (refMatch.Success)
                    {
                        refID = int.Parse(refMatch.Groups[1].Value);
                    }

                    var parent = this.MdiParent;
                    if (parent is AnaForm anaForm)
                    {
                        // Only a form under the same MDI parent is reused. Otherwise a new one is
                        // opened.
                        var cariForm = Application.OpenForms.OfType<frmCariYonetimi>().FirstOrDefault(x => x.MdiParent == anaForm);
                        if (cariForm == null)
                        {
                            // The new form is shown before CariSec runs, so the selection is made
                            // on a visible screen.
                            cariForm = new frmCariYonetimi() { MdiParent = anaForm };
                            cariForm.Show();
                        }
                        cariForm.Activate();
                        // CariSec receives both IDs, with -1 when the text named no movement.
                        cariForm.CariSec(cariID, refID);
                    }
                    else
                    {
                        // Without an AnaForm parent, the ID is only reported to the user.
                        XtraMessageBox.Show($"İşlem Cari ID'si: {cariID}. Lütfen Cari Hesap Yönetiminden kontrol ediniz.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                return;
            }

            // Reached when no branch above returned. This includes a captured voucher number with
            // no AnaForm parent and no Cari ID in the text.
            XtraMessageBox.Show("Bu işleme doğrudan gidilemiyor.\nDetay:\n" + detay, "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Loads the log rows for the chosen dates and keyword into the grid. It runs on form load,
        /// on Filtrele and on Yenile, so everything in it must be safe to repeat. Any error is
        /// shown in a message box, and the grid keeps its previous data.
        /// </summary>
        private void LoadLogs()
        {
            // This call sits outside the try block, so its errors do not reach the message box
            // below.
            InitializeGridControls();
            try
            {
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    // The aliases become the grid's field names, which the handlers read by name.
                    // The empty IslemeGit column gives the button column a field to bind to. The
                    // left join keeps log rows whose user is missing and shows them as
                    // 'Bilinmeyen'.
                    string sql = @"SELECT 
                                    L.Tarih AS [İşlem Zamanı],
                                    ISNULL(K.AdSoyad, 'Bilinmeyen') AS [Kullanıcı],
                                    L.IslemTipi AS [İşlem Türü],
                                    L.Ekran AS [Modül / Ekran],
                                    L.Aciklama AS [İşlem Detayı],
                                    '' AS [IslemeGit]
                                   FROM SistemLoglari L
                                   LEFT JOIN Kullanicilar K ON L.KullaniciID = K.KullaniciID
                                   WHERE CAST(L.Tarih AS DATE) >= @Bas AND CAST(L.Tarih AS DATE) <= @Bit ";

                    // A keyword made only of spaces trims to empty and adds no filter.
                    string kelime = txtKelime.Text.Trim();
                    if (!string.IsNullOrEmpty(kelime))
                    {
                        // One parameter is matched against all four columns, so a keyword hit in
                        // any of them keeps the row.
                        sql += " AND (K.AdSoyad LIKE @Ara OR L.IslemTipi LIKE @Ara OR L.Ekran LIKE @Ara OR L.Aciklama LIKE @Ara) ";
                    }

                    // Newest entries come first.
                    sql += " ORDER BY L.Tarih DESC";

                    using (SqlCommand cmd = new SqlCommand(sql, conn))
                    {
                        // Only the date part is sent. With CAST to DATE on both sides, equal start
                        // and end dates return every row of that one day.
                        cmd.Parameters.AddWithValue("@Bas", dtBaslangic.DateTime.Date);
                        cmd.Parameters.AddWithValue("@Bit", dtBitis.DateTime.Date);

                        if (!string.IsNullOrEmpty(kelime))
                        {
                            // The keyword is wrapped in wildcards, so it matches anywhere inside
                            // the text.
                            cmd.Parameters.AddWithValue("@Ara", "%" + kelime + "%");
                        }

                        // Fill opens the connection itself and closes it again when done.
                        SqlDataAdapter da = new SqlDataAdapter(cmd);
                        DataTable dt = new DataTable();
                        da.Fill(dt);
                        // Each load binds a fresh table, so rows from the previous load are
                        // dropped.
                        gridLoglar.DataSource = dt;

                        // The view is editable only so the button cell can open its editor. The
                        // loop below locks every other column.
                        gvLoglar.OptionsBehavior.Editable = true;
                        foreach (DevExpress.XtraGrid.Columns.GridColumn col in gvLoglar.Columns)
                        {
                            if (col.FieldName != "IslemeGit")
                            {
                                col.OptionsColumn.AllowEdit = false;
                            }
                        }
                        // Together with the row focus style, this highlights the whole row instead
                        // of one cell.
                        gvLoglar.OptionsSelection.EnableAppearanceFocusedCell = false;
                        gvLoglar.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
                        // With Click mode a single click presses the row button, without first
                        // focusing the cell.
                        gvLoglar.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.Click;

                        // The widths and formats below come after the restore, so they win over
                        // the saved layout on every load.
                        GridLayoutHelper.RestoreLayout(gvLoglar, this.Name);

                        // Kolon Genişlikleri ve Formatlar
                        if (gvLoglar.Columns["İşlem Zamanı"] != null)
                        {
                            // Each column is null-checked, so a column missing from the result is
                            // skipped without an error.
                            gvLoglar.Columns["İşlem Zamanı"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                            gvLoglar.Columns["İşlem Zamanı"].DisplayFormat.FormatString = "g"; // Short date - short time
                            gvLoglar.Columns["İşlem Zamanı"].Width = 120;
                        }
                        if (gvLoglar.Columns["Kullanıcı"] != null) gvLoglar.Columns["Kullanıcı"].Width = 100;
                        if (gvLoglar.Columns["İşlem Türü"] != null) gvLoglar.Columns["İşlem Türü"].Width = 150;
                        if (gvLoglar.Columns["Modül / Ekran"] != null) gvLoglar.Columns["Modül / Ekran"].Width = 150;
                        if (gvLoglar.Columns["İşlem Detayı"] != null) gvLoglar.Columns["İşlem Detayı"].Width = 350;

                        if (gvLoglar.Columns["IslemeGit"] != null)
                        {
                            gvLoglar.Columns["IslemeGit"].Caption = "İşleme Git";
                            // Made visible even if a saved layout had hidden it.
                            gvLoglar.Columns["IslemeGit"].Visible = true;
                            // A large index places the button column last, after all data columns.
                            gvLoglar.Columns["IslemeGit"].VisibleIndex = 99;
                            // Re-enabled here because the loop above locked every other column,
                            // and the button cell needs to stay editable to open.
                            gvLoglar.Columns["IslemeGit"].OptionsColumn.AllowEdit = true;
                            gvLoglar.Columns["IslemeGit"].Width = 80;
                            // Keeps the column at 80 pixels while ColumnAutoWidth resizes the
                            // others.
                            gvLoglar.Columns["IslemeGit"].OptionsColumn.FixedWidth = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is shown, and the form stays open.
                XtraMessageBox.Show("Loglar yüklenirken hata oluştu: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Releases the components container when disposing, then lets the base class dispose the
        /// form and its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a 60-pixel top panel holding the date editors, the keyword box and Filtrele,
        /// with the grid filling the rest of the form. The date editors start empty until Load
        /// fills them, and the view starts read-only until LoadLogs makes it editable.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pnlTop = new DevExpress.XtraEditors.PanelControl();
            this.btnFiltrele = new DevExpress.XtraEditors.SimpleButton();
            this.txtKelime = new DevExpress.XtraEditors.TextEdit();
            this.lblAra = new DevExpress.XtraEditors.LabelControl();
            this.dtBitis = new DevExpress.XtraEditors.DateEdit();
            this.lblBit = new DevExpress.XtraEditors.LabelControl();
            this.dtBaslangic = new DevExpress.XtraEditors.DateEdit();
            this.lblBas = new DevExpress.XtraEditors.LabelControl();
            this.gridLoglar = new DevExpress.XtraGrid.GridControl();
            this.gvLoglar = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.popupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pnlTop)).BeginInit();
            this.pnlTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtKelime.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtBitis.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtBitis.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtBaslangic.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtBaslangic.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridLoglar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvLoglar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlTop
            // 
            this.pnlTop.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlTop.Controls.Add(this.btnFiltrele);
            this.pnlTop.Controls.Add(this.txtKelime);
            this.pnlTop.Controls.Add(this.lblAra);
            this.pnlTop.Controls.Add(this.dtBitis);
            this.pnlTop.Controls.Add(this.lblBit);
            this.pnlTop.Controls.Add(this.dtBaslangic);
            this.pnlTop.Controls.Add(this.lblBas);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(1100, 60);
            this.pnlTop.TabIndex = 0;
            // 
            // btnFiltrele
            // 
            this.btnFiltrele.Appearance.BackColor = System.Drawing.Color.SteelBlue;
            this.btnFiltrele.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btnFiltrele.Appearance.ForeColor = System.Drawing.Color.White;
            this.btnFiltrele.Appearance.Options.UseBackColor = true;
            this.btnFiltrele.Appearance.Options.UseFont = true;
            this.btnFiltrele.Appearance.Options.UseForeColor = true;
            this.btnFiltrele.Location = new System.Drawing.Point(710, 18);
            this.btnFiltrele.Name = "btnFiltrele";
            this.btnFiltrele.Size = new System.Drawing.Size(100, 26);
            this.btnFiltrele.TabIndex = 6;
            this.btnFiltrele.Text = "Filtrele";
            // 
            // txtKelime
            // 
            this.txtKelime.Location = new System.Drawing.Point(485, 19);
            this.txtKelime.Name = "txtKelime";
            this.txtKelime.Size = new System.Drawing.Size(200, 20);
            this.txtKelime.TabIndex = 5;
            // 
            // lblAra
            // 
            this.lblAra.Location = new System.Drawing.Point(410, 22);
            this.lblAra.Name = "lblAra";
            this.lblAra.Size = new System.Drawing.Size(56, 13);
            this.lblAra.TabIndex = 4;
            this.lblAra.Text = "Kelime Ara:";
            // 
            // dtBitis
            // 
            this.dtBitis.EditValue = null;
            this.dtBitis.Location = new System.Drawing.Point(260, 19);
            this.dtBitis.Name = "dtBitis";
            this.dtBitis.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dtBitis.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dtBitis.Size = new System.Drawing.Size(120, 20);
            this.dtBitis.TabIndex = 3;
            // 
            // lblBit
            // 
            this.lblBit.Location = new System.Drawing.Point(220, 22);
            this.lblBit.Name = "lblBit";
            this.lblBit.Size = new System.Drawing.Size(24, 13);
            this.lblBit.TabIndex = 2;
            this.lblBit.Text = "Bitiş:";
            // 
            // dtBaslangic
            // 
            this.dtBaslangic.EditValue = null;
            this.dtBaslangic.Location = new System.Drawing.Point(80, 19);
            this.dtBaslangic.Name = "dtBaslangic";
            this.dtBaslangic.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dtBaslangic.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dtBaslangic.Size = new System.Drawing.Size(120, 20);
            this.dtBaslangic.TabIndex = 1;
            // 
            // lblBas
            // 
            this.lblBas.Location = new System.Drawing.Point(15, 22);
            this.lblBas.Name = "lblBas";
            this.lblBas.Size = new System.Drawing.Size(49, 13);
            this.lblBas.TabIndex = 0;
            this.lblBas.Text = "Başlangıç:";
            // 
            // gridLoglar
            // 
            this.gridLoglar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridLoglar.Location = new System.Drawing.Point(0, 60);
            this.gridLoglar.MainView = this.gvLoglar;
            this.gridLoglar.Name = "gridLoglar";
            this.gridLoglar.Size = new System.Drawing.Size(1100, 540);
            this.gridLoglar.TabIndex = 1;
            this.gridLoglar.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvLoglar});
            // 
            // gvLoglar
            // 
            this.gvLoglar.GridControl = this.gridLoglar;
            this.gvLoglar.Name = "gvLoglar";
            this.gvLoglar.OptionsBehavior.Editable = false;
            this.gvLoglar.OptionsCustomization.AllowColumnMoving = true;
            this.gvLoglar.OptionsView.ColumnAutoWidth = true;
            this.gvLoglar.OptionsView.EnableAppearanceEvenRow = true;
            this.gvLoglar.OptionsView.ShowGroupPanel = false;
            this.gvLoglar.OptionsView.ShowIndicator = true;
            // 
            // barManager
            // 
            this.barManager.Form = this;
            // 
            // popupMenu
            // 
            this.popupMenu.Manager = this.barManager;
            this.popupMenu.Name = "popupMenu";
            // 
            // frmLoglar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1100, 600);
            this.Controls.Add(this.gridLoglar);
            this.Controls.Add(this.pnlTop);
            this.Name = "frmLoglar";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Sistem Günlüğü";
            ((System.ComponentModel.ISupportInitialize)(this.pnlTop)).EndInit();
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtKelime.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtBitis.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtBitis.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtBaslangic.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtBaslangic.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridLoglar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvLoglar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
