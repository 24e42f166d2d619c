/*
 * Lists pending external quotes from two tables in one grid and lets the user filter, print,
 * export, delete or approve the focused one. The constructor wires the filter buttons, grid
 * buttons, context menu and activation to VerileriGetir and IslemYap, and Load binds the data
 * before shaping the columns. VerileriGetir rebuilds the whole list from a UNION query on every
 * call, and the KaynakTipi value of each row decides which table and which helper the later
 * actions use. IslemYap hands SAHA_TEKLIF rows to SahaSiparisYonetimi. LEGACY_FIS rows are
 * approved here with direct SQL: the customer is found or created if needed, stock is checked, and
 * then the slip change, the customer and stock movements and any collection are written in one
 * transaction. The sonYuklemeHatali flag is the only state shared between the load path and the
 * Activated handler.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
using DevExpress.Utils.Menu;

namespace LORBETOR._4
{
    /// <summary>
    /// Each action reads its input from the grid's focused row. The row's FisID and KaynakTipi
    /// together identify the record, because FisID alone can refer to either source table.
    /// </summary>
    public class frmHariciTeklifler : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Built in the constructor by CreateGridButtons and attached in Load to the unbound
        /// Islemler column. It must exist before Load runs, and the constructor's call order
        /// ensures that.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repoButtons;
        /// <summary>
        /// Built once in the constructor and reused for every right-click on a data row. Its items
        /// act on whatever row is focused when an item is clicked.
        /// </summary>
        private DevExpress.Utils.Menu.DXPopupMenu rightClickMenu;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.PanelControl pnlUst;
        private DevExpress.XtraEditors.LabelControl lblCari;
        private DevExpress.XtraEditors.TextEdit txtCariFiltre;
        private DevExpress.XtraEditors.LabelControl lblBaslangic;
        private DevExpress.XtraEditors.DateEdit deBaslangic;
        private DevExpress.XtraEditors.LabelControl lblBitis;
        private DevExpress.XtraEditors.DateEdit deBitis;
        private DevExpress.XtraEditors.LabelControl lblFisNo;
        private DevExpress.XtraEditors.TextEdit txtFisNoFiltre;
        private DevExpress.XtraEditors.SimpleButton btnFiltrele;
        private DevExpress.XtraEditors.SimpleButton btnTemizle;
        private DevExpress.XtraEditors.SimpleButton btnYenile;
        private DevExpress.XtraEditors.SimpleButton btnHizliIsle;
        private DevExpress.XtraGrid.GridControl gcTeklifler;
        private DevExpress.XtraGrid.Views.Grid.GridView gvTeklifler;
        /// <summary>
        /// Set only in VerileriGetir's catch block and cleared only by the Activated handler.
        /// Without it, closing the error message would reactivate the form, start another load, and
        /// fail again into a new message, repeating while the database stays unreachable. A
        /// successful load does not reset it.
        /// </summary>
        private bool sonYuklemeHatali;

        /// <summary>
        /// InitializeComponent has to run first, because every line after it uses the controls it
        /// creates. On first display, Load and then the first Activated each call VerileriGetir, so
        /// the query normally runs twice when the form opens.
        /// </summary>
        public frmHariciTeklifler()
        {
            InitializeComponent();

            // The grid layout is saved on close under the form name and restored on load with the
            // same key, so renaming the form loses saved layouts.
            this.FormClosing += (s, e) => GridLayoutHelper.SaveLayout(gvTeklifler, this.Name);
            
            // This replaces the shorter title set inside InitializeComponent, because it runs
            // after it.
            this.Text = "Harici Teklif Fişleri (Saha Teklifleri)";
            this.Load += FrmHariciTeklifler_Load;
            // The list reloads on every activation, including return from the child dialogs, except
            // the one that follows closing a load error message. Those dialogs already refresh, so
            // the list loads twice in those cases.
            this.Activated += (s, e) => { if (sonYuklemeHatali) sonYuklemeHatali = false; else VerileriGetir(); };

            // VerileriGetir reads the filter boxes on every call, so refreshing also applies
            // whatever filter text is typed at that moment, the same as the filter button.
            btnYenile.Click += (s, e) => VerileriGetir();
            btnFiltrele.Click += (s, e) => VerileriGetir();
            // This clears all four filter inputs and then reloads.
            btnTemizle.Click += BtnTemizle_Click;

            // Butonlar
            btnHizliIsle.Click += (s, e) => IslemYap("Onayla");

            // Grid Ayarları
            gvTeklifler.DoubleClick += GvTeklifler_DoubleClick;
            // The view is editable only so the button column can receive clicks. Load then locks
            // every other column.
            gvTeklifler.OptionsBehavior.Editable = true;
            // This stays single-select because every action reads one row through
            // GetFocusedDataRow. Extra selected rows would be ignored.
            gvTeklifler.OptionsSelection.MultiSelect = false;
            gvTeklifler.OptionsSelection.EnableAppearanceFocusedRow = true;
            
            // The auto-filter row filters the rows already loaded on the client. It works on top
            // of the SQL filters and does not trigger a new query.
            gvTeklifler.OptionsView.ShowAutoFilterRow = true;
            gvTeklifler.OptionsView.ShowGroupPanel = false;
            // The footer must be visible for the GenelToplam sum summary that Load adds to appear.
            gvTeklifler.OptionsView.ShowFooter = true;

            // This replaces the default context menu on data rows with rightClickMenu.
            gvTeklifler.PopupMenuShowing += GvTeklifler_PopupMenuShowing;

            // This must run before Load, which assigns repoButtons to the Islemler column.
            CreateGridButtons();
            CreateRightClickMenu();
        }

        /// <summary>
        /// Builds one editor instance that the grid shares across every row of the Islemler column.
        /// It holds exactly two buttons, approve and delete, and routes their clicks to
        /// RepoButtons_ButtonClick.
        /// </summary>
        private void CreateGridButtons()
        {
            repoButtons = new RepositoryItemButtonEdit();
            // HideTextEditor hides the text area, so the cell shows only the buttons and never an
            // editable value.
            repoButtons.TextEditStyle = TextEditStyles.HideTextEditor;
            // A new RepositoryItemButtonEdit starts with one default button, and clearing leaves
            // only the two added below.
            repoButtons.Buttons.Clear();

            // The Plus kind, not the caption, is what RepoButtons_ButtonClick checks to start the
            // approval.
            var btnOnayla = new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Plus);
            btnOnayla.Caption = "Hareketleri İşle";
            btnOnayla.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.5F, System.Drawing.FontStyle.Bold);
            btnOnayla.Appearance.ForeColor = System.Drawing.Color.DarkGreen;
            btnOnayla.Appearance.Options.UseFont = true;
            btnOnayla.Appearance.Options.UseForeColor = true;

            var btnSil = new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete);
            btnSil.Caption = "Sil";
            btnSil.Appearance.ForeColor = System.Drawing.Color.Red;
            btnSil.Appearance.Options.UseForeColor = true;

            // Buttons appear in the order they are added, so approve sits to the left of delete.
            repoButtons.Buttons.Add(btnOnayla);
            repoButtons.Buttons.Add(btnSil);
            repoButtons.ButtonClick += RepoButtons_ButtonClick;
            // Registering the item with the grid control ties it to this grid, so the column
            // editor set in Load can use it.
            gcTeklifler.RepositoryItems.Add(repoButtons);
        }

        /// <summary>
        /// The action is chosen by button kind, not by caption, so the Plus and Delete kinds must
        /// stay matched to the approve and delete buttons.
        /// </summary>
        private void RepoButtons_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // Any other button kind does nothing. Only these two kinds are added in
            // CreateGridButtons.
            if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Plus)
            {
                IslemYap("Onayla");
            }
            else if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)
            {
                IslemYap("Sil");
            }
        }

        /// <summary>
        /// Builds a seven-item menu. Approve and delete go through IslemYap and its permission
        /// check. The edit item reuses the double-click handler. The two print items, the export
        /// item and the refresh item call their helpers directly.
        /// </summary>
        private void CreateRightClickMenu()
        {
            rightClickMenu = new DevExpress.Utils.Menu.DXPopupMenu();

            // This is the same action as the toolbar button and the grid's Plus button.
            var item1 = new DevExpress.Utils.Menu.DXMenuItem("Hareketleri İşle (Satışa Çevir)", (s, e) => IslemYap("Onayla"));
            item1.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/apply");

            // Passing null for sender and args works because GvTeklifler_DoubleClick uses neither
            // and reads only the focused row.
            var item2 = new DevExpress.Utils.Menu.DXMenuItem("Fiş Detayını İncele / Düzenle", (s, e) => GvTeklifler_DoubleClick(null, null));
            item2.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/edit");

            var item3 = new DevExpress.Utils.Menu.DXMenuItem("Teklifi Yazdır (Önizleme)", (s, e) => {
                DataRow r = gvTeklifler.GetFocusedDataRow();
                // A missing focused row or a null FisID makes the click do nothing, with no
                // message.
                if (r != null && r["FisID"] != DBNull.Value)
                {
                    int fid = Convert.ToInt32(r["FisID"]);
                    // Rows without a source type are treated as LEGACY_FIS. The same default is
                    // used by double-click and IslemYap.
                    string tip = r.Table.Columns.Contains("KaynakTipi") && r["KaynakTipi"] != DBNull.Value ? r["KaynakTipi"].ToString() : "LEGACY_FIS";
                    // This branch picks the report by source, because the same FisID number means
                    // a different record in each table.
                    if (tip == "SAHA_TEKLIF")
                        RaporYardimcisi.SahaTeklifYazdir(fid, null, this);
                    else
                        RaporYardimcisi.FisYazdir(fid, null, this);
                }
            });
            item3.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("print/print");

            // Prints without a preview, using the template, printer and copy count from
            // SistemParametreleri.Guncel at the moment of the click.
            var item4 = new DevExpress.Utils.Menu.DXMenuItem("Ofis Yazıcısına Gönder (Sessiz)", (s, e) => {
                DataRow r = gvTeklifler.GetFocusedDataRow();
                if (r != null && r["FisID"] != DBNull.Value)
                {
                    int fid = Convert.ToInt32(r["FisID"]);
                    string tip = r.Table.Columns.Contains("KaynakTipi") && r["KaynakTipi"] != DBNull.Value ? r["KaynakTipi"].ToString() : "LEGACY_FIS";
                    var param = SistemParametreleri.Guncel;
                    if (tip == "SAHA_TEKLIF")
                        RaporYardimcisi.SahaTeklifSessizYazdir(fid, param.YazdirmaSablonAdi, param.SecilenYaziciAdi, param.KopyaSayisi);
                    else
                        RaporYardimcisi.FisSessizYazdir(fid, param.YazdirmaSablonAdi, param.SecilenYaziciAdi, param.KopyaSayisi);
                    // The confirmation is shown after the print call returns. It reports that the
                    // job was sent, not that it finished printing.
                    XtraMessageBox.Show("Fiş ofis yazıcısına gönderildi.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            });
            item4.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("print/quickprint");

            // BeginGroup draws a separator above the item, setting delete apart from the
            // non-destructive actions above it.
            var item5 = new DevExpress.Utils.Menu.DXMenuItem("Sil", (s, e) => IslemYap("Sil")) { BeginGroup = true };
            item5.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/delete");

            var item6 = new DevExpress.Utils.Menu.DXMenuItem("Excel'e Aktar", (s, e) => ExportExcel()) { BeginGroup = true };
            item6.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("export/exporttoxlsx");

            var item7 = new DevExpress.Utils.Menu.DXMenuItem("Yenile", (s, e) => VerileriGetir());
            item7.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/refresh");

            // The order of these Add calls is the order shown in the menu.
            rightClickMenu.Items.Add(item1);
            rightClickMenu.Items.Add(item2);
            rightClickMenu.Items.Add(item3);
            rightClickMenu.Items.Add(item4);
            rightClickMenu.Items.Add(item5);
            rightClickMenu.Items.Add(item6);
            rightClickMenu.Items.Add(item7);
        }

        private void GvTeklifler_PopupMenuShowing(object sender, DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs e)
        {
            // The custom menu replaces the grid's own menu only on data rows. Headers and empty
            // areas keep the default behaviour.
            if (e.HitInfo.InRow)
            {
                // Setting Allow to false cancels the grid's built-in menu. The custom menu is then
                // shown at the click point, in gcTeklifler coordinates.
                e.Allow = false;
                MenuIconHelper.ShowMenu(rightClickMenu, DevExpress.LookAndFeel.UserLookAndFeel.Default, null, gcTeklifler, e.Point);
            }
        }

        /// <summary>
        /// Writes the grid view to an .xlsx file chosen by the user and then opens it. If the
        /// dialog is cancelled, nothing is written.
        /// </summary>
        private void ExportExcel()
        {
            using (SaveFileDialog sfd = new SaveFileDialog { Filter = "Excel Çalışma Kitabı|*.xlsx", FileName = "HariciTeklifler.xlsx" })
            {
                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    // The export follows the view, so the current grid filter, sort and visible
                    // columns shape the file.
                    gvTeklifler.ExportToXlsx(sfd.FileName);
                    // UseShellExecute set to true opens the file with the program registered for
                    // .xlsx. Without it, newer .NET runtimes would try to run the file as an
                    // executable and fail.
                    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(sfd.FileName) { UseShellExecute = true });
                }
            }
        }

        /// <summary>
        /// Runs once, before the first activation. It loads the data, formats the totals and date
        /// columns, restores the saved layout, sets captions and visibility, adds the button
        /// column, and finally makes every other column read-only.
        /// </summary>
        private void FrmHariciTeklifler_Load(object sender, EventArgs e)
        {
            // Data is bound before formatting, because the bound columns only exist after the
            // first fill. If the first load fails, these column settings are skipped until the
            // form is reopened.
            VerileriGetir();
            // Kolon formatları
            if (gvTeklifler.Columns["GenelToplam"] != null)
            {
                // The n2 format shows group separators and two decimals in the current culture.
                // For example, 1234.5 is shown with the thousands separator and as ,50 or .50 at
                // the end, depending on the culture.
                gvTeklifler.Columns["GenelToplam"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                gvTeklifler.Columns["GenelToplam"].DisplayFormat.FormatString = "n2";
                // Clearing first leaves exactly one sum item on the column, the footer total of
                // GenelToplam for the rows that pass the filters.
                gvTeklifler.Columns["GenelToplam"].Summary.Clear();
                gvTeklifler.Columns["GenelToplam"].Summary.Add(DevExpress.Data.SummaryItemType.Sum, "GenelToplam", "Toplam: {0:n2} TL");
            }
            if (gvTeklifler.Columns["Tarih"] != null)
            {
                // Times are shown down to the minute. Seconds stored in Tarih are not displayed.
                gvTeklifler.Columns["Tarih"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                gvTeklifler.Columns["Tarih"].DisplayFormat.FormatString = "dd.MM.yyyy HH:mm";
                // This sorts the grid newest first, matching the ORDER BY in VerileriGetir.
                gvTeklifler.Columns["Tarih"].SortOrder = DevExpress.Data.ColumnSortOrder.Descending;
            }

            // The layout is restored after the formats but before captions, visibility and the
            // button column are set, so those settings always win over a saved layout.
            GridLayoutHelper.RestoreLayout(gvTeklifler, this.Name);

            // Kolon Başlık İsimlendirmeleri
            if (gvTeklifler.Columns["FisID"] != null) gvTeklifler.Columns["FisID"].Caption = "Fiş ID";
            // The column names come from the SELECT aliases in VerileriGetir. If an alias is
            // renamed there, the matching null check here quietly skips its caption.
            if (gvTeklifler.Columns["FisNo"] != null) gvTeklifler.Columns["FisNo"].Caption = "Fiş No";
            if (gvTeklifler.Columns["FisTuru"] != null) gvTeklifler.Columns["FisTuru"].Caption = "Fiş Türü";
            if (gvTeklifler.Columns["CariAdi"] != null) gvTeklifler.Columns["CariAdi"].Caption = "Müşteri / Cari Adı";
            if (gvTeklifler.Columns["Tarih"] != null) gvTeklifler.Columns["Tarih"].Caption = "Tarih";
            if (gvTeklifler.Columns["GenelToplam"] != null) gvTeklifler.Columns["GenelToplam"].Caption = "Teklif Tutarı";
            if (gvTeklifler.Columns["Aciklama"] != null) gvTeklifler.Columns["Aciklama"].Caption = "Açıklama";
            // CariID is hidden but stays in each DataRow, because IslemYap reads it to decide
            // whether the customer has to be looked up.
            if (gvTeklifler.Columns["CariID"] != null)
            {
                gvTeklifler.Columns["CariID"].Caption = "Cari ID";
                gvTeklifler.Columns["CariID"].Visible = false;
            }
            // KaynakTipi must stay in the data, because printing, double-click and IslemYap route
            // on it. It is only hidden from view.
            if (gvTeklifler.Columns["KaynakTipi"] != null)
            {
                gvTeklifler.Columns["KaynakTipi"].Visible = false;
                // Removing it from the customization form stops users from dragging the column
                // back into view.
                gvTeklifler.Columns["KaynakTipi"].OptionsColumn.ShowInCustomizationForm = false;
            }

            // İşlem sütunu
            if (gvTeklifler.Columns["Islemler"] == null)
            {
                // The unbound Islemler column holds no data. It exists only to host repoButtons in
                // each row.
                GridColumn colIslem = new GridColumn();
                colIslem.FieldName = "Islemler";
                colIslem.Caption = "İşlemler (Satışa Dönüştür)";
                colIslem.UnboundType = DevExpress.Data.UnboundColumnType.String;
                colIslem.Visible = true;
                // An index beyond the number of visible columns places the column last.
                colIslem.VisibleIndex = 99;
                colIslem.ColumnEdit = repoButtons;
                colIslem.Width = 170;
                // This column stays editable so its buttons receive clicks. The loop below locks
                // every other column.
                colIslem.OptionsColumn.AllowEdit = true;
                gvTeklifler.Columns.Add(colIslem);
            }

            // The view was made editable in the constructor, so without this loop every bound cell
            // could be edited in the grid.
            foreach (GridColumn col in gvTeklifler.Columns)
            {
                if (col.FieldName != "Islemler")
                    col.OptionsColumn.AllowEdit = false;
            }
        }

        /// <summary>
        /// Clears the text and date filters and reloads, so the list shows every pending row from
        /// both sources again.
        /// </summary>
        private void BtnTemizle_Click(object sender, EventArgs e)
        {
            txtCariFiltre.Text = "";
            txtFisNoFiltre.Text = "";
            // A null EditValue makes VerileriGetir skip its date condition.
            deBaslangic.EditValue = null;
            deBitis.EditValue = null;
            VerileriGetir();
        }

        /// <summary>
        /// Builds the UNION query, adds only the filters that are filled in, and fills a new
        /// DataTable that replaces the grid's data source. Any exception is caught: an error is
        /// shown and sonYuklemeHatali is set instead of the error being rethrown.
        /// </summary>
        private void VerileriGetir()
        {
            try
            {
                // The connection is not opened here. SqlDataAdapter.Fill opens a closed connection
                // itself and closes it again when done.
                using (var conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    // Two sources are merged into one shape: pending field quotes from
                    // SahaTeklifleri and external-quote slips from Fisler. KaynakTipi marks which
                    // table FisID refers to, so the IDs of the two sources can overlap.
                    string sql = @"
                SELECT * FROM (
                    SELECT st.TeklifID AS FisID, st.TeklifNo AS FisNo, N'Harici Teklif' AS FisTuru,
                           COALESCE(c.AdSoyad, st.MobilCariAdi, N'Tanımsız Müşteri') AS CariAdi,
                           st.Tarih, st.GenelToplam, st.Aciklama, st.CariID,
                           N'SAHA_TEKLIF' AS KaynakTipi
                    FROM dbo.SahaTeklifleri st
                    LEFT JOIN Cariler c ON st.CariID = c.CariID
                    WHERE st.TeklifTuru = N'HariciTeklif' AND st.Durum = N'Bekliyor'

                    UNION ALL

                    SELECT f.FisID, f.FisNo, f.FisTuru, ISNULL(c.AdSoyad, N'Tanımsız Müşteri') AS CariAdi,
                           f.Tarih, f.GenelToplam, f.Aciklama, f.CariID,
                           N'LEGACY_FIS' AS KaynakTipi
                    FROM Fisler f
                    LEFT JOIN Cariler c ON f.CariID = c.CariID
                    WHERE f.FisTuru = N'Harici Teklif'
                ) AS Birlesik
                WHERE 1=1";

                    // Each condition added here has a matching parameter added below under the
                    // same test. If only one side of a pair is changed, the command ends up with
                    // an undeclared parameter or with an unused one.
                    if (!string.IsNullOrWhiteSpace(txtCariFiltre.Text))
                        sql += " AND (Birlesik.CariAdi LIKE @cari OR Birlesik.Aciklama LIKE @cari)";
                    if (!string.IsNullOrWhiteSpace(txtFisNoFiltre.Text))
                        sql += " AND Birlesik.FisNo LIKE @fisNo";
                    // An empty EditValue or DateTime.MinValue both count as no date bound.
                    if (deBaslangic.EditValue != null && deBaslangic.DateTime != DateTime.MinValue)
                        sql += " AND Birlesik.Tarih >= @bas";
                    if (deBitis.EditValue != null && deBitis.DateTime != DateTime.MinValue)
                        sql += " AND Birlesik.Tarih <= @bit";

                    // Newest comes first, and rows with the same Tarih are ordered by the higher
                    // FisID.
                    sql += " ORDER BY Birlesik.Tarih DESC, Birlesik.FisID DESC";

                    // The filters are bound as parameters, never pasted into the SQL text. Only
                    // fixed condition strings are appended to the query.
                    using (var cmd = new SqlCommand(sql, conn))
                    {
                        if (!string.IsNullOrWhiteSpace(txtCariFiltre.Text))
                            cmd.Parameters.AddWithValue("@cari", "%" + txtCariFiltre.Text.Trim() + "%");
                        if (!string.IsNullOrWhiteSpace(txtFisNoFiltre.Text))
                            cmd.Parameters.AddWithValue("@fisNo", "%" + txtFisNoFiltre.Text.Trim() + "%");
                        if (deBaslangic.EditValue != null && deBaslangic.DateTime != DateTime.MinValue)
                            cmd.Parameters.AddWithValue("@bas", deBaslangic.DateTime.Date);
                        if (deBitis.EditValue != null && deBitis.DateTime != DateTime.MinValue)
                            cmd.Parameters.AddWithValue("@bit", deBitis.DateTime.Date.AddDays(1).AddSeconds(-1));

                        // Each call creates a fresh table. The grid's rows always reflect the
                        // latest query, and nothing from the previous result is merged in.
                        SqlDataAdapter da = new SqlDataAdapter(cmd);
                        DataTable dt = new DataTable();
                        da.Fill(dt);
                        // Replacing the data source rebinds the grid. Columns that already exist,
                        // including the unbound Islemler column, are kept by field name.
                        gcTeklifler.DataSource = dt;
                    }
                }
            }
            catch (Exception ex)
            {
                // The flag is set before the message is shown. Closing the message reactivates the
                // form, and the Activated handler must already see the flag at that point.
                sonYuklemeHatali = true;
                XtraMessageBox.Show("Harici teklifler yüklenirken hata oluştu: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Opens the focused row in frmFisGiris as a modal dialog and reloads when the dialog
        /// closes, whether or not anything was saved.
        /// </summary>
        private void GvTeklifler_DoubleClick(object sender, EventArgs e)
        {
            DataRow r = gvTeklifler.GetFocusedDataRow();
            if (r != null && r["FisID"] != DBNull.Value)
            {
                int fid = Convert.ToInt32(r["FisID"]);
                string kaynakTipi = r.Table.Columns.Contains("KaynakTipi") && r["KaynakTipi"] != DBNull.Value ? r["KaynakTipi"].ToString() : "LEGACY_FIS";
                if (kaynakTipi == "SAHA_TEKLIF")
                {
                    // For field quotes, 0 is passed in the second argument and the ID goes in the
                    // third. That constructor form opens a SahaTeklifleri record rather than a
                    // Fisler slip.
                    new frmFisGiris("", 0, fid).ShowDialog();
                }
                else
                {
                    new frmFisGiris("", fid).ShowDialog();
                }
                // This reload runs for both sources and for any dialog result.
                VerileriGetir();
            }
        }

        /// <summary>
        /// This handles both delete and approve for the focused row, and is reachable from the
        /// toolbar, grid buttons and menu. The permission check comes first, so nothing is read or
        /// shown without it.
        /// </summary>
        private void IslemYap(string islem)
        {
            if (!YetkiSistemi.UyariGosterIfYok("ofis.mobilBekleyenOnay")) return;

            DataRow r = gvTeklifler.GetFocusedDataRow();
            // An empty grid, no focused row or a null FisID ends the action silently.
            if (r == null || r["FisID"] == DBNull.Value) return;

            int fisId = Convert.ToInt32(r["FisID"]);
            string kaynakTipi = r.Table.Columns.Contains("KaynakTipi") && r["KaynakTipi"] != DBNull.Value ? r["KaynakTipi"].ToString() : "LEGACY_FIS";
            string fisNo = r["FisNo"]?.ToString() ?? "";
            // The query never returns a NULL CariAdi, because both UNION branches fall back to a
            // fixed default name. That text is also what the legacy path uses to match or create a
            // customer.
            string cariAdi = r["CariAdi"]?.ToString() ?? "Müşteri";
            // A null total becomes 0 and a null customer becomes 0. A customer ID of 0 means "find
            // or create by name" in the legacy approval path.
            decimal genelToplam = r["GenelToplam"] != DBNull.Value ? Convert.ToDecimal(r["GenelToplam"]) : 0m;
            int cariId = r["CariID"] != DBNull.Value ? Convert.ToInt32(r["CariID"]) : 0;

            // The delete path asks for confirmation, deletes by source, and reloads. Answering No
            // returns without a reload.
            if (islem == "Sil")
            {
                var dr = XtraMessageBox.Show($"'{fisNo}' numaralı harici teklifi kalıcı olarak silmek istediğinize emin misiniz?", "Teklif Silme Onayı", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dr == DialogResult.Yes)
                {
                    // Field quotes are deleted by SahaSiparisYonetimi. Only legacy slips are
                    // deleted with SQL in this method.
                    if (kaynakTipi == "SAHA_TEKLIF")
                    {
                        SahaSiparisYonetimi.TeklifSil(fisId);
                    }
                    else
                    {
                        try
                        {
                            using (var conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                            {
                                // The connection must be open before BeginTransaction can be
                                // called on it.
                                conn.Open();
                                // Item lines are deleted before the header in one batch. The two
                                // statements run inside one transaction.
                                using (var trans = conn.BeginTransaction())
                                using (var cmd = new SqlCommand("DELETE FROM FisKalemleri WHERE FisID = @id; DELETE FROM Fisler WHERE FisID = @id;", conn, trans))
                                {
                                    cmd.Parameters.AddWithValue("@id", fisId);
                                    // A single ExecuteNonQuery runs both DELETE statements. The
                                    // same @id parameter serves both of them.
                                    cmd.ExecuteNonQuery();
                                    trans.Commit();
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // If an error occurs before Commit, the using block disposes the
                            // uncommitted transaction, which rolls it back. The item lines and the
                            // header stay together.
                            XtraMessageBox.Show("Teklif silinirken hata oluştu: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    // This reload runs after both a successful and a failed delete.
                    VerileriGetir();
                }
                return;
            }

            // Onayla / İşlemi Aktar
            if (islem == "Onayla")
            {
                // The popup shows the slip number, customer name and total. On OK it provides the
                // payment method, the collected amount and whether to send the goods to the
                // loading point.
                using (var frm = new frmHariciTeklifIslemPopup(fisNo, cariAdi, genelToplam))
                {
                    // Cancelling the popup returns before anything is read or written, and no
                    // reload follows.
                    if (frm.ShowDialog() != DialogResult.OK) return;

                    string odemeYontemi = frm.SecilenYontem;
                    decimal tahsilatTutari = frm.TahsilatTutari;
                    bool gonderilsinMi = frm.YuklemeNoktasinaGonder;

                    // Field quotes check their stock lines here and then hand the whole approval
                    // to SahaSiparisYonetimi.TeklifOnayla. Legacy slips continue below the return.
                    if (kaynakTipi == "SAHA_TEKLIF")
                    {
                        // Stok uyarı kontrolü
                        int varsayilanDepoId = StokDepoServisi.VarsayilanDepoIdGetir();
                        // Each tuple keeps what the stock check needs: the name for lookup, the
                        // quantity, the resolved warehouse, the stock ID and the unit price.
                        List<(string UrunAdi, decimal Miktar, int DepoID, int StokID, decimal BirimFiyat)> kalemler = new List<(string, decimal, int, int, decimal)>();
                        using (var pConn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                        {
                            pConn.Open();
                            using (var cmdKalem = new SqlCommand("SELECT UrunAdi, Miktar, BirimFiyat, DepoID, StokID FROM dbo.SahaTeklifKalemleri WHERE TeklifID = @id", pConn))
                            {
                                cmdKalem.Parameters.AddWithValue("@id", fisId);
                                using (var reader = cmdKalem.ExecuteReader())
                                {
                                    while (reader.Read())
                                    {
                                        // A NULL or non-positive DepoID falls back to the default
                                        // warehouse. A NULL or non-positive StokID becomes 0,
                                        // which marks the line to be resolved by name below.
                                        kalemler.Add((
                                            reader["UrunAdi"]?.ToString() ?? "",
                                            Convert.ToDecimal(reader["Miktar"]),
                                            reader["DepoID"] != DBNull.Value && Convert.ToInt32(reader["DepoID"]) > 0 ? Convert.ToInt32(reader["DepoID"]) : varsayilanDepoId,
                                            reader["StokID"] != DBNull.Value && Convert.ToInt32(reader["StokID"]) > 0 ? Convert.ToInt32(reader["StokID"]) : 0,
                                            Convert.ToDecimal(reader["BirimFiyat"])
                                        ));
                                    }
                                }
                            }
                            foreach (var k in kalemler)
                            {
                                // A line with no StokID is resolved here by product name.
                                // StokIdBulVeyaOlustur is named as if it can also create a stock
                                // record, and that would happen before the user has confirmed
                                // anything.
                                int resolvedStokId = k.StokID > 0 ? k.StokID : StokDepoServisi.StokIdBulVeyaOlustur(k.UrunAdi, k.BirimFiyat, 0, null, pConn);
                                // For example, a balance of 5 against a Miktar of 8 triggers the
                                // warning, which shows a remaining balance of -3.00. A balance
                                // equal to the quantity passes without a prompt.
                                decimal mevcutStok = StokDepoServisi.StokBakiyeGetir(resolvedStokId, k.DepoID, pConn);
                                // The check is per line against the current balance. Two lines for
                                // the same product and warehouse are each compared to the full
                                // balance, not to what remains after the first line.
                                if (mevcutStok < k.Miktar)
                                {
                                    // Answering Yes only allows this line through. The loop
                                    // continues, and later lines can still raise their own
                                    // warning.
                                    var uyari = XtraMessageBox.Show(
                                        $"'{k.UrunAdi}' ürünü için depoda yeterli stok bulunmuyor!\n\n" +
                                        $"Mevcut Stok: {mevcutStok:N2}\n" +
                                        $"Çıkılmak İstenen: {k.Miktar:N2}\n" +
                                        $"Kalan Bakiye: {(mevcutStok - k.Miktar):N2}\n\n" +
                                        $"Stok miktarının EKSİYE (-) düşmesine izin verilsin mi?",
                                        "Yetersiz Stok Uyarısı", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                                    // Answering No on any single line cancels the whole approval,
                                    // and nothing has been written for this row at that point.
                                    if (uyari != DialogResult.Yes)
                                        return; // İşlemi tamamen iptal et
                                }
                            }
                        }

                        // The name passed to TeklifOnayla falls back from AdSoyad to KullaniciAdi
                        // and then to the literal "Admin", skipping blank or whitespace values.
                        string effName = !string.IsNullOrWhiteSpace(KullaniciSession.AdSoyad) ? KullaniciSession.AdSoyad : (!string.IsNullOrWhiteSpace(KullaniciSession.KullaniciAdi) ? KullaniciSession.KullaniciAdi : "Admin");
                        // When the session has no ID, 1 is passed as the acting user.
                        int effId = KullaniciSession.ID > 0 ? KullaniciSession.ID : 1; // Zaten KullaniciSession.ID ayarlanmışsa direkt kullan, yoksa 1 (Admin) fallback

                        // The false and 0 arguments are passed as fixed values for external
                        // quotes. TeklifOnayla reports failure through result.OK and
                        // result.Mesaj rather than an exception, and the list is refreshed in
                        // both cases.
                        var result = SahaSiparisYonetimi.TeklifOnayla(fisId, odemeYontemi, tahsilatTutari, false, 0, gonderilsinMi, effName, effId);
                        // On success the user is told the sale was processed. Otherwise
                        // result.Mesaj is shown under the error title.
                        if (result.OK)
                        {
                            XtraMessageBox.Show("Harici teklif başarıyla satışa dönüştürüldü.\nCari ve stok hareketleri işlendi.", "İşlem Başarılı", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            XtraMessageBox.Show("İşlem sırasında hata oluştu: " + result.Mesaj, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }

                        // Reloading drops the quote from the list if its Durum is no longer
                        // 'Bekliyor'.
                        VerileriGetir();
                        return;
                    }

                    // From here on the legacy slip is approved on one connection. The customer
                    // lookup, customer creation and slip update below run before any transaction,
                    // so they are committed immediately and stay even if the stock warning later
                    // cancels the approval.
                    using (var conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                    {
                        conn.Open();

                        // Eğer cari yoksa, ilgili cariyi bulup veya yaratıp atama yapalım
                        if (cariId <= 0)
                        {
                            // This uses TOP 1 with no ORDER BY, so when two customers share the
                            // same AdSoyad, which one matches is not defined.
                            using (var cCmd = new SqlCommand("SELECT TOP 1 CariID FROM Cariler WHERE AdSoyad = @ad", conn))
                            {
                                // The match is on the exact AdSoyad value. A customer whose name
                                // differs only in spacing or spelling is not found, and a new one
                                // is created instead.
                                cCmd.Parameters.AddWithValue("@ad", cariAdi);
                                object res = cCmd.ExecuteScalar();
                                if (res != null && res != DBNull.Value) cariId = Convert.ToInt32(res);
                            }
                            // A new customer is created only if no existing customer had this
                            // name.
                            if (cariId <= 0)
                            {
                                // Yeni cari yarat
                                string newCode = "M000001";
                                // The next code is taken as the highest numeric suffix among 'M'
                                // customer codes plus one, zero-padded to six digits. For example,
                                // M000041 as the highest gives M000042, and an empty table gives
                                // M000001. Nothing here stops two concurrent approvals from
                                // reading the same maximum.
                                using (var c = new SqlCommand("SELECT ISNULL(MAX(CAST(SUBSTRING(CariKodu, 2, LEN(CariKodu)) AS INT)), 0) FROM Cariler WHERE CariTipi = 'Müşteri' AND CariKodu LIKE 'M%' AND ISNUMERIC(SUBSTRING(CariKodu, 2, LEN(CariKodu))) = 1", conn))
                                {
                                    int last = Convert.ToInt32(c.ExecuteScalar());
                                    // D6 pads to six digits, and longer numbers are not cut. For
                                    // example, 41 becomes M000042 and 999999 becomes M1000000.
                                    newCode = "M" + (last + 1).ToString("D6");
                                }
                                // The new customer gets only a code, the name from the grid, the
                                // type 'Müşteri' and the active flag. Any other columns keep their
                                // database defaults.
                                using (var cIns = new SqlCommand("INSERT INTO Cariler (CariKodu, AdSoyad, CariTipi, AktifMi) VALUES (@k, @a, 'Müşteri', 1); SELECT SCOPE_IDENTITY();", conn))
                                {
                                    cIns.Parameters.AddWithValue("@k", newCode);
                                    cIns.Parameters.AddWithValue("@a", cariAdi);
                                    // SCOPE_IDENTITY comes back as a decimal, and ExecuteScalar
                                    // returns it boxed, so Convert.ToInt32 is needed rather than a
                                    // cast.
                                    cariId = Convert.ToInt32(cIns.ExecuteScalar());
                                }
                            }
                            // This writes the resolved customer back onto the slip, whether it was
                            // found or newly created.
                            using (var upC = new SqlCommand("UPDATE Fisler SET CariID = @cid WHERE FisID = @fid", conn))
                            {
                                upC.Parameters.AddWithValue("@cid", cariId);
                                upC.Parameters.AddWithValue("@fid", fisId);
                                upC.ExecuteNonQuery();
                            }
                        }

                        // Stok Uyarısı Kontrolü (işlemden önce)
                        int varsayilanDepoId2 = StokDepoServisi.VarsayilanDepoIdGetir();
                        // Unlike the field-quote list, this tuple also carries Tutar and KalemID.
                        // The transaction below needs them for the debit amount and for the
                        // FisKalemID and stock-movement links.
                        var kalemler = new System.Collections.Generic.List<(string UrunAdi, decimal Miktar, int DepoID, int StokID, decimal BirimFiyat, decimal Tutar, int KalemID)>();
                        // Tutar is computed in SQL as Miktar * BirimFiyat. This line amount
                        // becomes both Tutar and NetTutar on the debit movement, with VAT fixed at
                        // 0. For example, 3 × 12.50 gives 37.50.
                        using (var cmdKalem = new SqlCommand("SELECT KalemID, UrunAdi, Miktar, BirimFiyat, (Miktar * BirimFiyat) as Tutar, DepoID, StokID FROM FisKalemleri WHERE FisID = @id", conn))
                        {
                            cmdKalem.Parameters.AddWithValue("@id", fisId);
                            using (var reader = cmdKalem.ExecuteReader())
                            {
                                while (reader.Read())
                                {
                                    int kId = Convert.ToInt32(reader["KalemID"]);
                                    string uAdi = reader["UrunAdi"]?.ToString() ?? "";
                                    decimal miktar = Convert.ToDecimal(reader["Miktar"]);
                                    decimal birimFiyat = Convert.ToDecimal(reader["BirimFiyat"]);
                                    decimal tutar = Convert.ToDecimal(reader["Tutar"]);
                                    // These are the same warehouse and stock fallbacks as in the
                                    // field-quote branch, using the default warehouse read just
                                    // above.
                                    int dId = reader["DepoID"] != DBNull.Value && Convert.ToInt32(reader["DepoID"]) > 0 ? Convert.ToInt32(reader["DepoID"]) : varsayilanDepoId2;
                                    int sId = reader["StokID"] != DBNull.Value && Convert.ToInt32(reader["StokID"]) > 0 ? Convert.ToInt32(reader["StokID"]) : 0;
                                    kalemler.Add((uAdi, miktar, dId, sId, birimFiyat, tutar, kId));
                                }
                            }
                        }

                        // This check runs on the connection before any transaction exists. A stock
                        // ID resolved here is not reused: it is looked up again inside the
                        // transaction.
                        foreach (var k in kalemler)
                        {
                            int resolvedStokId = k.StokID > 0 ? k.StokID : StokDepoServisi.StokIdBulVeyaOlustur(k.UrunAdi, k.BirimFiyat, 0, null, conn);
                            decimal mevcutStok = StokDepoServisi.StokBakiyeGetir(resolvedStokId, k.DepoID, conn);
                            if (mevcutStok < k.Miktar)
                            {
                                var uyari = XtraMessageBox.Show(
                                    $"'{k.UrunAdi}' ürünü için depoda yeterli stok bulunmuyor!\n\n" +
                                    $"Mevcut Stok: {mevcutStok:N2}\n" +
                                    $"Çıkılmak İstenen: {k.Miktar:N2}\n" +
                                    $"Kalan Bakiye: {(mevcutStok - k.Miktar):N2}\n\n" +
                                    $"Stok miktarının EKSİYE (-) düşmesine izin verilsin mi?",
                                    "Yetersiz Stok Uyarısı", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                                if (uyari != DialogResult.Yes)
                                    return; // İşlemi tamamen iptal
                            }
                        }

                        // This uses the same session fallback as the field-quote branch: user ID 1
                        // when the session has no positive ID.
                        int kullaniciId = KullaniciSession.ID > 0 ? KullaniciSession.ID : 1;

                        // Tüm veritabanı işlemleri başarıyla denetlendiyse TRANSACTION başlat
                        using (var trans = conn.BeginTransaction())
                        {
                            // Everything from here to Commit shares one transaction. Any exception
                            // rolls back the slip update and all movement rows together.
                            try
                            {
                                // 1. Fiş türünü Saha Siparişi olarak kaydet
                                string mevcutAciklama = "";
                                // Each command on this connection must be given trans. SqlCommand
                                // refuses to run on a connection that has a pending local
                                // transaction unless the command is enlisted in it.
                                using (var getAciklama = new SqlCommand("SELECT Aciklama FROM Fisler WHERE FisID = @id", conn, trans))
                                {
                                    getAciklama.Parameters.AddWithValue("@id", fisId);
                                    object ack = getAciklama.ExecuteScalar();
                                    if (ack != null && ack != DBNull.Value) mevcutAciklama = ack.ToString();
                                }

                                // The text is cleaned for use on the movement rows. For example,
                                // "[Harici Teklif] acil" loses the marker and becomes "acil", then
                                // "acil (Saha)", and after a cash payment "acil (Saha) [Nakit] -
                                // Tahsil Edildi (" plus the current time and ")".
                                string cleanExisting = (mevcutAciklama ?? "").Replace("[Harici Teklif]", "").Replace("Harici Teklif", "").Trim();
                                // The (Saha) tag is added only when it is not already there, so
                                // approving text that already carries it does not double the tag.
                                if (!cleanExisting.Contains("(Saha)")) cleanExisting = (cleanExisting + " (Saha)").Trim();

                                // Veresiye gets only a marker and a timestamp. Every other method
                                // is also marked as collected.
                                if (odemeYontemi == "Veresiye")
                                    cleanExisting = cleanExisting + " [Veresiye] (" + DateTime.Now.ToString("dd.MM.yyyy HH:mm") + ")";
                                else
                                    cleanExisting = cleanExisting + " [" + odemeYontemi + "] - Tahsil Edildi (" + DateTime.Now.ToString("dd.MM.yyyy HH:mm") + ")";

                                // This collapses the double spaces left where the marker was
                                // removed. Replace runs only once, so runs of three or more spaces
                                // shrink but can survive.
                                cleanExisting = cleanExisting.Replace("  ", " ").Trim();

                                // The slip's own description is appended to, not overwritten,
                                // using a separate suffix. The cleaned text built above is only
                                // used on the movement rows.
                                string fisAciklamaEki = " - " + odemeYontemi + (odemeYontemi == "Veresiye" ? " işlendi" : " tahsil edildi") + (gonderilsinMi ? " ve Yükleme Noktasına Gönderildi" : "") + " (" + DateTime.Now.ToString("dd.MM.yyyy HH:mm") + ")";
                                // Changing FisTuru away from 'Harici Teklif' is what drops this
                                // slip from the pending list on the next refresh.
                                using (var onayCmd = new SqlCommand("UPDATE Fisler SET FisTuru = 'Saha Siparişi', Aciklama = ISNULL(Aciklama, '') + @ack WHERE FisID = @id", conn, trans))
                                {
                                    // This is the only write to Fisler inside the transaction. The
                                    // slip's customer was already set before the transaction
                                    // began.
                                    onayCmd.Parameters.AddWithValue("@ack", fisAciklamaEki);
                                    onayCmd.Parameters.AddWithValue("@id", fisId);
                                    onayCmd.ExecuteNonQuery();
                                }

                                // 2. Cari Hareket ve Stok Hareket işlemlerini ilgili kalemlere göre DÖN
                                foreach (var k in kalemler)
                                {
                                    // Each movement description starts with the product name and
                                    // adds the cleaned slip text in parentheses if that text is
                                    // not empty.
                                    string hAciklama = $"{k.UrunAdi}" + (string.IsNullOrWhiteSpace(cleanExisting) ? "" : $" ({cleanExisting})");
                                    // Descriptions are cut to 250 characters here and on the other
                                    // movement rows. This presumably matches the column width.
                                    if (hAciklama.Length > 250) hAciklama = hAciklama.Substring(0, 250);

                                    // The quantity is shown with up to two decimals and no
                                    // trailing zeros. For example, 3.50 appears as 3.5 and 2.00 as
                                    // 2.
                                    string teslimAciklamasi = gonderilsinMi ? $"(Yükleme Noktasına Gönderildi) - kalan {k.Miktar:0.##}" : "";
                                    // When the goods are sent to the loading point, the full
                                    // quantity is recorded as still undelivered. Otherwise the
                                    // remaining quantity is 0.
                                    decimal kalanMik = gonderilsinMi ? k.Miktar : 0;

                                    // One debit row is written per item line. VAT rate and VAT
                                    // amount are 0, the date comes from the server's GETDATE, and
                                    // the row is linked to its item through FisKalemID.
                                    using (var chCmd = new SqlCommand(@"INSERT INTO CariHareketler 
                                (CariID, IslemTipi, Aciklama, Miktar, BirimFiyat, Tutar, Tarih, KdvOrani, KdvTutari, NetTutar, KullaniciID, FisKalemID, KalanTeslimMiktar, TeslimAciklama) 
                                VALUES (@cid, 'Borç', @ack, @mik, @bf, @tutar, GETDATE(), 0, 0, @tutar, @kid, @fkid, @kalanMik, @tesAck)", conn, trans))
                                    {
                                        // cariId is at this point either the slip's original
                                        // customer or the one found or created above, and never 0
                                        // unless creation returned 0.
                                        chCmd.Parameters.AddWithValue("@cid", cariId);
                                        chCmd.Parameters.AddWithValue("@ack", hAciklama);
                                        chCmd.Parameters.AddWithValue("@mik", k.Miktar);
                                        chCmd.Parameters.AddWithValue("@bf", k.BirimFiyat);
                                        chCmd.Parameters.AddWithValue("@tutar", k.Tutar);
                                        chCmd.Parameters.AddWithValue("@fkid", k.KalemID);
                                        chCmd.Parameters.AddWithValue("@kalanMik", kalanMik);
                                        chCmd.Parameters.AddWithValue("@tesAck", teslimAciklamasi);
                                        chCmd.Parameters.AddWithValue("@kid", kullaniciId);
                                        chCmd.ExecuteNonQuery();
                                    }

                                    // The description is added to GizliAciklamalar only if that
                                    // exact text is not already there. Because the text includes a
                                    // timestamp, each approval normally adds new rows.
                                    using (var giz = new SqlCommand("IF NOT EXISTS (SELECT 1 FROM GizliAciklamalar WHERE Aciklama = @ack) INSERT INTO GizliAciklamalar (Aciklama) VALUES (@ack)", conn, trans))
                                    {
                                        // This runs once per item line, inside the same
                                        // transaction as the debit row.
                                        giz.Parameters.AddWithValue("@ack", hAciklama);
                                        giz.ExecuteNonQuery();
                                    }

                                    // The stock ID is resolved again inside the transaction. Any
                                    // stock record created by the pre-check was committed outside
                                    // this transaction and is not rolled back with it.
                                    int resolvedStokId = k.StokID > 0 ? k.StokID : StokDepoServisi.StokIdBulVeyaOlustur(k.UrunAdi, k.BirimFiyat, 0, null, conn, trans);
                                    // Warehouse IDs were already defaulted when the lines were
                                    // read, so this fallback matters only when that default was
                                    // not positive.
                                    int resolvedDepoId = k.DepoID > 0 ? k.DepoID : StokDepoServisi.VarsayilanDepoIdGetir(conn, trans);

                                    // A stock OUT movement is written only when the stock ID, the
                                    // warehouse and a positive quantity are all present. Lines
                                    // that fail this still get their customer debit.
                                    if (resolvedStokId > 0 && resolvedDepoId > 0 && k.Miktar > 0)
                                    {
                                        // The connection and transaction are passed along, so the
                                        // stock OUT row is committed or rolled back with the
                                        // customer rows. The movement is linked to both the slip
                                        // and the item line.
                                        StokDepoServisi.StokHareketiKaydet(
                                            resolvedStokId, resolvedDepoId,
                                            "ÇIKIŞ", "Saha Siparişi", k.Miktar, k.BirimFiyat, k.Tutar, 0,
                                            fisId, k.KalemID, cariId, hAciklama, kullaniciId,
                                            conn, trans);
                                    }
                                }

                                // 3. Eğer Veresiye Değilse Alacak Hareketi kaydet
                                if (odemeYontemi != "Veresiye" && tahsilatTutari > 0)
                                {
                                    // The label depends on the method. For example, Nakit and
                                    // Kredi Kartı get fixed labels, and any other method such as
                                    // Havale becomes "Havale Tahsilat".
                                    string altAciklama = odemeYontemi == "Nakit" ? "Nakit Tahsilat" : (odemeYontemi == "Kredi Kartı" ? "Kredi Kartı Tahsilat" : $"{odemeYontemi} Tahsilat");
                                    // Unlike the debit rows, the collection rows are not tied to
                                    // an item line and do not carry delivery fields.
                                    string tAciklama = altAciklama + (string.IsNullOrWhiteSpace(cleanExisting) ? "" : $" ({cleanExisting})");
                                    if (tAciklama.Length > 250) tAciklama = tAciklama.Substring(0, 250);

                                    // The collection is recorded as one unit at the collected
                                    // amount. For example, collecting 500 writes Miktar 1,
                                    // BirimFiyat 500, Tutar 500 and NetTutar 500 as a credit to
                                    // the customer.
                                    using (var tahsilCmd = new SqlCommand(@"INSERT INTO CariHareketler 
                                (CariID, IslemTipi, Aciklama, Miktar, BirimFiyat, Tutar, Tarih, KdvOrani, KdvTutari, NetTutar, KullaniciID) 
                                VALUES (@cid, 'Alacak', @ack, 1, @tutar, @tutar, GETDATE(), 0, 0, @tutar, @kid)", conn, trans))
                                    {
                                        tahsilCmd.Parameters.AddWithValue("@cid", cariId);
                                        tahsilCmd.Parameters.AddWithValue("@ack", tAciklama);
                                        tahsilCmd.Parameters.AddWithValue("@tutar", tahsilatTutari);
                                        tahsilCmd.Parameters.AddWithValue("@kid", kullaniciId);
                                        tahsilCmd.ExecuteNonQuery();
                                    }

                                    // Ana Kasa'ya eş zamanlı para birimi alacağı
                                    int kasaCariId = 0;
                                    // The cash account is looked up by type 'Kasa' and the exact
                                    // name 'MERKEZ KASA'. If none is found, the customer credit
                                    // above is still written and the cash row is skipped.
                                    using (var getKasa = new SqlCommand("SELECT TOP 1 CariID FROM Cariler WHERE CariTipi = 'Kasa' AND AdSoyad = 'MERKEZ KASA'", conn, trans))
                                    {
                                        object kasaRes = getKasa.ExecuteScalar();
                                        if (kasaRes != null && kasaRes != DBNull.Value) kasaCariId = Convert.ToInt32(kasaRes);
                                    }

                                    if (kasaCariId > 0)
                                    {
                                        // The cash row's description names the customer instead of
                                        // repeating the slip text, so the cash account's movements
                                        // show who paid.
                                        string kasaAciklama = (odemeYontemi == "Nakit" ? "Nakit Tahsilat" : (odemeYontemi == "Kredi Kartı" ? "Kredi Kartı Tahsilat" : $"{odemeYontemi} Tahsilat")) + $" ({cariAdi})";
                                        if (kasaAciklama.Length > 250) kasaAciklama = kasaAciklama.Substring(0, 250);

                                        using (var tahKasaCmd = new SqlCommand(@"INSERT INTO CariHareketler 
                                    (CariID, IslemTipi, Aciklama, Miktar, BirimFiyat, Tutar, Tarih, KdvOrani, KdvTutari, NetTutar, KullaniciID) 
                                    VALUES (@kcid, 'Alacak', @kack, 1, @ktutar, @ktutar, GETDATE(), 0, 0, @ktutar, @kid)", conn, trans))
                                        {
                                            tahKasaCmd.Parameters.AddWithValue("@kcid", kasaCariId);
                                            tahKasaCmd.Parameters.AddWithValue("@kack", kasaAciklama);
                                            tahKasaCmd.Parameters.AddWithValue("@ktutar", tahsilatTutari);
                                            tahKasaCmd.Parameters.AddWithValue("@kid", kullaniciId);
                                            tahKasaCmd.ExecuteNonQuery();
                                        }
                                    }
                                }

                                // Commit comes before the success message. If Commit itself
                                // throws, the catch block tries to roll back an already-completed
                                // transaction, and that second exception is not handled.
                                trans.Commit();
                                // The success message appears only after Commit, so it is never
                                // shown for work that was rolled back.
                                XtraMessageBox.Show("Harici teklif başarıyla satışa dönüştürüldü.\nCari ve stok hareketleri işlendi.", "İşlem Başarılı", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            catch (Exception ex)
                            {
                                // Rollback undoes every write since BeginTransaction. The customer
                                // created or assigned before the transaction is not included and
                                // remains.
                                trans.Rollback();
                                XtraMessageBox.Show("İşlem sırasında hata oluştu: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                    }
                    // The approved slip no longer has FisTuru 'Harici Teklif', so this reload
                    // drops it from the list. A No at the stock warning returns before this point
                    // and skips the reload.
                    VerileriGetir();
                }
            }
        }

        /// <summary>
        /// This follows the standard form disposal pattern. It disposes the components container
        /// when one exists, then lets the base form release its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the filter panel and the grid with fixed positions and sizes. gcTeklifler is
        /// added before pnlUst, so the Top-docked panel takes its strip first and the grid fills
        /// the remaining space. The grid gets no columns here: they come from the first data
        /// binding and from Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlUst = new DevExpress.XtraEditors.PanelControl();
            this.lblCari = new DevExpress.XtraEditors.LabelControl();
            this.txtCariFiltre = new DevExpress.XtraEditors.TextEdit();
            this.lblBaslangic = new DevExpress.XtraEditors.LabelControl();
            this.deBaslangic = new DevExpress.XtraEditors.DateEdit();
            this.lblBitis = new DevExpress.XtraEditors.LabelControl();
            this.deBitis = new DevExpress.XtraEditors.DateEdit();
            this.lblFisNo = new DevExpress.XtraEditors.LabelControl();
            this.txtFisNoFiltre = new DevExpress.XtraEditors.TextEdit();
            this.btnFiltrele = new DevExpress.XtraEditors.SimpleButton();
            this.btnTemizle = new DevExpress.XtraEditors.SimpleButton();
            this.btnYenile = new DevExpress.XtraEditors.SimpleButton();
            this.btnHizliIsle = new DevExpress.XtraEditors.SimpleButton();
            this.gcTeklifler = new DevExpress.XtraGrid.GridControl();
            this.gvTeklifler = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.pnlUst)).BeginInit();
            this.pnlUst.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtCariFiltre.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deBaslangic.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deBaslangic.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deBitis.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deBitis.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFisNoFiltre.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcTeklifler)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvTeklifler)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlUst
            // 
            this.pnlUst.Controls.Add(this.lblCari);
            this.pnlUst.Controls.Add(this.txtCariFiltre);
            this.pnlUst.Controls.Add(this.lblBaslangic);
            this.pnlUst.Controls.Add(this.deBaslangic);
            this.pnlUst.Controls.Add(this.lblBitis);
            this.pnlUst.Controls.Add(this.deBitis);
            this.pnlUst.Controls.Add(this.lblFisNo);
            this.pnlUst.Controls.Add(this.txtFisNoFiltre);
            this.pnlUst.Controls.Add(this.btnFiltrele);
            this.pnlUst.Controls.Add(this.btnTemizle);
            this.pnlUst.Controls.Add(this.btnYenile);
            this.pnlUst.Controls.Add(this.btnHizliIsle);
            this.pnlUst.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlUst.Location = new System.Drawing.Point(0, 0);
            this.pnlUst.Name = "pnlUst";
            this.pnlUst.Size = new System.Drawing.Size(1100, 52);
            this.pnlUst.TabIndex = 0;
            // 
            // lblCari
            // 
            this.lblCari.Location = new System.Drawing.Point(12, 19);
            this.lblCari.Name = "lblCari";
            this.lblCari.Size = new System.Drawing.Size(24, 13);
            this.lblCari.Text = "Cari:";
            // 
            // txtCariFiltre
            // 
            this.txtCariFiltre.Location = new System.Drawing.Point(42, 16);
            this.txtCariFiltre.Name = "txtCariFiltre";
            this.txtCariFiltre.Size = new System.Drawing.Size(115, 20);
            // 
            // lblBaslangic
            // 
            this.lblBaslangic.Location = new System.Drawing.Point(168, 19);
            this.lblBaslangic.Name = "lblBaslangic";
            this.lblBaslangic.Size = new System.Drawing.Size(48, 13);
            this.lblBaslangic.Text = "Başlangıç:";
            // 
            // deBaslangic
            // 
            this.deBaslangic.EditValue = null;
            this.deBaslangic.Location = new System.Drawing.Point(220, 16);
            this.deBaslangic.Name = "deBaslangic";
            this.deBaslangic.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.deBaslangic.Size = new System.Drawing.Size(95, 20);
            // 
            // lblBitis
            // 
            this.lblBitis.Location = new System.Drawing.Point(325, 19);
            this.lblBitis.Name = "lblBitis";
            this.lblBitis.Size = new System.Drawing.Size(23, 13);
            this.lblBitis.Text = "Bitiş:";
            // 
            // deBitis
            // 
            this.deBitis.EditValue = null;
            this.deBitis.Location = new System.Drawing.Point(353, 16);
            this.deBitis.Name = "deBitis";
            this.deBitis.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.deBitis.Size = new System.Drawing.Size(95, 20);
            // 
            // lblFisNo
            // 
            this.lblFisNo.Location = new System.Drawing.Point(460, 19);
            this.lblFisNo.Name = "lblFisNo";
            this.lblFisNo.Size = new System.Drawing.Size(33, 13);
            this.lblFisNo.Text = "Fiş No:";
            // 
            // txtFisNoFiltre
            // 
            this.txtFisNoFiltre.Location = new System.Drawing.Point(498, 16);
            this.txtFisNoFiltre.Name = "txtFisNoFiltre";
            this.txtFisNoFiltre.Size = new System.Drawing.Size(90, 20);
            // 
            // btnFiltrele
            // 
            this.btnFiltrele.Location = new System.Drawing.Point(600, 13);
            this.btnFiltrele.Name = "btnFiltrele";
            this.btnFiltrele.Size = new System.Drawing.Size(70, 26);
            this.btnFiltrele.Text = "Filtrele";
            // 
            // btnTemizle
            // 
            this.btnTemizle.Location = new System.Drawing.Point(676, 13);
            this.btnTemizle.Name = "btnTemizle";
            this.btnTemizle.Size = new System.Drawing.Size(70, 26);
            this.btnTemizle.Text = "Temizle";
            // 
            // btnYenile
            // 
            this.btnYenile.Location = new System.Drawing.Point(752, 13);
            this.btnYenile.Name = "btnYenile";
            this.btnYenile.Size = new System.Drawing.Size(70, 26);
            this.btnYenile.Text = "Yenile";
            // 
            // btnHizliIsle
            // 
            this.btnHizliIsle.Location = new System.Drawing.Point(835, 11);
            this.btnHizliIsle.Name = "btnHizliIsle";
            this.btnHizliIsle.Size = new System.Drawing.Size(180, 30);
            this.btnHizliIsle.Text = "Seçileni Onayla & İşle";
            this.btnHizliIsle.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.btnHizliIsle.Appearance.ForeColor = System.Drawing.Color.DarkGreen;
            this.btnHizliIsle.Appearance.Options.UseFont = true;
            this.btnHizliIsle.Appearance.Options.UseForeColor = true;
            // 
            // gcTeklifler
            // 
            this.gcTeklifler.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcTeklifler.Location = new System.Drawing.Point(0, 52);
            this.gcTeklifler.MainView = this.gvTeklifler;
            this.gcTeklifler.Name = "gcTeklifler";
            this.gcTeklifler.Size = new System.Drawing.Size(1100, 550);
            this.gcTeklifler.TabIndex = 1;
            this.gcTeklifler.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
                this.gvTeklifler});
            // 
            // gvTeklifler
            // 
            this.gvTeklifler.GridControl = this.gcTeklifler;
            this.gvTeklifler.Name = "gvTeklifler";
            // 
            // frmHariciTeklifler
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1100, 600);
            this.Controls.Add(this.gcTeklifler);
            this.Controls.Add(this.pnlUst);
            this.Name = "frmHariciTeklifler";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Harici Teklif Fişleri";
            ((System.ComponentModel.ISupportInitialize)(this.pnlUst)).EndInit();
            this.pnlUst.ResumeLayout(false);
            this.pnlUst.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtCariFiltre.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deBaslangic.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deBaslangic.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deBitis.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deBitis.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFisNoFiltre.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcTeklifler)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvTeklifler)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
