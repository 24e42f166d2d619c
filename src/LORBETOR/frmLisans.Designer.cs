using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace LORBETOR._4
{
    partial class frmLisans
    {
        private System.ComponentModel.IContainer components = null;
        private PanelControl pnlHeader;
        private LabelControl lblTitle;
        private LabelControl lblSub;
        private LabelControl lblMakine;
        private TextEdit txtMakineKodu;
        private LabelControl lblLisans;
        private TextEdit txtLisans;
        private SimpleButton btnAktiflestir;
        private SimpleButton btnDemo;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pnlHeader = new PanelControl();
            this.lblTitle = new LabelControl();
            this.lblSub = new LabelControl();
            this.lblMakine = new LabelControl();
            this.txtMakineKodu = new TextEdit();
            this.lblLisans = new LabelControl();
            this.txtLisans = new TextEdit();
            this.btnAktiflestir = new SimpleButton();
            this.btnDemo = new SimpleButton();

            ((System.ComponentModel.ISupportInitialize)(this.pnlHeader)).BeginInit();
            this.pnlHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtMakineKodu.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLisans.Properties)).BeginInit();
            this.SuspendLayout();

            // pnlHeader
            this.pnlHeader.Appearance.BackColor = System.Drawing.Color.FromArgb(46, 75, 71);
            this.pnlHeader.Appearance.Options.UseBackColor = true;
            this.pnlHeader.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlHeader.Controls.Add(this.lblTitle);
            this.pnlHeader.Controls.Add(this.lblSub);
            this.pnlHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(500, 70);
            this.pnlHeader.TabIndex = 0;

            // lblTitle
            this.lblTitle.Appearance.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Bold);
            this.lblTitle.Appearance.ForeColor = System.Drawing.Color.White;
            this.lblTitle.Appearance.Options.UseFont = true;
            this.lblTitle.Appearance.Options.UseForeColor = true;
            this.lblTitle.Location = new System.Drawing.Point(15, 15);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(338, 25);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "VELRELOR Lisans ve Aktivasyon Merkezi";

            // lblSub
            this.lblSub.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblSub.Appearance.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblSub.Appearance.Options.UseFont = true;
            this.lblSub.Appearance.Options.UseForeColor = true;
            this.lblSub.Location = new System.Drawing.Point(15, 42);
            this.lblSub.Name = "lblSub";
            this.lblSub.Size = new System.Drawing.Size(306, 15);
            this.lblSub.TabIndex = 1;
            this.lblSub.Text = "Lütfen lisans anahtarınızı girin veya demo sürümü başlatın.";

            // lblMakine
            this.lblMakine.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.lblMakine.Appearance.Options.UseFont = true;
            this.lblMakine.Location = new System.Drawing.Point(20, 90);
            this.lblMakine.Name = "lblMakine";
            this.lblMakine.Size = new System.Drawing.Size(183, 15);
            this.lblMakine.TabIndex = 1;
            this.lblMakine.Text = "Bu Bilgisayarın Makine Kodu (ID):";

            // txtMakineKodu
            this.txtMakineKodu.Location = new System.Drawing.Point(20, 110);
            this.txtMakineKodu.Name = "txtMakineKodu";
            this.txtMakineKodu.Properties.Appearance.BackColor = System.Drawing.Color.LightYellow;
            this.txtMakineKodu.Properties.Appearance.Options.UseBackColor = true;
            this.txtMakineKodu.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.txtMakineKodu.Properties.ReadOnly = true;
            this.txtMakineKodu.Size = new System.Drawing.Size(440, 20);
            this.txtMakineKodu.TabIndex = 2;

            // lblLisans
            this.lblLisans.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.lblLisans.Appearance.Options.UseFont = true;
            this.lblLisans.Location = new System.Drawing.Point(20, 150);
            this.lblLisans.Name = "lblLisans";
            this.lblLisans.Size = new System.Drawing.Size(117, 15);
            this.lblLisans.TabIndex = 3;
            this.lblLisans.Text = "Lisans Anahtarınız (*):";

            // txtLisans
            this.txtLisans.Location = new System.Drawing.Point(20, 170);
            this.txtLisans.Name = "txtLisans";
            this.txtLisans.Size = new System.Drawing.Size(440, 20);
            this.txtLisans.TabIndex = 4;

            // btnAktiflestir
            this.btnAktiflestir.Appearance.BackColor = System.Drawing.Color.SeaGreen;
            this.btnAktiflestir.Appearance.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.btnAktiflestir.Appearance.ForeColor = System.Drawing.Color.White;
            this.btnAktiflestir.Appearance.Options.UseBackColor = true;
            this.btnAktiflestir.Appearance.Options.UseFont = true;
            this.btnAktiflestir.Appearance.Options.UseForeColor = true;
            this.btnAktiflestir.Location = new System.Drawing.Point(20, 215);
            this.btnAktiflestir.Name = "btnAktiflestir";
            this.btnAktiflestir.Size = new System.Drawing.Size(440, 35);
            this.btnAktiflestir.TabIndex = 5;
            this.btnAktiflestir.Text = " Sistemi Aktifleştir";

            // btnDemo
            this.btnDemo.Appearance.BackColor = System.Drawing.Color.DarkOrange;
            this.btnDemo.Appearance.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.btnDemo.Appearance.ForeColor = System.Drawing.Color.White;
            this.btnDemo.Appearance.Options.UseBackColor = true;
            this.btnDemo.Appearance.Options.UseFont = true;
            this.btnDemo.Appearance.Options.UseForeColor = true;
            this.btnDemo.Location = new System.Drawing.Point(20, 260);
            this.btnDemo.Name = "btnDemo";
            this.btnDemo.Size = new System.Drawing.Size(440, 35);
            this.btnDemo.TabIndex = 6;
            this.btnDemo.Text = " 14 Günlük Ücretsiz Demo Başlat";

            // frmLisans
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(500, 350);
            this.Controls.Add(this.btnDemo);
            this.Controls.Add(this.btnAktiflestir);
            this.Controls.Add(this.txtLisans);
            this.Controls.Add(this.lblLisans);
            this.Controls.Add(this.txtMakineKodu);
            this.Controls.Add(this.lblMakine);
            this.Controls.Add(this.pnlHeader);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLisans";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "VELRELOR Aktivasyon";

            ((System.ComponentModel.ISupportInitialize)(this.pnlHeader)).EndInit();
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtMakineKodu.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLisans.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
