/*
 * Collects scanned barcodes or stock codes into a grid-bound list of BarkodEtiketRaporModel rows,
 * in label, count or slip mode chosen at construction. Each Enter in the barcode box resolves the
 * code through StokDepoServisi, then either adds to the quantity of the row with the same StokID
 * or inserts a new row at the top. The grid edits only the quantity column, and the paths that
 * change the list call GuncelleOzet to refresh the summary label. Confirming with OK leaves the
 * rows readable through OkutulanUrunler, and the grid layout is restored on Load and saved on
 * closing under a mode-specific key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Repository;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Images;

namespace LORBETOR._4
{
    public class frmBarkodOkuyucuGiris : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Count mode wins when both flags are set: sayimModu=true with fisModu=true gives
        /// "gvOkutulanSayim", so each mode keeps its own saved column layout.
        /// </summary>
        private string LayoutKey => _sayimModu ? "gvOkutulanSayim" : (_fisModu ? "gvOkutulanFis" : "gvOkutulan");
        private readonly bool _sayimModu;
        private readonly bool _fisModu;
        /// <summary>
        /// Only matters together with _fisModu, where it switches the price column to the purchase
        /// price.
        /// </summary>
        private readonly bool _alisModu;
        /// <summary>
        /// The grid's data source from Load onward; rows are located by data-source index, so grid
        /// sorting does not break removal or quantity changes.
        /// </summary>
        private BindingList<BarkodEtiketRaporModel> _okutulanListe = new BindingList<BarkodEtiketRaporModel>();

        private IContainer components;
        private PanelControl pnlUst;
        private LabelControl lblBilgi;
        private TextEdit txtBarkod;
        private LabelControl lblMiktar;
        private SpinEdit spnMiktar;
        private LabelControl lblToplamBilgi;
        private GridControl gcOkutulan;
        private GridView gvOkutulan;
        private PanelControl pnlAlt;
        private SimpleButton btnTamam;
        private SimpleButton btnSil;
        private SimpleButton btnTemizle;
        private SimpleButton btnVazgec;

        /// <summary>
        /// Returns a new list on each call; the row objects inside are the same instances the grid
        /// edited.
        /// </summary>
        public List<BarkodEtiketRaporModel> OkutulanUrunler => _okutulanListe.ToList();

        /// <summary>
        /// With no arguments the form runs in label mode.
        /// </summary>
        public frmBarkodOkuyucuGiris() : this(false, false, false)
        {
        }

        public frmBarkodOkuyucuGiris(bool sayimModu, bool fisModu = false, bool alisModu = false)
        {
            _sayimModu = sayimModu;
            _fisModu = fisModu;
            _alisModu = alisModu;
            // Must run before the mode branches below, because it sets the default title and
            // button text that they overwrite.
            InitializeComponent();

            // Label mode keeps the texts set in InitializeComponent.
            if (_sayimModu)
            {
                this.Text = "Hızlı Barkod Okuyucu ile Sayım Girişi";
                btnTamam.Text = "Sayım Fişine Aktar [F2]";
                btnTamam.Width = 185;
            }
            else if (_fisModu)
            {
                this.Text = "Hızlı Barkod Okuyucu ile Fiş Girişi";
                btnTamam.Text = "Fişe Aktar [F2]";
                btnTamam.Width = 165;
            }
        }

        private void FrmBarkodOkuyucuGiris_Load(object sender, EventArgs e)
        {
            // Columns are built after binding and before RestoreLayout, so the saved layout is
            // applied to the columns created here.
            gcOkutulan.DataSource = _okutulanListe;
            SetupColumns();
            SetupContextMenu();
            GridLayoutHelper.RestoreLayout(gvOkutulan, this.Name, LayoutKey);
            GuncelleOzet();
        }

        private void FrmBarkodOkuyucuGiris_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Any error while saving is swallowed so the form still closes.
                GridLayoutHelper.SaveLayout(gvOkutulan, this.Name, LayoutKey, kapanis: true);
            }
            catch { }
        }

        private void SetupColumns()
        {
            // Removes columns the grid may have generated from the bound type, leaving only the
            // columns added below.
            gvOkutulan.Columns.Clear();

            var colBarkod = gvOkutulan.Columns.AddVisible("Barkod", "Barkod");
            colBarkod.Width = 140;
            colBarkod.OptionsColumn.AllowEdit = false;

            var colStokKodu = gvOkutulan.Columns.AddVisible("StokKodu", "Stok Kodu");
            colStokKodu.Width = 120;
            colStokKodu.OptionsColumn.AllowEdit = false;

            var colStokAdi = gvOkutulan.Columns.AddVisible("StokAdi", "Stok Adı");
            colStokAdi.Width = 240;
            colStokAdi.OptionsColumn.AllowEdit = false;
            colStokAdi.SummaryItem.SummaryType = SummaryItemType.Count;
            colStokAdi.SummaryItem.DisplayFormat = "{0} Kalem";

            var colBirim = gvOkutulan.Columns.AddVisible("Birim", "Birim");
            colBirim.Width = 70;
            colBirim.OptionsColumn.AllowEdit = false;

            // In slip plus purchase mode the column binds to AlisFiyati; the variable keeps its
            // name in both cases.
            string fiyatBaslik = (_fisModu && _alisModu) ? "Alış Fiyatı" : "Satış Fiyatı";
            var colSatisFiyati = gvOkutulan.Columns.AddVisible((_fisModu && _alisModu) ? "AlisFiyati" : "SatisFiyati", fiyatBaslik);
            colSatisFiyati.Width = 100;
            colSatisFiyati.DisplayFormat.FormatType = FormatType.Numeric;
            colSatisFiyati.DisplayFormat.FormatString = "N2";
            colSatisFiyati.OptionsColumn.AllowEdit = false;

            var colKdvOrani = gvOkutulan.Columns.AddVisible("KdvOrani", "KDV %");
            colKdvOrani.Width = 65;
            colKdvOrani.DisplayFormat.FormatType = FormatType.Numeric;
            // A rate of 18 displays as "%18".
            colKdvOrani.DisplayFormat.FormatString = "%{0:0}";
            colKdvOrani.OptionsColumn.AllowEdit = false;

            // The only editable column; its header follows the mode.
            var colBasim = gvOkutulan.Columns.AddVisible("BasimAdedi", _sayimModu ? "Sayılan Adet" : (_fisModu ? "Okutulan Adet" : "Basım Adedi"));
            colBasim.Width = 110;

            // Integer-only with a minimum of 1, so a quantity edited in the grid stays between 1
            // and 99999.
            var spin = new RepositoryItemSpinEdit
            {
                MinValue = 1,
                MaxValue = 99999,
                IsFloatValue = false
            };
            // PostEditor writes the spinner value into the row at once, so the summary label
            // reflects it before the cell loses focus.
            spin.EditValueChanged += (s, e) => { gvOkutulan.PostEditor(); GuncelleOzet(); };
            gcOkutulan.RepositoryItems.Add(spin);
            colBasim.ColumnEdit = spin;
            colBasim.OptionsColumn.AllowEdit = true;
            colBasim.SummaryItem.SummaryType = SummaryItemType.Sum;
            colBasim.SummaryItem.DisplayFormat = "{0} Adet";
        }

        private void SetupContextMenu()
        {
            // Captured once so the menu handlers use the same key as Load and closing.
            var layoutKey = LayoutKey;
            var gridMenu = new DevExpress.Utils.Menu.DXPopupMenu();
            
            var miArtir = new DevExpress.Utils.Menu.DXMenuItem("Adet Artır (+1)", (s, e) => DegistirSeciliAdet(1));
            var miAzalt = new DevExpress.Utils.Menu.DXMenuItem("Adet Azalt (-1)", (s, e) => DegistirSeciliAdet(-1));
            var miSil = new DevExpress.Utils.Menu.DXMenuItem("Seçiliyi Listeden Çıkar", (s, e) => BtnSil_Click(s, e));
            var miTemizle = new DevExpress.Utils.Menu.DXMenuItem("Tümünü Temizle", (s, e) => { _okutulanListe.Clear(); GuncelleOzet(); });
            var miSave = new DevExpress.Utils.Menu.DXMenuItem("Görünümü Kaydet", (s, e) => { 
                GridLayoutHelper.SaveLayout(gvOkutulan, this.Name, layoutKey); 
                XtraMessageBox.Show("Görünüm kaydedildi.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information); 
            });
            var miReset = new DevExpress.Utils.Menu.DXMenuItem("Görünümü Sıfırla", (s, e) => { 
                GridLayoutHelper.ResetLayout(gvOkutulan, this.Name, layoutKey); 
                XtraMessageBox.Show("Görünüm sıfırlandı.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information); 
            });

            // Icons are assigned only when the image cache is available; the menu works without
            // them.
            if (DevExpress.Images.ImageResourceCache.Default != null)
            {
                miArtir.SvgImage = MenuIconHelper.GetSvgImage("actions/add");
                miAzalt.SvgImage = MenuIconHelper.GetSvgImage("actions/remove");
                miSil.SvgImage = MenuIconHelper.GetSvgImage("actions/delete");
                miTemizle.SvgImage = MenuIconHelper.GetSvgImage("actions/refresh");
                miSave.SvgImage = MenuIconHelper.GetSvgImage("actions/save");
                miReset.SvgImage = MenuIconHelper.GetSvgImage("actions/reset");
            }

            gridMenu.Items.Add(miArtir);
            gridMenu.Items.Add(miAzalt);
            gridMenu.Items.Add(miSil);
            gridMenu.Items.Add(miTemizle);
            gridMenu.Items.Add(miSave);
            gridMenu.Items.Add(miReset);

            gvOkutulan.PopupMenuShowing += (s, e) => {
                // The custom menu replaces the default one on rows, cells and empty areas; column
                // headers keep the grid's built-in menu.
                if (e.HitInfo.InRow || e.HitInfo.InRowCell || !e.HitInfo.InColumn)
                {
                    e.Allow = false;
                    MenuIconHelper.ShowMenu(gridMenu, DevExpress.LookAndFeel.UserLookAndFeel.Default, null, gcOkutulan, e.Point);
                }
            };
        }

        /// <summary>
        /// Maps the focused row handle to a list index; a negative or out-of-range index (no
        /// focused row) does nothing. Math.Max keeps the quantity at least 1, so -1 on a quantity
        /// of 1 leaves 1.
        /// </summary>
        private void DegistirSeciliAdet(int delta)
        {
            int rowHandle = gvOkutulan.FocusedRowHandle;
            int index = gvOkutulan.GetDataSourceRowIndex(rowHandle);
            if (index >= 0 && index < _okutulanListe.Count)
            {
                var item = _okutulanListe[index];
                item.BasimAdedi = Math.Max(1, item.BasimAdedi + delta);
                gvOkutulan.RefreshRow(rowHandle);
                GuncelleOzet();
            }
        }

        private void TxtBarkod_KeyDown(object sender, KeyEventArgs e)
        {
            // Handled and SuppressKeyPress stop the Enter key from being processed further by the
            // text box.
            if (e.KeyCode == Keys.Enter)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;

                string kod = txtBarkod.Text.Trim();
                // An empty Enter confirms the dialog when rows exist, and is ignored otherwise.
                if (string.IsNullOrEmpty(kod))
                {
                    if (_okutulanListe.Count > 0) BtnTamam_Click(sender, e);
                    return;
                }

                BarkodAraVeEkle(kod);

                // Runs whether or not the lookup succeeded, because BarkodAraVeEkle reports its
                // own errors, so the box is always ready for the next scan.
                txtBarkod.Text = string.Empty;
                txtBarkod.Focus();
            }
        }

        private void BarkodAraVeEkle(string kod)
        {
            try
            {
                // A null spinner value counts as 1, and anything below 1 is raised to 1.
                int eklenecekMiktar = Convert.ToInt32(spnMiktar.EditValue ?? 1);
                if (eklenecekMiktar < 1) eklenecekMiktar = 1;

                var cozum = StokDepoServisi.BarkodVeyaKodCozumle(kod, null, null, true);
                if (cozum.Bulundu)
                {
                    bool isSayimModu = _sayimModu || _fisModu;
                    // In count and slip modes the package multiplier scales the quantity: Carpan
                    // 12 with quantity 2 adds 24; in label mode it adds 2. A Carpan of 0.4 rounds
                    // to 0 and Math.Max turns it into 1.
                    int paketCarpani = isSayimModu ? Math.Max(1, (int)Math.Round(cozum.Carpan)) : 1;
                    int eklenecekAdet = eklenecekMiktar * paketCarpani;

                    decimal satisFiyat = cozum.EfektifBirimSatisFiyati;
                    decimal kdv = cozum.KdvOrani;
                    // Price including VAT, rounded to two decimals: 100 at 18 gives 118.00.
                    decimal kdvDahilFiyat = Math.Round(satisFiyat * (1 + (kdv / 100m)), 2);

                    // Rows merge by StokID, not barcode, so two barcodes of the same stock share
                    // one row and keep the first row's Barkod.
                    var varMi = _okutulanListe.FirstOrDefault(x => x.StokID == cozum.StokID);
                    if (varMi != null)
                    {
                        varMi.BasimAdedi += eklenecekAdet;
                        // On a merge, prices are replaced only when a special package price exists
                        // and the sale price is positive; otherwise the first scan's prices
                        // remain.
                        if (cozum.OzelPaketFiyati > 0 && satisFiyat > 0)
                        {
                            varMi.SatisFiyati = satisFiyat;
                            varMi.FiyatMetin = satisFiyat.ToString("N2") + " TL";
                            varMi.KdvDahilFiyat = kdvDahilFiyat;
                            varMi.KdvDahilFiyatMetin = kdvDahilFiyat.ToString("N2") + " TL";
                        }
                        // Fills a missing purchase price from a later scan without overwriting an
                        // existing one.
                        if (varMi.AlisFiyati <= 0 && cozum.AlisFiyati > 0)
                            varMi.AlisFiyati = cozum.AlisFiyati;
                        gvOkutulan.RefreshData();
                        // Moves focus to the merged row by converting its list position to a row
                        // handle.
                        gvOkutulan.FocusedRowHandle = gvOkutulan.GetRowHandle(_okutulanListe.IndexOf(varMi));
                        System.Media.SystemSounds.Beep.Play();
                    }
                    else
                    {
                        // Barcode choice: count and slip modes prefer the scanned barcode, then
                        // the main barcode, then the typed code; label mode prefers the main
                        // barcode, then the scanned one.
                        var yeni = new BarkodEtiketRaporModel
                        {
                            StokID = cozum.StokID,
                            StokKodu = cozum.StokKodu,
                            Barkod = isSayimModu ? (!string.IsNullOrWhiteSpace(cozum.OkutulanBarkod) ? cozum.OkutulanBarkod : (!string.IsNullOrWhiteSpace(cozum.AnaBarkod) ? cozum.AnaBarkod : kod)) : (!string.IsNullOrWhiteSpace(cozum.AnaBarkod) ? cozum.AnaBarkod : cozum.OkutulanBarkod),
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
                            AlisFiyati = cozum.AlisFiyati,
                            SatisFiyati = satisFiyat,
                            FiyatMetin = satisFiyat.ToString("N2") + " TL",
                            KdvOrani = kdv,
                            KdvDahilFiyat = kdvDahilFiyat,
                            KdvDahilFiyatMetin = kdvDahilFiyat.ToString("N2") + " TL",
                            Tarih = DateTime.Now.ToString("dd.MM.yyyy"),
                            BasimAdedi = eklenecekAdet
                        };
                        // New rows go to the top and take focus, so the latest scan is the visible
                        // row in an unsorted grid.
                        _okutulanListe.Insert(0, yeni);
                        gvOkutulan.FocusedRowHandle = gvOkutulan.GetRowHandle(0);
                        System.Media.SystemSounds.Beep.Play();
                    }
                    GuncelleOzet();
                }
                else
                {
                    // Unknown codes leave the list unchanged and alert with a sound and a warning.
                    System.Media.SystemSounds.Asterisk.Play();
                    XtraMessageBox.Show($"'{kod}' barkod veya stok koduna ait ürün bulunamadı!", "Ürün Bulunamadı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                // A lookup or conversion failure is shown to the user; the list stays as it was
                // unless the failure came after a row was changed.
                XtraMessageBox.Show("Barkod sorgulanırken hata oluştu: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void GuncelleOzet()
        {
            int kalemSayisi = _okutulanListe.Count;
            // Totals BasimAdedi over all rows; this label is kept separately from the grid footer
            // summaries.
            int toplamAdet = _okutulanListe.Sum(x => x.BasimAdedi);
            lblToplamBilgi.Text = _sayimModu
                ? $"Okutulan: {kalemSayisi} Kalem | Toplam Sayılan: {toplamAdet} Adet"
                : (_fisModu
                    ? $"Okutulan: {kalemSayisi} Kalem | Toplam Miktar: {toplamAdet} Adet"
                    : $"Okutulan: {kalemSayisi} Kalem | Toplam Etiket: {toplamAdet} Adet");
        }

        private void BtnSil_Click(object sender, EventArgs e)
        {
            // Shared by the Delete button, the context menu and the Delete key; removal goes by
            // data-source index, so it removes the correct row under any grid sort.
            int index = gvOkutulan.GetDataSourceRowIndex(gvOkutulan.FocusedRowHandle);
            if (index >= 0 && index < _okutulanListe.Count)
            {
                _okutulanListe.RemoveAt(index);
                GuncelleOzet();
                txtBarkod.Focus();
            }
        }

        private void BtnTamam_Click(object sender, EventArgs e)
        {
            // Confirming with an empty list is refused and focus returns to the barcode box.
            if (_okutulanListe.Count == 0)
            {
                XtraMessageBox.Show("Okutulmuş herhangi bir ürün bulunmuyor!", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtBarkod.Focus();
                return;
            }

            // The caller reads OkutulanUrunler after seeing DialogResult.OK.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// KeyPreview lets the form see keys first: Escape cancels, F2 confirms, and Delete removes
        /// a row only when the grid has focus, so Delete typed in the barcode box still edits text.
        /// </summary>
        private void FrmBarkodOkuyucuGiris_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
            else if (e.KeyCode == Keys.F2)
            {
                BtnTamam_Click(sender, e);
            }
            else if (e.KeyCode == Keys.Delete && gvOkutulan.IsFocusedView)
            {
                BtnSil_Click(sender, e);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls inside BeginInit/EndInit and SuspendLayout/ResumeLayout brackets
        /// and wires every event handler the form uses; the mode-specific texts are applied
        /// afterwards by the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            pnlUst = new PanelControl();
            lblBilgi = new LabelControl();
            txtBarkod = new TextEdit();
            lblMiktar = new LabelControl();
            spnMiktar = new SpinEdit();
            lblToplamBilgi = new LabelControl();
            gcOkutulan = new GridControl();
            gvOkutulan = new GridView();
            pnlAlt = new PanelControl();
            btnTamam = new SimpleButton();
            btnSil = new SimpleButton();
            btnTemizle = new SimpleButton();
            btnVazgec = new SimpleButton();
            ((ISupportInitialize)pnlUst).BeginInit();
            pnlUst.SuspendLayout();
            ((ISupportInitialize)txtBarkod.Properties).BeginInit();
            ((ISupportInitialize)spnMiktar.Properties).BeginInit();
            ((ISupportInitialize)gcOkutulan).BeginInit();
            ((ISupportInitialize)gvOkutulan).BeginInit();
            ((ISupportInitialize)pnlAlt).BeginInit();
            pnlAlt.SuspendLayout();
            this.SuspendLayout();

            pnlUst.Dock = DockStyle.Top;
            pnlUst.Height = 82;
            pnlUst.Controls.Add(lblBilgi);
            pnlUst.Controls.Add(txtBarkod);
            pnlUst.Controls.Add(lblMiktar);
            pnlUst.Controls.Add(spnMiktar);
            pnlUst.Controls.Add(lblToplamBilgi);

            lblBilgi.Text = "Barkod / Stok Kodu:";
            lblBilgi.Font = new Font("Segoe UI", 9.5f, FontStyle.Bold);
            lblBilgi.Location = new Point(14, 12);

            txtBarkod.Location = new Point(14, 34);
            txtBarkod.Size = new Size(380, 36);
            txtBarkod.Properties.Appearance.Font = new Font("Segoe UI", 13f, FontStyle.Bold);
            txtBarkod.Properties.NullValuePrompt = "Barkod okutun veya yazıp Enter'a basın...";
            txtBarkod.KeyDown += TxtBarkod_KeyDown;

            lblMiktar.Text = "Varsayılan Adet:";
            lblMiktar.Font = new Font("Segoe UI", 9f);
            lblMiktar.Location = new Point(410, 12);

            spnMiktar.Location = new Point(410, 34);
            spnMiktar.Size = new Size(90, 36);
            spnMiktar.Properties.Appearance.Font = new Font("Segoe UI", 13f, FontStyle.Bold);
            spnMiktar.Properties.MinValue = 1;
            spnMiktar.Properties.MaxValue = 9999;
            spnMiktar.EditValue = 1;

            lblToplamBilgi.Text = "Okutulan: 0 Kalem | Toplam Etiket: 0 Adet";
            lblToplamBilgi.Font = new Font("Segoe UI", 10.5f, FontStyle.Bold);
            lblToplamBilgi.Appearance.ForeColor = Color.DarkSlateBlue;
            lblToplamBilgi.Location = new Point(520, 42);

            gcOkutulan.Dock = DockStyle.Fill;
            gcOkutulan.MainView = gvOkutulan;
            gvOkutulan.GridControl = gcOkutulan;
            gvOkutulan.OptionsView.ShowGroupPanel = false;
            gvOkutulan.OptionsView.ShowFooter = true;
            gvOkutulan.OptionsBehavior.Editable = true;
            gvOkutulan.OptionsBehavior.ReadOnly = false;
            gvOkutulan.RowHeight = 26;
            gvOkutulan.Appearance.HeaderPanel.Font = new Font("Segoe UI", 9f, FontStyle.Bold);
            gvOkutulan.Appearance.Row.Font = new Font("Segoe UI", 9f);

            pnlAlt.Dock = DockStyle.Bottom;
            pnlAlt.Height = 52;
            pnlAlt.Controls.Add(btnTamam);
            pnlAlt.Controls.Add(btnSil);
            pnlAlt.Controls.Add(btnTemizle);
            pnlAlt.Controls.Add(btnVazgec);

            _ = DevExpress.Images.ImageResourceCache.Default;

            btnTamam.Text = "Listeye Aktar [Enter]";
            btnTamam.Dock = DockStyle.Left;
            btnTamam.Width = 160;
            btnTamam.Appearance.Font = new Font("Segoe UI", 9.5f, FontStyle.Bold);
            btnTamam.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/apply");
            btnTamam.ImageOptions.SvgImageSize = new Size(18, 18);
            btnTamam.Click += BtnTamam_Click;

            btnSil.Text = "Seçileni Sil [Del]";
            btnSil.Dock = DockStyle.Left;
            btnSil.Width = 130;
            btnSil.Appearance.Font = new Font("Segoe UI", 9f);
            btnSil.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/delete");
            btnSil.ImageOptions.SvgImageSize = new Size(18, 18);
            btnSil.Click += BtnSil_Click;

            btnTemizle.Text = "Temizle";
            btnTemizle.Dock = DockStyle.Left;
            btnTemizle.Width = 100;
            btnTemizle.Appearance.Font = new Font("Segoe UI", 9f);
            btnTemizle.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/refresh");
            btnTemizle.ImageOptions.SvgImageSize = new Size(18, 18);
            btnTemizle.Click += (s, e) => { _okutulanListe.Clear(); GuncelleOzet(); txtBarkod.Focus(); };

            btnVazgec.Text = "Vazgeç [ESC]";
            btnVazgec.Dock = DockStyle.Right;
            btnVazgec.Width = 110;
            btnVazgec.Appearance.Font = new Font("Segoe UI", 9f);
            btnVazgec.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/cancel");
            btnVazgec.ImageOptions.SvgImageSize = new Size(18, 18);
            btnVazgec.Click += (s, e) => { this.DialogResult = DialogResult.Cancel; this.Close(); };

            this.ClientSize = new Size(860, 520);
            this.Controls.Add(gcOkutulan);
            this.Controls.Add(pnlUst);
            this.Controls.Add(pnlAlt);
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Hızlı Barkod Okuyucu ile Etiket Girişi";
            this.KeyPreview = true;
            this.KeyDown += FrmBarkodOkuyucuGiris_KeyDown;
            this.Shown += (s, e) => txtBarkod.Focus();
            this.Load += FrmBarkodOkuyucuGiris_Load;
            this.FormClosing += FrmBarkodOkuyucuGiris_FormClosing;

            ((ISupportInitialize)pnlUst).EndInit();
            pnlUst.ResumeLayout(false);
            pnlUst.PerformLayout();
            ((ISupportInitialize)txtBarkod.Properties).EndInit();
            ((ISupportInitialize)spnMiktar.Properties).EndInit();
            ((ISupportInitialize)gcOkutulan).EndInit();
            ((ISupportInitialize)gvOkutulan).EndInit();
            ((ISupportInitialize)pnlAlt).EndInit();
            pnlAlt.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
