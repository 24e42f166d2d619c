namespace LORBETOR._4
{
    partial class frmBarkodTasarimlari
    {
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.PanelControl pnlUst;
        private DevExpress.XtraEditors.LabelControl lblBaslik;
        private DevExpress.XtraEditors.LabelControl lblAciklama;
        private DevExpress.XtraGrid.GridControl gcSablonlar;
        private DevExpress.XtraGrid.Views.Grid.GridView gvSablonlar;
        private DevExpress.XtraEditors.PanelControl pnlAlt;
        private DevExpress.XtraEditors.SimpleButton btnYeni;
        private DevExpress.XtraEditors.SimpleButton btnDuzenle;
        private DevExpress.XtraEditors.SimpleButton btnVarsayilanYap;
        private DevExpress.XtraEditors.SimpleButton btnKopyala;
        private DevExpress.XtraEditors.SimpleButton btnOnizleme;
        private DevExpress.XtraEditors.SimpleButton btnSil;
        private DevExpress.XtraEditors.SimpleButton btnKapat;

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
            this.lblAciklama = new DevExpress.XtraEditors.LabelControl();
            this.gcSablonlar = new DevExpress.XtraGrid.GridControl();
            this.gvSablonlar = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.pnlAlt = new DevExpress.XtraEditors.PanelControl();
            this.btnYeni = new DevExpress.XtraEditors.SimpleButton();
            this.btnDuzenle = new DevExpress.XtraEditors.SimpleButton();
            this.btnVarsayilanYap = new DevExpress.XtraEditors.SimpleButton();
            this.btnKopyala = new DevExpress.XtraEditors.SimpleButton();
            this.btnOnizleme = new DevExpress.XtraEditors.SimpleButton();
            this.btnSil = new DevExpress.XtraEditors.SimpleButton();
            this.btnKapat = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.pnlUst)).BeginInit();
            this.pnlUst.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcSablonlar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvSablonlar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlAlt)).BeginInit();
            this.pnlAlt.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlUst
            // 
            this.pnlUst.Controls.Add(this.lblBaslik);
            this.pnlUst.Controls.Add(this.lblAciklama);
            this.pnlUst.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlUst.Height = 65;
            // 
            // lblBaslik
            // 
            this.lblBaslik.Font = new System.Drawing.Font("Segoe UI", 11.5F, System.Drawing.FontStyle.Bold);
            this.lblBaslik.Location = new System.Drawing.Point(14, 10);
            this.lblBaslik.Text = "Barkod & Etiket Şablon Tasarımları (DevExpress XtraReport)";
            // 
            // lblAciklama
            // 
            this.lblAciklama.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.lblAciklama.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblAciklama.Location = new System.Drawing.Point(14, 36);
            this.lblAciklama.Text = "Tüm barkod ve rulo etiket yazıcıları (Zebra, Argox, Xprinter, Bixolon vb.) ile tam uyumlu etiket tasarımlarınızı buradan düzenleyebilirsiniz.";
            // 
            // gcSablonlar
            // 
            this.gcSablonlar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcSablonlar.MainView = this.gvSablonlar;
            // 
            // gvSablonlar
            // 
            this.gvSablonlar.Appearance.HeaderPanel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.gvSablonlar.Appearance.Row.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            this.gvSablonlar.GridControl = this.gcSablonlar;
            this.gvSablonlar.OptionsView.ShowGroupPanel = false;
            this.gvSablonlar.OptionsBehavior.Editable = false;
            this.gvSablonlar.RowHeight = 28;
            this.gvSablonlar.DoubleClick += (s, e) => BtnDuzenle_Click(s, e);
            // 
            // pnlAlt
            // 
            this.pnlAlt.Controls.Add(this.btnYeni);
            this.pnlAlt.Controls.Add(this.btnDuzenle);
            this.pnlAlt.Controls.Add(this.btnVarsayilanYap);
            this.pnlAlt.Controls.Add(this.btnOnizleme);
            this.pnlAlt.Controls.Add(this.btnKopyala);
            this.pnlAlt.Controls.Add(this.btnSil);
            this.pnlAlt.Controls.Add(this.btnKapat);
            this.pnlAlt.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlAlt.Height = 52;
            
            // 
            // btnYeni
            // 
            var imgCache = DevExpress.Images.ImageResourceCache.Default;
            this.btnYeni.Text = "Yeni Tasarım";
            this.btnYeni.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnYeni.Width = 120;
            this.btnYeni.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.btnYeni.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/add");
            this.btnYeni.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnYeni.Click += new System.EventHandler(this.BtnYeni_Click);
            // 
            // btnDuzenle
            // 
            this.btnDuzenle.Text = "Tasarımı Düzenle";
            this.btnDuzenle.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnDuzenle.Width = 140;
            this.btnDuzenle.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.btnDuzenle.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/edit");
            this.btnDuzenle.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnDuzenle.Click += new System.EventHandler(this.BtnDuzenle_Click);
            // 
            // btnVarsayilanYap
            // 
            this.btnVarsayilanYap.Text = "Varsayılan Yap";
            this.btnVarsayilanYap.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnVarsayilanYap.Width = 130;
            this.btnVarsayilanYap.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnVarsayilanYap.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("icon%20builder/security_customrule");
            this.btnVarsayilanYap.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnVarsayilanYap.Click += new System.EventHandler(this.BtnVarsayilanYap_Click);
            // 
            // btnOnizleme
            // 
            this.btnOnizleme.Text = "Örnek Önizleme";
            this.btnOnizleme.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnOnizleme.Width = 130;
            this.btnOnizleme.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnOnizleme.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("print/preview");
            this.btnOnizleme.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnOnizleme.Click += new System.EventHandler(this.BtnOnizleme_Click);
            // 
            // btnKopyala
            // 
            this.btnKopyala.Text = "Çoğalt";
            this.btnKopyala.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnKopyala.Width = 90;
            this.btnKopyala.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnKopyala.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("edit/copy");
            this.btnKopyala.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnKopyala.Click += new System.EventHandler(this.BtnKopyala_Click);
            // 
            // btnSil
            // 
            this.btnSil.Text = "Sil";
            this.btnSil.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnSil.Width = 80;
            this.btnSil.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnSil.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/delete");
            this.btnSil.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnSil.Click += new System.EventHandler(this.BtnSil_Click);
            // 
            // btnKapat
            // 
            this.btnKapat.Text = "Kapat";
            this.btnKapat.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnKapat.Width = 100;
            this.btnKapat.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnKapat.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/cancel");
            this.btnKapat.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnKapat.Click += (s, e) => this.Close();
            // 
            // frmBarkodTasarimlari
            // 
            this.ClientSize = new System.Drawing.Size(880, 480);
            this.Controls.Add(this.gcSablonlar);
            this.Controls.Add(this.pnlUst);
            this.Controls.Add(this.pnlAlt);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Barkod & Etiket Tasarım Yönetimi";
            this.Load += new System.EventHandler(this.FrmBarkodTasarimlari_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pnlUst)).EndInit();
            this.pnlUst.ResumeLayout(false);
            this.pnlUst.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcSablonlar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvSablonlar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlAlt)).EndInit();
            this.pnlAlt.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
