using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.Utils;

namespace LORBETOR._4
{
    partial class frmDepoKarti
    {
        private System.ComponentModel.IContainer components = null;

        private PanelControl pnlBottom;
        private SimpleButton btnKaydet;
        private SimpleButton btnIptal;
        private LabelControl lblDepoKodu;
        private TextEdit txtDepoKodu;
        private LabelControl lblDepoAdi;
        private TextEdit txtDepoAdi;
        private LabelControl lblYetkili;
        private TextEdit txtYetkili;
        private LabelControl lblTelefon;
        private TextEdit txtTelefon;
        private LabelControl lblAdres;
        private MemoEdit txtAdres;
        private CheckEdit chkVarsayilan;
        private CheckEdit chkAktif;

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
            this.pnlBottom = new DevExpress.XtraEditors.PanelControl();
            this.btnKaydet = new DevExpress.XtraEditors.SimpleButton();
            this.btnIptal = new DevExpress.XtraEditors.SimpleButton();
            this.lblDepoKodu = new DevExpress.XtraEditors.LabelControl();
            this.txtDepoKodu = new DevExpress.XtraEditors.TextEdit();
            this.lblDepoAdi = new DevExpress.XtraEditors.LabelControl();
            this.txtDepoAdi = new DevExpress.XtraEditors.TextEdit();
            this.lblYetkili = new DevExpress.XtraEditors.LabelControl();
            this.txtYetkili = new DevExpress.XtraEditors.TextEdit();
            this.lblTelefon = new DevExpress.XtraEditors.LabelControl();
            this.txtTelefon = new DevExpress.XtraEditors.TextEdit();
            this.lblAdres = new DevExpress.XtraEditors.LabelControl();
            this.txtAdres = new DevExpress.XtraEditors.MemoEdit();
            this.chkVarsayilan = new DevExpress.XtraEditors.CheckEdit();
            this.chkAktif = new DevExpress.XtraEditors.CheckEdit();

            ((System.ComponentModel.ISupportInitialize)(this.pnlBottom)).BeginInit();
            this.pnlBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtDepoKodu.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDepoAdi.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtYetkili.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTelefon.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAdres.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkVarsayilan.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAktif.Properties)).BeginInit();
            this.SuspendLayout();

            // pnlBottom
            this.pnlBottom.Controls.Add(this.btnKaydet);
            this.pnlBottom.Controls.Add(this.btnIptal);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(0, 342);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(460, 48);
            this.pnlBottom.TabIndex = 7;

            // btnKaydet
            this.btnKaydet.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F, System.Drawing.FontStyle.Bold);
            this.btnKaydet.Appearance.Options.UseFont = true;
            this.btnKaydet.Location = new System.Drawing.Point(215, 8);
            this.btnKaydet.Name = "btnKaydet";
            this.btnKaydet.Size = new System.Drawing.Size(120, 32);
            this.btnKaydet.TabIndex = 0;
            this.btnKaydet.Text = "Kaydet (F2)";
            this.btnKaydet.Click += new System.EventHandler(this.btnKaydet_Click);

            // btnIptal
            this.btnIptal.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            this.btnIptal.Appearance.Options.UseFont = true;
            this.btnIptal.Location = new System.Drawing.Point(345, 8);
            this.btnIptal.Name = "btnIptal";
            this.btnIptal.Size = new System.Drawing.Size(100, 32);
            this.btnIptal.TabIndex = 1;
            this.btnIptal.Text = "İptal (Esc)";
            this.btnIptal.Click += new System.EventHandler(this.btnIptal_Click);

            // lblDepoKodu
            this.lblDepoKodu.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F, System.Drawing.FontStyle.Bold);
            this.lblDepoKodu.Appearance.Options.UseFont = true;
            this.lblDepoKodu.Location = new System.Drawing.Point(20, 24);
            this.lblDepoKodu.Name = "lblDepoKodu";
            this.lblDepoKodu.Size = new System.Drawing.Size(72, 17);
            this.lblDepoKodu.TabIndex = 8;
            this.lblDepoKodu.Text = "Depo Kodu:";

            // txtDepoKodu
            this.txtDepoKodu.Location = new System.Drawing.Point(130, 20);
            this.txtDepoKodu.Name = "txtDepoKodu";
            this.txtDepoKodu.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            this.txtDepoKodu.Properties.Appearance.Options.UseFont = true;
            this.txtDepoKodu.Size = new System.Drawing.Size(300, 26);
            this.txtDepoKodu.TabIndex = 0;

            // lblDepoAdi
            this.lblDepoAdi.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F, System.Drawing.FontStyle.Bold);
            this.lblDepoAdi.Appearance.Options.UseFont = true;
            this.lblDepoAdi.Location = new System.Drawing.Point(20, 60);
            this.lblDepoAdi.Name = "lblDepoAdi";
            this.lblDepoAdi.Size = new System.Drawing.Size(68, 17);
            this.lblDepoAdi.TabIndex = 9;
            this.lblDepoAdi.Text = "Depo Adı *:";

            // txtDepoAdi
            this.txtDepoAdi.Location = new System.Drawing.Point(130, 56);
            this.txtDepoAdi.Name = "txtDepoAdi";
            this.txtDepoAdi.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            this.txtDepoAdi.Properties.Appearance.Options.UseFont = true;
            this.txtDepoAdi.Size = new System.Drawing.Size(300, 26);
            this.txtDepoAdi.TabIndex = 1;

            // lblYetkili
            this.lblYetkili.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            this.lblYetkili.Appearance.Options.UseFont = true;
            this.lblYetkili.Location = new System.Drawing.Point(20, 96);
            this.lblYetkili.Name = "lblYetkili";
            this.lblYetkili.Size = new System.Drawing.Size(61, 17);
            this.lblYetkili.TabIndex = 10;
            this.lblYetkili.Text = "Yetkili Kişi:";

            // txtYetkili
            this.txtYetkili.Location = new System.Drawing.Point(130, 92);
            this.txtYetkili.Name = "txtYetkili";
            this.txtYetkili.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            this.txtYetkili.Properties.Appearance.Options.UseFont = true;
            this.txtYetkili.Size = new System.Drawing.Size(300, 26);
            this.txtYetkili.TabIndex = 2;

            // lblTelefon
            this.lblTelefon.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            this.lblTelefon.Appearance.Options.UseFont = true;
            this.lblTelefon.Location = new System.Drawing.Point(20, 132);
            this.lblTelefon.Name = "lblTelefon";
            this.lblTelefon.Size = new System.Drawing.Size(47, 17);
            this.lblTelefon.TabIndex = 11;
            this.lblTelefon.Text = "Telefon:";

            // txtTelefon
            this.txtTelefon.Location = new System.Drawing.Point(130, 128);
            this.txtTelefon.Name = "txtTelefon";
            this.txtTelefon.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            this.txtTelefon.Properties.Appearance.Options.UseFont = true;
            this.txtTelefon.Size = new System.Drawing.Size(300, 26);
            this.txtTelefon.TabIndex = 3;

            // lblAdres
            this.lblAdres.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            this.lblAdres.Appearance.Options.UseFont = true;
            this.lblAdres.Location = new System.Drawing.Point(20, 168);
            this.lblAdres.Name = "lblAdres";
            this.lblAdres.Size = new System.Drawing.Size(91, 17);
            this.lblAdres.TabIndex = 12;
            this.lblAdres.Text = "Adres / Konum:";

            // txtAdres
            this.txtAdres.Location = new System.Drawing.Point(130, 164);
            this.txtAdres.Name = "txtAdres";
            this.txtAdres.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            this.txtAdres.Properties.Appearance.Options.UseFont = true;
            this.txtAdres.Size = new System.Drawing.Size(300, 64);
            this.txtAdres.TabIndex = 4;

            // chkVarsayilan
            this.chkVarsayilan.Location = new System.Drawing.Point(130, 244);
            this.chkVarsayilan.Name = "chkVarsayilan";
            this.chkVarsayilan.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F, System.Drawing.FontStyle.Bold);
            this.chkVarsayilan.Properties.Appearance.Options.UseFont = true;
            this.chkVarsayilan.Properties.Caption = "Varsayılan Depo Olarak Ayarla";
            this.chkVarsayilan.Size = new System.Drawing.Size(300, 24);
            this.chkVarsayilan.TabIndex = 5;

            // chkAktif
            this.chkAktif.EditValue = true;
            this.chkAktif.Location = new System.Drawing.Point(130, 276);
            this.chkAktif.Name = "chkAktif";
            this.chkAktif.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            this.chkAktif.Properties.Appearance.Options.UseFont = true;
            this.chkAktif.Properties.Caption = "Aktif Depo";
            this.chkAktif.Size = new System.Drawing.Size(300, 24);
            this.chkAktif.TabIndex = 6;

            // frmDepoKarti
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(460, 390);
            this.Controls.Add(this.chkAktif);
            this.Controls.Add(this.chkVarsayilan);
            this.Controls.Add(this.txtAdres);
            this.Controls.Add(this.lblAdres);
            this.Controls.Add(this.txtTelefon);
            this.Controls.Add(this.lblTelefon);
            this.Controls.Add(this.txtYetkili);
            this.Controls.Add(this.lblYetkili);
            this.Controls.Add(this.txtDepoAdi);
            this.Controls.Add(this.lblDepoAdi);
            this.Controls.Add(this.txtDepoKodu);
            this.Controls.Add(this.lblDepoKodu);
            this.Controls.Add(this.pnlBottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDepoKarti";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Depo Kartı";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmDepoKarti_KeyDown);

            ((System.ComponentModel.ISupportInitialize)(this.pnlBottom)).EndInit();
            this.pnlBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtDepoKodu.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDepoAdi.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtYetkili.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTelefon.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAdres.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkVarsayilan.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAktif.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
