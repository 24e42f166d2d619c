/*
 * Lists promissory notes in a grid, filtered by status and due-date range, with rows coloured by
 * status and days remaining and a per-status summary below the grid. On Load, ListeyiYukle fetches
 * a DataTable from CekSenetServisi, binds it, formats the columns and hands the same table to
 * AltOzetiGuncelle; the saved grid layout is restored afterwards and saved again on close. Add,
 * edit, status-change and delete can be started from buttons, function keys, double-click or the
 * context menu. Each checks its permission first, works on the grid's focused row through
 * GetSeciliSenetId, and reloads the list only after the dialog returns OK or the delete succeeds.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraBars;

namespace LORBETOR._4
{
    public class frmSenetYonetimi : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Context menu for row and empty-area right-clicks; its items are rebuilt against
        /// barManager each time it opens.
        /// </summary>
        private DevExpress.XtraBars.PopupMenu popupMenu;
        /// <summary>
        /// Created with Form set to this form; the popup menu and every BarButtonItem made in the
        /// menu handler are registered with it.
        /// </summary>
        private DevExpress.XtraBars.BarManager barManager;
        private System.ComponentModel.IContainer components;

        private DevExpress.XtraEditors.PanelControl pnlTop;
        private DevExpress.XtraEditors.PanelControl pnlFilters;
        private DevExpress.XtraEditors.PanelControl pnlBottom;
        /// <summary>
        /// Its DataSource is replaced with a new DataTable on every reload, so column settings live
        /// in ListeyiYukle rather than here.
        /// </summary>
        private DevExpress.XtraGrid.GridControl gcSenetler;
        private DevExpress.XtraGrid.Views.Grid.GridView gvSenetler;
        /// <summary>
        /// Bound to the grid as its Client, so typing filters the rows already loaded without
        /// calling the service; its focus also decides whether Delete removes a note.
        /// </summary>
        private DevExpress.XtraEditors.SearchControl searchControl;

        /// <summary>
        /// Item values are the status strings sent to the service, and changing the selection
        /// reloads the list at once.
        /// </summary>
        private DevExpress.XtraEditors.RadioGroup radioDurum;
        /// <summary>
        /// Due-date range bounds, defaulting to the first and last day of the current year; they
        /// are read only when a reload runs, so changing them takes effect on Getir, refresh or a
        /// status change.
        /// </summary>
        private DevExpress.XtraEditors.DateEdit dtBaslangic;
        private DevExpress.XtraEditors.DateEdit dtBitis;
        /// <summary>
        /// Shows HTML markup rebuilt by AltOzetiGuncelle after each load that gets as far as the
        /// summary.
        /// </summary>
        private DevExpress.XtraEditors.LabelControl lblAltOzet;

        // Butonlar
        private DevExpress.XtraEditors.SimpleButton btnMusteriSenediEkle;
        /// <summary>
        /// Opens entry for an issued note (F2), the kind counted only in the payable total.
        /// </summary>
        private DevExpress.XtraEditors.SimpleButton btnFirmaSenediEkle;
        private DevExpress.XtraEditors.SimpleButton btnDuzenle;
        private DevExpress.XtraEditors.SimpleButton btnSil;
        /// <summary>
        /// Opens the status dialog for the focused note (F4).
        /// </summary>
        private DevExpress.XtraEditors.SimpleButton btnDurumDegistir;
        private DevExpress.XtraEditors.SimpleButton btnYazdir;
        private DevExpress.XtraEditors.SimpleButton btnExcel;
        private DevExpress.XtraEditors.SimpleButton btnYenile;
        private DevExpress.XtraEditors.SimpleButton btnKapat;

        /// <summary>
        /// InitializeComponent must run before SetupEvents, because SetupEvents attaches handlers
        /// to, and enables or disables, controls that InitializeComponent creates.
        /// </summary>
        public frmSenetYonetimi()
        {
            InitializeComponent();
            SetupEvents();
        }

        private void SetupEvents()
        {
            this.Load += (s, e) => {
                // The list is loaded before the saved layout is restored, so the columns exist
                // when the layout is applied.
                ListeyiYukle();
                GridLayoutHelper.RestoreLayout(gvSenetler, this.Name);
            };
            // The layout is saved on every close, including Esc and Kapat, so column changes
            // persist even without the menu's save command.
            this.FormClosing += (s, e) => GridLayoutHelper.SaveLayout(gvSenetler, this.Name);
            // These shortcuts reach the form while the grid or an editor has focus because
            // KeyPreview is set in InitializeComponent; each one goes through PerformClick, so it
            // runs the same handler as its button.
            this.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Escape) this.Close();
                if (e.KeyCode == Keys.F1) btnMusteriSenediEkle.PerformClick();
                if (e.KeyCode == Keys.F2) btnFirmaSenediEkle.PerformClick();
                if (e.KeyCode == Keys.F3) btnDuzenle.PerformClick();
                if (e.KeyCode == Keys.F4) btnDurumDegistir.PerformClick();
                if (e.KeyCode == Keys.F5) btnYenile.PerformClick();
                // Delete is ignored while the search box has focus, so erasing search text does
                // not trigger a note deletion.
                if (e.KeyCode == Keys.Delete && !searchControl.ContainsFocus) btnSil.PerformClick();
            };

            // Yetkiler
            bool hasWrite = KullaniciSession.YetkiVarMi("ofis.cekSenetEkleDuzenle");
            // Permissions are read once, when the form is built; the buttons reflect them, and
            // each action still re-checks through YetkiSistemi before doing anything.
            bool hasDelete = KullaniciSession.YetkiVarMi("ofis.cekSenetSil");
            if (btnMusteriSenediEkle != null) btnMusteriSenediEkle.Enabled = hasWrite;
            if (btnFirmaSenediEkle != null) btnFirmaSenediEkle.Enabled = hasWrite;
            if (btnDuzenle != null) btnDuzenle.Enabled = hasWrite;
            if (btnDurumDegistir != null) btnDurumDegistir.Enabled = hasWrite;
            // Delete has its own permission key, separate from add and edit, so either right can
            // be granted without the other.
            if (btnSil != null) btnSil.Enabled = hasDelete;

            // Buton Olayları
            btnMusteriSenediEkle.Click += (s, e) =>
            {
                // The add, edit, status and delete actions return early, with a warning from
                // YetkiSistemi, when the user lacks the matching permission.
                if (!YetkiSistemi.UyariGosterIfYok("ofis.cekSenetEkleDuzenle")) return;
                // Id 0 opens the entry form for a new note; the second argument selects the
                // received or issued note type.
                using (var frm = new frmSenetGiris(0, "Müşteri Senedi"))
                {
                    // The list is reloaded only when the dialog reports OK, so a cancelled entry
                    // causes no database round trip.
                    if (frm.ShowDialog() == DialogResult.OK) ListeyiYukle();
                }
            };

            // Same flow as the customer-note button, but the type argument opens the entry form
            // for an issued note.
            btnFirmaSenediEkle.Click += (s, e) =>
            {
                if (!YetkiSistemi.UyariGosterIfYok("ofis.cekSenetEkleDuzenle")) return;
                using (var frm = new frmSenetGiris(0, "Firma Senedi"))
                {
                    if (frm.ShowDialog() == DialogResult.OK) ListeyiYukle();
                }
            };

            // Edit, delete and status change share one method each with the shortcuts,
            // double-click and context menu, so every path gets the same permission check and
            // selection handling.
            btnDuzenle.Click += (s, e) => Duzenle();
            btnSil.Click += (s, e) => Sil();
            btnDurumDegistir.Click += (s, e) => DurumDegistir();
            // Reloads with whatever status and date range the filter controls hold at that moment.
            btnYenile.Click += (s, e) => ListeyiYukle();
            btnKapat.Click += (s, e) => this.Close();

            // Yazdır / Excel
            btnYazdir.Click += (s, e) => GridExportYardimcisi.Yazdir(gcSenetler, gvSenetler, $"Senet Portföy ve Takip Listesi - {DateTime.Now:dd.MM.yyyy}");
            // The file name ends in an eight-digit year-month-day stamp of today's date, so
            // exports made on different days get different names.
            btnExcel.Click += (s, e) => GridExportYardimcisi.ExportGrid(gcSenetler, $"SenetListesi_{DateTime.Now:yyyyMMdd}");

            // Filtreleme & Gridler
            radioDurum.SelectedIndexChanged += (s, e) => ListeyiYukle();
            // Opens the focused row for editing; Duzenle itself rejects the call when no data row
            // has focus or the permission is missing.
            gvSenetler.DoubleClick += (s, e) => Duzenle();

            // Grid Renklerini Dinamikleme (RowStyle)
            gvSenetler.RowStyle += (s, e) =>
            {
                var view = s as DevExpress.XtraGrid.Views.Grid.GridView;
                // Negative handles are group, filter or new-item rows with no data row behind
                // them, so they get no status colour.
                if (e.RowHandle < 0 || view == null)
                    return;

                // A missing status becomes an empty string, which matches none of the status
                // branches below.
                string durum = view.GetRowCellValue(e.RowHandle, "Durum")?.ToString() ?? "";
                object kalanObj = view.GetRowCellValue(e.RowHandle, "Kalan Gün");
                // A missing or null "Kalan Gün" becomes 999, so the row falls past both the
                // overdue (< 0) and near-due (0..7) branches and keeps the default colours.
                int kalanGun = kalanObj != null && kalanObj != DBNull.Value ? Convert.ToInt32(kalanObj) : 999;

                // Protestolu Senet
                if (durum == "Protestolu")
                {
                    // Protested notes are checked first, so they stay dark red and bold even when
                    // overdue; for example, a Protestolu row with -10 days never reaches the
                    // overdue branch.
                    e.Appearance.BackColor = Color.FromArgb(255, 230, 230);
                    e.Appearance.ForeColor = Color.DarkRed;
                    // Builds a bold copy of the row's current font instead of replacing the font
                    // family or size.
                    e.Appearance.Font = new Font(e.Appearance.Font, FontStyle.Bold);
                }
                // Tahsil Edilmiş Senet
                else if (durum == "Tahsil Edildi" || durum == "Ödendi")
                {
                    // "Ödendi" is coloured green here too, although it is not one of the filter
                    // options.
                    e.Appearance.BackColor = Color.FromArgb(235, 250, 235);
                    e.Appearance.ForeColor = Color.DarkGreen;
                }
                // Vadesi Geçmiş Senet
                else if (kalanGun < 0)
                {
                    // Overdue colouring applies only to notes still held or out for collection; a
                    // Ciro Edildi note 5 days past due keeps the default colours.
                    if (durum == "Portföyde" || durum == "Tahsile Verildi")
                    {
                        e.Appearance.BackColor = Color.FromArgb(255, 240, 240);
                        e.Appearance.ForeColor = Color.Red;
                    }
                }
                // Vadesi Yaklaşan Senet (7 gün içinde)
                else if (kalanGun >= 0 && kalanGun <= 7)
                {
                    // The window includes both ends: 0 days (due today) and 7 days are
                    // highlighted, 8 days is not.
                    if (durum == "Portföyde" || durum == "Tahsile Verildi")
                    {
                        e.Appearance.BackColor = Color.FromArgb(255, 255, 230);
                    }
                }
            };

            // Sağ tık bağlamsal menü
            gvSenetler.PopupMenuShowing += (s, e) =>
            {
                // Column header menus keep the grid's own items and only get the two layout
                // commands appended; row and empty-area menus are replaced by the custom popup.
                if (e.MenuType == GridMenuType.Column && e.Menu != null)
                {
                    // Writes the current column layout under this form's Name, the same key used
                    // by the Load and FormClosing handlers.
                    DevExpress.Utils.Menu.DXMenuItem miSaveLayout = new DevExpress.Utils.Menu.DXMenuItem("Görünümü Kaydet", (s1, e1) =>
                    {
                        GridLayoutHelper.SaveLayout(gvSenetler, this.Name);
                        XtraMessageBox.Show("Görünüm ayarları kaydedildi.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    })
                    { BeginGroup = true };
                    MenuIconHelper.SetIcon(miSaveLayout, "save");
                    DevExpress.Utils.Menu.DXMenuItem miResetLayout = new DevExpress.Utils.Menu.DXMenuItem("Görünümü Sıfırla", (s1, e1) =>
                    {
                        // Clears the stored layout under the same key; GridLayoutHelper decides
                        // what the grid looks like afterwards.
                        GridLayoutHelper.ResetLayout(gvSenetler, this.Name);
                        XtraMessageBox.Show("Görünüm sıfırlandı.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    });
                    MenuIconHelper.SetIcon(miResetLayout, "reset");
                    e.Menu.Items.Add(miSaveLayout);
                    e.Menu.Items.Add(miResetLayout);
                }
                else if (e.MenuType == GridMenuType.Row || e.MenuType == GridMenuType.User)
                {
                    // The popup is rebuilt on every right-click, so old links are cleared first;
                    // without this, items would pile up each time the menu opens.
                    popupMenu.ClearLinks();

                    // Each item captures this form's methods, so the menu acts on whatever row is
                    // focused when an item is clicked.
                    var biYenile = new BarButtonItem(barManager, "Yenile");
                    MenuIconHelper.SetBarIcon(biYenile, "refresh");
                    biYenile.ItemClick += (s1, e1) => ListeyiYukle();

                    var biDuzenle = new BarButtonItem(barManager, "Düzenle");
                    MenuIconHelper.SetBarIcon(biDuzenle, "edit");
                    biDuzenle.ItemClick += (s1, e1) => Duzenle();

                    var biDurum = new BarButtonItem(barManager, "Bordro / Durum Değiştir");
                    MenuIconHelper.SetBarIcon(biDurum, "apply");
                    biDurum.ItemClick += (s1, e1) => DurumDegistir();

                    var biSil = new BarButtonItem(barManager, "Sil");
                    MenuIconHelper.SetBarIcon(biSil, "delete");
                    biSil.ItemClick += (s1, e1) => Sil();

                    var biYazdir = new BarButtonItem(barManager, "Listeyi Yazdır");
                    MenuIconHelper.SetBarIcon(biYazdir, "print");
                    // Print and Excel go through the buttons' PerformClick, so they reuse the same
                    // title and file-name stamp.
                    biYazdir.ItemClick += (s1, e1) => btnYazdir.PerformClick();

                    var biExcel = new BarButtonItem(barManager, "Excel'e Aktar");
                    MenuIconHelper.SetBarIcon(biExcel, "export");
                    biExcel.ItemClick += (s1, e1) => btnExcel.PerformClick();

                    var biSaveLayout = new BarButtonItem(barManager, "Görünümü Kaydet");
                    MenuIconHelper.SetBarIcon(biSaveLayout, "save");
                    biSaveLayout.ItemClick += (s1, e1) => { GridLayoutHelper.SaveLayout(gvSenetler, this.Name); XtraMessageBox.Show("Görünüm ayarları kaydedildi.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information); };

                    var biResetLayout = new BarButtonItem(barManager, "Görünümü Sıfırla");
                    MenuIconHelper.SetBarIcon(biResetLayout, "reset");
                    biResetLayout.ItemClick += (s1, e1) => { GridLayoutHelper.ResetLayout(gvSenetler, this.Name); XtraMessageBox.Show("Görünüm sıfırlandı.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information); };

                    // The array order is the order the items appear in the menu.
                    popupMenu.AddItems([biYenile, biDuzenle, biDurum, biSil, biYazdir, biExcel, biSaveLayout, biResetLayout]);
                    // e.Point is relative to the grid control, so it is converted to screen
                    // coordinates before the popup is shown.
                    MenuIconHelper.ShowPopup(popupMenu, gcSenetler.PointToScreen(e.Point));
                }
            };
        }

        /// <summary>
        /// Central reload used by Load, the status radio, Getir, refresh and every action that ends
        /// in OK or a successful delete; all errors in fetching, formatting or summarising end in
        /// one message box.
        /// </summary>
        private void ListeyiYukle()
        {
            try
            {
                // The radio values are status strings, with "Tümü" for all; the service receives
                // the value as it is, together with the due-date range.
                string durumFiltre = radioDurum.EditValue?.ToString();

                // The editors' DateTime values are passed directly, with the time part they hold,
                // as the due-date bounds.
                DataTable dt = CekSenetServisi.SenetleriGetir(durumFiltre, dtBaslangic.DateTime, dtBitis.DateTime);

                // Binding a new DataTable can regenerate the columns, so hiding and formatting are
                // reapplied after every load; each column is checked for null in case the service
                // returns a different column set.
                gcSenetler.DataSource = dt;

                // With no generated columns there is nothing to hide or format, and the summary
                // still runs on the table.
                if (gvSenetler.Columns.Count > 0)
                {
                    // The id columns stay in the data source for GetSeciliSenetId and are only
                    // hidden from view.
                    if (gvSenetler.Columns["SenetID"] != null) gvSenetler.Columns["SenetID"].Visible = false;
                    if (gvSenetler.Columns["CariID"] != null) gvSenetler.Columns["CariID"].Visible = false;
                    if (gvSenetler.Columns["CiroCariID"] != null) gvSenetler.Columns["CiroCariID"].Visible = false;
                    if (gvSenetler.Columns["KayitTarihi"] != null) gvSenetler.Columns["KayitTarihi"].Visible = false;

                    // N2 shows two decimals with the current culture's group separator, so 1234.5
                    // appears as 1,234.50 under an English culture.
                    if (gvSenetler.Columns["Tutar"] != null)
                    {
                        gvSenetler.Columns["Tutar"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                        gvSenetler.Columns["Tutar"].DisplayFormat.FormatString = "N2";
                        // The footer sum covers the rows the grid shows after any search or
                        // auto-filter, while the bottom summary label counts every row in the
                        // DataTable.
                        gvSenetler.Columns["Tutar"].SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.Sum;
                        // With rows of 1000 and 1500, for example, the footer reads "Toplam:
                        // 2,500.00 TL" under the same culture.
                        gvSenetler.Columns["Tutar"].SummaryItem.DisplayFormat = "Toplam: {0:N2} TL";
                    }

                    // Vade Tarihi, Düzenleme Tarihi ve İşlem Tarihi formatları
                    if (gvSenetler.Columns["Vade Tarihi"] != null)
                    {
                        gvSenetler.Columns["Vade Tarihi"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                        // Shows day, month and four-digit year only; any time part in the value is
                        // hidden.
                        gvSenetler.Columns["Vade Tarihi"].DisplayFormat.FormatString = "dd.MM.yyyy";
                    }
                    if (gvSenetler.Columns["Düzenleme Tarihi"] != null)
                    {
                        gvSenetler.Columns["Düzenleme Tarihi"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                        gvSenetler.Columns["Düzenleme Tarihi"].DisplayFormat.FormatString = "dd.MM.yyyy";
                    }
                    if (gvSenetler.Columns["İşlem Tarihi"] != null)
                    {
                        gvSenetler.Columns["İşlem Tarihi"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                        gvSenetler.Columns["İşlem Tarihi"].DisplayFormat.FormatString = "dd.MM.yyyy";
                    }
                }

                // Runs inside the try, so a missing "Senet Türü", "Durum" or "Tutar" column is
                // reported through the same error box.
                AltOzetiGuncelle(dt);
            }
            catch (Exception ex)
            {
                // If the service call fails, the grid keeps its previous rows; if a later step
                // fails, the new table stays bound but the summary label is not updated.
                XtraMessageBox.Show("Senet listesi alınamadı: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Walks every row once, adding its amount and a count to at most one bucket, then writes
        /// all totals into the label in one assignment.
        /// </summary>
        private void AltOzetiGuncelle(DataTable dt)
        {
            // A null table leaves the label showing its previous text.
            if (dt == null) return;

            // Decimal keeps money sums exact; all totals start at zero, so an empty table shows
            // zero counts and 0.00 TL everywhere.
            decimal portfoyToplam = 0, tahsildeToplam = 0, ciroToplam = 0, tahsilEdilenToplam = 0, protestoluToplam = 0, borcSenetToplam = 0;
            int portfoyAdet = 0, tahsildeAdet = 0, ciroAdet = 0, tahsilEdilenAdet = 0, protestoluAdet = 0, borcSenetAdet = 0;

            foreach (DataRow dr in dt.Rows)
            {
                // A DBNull cell turns into an empty string through ToString, so a null type counts
                // as a received note and a null status matches no bucket.
                string senetTuru = dr["Senet Türü"]?.ToString() ?? "";
                string durum = dr["Durum"]?.ToString() ?? "";
                // A null amount still counts the row but adds 0 to its total.
                decimal tutar = dr["Tutar"] != DBNull.Value ? Convert.ToDecimal(dr["Tutar"]) : 0;

                // Issued ("Firma Senedi") notes are counted only in the payable total, never in
                // the per-status receivable totals, whatever their status.
                if (senetTuru == "Firma Senedi")
                {
                    borcSenetToplam += tutar;
                    borcSenetAdet++;
                }
                else
                {
                    // Received notes with any other status, such as an empty one or "Ödendi", fall
                    // through every branch and appear in no total; for example, customer rows
                    // Portföyde 1000 and Tahsile Verildi 500 plus an issued row of 300 give
                    // PORTFÖY 1 (1,000.00), TAHSİLDE 1 (500.00), BORÇ 1 (300.00) and a pending
                    // receivable of 1,500.00.
                    if (durum == "Portföyde") { portfoyToplam += tutar; portfoyAdet++; }
                    else if (durum == "Tahsile Verildi") { tahsildeToplam += tutar; tahsildeAdet++; }
                    else if (durum == "Ciro Edildi") { ciroToplam += tutar; ciroAdet++; }
                    else if (durum == "Tahsil Edildi") { tahsilEdilenToplam += tutar; tahsilEdilenAdet++; }
                    else if (durum == "Protestolu") { protestoluToplam += tutar; protestoluAdet++; }
                }
            }

            // The label renders this as HTML (AllowHtmlString is on), so the tags and &nbsp;
            // entities are markup, not text. Row values such as amounts are formatted numbers
            // only.
            lblAltOzet.Text =
                $"<b><color=#1F4E79>PORTFÖY:</color></b> <b>{portfoyAdet} Adet</b> ({portfoyToplam:N2} TL) &nbsp;•&nbsp; " +
                $"<b><color=#D97706>TAHSİLDE:</color></b> <b>{tahsildeAdet} Adet</b> ({tahsildeToplam:N2} TL) &nbsp;•&nbsp; " +
                $"<b><color=#2563EB>CİRO:</color></b> <b>{ciroAdet} Adet</b> ({ciroToplam:N2} TL) &nbsp;•&nbsp; " +
                $"<b><color=DarkGreen>TAHSİL EDİLEN:</color></b> <b>{tahsilEdilenAdet} Adet</b> ({tahsilEdilenToplam:N2} TL) &nbsp;•&nbsp; " +
                $"<b><color=DarkRed>PROTESTOLU:</color></b> <b>{protestoluAdet} Adet</b> ({protestoluToplam:N2} TL)<br>" +
                $"<b><color=#B22222>BORÇ SENETLERİMİZ:</color></b> <b>{borcSenetAdet} Adet</b> (<b>{borcSenetToplam:N2} TL</b>) &nbsp;&nbsp;&nbsp;&nbsp;│&nbsp;&nbsp;&nbsp;&nbsp; " +
                $"<b>TOPLAM BEKLEYEN SENET ALACAĞIMIZ:</b> <b><color=DarkGreen>{(portfoyToplam + tahsildeToplam):N2} TL</color></b>";
        }

        /// <summary>
        /// Returns 0 when no data row has focus or SenetID is empty; callers treat id &lt;= 0 as no
        /// selection.
        /// </summary>
        private int GetSeciliSenetId()
        {
            // Negative handles, including those of group rows and an empty grid, skip the lookup
            // and fall through to 0.
            if (gvSenetler.FocusedRowHandle >= 0)
            {
                object val = gvSenetler.GetRowCellValue(gvSenetler.FocusedRowHandle, "SenetID");
                // A null or DBNull SenetID also yields 0, which callers treat the same as no
                // selection.
                if (val != null && val != DBNull.Value)
                    return Convert.ToInt32(val);
            }
            return 0;
        }

        /// <summary>
        /// The permission check comes before the selection check; with no usable row this returns
        /// silently, unlike DurumDegistir, which warns.
        /// </summary>
        private void Duzenle()
        {
            if (!YetkiSistemi.UyariGosterIfYok("ofis.cekSenetEkleDuzenle"))
                return;

            int id = GetSeciliSenetId();
            // Ids of zero or below stop here, so frmSenetGiris never receives 0 from this path,
            // since 0 would mean a new note.
            if (id <= 0) return;

            // Editing always passes "Müşteri Senedi" as the note type, even when the selected row
            // is an issued note.
            using (var frm = new frmSenetGiris(id, "Müşteri Senedi"))
            {
                if (frm.ShowDialog() == DialogResult.OK) ListeyiYukle();
            }
        }

        /// <summary>
        /// Builds a one-line HTML description of the focused note and opens the status dialog with
        /// it, reloading only when the dialog reports OK.
        /// </summary>
        private void DurumDegistir()
        {
            if (!YetkiSistemi.UyariGosterIfYok("ofis.cekSenetEkleDuzenle"))
                return;

            int id = GetSeciliSenetId();
            if (id <= 0)
            {
                XtraMessageBox.Show("Lütfen işlem yapmak istediğiniz senedi seçiniz.", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Reads from FocusedRowHandle directly, the same row GetSeciliSenetId just checked, so
            // the shown details match the id sent to the dialog.
            string senetNo = gvSenetler.GetRowCellValue(gvSenetler.FocusedRowHandle, "Senet No")?.ToString() ?? "";
            // Tutar is assumed to hold a value: Convert.ToDecimal turns null into 0, but a DBNull
            // value throws here.
            string tutarStr = Convert.ToDecimal(gvSenetler.GetRowCellValue(gvSenetler.FocusedRowHandle, "Tutar")).ToString("N2");
            string cari = gvSenetler.GetRowCellValue(gvSenetler.FocusedRowHandle, "Borçlu (Asıl)")?.ToString() ?? "";
            // For a note S-12 of 1250 from a debtor, this gives "Senet No: <b>S-12</b> (debtor) |
            // Tutar: <b>1,250.00 TL</b>", where the bold tags and the &nbsp; spacing are markup
            // for the dialog.
            string durumBilgi = $"Senet No: <b>{senetNo}</b> ({cari}) &nbsp;|&nbsp; Tutar: <b>{tutarStr} TL</b>";
            string mevcutDurum = gvSenetler.GetRowCellValue(gvSenetler.FocusedRowHandle, "Durum")?.ToString() ?? "";

            // The first constructor argument is false on this screen; the remaining arguments
            // carry the note id, the HTML summary line and the current status.
            using var frmDurum = new frmCekSenetDurumDegistir(false, id, durumBilgi, mevcutDurum);
            // The dialog is disposed at the end of the method, after any reload has run.
            if (frmDurum.ShowDialog() == DialogResult.OK)
            {
                ListeyiYukle();
            }
        }

        /// <summary>
        /// Checks the delete permission and the selection, asks for confirmation by note number,
        /// then deletes through the service.
        /// </summary>
        private void Sil()
        {
            if (!YetkiSistemi.UyariGosterIfYok("ofis.cekSenetSil"))
                return;

            int id = GetSeciliSenetId();
            // With no selected row this returns without any message.
            if (id <= 0) return;

            // Only used to name the note in the confirmation text.
            string senetNo = gvSenetler.GetRowCellValue(gvSenetler.FocusedRowHandle, "Senet No")?.ToString() ?? "";
            // Deletion needs an explicit Yes; the reload runs only after SenetSil returns without
            // throwing.
            if (XtraMessageBox.Show($"Senet No: '{senetNo}' olan senet kaydını silmek istediğinize emin misiniz?",
                "Silme Onayı", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                try
                {
                    // If SenetSil throws, the reload is skipped and the error box shows the
                    // message, so the grid keeps its current rows.
                    CekSenetServisi.SenetSil(id);
                    ListeyiYukle();
                }
                catch (Exception ex)
                {
                    XtraMessageBox.Show("Silme hatası: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Disposes components when it has been set, then lets the base form release its child
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds every control in code instead of through a designer file. KeyPreview lets the
        /// form's KeyDown handler see the shortcuts first. Docked controls are laid out in reverse
        /// z-order, so BringToFront on the Fill grid makes it take only the space left between the
        /// top panels and the bottom panel. The search box is tied to the grid through its Client.
        /// The grid is read-only, with row focus, an auto-filter row and a footer. Icon loading
        /// sits in a try with an empty catch, so any failure there leaves the buttons without
        /// images and does not stop the form from opening.
        /// </summary>
        private void InitializeComponent()
        {
            this.Text = "Senet Portföy & Bordro Yönetimi";
            this.Size = new System.Drawing.Size(1200, 700);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.KeyPreview = true;

            barManager = new DevExpress.XtraBars.BarManager();
            barManager.Form = this;
            popupMenu = new DevExpress.XtraBars.PopupMenu(barManager);

            // ── pnlTop (Butonlar) ──
            this.pnlTop = new DevExpress.XtraEditors.PanelControl
            {
                Dock = DockStyle.Top,
                Height = 48,
                Parent = this
            };

            this.btnMusteriSenediEkle = new DevExpress.XtraEditors.SimpleButton
            {
                Text = "Müşteri Senedi Al [F1]",
                Location = new Point(6, 6),
                Size = new Size(155, 36),
                Parent = pnlTop
            };
            this.btnMusteriSenediEkle.Appearance.Font = new Font("Segoe UI", 9.0F, FontStyle.Bold);

            this.btnFirmaSenediEkle = new DevExpress.XtraEditors.SimpleButton
            {
                Text = "Borç Senedi Ver [F2]",
                Location = new Point(167, 6),
                Size = new Size(150, 36),
                Parent = pnlTop
            };
            this.btnFirmaSenediEkle.Appearance.Font = new Font("Segoe UI", 9.0F, FontStyle.Bold);

            this.btnDuzenle = new DevExpress.XtraEditors.SimpleButton
            {
                Text = "Düzenle [F3]",
                Location = new Point(323, 6),
                Size = new Size(105, 36),
                Parent = pnlTop
            };

            this.btnSil = new DevExpress.XtraEditors.SimpleButton
            {
                Text = "Sil [Del]",
                Location = new Point(434, 6),
                Size = new Size(95, 36),
                Parent = pnlTop
            };

            this.btnDurumDegistir = new DevExpress.XtraEditors.SimpleButton
            {
                Text = "Bordro / Durum [F4]",
                Location = new Point(535, 6),
                Size = new Size(150, 36),
                Parent = pnlTop
            };
            this.btnDurumDegistir.Appearance.Font = new Font("Segoe UI", 9.0F, FontStyle.Bold);

            this.btnYazdir = new DevExpress.XtraEditors.SimpleButton
            {
                Text = "Yazdır",
                Location = new Point(691, 6),
                Size = new Size(95, 36),
                Parent = pnlTop
            };

            this.btnExcel = new DevExpress.XtraEditors.SimpleButton
            {
                Text = "Excel",
                Location = new Point(792, 6),
                Size = new Size(90, 36),
                Parent = pnlTop
            };

            this.btnYenile = new DevExpress.XtraEditors.SimpleButton
            {
                Text = "Yenile [F5]",
                Location = new Point(888, 6),
                Size = new Size(100, 36),
                Parent = pnlTop
            };

            this.btnKapat = new DevExpress.XtraEditors.SimpleButton
            {
                Text = "Kapat [ESC]",
                Dock = DockStyle.Right,
                Size = new Size(100, 48),
                Parent = pnlTop
            };

            // ── pnlFilters (Filtreler) ──
            this.pnlFilters = new DevExpress.XtraEditors.PanelControl
            {
                Dock = DockStyle.Top,
                Height = 42,
                Parent = this
            };

            this.radioDurum = new DevExpress.XtraEditors.RadioGroup
            {
                Location = new Point(6, 6),
                Size = new Size(620, 30),
                Parent = pnlFilters
            };
            this.radioDurum.Properties.Items.Add(new DevExpress.XtraEditors.Controls.RadioGroupItem("Tümü", "Tümü"));
            this.radioDurum.Properties.Items.Add(new DevExpress.XtraEditors.Controls.RadioGroupItem("Portföyde", "Portföyde (Bekleyen)"));
            this.radioDurum.Properties.Items.Add(new DevExpress.XtraEditors.Controls.RadioGroupItem("Tahsile Verildi", "Tahsilde"));
            this.radioDurum.Properties.Items.Add(new DevExpress.XtraEditors.Controls.RadioGroupItem("Ciro Edildi", "Ciro Edilen"));
            this.radioDurum.Properties.Items.Add(new DevExpress.XtraEditors.Controls.RadioGroupItem("Tahsil Edildi", "Tahsil Edilen"));
            this.radioDurum.Properties.Items.Add(new DevExpress.XtraEditors.Controls.RadioGroupItem("Protestolu", "Protestolu"));
            this.radioDurum.SelectedIndex = 0;

            var lblVade = new DevExpress.XtraEditors.LabelControl { Text = "Vade:", Location = new Point(635, 13), Parent = pnlFilters };
            dtBaslangic = new DevExpress.XtraEditors.DateEdit
            {
                Location = new Point(675, 10),
                Width = 95,
                Parent = pnlFilters
            };
            dtBaslangic.DateTime = new DateTime(DateTime.Today.Year, 1, 1);

            var lblTire = new DevExpress.XtraEditors.LabelControl { Text = "-", Location = new Point(775, 13), Parent = pnlFilters };
            dtBitis = new DevExpress.XtraEditors.DateEdit
            {
                Location = new Point(785, 10),
                Width = 95,
                Parent = pnlFilters
            };
            dtBitis.DateTime = new DateTime(DateTime.Today.Year, 12, 31);

            var btnFiltreGetir = new DevExpress.XtraEditors.SimpleButton
            {
                Text = "Getir",
                Location = new Point(886, 9),
                Size = new Size(55, 24),
                Parent = pnlFilters
            };
            btnFiltreGetir.Click += (s, e) => ListeyiYukle();

            this.searchControl = new DevExpress.XtraEditors.SearchControl
            {
                Location = new Point(948, 10),
                Width = 230,
                Parent = pnlFilters
            };

            // ── pnlBottom (Alt Özet Paneli) ──
            this.pnlBottom = new DevExpress.XtraEditors.PanelControl
            {
                Dock = DockStyle.Bottom,
                Height = 58,
                Parent = this
            };

            this.lblAltOzet = new DevExpress.XtraEditors.LabelControl
            {
                Dock = DockStyle.Fill,
                AllowHtmlString = true,
                AutoSizeMode = LabelAutoSizeMode.None,
                Padding = new Padding(10, 4, 10, 4),
                Parent = pnlBottom
            };
            lblAltOzet.Appearance.Font = new Font("Segoe UI", 8.75F);
            lblAltOzet.Appearance.Options.UseFont = true;
            lblAltOzet.Appearance.Options.UseTextOptions = true;
            lblAltOzet.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;

            // ── gcSenetler (Grid) ──
            this.gcSenetler = new DevExpress.XtraGrid.GridControl
            {
                Dock = DockStyle.Fill,
                Parent = this
            };
            gcSenetler.BringToFront();

            gvSenetler = new DevExpress.XtraGrid.Views.Grid.GridView(gcSenetler);
            gcSenetler.MainView = gvSenetler;
            searchControl.Client = gcSenetler;

            gvSenetler.OptionsBehavior.Editable = false;
            gvSenetler.OptionsBehavior.ReadOnly = true;
            gvSenetler.OptionsSelection.EnableAppearanceFocusedCell = false;
            gvSenetler.FocusRectStyle = DrawFocusRectStyle.RowFocus;
            gvSenetler.OptionsView.ShowAutoFilterRow = true;
            gvSenetler.OptionsView.ShowFooter = true;
            gvSenetler.OptionsView.EnableAppearanceEvenRow = true;
            try
            {
                var _icache = DevExpress.Images.ImageResourceCache.Default;
                this.btnMusteriSenediEkle.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/add");
                this.btnMusteriSenediEkle.ImageOptions.SvgImageSize = new Size(18, 18);
                this.btnFirmaSenediEkle.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/new");
                this.btnFirmaSenediEkle.ImageOptions.SvgImageSize = new Size(18, 18);
                this.btnDuzenle.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/edit");
                this.btnDuzenle.ImageOptions.SvgImageSize = new Size(18, 18);
                this.btnSil.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/delete");
                this.btnSil.ImageOptions.SvgImageSize = new Size(18, 18);
                this.btnDurumDegistir.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/apply");
                this.btnDurumDegistir.ImageOptions.SvgImageSize = new Size(18, 18);
                this.btnYazdir.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("print/print");
                this.btnYazdir.ImageOptions.SvgImageSize = new Size(18, 18);
                this.btnExcel.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("export/exporttoxlsx");
                this.btnExcel.ImageOptions.SvgImageSize = new Size(18, 18);
                this.btnYenile.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/refresh");
                this.btnYenile.ImageOptions.SvgImageSize = new Size(18, 18);
                this.btnKapat.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/cancel");
                this.btnKapat.ImageOptions.SvgImageSize = new Size(18, 18);
            }
            catch { }
        }

        #endregion

        /// <summary>
        /// Reloads the list with the current status and date filters, the same call the Getir
        /// button's inline handler makes.
        /// </summary>
        private void btnFiltreGetir_Click(object sender, EventArgs e)
        {
            // ListeyiYukle reads the filter controls each time it runs, so nothing has to be
            // passed in.
            ListeyiYukle();
        }
    }
}
