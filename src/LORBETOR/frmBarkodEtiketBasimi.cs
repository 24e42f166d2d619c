/*
 * Collects stock items into one bindable list of label rows and sends that list to a barcode label
 * template for printing or preview. Rows arrive by five routes: the quick barcode box, a picked
 * receipt, the scanner entry dialog, the stock picker dialog and the public StokIdListesiIleYukle
 * call. Each route first looks for a row already in the list by its own key; on a match it only
 * raises that row's copy count, otherwise it appends a new BarkodEtiketRaporModel. The shared
 * _etiketListesi is the grid's data source, so every route, the bulk copy-count command and the
 * delete and clear commands all work on that one list. On load the columns, context menu, template
 * list and printer list are built before the saved grid layout is restored, and the layout is
 * saved again when the form closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using System.Drawing.Printing;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Utils.Menu;
using DevExpress.Images;
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrintingLinks;
using DevExpress.LookAndFeel;

namespace LORBETOR._4
{
    /// <summary>
    /// Label printing screen; all state lives in the controls and in the single label list below.
    /// </summary>
    public class frmBarkodEtiketBasimi : DevExpress.XtraEditors.XtraForm
    {
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.PanelControl pnlUst;
        private DevExpress.XtraEditors.LabelControl lblSablon;
        /// <summary>
        /// Holds the template names read from BarkodRaporYardimcisi; the selected item's text is
        /// the template name handed to print and preview.
        /// </summary>
        private DevExpress.XtraEditors.ComboBoxEdit cmbSablon;
        private DevExpress.XtraEditors.SimpleButton btnSablonYonet;
        private DevExpress.XtraEditors.LabelControl lblYazici;
        /// <summary>
        /// Holds installed printer names; the selected name is shown in the print confirmation and
        /// passed to the print call.
        /// </summary>
        private DevExpress.XtraEditors.ComboBoxEdit cmbYazici;
        private DevExpress.XtraEditors.LabelControl lblHizliBarkod;
        /// <summary>
        /// Quick entry box; pressing Enter in it sends the trimmed text to HizliUrunEkle.
        /// </summary>
        private DevExpress.XtraEditors.TextEdit txtHizliBarkod;
        /// <summary>
        /// Grid bound to _etiketListesi in the Load handler; gvEtiketler below is its main view.
        /// </summary>
        private DevExpress.XtraGrid.GridControl gcEtiketler;
        private DevExpress.XtraGrid.Views.Grid.GridView gvEtiketler;
        private DevExpress.XtraEditors.PanelControl pnlAlt;
        private DevExpress.XtraEditors.SimpleButton btnFistenGetir;
        private DevExpress.XtraEditors.SimpleButton btnBarkodOkuyucu;
        private DevExpress.XtraEditors.SimpleButton btnStoktanEkle;
        private DevExpress.XtraEditors.SimpleButton btnYazdir;
        private DevExpress.XtraEditors.SimpleButton btnOnizleme;
        private DevExpress.XtraEditors.SimpleButton btnTemizle;
        private DevExpress.XtraEditors.SimpleButton btnSil;
        private DevExpress.XtraEditors.SimpleButton btnKapat;

        /// <summary>
        /// The one list every route reads and writes; a row's BasimAdedi is how many copies of that
        /// label are printed, so merging a repeat item means raising this number, not adding a
        /// second row.
        /// </summary>
        private BindingList<BarkodEtiketRaporModel> _etiketListesi = new BindingList<BarkodEtiketRaporModel>();

        /// <summary>
        /// Only builds controls and hooks events; the list is bound to the grid in the Load
        /// handler, so rows added through StokIdListesiIleYukle before the form is shown appear
        /// once Load binds the list.
        /// </summary>
        public frmBarkodEtiketBasimi()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Adds stocks by ID, for example from a picker in another screen. Non-positive and
        /// repeated IDs are dropped first; null or an all-invalid list does nothing and opens no
        /// connection.
        /// </summary>
        public void StokIdListesiIleYukle(IEnumerable<int> stokIdler, int varsayilanAdet = 1)
        {
            if (stokIdler == null) return;
            // Distinct keeps each ID once in the IN list; the input order does not matter because
            // the query sorts by name.
            List<int> liste = stokIdler.Where(id => id > 0).Distinct().ToList();
            if (liste.Count == 0) return;

            try
            {
                // The using blocks dispose the connection, command and reader even when an
                // exception jumps to the catch below.
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    string inClause = string.Join(",", liste);
                    // The IN list is built from ints only, so the joined text holds digits and
                    // commas; a list like {3, 7} becomes "3,7". Matching AnaStokID as well pulls
                    // in every variant of a chosen parent card, while rows flagged as the parent
                    // card itself are left out.
                    string q = $@"
                        SELECT 
                            s.StokID, s.StokKodu, s.Barkod, s.StokAdi, s.Kategori, s.Birim, s.SatisFiyati, s.KdvOrani,
                            ISNULL(s.VaryantRenk, '') AS VaryantRenk,
                            ISNULL(s.VaryantBeden, '') AS VaryantBeden,
                            ISNULL(s.VaryantKavala, '') AS VaryantKavala,
                            ISNULL(s.Marka, '') AS Marka,
                            ISNULL(s.Model, '') AS Model,
                            ISNULL(s.Sezon, '') AS Sezon,
                            ISNULL(s.RafKodu, '') AS RafKodu,
                            ISNULL(s.AnaStokID, 0) AS AnaStokID,
                            (SELECT TOP 1 ana.StokAdi FROM dbo.Stoklar ana WHERE ana.StokID = s.AnaStokID) AS AnaStokAdi
                        FROM dbo.Stoklar s
                        WHERE (s.StokID IN ({inClause}) OR s.AnaStokID IN ({inClause})) AND ISNULL(s.VaryantAnaKartiMi, 0) = 0
                        ORDER BY s.StokAdi ASC";

                    using (SqlCommand cmd = new SqlCommand(q, conn))
                    using (SqlDataReader dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            // StokID is read first because it is the merge key for this route.
                            int sid = Convert.ToInt32(dr["StokID"]);
                            // A stock already in the list only gets more copies; its name, price
                            // and variant fields keep the values from when it was first added.
                            var mevcut = _etiketListesi.FirstOrDefault(x => x.StokID == sid);
                            if (mevcut != null)
                            {
                                // varsayilanAdet of zero or below still adds one copy per matching
                                // row.
                                mevcut.BasimAdedi += Math.Max(1, varsayilanAdet);
                            }
                            else
                            {
                                // A NULL column comes back as DBNull, whose text is empty, so each
                                // of these text fields ends up as an empty string rather than
                                // null.
                                string stokKodu = dr["StokKodu"]?.ToString() ?? "";
                                string barkod = dr["Barkod"]?.ToString() ?? "";
                                // Missing price or VAT rate becomes 0 here and flows into the
                                // derived VAT-inclusive price below.
                                decimal fiyat = dr["SatisFiyati"] != DBNull.Value ? Convert.ToDecimal(dr["SatisFiyati"]) : 0;
                                decimal kdvOrani = dr["KdvOrani"] != DBNull.Value ? Convert.ToDecimal(dr["KdvOrani"]) : 0;
                                // Price including VAT rounded to two places: 100 at rate 20 gives
                                // 100 × 1.20 = 120.00; a missing price or rate counts as 0, so the
                                // label price can read 0.00.
                                decimal kdvDahil = Math.Round(fiyat * (1 + kdvOrani / 100), 2);

                                string v_renk = dr["VaryantRenk"]?.ToString() ?? "";
                                string v_beden = dr["VaryantBeden"]?.ToString() ?? "";
                                string v_kavala = dr["VaryantKavala"]?.ToString() ?? "";
                                string marka = dr["Marka"]?.ToString() ?? "";
                                string model = dr["Model"]?.ToString() ?? "";
                                string sezon = dr["Sezon"]?.ToString() ?? "";
                                string raf = dr["RafKodu"]?.ToString() ?? "";
                                // AnaStokAdi comes from the correlated subquery and is NULL, so
                                // empty here, when the stock has no parent card.
                                string anaStokAdi = dr["AnaStokAdi"]?.ToString() ?? "";
                                string tamUrunAdi = dr["StokAdi"]?.ToString() ?? "";

                                // The variant display name is used only when a parent card exists
                                // and a colour or size is set; otherwise the stock's own name
                                // stays.
                                if (!string.IsNullOrWhiteSpace(anaStokAdi))
                                {
                                    if (!string.IsNullOrWhiteSpace(v_renk) || !string.IsNullOrWhiteSpace(v_beden))
                                    {
                                        // Builds the display name from the parent name plus the
                                        // variant parts; the plain StokAdi from the row is dropped
                                        // in that case.
                                        tamUrunAdi = StokDepoServisi.VaryantGorunumAdiOlustur(anaStokAdi, v_renk, v_beden, v_kavala);
                                    }
                                }

                                // Short variant summary: colour "Red", size "M" and an empty fit
                                // give "Red / M"; with no variant fields it is an empty string.
                                List<string> parts = new List<string>();
                                if (!string.IsNullOrWhiteSpace(v_renk)) parts.Add(v_renk);
                                if (!string.IsNullOrWhiteSpace(v_beden)) parts.Add(v_beden);
                                if (!string.IsNullOrWhiteSpace(v_kavala)) parts.Add(v_kavala);
                                string varyantOzet = string.Join(" / ", parts);

                                // A blank barcode falls back to the stock code, so the label has
                                // something to encode; Tarih is stamped when the row is added, not
                                // when it is printed.
                                _etiketListesi.Add(new BarkodEtiketRaporModel
                                {
                                    StokID = sid,
                                    StokKodu = stokKodu,
                                    Barkod = string.IsNullOrWhiteSpace(barkod) ? stokKodu : barkod,
                                    StokAdi = tamUrunAdi,
                                    Renk = v_renk,
                                    Beden = v_beden,
                                    Kavala = v_kavala,
                                    VaryantOzet = varyantOzet,
                                    Marka = marka,
                                    Model = model,
                                    Sezon = sezon,
                                    RafKodu = raf,
                                    Carpan = 1.0m,
                                    Kategori = dr["Kategori"]?.ToString() ?? "",
                                    Birim = dr["Birim"]?.ToString() ?? "Adet",
                                    SatisFiyati = fiyat,
                                    FiyatMetin = fiyat.ToString("N2") + " TL",
                                    KdvOrani = kdvOrani,
                                    KdvDahilFiyat = kdvDahil,
                                    KdvDahilFiyatMetin = kdvDahil.ToString("N2") + " TL",
                                    Tarih = DateTime.Now.ToString("dd.MM.yyyy"),
                                    BasimAdedi = Math.Max(1, varsayilanAdet)
                                });
                            }
                        }
                    }
                }
                // Null-conditional because this method can be called by another screen before the
                // grid has been set up.
                gvEtiketler?.RefreshData();
            }
            catch (Exception ex)
            {
                // Rows added before the failure stay in the list, but the grid refresh above is
                // skipped.
                XtraMessageBox.Show("Ürünler etiket listesine aktarılırken hata: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void FrmBarkodEtiketBasimi_Load(object sender, EventArgs e)
        {
            // The binding list must be the data source before the columns are built and the saved
            // layout restored, or the restored layout has no columns to apply to.
            gcEtiketler.DataSource = _etiketListesi;
            // Builds the fixed column set; the only editable column is the copy count.
            SetupColumns();
            SetupContextMenu();
            SablonlariYukle();
            // Fills the printer list after templates; both lists pick their own default.
            YazicilariYukle();
            // Restored last so a user's saved widths and order override the defaults set in
            // SetupColumns.
            GridLayoutHelper.RestoreLayout(gvEtiketler, this.Name, "gvEtiketler");
        }

        private void FrmBarkodEtiketBasimi_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Layout save errors are swallowed so a save failure never blocks the form from
            // closing.
            try { GridLayoutHelper.SaveLayout(gvEtiketler, this.Name, "gvEtiketler", kapanis: true); } catch { }
        }

        /// <summary>
        /// Also called after the template management dialog closes, so the list is cleared first to
        /// avoid duplicate entries; the selection is reset to the stored default each time.
        /// </summary>
        private void SablonlariYukle()
        {
            cmbSablon.Properties.Items.Clear();
            var sablonlar = BarkodRaporYardimcisi.GetSablonlar();
            foreach (var s in sablonlar)
            {
                cmbSablon.Properties.Items.Add(s);
            }

            string varsayilanSablon = BarkodRaporYardimcisi.GetVarsayilanSablonAdi();
            // Falls back to the first template when the stored default name is no longer in the
            // list; with no templates nothing is selected and printing gets a null template name.
            if (cmbSablon.Properties.Items.Contains(varsayilanSablon))
            {
                // SelectedItem is set by value, so it must match an entry already added above.
                cmbSablon.SelectedItem = varsayilanSablon;
            }
            else if (cmbSablon.Properties.Items.Count > 0)
            {
                cmbSablon.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Fills the printer combo and preselects the system default printer when it is installed.
        /// </summary>
        private void YazicilariYukle()
        {
            cmbYazici.Properties.Items.Clear();
            string varsayilanYazici = string.Empty;
            try
            {
                // Reading the default printer can throw when no printer is set up; the name then
                // stays empty and the first installed printer is picked.
                PrinterSettings ps = new PrinterSettings();
                varsayilanYazici = ps.PrinterName;
            }
            catch { }

            // InstalledPrinters gives the names of printers known to the machine; with none the
            // combo stays empty and printing gets a null printer name.
            foreach (string printer in PrinterSettings.InstalledPrinters)
            {
                cmbYazici.Properties.Items.Add(printer);
            }

            // The default name is selected only when it also appears in the installed list.
            if (!string.IsNullOrEmpty(varsayilanYazici) && cmbYazici.Properties.Items.Contains(varsayilanYazici))
            {
                cmbYazici.SelectedItem = varsayilanYazici;
            }
            else if (cmbYazici.Properties.Items.Count > 0)
            {
                cmbYazici.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Clears and rebuilds every column so a second call does not add duplicates; all columns
        /// except BasimAdedi are read-only.
        /// </summary>
        private void SetupColumns()
        {
            gvEtiketler.Columns.Clear();

            // Field names passed to AddVisible must match BarkodEtiketRaporModel property names,
            // or the column shows no values.
            var colBarkod = gvEtiketler.Columns.AddVisible("Barkod", "Barkod");
            colBarkod.Width = 140;
            colBarkod.OptionsColumn.AllowEdit = false;

            var colKod = gvEtiketler.Columns.AddVisible("StokKodu", "Stok Kodu");
            colKod.Width = 120;
            colKod.OptionsColumn.AllowEdit = false;

            var colAd = gvEtiketler.Columns.AddVisible("StokAdi", "Ürün Adı");
            colAd.Width = 260;
            colAd.OptionsColumn.AllowEdit = false;
            // Footer shows the row count, so 12 rows read "12 Kalem Ürün".
            colAd.SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.Count;
            colAd.SummaryItem.DisplayFormat = "{0} Kalem Ürün";

            var colMarka = gvEtiketler.Columns.AddVisible("Marka", "Marka");
            colMarka.Width = 95;
            colMarka.OptionsColumn.AllowEdit = false;

            var colRenk = gvEtiketler.Columns.AddVisible("Renk", "Renk");
            colRenk.Width = 80;
            colRenk.OptionsColumn.AllowEdit = false;

            var colBeden = gvEtiketler.Columns.AddVisible("Beden", "Beden");
            colBeden.Width = 70;
            colBeden.OptionsColumn.AllowEdit = false;

            var colKat = gvEtiketler.Columns.AddVisible("Kategori", "Kategori");
            colKat.Width = 120;
            colKat.OptionsColumn.AllowEdit = false;

            var colBirim = gvEtiketler.Columns.AddVisible("Birim", "Birim");
            colBirim.Width = 70;
            colBirim.OptionsColumn.AllowEdit = false;

            var colFiyat = gvEtiketler.Columns.AddVisible("SatisFiyati", "Satış Fiyatı");
            colFiyat.Width = 100;
            colFiyat.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            // N2 shows two decimals with the current culture's separators.
            colFiyat.DisplayFormat.FormatString = "N2";
            colFiyat.OptionsColumn.AllowEdit = false;

            var colKdv = gvEtiketler.Columns.AddVisible("KdvOrani", "KDV %");
            colKdv.Width = 65;
            colKdv.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            // Shows the rate with a leading percent sign and no decimals: a rate of 20 reads
            // "%20".
            colKdv.DisplayFormat.FormatString = "%{0:0}";
            colKdv.OptionsColumn.AllowEdit = false;

            var colAdet = gvEtiketler.Columns.AddVisible("BasimAdedi", "Basım Adedi");
            colAdet.Width = 110;
            // Whole numbers from 1 to 99999 only, so a typed copy count is never zero or
            // fractional.
            var spin = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit 
            { 
                MinValue = 1, 
                MaxValue = 99999, 
                IsFloatValue = false 
            };
            // Posts each change straight away so the footer total and any print started right
            // after see the new count without leaving the cell.
            spin.EditValueChanged += (s, e) => gvEtiketler.PostEditor();
            // The editor is registered with the grid control so the column can use it as its
            // in-place editor.
            gcEtiketler.RepositoryItems.Add(spin);
            colAdet.ColumnEdit = spin;
            colAdet.OptionsColumn.AllowEdit = true;
            // Footer sums copy counts: rows with 2 and 3 copies show "5 Toplam Etiket", the same
            // total the print confirmation reports.
            colAdet.SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.Sum;
            colAdet.SummaryItem.DisplayFormat = "{0} Toplam Etiket";
        }

        /// <summary>
        /// Builds the grid's right-click menu once; each entry calls the same handler as the
        /// matching button, so both paths behave the same.
        /// </summary>
        private void SetupContextMenu()
        {
            var menu = new DevExpress.Utils.Menu.DXPopupMenu();
            // The default image cache is used only as a check below; icons come from
            // MenuIconHelper.
            var imageCache = DevExpress.Images.ImageResourceCache.Default;

            var itemYazdir = new DevExpress.Utils.Menu.DXMenuItem("Etiketleri Yazdır", (s, e) => BtnYazdir_Click(s, e));
            var itemOnizle = new DevExpress.Utils.Menu.DXMenuItem("Baskı Önizleme", (s, e) => BtnOnizleme_Click(s, e));
            var itemFis = new DevExpress.Utils.Menu.DXMenuItem("Fişten Detay Getir...", (s, e) => BtnFistenGetir_Click(s, e));
            var itemBarkod = new DevExpress.Utils.Menu.DXMenuItem("Barkod Okuyucu ile Giriş...", (s, e) => BtnBarkodOkuyucu_Click(s, e));
            var itemStok = new DevExpress.Utils.Menu.DXMenuItem("Stok Listesinden Ekle...", (s, e) => BtnStoktanEkle_Click(s, e));
            var itemTopluAdet = new DevExpress.Utils.Menu.DXMenuItem("Tümüne Aynı Basım Adedini Ver...", (s, e) => TopluBasimAdediAyarla());
            var itemSil = new DevExpress.Utils.Menu.DXMenuItem("Seçili Satırı Sil", (s, e) => BtnSil_Click(s, e));
            var itemTemizle = new DevExpress.Utils.Menu.DXMenuItem("Listeyi Temizle", (s, e) => BtnTemizle_Click(s, e));
            // Export file name carries the current day in yyyyMMdd form after the fixed prefix.
            var itemExport = new DevExpress.Utils.Menu.DXMenuItem("Excel / Dışa Aktar", (s, e) => GridExportYardimcisi.ExportGrid(gcEtiketler, $"EtiketBasimListesi_{DateTime.Now:yyyyMMdd}"));

            // Unlike the save on closing, this save shows a confirmation after it runs.
            var itemLayoutSave = new DevExpress.Utils.Menu.DXMenuItem("Görünümü Kaydet", (s, e) => {
                GridLayoutHelper.SaveLayout(gvEtiketler, this.Name, "gvEtiketler");
                XtraMessageBox.Show("Görünüm ayarları kaydedildi.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
            });

            var itemLayoutReset = new DevExpress.Utils.Menu.DXMenuItem("Görünümü Sıfırla", (s, e) => {
                GridLayoutHelper.ResetLayout(gvEtiketler, this.Name, "gvEtiketler");
                XtraMessageBox.Show("Görünüm sıfırlandı.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
            });

            // Icons are attached only when the image cache is available; the menu works without
            // them.
            if (imageCache != null)
            {
                itemYazdir.SvgImage = MenuIconHelper.GetSvgImage("print/print");
                itemOnizle.SvgImage = MenuIconHelper.GetSvgImage("print/preview");
                itemFis.SvgImage = MenuIconHelper.GetSvgImage("actions/open");
                itemBarkod.SvgImage = MenuIconHelper.GetSvgImage("barcode/barcode");
                itemStok.SvgImage = MenuIconHelper.GetSvgImage("business/shoppingcart");
                itemTopluAdet.SvgImage = MenuIconHelper.GetSvgImage("actions/edit");
                itemSil.SvgImage = MenuIconHelper.GetSvgImage("actions/delete");
                itemTemizle.SvgImage = MenuIconHelper.GetSvgImage("actions/refresh");
                itemExport.SvgImage = MenuIconHelper.GetSvgImage("export/exporttoxlsx");
                itemLayoutSave.SvgImage = MenuIconHelper.GetSvgImage("actions/save");
                itemLayoutReset.SvgImage = MenuIconHelper.GetSvgImage("actions/reset");
            }

            // Items appear in the order they are added here.
            menu.Items.Add(itemYazdir);
            menu.Items.Add(itemOnizle);
            menu.Items.Add(itemFis);
            menu.Items.Add(itemBarkod);
            menu.Items.Add(itemStok);
            menu.Items.Add(itemTopluAdet);
            menu.Items.Add(itemSil);
            menu.Items.Add(itemTemizle);
            menu.Items.Add(itemExport);
            menu.Items.Add(itemLayoutSave);
            menu.Items.Add(itemLayoutReset);

            gvEtiketler.PopupMenuShowing += (s, e) => {
                // The own menu replaces the grid's built-in one everywhere except over column
                // headers, which keep the standard header menu.
                if (e.HitInfo.InRow || e.HitInfo.InRowCell || !e.HitInfo.InColumn)
                {
                    // Turning off the default menu first keeps the grid from showing its own menu
                    // as well.
                    e.Allow = false;
                    MenuIconHelper.ShowMenu(menu, DevExpress.LookAndFeel.UserLookAndFeel.Default, null, gcEtiketler, e.Point);
                }
            };
        }

        /// <summary>
        /// Sets one copy count on every row at once; with an empty list no dialog is shown. Closing
        /// the dialog without pressing the button changes nothing.
        /// </summary>
        private void TopluBasimAdediAyarla()
        {
            if (_etiketListesi.Count == 0) return;

            // Small dialog built in code; the using block disposes it once ShowDialog returns.
            using (var frm = new DevExpress.XtraEditors.XtraForm())
            {
                frm.Text = "Toplu Basım Adedi Belirleme";
                frm.ClientSize = new System.Drawing.Size(300, 140);
                frm.StartPosition = FormStartPosition.CenterParent;
                frm.FormBorderStyle = FormBorderStyle.FixedDialog;
                frm.MaximizeBox = false;
                frm.MinimizeBox = false;

                var lbl = new DevExpress.XtraEditors.LabelControl { Text = "Tüm ürünler için basım adedi:", Location = new System.Drawing.Point(20, 20) };
                lbl.Parent = frm;

                var spn = new DevExpress.XtraEditors.SpinEdit 
                { 
                    Location = new System.Drawing.Point(20, 45), 
                    Size = new System.Drawing.Size(250, 26),
                    Parent = frm
                };
                // The spinner starts at 1 and cannot go below it, so every row keeps at least one
                // copy.
                spn.Properties.MinValue = 1;
                // Upper limit is 9999 here, below the 99999 the grid cell allows.
                spn.Properties.MaxValue = 9999;
                spn.EditValue = 1;

                var btn = new DevExpress.XtraEditors.SimpleButton { Text = "Uygula", Location = new System.Drawing.Point(170, 85), Size = new System.Drawing.Size(100, 30) };
                btn.Parent = frm;
                btn.Click += (s, e) => {
                    // A cleared spinner gives null, which is treated as 1.
                    int val = Convert.ToInt32(spn.EditValue ?? 1);
                    foreach (var item in _etiketListesi)
                    {
                        item.BasimAdedi = val;
                    }
                    // Redraws the grid so the new counts and the footer total show.
                    gvEtiketler.RefreshData();
                    frm.DialogResult = DialogResult.OK;
                    frm.Close();
                };

                frm.ShowDialog();
            }
        }

        private void TxtHizliBarkod_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter is swallowed so a scanner's trailing Enter does not beep or reach another
            // control.
            if (e.KeyCode == Keys.Enter)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                // Leading and trailing spaces a scanner or user adds are dropped; empty input is
                // ignored.
                string kod = txtHizliBarkod.Text.Trim();
                if (string.IsNullOrEmpty(kod)) return;

                HizliUrunEkle(kod);
                // The box is cleared whether the code was found, merged or rejected.
                txtHizliBarkod.Text = string.Empty;
                // Cleared and refocused so the next scan can follow without a click.
                txtHizliBarkod.Focus();
            }
        }

        /// <summary>
        /// Adds one copy of the product behind a scanned barcode or typed stock code, resolving
        /// unknown codes through StokDepoServisi and warning when nothing matches.
        /// </summary>
        private void HizliUrunEkle(string kod)
        {
            try
            {
                // A row already in the list is matched by barcode or stock code, ignoring case,
                // before any lookup, so repeat scans cost no database call.
                var mevcut = _etiketListesi.FirstOrDefault(x => 
                    string.Equals(x.Barkod, kod, StringComparison.OrdinalIgnoreCase) || 
                    string.Equals(x.StokKodu, kod, StringComparison.OrdinalIgnoreCase));

                if (mevcut != null)
                {
                    mevcut.BasimAdedi += 1;
                    gvEtiketler.RefreshData();
                    // Row handles equal list positions only while the grid is unsorted and
                    // unfiltered; after the user sorts, focus can land on another row.
                    int index = _etiketListesi.IndexOf(mevcut);
                    // Moves focus to the merged row so the user sees which count went up.
                    gvEtiketler.FocusedRowHandle = index;
                    return;
                }

                // Only Bulundu and the fields of the returned result are used here.
                var cozum = StokDepoServisi.BarkodVeyaKodCozumle(kod, null, null, false);
                if (cozum.Bulundu)
                {
                    // The typed code may be an alternate barcode that differs from the stored one,
                    // so after the lookup the match is checked again by StokID.
                    var mevcutStok = _etiketListesi.FirstOrDefault(x => x.StokID == cozum.StokID);
                    if (mevcutStok != null)
                    {
                        mevcutStok.BasimAdedi += 1;
                        gvEtiketler.RefreshData();
                        gvEtiketler.FocusedRowHandle = _etiketListesi.IndexOf(mevcutStok);
                    }
                    else
                    {
                        // The label price comes from the effective unit sale price of the resolved
                        // item; 49.90 at rate 10 gives 49.90 × 1.10 = 54.89.
                        decimal fiyat = cozum.EfektifBirimSatisFiyati;
                        decimal kdv = cozum.KdvOrani;
                        decimal kdvDahil = Math.Round(fiyat * (1 + kdv / 100), 2);
                        var item = new BarkodEtiketRaporModel
                        {
                            StokID = cozum.StokID,
                            StokKodu = cozum.StokKodu,
                            Barkod = !string.IsNullOrWhiteSpace(cozum.AnaBarkod) ? cozum.AnaBarkod : cozum.OkutulanBarkod,
                            StokAdi = cozum.StokAdi,
                            Renk = cozum.VaryantRenk,
                            Beden = cozum.VaryantBeden,
                            Kavala = cozum.VaryantKavala,
                            VaryantOzet = cozum.VaryantOzet,
                            Marka = cozum.Marka,
                            Model = cozum.Model,
                            Sezon = cozum.Sezon,
                            RafKodu = cozum.RafKodu,
                            Carpan = cozum.Carpan,
                            Kategori = cozum.Kategori,
                            Birim = cozum.AnaBirim,
                            SatisFiyati = fiyat,
                            FiyatMetin = fiyat.ToString("N2") + " TL",
                            KdvOrani = kdv,
                            KdvDahilFiyat = kdvDahil,
                            KdvDahilFiyatMetin = kdvDahil.ToString("N2") + " TL",
                            Tarih = DateTime.Now.ToString("dd.MM.yyyy"),
                            BasimAdedi = 1
                        };
                        // Adding to the binding list shows the new row without a refresh call.
                        _etiketListesi.Add(item);
                        // The new row is the last list item, so its handle is Count − 1 while the
                        // grid is unsorted.
                        gvEtiketler.FocusedRowHandle = _etiketListesi.Count - 1;
                    }
                }
                else
                {
                    // Nothing is added when the code does not resolve.
                    XtraMessageBox.Show($"'{kod}' barkod veya stok koduna ait ürün bulunamadı!", "Ürün Bulunamadı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                // Lookup errors are reported and the list is left as it was before the call.
                XtraMessageBox.Show("Ürün sorgulanırken hata: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void BtnFistenGetir_Click(object sender, EventArgs e)
        {
            using (var frm = new frmFislerListesi())
            {
                // Only a confirmed dialog with a real receipt ID loads anything.
                if (frm.ShowDialog() == DialogResult.OK && frm.SecilenFisID > 0)
                {
                    FisDetaylariniYukle(frm.SecilenFisID, frm.SecilenFisNo);
                }
            }
        }

        /// <summary>
        /// Copies a receipt's lines into the label list, one copy per whole unit of quantity, and
        /// reports how many lines were taken.
        /// </summary>
        private void FisDetaylariniYukle(int fisId, string fisNo)
        {
            try
            {
                // Counter used only for the final message.
                int eklenen = 0;
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    // Each receipt line is joined to one stock, chosen in order by the line's own
                    // StokID, then by equal barcode, then by equal name, taking the lowest StokID
                    // when several match; a line with none gets NULL stock columns, so the ISNULL
                    // defaults below apply.
                    string q = @"
                        SELECT 
                            fk.KalemID,
                            fk.UrunAdi,
                            fk.Miktar,
                            fk.BirimFiyat,
                            fk.KdvOrani,
                            ISNULL(s.StokID, ISNULL(fk.StokID, 0)) AS StokID,
                            ISNULL(s.StokKodu, '') AS StokKodu,
                            ISNULL(NULLIF(fk.Barkod, ''), ISNULL(s.Barkod, '')) AS Barkod,
                            ISNULL(s.Kategori, '') AS Kategori,
                            ISNULL(s.Birim, 'Adet') AS Birim,
                            ISNULL(s.SatisFiyati, fk.BirimFiyat) AS SatisFiyati,
                            ISNULL(s.VaryantRenk, '') AS VaryantRenk,
                            ISNULL(s.VaryantBeden, '') AS VaryantBeden,
                            ISNULL(s.VaryantKavala, '') AS VaryantKavala,
                            ISNULL(s.Marka, '') AS Marka,
                            ISNULL(s.Model, '') AS Model,
                            ISNULL(s.Sezon, '') AS Sezon,
                            ISNULL(s.RafKodu, '') AS RafKodu
                        FROM dbo.FisKalemleri fk
                        LEFT JOIN dbo.Stoklar s ON s.StokID = COALESCE(
                            (SELECT TOP 1 st.StokID FROM dbo.Stoklar st WHERE fk.StokID > 0 AND st.StokID = fk.StokID),
                            (SELECT TOP 1 st.StokID FROM dbo.Stoklar st WHERE fk.Barkod <> '' AND st.Barkod = fk.Barkod ORDER BY st.StokID),
                            (SELECT TOP 1 st.StokID FROM dbo.Stoklar st WHERE st.StokAdi = fk.UrunAdi ORDER BY st.StokID))
                        WHERE fk.FisID = @fid";

                    using (SqlCommand cmd = new SqlCommand(q, conn))
                    {
                        // The receipt ID is passed as a parameter, not placed in the query text.
                        cmd.Parameters.AddWithValue("@fid", fisId);
                        using (SqlDataReader dr = cmd.ExecuteReader())
                        {
                            while (dr.Read())
                            {
                                string urunAdi = dr["UrunAdi"]?.ToString() ?? "";
                                // Lines without a product name are skipped and not counted.
                                if (string.IsNullOrWhiteSpace(urunAdi)) continue;

                                // A NULL quantity counts as one unit.
                                decimal miktar = dr["Miktar"] != DBNull.Value ? Convert.ToDecimal(dr["Miktar"]) : 1;
                                // Fractional quantities round up to whole labels and never drop
                                // below one: 2.3 gives 3 copies, while 0 or a negative amount
                                // gives 1.
                                int adet = (int)Math.Max(1, Math.Ceiling(miktar));

                                // The line's own barcode wins when not empty; otherwise the
                                // matched stock's barcode is used.
                                string barkod = dr["Barkod"]?.ToString() ?? "";
                                string stokKodu = dr["StokKodu"]?.ToString() ?? "";
                                // Price is the matched stock's current sale price when set,
                                // otherwise the unit price recorded on the receipt line.
                                decimal fiyat = dr["SatisFiyati"] != DBNull.Value ? Convert.ToDecimal(dr["SatisFiyati"]) : 0;
                                // VAT rate always comes from the receipt line, not from the stock
                                // card.
                                decimal kdv = dr["KdvOrani"] != DBNull.Value ? Convert.ToDecimal(dr["KdvOrani"]) : 0;
                                decimal kdvDahil = Math.Round(fiyat * (1 + kdv / 100), 2);

                                string renk = dr["VaryantRenk"]?.ToString() ?? "";
                                string beden = dr["VaryantBeden"]?.ToString() ?? "";
                                string kavala = dr["VaryantKavala"]?.ToString() ?? "";
                                string marka = dr["Marka"]?.ToString() ?? "";
                                string model = dr["Model"]?.ToString() ?? "";
                                string sezon = dr["Sezon"]?.ToString() ?? "";
                                string raf = dr["RafKodu"]?.ToString() ?? "";

                                // Same summary as elsewhere: colour, size and fit joined by " / ",
                                // skipping empty parts.
                                List<string> parts = new List<string>();
                                if (!string.IsNullOrWhiteSpace(renk)) parts.Add(renk);
                                if (!string.IsNullOrWhiteSpace(beden)) parts.Add(beden);
                                if (!string.IsNullOrWhiteSpace(kavala)) parts.Add(kavala);
                                string varyantOzet = string.Join(" / ", parts);

                                // Receipt lines merge on barcode or on display name, not on
                                // StokID, so two different products sharing a name end up in one
                                // row.
                                var mevcut = _etiketListesi.FirstOrDefault(x => 
                                    (!string.IsNullOrEmpty(barkod) && string.Equals(x.Barkod, barkod, StringComparison.OrdinalIgnoreCase)) ||
                                    string.Equals(x.StokAdi, urunAdi, StringComparison.OrdinalIgnoreCase));

                                if (mevcut != null)
                                {
                                    mevcut.BasimAdedi += adet;
                                }
                                else
                                {
                                    // StokID is 0 when no stock matched, and the label name is the
                                    // receipt line's product name as written.
                                    _etiketListesi.Add(new BarkodEtiketRaporModel
                                    {
                                        StokID = Convert.ToInt32(dr["StokID"]),
                                        StokKodu = stokKodu,
                                        Barkod = !string.IsNullOrEmpty(barkod) ? barkod : stokKodu,
                                        StokAdi = urunAdi,
                                        Renk = renk,
                                        Beden = beden,
                                        Kavala = kavala,
                                        VaryantOzet = varyantOzet,
                                        Marka = marka,
                                        Model = model,
                                        Sezon = sezon,
                                        RafKodu = raf,
                                        Carpan = 1.0m,
                                        Kategori = dr["Kategori"]?.ToString() ?? "",
                                        Birim = dr["Birim"]?.ToString() ?? "Adet",
                                        SatisFiyati = fiyat,
                                        FiyatMetin = fiyat.ToString("N2") + " TL",
                                        KdvOrani = kdv,
                                        KdvDahilFiyat = kdvDahil,
                                        KdvDahilFiyatMetin = kdvDahil.ToString("N2") + " TL",
                                        Tarih = DateTime.Now.ToString("dd.MM.yyyy"),
                                        BasimAdedi = adet
                                    });
                                }
                                // Counts every receipt line read, merged or new, so the message
                                // reports lines taken rather than new rows added.
                                eklenen++;
                            }
                        }
                    }
                }
                // Refresh shows count changes on merged rows; new rows already appear through the
                // binding list.
                gvEtiketler.RefreshData();
                XtraMessageBox.Show($"'{fisNo}' numaralı fişten {eklenen} adet kalem etiket listesine başarıyla aktarıldı.", "Fişten Aktarım Tamamlandı", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                // Lines handled before the failure stay in the list and no success message is
                // shown.
                XtraMessageBox.Show("Fiş detayları aktarılırken hata: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Takes the items scanned in the scanner dialog and merges them into the list; a cancelled
        /// dialog adds nothing.
        /// </summary>
        private void BtnBarkodOkuyucu_Click(object sender, EventArgs e)
        {
            using (var frm = new frmBarkodOkuyucuGiris())
            {
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    foreach (var item in frm.OkutulanUrunler)
                    {
                        // Scanned items merge on barcode or stock code; a blank field on the
                        // incoming item never counts as a match.
                        var mevcut = _etiketListesi.FirstOrDefault(x => 
                            (!string.IsNullOrEmpty(item.Barkod) && string.Equals(x.Barkod, item.Barkod, StringComparison.OrdinalIgnoreCase)) ||
                            (!string.IsNullOrEmpty(item.StokKodu) && string.Equals(x.StokKodu, item.StokKodu, StringComparison.OrdinalIgnoreCase)));

                        if (mevcut != null)
                        {
                            // The dialog's own copy count is added, so an item scanned three times
                            // there adds three.
                            mevcut.BasimAdedi += item.BasimAdedi;
                        }
                        else
                        {
                            // New items are added as they come from the dialog, with whatever
                            // fields it filled in.
                            _etiketListesi.Add(item);
                        }
                    }
                    gvEtiketler.RefreshData();
                }
            }
        }

        /// <summary>
        /// Adds the stocks chosen in the picker dialog, merging on StokID; a cancelled dialog adds
        /// nothing.
        /// </summary>
        private void BtnStoktanEkle_Click(object sender, EventArgs e)
        {
            using (var frm = new frmStokSecimDialog())
            {
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    foreach (var item in frm.SecilenUrunler)
                    {
                        // Items without a positive StokID are always added as new rows, never
                        // merged.
                        var mevcut = _etiketListesi.FirstOrDefault(x => x.StokID == item.StokID && item.StokID > 0);
                        if (mevcut != null)
                        {
                            // The picked item's copy count is added to the row already in the
                            // list.
                            mevcut.BasimAdedi += item.BasimAdedi;
                        }
                        else
                        {
                            _etiketListesi.Add(item);
                        }
                    }
                    gvEtiketler.RefreshData();
                }
            }
        }

        /// <summary>
        /// Prints all rows after a confirmation naming the total label count and the selected
        /// printer.
        /// </summary>
        private void BtnYazdir_Click(object sender, EventArgs e)
        {
            if (_etiketListesi.Count == 0)
            {
                XtraMessageBox.Show("Yazdırılacak ürün listesi boş! Lütfen önce ürün ekleyin.", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Either selection can be null when its list is empty; the value is passed on as is.
            string sablon = cmbSablon.SelectedItem?.ToString();
            string yazici = cmbYazici.SelectedItem?.ToString();

            // The total shown for confirmation is the sum of per-row copy counts; each row is sent
            // with its own count.
            int toplamEtiket = _etiketListesi.Sum(x => x.BasimAdedi);
            // Example: rows with 2, 5 and 1 copies give "Toplam 8 adet etiket"; answering No sends
            // nothing.
            if (XtraMessageBox.Show($"Toplam {toplamEtiket} adet etiket '{yazici}' yazıcısına gönderilecektir.\nOnaylıyor musunuz?", "Yazdırma Onayı", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                try
                {
                    // ToList hands over a separate list holding the current rows, so later changes
                    // to the list itself do not reach the print call.
                    BarkodRaporYardimcisi.Yazdir(sablon, _etiketListesi.ToList(), yazici, 1);
                    // The success message means only that the call returned without an exception.
                    XtraMessageBox.Show("Etiketler yazıcıya başarıyla gönderildi.", "Başarılı", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                catch (Exception ex)
                {
                    XtraMessageBox.Show("Yazdırma sırasında hata: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Opens a preview of all rows with the selected template; unlike printing, it asks no
        /// confirmation and uses no printer selection.
        /// </summary>
        private void BtnOnizleme_Click(object sender, EventArgs e)
        {
            if (_etiketListesi.Count == 0)
            {
                XtraMessageBox.Show("Önizleme yapılacak ürün listesi boş! Lütfen önce ürün ekleyin.", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            string sablon = cmbSablon.SelectedItem?.ToString();

            try
            {
                // This form is passed along with the template name and the copied rows.
                BarkodRaporYardimcisi.OnizlemeAc(sablon, _etiketListesi.ToList(), this);
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show("Baskı önizleme açılırken hata: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Removes the focused row only; multiple selection is not used.
        /// </summary>
        private void BtnSil_Click(object sender, EventArgs e)
        {
            int fHandle = gvEtiketler.FocusedRowHandle;
            // A negative handle means no data row is focused, such as a group or new-item row, so
            // nothing is removed.
            if (fHandle >= 0 && gvEtiketler.GetRow(fHandle) is BarkodEtiketRaporModel secili)
            {
                // Removing from the binding list updates the grid without a refresh call.
                _etiketListesi.Remove(secili);
            }
        }

        /// <summary>
        /// Clears the whole list after confirmation; an empty list returns without asking.
        /// </summary>
        private void BtnTemizle_Click(object sender, EventArgs e)
        {
            if (_etiketListesi.Count == 0) return;
            // Asks first because clearing drops every row and its copy counts with no undo.
            if (XtraMessageBox.Show("Tüm etiket listesini temizlemek istediğinize emin misiniz?", "Temizleme Onayı", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // Clear empties the bound list, so the grid and its footer totals drop to empty.
                _etiketListesi.Clear();
            }
        }

        /// <summary>
        /// Disposes the components container when present, then lets the base form dispose its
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

        #region Windows Designer Kodu
        /// <summary>
        /// Builds every control in code and hooks the events that drive the screen: Enter in the
        /// quick box, the button clicks, Load and FormClosing. The template button opens the
        /// template designer and reloads the template list after it closes, and the Close button
        /// closes the form, which triggers the layout save. Both combos disable text editing so
        /// only listed items can be chosen. The fill-docked grid is added before the top and bottom
        /// panels, so the panels take their strips and the grid gets the space between them.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlUst = new DevExpress.XtraEditors.PanelControl();
            this.lblSablon = new DevExpress.XtraEditors.LabelControl();
            this.cmbSablon = new DevExpress.XtraEditors.ComboBoxEdit();
            this.btnSablonYonet = new DevExpress.XtraEditors.SimpleButton();
            this.lblYazici = new DevExpress.XtraEditors.LabelControl();
            this.cmbYazici = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblHizliBarkod = new DevExpress.XtraEditors.LabelControl();
            this.txtHizliBarkod = new DevExpress.XtraEditors.TextEdit();

            this.gcEtiketler = new DevExpress.XtraGrid.GridControl();
            this.gvEtiketler = new DevExpress.XtraGrid.Views.Grid.GridView();

            this.pnlAlt = new DevExpress.XtraEditors.PanelControl();
            this.btnFistenGetir = new DevExpress.XtraEditors.SimpleButton();
            this.btnBarkodOkuyucu = new DevExpress.XtraEditors.SimpleButton();
            this.btnStoktanEkle = new DevExpress.XtraEditors.SimpleButton();
            this.btnYazdir = new DevExpress.XtraEditors.SimpleButton();
            this.btnOnizleme = new DevExpress.XtraEditors.SimpleButton();
            this.btnTemizle = new DevExpress.XtraEditors.SimpleButton();
            this.btnSil = new DevExpress.XtraEditors.SimpleButton();
            this.btnKapat = new DevExpress.XtraEditors.SimpleButton();

            ((System.ComponentModel.ISupportInitialize)(this.pnlUst)).BeginInit();
            this.pnlUst.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbSablon.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbYazici.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtHizliBarkod.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcEtiketler)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvEtiketler)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlAlt)).BeginInit();
            this.pnlAlt.SuspendLayout();
            this.SuspendLayout();

            // pnlUst
            this.pnlUst.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlUst.Height = 65;
            this.pnlUst.Controls.Add(this.lblSablon);
            this.pnlUst.Controls.Add(this.cmbSablon);
            this.pnlUst.Controls.Add(this.btnSablonYonet);
            this.pnlUst.Controls.Add(this.lblYazici);
            this.pnlUst.Controls.Add(this.cmbYazici);
            this.pnlUst.Controls.Add(this.lblHizliBarkod);
            this.pnlUst.Controls.Add(this.txtHizliBarkod);

            var imageCache = DevExpress.Images.ImageResourceCache.Default;

            // lblSablon
            this.lblSablon.Text = "Etiket Şablonu:";
            this.lblSablon.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.lblSablon.Location = new System.Drawing.Point(14, 10);

            // cmbSablon
            this.cmbSablon.Location = new System.Drawing.Point(14, 30);
            this.cmbSablon.Size = new System.Drawing.Size(200, 24);
            this.cmbSablon.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;

            // btnSablonYonet
            this.btnSablonYonet.Location = new System.Drawing.Point(220, 29);
            this.btnSablonYonet.Size = new System.Drawing.Size(28, 26);
            this.btnSablonYonet.ToolTip = "Barkod Şablonlarını Yönet ve Düzenle";
            this.btnSablonYonet.ImageOptions.SvgImage = LORBETOR._4.MenuIconHelper.GetSvgImage("actions/edit");
            this.btnSablonYonet.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnSablonYonet.Click += (s, e) => {
                using (var f = new frmBarkodTasarimlari())
                {
                    f.ShowDialog();
                    SablonlariYukle();
                }
            };

            // lblYazici
            this.lblYazici.Text = "Hedef Yazıcı:";
            this.lblYazici.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.lblYazici.Location = new System.Drawing.Point(270, 10);

            // cmbYazici
            this.cmbYazici.Location = new System.Drawing.Point(270, 30);
            this.cmbYazici.Size = new System.Drawing.Size(230, 24);
            this.cmbYazici.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;

            // lblHizliBarkod
            this.lblHizliBarkod.Text = "Hızlı Ürün Ekle (Barkod / Kod):";
            this.lblHizliBarkod.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.lblHizliBarkod.Location = new System.Drawing.Point(525, 10);

            // txtHizliBarkod
            this.txtHizliBarkod.Location = new System.Drawing.Point(525, 30);
            this.txtHizliBarkod.Size = new System.Drawing.Size(280, 24);
            this.txtHizliBarkod.Properties.NullValuePrompt = "Barkod okutup Enter'a basın...";
            this.txtHizliBarkod.KeyDown += TxtHizliBarkod_KeyDown;

            // gcEtiketler
            this.gcEtiketler.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcEtiketler.MainView = this.gvEtiketler;

            // gvEtiketler
            this.gvEtiketler.GridControl = this.gcEtiketler;
            this.gvEtiketler.OptionsView.ShowGroupPanel = false;
            this.gvEtiketler.OptionsView.ShowFooter = true;
            this.gvEtiketler.OptionsBehavior.Editable = true;
            
            this.gvEtiketler.RowHeight = 26;
            this.gvEtiketler.Appearance.HeaderPanel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.gvEtiketler.Appearance.Row.Font = new System.Drawing.Font("Segoe UI", 9F);

            // pnlAlt
            this.pnlAlt.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlAlt.Height = 52;
            this.pnlAlt.Controls.Add(this.btnFistenGetir);
            this.pnlAlt.Controls.Add(this.btnBarkodOkuyucu);
            this.pnlAlt.Controls.Add(this.btnStoktanEkle);
            this.pnlAlt.Controls.Add(this.btnYazdir);
            this.pnlAlt.Controls.Add(this.btnOnizleme);
            this.pnlAlt.Controls.Add(this.btnSil);
            this.pnlAlt.Controls.Add(this.btnTemizle);
            this.pnlAlt.Controls.Add(this.btnKapat);

            // btnFistenGetir
            this.btnFistenGetir.Text = "Bir Fişten Detay Getir";
            this.btnFistenGetir.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnFistenGetir.Width = 160;
            this.btnFistenGetir.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.btnFistenGetir.ImageOptions.SvgImage = LORBETOR._4.MenuIconHelper.GetSvgImage("actions/open");
            this.btnFistenGetir.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnFistenGetir.Click += BtnFistenGetir_Click;

            // btnBarkodOkuyucu
            this.btnBarkodOkuyucu.Text = "Barkod Okuyucu ile Giriş";
            this.btnBarkodOkuyucu.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnBarkodOkuyucu.Width = 175;
            this.btnBarkodOkuyucu.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.btnBarkodOkuyucu.ImageOptions.SvgImage = LORBETOR._4.MenuIconHelper.GetSvgImage("barcode/barcode");
            this.btnBarkodOkuyucu.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnBarkodOkuyucu.Click += BtnBarkodOkuyucu_Click;

            // btnStoktanEkle
            this.btnStoktanEkle.Text = "Stok Listesinden Ekle";
            this.btnStoktanEkle.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnStoktanEkle.Width = 155;
            this.btnStoktanEkle.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular);
            this.btnStoktanEkle.ImageOptions.SvgImage = LORBETOR._4.MenuIconHelper.GetSvgImage("business/shoppingcart");
            this.btnStoktanEkle.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnStoktanEkle.Click += BtnStoktanEkle_Click;

            // btnYazdir
            this.btnYazdir.Text = "Etiketleri Yazdır";
            this.btnYazdir.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnYazdir.Width = 135;
            this.btnYazdir.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F, System.Drawing.FontStyle.Bold);
            this.btnYazdir.ImageOptions.SvgImage = LORBETOR._4.MenuIconHelper.GetSvgImage("print/print");
            this.btnYazdir.ImageOptions.SvgImageSize = new System.Drawing.Size(18, 18);
            this.btnYazdir.Click += BtnYazdir_Click;

            // btnOnizleme
            this.btnOnizleme.Text = "Baskı Önizleme";
            this.btnOnizleme.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnOnizleme.Width = 130;
            this.btnOnizleme.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular);
            this.btnOnizleme.ImageOptions.SvgImage = LORBETOR._4.MenuIconHelper.GetSvgImage("print/preview");
            this.btnOnizleme.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnOnizleme.Click += BtnOnizleme_Click;

            // btnSil
            this.btnSil.Text = "Satırı Sil";
            this.btnSil.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnSil.Width = 90;
            this.btnSil.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular);
            this.btnSil.ImageOptions.SvgImage = LORBETOR._4.MenuIconHelper.GetSvgImage("actions/delete");
            this.btnSil.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnSil.Click += BtnSil_Click;

            // btnTemizle
            this.btnTemizle.Text = "Temizle";
            this.btnTemizle.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnTemizle.Width = 90;
            this.btnTemizle.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular);
            this.btnTemizle.ImageOptions.SvgImage = LORBETOR._4.MenuIconHelper.GetSvgImage("actions/refresh");
            this.btnTemizle.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnTemizle.Click += BtnTemizle_Click;

            // btnKapat
            this.btnKapat.Text = "Kapat";
            this.btnKapat.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnKapat.Width = 100;
            this.btnKapat.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular);
            this.btnKapat.ImageOptions.SvgImage = LORBETOR._4.MenuIconHelper.GetSvgImage("actions/cancel");
            this.btnKapat.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnKapat.Click += (s, e) => this.Close();

            // Form
            this.ClientSize = new System.Drawing.Size(1150, 600);
            this.Controls.Add(this.gcEtiketler);
            this.Controls.Add(this.pnlUst);
            this.Controls.Add(this.pnlAlt);
            this.Text = "Barkod & Etiket Basım Modülü";
            this.Load += FrmBarkodEtiketBasimi_Load;
            this.FormClosing += FrmBarkodEtiketBasimi_FormClosing;

            ((System.ComponentModel.ISupportInitialize)(this.pnlUst)).EndInit();
            this.pnlUst.ResumeLayout(false);
            this.pnlUst.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbSablon.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbYazici.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtHizliBarkod.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcEtiketler)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvEtiketler)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlAlt)).EndInit();
            this.pnlAlt.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
