namespace LORBETOR._4
{
    partial class frmTahsilatGunuAl
    {
        private System.ComponentModel.IContainer components = null;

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
            this.pnlUst = new DevExpress.XtraEditors.PanelControl();
            this.lblBaslik = new DevExpress.XtraEditors.LabelControl();
            this.grpCariBilgi = new DevExpress.XtraEditors.GroupControl();
            this.lblGuncelBakiye = new DevExpress.XtraEditors.LabelControl();
            this.txtGuncelBakiye = new DevExpress.XtraEditors.TextEdit();
            this.lblToplamAlacak = new DevExpress.XtraEditors.LabelControl();
            this.txtToplamAlacak = new DevExpress.XtraEditors.TextEdit();
            this.lblToplamBorc = new DevExpress.XtraEditors.LabelControl();
            this.txtToplamBorc = new DevExpress.XtraEditors.TextEdit();
            this.lblLimit = new DevExpress.XtraEditors.LabelControl();
            this.txtLimit = new DevExpress.XtraEditors.TextEdit();
            this.lblCariTipi = new DevExpress.XtraEditors.LabelControl();
            this.txtCariTipi = new DevExpress.XtraEditors.TextEdit();
            this.lblCariAdi = new DevExpress.XtraEditors.LabelControl();
            this.txtCariAdi = new DevExpress.XtraEditors.TextEdit();
            
            this.grpIslem = new DevExpress.XtraEditors.GroupControl();
            this.dtpSaat = new DevExpress.XtraEditors.TimeEdit();
            this.dtpTarih = new DevExpress.XtraEditors.DateEdit();
            this.lblTarihSaat = new DevExpress.XtraEditors.LabelControl();
            this.txtTutar = new DevExpress.XtraEditors.TextEdit();
            this.lblTutar = new DevExpress.XtraEditors.LabelControl();
            
            this.btnKaydet = new DevExpress.XtraEditors.SimpleButton();
            this.btnIptal = new DevExpress.XtraEditors.SimpleButton();
            
            ((System.ComponentModel.ISupportInitialize)(this.pnlUst)).BeginInit();
            this.pnlUst.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpCariBilgi)).BeginInit();
            this.grpCariBilgi.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtGuncelBakiye.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtToplamAlacak.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtToplamBorc.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLimit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCariTipi.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCariAdi.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpIslem)).BeginInit();
            this.grpIslem.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtpSaat.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpTarih.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpTarih.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTutar.Properties)).BeginInit();
            this.SuspendLayout();
            
            // pnlUst
            this.pnlUst.Controls.Add(this.lblBaslik);
            this.pnlUst.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlUst.Location = new System.Drawing.Point(0, 0);
            this.pnlUst.Name = "pnlUst";
            this.pnlUst.Size = new System.Drawing.Size(434, 50);
            this.pnlUst.TabIndex = 0;

            // lblBaslik
            this.lblBaslik.Appearance.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.lblBaslik.Appearance.Options.UseFont = true;
            this.lblBaslik.Location = new System.Drawing.Point(12, 12);
            this.lblBaslik.Name = "lblBaslik";
            this.lblBaslik.Size = new System.Drawing.Size(264, 23);
            this.lblBaslik.TabIndex = 0;
            this.lblBaslik.Text = "Tahsilat Günü Hatirlatmasi";

            // grpCariBilgi
            this.grpCariBilgi.Controls.Add(this.lblGuncelBakiye);
            this.grpCariBilgi.Controls.Add(this.txtGuncelBakiye);
            this.grpCariBilgi.Controls.Add(this.lblToplamAlacak);
            this.grpCariBilgi.Controls.Add(this.txtToplamAlacak);
            this.grpCariBilgi.Controls.Add(this.lblToplamBorc);
            this.grpCariBilgi.Controls.Add(this.txtToplamBorc);
            this.grpCariBilgi.Controls.Add(this.lblLimit);
            this.grpCariBilgi.Controls.Add(this.txtLimit);
            this.grpCariBilgi.Controls.Add(this.lblCariTipi);
            this.grpCariBilgi.Controls.Add(this.txtCariTipi);
            this.grpCariBilgi.Controls.Add(this.lblCariAdi);
            this.grpCariBilgi.Controls.Add(this.txtCariAdi);
            this.grpCariBilgi.Location = new System.Drawing.Point(12, 56);
            this.grpCariBilgi.Name = "grpCariBilgi";
            this.grpCariBilgi.Size = new System.Drawing.Size(410, 200);
            this.grpCariBilgi.TabIndex = 1;
            this.grpCariBilgi.Text = "Cari Bilgileri";

            // 1. Cari Adı
            this.lblCariAdi.Location = new System.Drawing.Point(15, 39);
            this.lblCariAdi.Name = "lblCariAdi";
            this.lblCariAdi.Size = new System.Drawing.Size(41, 13);
            this.lblCariAdi.TabIndex = 0;
            this.lblCariAdi.Text = "Cari Adi:";

            this.txtCariAdi.Location = new System.Drawing.Point(110, 36);
            this.txtCariAdi.Name = "txtCariAdi";
            this.txtCariAdi.Properties.ReadOnly = true;
            this.txtCariAdi.Size = new System.Drawing.Size(280, 20);
            this.txtCariAdi.TabIndex = 1;

            // 2. Cari Tipi
            this.lblCariTipi.Location = new System.Drawing.Point(15, 65);
            this.lblCariTipi.Name = "lblCariTipi";
            this.lblCariTipi.Size = new System.Drawing.Size(43, 13);
            this.lblCariTipi.TabIndex = 2;
            this.lblCariTipi.Text = "Cari Tipi:";

            this.txtCariTipi.Location = new System.Drawing.Point(110, 62);
            this.txtCariTipi.Name = "txtCariTipi";
            this.txtCariTipi.Properties.ReadOnly = true;
            this.txtCariTipi.Size = new System.Drawing.Size(280, 20);
            this.txtCariTipi.TabIndex = 3;

            // 3. Limit
            this.lblLimit.Location = new System.Drawing.Point(15, 91);
            this.lblLimit.Name = "lblLimit";
            this.lblLimit.Size = new System.Drawing.Size(26, 13);
            this.lblLimit.TabIndex = 4;
            this.lblLimit.Text = "Limit:";

            this.txtLimit.Location = new System.Drawing.Point(110, 88);
            this.txtLimit.Name = "txtLimit";
            this.txtLimit.Properties.Appearance.Options.UseTextOptions = true;
            this.txtLimit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.txtLimit.Properties.ReadOnly = true;
            this.txtLimit.Size = new System.Drawing.Size(280, 20);
            this.txtLimit.TabIndex = 5;

            // 4. Toplam Borç
            this.lblToplamBorc.Location = new System.Drawing.Point(15, 117);
            this.lblToplamBorc.Name = "lblToplamBorc";
            this.lblToplamBorc.Size = new System.Drawing.Size(63, 13);
            this.lblToplamBorc.TabIndex = 6;
            this.lblToplamBorc.Text = "Toplam Borç:";

            this.txtToplamBorc.Location = new System.Drawing.Point(110, 114);
            this.txtToplamBorc.Name = "txtToplamBorc";
            this.txtToplamBorc.Properties.Appearance.Options.UseTextOptions = true;
            this.txtToplamBorc.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.txtToplamBorc.Properties.ReadOnly = true;
            this.txtToplamBorc.Size = new System.Drawing.Size(280, 20);
            this.txtToplamBorc.TabIndex = 7;

            // 5. Toplam Alacak
            this.lblToplamAlacak.Location = new System.Drawing.Point(15, 143);
            this.lblToplamAlacak.Name = "lblToplamAlacak";
            this.lblToplamAlacak.Size = new System.Drawing.Size(73, 13);
            this.lblToplamAlacak.TabIndex = 8;
            this.lblToplamAlacak.Text = "Toplam Alacak:";

            this.txtToplamAlacak.Location = new System.Drawing.Point(110, 140);
            this.txtToplamAlacak.Name = "txtToplamAlacak";
            this.txtToplamAlacak.Properties.Appearance.Options.UseTextOptions = true;
            this.txtToplamAlacak.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.txtToplamAlacak.Properties.ReadOnly = true;
            this.txtToplamAlacak.Size = new System.Drawing.Size(280, 20);
            this.txtToplamAlacak.TabIndex = 9;

            // 6. Güncel Bakiye
            this.lblGuncelBakiye.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblGuncelBakiye.Appearance.Options.UseFont = true;
            this.lblGuncelBakiye.Location = new System.Drawing.Point(15, 169);
            this.lblGuncelBakiye.Name = "lblGuncelBakiye";
            this.lblGuncelBakiye.Size = new System.Drawing.Size(83, 13);
            this.lblGuncelBakiye.TabIndex = 10;
            this.lblGuncelBakiye.Text = "Güncel Bakiye:";

            this.txtGuncelBakiye.Location = new System.Drawing.Point(110, 166);
            this.txtGuncelBakiye.Name = "txtGuncelBakiye";
            this.txtGuncelBakiye.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.txtGuncelBakiye.Properties.Appearance.Options.UseFont = true;
            this.txtGuncelBakiye.Properties.Appearance.Options.UseTextOptions = true;
            this.txtGuncelBakiye.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.txtGuncelBakiye.Properties.ReadOnly = true;
            this.txtGuncelBakiye.Size = new System.Drawing.Size(280, 20);
            this.txtGuncelBakiye.TabIndex = 11;

            // grpIslem
            this.grpIslem.Controls.Add(this.dtpSaat);
            this.grpIslem.Controls.Add(this.dtpTarih);
            this.grpIslem.Controls.Add(this.lblTarihSaat);
            this.grpIslem.Controls.Add(this.txtTutar);
            this.grpIslem.Controls.Add(this.lblTutar);
            this.grpIslem.Location = new System.Drawing.Point(12, 262);
            this.grpIslem.Name = "grpIslem";
            this.grpIslem.Size = new System.Drawing.Size(410, 100);
            this.grpIslem.TabIndex = 2;
            this.grpIslem.Text = "Islem Detaylari";

            // 1. Alınacak Tutar
            this.lblTutar.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblTutar.Appearance.Options.UseFont = true;
            this.lblTutar.Location = new System.Drawing.Point(15, 39);
            this.lblTutar.Name = "lblTutar";
            this.lblTutar.Size = new System.Drawing.Size(86, 13);
            this.lblTutar.TabIndex = 0;
            this.lblTutar.Text = "Alinacak Tutar:";

            this.txtTutar.Location = new System.Drawing.Point(110, 36);
            this.txtTutar.Name = "txtTutar";
            this.txtTutar.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.txtTutar.Properties.Appearance.Options.UseFont = true;
            this.txtTutar.Properties.Appearance.Options.UseTextOptions = true;
            this.txtTutar.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.txtTutar.Size = new System.Drawing.Size(280, 20);
            this.txtTutar.TabIndex = 1;

            // 2. Tarih / Saat
            this.lblTarihSaat.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblTarihSaat.Appearance.Options.UseFont = true;
            this.lblTarihSaat.Location = new System.Drawing.Point(15, 65);
            this.lblTarihSaat.Name = "lblTarihSaat";
            this.lblTarihSaat.Size = new System.Drawing.Size(65, 13);
            this.lblTarihSaat.TabIndex = 2;
            this.lblTarihSaat.Text = "Tarih / Saat:";

            this.dtpTarih.EditValue = null;
            this.dtpTarih.Location = new System.Drawing.Point(110, 62);
            this.dtpTarih.Name = "dtpTarih";
            this.dtpTarih.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            this.dtpTarih.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            this.dtpTarih.Size = new System.Drawing.Size(150, 20);
            this.dtpTarih.TabIndex = 3;

            this.dtpSaat.EditValue = new System.DateTime(2023, 1, 1, 0, 0, 0, 0);
            this.dtpSaat.Location = new System.Drawing.Point(270, 62);
            this.dtpSaat.Name = "dtpSaat";
            this.dtpSaat.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            this.dtpSaat.Properties.DisplayFormat.FormatString = "HH:mm";
            this.dtpSaat.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.dtpSaat.Properties.EditFormat.FormatString = "HH:mm";
            this.dtpSaat.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.dtpSaat.Properties.Mask.EditMask = "HH:mm";
            this.dtpSaat.Size = new System.Drawing.Size(120, 20);
            this.dtpSaat.TabIndex = 4;

            // btns
            this.btnKaydet.Appearance.Font = new System.Drawing.Font("Tahoma", 9.0F, System.Drawing.FontStyle.Bold);
            this.btnKaydet.Appearance.Options.UseFont = true;
            this.btnKaydet.ImageOptions.ImageUri.Uri = "Save";
            this.btnKaydet.Location = new System.Drawing.Point(302, 375);
            this.btnKaydet.Name = "btnKaydet";
            this.btnKaydet.Size = new System.Drawing.Size(120, 40);
            this.btnKaydet.TabIndex = 3;
            this.btnKaydet.Text = "Kaydet";

            this.btnIptal.Appearance.Font = new System.Drawing.Font("Tahoma", 9.0F, System.Drawing.FontStyle.Bold);
            this.btnIptal.Appearance.Options.UseFont = true;
            this.btnIptal.ImageOptions.ImageUri.Uri = "Cancel";
            this.btnIptal.Location = new System.Drawing.Point(176, 375);
            this.btnIptal.Name = "btnIptal";
            this.btnIptal.Size = new System.Drawing.Size(120, 40);
            this.btnIptal.TabIndex = 4;
            this.btnIptal.Text = "Iptal";
            
            // Form
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(434, 431);
            this.Controls.Add(this.btnIptal);
            this.Controls.Add(this.btnKaydet);
            this.Controls.Add(this.grpIslem);
            this.Controls.Add(this.grpCariBilgi);
            this.Controls.Add(this.pnlUst);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmTahsilatGunuAl";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Tahsilat Günü Hatirlatmasi";
            ((System.ComponentModel.ISupportInitialize)(this.pnlUst)).EndInit();
            this.pnlUst.ResumeLayout(false);
            this.pnlUst.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpCariBilgi)).EndInit();
            this.grpCariBilgi.ResumeLayout(false);
            this.grpCariBilgi.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtGuncelBakiye.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtToplamAlacak.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtToplamBorc.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLimit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCariTipi.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCariAdi.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpIslem)).EndInit();
            this.grpIslem.ResumeLayout(false);
            this.grpIslem.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtpSaat.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpTarih.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpTarih.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTutar.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        private DevExpress.XtraEditors.PanelControl pnlUst;
        private DevExpress.XtraEditors.LabelControl lblBaslik;
        private DevExpress.XtraEditors.GroupControl grpCariBilgi;
        private DevExpress.XtraEditors.LabelControl lblCariAdi;
        private DevExpress.XtraEditors.TextEdit txtCariAdi;
        private DevExpress.XtraEditors.LabelControl lblCariTipi;
        private DevExpress.XtraEditors.TextEdit txtCariTipi;
        private DevExpress.XtraEditors.LabelControl lblLimit;
        private DevExpress.XtraEditors.TextEdit txtLimit;
        private DevExpress.XtraEditors.LabelControl lblToplamBorc;
        private DevExpress.XtraEditors.TextEdit txtToplamBorc;
        private DevExpress.XtraEditors.LabelControl lblToplamAlacak;
        private DevExpress.XtraEditors.TextEdit txtToplamAlacak;
        private DevExpress.XtraEditors.LabelControl lblGuncelBakiye;
        private DevExpress.XtraEditors.TextEdit txtGuncelBakiye;
        private DevExpress.XtraEditors.GroupControl grpIslem;
        private DevExpress.XtraEditors.LabelControl lblTutar;
        private DevExpress.XtraEditors.TextEdit txtTutar;
        private DevExpress.XtraEditors.LabelControl lblTarihSaat;
        private DevExpress.XtraEditors.DateEdit dtpTarih;
        private DevExpress.XtraEditors.TimeEdit dtpSaat;
        private DevExpress.XtraEditors.SimpleButton btnKaydet;
        private DevExpress.XtraEditors.SimpleButton btnIptal;
    }
}
