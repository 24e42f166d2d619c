/*
 * Runs the report screen's tree, filters and layout persistence. Focusing a report node in the
 * tree sets the title and the date and warehouse filter state, then reruns the query through
 * BtnRaporGetir_Click. Column layouts are stored per report under a key cleaned from the report
 * name, and the splitter width is stored in its own file; file errors are swallowed throughout. At
 * load, the warehouse lookup, the sub-detail switch and the bottom sub-detail panel with its own
 * grid are built once. The _isLoadingReport flag is set during setup so that editor change events
 * do not start queries before the tree is built.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraReports.UI;
using Microsoft.Data.Sqlite;
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace LORBETOR._4
{
    public partial class frmRaporlar : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Category nodes (any node with children, or one tagged "CATEGORY") get bold dark-blue
        /// text on a light-blue background. A report leaf only gets the same bold font while it is
        /// focused, so the two kinds share one font size. A new Font is created on each call.
        /// </summary>
        private void TreeRaporlar_NodeCellStyle(object sender, DevExpress.XtraTreeList.GetCustomNodeCellStyleEventArgs e)
        {
            if (e.Node == null) return;

            if (e.Node.HasChildren || (e.Node.Tag != null && e.Node.Tag.ToString() == "CATEGORY"))
            {
                e.Appearance.Font = new Font("Segoe UI", 9.75f, FontStyle.Bold);
                e.Appearance.ForeColor = Color.FromArgb(25, 65, 120);
                e.Appearance.BackColor = Color.FromArgb(236, 242, 250);
            }
            else
            {
                // Normal rapor seçiliyken ağaç üzerinde font büyümemesi için diğeriyle aynı tut
                if (e.Node.Focused) {
                    e.Appearance.Font = new Font("Segoe UI", 9.75f, FontStyle.Bold); // Uniform 9.75f
                }
            }
        }

        private void TreeRaporlar_MouseClick(object sender, MouseEventArgs e)
        {
            // Only a click on the expand button (+/-) toggles a category, and the tree list itself
            // has already toggled it by the time this click arrives; toggling it again here would
            // put it back as it was, so a click on a category changes nothing more here.
        }

        /// <summary>
        /// A focused leaf's Tag is the report name. When a category is focused or nothing is
        /// focused, this falls back to CurrentReportName, so a layout reset done with a category
        /// focused acts on the last loaded report.
        /// </summary>
        private string GetSelectedReportName()
        {
            var node = treeRaporlar.FocusedNode;
            if (node != null && node.Tag != null && node.Tag.ToString() != "CATEGORY")
            {
                return node.Tag.ToString();
            }
            return CurrentReportName;
        }

        /// <summary>
        /// Categories and untagged nodes are ignored, so expanding or focusing a group never runs a
        /// query. Every leaf focus ends in a full report refresh.
        /// </summary>
        private void TreeRaporlar_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            if (e.Node == null || e.Node.Tag == null || e.Node.Tag.ToString() == "CATEGORY") return;

            string secili = e.Node.Tag.ToString();
            lblAktifRaporBaslik.Text = "📊 " + secili;

            // For the field operations report, the range becomes today 00:00 through now unless
            // the start date already equals today's midnight. If it does, the end date the user
            // set is kept.
            if (secili == RAP_SAHA_ISLEMLERI)
            {
                if (dateBaslangic.DateTime.Year < 2005 || dateBaslangic.DateTime != DateTime.Today.Date)
                {
                    dateBaslangic.DateTime = DateTime.Today;
                    dateBitis.DateTime = DateTime.Now;
                }
            }
            
            // Reports in this list get their date editors and quick-range buttons disabled below.
            // Any date already shown stays in the editors unchanged.
            bool filtrePasif = secili == RAP_ACIK_HESAP || secili == RAP_TEDARIKCI_BORC || secili == RAP_ISLEM_GORMEYEN ||
                secili == RAP_RISKLI_CARILER || secili == RAP_ALACAK_YASLANDIRMA || secili == RAP_BOLGE_ANALIZI ||
                secili == RAP_STOK_ENVANTER || secili == RAP_DEPO_BAZLI_STOK || secili == RAP_DEPO_OZET_DEGERLEME || secili == RAP_KATEGORI_BAZLI_STOK || secili == RAP_KRITIK_STOK ||
                secili == RAP_NEGATIF_STOKLAR || secili == RAP_FIYAT_MARJ_LISTESI || secili == RAP_STOK_ABC_ANALIZI ||
                secili == RAP_KIRMIZI_PASIF_STOKLAR || secili == RAP_BEKLEYEN_TESLIMAT ||
                secili == RAP_DEPO_CAPRAZ_MATRIS || secili == RAP_DEPO_NEGATIF_KRITIK || secili == RAP_DEPO_AKILLI_DENGELEME || secili == RAP_DEPO_TONAJ_HACIM_RAF ||
                secili == RAP_SON_ALIS_YASLANDIRMA || secili == RAP_COKLU_BARKOD_BIRIM_LISTESI || secili == RAP_OTOMATIK_SIPARIS_IHTIYAC;

            // This has to run before the refresh at the end. GetSeciliDepoId returns 0 when the
            // lookup is disabled, so reports that don't take a warehouse filter are queried as if
            // all warehouses were chosen.
            DepoVeAltDetayDurumunuAyarla(secili);

            dateBaslangic.Enabled = !filtrePasif;
            dateBitis.Enabled = !filtrePasif;
            btnBugun.Enabled = !filtrePasif;
            btnBuHafta.Enabled = !filtrePasif;
            btnBuAy.Enabled = !filtrePasif;
            btnBuYil.Enabled = !filtrePasif;
            btnTumu.Enabled = !filtrePasif;

            // The day-end and transactions reports always reset to today 00:00 through now,
            // whatever range was set before.
            if (secili == RAP_GUN_SONU || secili == RAP_ISLEMLER)
            {
                dateBaslangic.DateTime = DateTime.Today;
                dateBitis.DateTime = DateTime.Now;
            }

            // The handler is called with null sender and args, so it must not depend on either of
            // them.
            BtnRaporGetir_Click(null, null);
        }
        /// <summary>
        /// Builds a file-name-safe key from a report name. It strips spaces, parentheses, slashes,
        /// ampersands and dots, turns hyphens into underscores, and maps Turkish letters and â to
        /// ASCII. For example, "Müşteri-Satış (Özet)" becomes "Musteri_SatisOzet". A null or empty
        /// name gives "".
        /// </summary>
        private string GetCleanReportKey(string reportName)
        {
            if (string.IsNullOrEmpty(reportName)) return "";
            return reportName.Replace(" ", "").Replace("(", "").Replace(")", "")
                             .Replace("/", "").Replace("&", "").Replace("-", "_").Replace(".", "")
                             .Replace("ı", "i").Replace("İ", "I").Replace("ğ", "g").Replace("Ğ", "G")
                             .Replace("ü", "u").Replace("Ü", "U").Replace("ş", "s").Replace("Ş", "S")
                             .Replace("ö", "o").Replace("Ö", "O").Replace("ç", "c").Replace("Ç", "C")
                             .Replace("â", "a").Replace("Â", "A");
        }

        /// <summary>
        /// Returns "" when the cleaned key is empty. The caller then finds no file, because
        /// File.Exists("") is false.
        /// </summary>
        private string GetLayoutPath(string reportName)
        {
            string safeName = GetCleanReportKey(reportName);
            if (string.IsNullOrEmpty(safeName)) return "";
            return GridLayoutHelper.GetLayoutFilePath("frmRaporlar", safeName);
        }

        private string GetSplitterFilePath()
        {
            return GridLayoutHelper.GetLayoutFilePath("frmRaporlar", "SplitterWidth");
        }

        /// <summary>
        /// Positions under 180 pixels are not written, so a collapsed or very narrow tree pane
        /// never becomes the saved width. Write failures are ignored.
        /// </summary>
        private void SaveSplitterPosition()
        {
            try
            {
                if (splitContainerControl1 != null && splitContainerControl1.SplitterPosition >= 180)
                {
                    System.IO.File.WriteAllText(GetSplitterFilePath(), splitContainerControl1.SplitterPosition.ToString());
                }
            }
            catch { }
        }

        /// <summary>
        /// Only whole numbers from 180 to 650 are applied. A saved width above 650, or a damaged
        /// file, leaves the designer position in place without an error.
        /// </summary>
        private void RestoreSplitterPosition()
        {
            try
            {
                string path = GetSplitterFilePath();
                if (System.IO.File.Exists(path))
                {
                    string val = System.IO.File.ReadAllText(path).Trim();
                    if (int.TryParse(val, out int pos) && pos >= 180 && pos <= 650)
                    {
                        splitContainerControl1.SplitterPosition = pos;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Saving is skipped while a report is loading, when no report is current, or when the grid
        /// has no columns. A half-built or empty grid would otherwise overwrite the stored layout
        /// for that report key. EnsureColumnNames is called first, before the layout is serialized.
        /// </summary>
        private void SaveCurrentReportLayout()
        {
            if (_isLoadingReport || string.IsNullOrEmpty(CurrentReportName) || gvRaporlar == null || gvRaporlar.Columns.Count == 0)
                return;

            try
            {
                EnsureColumnNames();
                GridLayoutHelper.SaveLayout(gvRaporlar, "frmRaporlar", GetCleanReportKey(CurrentReportName));
            }
            catch { }
        }

        /// <summary>
        /// The report name is read before CurrentReportName is cleared. The helper reset runs
        /// first, and then the layout file itself is deleted, so the next load finds no stored
        /// layout. Any exception skips the rest, including the confirmation message.
        /// </summary>
        private void ResetCurrentReportLayout()
        {
            string rapor = GetSelectedReportName();
            if (string.IsNullOrEmpty(rapor)) return;

            try
            {
                GridLayoutHelper.ResetLayout(gvRaporlar, "frmRaporlar", GetCleanReportKey(rapor));
                
                string path = GetLayoutPath(rapor);
                if (System.IO.File.Exists(path))
                {
                    System.IO.File.Delete(path);
                }
                
                // Force a complete full re-query to wipe all grid definitions internally
                CurrentReportName = ""; 
                // With CurrentReportName empty, this refresh runs under the name the handler
                // resolves, not a name cached from the earlier load.
                BtnRaporGetir_Click(null, null);
                
                XtraMessageBox.Show($"\"{rapor}\" raporu için sütun ve görünüm ayarları varsayılana sıfırlandı.", 
                    "Görünüm Sıfırlandı", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch { }
        }

        /// <summary>
        /// Setup runs with _isLoadingReport set, so the warehouse lookup's first value and the
        /// checkbox events do not trigger queries. The finally block clears the flag even if setup
        /// throws. The default range runs from the 1st of the current month at 00:00 to now.
        /// </summary>
        private void FrmRaporlar_Load(object sender, EventArgs e)
        {
            _isLoadingReport = true;
            try {
                dateBaslangic.DateTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
                dateBitis.DateTime = DateTime.Now;

                // The splitter is restored before the grid and filter controls are built, so their
                // layout starts from the saved tree width.
                RestoreSplitterPosition();

            SetupGridStyle();
            InitDepoVeAltDetayAltyapisi();
            // The print and Excel buttons are placed left to right after the fetch button. Each
            // sits 6 pixels to the right of the one before it and is aligned to its top edge.
            btnTopYazdir.Location = new Point(btnRaporGetir.Right + 6, btnRaporGetir.Top);
            btnTopYazdir.Size = new Size(88, 26);
            btnTopExcel.Visible = true;
            btnTopExcel.Location = new Point(btnTopYazdir.Right + 6, btnRaporGetir.Top);
            btnTopExcel.Size = new Size(98, 26);
            btnTopExcel.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("export/exporttoxlsx");
            btnTopExcel.ImageOptions.SvgImageSize = new Size(16, 16);

            SetupContextMenu();

            // Add Icons to main buttons
            if (DevExpress.Images.ImageResourceCache.Default != null)
            {
                btnRaporGetir.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/refresh");
                btnRaporGetir.ImageOptions.SvgImageSize = new Size(16, 16);

                btnTopYazdir.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/print");
                btnTopYazdir.ImageOptions.SvgImageSize = new Size(16, 16);

                btnExpandAll.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/arrow2down");
                btnExpandAll.ImageOptions.SvgImageSize = new Size(14, 14);

                btnCollapseAll.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/arrow2up");
                btnCollapseAll.ImageOptions.SvgImageSize = new Size(14, 14);
            }
            } finally { _isLoadingReport = false; }

            // The tree is built only after the loading flag is cleared and outside the try, so
            // anything it triggers can refresh normally.
            RaporAgaciniOlustur();
        }

        /// <summary>
        /// Lists the stock and warehouse reports. Membership decides whether the sub-detail panel
        /// can be shown and whether the warehouse filter may be enabled.
        /// </summary>
        private bool SeciliRaporStokVeyaDepoMu(string secili)
        {
            return secili == RAP_DEPO_CAPRAZ_MATRIS ||
                   secili == RAP_DEPO_OZET_DEGERLEME ||
                   secili == RAP_DEPO_BAZLI_STOK ||
                   secili == RAP_DEPO_DONEMSEL_MIZAN ||
                   secili == RAP_DEPO_NEGATIF_KRITIK ||
                   secili == RAP_DEPO_AKILLI_DENGELEME ||
                   secili == RAP_DEPO_TRANSFER_ANALIZI ||
                   secili == RAP_DEPO_TRANSFER_MATRIS_OZET ||
                   secili == RAP_DEPO_SAYIM_FARKLARI ||
                   secili == RAP_DEPO_TONAJ_HACIM_RAF ||
                   secili == RAP_DEPO_ISLEM_TURU_OZET ||
                   secili == RAP_STOK_ENVANTER ||
                   secili == RAP_VARYANT_AILE_PERFORMANS ||
                   secili == RAP_MARKA_SEZON_ANALIZI ||
                   secili == RAP_KATEGORI_BAZLI_STOK ||
                   secili == RAP_STOK_MIZANI ||
                   secili == RAP_SON_ALIS_YASLANDIRMA ||
                   secili == RAP_COKLU_BARKOD_BIRIM_LISTESI ||
                   secili == RAP_KRITIK_STOK ||
                   secili == RAP_OTOMATIK_SIPARIS_IHTIYAC ||
                   secili == RAP_NEGATIF_STOKLAR ||
                   secili == RAP_STOK_HAREKETLERI ||
                   secili == RAP_STOK_DEVIR_HIZI ||
                   secili == RAP_TEDARIKCI_STOK_ALIS ||
                   secili == RAP_MUSTERI_STOK_SATIS ||
                   secili == RAP_FIYAT_MARJ_LISTESI ||
                   secili == RAP_STOK_ABC_ANALIZI ||
                   secili == RAP_HAREKETSIZ_STOK ||
                   secili == RAP_KIRMIZI_PASIF_STOKLAR ||
                   secili == RAP_AYLIK_STOK_TREND;
        }

        /// <summary>
        /// The warehouse filter is enabled for stock and warehouse reports except the cross matrix
        /// and the summary valuation. The sub-detail panel and its splitter are shown only for
        /// stock and warehouse reports while the switch is checked, or when the switch does not
        /// exist. Null checks are needed because these controls are created in
        /// InitDepoVeAltDetayAltyapisi.
        /// </summary>
        private void DepoVeAltDetayDurumunuAyarla(string secili)
        {
            bool stokVeyaDepo = SeciliRaporStokVeyaDepoMu(secili);
            bool depoFiltreAcik = stokVeyaDepo && secili != RAP_DEPO_CAPRAZ_MATRIS && secili != RAP_DEPO_OZET_DEGERLEME;

            if (lueDepoFiltre != null)
            {
                lueDepoFiltre.Enabled = depoFiltreAcik;
                if (lblDepoFiltre != null) lblDepoFiltre.Enabled = depoFiltreAcik;
            }

            if (chkAltDetayPanel != null)
                chkAltDetayPanel.Enabled = stokVeyaDepo;

            bool altDetayGoster = stokVeyaDepo && (chkAltDetayPanel == null || chkAltDetayPanel.Checked);
            if (pnlAltDetayContainer != null) pnlAltDetayContainer.Visible = altDetayGoster;
            if (splitterAltDetay != null) splitterAltDetay.Visible = altDetayGoster;
        }

        /// <summary>
        /// Rebuilds the lookup with ID 0 as the "all warehouses" row, followed by the list from
        /// StokDepoServisi. The previous choice is kept if its ID is still present, otherwise 0 is
        /// selected. A disabled lookup reads as 0, so a refill while disabled resets it to all
        /// warehouses.
        /// </summary>
        private void DepoFiltreListesiniYenile()
        {
            if (lueDepoFiltre == null) return;

            try
            {
                int mevcutSecim = GetSeciliDepoId();

                DataTable dt = new DataTable();
                dt.Columns.Add("DepoID", typeof(int));
                dt.Columns.Add("DepoAdi", typeof(string));
                dt.Rows.Add(0, "★ TÜM DEPOLAR");

                // Each DepoID goes through Convert.ToInt32 and a null DepoAdi becomes "". A row
                // whose DepoID can't convert throws, and the catch below then leaves the lookup
                // unchanged.
                DataTable depolar = StokDepoServisi.DepoListesiGetir(true);
                foreach (DataRow d in depolar.Rows)
                {
                    dt.Rows.Add(Convert.ToInt32(d["DepoID"]), d["DepoAdi"]?.ToString() ?? "");
                }

                lueDepoFiltre.Properties.DataSource = dt;
                lueDepoFiltre.Properties.DisplayMember = "DepoAdi";
                lueDepoFiltre.Properties.ValueMember = "DepoID";
                // Columns are generated from the table and the ID column is hidden, so the
                // drop-down lists only warehouse names without a header.
                lueDepoFiltre.Properties.PopulateColumns();
                if (lueDepoFiltre.Properties.Columns["DepoID"] != null)
                    lueDepoFiltre.Properties.Columns["DepoID"].Visible = false;
                lueDepoFiltre.Properties.ShowHeader = false;
                lueDepoFiltre.Properties.NullText = "★ TÜM DEPOLAR";

                // Assigning EditValue raises EditValueChanged, which reruns the report unless
                // _isLoadingReport is set.
                lueDepoFiltre.EditValue = dt.AsEnumerable().Any(x => x.Field<int>("DepoID") == mevcutSecim)
                    ? mevcutSecim
                    : 0;
            }
            catch { }
        }

        /// <summary>
        /// Returns 0, meaning all warehouses, when the lookup is missing, disabled, empty, DBNull
        /// or holds a value that does not parse as an integer.
        /// </summary>
        private int GetSeciliDepoId()
        {
            if (lueDepoFiltre == null || !lueDepoFiltre.Enabled || lueDepoFiltre.EditValue == null || lueDepoFiltre.EditValue == DBNull.Value)
                return 0;

            return int.TryParse(lueDepoFiltre.EditValue.ToString(), out int id) ? id : 0;
        }

        /// <summary>
        /// The method returns at once if the lookup already exists, so a second call does not add
        /// duplicate controls. The search box is resized to make room for the warehouse filter and
        /// sub-detail switch placed to its right at fixed coordinates.
        /// </summary>
        private void InitDepoVeAltDetayAltyapisi()
        {
            if (lueDepoFiltre != null) return;

            searchControl1.Location = new Point(12, 46);
            searchControl1.Size = new Size(265, 24);

            lblDepoFiltre = new DevExpress.XtraEditors.LabelControl
            {
                Text = "Depo:",
                Location = new Point(286, 49)
            };
            lblDepoFiltre.Appearance.Font = new Font("Segoe UI", 9f, FontStyle.Bold);
            lblDepoFiltre.Appearance.ForeColor = Color.FromArgb(25, 65, 120);
            lblDepoFiltre.Appearance.Options.UseFont = true;
            lblDepoFiltre.Appearance.Options.UseForeColor = true;

            lueDepoFiltre = new DevExpress.XtraEditors.LookUpEdit
            {
                Location = new Point(326, 46),
                Size = new Size(180, 24)
            };
            // The list is filled before the change handler is attached, so setting the first
            // selection does not start a query.
            DepoFiltreListesiniYenile();
            lueDepoFiltre.EditValueChanged += (s, e) =>
            {
                if (!_isLoadingReport) BtnRaporGetir_Click(null, null);
            };

            chkAltDetayPanel = new DevExpress.XtraEditors.CheckEdit
            {
                Location = new Point(514, 47),
                Size = new Size(138, 22),
                Checked = true
            };
            chkAltDetayPanel.Properties.Caption = "Alt Detay Tablosu";
            chkAltDetayPanel.Properties.Appearance.Font = new Font("Segoe UI", 8.75f, FontStyle.Bold);
            chkAltDetayPanel.Properties.Appearance.ForeColor = Color.FromArgb(22, 101, 52);
            chkAltDetayPanel.Properties.Appearance.Options.UseFont = true;
            chkAltDetayPanel.Properties.Appearance.Options.UseForeColor = true;
            // The switch recomputes visibility for the current report. The sub-detail data is
            // refreshed only when the panel ends up visible and no load is in progress.
            chkAltDetayPanel.CheckedChanged += (s, e) =>
            {
                DepoVeAltDetayDurumunuAyarla(CurrentReportName);
                if (!_isLoadingReport && pnlAltDetayContainer != null && pnlAltDetayContainer.Visible)
                    AltDetayPaneliniGuncelle();
            };

            lblAktifRaporBaslik.Location = new Point(658, 48);
            lblAktifRaporBaslik.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            // The title fills the rest of the top bar with a floor of 200 pixels. For example, a
            // 1200-pixel bar gives 1200 − 668 = 532.
            lblAktifRaporBaslik.Size = new Size(Math.Max(200, panelControlTop.Width - 668), 22);
            lblAktifRaporBaslik.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            lblAktifRaporBaslik.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
            lblAktifRaporBaslik.Appearance.Options.UseTextOptions = true;

            panelControlTop.Controls.Add(lblDepoFiltre);
            panelControlTop.Controls.Add(lueDepoFiltre);
            panelControlTop.Controls.Add(chkAltDetayPanel);

            // The panel starts hidden. DepoVeAltDetayDurumunuAyarla shows it only for stock and
            // warehouse reports.
            pnlAltDetayContainer = new DevExpress.XtraEditors.PanelControl
            {
                Dock = DockStyle.Bottom,
                Size = new Size(890, 205),
                Height = 205,
                Visible = false
            };

            var pnlAltDetayUst = new DevExpress.XtraEditors.PanelControl
            {
                Dock = DockStyle.Top,
                Size = new Size(890, 32),
                Height = 32,
                BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder
            };

            lblAltDetayBaslik = new DevExpress.XtraEditors.LabelControl
            {
                Location = new Point(10, 7),
                Text = "Seçili Satırın Depo / Ürün Kırılımı (Giren / Çıkan / Kalan)"
            };
            lblAltDetayBaslik.Appearance.Font = new Font("Segoe UI", 9.25f, FontStyle.Bold);
            lblAltDetayBaslik.Appearance.ForeColor = Color.FromArgb(22, 101, 52);
            lblAltDetayBaslik.Appearance.Options.UseFont = true;
            lblAltDetayBaslik.Appearance.Options.UseForeColor = true;

            // When this box changes, the sub-detail grid is refreshed unless a load is in
            // progress.
            chkAltSifirGizle = new DevExpress.XtraEditors.CheckEdit
            {
                Anchor = AnchorStyles.Top | AnchorStyles.Right,
                Location = new Point(520, 6),
                Size = new Size(165, 20),
                Checked = false
            };
            chkAltSifirGizle.Properties.Caption = "Hareketsizleri gizle";
            chkAltSifirGizle.CheckedChanged += (s, e) =>
            {
                if (!_isLoadingReport) AltDetayPaneliniGuncelle();
            };

            searchAltDetay = new DevExpress.XtraEditors.SearchControl
            {
                Anchor = AnchorStyles.Top | AnchorStyles.Right,
                Location = new Point(692, 4),
                Size = new Size(188, 24)
            };
            searchAltDetay.Properties.NullValuePrompt = "Alt detayda ara...";

            pnlAltDetayUst.Controls.Add(lblAltDetayBaslik);
            pnlAltDetayUst.Controls.Add(chkAltSifirGizle);
            pnlAltDetayUst.Controls.Add(searchAltDetay);

            // The sub-detail grid is read-only and shows a footer. Its columns fit the width, so
            // there is no horizontal scrollbar.
            gcAltDetay = new DevExpress.XtraGrid.GridControl { Dock = DockStyle.Fill };
            gvAltDetay = new DevExpress.XtraGrid.Views.Grid.GridView(gcAltDetay) { Name = "gvVeriAmbariAltDetay" };
            gcAltDetay.MainView = gvAltDetay;
            gvAltDetay.OptionsBehavior.Editable = false;
            gvAltDetay.OptionsView.ShowGroupPanel = false;
            gvAltDetay.OptionsView.ShowFooter = true;
            gvAltDetay.OptionsView.ColumnAutoWidth = true;
            gvAltDetay.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            gvAltDetay.OptionsSelection.EnableAppearanceFocusedCell = false;
            gvAltDetay.ColumnPanelRowHeight = 28;
            gvAltDetay.RowHeight = 25;
            // The search box is bound to the sub-detail grid, so it filters only that grid and not
            // the main report grid.
            searchAltDetay.Client = gcAltDetay;

            // Negative row handles, such as group rows, are skipped. Giren and Çıkan cells are
            // colored green and orange when positive and gray otherwise. Kalan is bold, with green
            // text and background when positive, red when negative, and gray text at zero. Values
            // are read through SafeDec before comparing.
            gvAltDetay.RowCellStyle += (s, e) =>
            {
                if (e.RowHandle < 0 || e.Column == null) return;
                if (e.Column.FieldName == "Giren")
                {
                    decimal giren = SafeDec(gvAltDetay.GetRowCellValue(e.RowHandle, "Giren"));
                    e.Appearance.ForeColor = giren > 0 ? Color.FromArgb(22, 101, 52) : Color.Gray;
                }
                else if (e.Column.FieldName == "Çıkan")
                {
                    decimal cikan = SafeDec(gvAltDetay.GetRowCellValue(e.RowHandle, "Çıkan"));
                    e.Appearance.ForeColor = cikan > 0 ? Color.FromArgb(180, 83, 9) : Color.Gray;
                }
                else if (e.Column.FieldName == "Kalan")
                {
                    decimal kalan = SafeDec(gvAltDetay.GetRowCellValue(e.RowHandle, "Kalan"));
                    e.Appearance.Font = new Font("Segoe UI", 9f, FontStyle.Bold);
                    if (kalan > 0)
                    {
                        e.Appearance.ForeColor = Color.FromArgb(22, 101, 52);
                        e.Appearance.BackColor = Color.FromArgb(240, 253, 244);
                    }
                    else if (kalan < 0)
                    {
                        e.Appearance.ForeColor = Color.FromArgb(185, 28, 28);
                        e.Appearance.BackColor = Color.FromArgb(254, 242, 242);
                    }
                    else
                    {
                        e.Appearance.ForeColor = Color.Gray;
                    }
                }
            };

            // The stock movements dialog opens only when the grid has a StokID column and the
            // focused row holds a positive integer ID. Otherwise a double-click does nothing.
            gvAltDetay.DoubleClick += (s, e) =>
            {
                if (gvAltDetay.FocusedRowHandle < 0) return;
                var stokIdObj = gvAltDetay.Columns["StokID"] != null ? gvAltDetay.GetRowCellValue(gvAltDetay.FocusedRowHandle, "StokID") : null;
                if (stokIdObj != null && stokIdObj != DBNull.Value && int.TryParse(stokIdObj.ToString(), out int stId) && stId > 0)
                {
                    using (var frm = new frmStokHareketleri(stId)) frm.ShowDialog(this);
                }
            };

            // The fill grid is added before the top strip. The strip, added later, docks first at
            // the top, and the grid fills the space below it.
            pnlAltDetayContainer.Controls.Add(gcAltDetay);
            pnlAltDetayContainer.Controls.Add(pnlAltDetayUst);

            splitterAltDetay = new DevExpress.XtraEditors.SplitterControl
            {
                Dock = DockStyle.Bottom,
                Visible = false
            };

            // Layout is suspended while docked controls are added. The splitter is added before
            // the panel, so the panel docks first at the bottom and the splitter above it, between
            // the panel and the main grid; the later BringToFront makes the main grid the last to
            // dock, so it fills what the bottom splitter and panel leave.
            splitContainerControl1.Panel2.SuspendLayout();
            splitContainerControl1.Panel2.Controls.Add(splitterAltDetay);
            splitContainerControl1.Panel2.Controls.Add(pnlAltDetayContainer);

            panelControlTop.SendToBack();
            panelControlBottom.SendToBack();
            gridRaporlar.BringToFront();
            splitContainerControl1.Panel2.ResumeLayout();
        }
    }
}
