namespace LORBETOR._4
{
    partial class frmHizliUrunSecimi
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
            this.pnlTop = new DevExpress.XtraEditors.PanelControl();
            this.lblBaslik = new DevExpress.XtraEditors.LabelControl();
            this.lblBilgi = new DevExpress.XtraEditors.LabelControl();
            this.pnlBottom = new DevExpress.XtraEditors.PanelControl();
            this.lblSeciliBilgi = new DevExpress.XtraEditors.LabelControl();
            this.btnKaydet = new DevExpress.XtraEditors.SimpleButton();
            this.btnIptal = new DevExpress.XtraEditors.SimpleButton();
            this.splitContainer = new DevExpress.XtraEditors.SplitContainerControl();
            this.pnlSol = new DevExpress.XtraEditors.PanelControl();
            this.pnlMevcutTop = new DevExpress.XtraEditors.PanelControl();
            this.lblMevcutBaslik = new DevExpress.XtraEditors.LabelControl();
            this.txtArama = new DevExpress.XtraEditors.TextEdit();
            this.gcMevcut = new DevExpress.XtraGrid.GridControl();
            this.gvMevcut = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.pnlTransfer = new DevExpress.XtraEditors.PanelControl();
            this.btnEkle = new DevExpress.XtraEditors.SimpleButton();
            this.btnTumunuEkle = new DevExpress.XtraEditors.SimpleButton();
            this.btnCikar = new DevExpress.XtraEditors.SimpleButton();
            this.btnTumunuCikar = new DevExpress.XtraEditors.SimpleButton();
            this.pnlSag = new DevExpress.XtraEditors.PanelControl();
            this.pnlSecilenTop = new DevExpress.XtraEditors.PanelControl();
            this.lblSecilenBaslik = new DevExpress.XtraEditors.LabelControl();
            this.lblSecilenAltBilgi = new DevExpress.XtraEditors.LabelControl();
            this.gcSecilen = new DevExpress.XtraGrid.GridControl();
            this.gvSecilen = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.pnlReorder = new DevExpress.XtraEditors.PanelControl();
            this.btnYukari = new DevExpress.XtraEditors.SimpleButton();
            this.btnAsagi = new DevExpress.XtraEditors.SimpleButton();
            this.btnAdDegistir = new DevExpress.XtraEditors.SimpleButton();
            this.btnVarsayilanAd = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.pnlTop)).BeginInit();
            this.pnlTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlBottom)).BeginInit();
            this.pnlBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlSol)).BeginInit();
            this.pnlSol.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlMevcutTop)).BeginInit();
            this.pnlMevcutTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtArama.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcMevcut)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvMevcut)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlTransfer)).BeginInit();
            this.pnlTransfer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlSag)).BeginInit();
            this.pnlSag.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlSecilenTop)).BeginInit();
            this.pnlSecilenTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcSecilen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvSecilen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlReorder)).BeginInit();
            this.pnlReorder.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.lblBaslik);
            this.pnlTop.Controls.Add(this.lblBilgi);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(1020, 52);
            this.pnlTop.TabIndex = 0;
            // 
            // lblBaslik
            // 
            this.lblBaslik.Appearance.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold);
            this.lblBaslik.Appearance.Options.UseFont = true;
            this.lblBaslik.Location = new System.Drawing.Point(14, 8);
            this.lblBaslik.Name = "lblBaslik";
            this.lblBaslik.Size = new System.Drawing.Size(395, 20);
            this.lblBaslik.TabIndex = 0;
            this.lblBaslik.Text = "Sık Satılan Hızlı Ürünleri ve Butonları Özelleştir";
            // 
            // lblBilgi
            // 
            this.lblBilgi.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.5F);
            this.lblBilgi.Appearance.Options.UseFont = true;
            this.lblBilgi.Location = new System.Drawing.Point(14, 31);
            this.lblBilgi.Name = "lblBilgi";
            this.lblBilgi.Size = new System.Drawing.Size(680, 13);
            this.lblBilgi.TabIndex = 1;
            this.lblBilgi.Text = "Sol listeden ürünleri seçip sağa aktarın. Sağ taraftaki hızlı satış butonlarının sırasını ve buton üzerindeki adı dilediğiniz gibi özelleştirin.";
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.lblSeciliBilgi);
            this.pnlBottom.Controls.Add(this.btnKaydet);
            this.pnlBottom.Controls.Add(this.btnIptal);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(0, 560);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(1020, 42);
            this.pnlBottom.TabIndex = 2;
            // 
            // lblSeciliBilgi
            // 
            this.lblSeciliBilgi.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.lblSeciliBilgi.Appearance.Options.UseFont = true;
            this.lblSeciliBilgi.Location = new System.Drawing.Point(14, 13);
            this.lblSeciliBilgi.Name = "lblSeciliBilgi";
            this.lblSeciliBilgi.Size = new System.Drawing.Size(185, 15);
            this.lblSeciliBilgi.TabIndex = 0;
            this.lblSeciliBilgi.Text = "Seçilen Hızlı Satış Buton Sayısı: 0";
            // 
            // btnKaydet
            // 
            this.btnKaydet.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnKaydet.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F, System.Drawing.FontStyle.Bold);
            this.btnKaydet.Appearance.Options.UseFont = true;
            this.btnKaydet.Location = new System.Drawing.Point(780, 6);
            this.btnKaydet.Name = "btnKaydet";
            this.btnKaydet.Size = new System.Drawing.Size(140, 30);
            this.btnKaydet.TabIndex = 1;
            this.btnKaydet.Text = "Kaydet ve Uygula";
            this.btnKaydet.Click += new System.EventHandler(this.btnKaydet_Click);
            // 
            // btnIptal
            // 
            this.btnIptal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnIptal.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnIptal.Appearance.Options.UseFont = true;
            this.btnIptal.Location = new System.Drawing.Point(928, 6);
            this.btnIptal.Name = "btnIptal";
            this.btnIptal.Size = new System.Drawing.Size(80, 30);
            this.btnIptal.TabIndex = 2;
            this.btnIptal.Text = "Vazgeç";
            this.btnIptal.Click += new System.EventHandler(this.btnIptal_Click);
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Location = new System.Drawing.Point(0, 52);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Panel1.Controls.Add(this.pnlSol);
            this.splitContainer.Panel1.Text = "Panel1";
            this.splitContainer.Panel2.Controls.Add(this.pnlSag);
            this.splitContainer.Panel2.Text = "Panel2";
            this.splitContainer.Size = new System.Drawing.Size(1020, 508);
            this.splitContainer.SplitterPosition = 490;
            this.splitContainer.TabIndex = 1;
            // 
            // pnlSol
            // 
            this.pnlSol.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlSol.Controls.Add(this.gcMevcut);
            this.pnlSol.Controls.Add(this.pnlTransfer);
            this.pnlSol.Controls.Add(this.pnlMevcutTop);
            this.pnlSol.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSol.Location = new System.Drawing.Point(0, 0);
            this.pnlSol.Name = "pnlSol";
            this.pnlSol.Size = new System.Drawing.Size(490, 508);
            this.pnlSol.TabIndex = 0;
            // 
            // pnlMevcutTop
            // 
            this.pnlMevcutTop.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlMevcutTop.Controls.Add(this.lblMevcutBaslik);
            this.pnlMevcutTop.Controls.Add(this.txtArama);
            this.pnlMevcutTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlMevcutTop.Location = new System.Drawing.Point(0, 0);
            this.pnlMevcutTop.Name = "pnlMevcutTop";
            this.pnlMevcutTop.Size = new System.Drawing.Size(490, 56);
            this.pnlMevcutTop.TabIndex = 0;
            // 
            // lblMevcutBaslik
            // 
            this.lblMevcutBaslik.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.lblMevcutBaslik.Appearance.Options.UseFont = true;
            this.lblMevcutBaslik.Location = new System.Drawing.Point(8, 6);
            this.lblMevcutBaslik.Name = "lblMevcutBaslik";
            this.lblMevcutBaslik.Size = new System.Drawing.Size(177, 15);
            this.lblMevcutBaslik.TabIndex = 0;
            this.lblMevcutBaslik.Text = "Tüm Ürünler (Mevcut Stoklar)";
            // 
            // txtArama
            // 
            this.txtArama.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtArama.Location = new System.Drawing.Point(8, 26);
            this.txtArama.Name = "txtArama";
            this.txtArama.Properties.NullValuePrompt = "Ürün ara (Adı, Barkod veya Stok Kodu)...";
            this.txtArama.Size = new System.Drawing.Size(474, 24);
            this.txtArama.TabIndex = 1;
            // 
            // pnlTransfer
            // 
            this.pnlTransfer.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlTransfer.Controls.Add(this.btnEkle);
            this.pnlTransfer.Controls.Add(this.btnTumunuEkle);
            this.pnlTransfer.Controls.Add(this.btnCikar);
            this.pnlTransfer.Controls.Add(this.btnTumunuCikar);
            this.pnlTransfer.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlTransfer.Location = new System.Drawing.Point(434, 56);
            this.pnlTransfer.Name = "pnlTransfer";
            this.pnlTransfer.Size = new System.Drawing.Size(56, 452);
            this.pnlTransfer.TabIndex = 1;
            // 
            // btnEkle
            // 
            this.btnEkle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEkle.Appearance.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold);
            this.btnEkle.Appearance.Options.UseFont = true;
            this.btnEkle.Location = new System.Drawing.Point(5, 120);
            this.btnEkle.Name = "btnEkle";
            this.btnEkle.Size = new System.Drawing.Size(46, 32);
            this.btnEkle.TabIndex = 0;
            this.btnEkle.Text = ">";
            this.btnEkle.ToolTip = "Seçili Ürünü Sağa Ekle";
            this.btnEkle.Click += new System.EventHandler(this.btnEkle_Click);
            // 
            // btnTumunuEkle
            // 
            this.btnTumunuEkle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTumunuEkle.Appearance.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.btnTumunuEkle.Appearance.Options.UseFont = true;
            this.btnTumunuEkle.Location = new System.Drawing.Point(5, 158);
            this.btnTumunuEkle.Name = "btnTumunuEkle";
            this.btnTumunuEkle.Size = new System.Drawing.Size(46, 32);
            this.btnTumunuEkle.TabIndex = 1;
            this.btnTumunuEkle.Text = ">>";
            this.btnTumunuEkle.ToolTip = "Tüm Listeyi Sağa Ekle";
            this.btnTumunuEkle.Click += new System.EventHandler(this.btnTumunuEkle_Click);
            // 
            // btnCikar
            // 
            this.btnCikar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCikar.Appearance.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold);
            this.btnCikar.Appearance.Options.UseFont = true;
            this.btnCikar.Location = new System.Drawing.Point(5, 204);
            this.btnCikar.Name = "btnCikar";
            this.btnCikar.Size = new System.Drawing.Size(46, 32);
            this.btnCikar.TabIndex = 2;
            this.btnCikar.Text = "<";
            this.btnCikar.ToolTip = "Seçili Ürünü Çıkar";
            this.btnCikar.Click += new System.EventHandler(this.btnCikar_Click);
            // 
            // btnTumunuCikar
            // 
            this.btnTumunuCikar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTumunuCikar.Appearance.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.btnTumunuCikar.Appearance.Options.UseFont = true;
            this.btnTumunuCikar.Location = new System.Drawing.Point(5, 242);
            this.btnTumunuCikar.Name = "btnTumunuCikar";
            this.btnTumunuCikar.Size = new System.Drawing.Size(46, 32);
            this.btnTumunuCikar.TabIndex = 3;
            this.btnTumunuCikar.Text = "<<";
            this.btnTumunuCikar.ToolTip = "Tüm Seçilenleri Kaldır";
            this.btnTumunuCikar.Click += new System.EventHandler(this.btnTumunuCikar_Click);
            // 
            // gcMevcut
            // 
            this.gcMevcut.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcMevcut.Location = new System.Drawing.Point(0, 56);
            this.gcMevcut.MainView = this.gvMevcut;
            this.gcMevcut.Name = "gcMevcut";
            this.gcMevcut.Size = new System.Drawing.Size(434, 452);
            this.gcMevcut.TabIndex = 2;
            this.gcMevcut.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvMevcut});
            // 
            // gvMevcut
            // 
            this.gvMevcut.GridControl = this.gcMevcut;
            this.gvMevcut.Name = "gvMevcut";
            this.gvMevcut.OptionsBehavior.Editable = false;
            this.gvMevcut.OptionsSelection.MultiSelect = true;
            this.gvMevcut.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CheckBoxRowSelect;
            this.gvMevcut.OptionsView.ShowGroupPanel = false;
            this.gvMevcut.OptionsView.ShowIndicator = false;
            this.gvMevcut.RowHeight = 22;
            this.gvMevcut.DoubleClick += new System.EventHandler(this.gvMevcut_DoubleClick);
            // 
            // pnlSag
            // 
            this.pnlSag.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlSag.Controls.Add(this.gcSecilen);
            this.pnlSag.Controls.Add(this.pnlReorder);
            this.pnlSag.Controls.Add(this.pnlSecilenTop);
            this.pnlSag.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSag.Location = new System.Drawing.Point(0, 0);
            this.pnlSag.Name = "pnlSag";
            this.pnlSag.Size = new System.Drawing.Size(520, 508);
            this.pnlSag.TabIndex = 0;
            // 
            // pnlSecilenTop
            // 
            this.pnlSecilenTop.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlSecilenTop.Controls.Add(this.lblSecilenBaslik);
            this.pnlSecilenTop.Controls.Add(this.lblSecilenAltBilgi);
            this.pnlSecilenTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlSecilenTop.Location = new System.Drawing.Point(0, 0);
            this.pnlSecilenTop.Name = "pnlSecilenTop";
            this.pnlSecilenTop.Size = new System.Drawing.Size(520, 56);
            this.pnlSecilenTop.TabIndex = 0;
            // 
            // lblSecilenBaslik
            // 
            this.lblSecilenBaslik.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.lblSecilenBaslik.Appearance.Options.UseFont = true;
            this.lblSecilenBaslik.Location = new System.Drawing.Point(10, 6);
            this.lblSecilenBaslik.Name = "lblSecilenBaslik";
            this.lblSecilenBaslik.Size = new System.Drawing.Size(207, 15);
            this.lblSecilenBaslik.TabIndex = 0;
            this.lblSecilenBaslik.Text = "Hızlı Satış Butonları (Seçilenler)";
            // 
            // lblSecilenAltBilgi
            // 
            this.lblSecilenAltBilgi.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.lblSecilenAltBilgi.Appearance.Options.UseFont = true;
            this.lblSecilenAltBilgi.Location = new System.Drawing.Point(10, 29);
            this.lblSecilenAltBilgi.Name = "lblSecilenAltBilgi";
            this.lblSecilenAltBilgi.Size = new System.Drawing.Size(415, 13);
            this.lblSecilenAltBilgi.TabIndex = 1;
            this.lblSecilenAltBilgi.Text = "Buton Adı sütununa çift tıklayarak metni değiştirebilir, sağ butonlarla sırayı taşıyabilirsiniz.";
            // 
            // pnlReorder
            // 
            this.pnlReorder.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlReorder.Controls.Add(this.btnYukari);
            this.pnlReorder.Controls.Add(this.btnAsagi);
            this.pnlReorder.Controls.Add(this.btnAdDegistir);
            this.pnlReorder.Controls.Add(this.btnVarsayilanAd);
            this.pnlReorder.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlReorder.Location = new System.Drawing.Point(460, 56);
            this.pnlReorder.Name = "pnlReorder";
            this.pnlReorder.Size = new System.Drawing.Size(60, 452);
            this.pnlReorder.TabIndex = 1;
            // 
            // btnYukari
            // 
            this.btnYukari.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnYukari.Appearance.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold);
            this.btnYukari.Appearance.Options.UseFont = true;
            this.btnYukari.Location = new System.Drawing.Point(6, 115);
            this.btnYukari.Name = "btnYukari";
            this.btnYukari.Size = new System.Drawing.Size(48, 34);
            this.btnYukari.TabIndex = 0;
            this.btnYukari.Text = "▲";
            this.btnYukari.ToolTip = "Yukarı Taşı";
            this.btnYukari.Click += new System.EventHandler(this.btnYukari_Click);
            // 
            // btnAsagi
            // 
            this.btnAsagi.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAsagi.Appearance.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold);
            this.btnAsagi.Appearance.Options.UseFont = true;
            this.btnAsagi.Location = new System.Drawing.Point(6, 155);
            this.btnAsagi.Name = "btnAsagi";
            this.btnAsagi.Size = new System.Drawing.Size(48, 34);
            this.btnAsagi.TabIndex = 1;
            this.btnAsagi.Text = "▼";
            this.btnAsagi.ToolTip = "Aşağı Taşı";
            this.btnAsagi.Click += new System.EventHandler(this.btnAsagi_Click);
            // 
            // btnAdDegistir
            // 
            this.btnAdDegistir.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAdDegistir.Appearance.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.btnAdDegistir.Appearance.Options.UseFont = true;
            this.btnAdDegistir.Location = new System.Drawing.Point(6, 205);
            this.btnAdDegistir.Name = "btnAdDegistir";
            this.btnAdDegistir.Size = new System.Drawing.Size(48, 34);
            this.btnAdDegistir.TabIndex = 2;
            this.btnAdDegistir.Text = "✏";
            this.btnAdDegistir.ToolTip = "Buton Metnini Düzenle";
            this.btnAdDegistir.Click += new System.EventHandler(this.btnAdDegistir_Click);
            // 
            // btnVarsayilanAd
            // 
            this.btnVarsayilanAd.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnVarsayilanAd.Appearance.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.btnVarsayilanAd.Appearance.Options.UseFont = true;
            this.btnVarsayilanAd.Location = new System.Drawing.Point(6, 245);
            this.btnVarsayilanAd.Name = "btnVarsayilanAd";
            this.btnVarsayilanAd.Size = new System.Drawing.Size(48, 34);
            this.btnVarsayilanAd.TabIndex = 3;
            this.btnVarsayilanAd.Text = "↺";
            this.btnVarsayilanAd.ToolTip = "Orijinal Ürün Adına Sıfırla";
            this.btnVarsayilanAd.Click += new System.EventHandler(this.btnVarsayilanAd_Click);
            // 
            // gcSecilen
            // 
            this.gcSecilen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcSecilen.Location = new System.Drawing.Point(0, 56);
            this.gcSecilen.MainView = this.gvSecilen;
            this.gcSecilen.Name = "gcSecilen";
            this.gcSecilen.Size = new System.Drawing.Size(460, 452);
            this.gcSecilen.TabIndex = 2;
            this.gcSecilen.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvSecilen});
            // 
            // gvSecilen
            // 
            this.gvSecilen.GridControl = this.gcSecilen;
            this.gvSecilen.Name = "gvSecilen";
            this.gvSecilen.OptionsSelection.MultiSelect = true;
            this.gvSecilen.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CheckBoxRowSelect;
            this.gvSecilen.OptionsView.ShowGroupPanel = false;
            this.gvSecilen.OptionsView.ShowIndicator = false;
            this.gvSecilen.RowHeight = 22;
            this.gvSecilen.DoubleClick += new System.EventHandler(this.gvSecilen_DoubleClick);
            // 
            // frmHizliUrunSecimi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1020, 602);
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.pnlBottom);
            this.Controls.Add(this.pnlTop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.MaximizeBox = true;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(850, 480);
            this.Name = "frmHizliUrunSecimi";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Hızlı Satış Butonları ve Ürün Özelleştirme";
            ((System.ComponentModel.ISupportInitialize)(this.pnlTop)).EndInit();
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlBottom)).EndInit();
            this.pnlBottom.ResumeLayout(false);
            this.pnlBottom.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlSol)).EndInit();
            this.pnlSol.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlMevcutTop)).EndInit();
            this.pnlMevcutTop.ResumeLayout(false);
            this.pnlMevcutTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtArama.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcMevcut)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvMevcut)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlTransfer)).EndInit();
            this.pnlTransfer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlSag)).EndInit();
            this.pnlSag.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlSecilenTop)).EndInit();
            this.pnlSecilenTop.ResumeLayout(false);
            this.pnlSecilenTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcSecilen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvSecilen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlReorder)).EndInit();
            this.pnlReorder.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private DevExpress.XtraEditors.PanelControl pnlTop;
        private DevExpress.XtraEditors.LabelControl lblBaslik;
        private DevExpress.XtraEditors.LabelControl lblBilgi;
        private DevExpress.XtraEditors.PanelControl pnlBottom;
        private DevExpress.XtraEditors.LabelControl lblSeciliBilgi;
        private DevExpress.XtraEditors.SimpleButton btnKaydet;
        private DevExpress.XtraEditors.SimpleButton btnIptal;
        private DevExpress.XtraEditors.SplitContainerControl splitContainer;
        private DevExpress.XtraEditors.PanelControl pnlSol;
        private DevExpress.XtraEditors.PanelControl pnlMevcutTop;
        private DevExpress.XtraEditors.LabelControl lblMevcutBaslik;
        private DevExpress.XtraEditors.TextEdit txtArama;
        private DevExpress.XtraGrid.GridControl gcMevcut;
        private DevExpress.XtraGrid.Views.Grid.GridView gvMevcut;
        private DevExpress.XtraEditors.PanelControl pnlTransfer;
        private DevExpress.XtraEditors.SimpleButton btnEkle;
        private DevExpress.XtraEditors.SimpleButton btnTumunuEkle;
        private DevExpress.XtraEditors.SimpleButton btnCikar;
        private DevExpress.XtraEditors.SimpleButton btnTumunuCikar;
        private DevExpress.XtraEditors.PanelControl pnlSag;
        private DevExpress.XtraEditors.PanelControl pnlSecilenTop;
        private DevExpress.XtraEditors.LabelControl lblSecilenBaslik;
        private DevExpress.XtraEditors.LabelControl lblSecilenAltBilgi;
        private DevExpress.XtraGrid.GridControl gcSecilen;
        private DevExpress.XtraGrid.Views.Grid.GridView gvSecilen;
        private DevExpress.XtraEditors.PanelControl pnlReorder;
        private DevExpress.XtraEditors.SimpleButton btnYukari;
        private DevExpress.XtraEditors.SimpleButton btnAsagi;
        private DevExpress.XtraEditors.SimpleButton btnAdDegistir;
        private DevExpress.XtraEditors.SimpleButton btnVarsayilanAd;
    }
}
