using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace LORBETOR._4
{
    public partial class frmHariciTeklifIslemPopup : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Nothing is ever added to components; the controls are released because they sit in the
        /// form's Controls collection.
        /// </summary>
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Controls are placed by hand with fixed bounds; the dialog has a fixed border so these
        /// positions stay valid.
        /// </summary>
        private void InitializeComponent()
        {
            this.Text = "Harici Teklifi Onayla & Hareketleri İşle";
            this.Size = new Size(430, 420);
            this.StartPosition = FormStartPosition.CenterParent;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;

            this.pnlInfo = new DevExpress.XtraEditors.PanelControl { Dock = DockStyle.Top, Height = 90 };
            this.lblBaslik = new DevExpress.XtraEditors.LabelControl { Text = "Teklif Bilgisi", AllowHtmlString = true };
            this.lblBaslik.Appearance.Font = new Font("Segoe UI", 9.75f);
            this.lblBaslik.Location = new Point(15, 12);
            this.lblBaslik.AutoSizeMode = LabelAutoSizeMode.None; this.lblBaslik.Size = new Size(385, 45);

            this.lblAciklama = new DevExpress.XtraEditors.LabelControl { Text = "Onaylandığında stok çıkışları ve cari borç/alacak hareketleri işlenecektir." };
            this.lblAciklama.Appearance.Font = new Font("Segoe UI", 8.25f);
            this.lblAciklama.Appearance.ForeColor = Color.FromArgb(100, 116, 139);
            this.lblAciklama.Location = new Point(15, 62);

            this.pnlInfo.Controls.Add(this.lblBaslik); this.pnlInfo.Controls.Add(this.lblAciklama);

            this.lblYontem = new DevExpress.XtraEditors.LabelControl { Text = "Ödeme / Tahsilat Yöntemi Seçiniz:" };
            this.lblYontem.Appearance.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            this.lblYontem.Location = new Point(15, 105);

            this.rgYontem = new DevExpress.XtraEditors.RadioGroup();
            this.rgYontem.Properties.Items.Add(new DevExpress.XtraEditors.Controls.RadioGroupItem("Nakit", "💵 Nakit (Kasaya Tahsilat Girişi)"));
            this.rgYontem.Properties.Items.Add(new DevExpress.XtraEditors.Controls.RadioGroupItem("Kredi Kartı", "💳 Kredi Kartı (Pos/Banka Tahsilatı)"));
            this.rgYontem.Properties.Items.Add(new DevExpress.XtraEditors.Controls.RadioGroupItem("Havale", "🏦 Havale / EFT"));
            this.rgYontem.Properties.Items.Add(new DevExpress.XtraEditors.Controls.RadioGroupItem("Veresiye", "📝 Veresiye (Açık Hesap - Sadece Borç Kaydı)"));
            this.rgYontem.Bounds = new Rectangle(15, 128, 385, 115);
            this.rgYontem.SelectedIndex = 0;

            this.lblTutarLabel = new DevExpress.XtraEditors.LabelControl { Text = "Tahsil Edilen Tutar (TL):" };
            this.lblTutarLabel.Appearance.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            this.lblTutarLabel.Location = new Point(15, 255);

            this.txtTahsilTutar = new DevExpress.XtraEditors.SpinEdit();
            this.txtTahsilTutar.Properties.Mask.EditMask = "n2";
            this.txtTahsilTutar.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.txtTahsilTutar.Properties.MinValue = 0;
            this.txtTahsilTutar.Properties.MaxValue = 99999999;
            this.txtTahsilTutar.Bounds = new Rectangle(185, 251, 215, 24);

            this.rgYontem.SelectedIndexChanged += (s, e) => {
                string sec = rgYontem.Properties.Items[rgYontem.SelectedIndex].Value?.ToString() ?? "";
                if (sec == "Veresiye") { txtTahsilTutar.Value = 0; txtTahsilTutar.Enabled = false; }
                else { txtTahsilTutar.Enabled = true; }
            };

            this.chkYukleme = new DevExpress.XtraEditors.CheckEdit { Text = "Depo Sevkiyatı (Yükleme Noktasına Gönderilsin)", Checked = true, Bounds = new Rectangle(15, 288, 385, 22) };

            this.btnOnayla = new DevExpress.XtraEditors.SimpleButton { Text = "Onayla & Hareketleri İşle", DialogResult = DialogResult.OK, Bounds = new Rectangle(15, 325, 230, 38) };
            this.btnOnayla.Appearance.Font = new Font("Segoe UI", 9.5f, FontStyle.Bold); this.btnOnayla.Appearance.ForeColor = Color.DarkGreen;
            this.btnIptal = new DevExpress.XtraEditors.SimpleButton { Text = "Vazgeç", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(255, 325, 145, 38) };
            this.btnIptal.Appearance.Font = new Font("Segoe UI", 9f);

            this.Controls.Add(this.pnlInfo); this.Controls.Add(this.lblYontem); this.Controls.Add(this.rgYontem); this.Controls.Add(this.lblTutarLabel); this.Controls.Add(this.txtTahsilTutar); this.Controls.Add(this.chkYukleme); this.Controls.Add(this.btnOnayla); this.Controls.Add(this.btnIptal);
        }

        private DevExpress.XtraEditors.PanelControl pnlInfo;
        private DevExpress.XtraEditors.LabelControl lblBaslik, lblAciklama, lblYontem, lblTutarLabel;
        private DevExpress.XtraEditors.RadioGroup rgYontem;
        private DevExpress.XtraEditors.SpinEdit txtTahsilTutar;
        private DevExpress.XtraEditors.CheckEdit chkYukleme;
        private DevExpress.XtraEditors.SimpleButton btnOnayla, btnIptal;
    }
}
