/*
 * Shows a read-only grid of stock movements with each product's running quantity, remaining value
 * and cumulative profit, filtered by product, depot and date range. The constructor sets a 30-day
 * default range. It then hooks Load, FormClosing, cell painting and the right-click menus, and
 * fills both lookups from the database. Load styles the grid and calls Listele. Listele runs one
 * SQL query whose windowed sums cover all of a product's movements before the filters apply, binds
 * the result, restores the saved layout under the key gvHareketlerV2 and reapplies fonts and
 * number formats. F5, the Getir button and the Yenile menu item all rerun Listele, and closing the
 * form saves the layout.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;

namespace LORBETOR._4
{
    /// <summary>
    /// Stock-movement list per product and depot over a date range, with running quantity,
    /// remaining value and cumulative profit per product. The constructor fills the lookups; the
    /// first query runs on Load.
    /// </summary>
    public class frmStokHareketleri : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Product ID passed to the constructor. It is read only by FiltreleriDoldur, to preselect
        /// the stock lookup, and is not changed afterwards.
        /// </summary>
        private int _seciliStokId = 0;

        /// <summary>
        /// Created in InitializeComponent and disposed in Dispose; none of the controls below is
        /// added to it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.PanelControl pnlFiltre;
        private DevExpress.XtraEditors.LabelControl lblStok;
        private DevExpress.XtraEditors.LookUpEdit sluStok;
        private DevExpress.XtraEditors.LabelControl lblDepo;
        private DevExpress.XtraEditors.LookUpEdit sluDepo;
        private DevExpress.XtraEditors.LabelControl lblBaslangic;
        private DevExpress.XtraEditors.DateEdit dtpBaslangic;
        private DevExpress.XtraEditors.LabelControl lblBitis;
        private DevExpress.XtraEditors.DateEdit dtpBitis;
        private DevExpress.XtraEditors.SimpleButton btnFiltrele;
        private DevExpress.XtraEditors.PanelControl pnlBottom;
        private DevExpress.XtraEditors.SimpleButton btnDisaAktar;
        private DevExpress.XtraEditors.SimpleButton btnKapat;
        /// <summary>
        /// The grid and its only view. Listele replaces the DataSource on every call, and save,
        /// restore and reset all use the layout key gvHareketlerV2.
        /// </summary>
        private DevExpress.XtraGrid.GridControl gcHareketler;
        private DevExpress.XtraGrid.Views.Grid.GridView gvHareketler;
        /// <summary>
        /// The thirteen designer columns. Listele clears and rebuilds the view's columns from the
        /// result set when no Giren Miktar column exists, so after the first query these fields no
        /// longer belong to the view.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn colTarih;
        private DevExpress.XtraGrid.Columns.GridColumn colStokKodu;
        private DevExpress.XtraGrid.Columns.GridColumn colStokAdi;
        private DevExpress.XtraGrid.Columns.GridColumn colDepoAdi;
        private DevExpress.XtraGrid.Columns.GridColumn colYon;
        private DevExpress.XtraGrid.Columns.GridColumn colTur;
        private DevExpress.XtraGrid.Columns.GridColumn colGiris;
        private DevExpress.XtraGrid.Columns.GridColumn colCikis;
        private DevExpress.XtraGrid.Columns.GridColumn colBirim;
        private DevExpress.XtraGrid.Columns.GridColumn colBirimFiyat;
        private DevExpress.XtraGrid.Columns.GridColumn colTutar;
        private DevExpress.XtraGrid.Columns.GridColumn colCari;
        private DevExpress.XtraGrid.Columns.GridColumn colAciklama;

        /// <summary>
        /// stokId preselects a product in the stock lookup; 0 selects the "TÜM STOKLAR" row, which
        /// means no product filter.
        /// </summary>
        public frmStokHareketleri(int stokId = 0)
        {
            _seciliStokId = stokId;
            // InitializeComponent has to come first, because every statement below uses controls
            // it creates, such as dtpBaslangic, gvHareketler and btnFiltrele.
            InitializeComponent();
            // Export stays reachable through the grid's right-click menu while this button is
            // hidden.
            if (btnDisaAktar != null) btnDisaAktar.Visible = false;
            // Varsayılan tarih aralığı: Son 30 gün
            dtpBaslangic.DateTime = DateTime.Today.AddDays(-30);
            // Today's last second, e.g. day D gives D 23:59:59. Listele rebuilds the end bound
            // from the date part anyway.
            dtpBitis.DateTime = DateTime.Today.AddDays(1).AddSeconds(-1);

            // Runs when the form is first shown. With stokId 0 and today being day D, the first
            // query covers D−30 00:00 up to D 23:59:59 for every stock and every depot.
            this.Load += (s, e) =>
            {
                // Icons are set only when the DevExpress image cache exists; otherwise the buttons
                // keep their text alone.
                if (DevExpress.Images.ImageResourceCache.Default != null)
                {
                    btnFiltrele.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/refresh");
                    btnFiltrele.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
                    btnKapat.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/cancel");
                    btnKapat.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
                }
                UygulaCariTarziGridGorunumu();
                Listele();
            };

            // Raised however the form closes: through btnKapat_Click, Esc in the key handler or
            // the title-bar close button.
            this.FormClosing += (s, e) =>
            {
                try
                {
                    if (gvHareketler != null)
                    {
                        // The active filter is cleared before saving so that a filter typed in the
                        // auto-filter row does not come back with the layout.
                        gvHareketler.ActiveFilter.Clear();
                    }
                    // Any failure here is swallowed so that saving the layout can never block
                    // closing the form.
                    GridLayoutHelper.SaveLayout(gvHareketler, this.Name, "gvHareketlerV2", kapanis: true);
                }
                catch { }
            };

            // Only the text appearance is changed, and e.Handled is never set, so the grid still
            // draws each cell. Field names are matched exactly against the query's column aliases,
            // so renaming an alias in Listele needs the same change here.
            gvHareketler.CustomDrawCell += (s, e) =>
            {
                // Negative handles are the auto-filter and group rows, which get no colouring.
                if (e.RowHandle < 0) return;
                string fn = e.Column.FieldName;
                // Entry columns turn green and exit columns crimson. Each value goes through
                // ToString and decimal.TryParse, so a value that does not parse keeps the default
                // colour instead of throwing.
                if (fn == "Giren Miktar" || fn == "Giriş Fiyat" || fn == "Giriş Tutar")
                {
                    // Only values above zero are coloured. Rows of the opposite direction carry 0
                    // here and keep the default colour.
                    if (e.CellValue != null && e.CellValue != DBNull.Value && decimal.TryParse(e.CellValue.ToString(), out decimal val) && val > 0)
                        e.Appearance.ForeColor = System.Drawing.Color.FromArgb(0, 140, 20); // Stok Girişi Yeşil
                }
                else if (fn == "Çıkan Miktar" || fn == "Çıkış Fiyat" || fn == "Çıkış Tutar")
                {
                    if (e.CellValue != null && e.CellValue != DBNull.Value && decimal.TryParse(e.CellValue.ToString(), out decimal val) && val > 0)
                        e.Appearance.ForeColor = System.Drawing.Color.Crimson; // Stok Çıkışı Kırmızı
                }
                else if (fn == "Kalan Miktar" || fn == "Kalan Tutar")
                {
                    // The bold font is set before the value is parsed, so an empty or unparsable
                    // cell in these two columns is still bold.
                    e.Appearance.Font = new System.Drawing.Font(e.Appearance.Font, System.Drawing.FontStyle.Bold);
                    // Zero stays in the default colour; only negative or positive running figures
                    // are highlighted.
                    if (e.CellValue != null && e.CellValue != DBNull.Value && decimal.TryParse(e.CellValue.ToString(), out decimal val))
                    {
                        // For example, a running quantity of −2 shows crimson, 5 shows dark blue
                        // and 0 keeps the default colour.
                        if (val < 0) e.Appearance.ForeColor = System.Drawing.Color.Crimson; // Eksiye düştüyse çok dikkat çekici kırmızı
                        else if (val > 0) e.Appearance.ForeColor = System.Drawing.Color.DarkBlue; // Stokta kalan pozitif variyet göstergesi
                    }
                }
                else if (fn == "Kâr Akışı")
                {
                    // Kâr Akışı uses the same bold and sign rule, with green for positive totals:
                    // a cumulative 15 is green and −4 is crimson.
                    e.Appearance.Font = new System.Drawing.Font(e.Appearance.Font, System.Drawing.FontStyle.Bold);
                    if (e.CellValue != null && e.CellValue != DBNull.Value && decimal.TryParse(e.CellValue.ToString(), out decimal val))
                    {
                        if (val < 0) e.Appearance.ForeColor = System.Drawing.Color.Crimson; // Zarar
                        else if (val > 0) e.Appearance.ForeColor = System.Drawing.Color.FromArgb(0, 140, 20); // Kâr Yeşil
                    }
                }
            };

            // Built once in the constructor and shown again on every right-click over rows or
            // empty grid space. Its handlers capture gcHareketler and gvHareketler from this form.
            DevExpress.Utils.Menu.DXPopupMenu rightClickMenu = new DevExpress.Utils.Menu.DXPopupMenu();
            // Goes through btnFiltrele_Click, which only calls Listele. The F5 in the caption is
            // handled on its own by frmStokHareketleri_KeyDown.
            var itemYenile = new DevExpress.Utils.Menu.DXMenuItem("Yenile / Filtrele (F5)", (s, e) => btnFiltrele_Click(s, e));
            MenuIconHelper.SetIcon(itemYenile, "refresh");
            rightClickMenu.Items.Add(itemYenile);
            var itemYazdir = new DevExpress.Utils.Menu.DXMenuItem("Listeyi Yazdır", (s, e) =>
            {
                // The title gets the current date when the item is clicked, not when the menu was
                // built, because the string is made inside the handler.
                GridExportYardimcisi.Yazdir(gcHareketler, gvHareketler, "Stok Hareketleri ve Ekstre Listesi - " + DateTime.Now.ToString("dd.MM.yyyy"));
            })
            { BeginGroup = true };
            MenuIconHelper.SetIcon(itemYazdir, "print");
            rightClickMenu.Items.Add(itemYazdir);
            // Same export call and file-name pattern as btnDisaAktar_Click: StokHareketleri_
            // followed by the click-time date as yyyyMMdd.
            var itemExcel = new DevExpress.Utils.Menu.DXMenuItem("Dışa Aktar", (s, e) => GridExportYardimcisi.ExportGrid(gcHareketler, $"StokHareketleri_{DateTime.Now:yyyyMMdd}"));
            MenuIconHelper.SetIcon(itemExcel, "export");
            rightClickMenu.Items.Add(itemExcel);

            // Unlike the FormClosing handler, this save does not clear ActiveFilter first and
            // passes no kapanis argument.
            var itemSaveLayout = new DevExpress.Utils.Menu.DXMenuItem("Görünümü Kaydet", (s, e) =>
            {
                GridLayoutHelper.SaveLayout(gvHareketler, this.Name, "gvHareketlerV2");
                DevExpress.XtraEditors.XtraMessageBox.Show("Stok hareketleri sütun ve görünüm ayarları kaydedildi.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
            })
            { BeginGroup = true };
            MenuIconHelper.SetIcon(itemSaveLayout, "save");
            // Reset uses the same key gvHareketlerV2. This handler does not call Listele or
            // rebuild the grid; the message tells the user the default view takes effect on
            // reopening.
            var itemResetLayout = new DevExpress.Utils.Menu.DXMenuItem("Görünümü Sıfırla", (s, e) =>
            {
                GridLayoutHelper.ResetLayout(gvHareketler, this.Name, "gvHareketlerV2");
                DevExpress.XtraEditors.XtraMessageBox.Show("Görünüm varsayılana sıfırlandı. Ekranı kapatıp açtığınızda standart görünüm geçerli olacaktır.", "Görünüm Sıfırlandı", MessageBoxButtons.OK, MessageBoxIcon.Information);
            });
            MenuIconHelper.SetIcon(itemResetLayout, "reset");
            // Save and reset go after print and export. BeginGroup on the save item separates the
            // pair from the items above.
            rightClickMenu.Items.Add(itemSaveLayout);
            rightClickMenu.Items.Add(itemResetLayout);

            gvHareketler.PopupMenuShowing += (s, e) =>
            {
                // The column-header menu keeps the grid's own items and gets save and reset added.
                // Row cells and the empty area get the custom menu instead.
                if (e.MenuType == DevExpress.XtraGrid.Views.Grid.GridMenuType.Column && e.Menu != null)
                {
                    // New items are created on each header right-click rather than reusing
                    // itemSaveLayout and itemResetLayout, which already belong to rightClickMenu.
                    // Their handlers do the same save and reset with the same messages.
                    var itemSaveCol = new DevExpress.Utils.Menu.DXMenuItem("Görünümü Kaydet", (s1, e1) =>
                    {
                        GridLayoutHelper.SaveLayout(gvHareketler, this.Name, "gvHareketlerV2");
                        DevExpress.XtraEditors.XtraMessageBox.Show("Stok hareketleri sütun ve görünüm ayarları kaydedildi.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    })
                    { BeginGroup = true };
                    MenuIconHelper.SetIcon(itemSaveCol, "save");
                    var itemResetCol = new DevExpress.Utils.Menu.DXMenuItem("Görünümü Sıfırla", (s1, e1) =>
                    {
                        GridLayoutHelper.ResetLayout(gvHareketler, this.Name, "gvHareketlerV2");
                        DevExpress.XtraEditors.XtraMessageBox.Show("Görünüm varsayılana sıfırlandı. Ekranı kapatıp açtığınızda standart görünüm geçerli olacaktır.", "Görünüm Sıfırlandı", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    });
                    MenuIconHelper.SetIcon(itemResetCol, "reset");
                    e.Menu.Items.Add(itemSaveCol);
                    e.Menu.Items.Add(itemResetCol);
                }
                else if (e.HitInfo.InRow || e.HitInfo.InRowCell || !e.HitInfo.InColumn)
                {
                    // This suppresses the grid's default menu so that only rightClickMenu appears.
                    e.Allow = false;
                    MenuIconHelper.ShowMenu(rightClickMenu, DevExpress.LookAndFeel.UserLookAndFeel.Default, null, gcHareketler, e.Point);
                }
            };

            // This must run before Load, because Listele reads the lookup EditValues for its
            // filters.
            FiltreleriDoldur();
        }

        /// <summary>
        /// Listele calls this again after restoring the layout, so these fonts and options are the
        /// last settings applied.
        /// </summary>
        private void UygulaCariTarziGridGorunumu()
        {
            // Returns only when the view is missing. Otherwise it replaces the designer's Segoe UI
            // fonts with 10.25 pt regular Tahoma for rows and headers, and turns off the even-row
            // shading that the designer enables.
            if (gvHareketler == null) return;
            gvHareketler.Appearance.Row.Font = new System.Drawing.Font("Tahoma", 10.25f, System.Drawing.FontStyle.Regular);
            gvHareketler.Appearance.Row.Options.UseFont = true;
            gvHareketler.Appearance.HeaderPanel.Font = new System.Drawing.Font("Tahoma", 10.25f, System.Drawing.FontStyle.Regular);
            gvHareketler.Appearance.HeaderPanel.Options.UseFont = true;
            gvHareketler.OptionsView.EnableAppearanceEvenRow = false;
            gvHareketler.OptionsSelection.EnableAppearanceFocusedCell = false;
            gvHareketler.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            gvHareketler.OptionsView.ShowColumnHeaders = true;
            gvHareketler.ColumnPanelRowHeight = 32;
        }

        /// <summary>
        /// Fills both lookups over one connection. Any exception is swallowed, so filling stops
        /// where it failed: if the depot query throws, the stock lookup is already filled while the
        /// depot EditValue stays null, which Listele treats as 0.
        /// </summary>
        private void FiltreleriDoldur()
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    // The 0 row stands for "all". ORDER BY StokID puts it first as long as real
                    // IDs are positive. Inactive stocks and variant parent cards are excluded.
                    string qStok = "SELECT 0 AS StokID, 'TÜM STOKLAR' AS StokAdi UNION ALL SELECT StokID, StokKodu + ' - ' + StokAdi FROM Stoklar WHERE AktifMi = 1 AND ISNULL(VaryantAnaKartiMi, 0) = 0 ORDER BY StokID";
                    using (SqlDataAdapter da = new SqlDataAdapter(qStok, conn))
                    {
                        DataTable dt = new DataTable();
                        da.Fill(dt);
                        // The data source and the display and value members are set before
                        // EditValue, so _seciliStokId is looked up against the StokID column of
                        // the loaded table.
                        sluStok.Properties.DataSource = dt;
                        sluStok.Properties.DisplayMember = "StokAdi";
                        sluStok.Properties.ValueMember = "StokID";
                        // If the preselected ID is not in the list, for example an inactive stock,
                        // the editor shows no matching row.
                        sluStok.EditValue = _seciliStokId;
                    }

                    // Same pattern for depots: only active ones, the 0 row as TÜM DEPOLAR first,
                    // and the code and name joined with ' - ' for display.
                    string qDepo = "SELECT 0 AS DepoID, 'TÜM DEPOLAR' AS DepoAdi UNION ALL SELECT DepoID, DepoKodu + ' - ' + DepoAdi FROM Depolar WHERE AktifMi = 1 ORDER BY DepoID";
                    using (SqlDataAdapter da = new SqlDataAdapter(qDepo, conn))
                    {
                        DataTable dt = new DataTable();
                        da.Fill(dt);
                        sluDepo.Properties.DataSource   = dt;
                        sluDepo.Properties.DisplayMember = "DepoAdi";
                        sluDepo.Properties.ValueMember   = "DepoID";
                        // The depot filter always starts at 0, meaning all depots; unlike the
                        // stock filter, no constructor argument presets it.
                        sluDepo.EditValue = 0;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Public, so other code can trigger a refresh. Each call opens its own connection,
        /// rebuilds the SQL text, replaces the grid's data and reapplies layout, fonts and formats.
        /// Any failure is reported in a message box, and a failure before binding leaves the
        /// previous rows on screen.
        /// </summary>
        public void Listele()
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    // The running columns are computed in the CTE over every movement of the
                    // product. The date, stock and depot filters are applied only afterwards. So
                    // Kalan Miktar carries movements from before the start date, and since the
                    // partition is StokID alone it stays the product's total across all depots
                    // even when one depot is selected. Tarih with HareketID as tie-breaker keeps
                    // the running order stable for movements with the same timestamp. A direction
                    // other than GİRİŞ or ÇIKIŞ adds 0. Kalan Tutar is 0 while the running
                    // quantity is 0 or below; otherwise it is the quantity times the current
                    // AlisFiyati, rounded to 2 places, e.g. 12.5 × 8.40 = 105.00. Kâr Akışı adds
                    // ToplamTutar − Miktar × AlisFiyati for each exit, e.g. 60 − 3 × 15 = 15.
                    string query = @"
                    ;WITH Yuru AS (
                        SELECT 
                            sh.HareketID,
                            sh.StokID,
                            sh.DepoID,
                            sh.Tarih,
                            s.StokKodu AS [Stok Kodu],
                            s.StokAdi AS [Stok Adı],
                            d.DepoAdi AS [Depo],
                            sh.HareketTuru AS [Hareket Türü],
                            s.Birim AS [Birim],
                            CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN ISNULL(sh.Miktar, 0) ELSE 0 END AS [Giren Miktar],
                            CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN ISNULL(sh.BirimFiyat, 0) ELSE 0 END AS [Giriş Fiyat],
                            CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN ISNULL(sh.ToplamTutar, 0) ELSE 0 END AS [Giriş Tutar],
                            CASE WHEN sh.HareketYonu = N'ÇIKIŞ' THEN ISNULL(sh.Miktar, 0) ELSE 0 END AS [Çıkan Miktar],
                            CASE WHEN sh.HareketYonu = N'ÇIKIŞ' THEN ISNULL(sh.BirimFiyat, 0) ELSE 0 END AS [Çıkış Fiyat],
                            CASE WHEN sh.HareketYonu = N'ÇIKIŞ' THEN ISNULL(sh.ToplamTutar, 0) ELSE 0 END AS [Çıkış Tutar],
                            SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN ISNULL(sh.Miktar, 0) WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -ISNULL(sh.Miktar, 0) ELSE 0 END)
                                OVER (PARTITION BY sh.StokID ORDER BY sh.Tarih ASC, sh.HareketID ASC ROWS UNBOUNDED PRECEDING) AS [Kalan Miktar],
                            CASE WHEN SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN ISNULL(sh.Miktar, 0) WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -ISNULL(sh.Miktar, 0) ELSE 0 END)
                                OVER (PARTITION BY sh.StokID ORDER BY sh.Tarih ASC, sh.HareketID ASC ROWS UNBOUNDED PRECEDING) <= 0 THEN 0 
                            ELSE ROUND(SUM(CASE WHEN sh.HareketYonu = N'GİRİŞ' THEN ISNULL(sh.Miktar, 0) WHEN sh.HareketYonu = N'ÇIKIŞ' THEN -ISNULL(sh.Miktar, 0) ELSE 0 END)
                                OVER (PARTITION BY sh.StokID ORDER BY sh.Tarih ASC, sh.HareketID ASC ROWS UNBOUNDED PRECEDING) * ISNULL(s.AlisFiyati, 0), 2) END AS [Kalan Tutar],
                            SUM(CASE WHEN sh.HareketYonu = N'ÇIKIŞ' THEN (ISNULL(sh.ToplamTutar, 0) - (ISNULL(sh.Miktar, 0) * ISNULL(s.AlisFiyati, 0))) ELSE 0 END)
                                OVER (PARTITION BY sh.StokID ORDER BY sh.Tarih ASC, sh.HareketID ASC ROWS UNBOUNDED PRECEDING) AS [Kâr Akışı],
                            ISNULL(c.AdSoyad, '') AS [İlgili Cari],
                            sh.Aciklama AS [Açıklama]
                        FROM dbo.StokHareketleri sh
                        INNER JOIN dbo.Stoklar s ON s.StokID = sh.StokID
                        INNER JOIN dbo.Depolar d ON d.DepoID = sh.DepoID
                        LEFT JOIN dbo.Cariler c ON c.CariID = sh.CariID
                    )
                    SELECT 
                        HareketID,
                        Tarih,
                        [Stok Kodu],
                        [Stok Adı],
                        [Depo],
                        [Hareket Türü],
                        [Birim],
                        [Giren Miktar],
                        [Giriş Fiyat],
                        [Giriş Tutar],
                        [Çıkan Miktar],
                        [Çıkış Fiyat],
                        [Çıkış Tutar],
                        [Kalan Miktar],
                        [Kalan Tutar],
                        [Kâr Akışı],
                        [İlgili Cari],
                        [Açıklama]
                    FROM Yuru
                    WHERE (Tarih >= @bas AND Tarih <= @bit)";

                    // A null EditValue counts as 0, which means no stock filter.
                    int selectedStokId = Convert.ToInt32(sluStok.EditValue ?? 0);
                    // Filters become extra AND terms on the outer SELECT only, so the window
                    // figures computed inside Yuru are not affected. The IDs always go in as
                    // parameters: product 7 in depot 2 gives WHERE (Tarih >= @bas AND Tarih <=
                    // @bit) AND StokID = @sid AND DepoID = @did.
                    if (selectedStokId > 0) query += " AND StokID = @sid";

                    int selectedDepoId = Convert.ToInt32(sluDepo.EditValue ?? 0);
                    if (selectedDepoId > 0) query += " AND DepoID = @did";

                    // This matches the window ordering, so the running figures read top to bottom
                    // in sequence.
                    query += " ORDER BY Tarih ASC, HareketID ASC";

                    using (SqlCommand cmd = new SqlCommand(query, conn))
                    {
                        // Only the date part of the start is used. A start picked at 14:30 still
                        // includes that day's 09:00 movements.
                        cmd.Parameters.AddWithValue("@bas", dtpBaslangic.DateTime.Date);
                        // The end bound includes the whole selected day, up to its 23:59:59.
                        cmd.Parameters.AddWithValue("@bit", dtpBitis.DateTime.Date.AddDays(1).AddSeconds(-1));
                        
                        // @sid and @did are added only when their clauses were appended above,
                        // which keeps the parameter list in step with the SQL text.
                        if (selectedStokId > 0) cmd.Parameters.AddWithValue("@sid", selectedStokId);
                        if (selectedDepoId > 0) cmd.Parameters.AddWithValue("@did", selectedDepoId);

                        using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
                        {
                            DataTable dt = new DataTable();
                            adapter.Fill(dt);
                            gcHareketler.DataSource = dt;
                            // Called before the column checks, so the view is set up against the
                            // new DataTable before its columns are inspected or rebuilt.
                            gcHareketler.ForceInitialize();
                            // The designer columns bind field names this query does not return.
                            // When the query's columns are missing, they are rebuilt from the
                            // result set.
                            if (gvHareketler.Columns["Giren Miktar"] == null)
                            {
                                gvHareketler.Columns.Clear();
                                // PopulateColumns creates one column per DataTable column,
                                // HareketID included, which is why HareketID is hidden below.
                                gvHareketler.PopulateColumns();
                            }
                            // Runs on every Listele call, after the columns exist. The styling,
                            // the hidden HareketID and the formats below are applied over whatever
                            // it restores.
                            GridLayoutHelper.RestoreLayout(gvHareketler, this.Name, "gvHareketlerV2");
                            UygulaCariTarziGridGorunumu();

                            // HareketID is returned only for ordering. It stays hidden and out of
                            // the customization form, so the user cannot bring it back.
                            if (gvHareketler.Columns["HareketID"] != null)
                            {
                                gvHareketler.Columns["HareketID"].Visible = false;
                                gvHareketler.Columns["HareketID"].OptionsColumn.ShowInCustomizationForm = false;
                            }

                            // Formats are matched by field name first and by CLR type second.
                            // Quantities get #,##0.##. Any other decimal or double column gets N2,
                            // so a price of 8.4 reads 8.40. Columns of other types keep their
                            // default format.
                            foreach (DevExpress.XtraGrid.Columns.GridColumn col in gvHareketler.Columns)
                            {
                                if (col.FieldName == "Tarih")
                                {
                                    col.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                                    // Seconds are not shown, so two movements in the same minute
                                    // show the same time; their order still comes from HareketID
                                    // in the ORDER BY.
                                    col.DisplayFormat.FormatString = "dd.MM.yyyy HH:mm";
                                }
                                else if (col.FieldName == "Giren Miktar" || col.FieldName == "Çıkan Miktar" || col.FieldName == "Kalan Miktar")
                                {
                                    col.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                                    // This drops trailing zeros, e.g. 12.50 shows as "12.5" and 3
                                    // as "3".
                                    col.DisplayFormat.FormatString = "#,##0.##";
                                }
                                else if (col.ColumnType == typeof(decimal) || col.ColumnType == typeof(double))
                                {
                                    col.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                                    col.DisplayFormat.FormatString = "N2";
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only ex.Message is shown. The grid keeps whatever was bound when the exception
                // occurred.
                XtraMessageBox.Show("Stok hareketleri yüklenemedi: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Also called by the Yenile menu item, which passes its own sender and event arguments.
        /// </summary>
        private void btnFiltrele_Click(object sender, EventArgs e)
        {
            Listele();
        }

        /// <summary>
        /// Wired in InitializeComponent even though the constructor hides the button. It writes the
        /// same StokHareketleri_ file name as the Dışa Aktar menu item.
        /// </summary>
        private void btnDisaAktar_Click(object sender, EventArgs e)
        {
            GridExportYardimcisi.ExportGrid(gcHareketler, $"StokHareketleri_{DateTime.Now:yyyyMMdd}");
        }

        /// <summary>
        /// Close raises FormClosing, and the grid layout is saved there.
        /// </summary>
        private void btnKapat_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// F5 and Esc reach this handler even while the grid has focus, because the form's
        /// KeyPreview is true.
        /// </summary>
        private void frmStokHareketleri_KeyDown(object sender, KeyEventArgs e)
        {
            // F5 reruns the query with the current filter values without going through the button.
            // Esc closes the form the same way as btnKapat.
            if (e.KeyCode == Keys.F5)
            {
                Listele();
            }
            else if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
        }

        /// <summary>
        /// Only the components container is disposed here; the form's child controls are released
        /// by base.Dispose.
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
        /// The filter panel docks at the top, the button panel at the bottom and the grid fills the
        /// rest of an 1100 × 580 client area. The grid is added to Controls before the two panels,
        /// so under WinForms docking order it fills only the space they leave. The view is not
        /// editable, shows an auto-filter row and a footer, and hides the group panel. KeyPreview
        /// and the KeyDown and Click handlers are also wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pnlFiltre = new DevExpress.XtraEditors.PanelControl();
            this.lblStok = new DevExpress.XtraEditors.LabelControl();
            this.sluStok = new DevExpress.XtraEditors.LookUpEdit();
            this.lblDepo = new DevExpress.XtraEditors.LabelControl();
            this.sluDepo = new DevExpress.XtraEditors.LookUpEdit();
            this.lblBaslangic = new DevExpress.XtraEditors.LabelControl();
            this.dtpBaslangic = new DevExpress.XtraEditors.DateEdit();
            this.lblBitis = new DevExpress.XtraEditors.LabelControl();
            this.dtpBitis = new DevExpress.XtraEditors.DateEdit();
            this.btnFiltrele = new DevExpress.XtraEditors.SimpleButton();
            this.pnlBottom = new DevExpress.XtraEditors.PanelControl();
            this.btnDisaAktar = new DevExpress.XtraEditors.SimpleButton();
            this.btnKapat = new DevExpress.XtraEditors.SimpleButton();
            this.gcHareketler = new DevExpress.XtraGrid.GridControl();
            this.gvHareketler = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colTarih = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colStokKodu = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colStokAdi = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDepoAdi = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colYon = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTur = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colGiris = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCikis = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBirim = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBirimFiyat = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTutar = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCari = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAciklama = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.pnlFiltre)).BeginInit();
            this.pnlFiltre.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sluStok.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sluDepo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpBaslangic.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpBaslangic.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpBitis.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpBitis.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlBottom)).BeginInit();
            this.pnlBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcHareketler)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvHareketler)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlFiltre
            // 
            this.pnlFiltre.Controls.Add(this.lblStok);
            this.pnlFiltre.Controls.Add(this.sluStok);
            this.pnlFiltre.Controls.Add(this.lblDepo);
            this.pnlFiltre.Controls.Add(this.sluDepo);
            this.pnlFiltre.Controls.Add(this.lblBaslangic);
            this.pnlFiltre.Controls.Add(this.dtpBaslangic);
            this.pnlFiltre.Controls.Add(this.lblBitis);
            this.pnlFiltre.Controls.Add(this.dtpBitis);
            this.pnlFiltre.Controls.Add(this.btnFiltrele);
            this.pnlFiltre.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlFiltre.Location = new System.Drawing.Point(0, 0);
            this.pnlFiltre.Name = "pnlFiltre";
            this.pnlFiltre.Size = new System.Drawing.Size(1100, 58);
            this.pnlFiltre.TabIndex = 0;
            // 
            // lblStok
            // 
            this.lblStok.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.lblStok.Appearance.Options.UseFont = true;
            this.lblStok.Location = new System.Drawing.Point(12, 8);
            this.lblStok.Name = "lblStok";
            this.lblStok.Size = new System.Drawing.Size(65, 15);
            this.lblStok.TabIndex = 0;
            this.lblStok.Text = "Stok / Ürün:";
            // 
            // sluStok
            // 
            this.sluStok.Location = new System.Drawing.Point(12, 26);
            this.sluStok.Name = "sluStok";
            this.sluStok.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            this.sluStok.Properties.Appearance.Options.UseFont = true;
            this.sluStok.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.sluStok.Properties.NullText = "Tümü";
            this.sluStok.Size = new System.Drawing.Size(220, 24);
            this.sluStok.TabIndex = 1;
            // 
            // lblDepo
            // 
            this.lblDepo.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.lblDepo.Appearance.Options.UseFont = true;
            this.lblDepo.Location = new System.Drawing.Point(240, 8);
            this.lblDepo.Name = "lblDepo";
            this.lblDepo.Size = new System.Drawing.Size(32, 15);
            this.lblDepo.TabIndex = 2;
            this.lblDepo.Text = "Depo:";
            // 
            // sluDepo
            // 
            this.sluDepo.Location = new System.Drawing.Point(240, 26);
            this.sluDepo.Name = "sluDepo";
            this.sluDepo.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            this.sluDepo.Properties.Appearance.Options.UseFont = true;
            this.sluDepo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.sluDepo.Properties.NullText = "Tümü";
            this.sluDepo.Size = new System.Drawing.Size(180, 24);
            this.sluDepo.TabIndex = 3;
            // 
            // lblBaslangic
            // 
            this.lblBaslangic.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.lblBaslangic.Appearance.Options.UseFont = true;
            this.lblBaslangic.Location = new System.Drawing.Point(430, 8);
            this.lblBaslangic.Name = "lblBaslangic";
            this.lblBaslangic.Size = new System.Drawing.Size(54, 15);
            this.lblBaslangic.TabIndex = 4;
            this.lblBaslangic.Text = "Başlangıç:";
            // 
            // dtpBaslangic
            // 
            this.dtpBaslangic.EditValue = null;
            this.dtpBaslangic.Location = new System.Drawing.Point(430, 26);
            this.dtpBaslangic.Name = "dtpBaslangic";
            this.dtpBaslangic.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            this.dtpBaslangic.Properties.Appearance.Options.UseFont = true;
            this.dtpBaslangic.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dtpBaslangic.Size = new System.Drawing.Size(120, 24);
            this.dtpBaslangic.TabIndex = 5;
            // 
            // lblBitis
            // 
            this.lblBitis.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.lblBitis.Appearance.Options.UseFont = true;
            this.lblBitis.Location = new System.Drawing.Point(560, 8);
            this.lblBitis.Name = "lblBitis";
            this.lblBitis.Size = new System.Drawing.Size(27, 15);
            this.lblBitis.TabIndex = 6;
            this.lblBitis.Text = "Bitiş:";
            // 
            // dtpBitis
            // 
            this.dtpBitis.EditValue = null;
            this.dtpBitis.Location = new System.Drawing.Point(560, 26);
            this.dtpBitis.Name = "dtpBitis";
            this.dtpBitis.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            this.dtpBitis.Properties.Appearance.Options.UseFont = true;
            this.dtpBitis.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dtpBitis.Size = new System.Drawing.Size(120, 24);
            this.dtpBitis.TabIndex = 7;
            // 
            // btnFiltrele
            // 
            this.btnFiltrele.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F, System.Drawing.FontStyle.Bold);
            this.btnFiltrele.Appearance.Options.UseFont = true;
            this.btnFiltrele.Location = new System.Drawing.Point(695, 23);
            this.btnFiltrele.Name = "btnFiltrele";
            this.btnFiltrele.Size = new System.Drawing.Size(110, 28);
            this.btnFiltrele.TabIndex = 8;
            this.btnFiltrele.Text = "Getir (F5)";
            this.btnFiltrele.Click += new System.EventHandler(this.btnFiltrele_Click);
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.btnDisaAktar);
            this.pnlBottom.Controls.Add(this.btnKapat);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(0, 534);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(1100, 46);
            this.pnlBottom.TabIndex = 2;
            // 
            // btnDisaAktar
            // 
            this.btnDisaAktar.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            this.btnDisaAktar.Appearance.Options.UseFont = true;
            this.btnDisaAktar.Location = new System.Drawing.Point(12, 8);
            this.btnDisaAktar.Name = "btnDisaAktar";
            this.btnDisaAktar.Size = new System.Drawing.Size(120, 30);
            this.btnDisaAktar.TabIndex = 0;
            this.btnDisaAktar.Text = "Excel'e Aktar";
            this.btnDisaAktar.Click += new System.EventHandler(this.btnDisaAktar_Click);
            // 
            // btnKapat
            // 
            this.btnKapat.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            this.btnKapat.Appearance.Options.UseFont = true;
            this.btnKapat.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnKapat.Location = new System.Drawing.Point(990, 2);
            this.btnKapat.Name = "btnKapat";
            this.btnKapat.Size = new System.Drawing.Size(108, 42);
            this.btnKapat.TabIndex = 1;
            this.btnKapat.Text = "Kapat (Esc)";
            this.btnKapat.Click += new System.EventHandler(this.btnKapat_Click);
            // 
            // gcHareketler
            // 
            this.gcHareketler.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcHareketler.Location = new System.Drawing.Point(0, 58);
            this.gcHareketler.MainView = this.gvHareketler;
            this.gcHareketler.Name = "gcHareketler";
            this.gcHareketler.Size = new System.Drawing.Size(1100, 476);
            this.gcHareketler.TabIndex = 1;
            this.gcHareketler.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvHareketler});
            // 
            // gvHareketler
            // 
            this.gvHareketler.Appearance.HeaderPanel.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold);
            this.gvHareketler.Appearance.HeaderPanel.Options.UseFont = true;
            this.gvHareketler.Appearance.Row.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.gvHareketler.Appearance.Row.Options.UseFont = true;
            this.gvHareketler.ColumnPanelRowHeight = 32;
            this.gvHareketler.RowHeight = 26;
            this.gvHareketler.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colTarih,
            this.colStokKodu,
            this.colStokAdi,
            this.colDepoAdi,
            this.colYon,
            this.colTur,
            this.colGiris,
            this.colCikis,
            this.colBirim,
            this.colBirimFiyat,
            this.colTutar,
            this.colCari,
            this.colAciklama});
            this.gvHareketler.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gvHareketler.GridControl = this.gcHareketler;
            this.gvHareketler.Name = "gvHareketler";
            this.gvHareketler.OptionsBehavior.Editable = false;
            this.gvHareketler.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvHareketler.OptionsView.EnableAppearanceEvenRow = true;
            this.gvHareketler.OptionsView.ShowAutoFilterRow = true;
            this.gvHareketler.OptionsView.ShowColumnHeaders = true;
            this.gvHareketler.OptionsView.ShowFooter = true;
            this.gvHareketler.OptionsView.ShowGroupPanel = false;
            // 
            // colTarih
            // 
            this.colTarih.Caption = "Tarih";
            this.colTarih.DisplayFormat.FormatString = "dd.MM.yyyy HH:mm";
            this.colTarih.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.colTarih.FieldName = "Tarih";
            this.colTarih.Name = "colTarih";
            this.colTarih.Visible = true;
            this.colTarih.VisibleIndex = 0;
            this.colTarih.Width = 120;
            // 
            // colStokKodu
            // 
            this.colStokKodu.Caption = "Stok Kodu";
            this.colStokKodu.FieldName = "Stok Kodu";
            this.colStokKodu.Name = "colStokKodu";
            this.colStokKodu.Visible = true;
            this.colStokKodu.VisibleIndex = 1;
            this.colStokKodu.Width = 95;
            // 
            // colStokAdi
            // 
            this.colStokAdi.Caption = "Stok / Ürün Adı";
            this.colStokAdi.FieldName = "Stok Adı";
            this.colStokAdi.Name = "colStokAdi";
            this.colStokAdi.Visible = true;
            this.colStokAdi.VisibleIndex = 2;
            this.colStokAdi.Width = 190;
            // 
            // colDepoAdi
            // 
            this.colDepoAdi.Caption = "Depo";
            this.colDepoAdi.FieldName = "Depo";
            this.colDepoAdi.Name = "colDepoAdi";
            this.colDepoAdi.Visible = true;
            this.colDepoAdi.VisibleIndex = 3;
            this.colDepoAdi.Width = 120;
            // 
            // colYon
            // 
            this.colYon.AppearanceCell.Options.UseTextOptions = true;
            this.colYon.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colYon.AppearanceHeader.Options.UseTextOptions = true;
            this.colYon.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colYon.Caption = "Yön";
            this.colYon.FieldName = "İşlem Yönü";
            this.colYon.Name = "colYon";
            this.colYon.Visible = true;
            this.colYon.VisibleIndex = 4;
            this.colYon.Width = 70;
            // 
            // colTur
            // 
            this.colTur.Caption = "Hareket Türü";
            this.colTur.FieldName = "Hareket Türü";
            this.colTur.Name = "colTur";
            this.colTur.Visible = true;
            this.colTur.VisibleIndex = 5;
            this.colTur.Width = 130;
            // 
            // colGiris
            // 
            this.colGiris.AppearanceCell.Options.UseTextOptions = true;
            this.colGiris.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colGiris.AppearanceHeader.Options.UseTextOptions = true;
            this.colGiris.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colGiris.Caption = "Giriş Miktarı";
            this.colGiris.DisplayFormat.FormatString = "N2";
            this.colGiris.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colGiris.FieldName = "Giriş Miktarı";
            this.colGiris.Name = "colGiris";
            this.colGiris.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Giriş Miktarı", "{0:N2}")});
            this.colGiris.Visible = true;
            this.colGiris.VisibleIndex = 6;
            this.colGiris.Width = 95;
            // 
            // colCikis
            // 
            this.colCikis.AppearanceCell.Options.UseTextOptions = true;
            this.colCikis.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colCikis.AppearanceHeader.Options.UseTextOptions = true;
            this.colCikis.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colCikis.Caption = "Çıkış Miktarı";
            this.colCikis.DisplayFormat.FormatString = "N2";
            this.colCikis.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colCikis.FieldName = "Çıkış Miktarı";
            this.colCikis.Name = "colCikis";
            this.colCikis.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Çıkış Miktarı", "{0:N2}")});
            this.colCikis.Visible = true;
            this.colCikis.VisibleIndex = 7;
            this.colCikis.Width = 95;
            // 
            // colBirim
            // 
            this.colBirim.AppearanceCell.Options.UseTextOptions = true;
            this.colBirim.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colBirim.AppearanceHeader.Options.UseTextOptions = true;
            this.colBirim.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colBirim.Caption = "Birim";
            this.colBirim.FieldName = "Birim";
            this.colBirim.Name = "colBirim";
            this.colBirim.Visible = true;
            this.colBirim.VisibleIndex = 8;
            this.colBirim.Width = 60;
            // 
            // colBirimFiyat
            // 
            this.colBirimFiyat.AppearanceCell.Options.UseTextOptions = true;
            this.colBirimFiyat.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colBirimFiyat.AppearanceHeader.Options.UseTextOptions = true;
            this.colBirimFiyat.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colBirimFiyat.Caption = "Birim Fiyat";
            this.colBirimFiyat.DisplayFormat.FormatString = "N2";
            this.colBirimFiyat.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colBirimFiyat.FieldName = "Birim Fiyat";
            this.colBirimFiyat.Name = "colBirimFiyat";
            this.colBirimFiyat.Visible = true;
            this.colBirimFiyat.VisibleIndex = 9;
            this.colBirimFiyat.Width = 90;
            // 
            // colTutar
            // 
            this.colTutar.AppearanceCell.Options.UseTextOptions = true;
            this.colTutar.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colTutar.AppearanceHeader.Options.UseTextOptions = true;
            this.colTutar.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colTutar.Caption = "Toplam Tutar";
            this.colTutar.DisplayFormat.FormatString = "N2";
            this.colTutar.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colTutar.FieldName = "Toplam Tutar";
            this.colTutar.Name = "colTutar";
            this.colTutar.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Toplam Tutar", "{0:N2}")});
            this.colTutar.Visible = true;
            this.colTutar.VisibleIndex = 10;
            this.colTutar.Width = 100;
            // 
            // colCari
            // 
            this.colCari.Caption = "İlgili Cari / Müşteri";
            this.colCari.FieldName = "İlgili Cari";
            this.colCari.Name = "colCari";
            this.colCari.Visible = true;
            this.colCari.VisibleIndex = 11;
            this.colCari.Width = 150;
            // 
            // colAciklama
            // 
            this.colAciklama.Caption = "Açıklama";
            this.colAciklama.FieldName = "Açıklama";
            this.colAciklama.Name = "colAciklama";
            this.colAciklama.Visible = true;
            this.colAciklama.VisibleIndex = 12;
            this.colAciklama.Width = 150;
            // 
            // frmStokHareketleri
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1100, 580);
            this.Controls.Add(this.gcHareketler);
            this.Controls.Add(this.pnlBottom);
            this.Controls.Add(this.pnlFiltre);
            this.KeyPreview = true;
            this.Name = "frmStokHareketleri";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Stok Hareketleri ve Giriş / Çıkış Geçmişi";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmStokHareketleri_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.pnlFiltre)).EndInit();
            this.pnlFiltre.ResumeLayout(false);
            this.pnlFiltre.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sluStok.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sluDepo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpBaslangic.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpBaslangic.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpBitis.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpBitis.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlBottom)).EndInit();
            this.pnlBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcHareketler)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvHareketler)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
