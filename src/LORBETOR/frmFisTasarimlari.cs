/*
 * Shows the report template files (.repx) in RaporYardimcisi.RaporKlasoru in a grid and lets the
 * user pick, create, edit, copy, delete, preview or mark one as the default. The constructor's
 * selection flag decides which buttons and context-menu items exist. In selection mode, Enter,
 * double-click or the select button returns the focused file name through SecilenSablon with
 * DialogResult.OK; otherwise double-click opens the designer. On Load the form builds the context
 * menu, fills the grid with Listele, then focuses the default template for the target receipt
 * type. Each action that changes files or the default calls Listele again so the grid follows what
 * is on disk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.Utils;
using DevExpress.XtraBars;

namespace LORBETOR._4
{
    public class frmFisTasarimlari : XtraForm
    {
        /// <summary>
        /// Set only by BtnSec_Click, to the focused row's file name including its extension. It
        /// stays empty when the dialog is cancelled, so callers should check DialogResult before
        /// reading it.
        /// </summary>
        public string SecilenSablon { get; private set; } = string.Empty;
        /// <summary>
        /// Read inside InitializeComponent to pick the title, buttons and Close caption, and later
        /// by the menu, double-click and Enter handling.
        /// </summary>
        private bool _isSelectionMode;

        private System.ComponentModel.IContainer? components = null;
        private PanelControl pnlUst;
        private LabelControl lblBaslik;
        private LabelControl lblAciklama;
        private GridControl gcSablonlar;
        private GridView gvSablonlar;
        private PanelControl pnlAlt;
        private SimpleButton btnSec;
        private SimpleButton btnYeni;
        private SimpleButton btnDuzenle;
        private SimpleButton btnVarsayilanYap;
        private SimpleButton btnKopyala;
        private SimpleButton btnOnizleme;
        private SimpleButton btnSil;
        private SimpleButton btnKlasorAc;
        private SimpleButton btnKapat;

        /// <summary>
        /// Grid row model. Columns bind to SablonAdi, Durum, GuncellenmeTarihi and DosyaAdi by name
        /// strings in InitializeComponent, so renaming one of these properties leaves its column
        /// empty. DosyaBoyutu is filled but has no column.
        /// </summary>
        public class SablonGorunumModel
        {
            public string DosyaAdi { get; set; } = string.Empty;
            public string SablonAdi { get; set; } = string.Empty;
            public bool VarsayilanMi { get; set; }
            /// <summary>
            /// Computed from the two fields below. For example, VarsayilanMi true with BelgeTuru
            /// "A5 Fatura" gives "★ Varsayılan (A5 Fatura)"; when VarsayilanMi is false it is just
            /// the type.
            /// </summary>
            public string Durum => VarsayilanMi ? $"★ Varsayılan ({BelgeTuru})" : BelgeTuru;
            public string BelgeTuru { get; set; } = "Fatura";
            public string GuncellenmeTarihi { get; set; } = string.Empty;
            public long DosyaBoyutu { get; set; }
        }

        /// <summary>
        /// Only OdaklanVarsayilana uses this, to ask which default to focus; a null argument
        /// becomes an empty string.
        /// </summary>
        private string _hedefFisTuru = "";
        public frmFisTasarimlari(bool isSelectionMode = false, string hedefFisTuru = "")
        {
            _isSelectionMode = isSelectionMode;
            _hedefFisTuru = hedefFisTuru ?? "";
            // Must come after the two assignments above, because the layout it builds depends on
            // _isSelectionMode.
            InitializeComponent();
        }

        /// <summary>
        /// Builds one popup menu whose items call the same handlers as the bottom buttons, so they
        /// share the same no-selection checks. It also subscribes to PopupMenuShowing, so it is
        /// meant to run once, from the Load handler.
        /// </summary>
        private void SetupContextMenu()
        {
            DevExpress.Utils.Menu.DXPopupMenu menu = new();

            // The first item follows the mode: select in selection mode, create otherwise.
            // Preview, copy and delete are added only in management mode, matching the bottom
            // panel.
            if (_isSelectionMode)
            {
                var selectPreviewItem = new DevExpress.Utils.Menu.DXMenuItem("Seç & Önizle [Enter]", (s, e) => BtnSec_Click(s, e));
                MenuIconHelper.SetIcon(selectPreviewItem, "preview");
                menu.Items.Add(selectPreviewItem);
            }
            else
            {
                var newItem = new DevExpress.Utils.Menu.DXMenuItem("Yeni Tasarım", (s, e) => BtnYeni_Click(s, e));
                MenuIconHelper.SetIcon(newItem, "add");
                menu.Items.Add(newItem);
            }

            var editItem = new DevExpress.Utils.Menu.DXMenuItem("Tasarımı Düzenle", (s, e) => BtnDuzenle_Click(s, e));
            MenuIconHelper.SetIcon(editItem, "edit");
            menu.Items.Add(editItem);

            var defaultItem = new DevExpress.Utils.Menu.DXMenuItem("Varsayılan Yap", (s, e) => BtnVarsayilanYap_Click(s, e));
            MenuIconHelper.SetIcon(defaultItem, "apply");
            menu.Items.Add(defaultItem);

            if (!_isSelectionMode)
            {
                var previewItem = new DevExpress.Utils.Menu.DXMenuItem("Örnek Önizleme", (s, e) => BtnOnizleme_Click(s, e));
                MenuIconHelper.SetIcon(previewItem, "preview");
                menu.Items.Add(previewItem);

                var copyItem = new DevExpress.Utils.Menu.DXMenuItem("Çoğalt", (s, e) => BtnKopyala_Click(s, e));
                MenuIconHelper.SetIcon(copyItem, "copy");
                menu.Items.Add(copyItem);

                var deleteItem = new DevExpress.Utils.Menu.DXMenuItem("Sil", (s, e) => BtnSil_Click(s, e))
                {
                    BeginGroup = true
                };
                MenuIconHelper.SetIcon(deleteItem, "delete");
                menu.Items.Add(deleteItem);
            }

            var openFolderItem = new DevExpress.Utils.Menu.DXMenuItem("Şablon Klasörünü Aç", (s, e) =>
            {
                // A failure to start Explorer is swallowed with no message.
                try { Process.Start("explorer.exe", RaporYardimcisi.RaporKlasoru); } catch { }
            })
            {
                BeginGroup = true
            };
            MenuIconHelper.SetIcon(openFolderItem, "open");
            menu.Items.Add(openFolderItem);

            // Sağ tık menüsünü liste üzerinde aktifleştir
            gvSablonlar.PopupMenuShowing += (s, e) =>
            {
                // The menu shows on rows and cells, and anywhere that is not a column header, such
                // as the empty area under the last row. Headers keep the grid's own column menu.
                // Setting Allow to false stops the grid's default menu from showing as well.
                if (e.HitInfo.InRow || e.HitInfo.InRowCell || !e.HitInfo.InColumn)
                {
                    e.Allow = false;
                    MenuIconHelper.ShowMenu(menu, DevExpress.LookAndFeel.UserLookAndFeel.Default, null, gcSablonlar, e.Point);
                }
            };
        }

        /// <summary>
        /// Scans the current rows, so it must run after Listele. It compares file names
        /// case-insensitively with the default for _hedefFisTuru. If no row matches, focus stays
        /// wherever the grid put it.
        /// </summary>
        private void OdaklanVarsayilana()
        {
            string target = RaporYardimcisi.GetVarsayilanSablonAdi(_hedefFisTuru);
            for (int i = 0; i < gvSablonlar.RowCount; i++)
            {
                if (gvSablonlar.GetRow(i) is SablonGorunumModel model &&
                    string.Equals(model.DosyaAdi, target, StringComparison.OrdinalIgnoreCase))
                {
                    gvSablonlar.FocusedRowHandle = i;
                    break;
                }
            }
        }

        /// <summary>
        /// First calls VarsayilanSablonlariOlustur(false), then reads the default with a null type.
        /// The star therefore marks that default, while OdaklanVarsayilana focuses the default for
        /// _hedefFisTuru, so the starred row and the focused row can differ.
        /// </summary>
        private void Listele()
        {
            RaporYardimcisi.VarsayilanSablonlariOlustur(false);
            var varsayilan = RaporYardimcisi.GetVarsayilanSablonAdi(null);
            var repxNames = RaporYardimcisi.GetSablonlar();

            var list = new List<SablonGorunumModel>();
            foreach (var name in repxNames)
            {
                var info = new FileInfo(Path.Combine(RaporYardimcisi.RaporKlasoru, name));
                bool isVarsayilan = string.Equals(name, varsayilan, StringComparison.OrdinalIgnoreCase);
                
                // The first matching rule wins, tested on the lower-cased file name.
                // "Termal_Dekont.repx" contains "dekont", so it becomes "Termal Dekont" before the
                // plain "termal" rule is reached. "Ozel_A5Fatura_yyyyMMdd.repx" fails every
                // earlier rule and hits "a5", giving "A5 Fatura". A name matching nothing stays
                // "Fatura".
                string bType = "Fatura";
                string lower = name.ToLowerInvariant();
                if (lower.Contains("dekont") || lower.Contains("makbuz"))
                {
                    bType = lower.Contains("termal") ? "Termal Dekont" : "A5 Dekont";
                }
                else if (lower.Contains("transfer"))
                {
                    bType = lower.Contains("termal") ? "Termal Transfer" : "Depo Transferi";
                }
                else if (lower.Contains("irsaliye"))
                {
                    bType = "Sevk İrsaliyesi";
                }
                else if (lower.Contains("teklif"))
                {
                    bType = "Fiyat Teklifi";
                }
                else if (lower.Contains("termal"))
                {
                    bType = "Termal Bilgi Fişi";
                }
                else if (lower.Contains("a5"))
                {
                    bType = "A5 Fatura";
                }

                // The display name drops the extension and turns underscores into spaces, so
                // "Ozel_Teklif.repx" shows as "Ozel Teklif". A file that no longer exists shows
                // "-" and size 0.
                list.Add(new SablonGorunumModel
                {
                    DosyaAdi = name,
                    SablonAdi = Path.GetFileNameWithoutExtension(name).Replace("_", " "),
                    VarsayilanMi = isVarsayilan,
                    BelgeTuru = bType,
                    GuncellenmeTarihi = info.Exists ? info.LastWriteTime.ToString("dd.MM.yyyy HH:mm") : "-",
                    DosyaBoyutu = info.Exists ? info.Length : 0
                });
            }

            // The default sorts first because true comes before false when sorting descending; the
            // rest are alphabetical by display name.
            gcSablonlar.DataSource = list.OrderByDescending(x => x.VarsayilanMi).ThenBy(x => x.SablonAdi).ToList();
        }

        /// <summary>
        /// A negative focused handle, such as an empty grid, yields null. Every action handler
        /// checks this before touching the file.
        /// </summary>
        private SablonGorunumModel? GetSecili()
        {
            int idx = gvSablonlar.FocusedRowHandle;
            if (idx >= 0)
                return gvSablonlar.GetRow(idx) as SablonGorunumModel;
            return null;
        }

        /// <summary>
        /// Reached from the button, the menu, a double-click, and from Enter with null arguments;
        /// sender and e are not used.
        /// </summary>
        private void BtnSec_Click(object? sender, EventArgs e)
        {
            var sel = GetSecili();
            if (sel == null)
            {
                XtraMessageBox.Show("Lütfen bir şablon seçin.", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            SecilenSablon = sel.DosyaAdi;
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Opens the designer owned by this form, then refreshes so a changed modification time
        /// shows as soon as the call returns.
        /// </summary>
        private void BtnDuzenle_Click(object? sender, EventArgs e)
        {
            var sel = GetSecili();
            if (sel == null)
            {
                XtraMessageBox.Show("Lütfen düzenlemek istediğiniz şablonu seçin.", "Seçim Yapılmadı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            RaporYardimcisi.TasarimciyiAc(sel.DosyaAdi, this);
            Listele();
        }

        /// <summary>
        /// Builds the "new template" dialog in code. The combo index drives both the suggested
        /// file-name prefix and the FisSablonTipi chosen on create, so both if-chains must stay in
        /// the same order as the item list.
        /// </summary>
        private void BtnYeni_Click(object? sender, EventArgs e)
        {
            using (XtraForm frm = new XtraForm())
            {
                frm.Text = "Yeni Fiş / Fatura Şablonu Oluştur";
                frm.ClientSize = new Size(460, 260);
                frm.StartPosition = FormStartPosition.CenterParent;
                frm.FormBorderStyle = FormBorderStyle.FixedDialog;
                frm.MaximizeBox = false;
                frm.MinimizeBox = false;

                var lblTip = new LabelControl { Text = "Belge / Tasarım Türü:", Location = new Point(20, 18), Parent = frm,
                    Font = new Font("Segoe UI", 9f, FontStyle.Bold) };
                var cmbTip = new ComboBoxEdit { Location = new Point(20, 38), Size = new Size(415, 24), Parent = frm };
                cmbTip.Properties.Items.AddRange(new object[] {
                    "A4 Standart Fatura (Tam Sayfa Satış / Alış)",
                    "80mm Termal Bilgi Fişi (Rulo / POS Fiş Yazıcıları)",
                    "A4 Sevk İrsaliyesi (Taşıyıcı ve Teslimat Alanlı)",
                    "A4 Fiyat Teklifi (Teklif Şartları ve Geçerlilik)",
                    "A5 Yarım Sayfa Fatura (Yatay Fatura)",
                    "A5 Cari İşlem / Tahsilat Dekontu (Yatay Dekont)",
                    "80mm Termal Tahsilat / Ödeme Dekontu (Termal Makbuz)",
                    "A4 Depolar Arası Sevk / Transfer Fişi (Depo Sevk Fişi)",
                    "80mm Termal Depo Transfer Fişi (Rulo Depo Fişi)"
                });
                cmbTip.SelectedIndex = 0;

                var lblAd = new LabelControl { Text = "Şablon Dosya Adı:", Location = new Point(20, 80), Parent = frm,
                    Font = new Font("Segoe UI", 9f, FontStyle.Bold) };
                var txtAd = new TextEdit { Location = new Point(20, 102), Size = new Size(415, 24), Parent = frm };
                // The suggestion carries today's date as yyyyMMdd. Any index change overwrites
                // whatever the user typed.
                txtAd.Text = "Ozel_Fatura_" + DateTime.Now.ToString("yyyyMMdd");

                cmbTip.SelectedIndexChanged += (s1, e1) =>
                {
                    if (cmbTip.SelectedIndex == 1)
                        txtAd.Text = "Ozel_Termal80mm_" + DateTime.Now.ToString("yyyyMMdd");
                    else if (cmbTip.SelectedIndex == 2)
                        txtAd.Text = "Ozel_Irsaliye_" + DateTime.Now.ToString("yyyyMMdd");
                    else if (cmbTip.SelectedIndex == 3)
                        txtAd.Text = "Ozel_Teklif_" + DateTime.Now.ToString("yyyyMMdd");
                    else if (cmbTip.SelectedIndex == 4)
                        txtAd.Text = "Ozel_A5Fatura_" + DateTime.Now.ToString("yyyyMMdd");
                    else if (cmbTip.SelectedIndex == 5)
                        txtAd.Text = "Ozel_Dekont_" + DateTime.Now.ToString("yyyyMMdd");
                    else if (cmbTip.SelectedIndex == 6)
                        txtAd.Text = "Ozel_TermalDekont_" + DateTime.Now.ToString("yyyyMMdd");
                    else if (cmbTip.SelectedIndex == 7)
                        txtAd.Text = "Ozel_DepoTransferA4_" + DateTime.Now.ToString("yyyyMMdd");
                    else if (cmbTip.SelectedIndex == 8)
                        txtAd.Text = "Ozel_TermalTransfer_" + DateTime.Now.ToString("yyyyMMdd");
                    else
                        txtAd.Text = "Ozel_Fatura_" + DateTime.Now.ToString("yyyyMMdd");
                };

                var btnOlustur = new SimpleButton { Text = "Oluştur ve Tasarımcıyı Aç", Location = new Point(195, 175), Size = new Size(240, 38), Parent = frm };
                btnOlustur.Appearance.Font = new Font("Segoe UI", 9f, FontStyle.Bold);
                btnOlustur.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/apply");
                btnOlustur.ImageOptions.SvgImageSize = new Size(16, 16);
                var btnIptal = new SimpleButton { Text = "İptal", Location = new Point(90, 175), Size = new Size(95, 38), Parent = frm };
                btnIptal.Click += (s2, e2) => frm.Close();

                btnOlustur.Click += (s2, e2) =>
                {
                    string ad = txtAd.Text.Trim();
                    if (string.IsNullOrEmpty(ad))
                    {
                        XtraMessageBox.Show("Lütfen geçerli bir şablon adı giriniz.", "Hata", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    // Adds the extension only when it is missing, so "Ozel_Teklif_x" becomes
                    // "Ozel_Teklif_x.repx". The check ignores case, so ".REPX" is kept as typed.
                    if (!ad.EndsWith(".repx", StringComparison.OrdinalIgnoreCase)) ad += ".repx";
                    // Index 0, or any index not listed below, falls back to A4Fatura.
                    FisSablonTipi tip = FisSablonTipi.A4Fatura;
                    if (cmbTip.SelectedIndex == 1) tip = FisSablonTipi.Termal80mm;
                    else if (cmbTip.SelectedIndex == 2) tip = FisSablonTipi.A4Irsaliye;
                    else if (cmbTip.SelectedIndex == 3) tip = FisSablonTipi.A4Teklif;
                    else if (cmbTip.SelectedIndex == 4) tip = FisSablonTipi.A5Fatura;
                    else if (cmbTip.SelectedIndex == 5) tip = FisSablonTipi.Dekont;
                    else if (cmbTip.SelectedIndex == 6) tip = FisSablonTipi.TermalDekont;
                    else if (cmbTip.SelectedIndex == 7) tip = FisSablonTipi.DepoTransferA4;
                    else if (cmbTip.SelectedIndex == 8) tip = FisSablonTipi.DepoTransferTermal;

                    // Creates the file, closes the small dialog, and refreshes so the new row
                    // exists. It then opens the designer and refreshes again to pick up any save.
                    RaporYardimcisi.YeniSablonOlustur(ad, tip);
                    frm.Close();
                    Listele();
                    RaporYardimcisi.TasarimciyiAc(ad, this);
                    Listele();
                };

                // Runs modally with this form as owner. The using block disposes the dialog and
                // its child controls when it returns.
                frm.ShowDialog(this);
            }
        }

        /// <summary>
        /// Passes only the file name, so this sets the single default read by Listele, not one per
        /// _hedefFisTuru. Listele then moves the row to the top.
        /// </summary>
        private void BtnVarsayilanYap_Click(object? sender, EventArgs e)
        {
            var sel = GetSecili();
            if (sel == null)
            {
                XtraMessageBox.Show("Lütfen varsayılan yapmak istediğiniz şablonu seçin.", "Seçim Yapılmadı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            RaporYardimcisi.SetVarsayilanSablonAdi(sel.DosyaAdi);
            Listele();
            XtraMessageBox.Show($"'{sel.SablonAdi}' varsayılan yazdırma şablonu olarak belirlendi.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void BtnOnizleme_Click(object? sender, EventArgs e)
        {
            var sel = GetSecili();
            if (sel == null)
            {
                XtraMessageBox.Show("Lütfen önizlemek istediğiniz şablonu seçin.", "Seçim Yapılmadı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Chooses the sample-data kind from the file name, and "Satış Faturası" covers
            // anything else. Both spellings of İrsaliye are tested because an ordinal ignore-case
            // comparison does not treat the dotted capital İ as I. For example,
            // "Termal_Dekont.repx" previews as "Cari İşlem Dekontu".
            string tur = "Satış Faturası";
            if (sel.DosyaAdi.IndexOf("Dekont", StringComparison.OrdinalIgnoreCase) >= 0)
                tur = "Cari İşlem Dekontu";
            else if (sel.DosyaAdi.IndexOf("Irsaliye", StringComparison.OrdinalIgnoreCase) >= 0 || sel.DosyaAdi.IndexOf("İrsaliye", StringComparison.OrdinalIgnoreCase) >= 0)
                tur = "Sevk İrsaliyesi";
            else if (sel.DosyaAdi.IndexOf("Teklif", StringComparison.OrdinalIgnoreCase) >= 0)
                tur = "Fiyat Teklifi";

            RaporYardimcisi.OnizlemeAc(sel.DosyaAdi, RaporYardimcisi.GetOrnekVeri(tur), this);
        }

        /// <summary>
        /// Returns silently with no selection. The new name is "&lt;name&gt;_Kopya.repx", then
        /// "_Kopya2", "_Kopya3" and so on until free. If Fatura_Kopya.repx exists, the copy is
        /// Fatura_Kopya2.repx. The copy always gets a .repx extension.
        /// </summary>
        private void BtnKopyala_Click(object? sender, EventArgs e)
        {
            var sel = GetSecili();
            if (sel == null) return;

            string srcPath = Path.Combine(RaporYardimcisi.RaporKlasoru, sel.DosyaAdi);
            string baseName = Path.GetFileNameWithoutExtension(sel.DosyaAdi) + "_Kopya.repx";
            string destPath = Path.Combine(RaporYardimcisi.RaporKlasoru, baseName);
            
            int counter = 2;
            while (File.Exists(destPath))
            {
                baseName = Path.GetFileNameWithoutExtension(sel.DosyaAdi) + $"_Kopya{counter}.repx";
                destPath = Path.Combine(RaporYardimcisi.RaporKlasoru, baseName);
                counter++;
            }

            try
            {
                // Called without overwrite, so if the chosen name has appeared since the check,
                // this throws and the catch below reports it.
                File.Copy(srcPath, destPath);
                Listele();
                XtraMessageBox.Show($"Şablon '{baseName}' adıyla başarıyla çoğaltıldı.", "Başarılı", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show("Kopyalama sırasında hata: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Deletes after a Yes confirmation. If the file was the default, the first name from
        /// GetSablonlar becomes the new default. When no templates remain, the default setting is
        /// left as it was.
        /// </summary>
        private void BtnSil_Click(object? sender, EventArgs e)
        {
            var sel = GetSecili();
            if (sel == null) return;

            if (XtraMessageBox.Show($"'{sel.SablonAdi}' şablonunu silmek istediğinize emin misiniz?", "Şablon Silme Onayı", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                try
                {
                    string path = Path.Combine(RaporYardimcisi.RaporKlasoru, sel.DosyaAdi);
                    if (File.Exists(path))
                        File.Delete(path);
                    
                    if (sel.VarsayilanMi)
                    {
                        var repxNames = RaporYardimcisi.GetSablonlar();
                        if (repxNames.Count > 0) RaporYardimcisi.SetVarsayilanSablonAdi(repxNames[0]);
                    }
                    Listele();
                    XtraMessageBox.Show("Şablon silindi.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                catch (Exception ex)
                {
                    XtraMessageBox.Show("Silme sırasında hata: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Escape cancels in both modes. Enter selects only in selection mode and returns true, so
        /// the key does not also reach the grid. In management mode Enter passes through to the
        /// base handling.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                DialogResult = DialogResult.Cancel;
                Close();
                return true;
            }
            if (_isSelectionMode && keyData == Keys.Enter)
            {
                // Null arguments are fine here because BtnSec_Click never reads them.
                BtnSec_Click(null, null);
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Disposes the optional component container, then lets the base form dispose the child
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the whole layout by hand, with captions and buttons depending on
        /// _isSelectionMode. The grid is added to Controls before the two docked panels, so it
        /// docks last and fills the space between them. Grid columns bind by property-name strings
        /// of SablonGorunumModel. The Load handler runs SetupContextMenu, Listele and
        /// OdaklanVarsayilana in that order, because focusing needs rows and the menu needs the
        /// grid.
        /// </summary>
        private void InitializeComponent()
        {
            pnlUst = new PanelControl();
            lblBaslik = new LabelControl();
            lblAciklama = new LabelControl();
            gcSablonlar = new GridControl();
            gvSablonlar = new GridView();
            pnlAlt = new PanelControl();
            btnSec = new SimpleButton();
            btnYeni = new SimpleButton();
            btnDuzenle = new SimpleButton();
            btnVarsayilanYap = new SimpleButton();
            btnKopyala = new SimpleButton();
            btnOnizleme = new SimpleButton();
            btnSil = new SimpleButton();
            btnKlasorAc = new SimpleButton();
            btnKapat = new SimpleButton();
            ((System.ComponentModel.ISupportInitialize)pnlUst).BeginInit();
            pnlUst.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)gcSablonlar).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gvSablonlar).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pnlAlt).BeginInit();
            pnlAlt.SuspendLayout();
            SuspendLayout();

            pnlUst.Dock = DockStyle.Top;
            pnlUst.Height = 65;
            pnlUst.Controls.Add(lblBaslik);
            pnlUst.Controls.Add(lblAciklama);

            lblBaslik.Text = _isSelectionMode ? "Yazdırılacak Şablonu Seçin (DevExpress XtraReport)" : "Fiş & Fatura Şablon Tasarımları (DevExpress XtraReport)";
            lblBaslik.Font = new Font("Segoe UI", 11.5f, FontStyle.Bold);
            lblBaslik.Location = new Point(14, 10);

            lblAciklama.Text = _isSelectionMode
                ? "Lütfen yazdırmak veya önizlemek istediğiniz şablonu seçip 'Seç & Önizle' butonuna tıklayın."
                : "Crystal Reports tarzı veritabanı tablo ağacı (Firma, Cari, Belge, Finansal Toplamlar, Depo Transfer, Dekont, Kalemler) desteklenmektedir. Tasarımcıda Alan Listesi üzerinden sürükle-bırak ile şablonlarınızı özelleştirebilirsiniz.";
            lblAciklama.Font = new Font("Segoe UI", 9f);
            lblAciklama.Appearance.ForeColor = Color.Gray;
            lblAciklama.Location = new Point(14, 36);

            gcSablonlar.Dock = DockStyle.Fill;
            gcSablonlar.MainView = gvSablonlar;
            gvSablonlar.GridControl = gcSablonlar;
            gvSablonlar.OptionsView.ShowGroupPanel = false;
            gvSablonlar.OptionsBehavior.Editable = false;
            gvSablonlar.RowHeight = 28;
            gvSablonlar.Appearance.HeaderPanel.Font = new Font("Segoe UI", 9f, FontStyle.Bold);
            gvSablonlar.Appearance.Row.Font = new Font("Segoe UI", 9.5f);
            gvSablonlar.DoubleClick += (s, e) =>
            {
                if (_isSelectionMode)
                    BtnSec_Click(s, e);
                else
                    BtnDuzenle_Click(s, e);
            };

            pnlAlt.Dock = DockStyle.Bottom;
            pnlAlt.Height = 52;

            _ = DevExpress.Images.ImageResourceCache.Default;

            if (_isSelectionMode)
            {
                btnSec.Text = "Seç & Önizle [Enter]";
                btnSec.Dock = DockStyle.Left;
                btnSec.Width = 160;
                btnSec.Appearance.Font = new Font("Segoe UI", 9.5f, FontStyle.Bold);
                btnSec.Appearance.ForeColor = Color.FromArgb(0, 100, 0);
                btnSec.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("print/preview");
                btnSec.ImageOptions.SvgImageSize = new Size(16, 16);
                btnSec.Click += BtnSec_Click;
                pnlAlt.Controls.Add(btnSec);

                btnDuzenle.Text = "Tasarımı Düzenle";
                btnDuzenle.Dock = DockStyle.Left;
                btnDuzenle.Width = 135;
                btnDuzenle.Appearance.Font = new Font("Segoe UI", 9f);
                btnDuzenle.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/edit");
                btnDuzenle.ImageOptions.SvgImageSize = new Size(16, 16);
                btnDuzenle.Click += BtnDuzenle_Click;
                pnlAlt.Controls.Add(btnDuzenle);

                btnVarsayilanYap.Text = "Varsayılan Yap";
                btnVarsayilanYap.Dock = DockStyle.Left;
                btnVarsayilanYap.Width = 125;
                btnVarsayilanYap.Appearance.Font = new Font("Segoe UI", 9f);
                btnVarsayilanYap.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("icon%20builder/security_customrule");
                btnVarsayilanYap.ImageOptions.SvgImageSize = new Size(16, 16);
                btnVarsayilanYap.Click += BtnVarsayilanYap_Click;
                pnlAlt.Controls.Add(btnVarsayilanYap);
            }
            else
            {
                btnYeni.Text = "Yeni Tasarım";
                btnYeni.Dock = DockStyle.Left;
                btnYeni.Width = 120;
                btnYeni.Appearance.Font = new Font("Segoe UI", 9f, FontStyle.Bold);
                btnYeni.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/add");
                btnYeni.ImageOptions.SvgImageSize = new Size(16, 16);
                btnYeni.Click += BtnYeni_Click;
                pnlAlt.Controls.Add(btnYeni);

                btnDuzenle.Text = "Tasarımı Düzenle";
                btnDuzenle.Dock = DockStyle.Left;
                btnDuzenle.Width = 140;
                btnDuzenle.Appearance.Font = new Font("Segoe UI", 9f, FontStyle.Bold);
                btnDuzenle.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/edit");
                btnDuzenle.ImageOptions.SvgImageSize = new Size(16, 16);
                btnDuzenle.Click += BtnDuzenle_Click;
                pnlAlt.Controls.Add(btnDuzenle);

                btnVarsayilanYap.Text = "Varsayılan Yap";
                btnVarsayilanYap.Dock = DockStyle.Left;
                btnVarsayilanYap.Width = 130;
                btnVarsayilanYap.Appearance.Font = new Font("Segoe UI", 9f);
                btnVarsayilanYap.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("icon%20builder/security_customrule");
                btnVarsayilanYap.ImageOptions.SvgImageSize = new Size(16, 16);
                btnVarsayilanYap.Click += BtnVarsayilanYap_Click;
                pnlAlt.Controls.Add(btnVarsayilanYap);

                btnOnizleme.Text = "Örnek Önizleme";
                btnOnizleme.Dock = DockStyle.Left;
                btnOnizleme.Width = 135;
                btnOnizleme.Appearance.Font = new Font("Segoe UI", 9f);
                btnOnizleme.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("print/preview");
                btnOnizleme.ImageOptions.SvgImageSize = new Size(16, 16);
                btnOnizleme.Click += BtnOnizleme_Click;
                pnlAlt.Controls.Add(btnOnizleme);

                btnKopyala.Text = "Çoğalt";
                btnKopyala.Dock = DockStyle.Left;
                btnKopyala.Width = 90;
                btnKopyala.Appearance.Font = new Font("Segoe UI", 9f);
                btnKopyala.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("edit/copy");
                btnKopyala.ImageOptions.SvgImageSize = new Size(16, 16);
                btnKopyala.Click += BtnKopyala_Click;
                pnlAlt.Controls.Add(btnKopyala);

                btnSil.Text = "Sil";
                btnSil.Dock = DockStyle.Left;
                btnSil.Width = 80;
                btnSil.Appearance.Font = new Font("Segoe UI", 9f);
                btnSil.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/delete");
                btnSil.ImageOptions.SvgImageSize = new Size(16, 16);
                btnSil.Click += BtnSil_Click;
                pnlAlt.Controls.Add(btnSil);
            }

            btnKapat.Text = _isSelectionMode ? "İptal [Esc]" : "Kapat";
            btnKapat.Dock = DockStyle.Right;
            btnKapat.Width = 100;
            btnKapat.Appearance.Font = new Font("Segoe UI", 9f);
            btnKapat.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/cancel");
            btnKapat.ImageOptions.SvgImageSize = new Size(16, 16);
            btnKapat.Click += (s, e) =>
            {
                DialogResult = DialogResult.Cancel;
                Close();
            };
            pnlAlt.Controls.Add(btnKapat);

            GridColumn colSablonAdi = gvSablonlar.Columns.AddField("SablonAdi");
            colSablonAdi.Caption = "Şablon Adı";
            colSablonAdi.Visible = true;
            colSablonAdi.Width = 240;

            GridColumn colDurum = gvSablonlar.Columns.AddField("Durum");
            colDurum.Caption = "Varsayılan / Tip";
            colDurum.Visible = true;
            colDurum.Width = 140;

            GridColumn colTarih = gvSablonlar.Columns.AddField("GuncellenmeTarihi");
            colTarih.Caption = "Son Değiştirme";
            colTarih.Visible = true;
            colTarih.Width = 140;

            GridColumn colDosyaAdi = gvSablonlar.Columns.AddField("DosyaAdi");
            colDosyaAdi.Caption = "Dosya Adı";
            colDosyaAdi.Visible = true;
            colDosyaAdi.Width = 200;

            ClientSize = new Size(860, 480);
            StartPosition = FormStartPosition.CenterParent;
            Text = _isSelectionMode ? "Şablon Seçimi - VELRELOR" : "Fiş & Fatura Tasarım Yönetimi";
            Controls.Add(gcSablonlar);
            Controls.Add(pnlAlt);
            Controls.Add(pnlUst);

            ((System.ComponentModel.ISupportInitialize)pnlUst).EndInit();
            pnlUst.ResumeLayout(false);
            pnlUst.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)gcSablonlar).EndInit();
            ((System.ComponentModel.ISupportInitialize)gvSablonlar).EndInit();
            ((System.ComponentModel.ISupportInitialize)pnlAlt).EndInit();
            pnlAlt.ResumeLayout(false);
            ResumeLayout(false);

            Load += (s, e) =>
            {
                SetupContextMenu();
                Listele();
                OdaklanVarsayilana();
            };
        }
    }
}
