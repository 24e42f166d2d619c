/*
 * Builds the settings and user-permission form: a split view with a read-only user grid on the
 * left and, on the right, account fields, a permission area with template buttons and an
 * all-permissions checkbox above office and mobile tabs, and a bottom row of clear, delete and
 * save buttons. Only layout and appearance are set here, and no event handlers are attached.
 */
namespace LORBETOR._4
{
    partial class frmAyarlar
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
            // The components container disposes everything registered with it, so it is released
            // only on an explicit Dispose(true).
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base call runs even when components is null, so the form and its child controls
            // are still released.
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.splitContainer = new DevExpress.XtraEditors.SplitContainerControl();
            this.gridKullanicilar = new DevExpress.XtraGrid.GridControl();
            this.gvKullanicilar = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.pnlRight = new DevExpress.XtraEditors.PanelControl();
            this.pnlAltButonlar = new DevExpress.XtraEditors.PanelControl();
            this.btnKaydet = new DevExpress.XtraEditors.SimpleButton();
            this.btnSil = new DevExpress.XtraEditors.SimpleButton();
            this.btnTemizle = new DevExpress.XtraEditors.SimpleButton();
            this.gcYetki = new DevExpress.XtraEditors.GroupControl();
            this.tabYetkiler = new DevExpress.XtraTab.XtraTabControl();
            this.tabPageOfis = new DevExpress.XtraTab.XtraTabPage();
            this.scrollOfis = new DevExpress.XtraEditors.XtraScrollableControl();
            this.tabPageMobil = new DevExpress.XtraTab.XtraTabPage();
            this.scrollMobil = new DevExpress.XtraEditors.XtraScrollableControl();
            this.pnlYetkiUstBar = new DevExpress.XtraEditors.PanelControl();
            this.chkTumYetkiler = new DevExpress.XtraEditors.CheckEdit();
            this.lblRol = new DevExpress.XtraEditors.LabelControl();
            this.cmbRol = new DevExpress.XtraEditors.ComboBoxEdit();
            this.btnSablonPlasiyer = new DevExpress.XtraEditors.SimpleButton();
            this.btnSablonDepocu = new DevExpress.XtraEditors.SimpleButton();
            this.btnSablonMuhasebe = new DevExpress.XtraEditors.SimpleButton();
            this.btnSablonOkunur = new DevExpress.XtraEditors.SimpleButton();
            this.btnSablonTemizle = new DevExpress.XtraEditors.SimpleButton();
            this.gcHesap = new DevExpress.XtraEditors.GroupControl();
            this.txtSifre = new DevExpress.XtraEditors.TextEdit();
            this.lbl3 = new DevExpress.XtraEditors.LabelControl();
            this.txtKullaniciAdi = new DevExpress.XtraEditors.TextEdit();
            this.lbl2 = new DevExpress.XtraEditors.LabelControl();
            this.txtAdSoyad = new DevExpress.XtraEditors.TextEdit();
            this.lbl1 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer.Panel1)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer.Panel2)).BeginInit();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridKullanicilar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvKullanicilar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlRight)).BeginInit();
            this.pnlRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlAltButonlar)).BeginInit();
            this.pnlAltButonlar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcYetki)).BeginInit();
            this.gcYetki.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabYetkiler)).BeginInit();
            this.tabYetkiler.SuspendLayout();
            this.tabPageOfis.SuspendLayout();
            this.tabPageMobil.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlYetkiUstBar)).BeginInit();
            this.pnlYetkiUstBar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkTumYetkiler.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbRol.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcHesap)).BeginInit();
            this.gcHesap.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtSifre.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtKullaniciAdi.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAdSoyad.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Location = new System.Drawing.Point(0, 0);
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.gridKullanicilar);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.pnlRight);
            this.splitContainer.Size = new System.Drawing.Size(1180, 680);
            this.splitContainer.SplitterPosition = 360;
            this.splitContainer.TabIndex = 0;
            // 
            // gridKullanicilar
            // 
            this.gridKullanicilar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridKullanicilar.Location = new System.Drawing.Point(0, 0);
            this.gridKullanicilar.MainView = this.gvKullanicilar;
            this.gridKullanicilar.Name = "gridKullanicilar";
            this.gridKullanicilar.Size = new System.Drawing.Size(360, 680);
            this.gridKullanicilar.TabIndex = 0;
            this.gridKullanicilar.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvKullanicilar});
            // 
            // gvKullanicilar
            // 
            this.gvKullanicilar.GridControl = this.gridKullanicilar;
            this.gvKullanicilar.Name = "gvKullanicilar";
            this.gvKullanicilar.OptionsBehavior.Editable = false;
            this.gvKullanicilar.OptionsView.ShowGroupPanel = false;
            // 
            // pnlRight
            // 
            this.pnlRight.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlRight.Controls.Add(this.gcYetki);
            this.pnlRight.Controls.Add(this.gcHesap);
            this.pnlRight.Controls.Add(this.pnlAltButonlar);
            this.pnlRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlRight.Name = "pnlRight";
            this.pnlRight.Padding = new System.Windows.Forms.Padding(10);
            this.pnlRight.Size = new System.Drawing.Size(810, 680);
            this.pnlRight.TabIndex = 0;
            // 
            // gcHesap
            // 
            this.gcHesap.Controls.Add(this.cmbRol);
            this.gcHesap.Controls.Add(this.lblRol);
            this.gcHesap.Controls.Add(this.txtSifre);
            this.gcHesap.Controls.Add(this.lbl3);
            this.gcHesap.Controls.Add(this.txtKullaniciAdi);
            this.gcHesap.Controls.Add(this.lbl2);
            this.gcHesap.Controls.Add(this.txtAdSoyad);
            this.gcHesap.Controls.Add(this.lbl1);
            this.gcHesap.Dock = System.Windows.Forms.DockStyle.Top;
            this.gcHesap.Name = "gcHesap";
            this.gcHesap.Size = new System.Drawing.Size(790, 125);
            this.gcHesap.TabIndex = 0;
            this.gcHesap.Text = "Kullanıcı Hesap Bilgileri";
            // 
            // lbl1
            // 
            this.lbl1.Location = new System.Drawing.Point(16, 36);
            this.lbl1.Text = "Ad Soyad:";
            // 
            // txtAdSoyad
            // 
            this.txtAdSoyad.Location = new System.Drawing.Point(105, 33);
            this.txtAdSoyad.Size = new System.Drawing.Size(260, 22);
            // 
            // lbl2
            // 
            this.lbl2.Location = new System.Drawing.Point(390, 36);
            this.lbl2.Text = "Kullanıcı Adı:";
            // 
            // txtKullaniciAdi
            // 
            this.txtKullaniciAdi.Location = new System.Drawing.Point(485, 33);
            this.txtKullaniciAdi.Size = new System.Drawing.Size(260, 22);
            // 
            // lbl3
            // 
            this.lbl3.Location = new System.Drawing.Point(16, 76);
            this.lbl3.Text = "Giriş Şifresi:";
            // 
            // txtSifre
            // 
            this.txtSifre.Location = new System.Drawing.Point(105, 73);
            this.txtSifre.Properties.UseSystemPasswordChar = true;
            this.txtSifre.Properties.NullValuePrompt = "(Değişmeyecekse boş bırakın)";
            this.txtSifre.Size = new System.Drawing.Size(260, 22);
            // 
            // lblRol
            // 
            this.lblRol.Location = new System.Drawing.Point(390, 76);
            this.lblRol.Text = "Rol Etiketi:";
            // 
            // cmbRol
            // 
            this.cmbRol.Location = new System.Drawing.Point(485, 73);
            this.cmbRol.Properties.Items.AddRange(new object[] {
            "Plasiyer",
            "Depocu",
            "Ön Muhasebe",
            "Denetçi",
            "Özel Yetkili",
            "Admin"});
            this.cmbRol.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.cmbRol.Size = new System.Drawing.Size(260, 22);
            // 
            // pnlAltButonlar
            // 
            this.pnlAltButonlar.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlAltButonlar.Controls.Add(this.btnTemizle);
            this.pnlAltButonlar.Controls.Add(this.btnSil);
            this.pnlAltButonlar.Controls.Add(this.btnKaydet);
            this.pnlAltButonlar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlAltButonlar.Height = 52;
            this.pnlAltButonlar.Padding = new System.Windows.Forms.Padding(0, 8, 0, 0);
            // 
            // btnTemizle
            // 
            this.btnTemizle.Location = new System.Drawing.Point(0, 10);
            this.btnTemizle.Size = new System.Drawing.Size(150, 38);
            this.btnTemizle.Text = "Yeni / Temizle";
            // 
            // btnSil
            // 
            this.btnSil.Appearance.BackColor = System.Drawing.Color.Crimson;
            this.btnSil.Appearance.ForeColor = System.Drawing.Color.White;
            this.btnSil.Appearance.Options.UseBackColor = true;
            this.btnSil.Appearance.Options.UseForeColor = true;
            this.btnSil.Location = new System.Drawing.Point(162, 10);
            this.btnSil.Size = new System.Drawing.Size(130, 38);
            this.btnSil.Text = "Kullanıcıyı Sil";
            // 
            // btnKaydet
            // 
            this.btnKaydet.Appearance.BackColor = System.Drawing.Color.SeaGreen;
            this.btnKaydet.Appearance.ForeColor = System.Drawing.Color.White;
            this.btnKaydet.Appearance.Font = new System.Drawing.Font("Tahoma", 9.5F, System.Drawing.FontStyle.Bold);
            this.btnKaydet.Appearance.Options.UseBackColor = true;
            this.btnKaydet.Appearance.Options.UseForeColor = true;
            this.btnKaydet.Appearance.Options.UseFont = true;
            this.btnKaydet.Location = new System.Drawing.Point(304, 10);
            this.btnKaydet.Size = new System.Drawing.Size(280, 38);
            this.btnKaydet.Text = "💾 Kaydet / Yetkileri Güncelle";
            // 
            // gcYetki
            // 
            this.gcYetki.Controls.Add(this.tabYetkiler);
            this.gcYetki.Controls.Add(this.pnlYetkiUstBar);
            this.gcYetki.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcYetki.Name = "gcYetki";
            this.gcYetki.Text = "Sistem, Ofis (Masaüstü) ve Mobil Saha Erişim İzinleri";
            // 
            // pnlYetkiUstBar
            // 
            this.pnlYetkiUstBar.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlYetkiUstBar.Controls.Add(this.btnSablonTemizle);
            this.pnlYetkiUstBar.Controls.Add(this.btnSablonOkunur);
            this.pnlYetkiUstBar.Controls.Add(this.btnSablonMuhasebe);
            this.pnlYetkiUstBar.Controls.Add(this.btnSablonDepocu);
            this.pnlYetkiUstBar.Controls.Add(this.btnSablonPlasiyer);
            this.pnlYetkiUstBar.Controls.Add(this.chkTumYetkiler);
            this.pnlYetkiUstBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlYetkiUstBar.Height = 76;
            // 
            // chkTumYetkiler
            // 
            this.chkTumYetkiler.Location = new System.Drawing.Point(10, 8);
            this.chkTumYetkiler.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.chkTumYetkiler.Properties.Appearance.ForeColor = System.Drawing.Color.Crimson;
            this.chkTumYetkiler.Properties.Appearance.Options.UseFont = true;
            this.chkTumYetkiler.Properties.Appearance.Options.UseForeColor = true;
            this.chkTumYetkiler.Properties.Caption = "👑 Tüm Yetkiler (Sistem Yöneticisi / Admin — Ofis + Mobil Sınırsız)";
            this.chkTumYetkiler.Size = new System.Drawing.Size(520, 22);
            // 
            // btnSablonPlasiyer
            // 
            this.btnSablonPlasiyer.Location = new System.Drawing.Point(10, 38);
            this.btnSablonPlasiyer.Size = new System.Drawing.Size(130, 30);
            this.btnSablonPlasiyer.Text = "🚚 Plasiyer Şablonu";
            // 
            // btnSablonDepocu
            // 
            this.btnSablonDepocu.Location = new System.Drawing.Point(148, 38);
            this.btnSablonDepocu.Size = new System.Drawing.Size(125, 30);
            this.btnSablonDepocu.Text = "📦 Depocu Şablonu";
            // 
            // btnSablonMuhasebe
            // 
            this.btnSablonMuhasebe.Location = new System.Drawing.Point(281, 38);
            this.btnSablonMuhasebe.Size = new System.Drawing.Size(145, 30);
            this.btnSablonMuhasebe.Text = "💼 Ön Muhasebe";
            // 
            // btnSablonOkunur
            // 
            this.btnSablonOkunur.Location = new System.Drawing.Point(434, 38);
            this.btnSablonOkunur.Size = new System.Drawing.Size(140, 30);
            this.btnSablonOkunur.Text = "👁 Salt Okunur";
            // 
            // btnSablonTemizle
            // 
            this.btnSablonTemizle.Location = new System.Drawing.Point(582, 38);
            this.btnSablonTemizle.Size = new System.Drawing.Size(125, 30);
            this.btnSablonTemizle.Text = "🧹 Tümünü Kaldır";
            // 
            // tabYetkiler
            // 
            this.tabYetkiler.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabYetkiler.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabPageOfis,
            this.tabPageMobil});
            this.tabYetkiler.SelectedTabPage = this.tabPageOfis;
            // 
            // tabPageOfis
            // 
            this.tabPageOfis.Controls.Add(this.scrollOfis);
            this.tabPageOfis.Text = "🖥️ Ofis (Masaüstü) Yetkileri";
            // 
            // scrollOfis
            // 
            this.scrollOfis.AutoScroll = true;
            this.scrollOfis.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // tabPageMobil
            // 
            this.tabPageMobil.Controls.Add(this.scrollMobil);
            this.tabPageMobil.Text = "📱 Mobil Saha & API Yetkileri";
            // 
            // scrollMobil
            // 
            this.scrollMobil.AutoScroll = true;
            this.scrollMobil.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // frmAyarlar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1180, 680);
            this.Controls.Add(this.splitContainer);
            this.Name = "frmAyarlar";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Ayarlar ve Kullanıcı Yetki Yönetimi";
            this.splitContainer.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer.Panel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer.Panel2)).EndInit();
            this.splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridKullanicilar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvKullanicilar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlRight)).EndInit();
            this.pnlRight.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlAltButonlar)).EndInit();
            this.pnlAltButonlar.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcYetki)).EndInit();
            this.gcYetki.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabYetkiler)).EndInit();
            this.tabYetkiler.ResumeLayout(false);
            this.tabPageOfis.ResumeLayout(false);
            this.tabPageMobil.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlYetkiUstBar)).EndInit();
            this.pnlYetkiUstBar.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkTumYetkiler.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbRol.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcHesap)).EndInit();
            this.gcHesap.ResumeLayout(false);
            this.gcHesap.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtSifre.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtKullaniciAdi.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAdSoyad.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraEditors.SplitContainerControl splitContainer;
        private DevExpress.XtraGrid.GridControl gridKullanicilar;
        /// <summary>
        /// Editable is off, so the user list is read-only.
        /// </summary>
        private DevExpress.XtraGrid.Views.Grid.GridView gvKullanicilar;
        /// <summary>
        /// The Fill group is added before the Top and Bottom children, so it is docked last and
        /// takes only the space they leave.
        /// </summary>
        private DevExpress.XtraEditors.PanelControl pnlRight;
        private DevExpress.XtraEditors.PanelControl pnlAltButonlar;
        private DevExpress.XtraEditors.SimpleButton btnKaydet;
        private DevExpress.XtraEditors.SimpleButton btnSil;
        private DevExpress.XtraEditors.SimpleButton btnTemizle;
        private DevExpress.XtraEditors.GroupControl gcYetki;
        private DevExpress.XtraEditors.PanelControl pnlYetkiUstBar;
        private DevExpress.XtraEditors.CheckEdit chkTumYetkiler;
        private DevExpress.XtraEditors.SimpleButton btnSablonPlasiyer;
        private DevExpress.XtraEditors.SimpleButton btnSablonDepocu;
        private DevExpress.XtraEditors.SimpleButton btnSablonMuhasebe;
        private DevExpress.XtraEditors.SimpleButton btnSablonOkunur;
        private DevExpress.XtraEditors.SimpleButton btnSablonTemizle;
        private DevExpress.XtraTab.XtraTabControl tabYetkiler;
        private DevExpress.XtraTab.XtraTabPage tabPageOfis;
        private DevExpress.XtraTab.XtraTabPage tabPageMobil;
        /// <summary>
        /// Both scroll areas get no children here; AutoScroll lets them hold more content than
        /// fits.
        /// </summary>
        private DevExpress.XtraEditors.XtraScrollableControl scrollOfis;
        private DevExpress.XtraEditors.XtraScrollableControl scrollMobil;
        private DevExpress.XtraEditors.GroupControl gcHesap;
        /// <summary>
        /// The text is masked, and its prompt asks the user to leave it empty when the password is
        /// not changing.
        /// </summary>
        private DevExpress.XtraEditors.TextEdit txtSifre;
        private DevExpress.XtraEditors.LabelControl lbl3;
        private DevExpress.XtraEditors.TextEdit txtKullaniciAdi;
        private DevExpress.XtraEditors.LabelControl lbl2;
        private DevExpress.XtraEditors.TextEdit txtAdSoyad;
        private DevExpress.XtraEditors.LabelControl lbl1;
        private DevExpress.XtraEditors.LabelControl lblRol;
        /// <summary>
        /// The Standard edit style lets a role be typed that is not among the six listed items.
        /// </summary>
        private DevExpress.XtraEditors.ComboBoxEdit cmbRol;
    }
}
