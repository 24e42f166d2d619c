/*
 * Shows mobile stock count records from tblMobilSayimlari in a grid, filtered by status, date
 * range and free text, and hands a chosen record to a warehouse count form. The constructor builds
 * the controls and wires the events. Load sets the default filters and runs the first query, and
 * every later activation reloads. The row button, double-click, Enter/F2 and the context menu all
 * end in SeciliFisiIsle. It reads the focused row, gets the count lines from the JSON column or
 * else from tblMobilSayimKalemleri, and loads them into an open or new frmDepoSayimFisi, whose
 * change and close events reload this list. The aktiflesmeYenilemeAtla flag links the load error
 * path to the Activated handler.
 */
using System;
using System.Data;
using System.Text.Json;
using System.Windows.Forms;
using System.ComponentModel;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils.Menu;
using System.Drawing;
using System.Data.SqlClient;

namespace LORBETOR._4
{
    /// <summary>
    /// The list keeps no records of its own beyond the grid's DataTable, which each VerileriGetir
    /// call replaces. Every row action reads its values back from the focused DataRow.
    /// </summary>
    public class frmMobilSayimListesi : DevExpress.XtraEditors.XtraForm
    {
        // Üst Panel Bileşenleri
        private DevExpress.XtraEditors.PanelControl pnlUst;
        private DevExpress.XtraEditors.LabelControl lblDurum;
        /// <summary>
        /// VerileriGetir compares its text with fixed literals. The designer disables typing and
        /// offers only Tümü, Bekliyor and İşlendi, so those three strings are the only values it
        /// can hold.
        /// </summary>
        private DevExpress.XtraEditors.ComboBoxEdit cmbDurum;
        private DevExpress.XtraEditors.LabelControl lblBaslangic;
        private DevExpress.XtraEditors.DateEdit deBaslangic;
        private DevExpress.XtraEditors.LabelControl lblBitis;
        private DevExpress.XtraEditors.DateEdit deBitis;
        private DevExpress.XtraEditors.LabelControl lblArama;
        /// <summary>
        /// Trimmed and matched with LIKE against four columns. An empty or whitespace value adds no
        /// condition to the query.
        /// </summary>
        private DevExpress.XtraEditors.TextEdit txtArama;
        private DevExpress.XtraEditors.SimpleButton btnFiltrele;
        private DevExpress.XtraEditors.SimpleButton btnTemizle;
        private DevExpress.XtraEditors.SimpleButton btnYenile;
        private DevExpress.XtraEditors.SimpleButton btnSayimIsle;

        // Grid Bileşenleri
        private DevExpress.XtraGrid.GridControl gcSayimlar;
        /// <summary>
        /// The columns come from the bound DataTable, so they exist only after the first successful
        /// load. FormatGridColumns looks them up by the SQL column names.
        /// </summary>
        private DevExpress.XtraGrid.Views.Grid.GridView gvSayimlar;
        /// <summary>
        /// One shared editor for the action column. It is created in CreateGridButtons and attached
        /// to the column in FormatGridColumns, so it must exist before the first load.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repoBtnIsle;

        // Sağ Tık Menüsü
        private DevExpress.Utils.Menu.DXPopupMenu rightClickMenu;
        private IContainer components = null;
        /// <summary>
        /// A one-shot flag. The load error path sets it just before showing its message box, and
        /// the next Activated clears it without reloading. Without it, a failing load would
        /// reactivate the form when the box closes, fail again and show the box in a loop.
        /// </summary>
        private bool aktiflesmeYenilemeAtla;

        /// <summary>
        /// InitializeComponent must run first because every handler below refers to controls it
        /// creates. CreateGridButtons must run before Load so that the action column has its
        /// editor.
        /// </summary>
        public frmMobilSayimListesi()
        {
            InitializeComponent();

            // Pencere kapanırken grid düzenini kaydet
            this.FormClosing += (s, e) => { GridLayoutHelper.SaveLayout(gvSayimlar, this.Name); };

            // Form Lifecycle ve Otomatik Yenileme olayları
            this.Load += FrmMobilSayimListesi_Load;
            // The list reloads every time the form gets focus, so counts sent from devices or
            // changes made in other windows show up without pressing Refresh. The reactivation
            // that follows closing a load error message does not reload again.
            this.Activated += (s, e) =>
            {
                // The flag absorbs exactly one activation, so the next focus change reloads
                // normally again.
                if (aktiflesmeYenilemeAtla) { aktiflesmeYenilemeAtla = false; return; }
                // On first display, Activated also follows Load, so the list is queried once more
                // right after Load's own call.
                VerileriGetir();
            };
            this.btnYenile.Click += (s, e) => VerileriGetir();
            // Filtrele and Yenile both rerun the query with the current editor values. Neither
            // keeps any filter state of its own.
            this.btnFiltrele.Click += (s, e) => VerileriGetir();
            // Resets the filters to the Load defaults and then reloads.
            this.btnTemizle.Click += BtnTemizle_Click;
            this.btnSayimIsle.Click += (s, e) => SeciliFisiIsle();

            // Grid Event'leri
            this.gvSayimlar.DoubleClick += GvSayimlar_DoubleClick;
            this.gvSayimlar.RowStyle += GvSayimlar_RowStyle;
            this.gvSayimlar.PopupMenuShowing += GvSayimlar_PopupMenuShowing;
            // Handles keys only while the grid has focus. The F2 and Del hints in the menu
            // captions depend on this handler.
            this.gvSayimlar.KeyDown += GvSayimlar_KeyDown;

            // Grid Kilidini Kaldır, satırları seçilebilir yapıyoruz
            this.gvSayimlar.OptionsBehavior.Editable = true;
            // Every action reads FocusedRowHandle, so single selection keeps the selected row and
            // the row acted on the same.
            this.gvSayimlar.OptionsSelection.MultiSelect = false;
            this.gvSayimlar.OptionsSelection.EnableAppearanceFocusedRow = true;

            // Grid Filtre Paneli ve grup paneli ayarları
            this.gvSayimlar.OptionsView.ShowAutoFilterRow = true;
            this.gvSayimlar.OptionsView.ShowGroupPanel = false;
            // The footer is where the Sum summaries added in FormatGridColumns appear.
            this.gvSayimlar.OptionsView.ShowFooter = true;

            CreateGridButtons();
            CreateRightClickMenu();
        }

        /// <summary>
        /// Order matters: the schema update first, then the default filter values, then the first
        /// query, so that the query sees both.
        /// </summary>
        private void FrmMobilSayimListesi_Load(object sender, EventArgs e)
        {
            // A schema update failure is ignored so the screen still opens; loading below then
            // reports its own error if the table is unusable.
            try
            {
                StokDepoServisi.VeritabaniSemasiniGuncelle();
            }
            catch { }

            // Varsayılan filtre değerleri
            deBaslangic.DateTime = DateTime.Today.AddDays(-30); // Son 30 gün
            // Today's date plus one day minus one second gives 23:59:59 today. VerileriGetir still
            // recomputes the end from the date part.
            deBitis.DateTime = DateTime.Today.AddDays(1).AddSeconds(-1); // Bugün sonu
            // Index 0 is "Tümü" in the designer item list, which adds no status condition.
            cmbDurum.SelectedIndex = 0; // Tümü

            // Buton İkonları
            btnFiltrele.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/filter");
            // Each button gets its SVG icon and a fixed icon size.
            btnFiltrele.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);

            btnTemizle.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/clear");
            btnTemizle.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);

            btnYenile.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/refresh");
            btnYenile.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);

            btnSayimIsle.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/apply");
            btnSayimIsle.ImageOptions.SvgImageSize = new System.Drawing.Size(18, 18);

            // Runs after the defaults are set so that the first query uses the 30-day range and no
            // status filter.
            VerileriGetir();
        }

        /// <summary>
        /// Builds the editor for the action column. HideTextEditor shows only the button, because
        /// that unbound column holds no value to display.
        /// </summary>
        private void CreateGridButtons()
        {
            this.repoBtnIsle = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.repoBtnIsle.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.repoBtnIsle.Buttons.Clear();

            var btnIsle = new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph);
            btnIsle.Caption = "Sayım Fişini İşle";
            btnIsle.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.5f, System.Drawing.FontStyle.Bold);
            btnIsle.Appearance.ForeColor = System.Drawing.Color.DarkGreen;
            btnIsle.Appearance.Options.UseFont = true;
            btnIsle.Appearance.Options.UseForeColor = true;
            this.repoBtnIsle.Buttons.Add(btnIsle);

            // The click does not pass its row along. SeciliFisiIsle works on the focused row
            // instead.
            this.repoBtnIsle.ButtonClick += (s, e) => SeciliFisiIsle();
            // Registering the editor with the grid lets the column use it as its ColumnEdit.
            this.gcSayimlar.RepositoryItems.Add(this.repoBtnIsle);
        }

        /// <summary>
        /// The menu is built once and reused for every row right-click. The key hints in the
        /// captions are text only; the keys themselves are handled in GvSayimlar_KeyDown.
        /// </summary>
        private void CreateRightClickMenu()
        {
            this.rightClickMenu = new DevExpress.Utils.Menu.DXPopupMenu();
            var btnIsle = new DevExpress.Utils.Menu.DXMenuItem("Sayım Fişini İşle / İncele [F2]", (s, e) => SeciliFisiIsle());
            btnIsle.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/apply");

            var btnSil = new DevExpress.Utils.Menu.DXMenuItem("Mobil Sayım Kaydını Sil [Del]", (s, e) => SeciliFisiSil());
            btnSil.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/delete");
            // BeginGroup draws a separator, which sets delete apart from processing and refresh.
            btnSil.BeginGroup = true;

            var btnYenile = new DevExpress.Utils.Menu.DXMenuItem("Listeyi Yenile", (s, e) => VerileriGetir());
            btnYenile.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/refresh");
            btnYenile.BeginGroup = true;

            this.rightClickMenu.Items.Add(btnIsle);
            this.rightClickMenu.Items.Add(btnSil);
            this.rightClickMenu.Items.Add(btnYenile);
        }

        private void GvSayimlar_PopupMenuShowing(object sender, DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs e)
        {
            // Row clicks get the custom menu; elsewhere, such as headers, the grid's own menu is
            // shown.
            if (e.HitInfo.InRow || e.HitInfo.InRowCell)
            {
                // Stops the grid from showing its own menu for this click.
                e.Allow = false;
                // e.Point is relative to the grid control, so the menu opens where the user
                // clicked.
                MenuIconHelper.ShowMenu(this.rightClickMenu, DevExpress.LookAndFeel.UserLookAndFeel.Default, null, this.gcSayimlar, e.Point);
            }
        }

        /// <summary>
        /// Must stay in step with the defaults in FrmMobilSayimListesi_Load so that Clear returns
        /// to the opening state.
        /// </summary>
        private void BtnTemizle_Click(object sender, EventArgs e)
        {
            deBaslangic.DateTime = DateTime.Today.AddDays(-30);
            deBitis.DateTime = DateTime.Today.AddDays(1).AddSeconds(-1);
            cmbDurum.SelectedIndex = 0;
            txtArama.Text = string.Empty;
            VerileriGetir();
        }

        /// <summary>
        /// Mobil Sayım kayıtlarını veritabanından okuyup su gridine yükler.
        /// </summary>
        public void VerileriGetir()
        {
            // Any failure in connecting, querying or binding ends in the catch below and leaves
            // the previous DataSource in place.
            try
            {
                // A new connection per call, closed by using. The reload after a delete opens its
                // own connection.
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();

                    // SayimID, DepoID and KalemlerJson are hidden in the grid but must stay in
                    // this SELECT. SeciliFisiIsle and SeciliFisiSil read them from the DataRow.
                    string sql = @"
                    SELECT 
                        SayimID, 
                        SayimFisNo, 
                        Tarih, 
                        DepoID, 
                        DepoAdi, 
                        KullaniciAdi, 
                        SayimModu, 
                        ToplamKalem, 
                        ToplamMiktar, 
                        Aciklama, 
                        Durum, 
                        IslemTarihi, 
                        IslenenFisID, 
                        KalemlerJson
                    FROM tblMobilSayimlari
                    WHERE Tarih >= @bas AND Tarih <= @bit";

                    // Durum Filtresi
                    string durumSecim = cmbDurum.Text;
                    // Status values are fixed literals compared to the combo text; "Tümü" or any
                    // other text adds no status filter.
                    if (durumSecim == "Bekliyor")
                    {
                        sql += " AND Durum = 'Bekliyor'";
                    }
                    else if (durumSecim == "İşlendi")
                    {
                        sql += " AND Durum = 'İşlendi'";
                    }

                    // Arama Filtresi
                    string aramaMetni = txtArama.Text.Trim();
                    // The same @ara pattern is matched against four columns; it is added only when
                    // search text exists, and the parameter below follows the same test.
                    if (!string.IsNullOrWhiteSpace(aramaMetni))
                    {
                        sql += " AND (SayimFisNo LIKE @ara OR KullaniciAdi LIKE @ara OR DepoAdi LIKE @ara OR Aciklama LIKE @ara)";
                    }

                    // Newest counts come first. The grid's own sorting can still reorder the rows
                    // afterwards.
                    sql += " ORDER BY Tarih DESC";

                    using (SqlCommand cmd = new SqlCommand(sql, conn))
                    {
                        // Only the date part of the start editor is used, so the range always
                        // begins at midnight; a null editor falls back to 30 days before today.
                        DateTime bas = deBaslangic.EditValue == null ? DateTime.Today.AddDays(-30) : deBaslangic.DateTime.Date;
                        // The end date is widened to 23:59:59 of the chosen day so that counts
                        // made later that day still pass "Tarih <= @bit"; for 15.03 this gives
                        // 15.03 23:59:59. A null editor falls back to the end of today.
                        DateTime bit = deBitis.EditValue == null ? DateTime.Today.AddDays(1).AddSeconds(-1) : deBitis.DateTime.Date.AddDays(1).AddSeconds(-1);

                        // AddWithValue infers a date parameter type from the DateTime values.
                        cmd.Parameters.AddWithValue("@bas", bas);
                        cmd.Parameters.AddWithValue("@bit", bit);
                        if (!string.IsNullOrWhiteSpace(aramaMetni))
                        {
                            // Wrapping with % makes this a contains search; % or _ typed by the
                            // user still act as wildcards.
                            cmd.Parameters.AddWithValue("@ara", "%" + aramaMetni + "%");
                        }

                        // A new table on each load, so rows deleted or processed elsewhere
                        // disappear instead of piling up.
                        DataTable dt = new DataTable();
                        using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                        {
                            da.Fill(dt);
                            // Rebinding replaces the rows. The columns already present stay, which
                            // is why FormatGridColumns guards against adding duplicates.
                            gcSayimlar.DataSource = dt;
                            // Must follow the binding, because the columns exist only once a data
                            // source is set.
                            FormatGridColumns();
                            // The saved layout is restored after formatting, so columns the user
                            // moved or resized override the defaults set in FormatGridColumns.
                            GridLayoutHelper.RestoreLayout(gvSayimlar, this.Name);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Set before the message box, because the box takes focus and the form reactivates
                // when it closes.
                aktiflesmeYenilemeAtla = true;
                XtraMessageBox.Show("Mobil sayım fişleri yüklenirken hata oluştu: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Runs after every load, so each step is repeatable: captions and widths are simply set
        /// again, summaries are cleared before they are added, and the action column is added only
        /// once.
        /// </summary>
        private void FormatGridColumns()
        {
            // With no data source bound there are no columns to format and the action column is
            // not added yet.
            if (gvSayimlar.Columns.Count == 0) return;

            // Hidden rather than removed, so the DataRow still carries the ID.
            var colID = gvSayimlar.Columns["SayimID"];
            if (colID != null) colID.Visible = false;

            var colJson = gvSayimlar.Columns["KalemlerJson"];
            if (colJson != null) colJson.Visible = false;

            var colDepoID = gvSayimlar.Columns["DepoID"];
            if (colDepoID != null) colDepoID.Visible = false;

            var colFisNo = gvSayimlar.Columns["SayimFisNo"];
            if (colFisNo != null)
            {
                colFisNo.Caption = "Mobil Fiş No";
                colFisNo.Width = 135;
                // The VisibleIndex values 0 to 11 fix the default column order before the saved
                // layout is applied.
                colFisNo.VisibleIndex = 0;
            }

            var colTarih = gvSayimlar.Columns["Tarih"];
            if (colTarih != null)
            {
                colTarih.Caption = "Tarih";
                colTarih.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                // Shows the date with minutes. The full time remains in the DataTable for the date
                // filter.
                colTarih.DisplayFormat.FormatString = "dd.MM.yyyy HH:mm";
                colTarih.Width = 115;
                colTarih.VisibleIndex = 1;
            }

            var colDepo = gvSayimlar.Columns["DepoAdi"];
            if (colDepo != null)
            {
                colDepo.Caption = "Depo";
                colDepo.Width = 120;
                colDepo.VisibleIndex = 2;
            }

            var colKullanici = gvSayimlar.Columns["KullaniciAdi"];
            if (colKullanici != null)
            {
                colKullanici.Caption = "Saha Kullanıcısı";
                colKullanici.Width = 110;
                colKullanici.VisibleIndex = 3;
            }

            var colMod = gvSayimlar.Columns["SayimModu"];
            if (colMod != null)
            {
                colMod.Caption = "Sayım Modu";
                colMod.Width = 90;
                colMod.VisibleIndex = 4;
            }

            var colToplamKalem = gvSayimlar.Columns["ToplamKalem"];
            if (colToplamKalem != null)
            {
                colToplamKalem.Caption = "Kalem Sayısı";
                colToplamKalem.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                colToplamKalem.Width = 85;
                colToplamKalem.VisibleIndex = 5;

                // Clearing first keeps a single Sum item even though this method runs on each
                // reload.
                colToplamKalem.Summary.Clear();
                // The footer total of ToplamKalem, shown as a whole number with group separators.
                colToplamKalem.Summary.Add(DevExpress.Data.SummaryItemType.Sum, "ToplamKalem", "{0:N0}");
            }

            var colToplamMiktar = gvSayimlar.Columns["ToplamMiktar"];
            if (colToplamMiktar != null)
            {
                colToplamMiktar.Caption = "Toplam Adet";
                colToplamMiktar.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                // The quantity is shown with two decimals in both the cells and the footer sum.
                colToplamMiktar.DisplayFormat.FormatString = "N2";
                colToplamMiktar.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                colToplamMiktar.Width = 95;
                colToplamMiktar.VisibleIndex = 6;

                colToplamMiktar.Summary.Clear();
                colToplamMiktar.Summary.Add(DevExpress.Data.SummaryItemType.Sum, "ToplamMiktar", "{0:N2}");
            }

            var colAciklama = gvSayimlar.Columns["Aciklama"];
            if (colAciklama != null)
            {
                colAciklama.Caption = "Açıklama";
                colAciklama.Width = 180;
                colAciklama.VisibleIndex = 7;
            }

            var colDurum = gvSayimlar.Columns["Durum"];
            if (colDurum != null)
            {
                colDurum.Caption = "Durum";
                colDurum.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                colDurum.Width = 85;
                colDurum.VisibleIndex = 8;
            }

            var colTarihIslem = gvSayimlar.Columns["IslemTarihi"];
            if (colTarihIslem != null)
            {
                colTarihIslem.Caption = "İşlem Tarihi";
                colTarihIslem.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                colTarihIslem.DisplayFormat.FormatString = "dd.MM.yyyy HH:mm";
                colTarihIslem.Width = 115;
                colTarihIslem.VisibleIndex = 9;
            }

            var colFisID = gvSayimlar.Columns["IslenenFisID"];
            if (colFisID != null)
            {
                colFisID.Caption = "Oluşan Fiş ID";
                colFisID.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                colFisID.Width = 85;
                colFisID.VisibleIndex = 10;
            }

            // Dinamik buton sütunu ekle
            if (gvSayimlar.Columns["colIslem"] == null)
            {
                // An unbound column with no field in the DataTable. It exists only to host the
                // İşle button.
                var colIslem = gvSayimlar.Columns.AddVisible("colIslem", "İşlemler");
                colIslem.ColumnEdit = this.repoBtnIsle;
                colIslem.Width = 130;
                // The view is editable only so this button column can take clicks.
                colIslem.OptionsColumn.AllowEdit = true; // Butonun tıklanabilir olması için
                // Placed after the eleven data columns, so the button sits at the right edge by
                // default.
                colIslem.VisibleIndex = 11;
            }
        }

        /// <summary>
        /// Runs for each visible row while it is drawn. Only rows whose Durum is exactly "İşlendi"
        /// are restyled.
        /// </summary>
        private void GvSayimlar_RowStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowStyleEventArgs e)
        {
            // Negative handles are group or special rows that have no data cell to read.
            if (e.RowHandle < 0) return;
            var view = sender as DevExpress.XtraGrid.Views.Grid.GridView;
            if (view == null) return;

            object durumVal = view.GetRowCellValue(e.RowHandle, "Durum");
            // A DBNull value yields an empty string here, so a row with no status keeps the
            // default style.
            string durum = durumVal?.ToString() ?? "";

            // This is the same literal used in the SQL status filter and in SeciliFisiIsle.
            if (durum == "İşlendi")
            {
                // Onaylanmış/İşlenmiş fişlere zarif yeşil şerit boyaması yapıyoruz
                e.Appearance.BackColor = System.Drawing.Color.FromArgb(236, 253, 245); // Yumuşak Mint Yeşili
                e.Appearance.ForeColor = System.Drawing.Color.FromArgb(4, 120, 87);    // Koyu Zümrüt Yazı Rengi
                // Keeps the family and size of the grid's row font and only adds bold.
                e.Appearance.Font = new System.Drawing.Font(view.Appearance.Row.Font.FontFamily, view.Appearance.Row.Font.Size, System.Drawing.FontStyle.Bold);
                // HighPriority keeps the processed colouring visible even on the focused or
                // selected row.
                e.HighPriority = true;
            }
        }

        private void GvSayimlar_DoubleClick(object sender, EventArgs e)
        {
            DevExpress.Utils.DXMouseEventArgs ea = e as DevExpress.Utils.DXMouseEventArgs;
            // Double-clicks on headers or empty space do not start processing.
            GridHitInfo info = gvSayimlar.CalcHitInfo(ea.Location);
            // InRow and InRowCell cover data rows. Header and empty-area hits fall through.
            if (info.InRow || info.InRowCell)
            {
                SeciliFisiIsle();
            }
        }

        private void GvSayimlar_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter and F2 both process the focused row; Delete removes it after permission and
            // confirmation.
            if (e.KeyCode == Keys.F2 || e.KeyCode == Keys.Return)
            {
                SeciliFisiIsle();
                // Handled stops the grid's own handling of these keys, such as Enter moving focus
                // or opening an editor.
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Delete)
            {
                SeciliFisiSil();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Seçili mobil sayım fişini veritabanından tamamen siler.
        /// </summary>
        private void SeciliFisiSil()
        {
            // Deleting needs the mobile approval right itself; the depot count right that can
            // process a count is not enough here.
            if (!YetkiSistemi.UyariGosterIfYok("ofis.mobilSayimOnay", "Mobil Sayım Fişi Silme")) return;

            // Null when no data row is focused, for example on the auto filter row or with an
            // empty grid.
            DataRow row = gvSayimlar.GetDataRow(gvSayimlar.FocusedRowHandle);
            if (row == null) return;

            // SayimID is the key of both DELETE statements. The status only picks the wording of
            // the warning.
            int sayimID = Convert.ToInt32(row["SayimID"]);
            string fisNo = row["SayimFisNo"]?.ToString() ?? "";
            string durum = row["Durum"]?.ToString() ?? "";

            // This text is for pending counts. The "İşlendi" branch below replaces it.
            string onayMesaj = $"'{fisNo}' numaralı bekleyen mobil sayım kaydını silmek istediğinize emin misiniz?";
            if (durum == "İşlendi")
            {
                // A processed count gets a different warning because deleting it removes only the
                // mobile record, never the warehouse document created from it.
                onayMesaj = $"'{fisNo}' numaralı mobil sayım kaydı listeden silinecektir.\n(Not: Daha önce oluşturulmuş Depo Sayım Fişi varsa o fiş silinmez.)\n\nDevam edilsin mi?";
            }

            // Only an explicit Yes deletes. Closing the box counts as No.
            if (XtraMessageBox.Show(onayMesaj, "Mobil Sayım Kaydını Sil", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                try
                {
                    using (SqlConnection con = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                    {
                        con.Open();
                        // Önce kalemleri sil
                        using (SqlCommand cmdKalem = new SqlCommand("DELETE FROM tblMobilSayimKalemleri WHERE SayimID = @sid", con))
                        {
                            cmdKalem.Parameters.AddWithValue("@sid", sayimID);
                            // The item rows are removed before the main row, keyed by the same
                            // SayimID.
                            cmdKalem.ExecuteNonQuery();
                        }
                        // Sonra ana fişi sil
                        using (SqlCommand cmdMain = new SqlCommand("DELETE FROM tblMobilSayimlari WHERE SayimID = @sid", con))
                        {
                            cmdMain.Parameters.AddWithValue("@sid", sayimID);
                            // Removes the record itself, so it is gone from the list on the next
                            // load.
                            cmdMain.ExecuteNonQuery();
                        }
                        // Reloads inside the using, opening a separate connection through
                        // VerileriGetir.
                        VerileriGetir(); // Tabloyu tazele
                    }
                }
                catch (Exception ex)
                {
                    // The list is not reloaded on failure, so it still shows the record.
                    XtraMessageBox.Show("Mobil sayım kaydı silinirken hata oluştu: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Büyük / küçük harf duyarsız JSON property okuma yardımcı metodu.
        /// </summary>
        private static bool TryGetJsonPropIgnoreCase(System.Text.Json.JsonElement elem, string propName, out System.Text.Json.JsonElement val)
        {
            // Önce tam eşleşmeyi dene
            if (elem.TryGetProperty(propName, out val))
                return true;

            // Büyük / küçük harf duyarsız arama
            foreach (var prop in elem.EnumerateObject())
            {
                // The first property whose name matches ignoring case wins, so "StokId" or
                // "STOKID" satisfies "stokId". The exact-match call above is tried first because
                // it needs no scan.
                if (string.Equals(prop.Name, propName, StringComparison.OrdinalIgnoreCase))
                {
                    // Returns the matched value. The caller decides how to read its type.
                    val = prop.Value;
                    return true;
                }
            }
            // default is a JsonElement with Undefined kind. Callers only read val when true is
            // returned.
            val = default;
            return false;
        }

        /// <summary>
        /// Mobil sayım onayı / odaklama yardımcısı
        /// </summary>
        private void AcVeyaOdaklaKayıtliSayimFisi(int fisId, int depoId)
        {
            // Any open warehouse count window is reused and pointed at the given document instead
            // of opening a second one.
            foreach (Form form in Application.OpenForms)
            {
                // Only the first open, undisposed count form is used. It is switched to the given
                // document instead of opening a second window.
                if (form is frmDepoSayimFisi sayimFisi && !sayimFisi.IsDisposed)
                {
                    sayimFisi.FisiDisaridanYukle(fisId);
                    sayimFisi.BringToFront();
                    sayimFisi.Activate();
                    return;
                }
            }

            // With no count window open, a new one opens for that depot and document.
            var sayimForm = new frmDepoSayimFisi(depoId, fisId);
            // Both a change and a close refresh the list, so the status and the created document
            // ID shown here stay current.
            sayimForm.SayimDegisti += (s, ev) => VerileriGetir();
            sayimForm.FormClosed += (s, ev) => VerileriGetir();

            // An MDI child opens modelessly. Without a parent the window is modal and this call
            // returns only after it closes.
            if (this.MdiParent != null)
            {
                sayimForm.MdiParent = this.MdiParent;
                sayimForm.Show();
            }
            else
            {
                sayimForm.ShowDialog(this);
            }
        }

        /// <summary>
        /// Seçili mobil sayım listesindeki fişi işler / Depo Sayım Fişine aktarır.
        /// </summary>
        public void SeciliFisiIsle()
        {
            // Either the mobile approval right or the depot count right is enough; the warning is
            // shown only when both are missing.
            if (!KullaniciSession.YetkiVarMi("ofis.mobilSayimOnay"))
            {
                // Eğer mobil sayım onay yetkisi yoksa, Depo Sayım yetkisi var mı diye kontrol et.
                // Eğer ikisi de yoksa uyarı ver.
                if (!YetkiSistemi.UyariGosterIfYok("ofis.depoSayim")) return;
            }

            // The focused DataRow is the only source for everything below. No fresh database read
            // is made for the header fields.
            DataRow row = gvSayimlar.GetDataRow(gvSayimlar.FocusedRowHandle);
            if (row == null)
            {
                // Shown when nothing is focused, for example on an empty list or the filter row.
                XtraMessageBox.Show("Lütfen işlemek istediğiniz mobil sayım fişini listeden seçiniz!", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            string durum = row["Durum"]?.ToString() ?? "";
            // Convert.ToInt32 assumes the hidden SayimID column is present and not null.
            int sayimID = Convert.ToInt32(row["SayimID"]);
            string fisNo = row["SayimFisNo"]?.ToString() ?? "";
            // A missing DepoID falls back to depot 1, so a count without a depot is loaded into
            // that depot rather than rejected.
            int depoID = row["DepoID"] != DBNull.Value ? Convert.ToInt32(row["DepoID"]) : 1;
            string depoAdi = row["DepoAdi"]?.ToString() ?? "";
            string kullanici = row["KullaniciAdi"]?.ToString() ?? "";
            string mod = row["SayimModu"]?.ToString() ?? "";
            string aciklama = row["Aciklama"]?.ToString() ?? "";
            // DBNull.ToString() is empty, so a count with no JSON goes straight to the table
            // fallback.
            string jsonKalem = row["KalemlerJson"]?.ToString() ?? "";
            // Zero means no warehouse count document has been recorded for this row; the "İşlendi"
            // branch below relies on that to choose which dialog to show.
            int islenenFisID = row["IslenenFisID"] != DBNull.Value ? Convert.ToInt32(row["IslenenFisID"]) : 0;

            if (durum == "İşlendi")
            {
                // A recorded document ID offers three choices. Without one, only a plain reprocess
                // confirmation is shown.
                if (islenenFisID > 0)
                {
                    // Yes opens the existing document and stops; No falls through and processes
                    // the mobile data again as a new document; Cancel stops.
                    DialogResult result = XtraMessageBox.Show(
                        $"Bu mobil sayım fişi ({fisNo}) daha önce onaylanarak #{islenenFisID} ID'li Depo Sayım Fişi olarak sisteme işlenmiştir.\n\n" +
                        $"• 'Evet' -> Oluşan Depo Sayım Fişini görüntüle / düzenle\n" +
                        $"• 'Hayır' -> Mobil sayım verilerini yeni bir fiş olarak tekrar işle\n" +
                        $"• 'İptal' -> Vazgeç",
                        "Sayım Fişi Zaten İşlenmiş",
                        MessageBoxButtons.YesNoCancel,
                        MessageBoxIcon.Question);

                    // Cancel, or closing the box, stops here. No continues past this block.
                    if (result == DialogResult.Cancel) return;
                    if (result == DialogResult.Yes)
                    {
                        // Opens or refocuses the existing document and stops. The mobile lines are
                        // not reloaded.
                        AcVeyaOdaklaKayıtliSayimFisi(islenenFisID, depoID);
                        return;
                    }
                }
                else
                {
                    DialogResult result = XtraMessageBox.Show(
                        "Bu mobil sayım fişi (" + fisNo + ") daha önce sisteme İŞLENMİŞTİR.\n\nTekrar işlemek istiyor musunuz?",
                        "Sayım Fişi Zaten İşlenmiş",
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question);

                    // Anything but Yes stops, so reprocessing needs an explicit confirmation.
                    if (result != DialogResult.Yes) return;
                }
            }

            // Kalem detaylarını Json'dan parse et
            var kalemler = new System.Collections.Generic.List<MobilSayimKalemModel>();
            // A JSON root that is not an array makes EnumerateArray throw; the catch below logs it
            // and leaves the list as it was, so the table fallback takes over only if nothing was
            // added.
            if (!string.IsNullOrWhiteSpace(jsonKalem))
            {
                try
                {
                    // The document is disposed when the try block ends. The values copied into the
                    // model outlive it.
                    using var doc = System.Text.Json.JsonDocument.Parse(jsonKalem);
                    // Each array element becomes one line, in array order. Properties not named
                    // below are ignored.
                    foreach (var elem in doc.RootElement.EnumerateArray())
                    {
                        // Büyük/küçük harf duyarsız okuma: Hem camelCase hem PascalCase desteği
                        int stokId = TryGetJsonPropIgnoreCase(elem, "stokId", out var stokIdVal) &&
                                     stokIdVal.TryGetInt32(out int sid) ? sid : 0;

                        // GetString throws when the value is not a string or null, which aborts
                        // the whole parse into the catch below.
                        string barkod = TryGetJsonPropIgnoreCase(elem, "barkod", out var bVal)
                            ? (bVal.GetString() ?? "") : "";

                        // A JSON null gives an empty string through the ?? fallback. A missing
                        // property gives the same result.
                        string stokKodu = TryGetJsonPropIgnoreCase(elem, "stokKodu", out var sVal)
                            ? (sVal.GetString() ?? "") : "";

                        string urunAdi = TryGetJsonPropIgnoreCase(elem, "urunAdi", out var uaVal)
                            ? (uaVal.GetString() ?? "") : "";

                        // Both a missing property and a JSON null unit give "Adet".
                        string birim = TryGetJsonPropIgnoreCase(elem, "birim", out var bVal2)
                            ? (bVal2.GetString() ?? "Adet") : "Adet";

                        // A line with no readable "sayilanMiktar" counts as 1, not 0, and the
                        // table fallback below applies the same default, so both sources yield
                        // equal quantities for the same data.
                        decimal miktar = TryGetJsonPropIgnoreCase(elem, "sayilanMiktar", out var mVal) &&
                                         mVal.TryGetDecimal(out decimal msVal) ? msVal : 1m;

                        // TryGetDecimal, like TryGetInt32 for stokId, throws when the value is a
                        // JSON string instead of a number. A price written as "12.5" in quotes
                        // therefore ends the parse in the catch. A missing price becomes 0.
                        decimal birimFiyat = TryGetJsonPropIgnoreCase(elem, "birimFiyat", out var fVal) &&
                                             fVal.TryGetDecimal(out decimal fmVal) ? fmVal : 0m;

                        // Lines are added one by one, so a failure partway keeps the lines read
                        // before it.
                        kalemler.Add(new MobilSayimKalemModel
                        {
                            StokID = stokId,
                            Barkod = barkod,
                            StokKodu = stokKodu,
                            UrunAdi = urunAdi,
                            Birim = birim,
                            SayilanMiktar = miktar,
                            BirimFiyat = birimFiyat
                        });
                    }
                }
                catch (Exception ex)
                {
                    // Only logged, not shown. If no line was added, the user instead gets the
                    // table fallback or the "no lines" warning.
                    Logger.Kaydet("Mobil Sayım JSON Hatası", "frmMobilSayimListesi", ex.Message);
                }
            }

            // Eğer json parse başarılamadıysa, tblMobilSayimKalemleri tablosundan oku
            if (kalemler.Count == 0)
            {
                try
                {
                    using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                    {
                        conn.Open();
                        // Reads the same seven fields as the JSON path, for this SayimID only.
                        string sqlK = "SELECT StokID, Barkod, StokKodu, UrunAdi, Birim, SayilanMiktar, BirimFiyat FROM tblMobilSayimKalemleri WHERE SayimID = @sid";
                        using (SqlCommand cmdK = new SqlCommand(sqlK, conn))
                        {
                            cmdK.Parameters.AddWithValue("@sid", sayimID);
                            using (SqlDataReader rdrK = cmdK.ExecuteReader())
                            {
                                while (rdrK.Read())
                                {
                                    // DBNull.ToString() returns an empty string, so a null Birim
                                    // in the table becomes "" rather than "Adet". The numeric
                                    // fields use explicit DBNull checks instead.
                                    kalemler.Add(new MobilSayimKalemModel
                                    {
                                        StokID = rdrK["StokID"] != DBNull.Value ? Convert.ToInt32(rdrK["StokID"]) : 0,
                                        Barkod = rdrK["Barkod"]?.ToString() ?? "",
                                        StokKodu = rdrK["StokKodu"]?.ToString() ?? "",
                                        UrunAdi = rdrK["UrunAdi"]?.ToString() ?? "",
                                        Birim = rdrK["Birim"]?.ToString() ?? "Adet",
                                        SayilanMiktar = rdrK["SayilanMiktar"] != DBNull.Value ? Convert.ToDecimal(rdrK["SayilanMiktar"]) : 1m,
                                        BirimFiyat = rdrK["BirimFiyat"] != DBNull.Value ? Convert.ToDecimal(rdrK["BirimFiyat"]) : 0m
                                    });
                                }
                            }
                        }
                    }
                }
                catch { }
            }

            // Reached when the JSON gave no lines and the table gave none, or its read failed
            // silently.
            if (kalemler.Count == 0)
            {
                XtraMessageBox.Show("Bu sayım fişine ait kalem detayları bulunamadı!", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Yükleme açıklaması
            string yuklenecekAciklama = "Mobil Sayım: " + fisNo;
            // Optional parts are appended only when present. For fisNo "F1", user "K1", mode "M"
            // and note " x " the text is "Mobil Sayım: F1 | Saha: K1 (M) - x".
            if (!string.IsNullOrWhiteSpace(kullanici)) yuklenecekAciklama += " | Saha: " + kullanici;
            if (!string.IsNullOrWhiteSpace(mod)) yuklenecekAciklama += " (" + mod + ")";
            if (!string.IsNullOrWhiteSpace(aciklama)) yuklenecekAciklama += " - " + aciklama.Trim();

            // Açık olan Depo Sayım Fişi formları var mı bak
            foreach (Form formAcik in Application.OpenForms)
            {
                // Only the first open count form is considered. Once it is handled, the method
                // returns and no new form is created.
                if (formAcik is frmDepoSayimFisi acikSayimFormu && !acikSayimFormu.IsDisposed)
                {
                    // An open document with no rows is filled without asking; one that already has
                    // rows needs a Yes, otherwise it is just brought forward and nothing is
                    // loaded.
                    if (!acikSayimFormu.IsFisBosMu())
                    {
                        DialogResult cevap = XtraMessageBox.Show(
                            "Ekranda açık olan Depo Sayım Fişinde satırlar bulunmaktadır.\n\nSeçili mobil sayım fişi (" + fisNo + ") açık olan ekrana yüklensin mi?",
                            "Açık Sayım Fişi",
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Question);

                        // No, or closing the box, leaves the open document untouched and only
                        // brings it forward.
                        if (cevap != DialogResult.Yes)
                        {
                            acikSayimFormu.BringToFront();
                            acikSayimFormu.Activate();
                            return;
                        }
                    }

                    // Loads the header data and all parsed lines into the open form, replacing the
                    // document it was working on.
                    acikSayimFormu.MobilSayimYukle(sayimID, depoID, yuklenecekAciklama, kalemler, fisNo, islenenFisID);
                    // Removing before adding keeps one handler per form, so repeated loads into
                    // the same open window do not refresh the list several times per change.
                    acikSayimFormu.SayimDegisti -= ExistingSayim_SayimDegisti;
                    acikSayimFormu.SayimDegisti += ExistingSayim_SayimDegisti;

                    acikSayimFormu.BringToFront();
                    acikSayimFormu.Activate();
                    return;
                }
            }

            // Taze bir Depo Sayım Fişi aç
            var sayimFormu = new frmDepoSayimFisi(depoID, 0);
            // Document ID 0 makes a new document. The mobile lines are loaded before the form is
            // shown.
            sayimFormu.MobilSayimYukle(sayimID, depoID, yuklenecekAciklama, kalemler, fisNo, islenenFisID);
            // Uses the same named handler as the reused-form path.
            sayimFormu.SayimDegisti += ExistingSayim_SayimDegisti;
            // The close handler refreshes the list after a modal or MDI session ends.
            sayimFormu.FormClosed += (s, ev) => VerileriGetir();

            if (this.MdiParent != null)
            {
                // Inside an MDI parent the form opens modelessly and the list refreshes through
                // its events; without one it opens modally and this method waits until it closes.
                sayimFormu.MdiParent = this.MdiParent;
                sayimFormu.Show();
            }
            else
            {
                sayimFormu.ShowDialog(this);
            }
        }

        /// <summary>
        /// A named method rather than a lambda, so the -= in SeciliFisiIsle can find and remove it
        /// before it is added again.
        /// </summary>
        private void ExistingSayim_SayimDegisti(object sender, EventArgs e)
        {
            VerileriGetir();
        }

        /// <summary>
        /// Disposes the container when present, then the form. The grid and editors are released
        /// through the form's controls.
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
        /// Creates and places the filter panel and the grid. The action column editor and the
        /// context menu are built later in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlUst = new DevExpress.XtraEditors.PanelControl();
            this.lblDurum = new DevExpress.XtraEditors.LabelControl();
            this.cmbDurum = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblBaslangic = new DevExpress.XtraEditors.LabelControl();
            this.deBaslangic = new DevExpress.XtraEditors.DateEdit();
            this.lblBitis = new DevExpress.XtraEditors.LabelControl();
            this.deBitis = new DevExpress.XtraEditors.DateEdit();
            this.lblArama = new DevExpress.XtraEditors.LabelControl();
            this.txtArama = new DevExpress.XtraEditors.TextEdit();
            this.btnFiltrele = new DevExpress.XtraEditors.SimpleButton();
            this.btnTemizle = new DevExpress.XtraEditors.SimpleButton();
            this.btnYenile = new DevExpress.XtraEditors.SimpleButton();
            this.btnSayimIsle = new DevExpress.XtraEditors.SimpleButton();
            this.gcSayimlar = new DevExpress.XtraGrid.GridControl();
            this.gvSayimlar = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.pnlUst)).BeginInit();
            this.pnlUst.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDurum.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deBaslangic.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deBaslangic.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deBitis.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deBitis.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtArama.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcSayimlar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvSayimlar)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlUst
            // 
            this.pnlUst.Controls.Add(this.lblDurum);
            this.pnlUst.Controls.Add(this.cmbDurum);
            this.pnlUst.Controls.Add(this.lblBaslangic);
            this.pnlUst.Controls.Add(this.deBaslangic);
            this.pnlUst.Controls.Add(this.lblBitis);
            this.pnlUst.Controls.Add(this.deBitis);
            this.pnlUst.Controls.Add(this.lblArama);
            this.pnlUst.Controls.Add(this.txtArama);
            this.pnlUst.Controls.Add(this.btnFiltrele);
            this.pnlUst.Controls.Add(this.btnTemizle);
            this.pnlUst.Controls.Add(this.btnYenile);
            this.pnlUst.Controls.Add(this.btnSayimIsle);
            this.pnlUst.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlUst.Location = new System.Drawing.Point(0, 0);
            this.pnlUst.Name = "pnlUst";
            this.pnlUst.Size = new System.Drawing.Size(1180, 52);
            this.pnlUst.TabIndex = 0;
            // 
            // lblDurum
            // 
            this.lblDurum.Location = new System.Drawing.Point(12, 19);
            this.lblDurum.Name = "lblDurum";
            this.lblDurum.Size = new System.Drawing.Size(35, 13);
            this.lblDurum.TabIndex = 0;
            this.lblDurum.Text = "Durum:";
            // 
            // cmbDurum
            // 
            this.cmbDurum.Location = new System.Drawing.Point(53, 16);
            this.cmbDurum.Name = "cmbDurum";
            this.cmbDurum.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbDurum.Properties.Items.AddRange(new object[] {
            "Tümü",
            "Bekliyor",
            "İşlendi"});
            this.cmbDurum.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbDurum.Size = new System.Drawing.Size(95, 20);
            this.cmbDurum.TabIndex = 1;
            // 
            // lblBaslangic
            // 
            this.lblBaslangic.Location = new System.Drawing.Point(160, 19);
            this.lblBaslangic.Name = "lblBaslangic";
            this.lblBaslangic.Size = new System.Drawing.Size(48, 13);
            this.lblBaslangic.TabIndex = 2;
            this.lblBaslangic.Text = "Başlangıç:";
            // 
            // deBaslangic
            // 
            this.deBaslangic.EditValue = null;
            this.deBaslangic.Location = new System.Drawing.Point(212, 16);
            this.deBaslangic.Name = "deBaslangic";
            this.deBaslangic.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.deBaslangic.Size = new System.Drawing.Size(95, 20);
            this.deBaslangic.TabIndex = 3;
            // 
            // lblBitis
            // 
            this.lblBitis.Location = new System.Drawing.Point(317, 19);
            this.lblBitis.Name = "lblBitis";
            this.lblBitis.Size = new System.Drawing.Size(23, 13);
            this.lblBitis.TabIndex = 4;
            this.lblBitis.Text = "Bitiş:";
            // 
            // deBitis
            // 
            this.deBitis.EditValue = null;
            this.deBitis.Location = new System.Drawing.Point(345, 16);
            this.deBitis.Name = "deBitis";
            this.deBitis.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.deBitis.Size = new System.Drawing.Size(95, 20);
            this.deBitis.TabIndex = 5;
            // 
            // lblArama
            // 
            this.lblArama.Location = new System.Drawing.Point(450, 19);
            this.lblArama.Name = "lblArama";
            this.lblArama.Size = new System.Drawing.Size(35, 13);
            this.lblArama.TabIndex = 6;
            this.lblArama.Text = "Arama:";
            // 
            // txtArama
            // 
            this.txtArama.Location = new System.Drawing.Point(490, 16);
            this.txtArama.Name = "txtArama";
            this.txtArama.Properties.NullValuePrompt = "Fiş no, kullanıcı, depo...";
            this.txtArama.Size = new System.Drawing.Size(130, 20);
            this.txtArama.TabIndex = 7;
            // 
            // btnFiltrele
            // 
            this.btnFiltrele.Location = new System.Drawing.Point(630, 13);
            this.btnFiltrele.Name = "btnFiltrele";
            this.btnFiltrele.Size = new System.Drawing.Size(70, 26);
            this.btnFiltrele.TabIndex = 8;
            this.btnFiltrele.Text = "Filtrele";
            // 
            // btnTemizle
            // 
            this.btnTemizle.Location = new System.Drawing.Point(706, 13);
            this.btnTemizle.Name = "btnTemizle";
            this.btnTemizle.Size = new System.Drawing.Size(70, 26);
            this.btnTemizle.TabIndex = 9;
            this.btnTemizle.Text = "Temizle";
            // 
            // btnYenile
            // 
            this.btnYenile.Location = new System.Drawing.Point(782, 13);
            this.btnYenile.Name = "btnYenile";
            this.btnYenile.Size = new System.Drawing.Size(70, 26);
            this.btnYenile.TabIndex = 10;
            this.btnYenile.Text = "Yenile";
            // 
            // btnSayimIsle
            // 
            this.btnSayimIsle.Location = new System.Drawing.Point(865, 11);
            this.btnSayimIsle.Name = "btnSayimIsle";
            this.btnSayimIsle.Size = new System.Drawing.Size(190, 30);
            this.btnSayimIsle.TabIndex = 11;
            this.btnSayimIsle.Text = "Sayım Fişini İşle [F2]";
            this.btnSayimIsle.Appearance.Font = new System.Drawing.Font("Segoe UI", 9f, System.Drawing.FontStyle.Bold);
            this.btnSayimIsle.Appearance.ForeColor = System.Drawing.Color.DarkGreen;
            this.btnSayimIsle.Appearance.Options.UseFont = true;
            this.btnSayimIsle.Appearance.Options.UseForeColor = true;
            // 
            // gcSayimlar
            // 
            this.gcSayimlar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcSayimlar.Location = new System.Drawing.Point(0, 52);
            this.gcSayimlar.MainView = this.gvSayimlar;
            this.gcSayimlar.Name = "gcSayimlar";
            this.gcSayimlar.Size = new System.Drawing.Size(1180, 580);
            this.gcSayimlar.TabIndex = 1;
            this.gcSayimlar.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvSayimlar});
            // 
            // gvSayimlar
            // 
            this.gvSayimlar.GridControl = this.gcSayimlar;
            this.gvSayimlar.Name = "gvSayimlar";
            // 
            // frmMobilSayimListesi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1180, 632);
            this.Controls.Add(this.gcSayimlar);
            this.Controls.Add(this.pnlUst);
            this.Name = "frmMobilSayimListesi";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Mobil Depo Sayım Fişleri";
            ((System.ComponentModel.ISupportInitialize)(this.pnlUst)).EndInit();
            this.pnlUst.ResumeLayout(false);
            this.pnlUst.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDurum.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deBaslangic.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deBaslangic.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deBitis.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deBitis.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtArama.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcSayimlar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvSayimlar)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
