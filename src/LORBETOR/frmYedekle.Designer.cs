using System.Drawing;

namespace LORBETOR._4
{
    partial class frmYedekle
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlTop = new DevExpress.XtraEditors.PanelControl();
            this.lblTitle = new DevExpress.XtraEditors.LabelControl();
            this.lblSubTitle = new DevExpress.XtraEditors.LabelControl();
            this.grpBackup = new DevExpress.XtraEditors.GroupControl();
            this.l1 = new DevExpress.XtraEditors.LabelControl();
            this.txtBackupPath = new DevExpress.XtraEditors.TextEdit();
            this.btnBackupBrowse = new DevExpress.XtraEditors.SimpleButton();
            this.btnBackup = new DevExpress.XtraEditors.SimpleButton();
            this.grpRestore = new DevExpress.XtraEditors.GroupControl();
            this.l2 = new DevExpress.XtraEditors.LabelControl();
            this.txtRestorePath = new DevExpress.XtraEditors.TextEdit();
            this.btnRestoreBrowse = new DevExpress.XtraEditors.SimpleButton();
            this.btnRestore = new DevExpress.XtraEditors.SimpleButton();
            this.grpAuto = new DevExpress.XtraEditors.GroupControl();
            this.l3 = new DevExpress.XtraEditors.LabelControl();
            this.txtAutoBackupPath = new DevExpress.XtraEditors.TextEdit();
            this.btnAutoBrowse = new DevExpress.XtraEditors.SimpleButton();
            this.grpRepair = new DevExpress.XtraEditors.GroupControl();
            this.l4 = new DevExpress.XtraEditors.LabelControl();
            this.btnRepair = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.pnlTop)).BeginInit();
            this.pnlTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpBackup)).BeginInit();
            this.grpBackup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtBackupPath.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpRestore)).BeginInit();
            this.grpRestore.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtRestorePath.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpAuto)).BeginInit();
            this.grpAuto.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtAutoBackupPath.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpRepair)).BeginInit();
            this.grpRepair.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTop
            // 
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Height = 80;
            this.pnlTop.Appearance.BackColor = System.Drawing.Color.FromArgb(45, 75, 70);
            this.pnlTop.Appearance.Options.UseBackColor = true;
            this.pnlTop.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlTop.Controls.Add(this.lblTitle);
            this.pnlTop.Controls.Add(this.lblSubTitle);
            // 
            // lblTitle
            // 
            this.lblTitle.Text = "Veritabanı Yedekleme Merkezi";
            this.lblTitle.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Bold);
            this.lblTitle.ForeColor = System.Drawing.Color.White;
            this.lblTitle.Location = new System.Drawing.Point(20, 15);
            // 
            // lblSubTitle
            // 
            this.lblSubTitle.Text = "Sistem verilerinizi güvenle yedekleyin veya eski yedeğe dönün.";
            this.lblSubTitle.Font = new System.Drawing.Font("Tahoma", 9F);
            this.lblSubTitle.ForeColor = System.Drawing.Color.White;
            this.lblSubTitle.Location = new System.Drawing.Point(20, 45);
            // 
            // grpBackup
            // 
            this.grpBackup.Text = "Veritabanını Yedekle (Backup)";
            this.grpBackup.Bounds = new System.Drawing.Rectangle(20, 100, 740, 150);
            this.grpBackup.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.grpBackup.Controls.Add(this.l1);
            this.grpBackup.Controls.Add(this.txtBackupPath);
            this.grpBackup.Controls.Add(this.btnBackupBrowse);
            this.grpBackup.Controls.Add(this.btnBackup);
            // 
            // l1
            // 
            this.l1.Text = "Yedeğin Kaydedileceği Yer:";
            this.l1.Location = new System.Drawing.Point(15, 35);
            // 
            // txtBackupPath
            // 
            this.txtBackupPath.Bounds = new System.Drawing.Rectangle(15, 55, 600, 30);
            this.txtBackupPath.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtBackupPath.Font = new System.Drawing.Font("Tahoma", 11F);
            // 
            // btnBackupBrowse
            // 
            this.btnBackupBrowse.Text = "Gözat...";
            this.btnBackupBrowse.Bounds = new System.Drawing.Rectangle(625, 54, 100, 32);
            this.btnBackupBrowse.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnBackupBrowse.Click += new System.EventHandler(this.BtnBackupBrowse_Click);
            // 
            // btnBackup
            // 
            this.btnBackup.Text = "Şimdi Yedek Al";
            this.btnBackup.Bounds = new System.Drawing.Rectangle(15, 95, 710, 40);
            this.btnBackup.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.btnBackup.Appearance.BackColor = System.Drawing.Color.SteelBlue;
            this.btnBackup.Appearance.ForeColor = System.Drawing.Color.White;
            this.btnBackup.Appearance.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnBackup.Appearance.Options.UseBackColor = true;
            this.btnBackup.Appearance.Options.UseForeColor = true;
            this.btnBackup.Appearance.Options.UseFont = true;
            this.btnBackup.Click += new System.EventHandler(this.BtnBackup_Click);
            // 
            // grpRestore
            // 
            this.grpRestore.Text = "Yedekten Geri Dön (Restore)";
            this.grpRestore.Bounds = new System.Drawing.Rectangle(20, 265, 740, 150);
            this.grpRestore.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.grpRestore.Controls.Add(this.l2);
            this.grpRestore.Controls.Add(this.txtRestorePath);
            this.grpRestore.Controls.Add(this.btnRestoreBrowse);
            this.grpRestore.Controls.Add(this.btnRestore);
            // 
            // l2
            // 
            this.l2.Text = "Geri Yüklenecek Yedek Dosyasını Seçin:";
            this.l2.Location = new System.Drawing.Point(15, 35);
            // 
            // txtRestorePath
            // 
            this.txtRestorePath.Bounds = new System.Drawing.Rectangle(15, 55, 600, 30);
            this.txtRestorePath.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtRestorePath.Font = new System.Drawing.Font("Tahoma", 11F);
            // 
            // btnRestoreBrowse
            // 
            this.btnRestoreBrowse.Text = "Gözat...";
            this.btnRestoreBrowse.Bounds = new System.Drawing.Rectangle(625, 54, 100, 32);
            this.btnRestoreBrowse.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnRestoreBrowse.Click += new System.EventHandler(this.BtnRestoreBrowse_Click);
            // 
            // btnRestore
            // 
            this.btnRestore.Text = "Sistemi Bu Yedekten Geri Yükle (Tehlikeli)";
            this.btnRestore.Bounds = new System.Drawing.Rectangle(15, 95, 710, 40);
            this.btnRestore.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.btnRestore.Appearance.BackColor = System.Drawing.Color.Crimson;
            this.btnRestore.Appearance.ForeColor = System.Drawing.Color.White;
            this.btnRestore.Appearance.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnRestore.Appearance.Options.UseBackColor = true;
            this.btnRestore.Appearance.Options.UseForeColor = true;
            this.btnRestore.Appearance.Options.UseFont = true;
            this.btnRestore.Click += new System.EventHandler(this.BtnRestore_Click);
            // 
            // grpAuto
            // 
            this.grpAuto.Text = "Saat Başı Otomatik Yedekleme Klasörü";
            this.grpAuto.Bounds = new System.Drawing.Rectangle(20, 430, 740, 95);
            this.grpAuto.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.grpAuto.Controls.Add(this.l3);
            this.grpAuto.Controls.Add(this.txtAutoBackupPath);
            this.grpAuto.Controls.Add(this.btnAutoBrowse);
            // 
            // l3
            // 
            this.l3.Text = "Otomatik yedeklerin kaydedileceği klasörü seçin:";
            this.l3.Location = new System.Drawing.Point(15, 30);
            // 
            // txtAutoBackupPath
            // 
            this.txtAutoBackupPath.Bounds = new System.Drawing.Rectangle(15, 50, 600, 30);
            this.txtAutoBackupPath.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtAutoBackupPath.Font = new System.Drawing.Font("Tahoma", 11F);
            // 
            // btnAutoBrowse
            // 
            this.btnAutoBrowse.Text = "Gözat...";
            this.btnAutoBrowse.Bounds = new System.Drawing.Rectangle(625, 49, 100, 32);
            this.btnAutoBrowse.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnAutoBrowse.Click += new System.EventHandler(this.BtnAutoBrowse_Click);
            // 
            // grpRepair
            // 
            this.grpRepair.Text = "Sistem ve Veritabanı Onarımı";
            this.grpRepair.Bounds = new System.Drawing.Rectangle(20, 540, 740, 110);
            this.grpRepair.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.grpRepair.Controls.Add(this.l4);
            this.grpRepair.Controls.Add(this.btnRepair);
            // 
            // l4
            // 
            this.l4.Text = "Programda eksik alan hatası alıyorsanız veritabanı yapısını buradan güncelleyin.";
            this.l4.Location = new System.Drawing.Point(15, 30);
            // 
            // btnRepair
            // 
            this.btnRepair.Text = "Veritabanını Onar ve Güncelle";
            this.btnRepair.Bounds = new System.Drawing.Rectangle(15, 55, 710, 40);
            this.btnRepair.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.btnRepair.Click += new System.EventHandler(this.BtnRepair_Click);
            // 
            // frmYedekle
            // 
            this.ClientSize = new System.Drawing.Size(800, 700);
            this.Controls.Add(this.pnlTop);
            this.Controls.Add(this.grpBackup);
            this.Controls.Add(this.grpRestore);
            this.Controls.Add(this.grpAuto);
            this.Controls.Add(this.grpRepair);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Appearance.BackColor = System.Drawing.Color.White;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScroll = true;
            this.Text = "Veritabanı Yedekleme Merkezi";
            this.Load += new System.EventHandler(this.FrmYedekle_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pnlTop)).EndInit();
            this.pnlTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpBackup)).EndInit();
            this.grpBackup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtBackupPath.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpRestore)).EndInit();
            this.grpRestore.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtRestorePath.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpAuto)).EndInit();
            this.grpAuto.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtAutoBackupPath.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpRepair)).EndInit();
            this.grpRepair.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        private DevExpress.XtraEditors.PanelControl pnlTop;
        private DevExpress.XtraEditors.LabelControl lblTitle;
        private DevExpress.XtraEditors.LabelControl lblSubTitle;
        private DevExpress.XtraEditors.GroupControl grpBackup;
        private DevExpress.XtraEditors.LabelControl l1;
        private DevExpress.XtraEditors.TextEdit txtBackupPath;
        private DevExpress.XtraEditors.SimpleButton btnBackupBrowse;
        private DevExpress.XtraEditors.SimpleButton btnBackup;

        private DevExpress.XtraEditors.GroupControl grpRestore;
        private DevExpress.XtraEditors.LabelControl l2;
        private DevExpress.XtraEditors.TextEdit txtRestorePath;
        private DevExpress.XtraEditors.SimpleButton btnRestoreBrowse;
        private DevExpress.XtraEditors.SimpleButton btnRestore;

        private DevExpress.XtraEditors.GroupControl grpAuto;
        private DevExpress.XtraEditors.LabelControl l3;
        private DevExpress.XtraEditors.TextEdit txtAutoBackupPath;
        private DevExpress.XtraEditors.SimpleButton btnAutoBrowse;

        private DevExpress.XtraEditors.GroupControl grpRepair;
        private DevExpress.XtraEditors.LabelControl l4;
        private DevExpress.XtraEditors.SimpleButton btnRepair;
    }
}
