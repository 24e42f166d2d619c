/*
 * Lists the barcode and label report templates (.repx files) from the template folder in a grid
 * and lets the user create, edit in the visual designer, make default, preview with sample data,
 * duplicate and delete them. All file and settings work goes through BarkodRaporYardimcisi. The
 * form's only state is the grid's data source, which Listele rebuilds from disk after each change
 * the form makes. Bottom buttons, the grid double-click and the context menu all call the same
 * click handlers, and each handler reads the focused row through GetSecili. On load the columns
 * and menu are set up before the first Listele, and the saved layout is restored last.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using DevExpress.LookAndFeel;
using DevExpress.Images;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace LORBETOR._4
{
    public partial class frmBarkodTasarimlari : XtraForm
    {
        public frmBarkodTasarimlari()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Order matters: the columns must exist before Listele binds data to them. RestoreLayout
        /// runs last, so whatever it applies targets the columns and rows already in place.
        /// </summary>
        private void FrmBarkodTasarimlari_Load(object sender, EventArgs e)
        {
            SetupGridColumns();
            SetupContextMenu();
            Listele();
            GridLayoutHelper.RestoreLayout(gvSablonlar, this.Name, "gvSablonlar");
        }

        private void SetupGridColumns()
        {
            // Clearing first leaves the four field-bound columns below as the whole column set, so
            // the model's VarsayilanMi and DosyaBoyutu properties get no column of their own.
            gvSablonlar.Columns.Clear();
            
            var colAd = gvSablonlar.Columns.AddVisible("SablonAdi", "Şablon Adı");
            colAd.Width = 260;
            
            // Durum is a computed property on SablonGorunumModel, so this column shows text
            // derived from VarsayilanMi rather than a stored value.
            var colVarsayilan = gvSablonlar.Columns.AddVisible("Durum", "Varsayılan / Tip");
            colVarsayilan.Width = 160;
            
            var colTarih = gvSablonlar.Columns.AddVisible("GuncellenmeTarihi", "Son Değiştirme");
            colTarih.Width = 160;
            
            var colDosya = gvSablonlar.Columns.AddVisible("DosyaAdi", "Dosya Adı");
            colDosya.Width = 220;

            // Varsayılan şablonu Bold ve Koyu Yeşil yap
            gvSablonlar.CustomDrawCell += (s, e) =>
            {
                // Negative handles belong to group, filter or new-item rows, which have no
                // SablonGorunumModel behind them.
                if (e.RowHandle < 0) return;
                var model = gvSablonlar.GetRow(e.RowHandle) as SablonGorunumModel;
                if (model != null && model.VarsayilanMi)
                {
                    // A bold copy of the cell's current font keeps the face and size set on the
                    // view's row appearance (Segoe UI 9.5) and changes only the style.
                    e.Appearance.Font = new Font(e.Appearance.Font, FontStyle.Bold);
                    e.Appearance.ForeColor = Color.DarkGreen;
                }
            };
        }

        private void SetupContextMenu()
        {
            var menu = new DXPopupMenu();
            var imgCache = DevExpress.Images.ImageResourceCache.Default;
            
            // Menu items call the same handlers as the buttons, so they act on the focused row.
            // Their sender is the menu item, which the handlers ignore.
            var itemDuzenle = new DXMenuItem("Tasarımı Düzenle (Görsel Tasarımcı)", (s, e) => BtnDuzenle_Click(s, e));
            var itemVarsayilan = new DXMenuItem("Varsayılan Yap", (s, e) => BtnVarsayilanYap_Click(s, e));
            var itemOnizleme = new DXMenuItem("Örnek Önizleme", (s, e) => BtnOnizleme_Click(s, e));
            var itemKopyala = new DXMenuItem("Çoğalt", (s, e) => BtnKopyala_Click(s, e));
            var itemSil = new DXMenuItem("Sil", (s, e) => BtnSil_Click(s, e));
            var itemAc = new DXMenuItem("Şablon Klasörünü Aç", (s, e) =>
            {
                // Opens the template folder in Explorer. Any exception from starting the process
                // is swallowed, so the item then does nothing visible.
                try { System.Diagnostics.Process.Start("explorer.exe", BarkodRaporYardimcisi.BarkodSablonKlasoru); }
                catch { }
            });

            // Icons are only assigned when the default image cache is available; the icons
            // themselves come from MenuIconHelper.
            if (imgCache != null)
            {
                itemDuzenle.SvgImage = MenuIconHelper.GetSvgImage("actions/edit");
                itemVarsayilan.SvgImage = MenuIconHelper.GetSvgImage("icon%20builder/security_customrule");
                itemOnizleme.SvgImage = MenuIconHelper.GetSvgImage("print/preview");
                itemKopyala.SvgImage = MenuIconHelper.GetSvgImage("edit/copy");
                itemSil.SvgImage = MenuIconHelper.GetSvgImage("actions/delete");
                itemAc.SvgImage = MenuIconHelper.GetSvgImage("actions/open");
            }
            
            menu.Items.Add(itemDuzenle);
            menu.Items.Add(itemVarsayilan);
            menu.Items.Add(itemOnizleme);
            menu.Items.Add(itemKopyala);
            menu.Items.Add(itemSil);
            menu.Items.Add(itemAc);
            
            gvSablonlar.PopupMenuShowing += (s, e) =>
            {
                // The custom menu shows for right-clicks on rows, on cells, or anywhere outside
                // the column headers. Setting Allow to false suppresses the grid's built-in menu
                // there, while header clicks keep it.
                if (e.HitInfo.InRow || e.HitInfo.InRowCell || !e.HitInfo.InColumn)
                {
                    e.Allow = false;
                    MenuIconHelper.ShowMenu(menu, DevExpress.LookAndFeel.UserLookAndFeel.Default, null, gcSablonlar, e.Point);
                }
            };
        }

        private void Listele()
        {
            // Runs before the folder is read, on each refresh, so the listing below includes
            // whatever this call creates.
            BarkodRaporYardimcisi.VarsayilanSablonlariOlustur();
            
            // Each file name is compared with this case-insensitively, so "Etiket.repx" matches
            // "etiket.REPX". If nothing matches, no row is marked default.
            string varsayilanAdi = BarkodRaporYardimcisi.GetVarsayilanSablonAdi();
            var rawList = BarkodRaporYardimcisi.GetSablonlar();
            
            var list = new List<SablonGorunumModel>();
            foreach (var f in rawList)
            {
                // If a listed file is gone by the time it is checked here, its row shows "-" as
                // the date and 0 as the size instead of failing.
                var fi = new FileInfo(Path.Combine(BarkodRaporYardimcisi.BarkodSablonKlasoru, f));
                bool isVarsayilan = string.Equals(f, varsayilanAdi, StringComparison.OrdinalIgnoreCase);
                
                // The display name drops the extension and turns underscores into spaces, e.g.
                // "TekSutun_40x50mm.repx" becomes "TekSutun 40x50mm", while DosyaAdi keeps the
                // real file name for later helper calls.
                list.Add(new SablonGorunumModel
                {
                    DosyaAdi = f,
                    SablonAdi = Path.GetFileNameWithoutExtension(f).Replace("_", " "),
                    VarsayilanMi = isVarsayilan,
                    GuncellenmeTarihi = fi.Exists ? fi.LastWriteTime.ToString("dd.MM.yyyy HH:mm") : "-",
                    DosyaBoyutu = fi.Exists ? fi.Length : 0
                });
            }
            
            // Descending on a bool puts true first, so the default template sits at the top and
            // the rest follow alphabetically by display name.
            gcSablonlar.DataSource = list.OrderByDescending(x => x.VarsayilanMi).ThenBy(x => x.SablonAdi).ToList();
        }

        /// <summary>
        /// Returns null when no row is focused or the focused handle is negative. Callers treat
        /// null as "no selection"; only BtnDuzenle_Click warns about it, and the others simply
        /// return.
        /// </summary>
        private SablonGorunumModel GetSecili()
        {
            int h = gvSablonlar.FocusedRowHandle;
            if (h >= 0) return gvSablonlar.GetRow(h) as SablonGorunumModel;
            return null;
        }

        private void BtnDuzenle_Click(object sender, EventArgs e)
        {
            var model = GetSecili();
            if (model == null)
            {
                XtraMessageBox.Show("Lütfen düzenlemek istediğiniz şablonu seçin.", "Seçim Yapılmadı", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return;
            }
            
            // Görsel XtraReport Tasarımcısını aç
            BarkodRaporYardimcisi.TasarimciyiAc(model.DosyaAdi);
            // Relisted right after the designer call, so the grid reflects any file change written
            // by then, such as a new modification date.
            Listele();
        }

        private void BtnYeni_Click(object sender, EventArgs e)
        {
            // The dialog is built in code. The using block disposes the form, and with it the
            // child controls whose Parent is set to it.
            using (var frm = new XtraForm())
            {
                frm.Text = "Yeni Barkod / Etiket Şablonu Oluştur";
                frm.ClientSize = new Size(460, 360);
                frm.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
                frm.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
                frm.MaximizeBox = false;
                frm.MinimizeBox = false;

                var lblBoyut = new LabelControl { Text = "Hazır Ölçü / Şablon Seçimi:", Location = new Point(20, 18), Parent = frm, Font = new Font("Segoe UI", 9f, FontStyle.Bold) };
                var cmbBoyut = new ComboBoxEdit { Location = new Point(20, 38), Size = new Size(415, 24), Parent = frm };
                cmbBoyut.Properties.Items.AddRange(new object[]
                {
                    "50 x 30 mm (Standart Ürün Barkodu)",
                    "40 x 50 mm (Tek Sütun Dikey Ürün / Fiyat Etiketi)",
                    "25 x 50 mm (Tek Sütun Dar / Dikey Etiket)",
                    "50 x 40 mm (Yatay Ürün / Raf Etiketi)",
                    "50 x 25 mm (Yatay Dar Etiket)",
                    "60 x 40 mm (Geniş Ürün / Raf Etiketi)",
                    "40 x 20 mm (Küçük Kozmetik / Takı Etiketi)",
                    "80 x 50 mm (Koli / Kutu Etiketi)",
                    "100 x 50 mm (Kargo / Sevkiyat Etiketi)",
                    "50 x 30 mm Karekod (2D QR Kod)",
                    "Özel Ölçü (Kullanıcı Tanımlı Genişlik x Yükseklik)"
                });
                // This is set before the SelectedIndexChanged handler is attached further down, so
                // the handler does not run here. The spin values 40 and 50 and the name
                // "TekSutun_40x50mm" are therefore set by hand below to match item 1.
                cmbBoyut.SelectedIndex = 1; // Standart dikey tek sütun

                var lblGen = new LabelControl { Text = "Genişlik (mm):", Location = new Point(20, 75), Parent = frm };
                var spnGen = new SpinEdit { Location = new Point(20, 95), Size = new Size(130, 24), Parent = frm };
                // Both sizes are whole millimetres from 10 to 300.
                spnGen.Properties.MinValue = 10; spnGen.Properties.MaxValue = 300; spnGen.Properties.IsFloatValue = false; spnGen.EditValue = 40;

                var lblYuk = new LabelControl { Text = "Yükseklik (mm):", Location = new Point(165, 75), Parent = frm };
                var spnYuk = new SpinEdit { Location = new Point(165, 95), Size = new Size(130, 24), Parent = frm };
                spnYuk.Properties.MinValue = 10; spnYuk.Properties.MaxValue = 300; spnYuk.Properties.IsFloatValue = false; spnYuk.EditValue = 50;

                var chkQr = new CheckEdit { Text = "2D Karekod (QR Code)", Location = new Point(310, 95), Parent = frm };

                var lblAd = new LabelControl { Text = "Şablon Adı:", Location = new Point(20, 135), Parent = frm, Font = new Font("Segoe UI", 9f, FontStyle.Bold) };
                var txtAd = new TextEdit { Location = new Point(20, 155), Size = new Size(415, 24), Parent = frm, Text = "TekSutun_40x50mm" };

                var lblInfo = new LabelControl 
                { 
                    Text = "💡 Not: Tek sütun rulo yazıcılarda (Argox, Zebra, Xprinter vb.) Windows Yazıcı Tercihlerinden de aynı etiket ölçüsünü tanımlayınız.", 
                    Location = new Point(20, 195), 
                    Size = new Size(415, 45), 
                    Parent = frm 
                };
                lblInfo.Appearance.ForeColor = Color.DarkSlateGray;
                lblInfo.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
                lblInfo.AutoSizeMode = LabelAutoSizeMode.Horizontal;

                // Each preset index sets width, height, QR flag and a suggested name. For example,
                // item 7 gives 80 x 50, clears QR and names the template "Koli_80x50mm". Index 10
                // keeps the current sizes and only rebuilds the name.
                cmbBoyut.SelectedIndexChanged += (s, ev) =>
                {
                    switch (cmbBoyut.SelectedIndex)
                    {
                        case 0: spnGen.Value = 50; spnYuk.Value = 30; chkQr.Checked = false; txtAd.Text = "Standart_50x30mm"; break;
                        case 1: spnGen.Value = 40; spnYuk.Value = 50; chkQr.Checked = false; txtAd.Text = "TekSutun_40x50mm"; break;
                        case 2: spnGen.Value = 25; spnYuk.Value = 50; chkQr.Checked = false; txtAd.Text = "TekSutun_25x50mm"; break;
                        case 3: spnGen.Value = 50; spnYuk.Value = 40; chkQr.Checked = false; txtAd.Text = "TekSutun_50x40mm"; break;
                        case 4: spnGen.Value = 50; spnYuk.Value = 25; chkQr.Checked = false; txtAd.Text = "TekSutun_50x25mm"; break;
                        case 5: spnGen.Value = 60; spnYuk.Value = 40; chkQr.Checked = false; txtAd.Text = "Standart_60x40mm"; break;
                        case 6: spnGen.Value = 40; spnYuk.Value = 20; chkQr.Checked = false; txtAd.Text = "Kucuk_40x20mm"; break;
                        case 7: spnGen.Value = 80; spnYuk.Value = 50; chkQr.Checked = false; txtAd.Text = "Koli_80x50mm"; break;
                        case 8: spnGen.Value = 100; spnYuk.Value = 50; chkQr.Checked = false; txtAd.Text = "Kargo_100x50mm"; break;
                        case 9: spnGen.Value = 50; spnYuk.Value = 30; chkQr.Checked = true; txtAd.Text = "Karekod_50x30mm"; break;
                        // Example: with 70 and 45 this gives "Ozel_70x45mm". Presets 0–9 also
                        // change the spin values, but the ValueChanged handlers below only rename
                        // while index 10 is selected, so a preset's name is not overwritten.
                        case 10: txtAd.Text = $"Ozel_{spnGen.Value}x{spnYuk.Value}mm"; break;
                    }
                };

                // Keeps the custom name in step with the sizes while "Özel Ölçü" is selected.
                // Editing the sizes under a preset leaves the preset's name unchanged.
                spnGen.ValueChanged += (s, ev) =>
                {
                    if (cmbBoyut.SelectedIndex == 10) txtAd.Text = $"Ozel_{spnGen.Value}x{spnYuk.Value}mm";
                };
                spnYuk.ValueChanged += (s, ev) =>
                {
                    if (cmbBoyut.SelectedIndex == 10) txtAd.Text = $"Ozel_{spnGen.Value}x{spnYuk.Value}mm";
                };

                var btnOlustur = new SimpleButton { Text = "Oluştur ve Görsel Tasarımcıyı Aç", Location = new Point(190, 260), Size = new Size(245, 38), Parent = frm };
                btnOlustur.Appearance.Font = new Font("Segoe UI", 9.5f, FontStyle.Bold);
                
                var imgCache = DevExpress.Images.ImageResourceCache.Default;
                if (imgCache != null)
                {
                    btnOlustur.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/add");
                    btnOlustur.ImageOptions.SvgImageSize = new Size(18, 18);
                }

                btnOlustur.Click += (s, ev) =>
                {
                    // A blank name only shows a warning and keeps the dialog open. Otherwise
                    // spaces become underscores and ".repx" is appended unless already present in
                    // any case: "Raf Etiketi" becomes "Raf_Etiketi.repx".
                    string v = txtAd.Text.Trim();
                    if (string.IsNullOrEmpty(v)) { XtraMessageBox.Show("Lütfen şablon için bir ad belirleyin.", "Uyarı", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning); return; }
                    v = v.Replace(" ", "_");
                    if (!v.EndsWith(".repx", StringComparison.OrdinalIgnoreCase)) v += ".repx";
                    
                    // IsFloatValue is false, so the decimals hold whole millimetres and convert to
                    // int without a fractional part.
                    int g = Convert.ToInt32(spnGen.Value);
                    int y = Convert.ToInt32(spnYuk.Value);
                    bool qr = chkQr.Checked;
                    
                    // The file is created at the chosen size before the designer is opened, so the
                    // designer receives an existing template.
                    LORBETOR._4.BarkodRaporYardimcisi.YeniSablonOlustur(v, g, y, qr);
                    
                    // Setting DialogResult makes ShowDialog below return OK, so the list is
                    // refreshed. ShowDialog only returns after this handler finishes, though,
                    // including the designer call that follows Close.
                    frm.DialogResult = System.Windows.Forms.DialogResult.OK;
                    frm.Close();
                    
                    // Hemen açarken tasarımcıyı başlat
                    LORBETOR._4.BarkodRaporYardimcisi.TasarimciyiAc(v);
                };

                // Closing by the title bar returns Cancel, so nothing is created and the list is
                // not reloaded.
                if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    Listele();
                }
            }
        }

        private void BtnVarsayilanYap_Click(object sender, EventArgs e)
        {
            var model = GetSecili();
            if (model == null) return;
            
            // The list is reloaded before the message box, so the new default is already bold,
            // green and at the top while the message is shown.
            BarkodRaporYardimcisi.SetVarsayilanSablonAdi(model.DosyaAdi);
            Listele();
            XtraMessageBox.Show($"'{model.SablonAdi}' varsayılan barkod yazdırma şablonu olarak belirlendi.", "Varsayılan Ayarlandı", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
        }

        private void BtnOnizleme_Click(object sender, EventArgs e)
        {
            var model = GetSecili();
            if (model == null) return;
            
            var ornekVeri = BarkodRaporYardimcisi.GetOrnekVeri();
            // The preview gets the helper's sample data rather than real records, and this form is
            // passed as its owner.
            BarkodRaporYardimcisi.OnizlemeAc(model.DosyaAdi, ornekVeri, this);
        }

        private void BtnKopyala_Click(object sender, EventArgs e)
        {
            var model = GetSecili();
            if (model == null) return;
            
            string eski = Path.Combine(BarkodRaporYardimcisi.BarkodSablonKlasoru, model.DosyaAdi);
            // The copy name is the source name plus "_Kopya" with a .repx extension, e.g.
            // "Koli_80x50mm.repx" becomes "Koli_80x50mm_Kopya.repx". Duplicating a copy gives
            // "_Kopya_Kopya".
            string yeniAd = Path.GetFileNameWithoutExtension(model.DosyaAdi) + "_Kopya.repx";
            string yeni = Path.Combine(BarkodRaporYardimcisi.BarkodSablonKlasoru, yeniAd);
            
            try
            {
                // Overwrite is true, so duplicating the same template again replaces the earlier
                // copy without asking.
                File.Copy(eski, yeni, true);
                Listele();
                XtraMessageBox.Show($"Şablon çoğaltıldı: '{yeniAd}'", "Başarılı", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show("Kopyalama sırasında hata: " + ex.Message, "Hata", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        private void BtnSil_Click(object sender, EventArgs e)
        {
            var model = GetSecili();
            if (model == null) return;
            
            // Blocks deletion when the grid shows one row or fewer, so the last listed template
            // cannot be removed from here.
            if (gvSablonlar.RowCount <= 1)
            {
                XtraMessageBox.Show("Sistemde en az 1 adet barkod şablonu bulunmalıdır. Son şablon silinemez.", "Uyarı", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return;
            }
            
            if (XtraMessageBox.Show($"'{model.SablonAdi}' isimli şablonu silmek istediğinize emin misiniz?", "Şablon Silme Onayı", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
            {
                try
                {
                    string p = Path.Combine(BarkodRaporYardimcisi.BarkodSablonKlasoru, model.DosyaAdi);
                    // A file that is already missing is skipped silently; the default handover and
                    // relisting still run.
                    if (File.Exists(p)) File.Delete(p);
                    
                    // Eğer silinen varsayılan şablon ise, yerini bir başkasına devret
                    if (model.VarsayilanMi)
                    {
                        // The list is read again after the delete, so the removed file is not in
                        // it. The first name returned becomes the new default, and if none remain
                        // the setting is left as it was.
                        var kalanlar = BarkodRaporYardimcisi.GetSablonlar();
                        if (kalanlar.Count > 0)
                        {
                            BarkodRaporYardimcisi.SetVarsayilanSablonAdi(kalanlar[0]);
                        }
                    }
                    
                    Listele();
                }
                catch (Exception ex)
                {
                    XtraMessageBox.Show("Şablon silinirken hata: " + ex.Message, "Hata", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// The row type bound to the grid. DosyaAdi is the real file name passed to every helper
        /// and file call; SablonAdi is only for display and messages.
        /// </summary>
        public class SablonGorunumModel
        {
            public string DosyaAdi { get; set; } = string.Empty;
            public string SablonAdi { get; set; } = string.Empty;
            public bool VarsayilanMi { get; set; }
            public string GuncellenmeTarihi { get; set; } = string.Empty;
            /// <summary>
            /// Filled by Listele but not shown in any column.
            /// </summary>
            public long DosyaBoyutu { get; set; }
            /// <summary>
            /// Drives the "Varsayılan / Tip" column; the text follows VarsayilanMi.
            /// </summary>
            public string Durum => VarsayilanMi ? "★ Varsayılan Şablon" : "Özel Şablon";
        }
    }
}
