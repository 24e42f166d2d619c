using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace LORBETOR._4
{
    partial class frmStokBirlestir
    {
        private System.ComponentModel.IContainer components;

        private DevExpress.XtraEditors.PanelControl pnlBanner;
        private DevExpress.XtraEditors.LabelControl lblBannerTitle;
        private DevExpress.XtraEditors.LabelControl lblBannerDesc;

        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private DevExpress.XtraEditors.GroupControl grpKaynak;
        private DevExpress.XtraEditors.LabelControl lblKaynakSecim;
        private DevExpress.XtraEditors.SearchLookUpEdit sluKaynak;
        private DevExpress.XtraGrid.Views.Grid.GridView sluKaynakView;
        private DevExpress.XtraEditors.PanelControl pnlKaynakDetay;
        private DevExpress.XtraEditors.LabelControl lblK1_Title;
        private DevExpress.XtraEditors.LabelControl lblK1_Val;
        private DevExpress.XtraEditors.LabelControl lblK2_Title;
        private DevExpress.XtraEditors.LabelControl lblK2_Val;
        private DevExpress.XtraEditors.LabelControl lblK3_Title;
        private DevExpress.XtraEditors.LabelControl lblK3_Val;
        private DevExpress.XtraEditors.LabelControl lblK4_Title;
        private DevExpress.XtraEditors.LabelControl lblK4_Val;
        private DevExpress.XtraEditors.LabelControl lblK5_Title;
        private DevExpress.XtraEditors.LabelControl lblK5_Val;

        private DevExpress.XtraEditors.GroupControl grpHedef;
        private DevExpress.XtraEditors.LabelControl lblHedefSecim;
        private DevExpress.XtraEditors.SearchLookUpEdit sluHedef;
        private DevExpress.XtraGrid.Views.Grid.GridView sluHedefView;
        private DevExpress.XtraEditors.PanelControl pnlHedefDetay;
        private DevExpress.XtraEditors.LabelControl lblH1_Title;
        private DevExpress.XtraEditors.LabelControl lblH1_Val;
        private DevExpress.XtraEditors.LabelControl lblH2_Title;
        private DevExpress.XtraEditors.LabelControl lblH2_Val;
        private DevExpress.XtraEditors.LabelControl lblH3_Title;
        private DevExpress.XtraEditors.LabelControl lblH3_Val;
        private DevExpress.XtraEditors.LabelControl lblH4_Title;
        private DevExpress.XtraEditors.LabelControl lblH4_Val;
        private DevExpress.XtraEditors.LabelControl lblH5_Title;
        private DevExpress.XtraEditors.LabelControl lblH5_Val;

        private DevExpress.XtraEditors.GroupControl grpIslem;
        private DevExpress.XtraEditors.LabelControl lblOzetBaslik;
        private DevExpress.XtraEditors.LabelControl lblOzetYeniStok;
        private DevExpress.XtraEditors.LabelControl lblOzetHareket;
        private DevExpress.XtraEditors.CheckEdit chkKaynakSil;
        private DevExpress.XtraEditors.CheckEdit chkAciklamaGuncelle;
        private DevExpress.XtraEditors.SimpleButton btnBirlestir;
        private DevExpress.XtraEditors.SimpleButton btnTemizle;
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
            this.pnlBanner = new DevExpress.XtraEditors.PanelControl();
            this.lblBannerTitle = new DevExpress.XtraEditors.LabelControl();
            this.lblBannerDesc = new DevExpress.XtraEditors.LabelControl();
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.grpKaynak = new DevExpress.XtraEditors.GroupControl();
            this.lblKaynakSecim = new DevExpress.XtraEditors.LabelControl();
            this.sluKaynak = new DevExpress.XtraEditors.SearchLookUpEdit();
            this.sluKaynakView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.pnlKaynakDetay = new DevExpress.XtraEditors.PanelControl();
            this.lblK1_Title = new DevExpress.XtraEditors.LabelControl();
            this.lblK1_Val = new DevExpress.XtraEditors.LabelControl();
            this.lblK2_Title = new DevExpress.XtraEditors.LabelControl();
            this.lblK2_Val = new DevExpress.XtraEditors.LabelControl();
            this.lblK3_Title = new DevExpress.XtraEditors.LabelControl();
            this.lblK3_Val = new DevExpress.XtraEditors.LabelControl();
            this.lblK4_Title = new DevExpress.XtraEditors.LabelControl();
            this.lblK4_Val = new DevExpress.XtraEditors.LabelControl();
            this.lblK5_Title = new DevExpress.XtraEditors.LabelControl();
            this.lblK5_Val = new DevExpress.XtraEditors.LabelControl();
            this.grpHedef = new DevExpress.XtraEditors.GroupControl();
            this.lblHedefSecim = new DevExpress.XtraEditors.LabelControl();
            this.sluHedef = new DevExpress.XtraEditors.SearchLookUpEdit();
            this.sluHedefView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.pnlHedefDetay = new DevExpress.XtraEditors.PanelControl();
            this.lblH1_Title = new DevExpress.XtraEditors.LabelControl();
            this.lblH1_Val = new DevExpress.XtraEditors.LabelControl();
            this.lblH2_Title = new DevExpress.XtraEditors.LabelControl();
            this.lblH2_Val = new DevExpress.XtraEditors.LabelControl();
            this.lblH3_Title = new DevExpress.XtraEditors.LabelControl();
            this.lblH3_Val = new DevExpress.XtraEditors.LabelControl();
            this.lblH4_Title = new DevExpress.XtraEditors.LabelControl();
            this.lblH4_Val = new DevExpress.XtraEditors.LabelControl();
            this.lblH5_Title = new DevExpress.XtraEditors.LabelControl();
            this.lblH5_Val = new DevExpress.XtraEditors.LabelControl();
            this.grpIslem = new DevExpress.XtraEditors.GroupControl();
            this.lblOzetBaslik = new DevExpress.XtraEditors.LabelControl();
            this.lblOzetYeniStok = new DevExpress.XtraEditors.LabelControl();
            this.lblOzetHareket = new DevExpress.XtraEditors.LabelControl();
            this.chkKaynakSil = new DevExpress.XtraEditors.CheckEdit();
            this.chkAciklamaGuncelle = new DevExpress.XtraEditors.CheckEdit();
            this.btnBirlestir = new DevExpress.XtraEditors.SimpleButton();
            this.btnTemizle = new DevExpress.XtraEditors.SimpleButton();
            this.btnKapat = new DevExpress.XtraEditors.SimpleButton();

            ((System.ComponentModel.ISupportInitialize)(this.pnlBanner)).BeginInit();
            this.pnlBanner.SuspendLayout();
            this.tlpMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpKaynak)).BeginInit();
            this.grpKaynak.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sluKaynak.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sluKaynakView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlKaynakDetay)).BeginInit();
            this.pnlKaynakDetay.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpHedef)).BeginInit();
            this.grpHedef.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sluHedef.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sluHedefView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlHedefDetay)).BeginInit();
            this.pnlHedefDetay.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpIslem)).BeginInit();
            this.grpIslem.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkKaynakSil.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAciklamaGuncelle.Properties)).BeginInit();
            this.SuspendLayout();

            // ==================== SİHİRBAZ BANNER ====================
            this.pnlBanner.Appearance.BackColor = Color.FromArgb(245, 248, 252);
            this.pnlBanner.Appearance.Options.UseBackColor = true;
            this.pnlBanner.Controls.Add(this.lblBannerTitle);
            this.pnlBanner.Controls.Add(this.lblBannerDesc);
            this.pnlBanner.Dock = DockStyle.Top;
            this.pnlBanner.Location = new Point(0, 0);
            this.pnlBanner.Name = "pnlBanner";
            this.pnlBanner.Size = new Size(1000, 68);
            this.pnlBanner.TabIndex = 0;

            this.lblBannerTitle.Appearance.Font = new Font("Segoe UI", 11.5f, FontStyle.Bold);
            this.lblBannerTitle.Appearance.ForeColor = Color.FromArgb(30, 60, 110);
            this.lblBannerTitle.Appearance.Options.UseFont = true;
            this.lblBannerTitle.Appearance.Options.UseForeColor = true;
            this.lblBannerTitle.Location = new Point(18, 12);
            this.lblBannerTitle.Name = "lblBannerTitle";
            this.lblBannerTitle.Size = new Size(430, 21);
            this.lblBannerTitle.TabIndex = 0;
            this.lblBannerTitle.Text = "STOK KARTI BİRLEŞTİRME VE TEKİLLEŞTİRME SİHİRBAZI";

            this.lblBannerDesc.Appearance.Font = new Font("Segoe UI", 8.8f);
            this.lblBannerDesc.Appearance.ForeColor = Color.FromArgb(100, 110, 125);
            this.lblBannerDesc.Appearance.Options.UseFont = true;
            this.lblBannerDesc.Appearance.Options.UseForeColor = true;
            this.lblBannerDesc.Location = new Point(19, 36);
            this.lblBannerDesc.Name = "lblBannerDesc";
            this.lblBannerDesc.Size = new Size(780, 15);
            this.lblBannerDesc.TabIndex = 1;
            this.lblBannerDesc.Text = "Mükerrer veya farklı isimlerle açılmış stok kartlarını tek bir ana stokta toplar. Kaynak ürünün tüm cari hareketleri, fiş satırları ve depo bakiyeleri seçilen ana stoka aktarılır.";

            // ==================== İŞLEM PANELİ (ALT KISIM) ====================
            this.grpIslem.AppearanceCaption.Font = new Font("Segoe UI", 9f, FontStyle.Bold);
            this.grpIslem.AppearanceCaption.Options.UseFont = true;
            this.grpIslem.Controls.Add(this.lblOzetBaslik);
            this.grpIslem.Controls.Add(this.lblOzetYeniStok);
            this.grpIslem.Controls.Add(this.lblOzetHareket);
            this.grpIslem.Controls.Add(this.chkKaynakSil);
            this.grpIslem.Controls.Add(this.chkAciklamaGuncelle);
            this.grpIslem.Controls.Add(this.btnBirlestir);
            this.grpIslem.Controls.Add(this.btnTemizle);
            this.grpIslem.Controls.Add(this.btnKapat);
            this.grpIslem.Dock = DockStyle.Bottom;
            this.grpIslem.Location = new Point(0, 485);
            this.grpIslem.Name = "grpIslem";
            this.grpIslem.Size = new Size(1000, 165);
            this.grpIslem.TabIndex = 2;
            this.grpIslem.Text = "3. BİRLEŞTİRME ÖNİZLEMESİ VE İŞLEM ONAYI";

            this.lblOzetBaslik.Appearance.Font = new Font("Segoe UI", 9.5f, FontStyle.Bold);
            this.lblOzetBaslik.Appearance.ForeColor = Color.DarkSlateGray;
            this.lblOzetBaslik.Appearance.Options.UseFont = true;
            this.lblOzetBaslik.Appearance.Options.UseForeColor = true;
            this.lblOzetBaslik.Location = new Point(20, 34);
            this.lblOzetBaslik.Name = "lblOzetBaslik";
            this.lblOzetBaslik.Size = new Size(76, 17);
            this.lblOzetBaslik.TabIndex = 0;
            this.lblOzetBaslik.Text = "İşlem Özeti:";

            this.lblOzetYeniStok.Appearance.Font = new Font("Segoe UI", 11f, FontStyle.Bold);
            this.lblOzetYeniStok.Appearance.ForeColor = Color.FromArgb(20, 110, 190);
            this.lblOzetYeniStok.Appearance.Options.UseFont = true;
            this.lblOzetYeniStok.Appearance.Options.UseForeColor = true;
            this.lblOzetYeniStok.Location = new Point(20, 58);
            this.lblOzetYeniStok.Name = "lblOzetYeniStok";
            this.lblOzetYeniStok.Size = new Size(252, 20);
            this.lblOzetYeniStok.TabIndex = 1;
            this.lblOzetYeniStok.Text = "Birleşim Sonrası Yeni Mevcut Stok: -";

            this.lblOzetHareket.Appearance.Font = new Font("Segoe UI", 9.5f);
            this.lblOzetHareket.Appearance.ForeColor = Color.FromArgb(70, 80, 95);
            this.lblOzetHareket.Appearance.Options.UseFont = true;
            this.lblOzetHareket.Appearance.Options.UseForeColor = true;
            this.lblOzetHareket.Location = new Point(20, 86);
            this.lblOzetHareket.Name = "lblOzetHareket";
            this.lblOzetHareket.Size = new Size(232, 17);
            this.lblOzetHareket.TabIndex = 2;
            this.lblOzetHareket.Text = "Hedefe Devredilecek Toplam Hareket: -";

            this.chkKaynakSil.EditValue = true;
            this.chkKaynakSil.Location = new Point(20, 114);
            this.chkKaynakSil.Name = "chkKaynakSil";
            this.chkKaynakSil.Properties.Appearance.Font = new Font("Segoe UI", 9f, FontStyle.Bold);
            this.chkKaynakSil.Properties.Appearance.Options.UseFont = true;
            this.chkKaynakSil.Properties.Caption = "Kaynak stok kartını sistemden tamamen sil (Önerilen)";
            this.chkKaynakSil.Size = new Size(380, 20);
            this.chkKaynakSil.TabIndex = 3;

            this.chkAciklamaGuncelle.EditValue = true;
            this.chkAciklamaGuncelle.Location = new Point(20, 137);
            this.chkAciklamaGuncelle.Name = "chkAciklamaGuncelle";
            this.chkAciklamaGuncelle.Properties.Appearance.Font = new Font("Segoe UI", 9f);
            this.chkAciklamaGuncelle.Properties.Appearance.Options.UseFont = true;
            this.chkAciklamaGuncelle.Properties.Caption = "Cari ekstrelerindeki satır açıklamasını da hedef ürün adıyla güncelle";
            this.chkAciklamaGuncelle.Size = new Size(420, 20);
            this.chkAciklamaGuncelle.TabIndex = 4;

            // ==================== İŞLEM BUTONLARI ====================
            this.btnBirlestir.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
            this.btnBirlestir.Appearance.BackColor = Color.FromArgb(40, 150, 75);
            this.btnBirlestir.Appearance.Font = new Font("Segoe UI", 10f, FontStyle.Bold);
            this.btnBirlestir.Appearance.ForeColor = Color.White;
            this.btnBirlestir.Appearance.Options.UseBackColor = true;
            this.btnBirlestir.Appearance.Options.UseFont = true;
            this.btnBirlestir.Appearance.Options.UseForeColor = true;
            this.btnBirlestir.Enabled = false;
            this.btnBirlestir.Location = new Point(470, 55);
            this.btnBirlestir.Name = "btnBirlestir";
            this.btnBirlestir.Size = new Size(260, 48);
            this.btnBirlestir.TabIndex = 5;
            this.btnBirlestir.Text = "Seçilen Stokları Birleştir";
            this.btnBirlestir.Click += new System.EventHandler(this.BtnBirlestir_Click);

            this.btnTemizle.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
            this.btnTemizle.Appearance.Font = new Font("Segoe UI", 9f);
            this.btnTemizle.Appearance.Options.UseFont = true;
            this.btnTemizle.Location = new Point(745, 55);
            this.btnTemizle.Name = "btnTemizle";
            this.btnTemizle.Size = new Size(130, 48);
            this.btnTemizle.TabIndex = 6;
            this.btnTemizle.Text = "Seçimleri Sıfırla";
            this.btnTemizle.Click += new System.EventHandler(this.BtnTemizle_Click);

            this.btnKapat.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
            this.btnKapat.Appearance.Font = new Font("Segoe UI", 9f);
            this.btnKapat.Appearance.Options.UseFont = true;
            this.btnKapat.Location = new Point(888, 55);
            this.btnKapat.Name = "btnKapat";
            this.btnKapat.Size = new Size(95, 48);
            this.btnKapat.TabIndex = 7;
            this.btnKapat.Text = "Kapat";
            this.btnKapat.Click += new System.EventHandler(this.BtnKapat_Click);

            // ==================== ANA SEÇİM PANELİ (ORTA KISIM) ====================
            this.tlpMain.ColumnCount = 2;
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpMain.Controls.Add(this.grpKaynak, 0, 0);
            this.tlpMain.Controls.Add(this.grpHedef, 1, 0);
            this.tlpMain.Dock = DockStyle.Fill;
            this.tlpMain.Location = new Point(0, 68);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.Padding = new Padding(10);
            this.tlpMain.RowCount = 1;
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.Size = new Size(1000, 417);
            this.tlpMain.TabIndex = 1;

            // ==================== SOL GRUP: KAYNAK ÜRÜN ====================
            this.grpKaynak.AppearanceCaption.Font = new Font("Segoe UI", 9f, FontStyle.Bold);
            this.grpKaynak.AppearanceCaption.ForeColor = Color.Firebrick;
            this.grpKaynak.AppearanceCaption.Options.UseFont = true;
            this.grpKaynak.AppearanceCaption.Options.UseForeColor = true;
            this.grpKaynak.Controls.Add(this.lblKaynakSecim);
            this.grpKaynak.Controls.Add(this.sluKaynak);
            this.grpKaynak.Controls.Add(this.pnlKaynakDetay);
            this.grpKaynak.Dock = DockStyle.Fill;
            this.grpKaynak.Location = new Point(13, 13);
            this.grpKaynak.Name = "grpKaynak";
            this.grpKaynak.Size = new Size(484, 391);
            this.grpKaynak.TabIndex = 0;
            this.grpKaynak.Text = "1. KAYNAK (KAPATILACAK / KALDIRILACAK Ürün)";

            this.lblKaynakSecim.Appearance.Font = new Font("Segoe UI", 9f, FontStyle.Bold);
            this.lblKaynakSecim.Appearance.Options.UseFont = true;
            this.lblKaynakSecim.Location = new Point(15, 34);
            this.lblKaynakSecim.Name = "lblKaynakSecim";
            this.lblKaynakSecim.Size = new Size(175, 15);
            this.lblKaynakSecim.TabIndex = 0;
            this.lblKaynakSecim.Text = "Kaldırılacak Stok Kartını Seçiniz:";

            this.sluKaynak.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.sluKaynak.Location = new Point(15, 56);
            this.sluKaynak.Name = "sluKaynak";
            this.sluKaynak.Properties.Appearance.Font = new Font("Segoe UI", 9.5f);
            this.sluKaynak.Properties.Appearance.Options.UseFont = true;
            this.sluKaynak.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.sluKaynak.Properties.NullValuePrompt = "Stok adı, kodu veya barkod ile arayınız...";
            this.sluKaynak.Properties.PopupView = this.sluKaynakView;
            this.sluKaynak.Size = new Size(454, 24);
            this.sluKaynak.TabIndex = 1;
            this.sluKaynak.EditValueChanged += new System.EventHandler(this.SluKaynak_EditValueChanged);

            this.sluKaynakView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.sluKaynakView.Name = "sluKaynakView";
            this.sluKaynakView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.sluKaynakView.OptionsView.ShowGroupPanel = false;

            this.pnlKaynakDetay.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.pnlKaynakDetay.Appearance.BackColor = Color.FromArgb(253, 248, 248);
            this.pnlKaynakDetay.Appearance.Options.UseBackColor = true;
            this.pnlKaynakDetay.Controls.Add(this.lblK1_Title);
            this.pnlKaynakDetay.Controls.Add(this.lblK1_Val);
            this.pnlKaynakDetay.Controls.Add(this.lblK2_Title);
            this.pnlKaynakDetay.Controls.Add(this.lblK2_Val);
            this.pnlKaynakDetay.Controls.Add(this.lblK3_Title);
            this.pnlKaynakDetay.Controls.Add(this.lblK3_Val);
            this.pnlKaynakDetay.Controls.Add(this.lblK4_Title);
            this.pnlKaynakDetay.Controls.Add(this.lblK4_Val);
            this.pnlKaynakDetay.Controls.Add(this.lblK5_Title);
            this.pnlKaynakDetay.Controls.Add(this.lblK5_Val);
            this.pnlKaynakDetay.Location = new Point(15, 92);
            this.pnlKaynakDetay.Name = "pnlKaynakDetay";
            this.pnlKaynakDetay.Size = new Size(454, 240);
            this.pnlKaynakDetay.TabIndex = 2;

            this.lblK1_Title.Appearance.Font = new Font("Segoe UI", 8.5f, FontStyle.Bold);
            this.lblK1_Title.Appearance.ForeColor = Color.Gray;
            this.lblK1_Title.Appearance.Options.UseFont = true;
            this.lblK1_Title.Appearance.Options.UseForeColor = true;
            this.lblK1_Title.Location = new Point(15, 15);
            this.lblK1_Title.Name = "lblK1_Title";
            this.lblK1_Title.Size = new Size(83, 13);
            this.lblK1_Title.TabIndex = 0;
            this.lblK1_Title.Text = "Stok Kodu / ID:";

            this.lblK1_Val.Appearance.Font = new Font("Segoe UI", 9f, FontStyle.Bold);
            this.lblK1_Val.Appearance.Options.UseFont = true;
            this.lblK1_Val.Location = new Point(150, 15);
            this.lblK1_Val.Name = "lblK1_Val";
            this.lblK1_Val.Size = new Size(6, 15);
            this.lblK1_Val.TabIndex = 1;
            this.lblK1_Val.Text = "-";

            this.lblK2_Title.Appearance.Font = new Font("Segoe UI", 8.5f, FontStyle.Bold);
            this.lblK2_Title.Appearance.ForeColor = Color.Gray;
            this.lblK2_Title.Appearance.Options.UseFont = true;
            this.lblK2_Title.Appearance.Options.UseForeColor = true;
            this.lblK2_Title.Location = new Point(15, 45);
            this.lblK2_Title.Name = "lblK2_Title";
            this.lblK2_Title.Size = new Size(90, 13);
            this.lblK2_Title.TabIndex = 2;
            this.lblK2_Title.Text = "Stok / Ürün Adı:";

            this.lblK2_Val.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblK2_Val.Appearance.Font = new Font("Segoe UI", 9f, FontStyle.Bold);
            this.lblK2_Val.Appearance.Options.UseFont = true;
            this.lblK2_Val.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblK2_Val.Location = new Point(150, 42);
            this.lblK2_Val.Name = "lblK2_Val";
            this.lblK2_Val.Size = new Size(285, 36);
            this.lblK2_Val.TabIndex = 3;
            this.lblK2_Val.Text = "-";

            this.lblK3_Title.Appearance.Font = new Font("Segoe UI", 8.5f, FontStyle.Bold);
            this.lblK3_Title.Appearance.ForeColor = Color.Gray;
            this.lblK3_Title.Appearance.Options.UseFont = true;
            this.lblK3_Title.Appearance.Options.UseForeColor = true;
            this.lblK3_Title.Location = new Point(15, 88);
            this.lblK3_Title.Name = "lblK3_Title";
            this.lblK3_Title.Size = new Size(107, 13);
            this.lblK3_Title.TabIndex = 4;
            this.lblK3_Title.Text = "Birim / Satış Fiyatı:";

            this.lblK3_Val.Appearance.Font = new Font("Segoe UI", 9f);
            this.lblK3_Val.Appearance.Options.UseFont = true;
            this.lblK3_Val.Location = new Point(150, 88);
            this.lblK3_Val.Name = "lblK3_Val";
            this.lblK3_Val.Size = new Size(6, 15);
            this.lblK3_Val.TabIndex = 5;
            this.lblK3_Val.Text = "-";

            this.lblK4_Title.Appearance.Font = new Font("Segoe UI", 8.5f, FontStyle.Bold);
            this.lblK4_Title.Appearance.ForeColor = Color.Gray;
            this.lblK4_Title.Appearance.Options.UseFont = true;
            this.lblK4_Title.Appearance.Options.UseForeColor = true;
            this.lblK4_Title.Location = new Point(15, 122);
            this.lblK4_Title.Name = "lblK4_Title";
            this.lblK4_Title.Size = new Size(117, 13);
            this.lblK4_Title.TabIndex = 6;
            this.lblK4_Title.Text = "Mevcut Stok Miktarı:";

            this.lblK4_Val.Appearance.Font = new Font("Segoe UI", 12f, FontStyle.Bold);
            this.lblK4_Val.Appearance.ForeColor = Color.Firebrick;
            this.lblK4_Val.Appearance.Options.UseFont = true;
            this.lblK4_Val.Appearance.Options.UseForeColor = true;
            this.lblK4_Val.Location = new Point(150, 118);
            this.lblK4_Val.Name = "lblK4_Val";
            this.lblK4_Val.Size = new Size(7, 21);
            this.lblK4_Val.TabIndex = 7;
            this.lblK4_Val.Text = "-";

            this.lblK5_Title.Appearance.Font = new Font("Segoe UI", 8.5f, FontStyle.Bold);
            this.lblK5_Title.Appearance.ForeColor = Color.Gray;
            this.lblK5_Title.Appearance.Options.UseFont = true;
            this.lblK5_Title.Appearance.Options.UseForeColor = true;
            this.lblK5_Title.Location = new Point(15, 165);
            this.lblK5_Title.Name = "lblK5_Title";
            this.lblK5_Title.Size = new Size(91, 13);
            this.lblK5_Title.TabIndex = 8;
            this.lblK5_Title.Text = "Bağlı Hareketler:";

            this.lblK5_Val.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblK5_Val.Appearance.Font = new Font("Segoe UI", 9f);
            this.lblK5_Val.Appearance.Options.UseFont = true;
            this.lblK5_Val.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblK5_Val.Location = new Point(150, 162);
            this.lblK5_Val.Name = "lblK5_Val";
            this.lblK5_Val.Size = new Size(285, 60);
            this.lblK5_Val.TabIndex = 9;
            this.lblK5_Val.Text = "-";

            // ==================== SAĞ GRUP: HEDEF ÜRÜN ====================
            this.grpHedef.AppearanceCaption.Font = new Font("Segoe UI", 9f, FontStyle.Bold);
            this.grpHedef.AppearanceCaption.ForeColor = Color.ForestGreen;
            this.grpHedef.AppearanceCaption.Options.UseFont = true;
            this.grpHedef.AppearanceCaption.Options.UseForeColor = true;
            this.grpHedef.Controls.Add(this.lblHedefSecim);
            this.grpHedef.Controls.Add(this.sluHedef);
            this.grpHedef.Controls.Add(this.pnlHedefDetay);
            this.grpHedef.Dock = DockStyle.Fill;
            this.grpHedef.Location = new Point(503, 13);
            this.grpHedef.Name = "grpHedef";
            this.grpHedef.Size = new Size(484, 391);
            this.grpHedef.TabIndex = 1;
            this.grpHedef.Text = "2. HEDEF (BİRLEŞTİRİLECEK / KORUNACAK ANA Ürün)";

            this.lblHedefSecim.Appearance.Font = new Font("Segoe UI", 9f, FontStyle.Bold);
            this.lblHedefSecim.Appearance.Options.UseFont = true;
            this.lblHedefSecim.Location = new Point(15, 34);
            this.lblHedefSecim.Name = "lblHedefSecim";
            this.lblHedefSecim.Size = new Size(176, 15);
            this.lblHedefSecim.TabIndex = 0;
            this.lblHedefSecim.Text = "Hedef Ana Stok Kartını Seçiniz:";

            this.sluHedef.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.sluHedef.Location = new Point(15, 56);
            this.sluHedef.Name = "sluHedef";
            this.sluHedef.Properties.Appearance.Font = new Font("Segoe UI", 9.5f);
            this.sluHedef.Properties.Appearance.Options.UseFont = true;
            this.sluHedef.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.sluHedef.Properties.NullValuePrompt = "Hedef ana stoku arayınız...";
            this.sluHedef.Properties.PopupView = this.sluHedefView;
            this.sluHedef.Size = new Size(454, 24);
            this.sluHedef.TabIndex = 1;
            this.sluHedef.EditValueChanged += new System.EventHandler(this.SluHedef_EditValueChanged);

            this.sluHedefView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.sluHedefView.Name = "sluHedefView";
            this.sluHedefView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.sluHedefView.OptionsView.ShowGroupPanel = false;

            this.pnlHedefDetay.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.pnlHedefDetay.Appearance.BackColor = Color.FromArgb(248, 253, 248);
            this.pnlHedefDetay.Appearance.Options.UseBackColor = true;
            this.pnlHedefDetay.Controls.Add(this.lblH1_Title);
            this.pnlHedefDetay.Controls.Add(this.lblH1_Val);
            this.pnlHedefDetay.Controls.Add(this.lblH2_Title);
            this.pnlHedefDetay.Controls.Add(this.lblH2_Val);
            this.pnlHedefDetay.Controls.Add(this.lblH3_Title);
            this.pnlHedefDetay.Controls.Add(this.lblH3_Val);
            this.pnlHedefDetay.Controls.Add(this.lblH4_Title);
            this.pnlHedefDetay.Controls.Add(this.lblH4_Val);
            this.pnlHedefDetay.Controls.Add(this.lblH5_Title);
            this.pnlHedefDetay.Controls.Add(this.lblH5_Val);
            this.pnlHedefDetay.Location = new Point(15, 92);
            this.pnlHedefDetay.Name = "pnlHedefDetay";
            this.pnlHedefDetay.Size = new Size(454, 240);
            this.pnlHedefDetay.TabIndex = 2;

            this.lblH1_Title.Appearance.Font = new Font("Segoe UI", 8.5f, FontStyle.Bold);
            this.lblH1_Title.Appearance.ForeColor = Color.Gray;
            this.lblH1_Title.Appearance.Options.UseFont = true;
            this.lblH1_Title.Appearance.Options.UseForeColor = true;
            this.lblH1_Title.Location = new Point(15, 15);
            this.lblH1_Title.Name = "lblH1_Title";
            this.lblH1_Title.Size = new Size(83, 13);
            this.lblH1_Title.TabIndex = 0;
            this.lblH1_Title.Text = "Stok Kodu / ID:";

            this.lblH1_Val.Appearance.Font = new Font("Segoe UI", 9f, FontStyle.Bold);
            this.lblH1_Val.Appearance.Options.UseFont = true;
            this.lblH1_Val.Location = new Point(150, 15);
            this.lblH1_Val.Name = "lblH1_Val";
            this.lblH1_Val.Size = new Size(6, 15);
            this.lblH1_Val.TabIndex = 1;
            this.lblH1_Val.Text = "-";

            this.lblH2_Title.Appearance.Font = new Font("Segoe UI", 8.5f, FontStyle.Bold);
            this.lblH2_Title.Appearance.ForeColor = Color.Gray;
            this.lblH2_Title.Appearance.Options.UseFont = true;
            this.lblH2_Title.Appearance.Options.UseForeColor = true;
            this.lblH2_Title.Location = new Point(15, 45);
            this.lblH2_Title.Name = "lblH2_Title";
            this.lblH2_Title.Size = new Size(90, 13);
            this.lblH2_Title.TabIndex = 2;
            this.lblH2_Title.Text = "Stok / Ürün Adı:";

            this.lblH2_Val.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblH2_Val.Appearance.Font = new Font("Segoe UI", 9f, FontStyle.Bold);
            this.lblH2_Val.Appearance.Options.UseFont = true;
            this.lblH2_Val.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblH2_Val.Location = new Point(150, 42);
            this.lblH2_Val.Name = "lblH2_Val";
            this.lblH2_Val.Size = new Size(285, 36);
            this.lblH2_Val.TabIndex = 3;
            this.lblH2_Val.Text = "-";

            this.lblH3_Title.Appearance.Font = new Font("Segoe UI", 8.5f, FontStyle.Bold);
            this.lblH3_Title.Appearance.ForeColor = Color.Gray;
            this.lblH3_Title.Appearance.Options.UseFont = true;
            this.lblH3_Title.Appearance.Options.UseForeColor = true;
            this.lblH3_Title.Location = new Point(15, 88);
            this.lblH3_Title.Name = "lblH3_Title";
            this.lblH3_Title.Size = new Size(107, 13);
            this.lblH3_Title.TabIndex = 4;
            this.lblH3_Title.Text = "Birim / Satış Fiyatı:";

            this.lblH3_Val.Appearance.Font = new Font("Segoe UI", 9f);
            this.lblH3_Val.Appearance.Options.UseFont = true;
            this.lblH3_Val.Location = new Point(150, 88);
            this.lblH3_Val.Name = "lblH3_Val";
            this.lblH3_Val.Size = new Size(6, 15);
            this.lblH3_Val.TabIndex = 5;
            this.lblH3_Val.Text = "-";

            this.lblH4_Title.Appearance.Font = new Font("Segoe UI", 8.5f, FontStyle.Bold);
            this.lblH4_Title.Appearance.ForeColor = Color.Gray;
            this.lblH4_Title.Appearance.Options.UseFont = true;
            this.lblH4_Title.Appearance.Options.UseForeColor = true;
            this.lblH4_Title.Location = new Point(15, 122);
            this.lblH4_Title.Name = "lblH4_Title";
            this.lblH4_Title.Size = new Size(117, 13);
            this.lblH4_Title.TabIndex = 6;
            this.lblH4_Title.Text = "Mevcut Stok Miktarı:";

            this.lblH4_Val.Appearance.Font = new Font("Segoe UI", 12f, FontStyle.Bold);
            this.lblH4_Val.Appearance.ForeColor = Color.ForestGreen;
            this.lblH4_Val.Appearance.Options.UseFont = true;
            this.lblH4_Val.Appearance.Options.UseForeColor = true;
            this.lblH4_Val.Location = new Point(150, 118);
            this.lblH4_Val.Name = "lblH4_Val";
            this.lblH4_Val.Size = new Size(7, 21);
            this.lblH4_Val.TabIndex = 7;
            this.lblH4_Val.Text = "-";

            this.lblH5_Title.Appearance.Font = new Font("Segoe UI", 8.5f, FontStyle.Bold);
            this.lblH5_Title.Appearance.ForeColor = Color.Gray;
            this.lblH5_Title.Appearance.Options.UseFont = true;
            this.lblH5_Title.Appearance.Options.UseForeColor = true;
            this.lblH5_Title.Location = new Point(15, 165);
            this.lblH5_Title.Name = "lblH5_Title";
            this.lblH5_Title.Size = new Size(91, 13);
            this.lblH5_Title.TabIndex = 8;
            this.lblH5_Title.Text = "Bağlı Hareketler:";

            this.lblH5_Val.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblH5_Val.Appearance.Font = new Font("Segoe UI", 9f);
            this.lblH5_Val.Appearance.Options.UseFont = true;
            this.lblH5_Val.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblH5_Val.Location = new Point(150, 162);
            this.lblH5_Val.Name = "lblH5_Val";
            this.lblH5_Val.Size = new Size(285, 60);
            this.lblH5_Val.TabIndex = 9;
            this.lblH5_Val.Text = "-";

            // ==================== FORM KURULUMU ====================
            this.ClientSize = new Size(1000, 650);
            this.Controls.Add(this.tlpMain);
            this.Controls.Add(this.grpIslem);
            this.Controls.Add(this.pnlBanner);
            this.MinimumSize = new Size(880, 580);
            this.Name = "frmStokBirlestir";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Stok Kartı Birleştirme ve Tekilleştirme";

            ((System.ComponentModel.ISupportInitialize)(this.pnlBanner)).EndInit();
            this.pnlBanner.ResumeLayout(false);
            this.pnlBanner.PerformLayout();
            this.tlpMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpKaynak)).EndInit();
            this.grpKaynak.ResumeLayout(false);
            this.grpKaynak.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sluKaynak.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sluKaynakView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlKaynakDetay)).EndInit();
            this.pnlKaynakDetay.ResumeLayout(false);
            this.pnlKaynakDetay.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpHedef)).EndInit();
            this.grpHedef.ResumeLayout(false);
            this.grpHedef.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sluHedef.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sluHedefView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlHedefDetay)).EndInit();
            this.pnlHedefDetay.ResumeLayout(false);
            this.pnlHedefDetay.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpIslem)).EndInit();
            this.grpIslem.ResumeLayout(false);
            this.grpIslem.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkKaynakSil.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAciklamaGuncelle.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
