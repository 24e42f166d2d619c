using System;
using System.Windows.Forms;

namespace LORBETOR._4
{
    public class frmFisSihirbazi : DevExpress.XtraEditors.XtraForm
    {
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.LabelControl lblFisTuru;
        private DevExpress.XtraEditors.RadioGroup rgFisTuru;
        private DevExpress.XtraEditors.LabelControl lblIslemYonu;
        private DevExpress.XtraEditors.RadioGroup rgIslemYonu;
        private DevExpress.XtraEditors.CheckEdit chkIade;
        private DevExpress.XtraEditors.SimpleButton btnDevam;
        private DevExpress.XtraEditors.SimpleButton btnIptal;



        public string SecilenFisTuru { get; private set; }

        public frmFisSihirbazi()
        {
            InitializeComponent();
        }

        private void BtnDevam_Click(object sender, EventArgs e)
        {
            string tur = rgFisTuru.EditValue?.ToString() ?? "Fatura";
            string yon = rgIslemYonu.EditValue?.ToString() ?? "Satış";
            bool iadeMi = chkIade.Checked;

            if (tur == "Depo Transferi")
            {
                SecilenFisTuru = "Depo Transferi";
            }
            else if (tur == "Depo Sayım Fişi")
            {
                SecilenFisTuru = "Depo Sayım Fişi";
            }
            else if (tur == "Bekleyen Teklif")
            {
                // Yön/iade kombinasyonu yok. Doğrudan Bekleyen Teklif dön.
                SecilenFisTuru = tur;
            }
            else
            {
                // Diğer fiş türleri
                SecilenFisTuru = yon + " " + (iadeMi ? "İade " : "") + tur;
            }

            DialogResult = DialogResult.OK;
            Close();
        }



        private void BtnIptal_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lblFisTuru = new DevExpress.XtraEditors.LabelControl();
            this.rgFisTuru = new DevExpress.XtraEditors.RadioGroup();
            this.lblIslemYonu = new DevExpress.XtraEditors.LabelControl();
            this.rgIslemYonu = new DevExpress.XtraEditors.RadioGroup();
            this.chkIade = new DevExpress.XtraEditors.CheckEdit();
            this.btnDevam = new DevExpress.XtraEditors.SimpleButton();
            this.btnIptal = new DevExpress.XtraEditors.SimpleButton();

            ((System.ComponentModel.ISupportInitialize)(this.rgFisTuru.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgIslemYonu.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIade.Properties)).BeginInit();
            this.SuspendLayout();



            this.lblFisTuru.Text = "Belge Türü:";
            this.lblFisTuru.Location = new System.Drawing.Point(20, 20);

            this.rgFisTuru.Location = new System.Drawing.Point(20, 40);
            this.rgFisTuru.Size = new System.Drawing.Size(520, 42);
            this.rgFisTuru.Properties.Items.Add(new DevExpress.XtraEditors.Controls.RadioGroupItem("Fatura", "Fatura"));
            this.rgFisTuru.Properties.Items.Add(new DevExpress.XtraEditors.Controls.RadioGroupItem("İrsaliye", "İrsaliye"));
            this.rgFisTuru.Properties.Items.Add(new DevExpress.XtraEditors.Controls.RadioGroupItem("Bekleyen Teklif", "Teklif Fişi"));
            this.rgFisTuru.Properties.Items.Add(new DevExpress.XtraEditors.Controls.RadioGroupItem("Depo Transferi", "Depo Transfer"));
            this.rgFisTuru.Properties.Items.Add(new DevExpress.XtraEditors.Controls.RadioGroupItem("Depo Sayım Fişi", "Sayım Fişi"));
            this.rgFisTuru.SelectedIndex = 0;

            // Yeni seçime göre iade, işlem yönü değerlerini kontrol etmek için
            this.rgFisTuru.SelectedIndexChanged += (s, e) =>
            {
                string tur = rgFisTuru.EditValue?.ToString() ?? "";
                bool depoUygun = tur == "Depo Transferi" || tur == "Depo Sayım Fişi";
                rgIslemYonu.Enabled = !depoUygun;
                chkIade.Enabled = !depoUygun;
                if (depoUygun) chkIade.Checked = false;
            };
            this.lblIslemYonu.Text = "İşlem Yönü:";
            this.lblIslemYonu.Location = new System.Drawing.Point(20, 90);

            this.rgIslemYonu.Location = new System.Drawing.Point(20, 110);
            this.rgIslemYonu.Size = new System.Drawing.Size(520, 40);
            this.rgIslemYonu.Properties.Items.Add(new DevExpress.XtraEditors.Controls.RadioGroupItem("Alış", "Alış"));
            this.rgIslemYonu.Properties.Items.Add(new DevExpress.XtraEditors.Controls.RadioGroupItem("Satış", "Satış"));
            this.rgIslemYonu.SelectedIndex = 1;

            this.chkIade.Text = "Bu bir İade işlemidir";
            this.chkIade.Location = new System.Drawing.Point(20, 160);
            this.chkIade.Size = new System.Drawing.Size(520, 30);

            this.btnDevam.Text = "Devam";
            this.btnDevam.Location = new System.Drawing.Point(440, 215);
            this.btnDevam.Size = new System.Drawing.Size(100, 32);
            this.btnDevam.Click += new System.EventHandler(this.BtnDevam_Click);

            this.btnIptal.Text = "İptal";
            this.btnIptal.Location = new System.Drawing.Point(330, 215);
            this.btnIptal.Size = new System.Drawing.Size(100, 32);
            this.btnIptal.Click += new System.EventHandler(this.BtnIptal_Click);

            this.ClientSize = new System.Drawing.Size(560, 270);

            this.Controls.Add(this.lblFisTuru);
            this.Controls.Add(this.rgFisTuru);
            this.Controls.Add(this.lblIslemYonu);
            this.Controls.Add(this.rgIslemYonu);
            this.Controls.Add(this.chkIade);
            this.Controls.Add(this.btnDevam);
            this.Controls.Add(this.btnIptal);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Fiş Sihirbazı";

            ((System.ComponentModel.ISupportInitialize)(this.rgFisTuru.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgIslemYonu.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIade.Properties)).EndInit();
            this.ResumeLayout(false);
        }
        private void RgFisTuru_SelectedIndexChanged(object s, EventArgs e)
        {
            string tur = rgFisTuru.EditValue?.ToString() ?? "";
            bool depoUygun = tur == "Depo Transferi" || tur == "Depo Sayım Fişi";
            rgIslemYonu.Enabled = !depoUygun;
            chkIade.Enabled = !depoUygun;
            if (depoUygun) chkIade.Checked = false;
        }

        #endregion
    }
}
