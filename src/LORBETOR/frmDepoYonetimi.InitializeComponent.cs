using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace LORBETOR._4
{
    partial class frmDepoYonetimi
    {
        private void InitializeComponent()
        {
            this.pnlTopInfo = new DevExpress.XtraEditors.PanelControl();
            this.lblDepoBaslik = new DevExpress.XtraEditors.LabelControl();
            this.lblDepoAdi = new DevExpress.XtraEditors.LabelControl();
            this.lblDepoKoduBaslik = new DevExpress.XtraEditors.LabelControl();
            this.lblDepoKodu = new DevExpress.XtraEditors.LabelControl();
            this.lblYetkiliBaslik = new DevExpress.XtraEditors.LabelControl();
            this.lblYetkili = new DevExpress.XtraEditors.LabelControl();
            this.lblTelefonBaslik = new DevExpress.XtraEditors.LabelControl();
            this.lblTelefon = new DevExpress.XtraEditors.LabelControl();
            this.lblKonumBaslik = new DevExpress.XtraEditors.LabelControl();
            this.lblKonum = new DevExpress.XtraEditors.LabelControl();
            this.lblVarsayilanBadge = new DevExpress.XtraEditors.LabelControl();
            this.lblCesitSayisi = new DevExpress.XtraEditors.LabelControl();
            this.lblTopGiris = new DevExpress.XtraEditors.LabelControl();
            this.lblTopCikis = new DevExpress.XtraEditors.LabelControl();
            this.lblMevcutBaslik = new DevExpress.XtraEditors.LabelControl();
            this.lblMevcutMiktar = new DevExpress.XtraEditors.LabelControl();

            this.pnlNavSegment = new DevExpress.XtraEditors.PanelControl();
            this.lblAktifGorunum = new DevExpress.XtraEditors.LabelControl();
            this.btnNavEkstre = new DevExpress.XtraEditors.SimpleButton();
            this.btnNavIcerik = new DevExpress.XtraEditors.SimpleButton();
            this.btnNavDepolar = new DevExpress.XtraEditors.SimpleButton();

            this.pnlContent = new DevExpress.XtraEditors.PanelControl();

            this.pnlViewDepolar = new DevExpress.XtraEditors.PanelControl();
            this.gcDepolar = new DevExpress.XtraGrid.GridControl();
            this.gvDepolar = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.pnlDepolarTop = new DevExpress.XtraEditors.PanelControl();
            this.radioDepolar = new DevExpress.XtraEditors.RadioGroup();
            this.searchDepolar = new DevExpress.XtraEditors.SearchControl();

            this.pnlViewIcerik = new DevExpress.XtraEditors.PanelControl();
            this.gcIcerik = new DevExpress.XtraGrid.GridControl();
            this.gvIcerik = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.pnlIcerikTop = new DevExpress.XtraEditors.PanelControl();
            this.btnIcerikExcel = new DevExpress.XtraEditors.SimpleButton();
            this.btnIcerikYazdir = new DevExpress.XtraEditors.SimpleButton();
            this.btnIcerikTransfer = new DevExpress.XtraEditors.SimpleButton();
            this.btnIcerikSayim = new DevExpress.XtraEditors.SimpleButton();
            this.radioIcerik = new DevExpress.XtraEditors.RadioGroup();
            this.searchIcerik = new DevExpress.XtraEditors.SearchControl();
            this.btnGeriDepolar1 = new DevExpress.XtraEditors.SimpleButton();

            this.pnlViewEkstre = new DevExpress.XtraEditors.PanelControl();
            this.gcEkstre = new DevExpress.XtraGrid.GridControl();
            this.gvEkstre = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.pnlEkstreTop = new DevExpress.XtraEditors.PanelControl();
            this.pnlEkstreFilterRow = new DevExpress.XtraEditors.PanelControl();
            this.lblEkstreNetBakiye = new DevExpress.XtraEditors.LabelControl();
            this.lblEkstreTopCikis = new DevExpress.XtraEditors.LabelControl();
            this.lblEkstreTopGiris = new DevExpress.XtraEditors.LabelControl();
            this.btnEkstreExcel = new DevExpress.XtraEditors.SimpleButton();
            this.btnEkstreYazdir = new DevExpress.XtraEditors.SimpleButton();
            this.searchEkstre = new DevExpress.XtraEditors.SearchControl();
            this.cmbEkstreTur = new DevExpress.XtraEditors.ComboBoxEdit();
            this.btnEkstreFiltrele = new DevExpress.XtraEditors.SimpleButton();
            this.dtEkstreBitis = new DevExpress.XtraEditors.DateEdit();
            this.lblEkstreBitis = new DevExpress.XtraEditors.LabelControl();
            this.dtEkstreBaslangic = new DevExpress.XtraEditors.DateEdit();
            this.lblEkstreBaslangic = new DevExpress.XtraEditors.LabelControl();
            this.btnGeriDepolar2 = new DevExpress.XtraEditors.SimpleButton();


            this.pnlBottom = new DevExpress.XtraEditors.PanelControl();
            this.btnKapat = new DevExpress.XtraEditors.SimpleButton();
            this.btnYeni = new DevExpress.XtraEditors.SimpleButton();
            this.btnDuzenle = new DevExpress.XtraEditors.SimpleButton();
            this.btnDepoEkstresi = new DevExpress.XtraEditors.SimpleButton();
            this.btnDepoIcerigi = new DevExpress.XtraEditors.SimpleButton();
            this.btnDepoIslemleri = new DevExpress.XtraEditors.SimpleButton();
            this.btnVarsayilanYap = new DevExpress.XtraEditors.SimpleButton();
            this.btnSil = new DevExpress.XtraEditors.SimpleButton();
            this.btnYenile = new DevExpress.XtraEditors.SimpleButton();

            ((System.ComponentModel.ISupportInitialize)(this.pnlTopInfo)).BeginInit();
            this.pnlTopInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlNavSegment)).BeginInit();
            this.pnlNavSegment.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlContent)).BeginInit();
            this.pnlContent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlViewDepolar)).BeginInit();
            this.pnlViewDepolar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcDepolar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvDepolar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlDepolarTop)).BeginInit();
            this.pnlDepolarTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioDepolar.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.searchDepolar.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlViewIcerik)).BeginInit();
            this.pnlViewIcerik.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcIcerik)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvIcerik)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlIcerikTop)).BeginInit();
            this.pnlIcerikTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioIcerik.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.searchIcerik.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlViewEkstre)).BeginInit();
            this.pnlViewEkstre.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcEkstre)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvEkstre)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlEkstreTop)).BeginInit();
            this.pnlEkstreTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlEkstreFilterRow)).BeginInit();
            this.pnlEkstreFilterRow.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.searchEkstre.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbEkstreTur.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtEkstreBitis.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtEkstreBitis.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtEkstreBaslangic.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtEkstreBaslangic.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlBottom)).BeginInit();
            this.pnlBottom.SuspendLayout();
            this.SuspendLayout();

            // 
            // pnlTopInfo
            // 
            this.pnlTopInfo.Controls.Add(this.lblDepoBaslik);
            this.pnlTopInfo.Controls.Add(this.lblDepoAdi);
            this.pnlTopInfo.Controls.Add(this.lblDepoKoduBaslik);
            this.pnlTopInfo.Controls.Add(this.lblDepoKodu);
            this.pnlTopInfo.Controls.Add(this.lblYetkiliBaslik);
            this.pnlTopInfo.Controls.Add(this.lblYetkili);
            this.pnlTopInfo.Controls.Add(this.lblTelefonBaslik);
            this.pnlTopInfo.Controls.Add(this.lblTelefon);
            this.pnlTopInfo.Controls.Add(this.lblKonumBaslik);
            this.pnlTopInfo.Controls.Add(this.lblKonum);
            this.pnlTopInfo.Controls.Add(this.lblVarsayilanBadge);
            this.pnlTopInfo.Controls.Add(this.lblCesitSayisi);
            this.pnlTopInfo.Controls.Add(this.lblTopGiris);
            this.pnlTopInfo.Controls.Add(this.lblTopCikis);
            this.pnlTopInfo.Controls.Add(this.lblMevcutBaslik);
            this.pnlTopInfo.Controls.Add(this.lblMevcutMiktar);
            this.pnlTopInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTopInfo.Location = new System.Drawing.Point(0, 0);
            this.pnlTopInfo.Name = "pnlTopInfo";
            this.pnlTopInfo.Size = new System.Drawing.Size(1100, 68);
            this.pnlTopInfo.TabIndex = 0;

            this.lblDepoBaslik.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.lblDepoBaslik.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.lblDepoBaslik.Appearance.Options.UseFont = true;
            this.lblDepoBaslik.Appearance.Options.UseForeColor = true;
            this.lblDepoBaslik.Location = new System.Drawing.Point(12, 8);
            this.lblDepoBaslik.Name = "lblDepoBaslik";
            this.lblDepoBaslik.Size = new System.Drawing.Size(51, 13);
            this.lblDepoBaslik.TabIndex = 0;
            this.lblDepoBaslik.Text = "Depo Adı:";

            this.lblDepoAdi.Appearance.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.lblDepoAdi.Appearance.ForeColor = System.Drawing.Color.FromArgb(30, 41, 59);
            this.lblDepoAdi.Appearance.Options.UseFont = true;
            this.lblDepoAdi.Appearance.Options.UseForeColor = true;
            this.lblDepoAdi.Location = new System.Drawing.Point(70, 5);
            this.lblDepoAdi.Name = "lblDepoAdi";
            this.lblDepoAdi.Size = new System.Drawing.Size(110, 21);
            this.lblDepoAdi.TabIndex = 1;
            this.lblDepoAdi.Text = "MERKEZ DEPO";

            this.lblDepoKoduBaslik.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.lblDepoKoduBaslik.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.lblDepoKoduBaslik.Appearance.Options.UseFont = true;
            this.lblDepoKoduBaslik.Appearance.Options.UseForeColor = true;
            this.lblDepoKoduBaslik.Location = new System.Drawing.Point(12, 38);
            this.lblDepoKoduBaslik.Name = "lblDepoKoduBaslik";
            this.lblDepoKoduBaslik.Size = new System.Drawing.Size(30, 13);
            this.lblDepoKoduBaslik.TabIndex = 2;
            this.lblDepoKoduBaslik.Text = "Kodu:";

            this.lblDepoKodu.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.75F, System.Drawing.FontStyle.Bold);
            this.lblDepoKodu.Appearance.Options.UseFont = true;
            this.lblDepoKodu.Location = new System.Drawing.Point(48, 37);
            this.lblDepoKodu.Name = "lblDepoKodu";
            this.lblDepoKodu.Size = new System.Drawing.Size(41, 15);
            this.lblDepoKodu.TabIndex = 3;
            this.lblDepoKodu.Text = "DEP-01";

            this.lblYetkiliBaslik.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.lblYetkiliBaslik.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.lblYetkiliBaslik.Appearance.Options.UseFont = true;
            this.lblYetkiliBaslik.Appearance.Options.UseForeColor = true;
            this.lblYetkiliBaslik.Location = new System.Drawing.Point(120, 38);
            this.lblYetkiliBaslik.Name = "lblYetkiliBaslik";
            this.lblYetkiliBaslik.Size = new System.Drawing.Size(33, 13);
            this.lblYetkiliBaslik.TabIndex = 4;
            this.lblYetkiliBaslik.Text = "Yetkili:";

            this.lblYetkili.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.75F);
            this.lblYetkili.Appearance.Options.UseFont = true;
            this.lblYetkili.Location = new System.Drawing.Point(159, 37);
            this.lblYetkili.Name = "lblYetkili";
            this.lblYetkili.Size = new System.Drawing.Size(5, 15);
            this.lblYetkili.TabIndex = 5;
            this.lblYetkili.Text = "-";

            this.lblTelefonBaslik.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.lblTelefonBaslik.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.lblTelefonBaslik.Appearance.Options.UseFont = true;
            this.lblTelefonBaslik.Appearance.Options.UseForeColor = true;
            this.lblTelefonBaslik.Location = new System.Drawing.Point(260, 38);
            this.lblTelefonBaslik.Name = "lblTelefonBaslik";
            this.lblTelefonBaslik.Size = new System.Drawing.Size(18, 13);
            this.lblTelefonBaslik.TabIndex = 6;
            this.lblTelefonBaslik.Text = "Tel:";

            this.lblTelefon.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.75F);
            this.lblTelefon.Appearance.Options.UseFont = true;
            this.lblTelefon.Location = new System.Drawing.Point(287, 37);
            this.lblTelefon.Name = "lblTelefon";
            this.lblTelefon.Size = new System.Drawing.Size(5, 15);
            this.lblTelefon.TabIndex = 7;
            this.lblTelefon.Text = "-";

            this.lblKonumBaslik.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.lblKonumBaslik.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.lblKonumBaslik.Appearance.Options.UseFont = true;
            this.lblKonumBaslik.Appearance.Options.UseForeColor = true;
            this.lblKonumBaslik.Location = new System.Drawing.Point(380, 38);
            this.lblKonumBaslik.Name = "lblKonumBaslik";
            this.lblKonumBaslik.Size = new System.Drawing.Size(32, 13);
            this.lblKonumBaslik.TabIndex = 8;
            this.lblKonumBaslik.Text = "Adres:";

            this.lblKonum.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.75F);
            this.lblKonum.Appearance.Options.UseFont = true;
            this.lblKonum.Location = new System.Drawing.Point(421, 37);
            this.lblKonum.Name = "lblKonum";
            this.lblKonum.Size = new System.Drawing.Size(5, 15);
            this.lblKonum.TabIndex = 9;
            this.lblKonum.Text = "-";

            this.lblVarsayilanBadge.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.5F, System.Drawing.FontStyle.Bold);
            this.lblVarsayilanBadge.Appearance.ForeColor = System.Drawing.Color.ForestGreen;
            this.lblVarsayilanBadge.Appearance.Options.UseFont = true;
            this.lblVarsayilanBadge.Appearance.Options.UseForeColor = true;
            this.lblVarsayilanBadge.Location = new System.Drawing.Point(235, 9);
            this.lblVarsayilanBadge.Name = "lblVarsayilanBadge";
            this.lblVarsayilanBadge.Size = new System.Drawing.Size(117, 13);
            this.lblVarsayilanBadge.TabIndex = 10;
            this.lblVarsayilanBadge.Text = "★ VARSAYILAN DEPO";

            this.lblCesitSayisi.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lblCesitSayisi.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.lblCesitSayisi.Appearance.ForeColor = System.Drawing.Color.MidnightBlue;
            this.lblCesitSayisi.Appearance.Options.UseFont = true;
            this.lblCesitSayisi.Appearance.Options.UseForeColor = true;
            this.lblCesitSayisi.Appearance.Options.UseTextOptions = true;
            this.lblCesitSayisi.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblCesitSayisi.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCesitSayisi.Location = new System.Drawing.Point(480, 24);
            this.lblCesitSayisi.Name = "lblCesitSayisi";
            this.lblCesitSayisi.Size = new System.Drawing.Size(180, 20);
            this.lblCesitSayisi.TabIndex = 11;
            this.lblCesitSayisi.Text = "0 Çeşit Kayıtlı Ürün";

            this.lblTopGiris.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblTopGiris.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F, System.Drawing.FontStyle.Bold);
            this.lblTopGiris.Appearance.ForeColor = System.Drawing.Color.ForestGreen;
            this.lblTopGiris.Appearance.Options.UseFont = true;
            this.lblTopGiris.Appearance.Options.UseForeColor = true;
            this.lblTopGiris.Appearance.Options.UseTextOptions = true;
            this.lblTopGiris.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblTopGiris.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblTopGiris.Location = new System.Drawing.Point(670, 11);
            this.lblTopGiris.Name = "lblTopGiris";
            this.lblTopGiris.Size = new System.Drawing.Size(200, 18);
            this.lblTopGiris.TabIndex = 12;
            this.lblTopGiris.Text = "Top. Giriş: 0,00 ADET";

            this.lblTopCikis.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblTopCikis.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F, System.Drawing.FontStyle.Bold);
            this.lblTopCikis.Appearance.ForeColor = System.Drawing.Color.Firebrick;
            this.lblTopCikis.Appearance.Options.UseFont = true;
            this.lblTopCikis.Appearance.Options.UseForeColor = true;
            this.lblTopCikis.Appearance.Options.UseTextOptions = true;
            this.lblTopCikis.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblTopCikis.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblTopCikis.Location = new System.Drawing.Point(670, 33);
            this.lblTopCikis.Name = "lblTopCikis";
            this.lblTopCikis.Size = new System.Drawing.Size(200, 18);
            this.lblTopCikis.TabIndex = 13;
            this.lblTopCikis.Text = "Top. Çıkış: 0,00 ADET";

            this.lblMevcutBaslik.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblMevcutBaslik.Appearance.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Bold);
            this.lblMevcutBaslik.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.lblMevcutBaslik.Appearance.Options.UseFont = true;
            this.lblMevcutBaslik.Appearance.Options.UseForeColor = true;
            this.lblMevcutBaslik.Appearance.Options.UseTextOptions = true;
            this.lblMevcutBaslik.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblMevcutBaslik.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblMevcutBaslik.Location = new System.Drawing.Point(880, 8);
            this.lblMevcutBaslik.Name = "lblMevcutBaslik";
            this.lblMevcutBaslik.Size = new System.Drawing.Size(200, 14);
            this.lblMevcutBaslik.TabIndex = 14;
            this.lblMevcutBaslik.Text = "GÜNCEL DEPO MEVCUDU";

            this.lblMevcutMiktar.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblMevcutMiktar.Appearance.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Bold);
            this.lblMevcutMiktar.Appearance.ForeColor = System.Drawing.Color.ForestGreen;
            this.lblMevcutMiktar.Appearance.Options.UseFont = true;
            this.lblMevcutMiktar.Appearance.Options.UseForeColor = true;
            this.lblMevcutMiktar.Appearance.Options.UseTextOptions = true;
            this.lblMevcutMiktar.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblMevcutMiktar.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblMevcutMiktar.Location = new System.Drawing.Point(880, 24);
            this.lblMevcutMiktar.Name = "lblMevcutMiktar";
            this.lblMevcutMiktar.Size = new System.Drawing.Size(200, 26);
            this.lblMevcutMiktar.TabIndex = 15;
            this.lblMevcutMiktar.Text = "0,00 ADET";

            // 
            // pnlNavSegment
            // 
            this.pnlNavSegment.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlNavSegment.Controls.Add(this.lblAktifGorunum);
            this.pnlNavSegment.Controls.Add(this.btnNavEkstre);
            this.pnlNavSegment.Controls.Add(this.btnNavIcerik);
            this.pnlNavSegment.Controls.Add(this.btnNavDepolar);
            this.pnlNavSegment.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlNavSegment.Location = new System.Drawing.Point(0, 68);
            this.pnlNavSegment.Name = "pnlNavSegment";
            this.pnlNavSegment.Size = new System.Drawing.Size(1100, 38);
            this.pnlNavSegment.TabIndex = 1;

            this.lblAktifGorunum.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblAktifGorunum.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Italic);
            this.lblAktifGorunum.Appearance.ForeColor = System.Drawing.Color.DimGray;
            this.lblAktifGorunum.Appearance.Options.UseFont = true;
            this.lblAktifGorunum.Appearance.Options.UseForeColor = true;
            this.lblAktifGorunum.Location = new System.Drawing.Point(920, 11);
            this.lblAktifGorunum.Name = "lblAktifGorunum";
            this.lblAktifGorunum.Size = new System.Drawing.Size(135, 15);
            this.lblAktifGorunum.TabIndex = 0;
            this.lblAktifGorunum.Text = "Aktif Mod: Depolar Listesi";

            this.btnNavEkstre.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            this.btnNavEkstre.Appearance.Options.UseFont = true;
            this.btnNavEkstre.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnNavEkstre.Location = new System.Drawing.Point(380, 0);
            this.btnNavEkstre.Name = "btnNavEkstre";
            this.btnNavEkstre.Size = new System.Drawing.Size(195, 38);
            this.btnNavEkstre.TabIndex = 2;
            this.btnNavEkstre.Text = "📋 Depo Hareket Ekstresi";

            this.btnNavIcerik.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            this.btnNavIcerik.Appearance.Options.UseFont = true;
            this.btnNavIcerik.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnNavIcerik.Location = new System.Drawing.Point(155, 0);
            this.btnNavIcerik.Name = "btnNavIcerik";
            this.btnNavIcerik.Size = new System.Drawing.Size(225, 38);
            this.btnNavIcerik.TabIndex = 1;
            this.btnNavIcerik.Text = "📦 Depo İçeriği (Ne Var Ne Yok)";

            this.btnNavDepolar.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F, System.Drawing.FontStyle.Bold);
            this.btnNavDepolar.Appearance.Options.UseFont = true;
            this.btnNavDepolar.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnNavDepolar.Location = new System.Drawing.Point(0, 0);
            this.btnNavDepolar.Name = "btnNavDepolar";
            this.btnNavDepolar.Size = new System.Drawing.Size(155, 38);
            this.btnNavDepolar.TabIndex = 0;
            this.btnNavDepolar.Text = "🏢 Depolar Listesi";

            // 
            // pnlContent
            // 
            this.pnlContent.Controls.Add(this.pnlViewDepolar);
            this.pnlContent.Controls.Add(this.pnlViewIcerik);
            this.pnlContent.Controls.Add(this.pnlViewEkstre);
            this.pnlContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlContent.Location = new System.Drawing.Point(0, 106);
            this.pnlContent.Name = "pnlContent";
            this.pnlContent.Size = new System.Drawing.Size(1100, 480);
            this.pnlContent.TabIndex = 2;

            // VIEW 1: Depolar Listesi
            this.pnlViewDepolar.Controls.Add(this.gcDepolar);
            this.pnlViewDepolar.Controls.Add(this.pnlDepolarTop);
            this.pnlViewDepolar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlViewDepolar.Location = new System.Drawing.Point(2, 2);
            this.pnlViewDepolar.Name = "pnlViewDepolar";
            this.pnlViewDepolar.Size = new System.Drawing.Size(1096, 476);
            this.pnlViewDepolar.TabIndex = 0;

            this.gcDepolar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcDepolar.Location = new System.Drawing.Point(2, 40);
            this.gcDepolar.MainView = this.gvDepolar;
            this.gcDepolar.Name = "gcDepolar";
            this.gcDepolar.Size = new System.Drawing.Size(1092, 434);
            this.gcDepolar.TabIndex = 1;
            this.gcDepolar.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
                this.gvDepolar});
            this.gvDepolar.Appearance.HeaderPanel.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold);
            this.gvDepolar.Appearance.HeaderPanel.Options.UseFont = true;
            this.gvDepolar.Appearance.Row.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.gvDepolar.Appearance.Row.Options.UseFont = true;
            this.gvDepolar.ColumnPanelRowHeight = 32;
            this.gvDepolar.GridControl = this.gcDepolar;
            this.gvDepolar.Name = "gvDepolar";
            this.gvDepolar.OptionsBehavior.Editable = false;
            this.gvDepolar.OptionsView.EnableAppearanceEvenRow = true;
            this.gvDepolar.OptionsView.ShowFooter = true;
            this.gvDepolar.OptionsView.ShowGroupPanel = false;
            this.gvDepolar.RowHeight = 28;

            this.pnlDepolarTop.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlDepolarTop.Controls.Add(this.radioDepolar);
            this.pnlDepolarTop.Controls.Add(this.searchDepolar);
            this.pnlDepolarTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlDepolarTop.Location = new System.Drawing.Point(2, 2);
            this.pnlDepolarTop.Name = "pnlDepolarTop";
            this.pnlDepolarTop.Size = new System.Drawing.Size(1092, 38);
            this.pnlDepolarTop.TabIndex = 0;

            this.radioDepolar.Dock = System.Windows.Forms.DockStyle.Left;
            this.radioDepolar.EditValue = "Aktifler";
            this.radioDepolar.Location = new System.Drawing.Point(320, 0);
            this.radioDepolar.Name = "radioDepolar";
            this.radioDepolar.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.radioDepolar.Properties.Appearance.Options.UseBackColor = true;
            this.radioDepolar.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.radioDepolar.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
                new DevExpress.XtraEditors.Controls.RadioGroupItem("Aktifler", "Aktif Depolar"),
                new DevExpress.XtraEditors.Controls.RadioGroupItem("Pasifler", "Pasifler"),
                new DevExpress.XtraEditors.Controls.RadioGroupItem("Tümü", "Tümü") });
            this.radioDepolar.Size = new System.Drawing.Size(320, 38);
            this.radioDepolar.TabIndex = 1;

            this.searchDepolar.Client = this.gcDepolar;
            this.searchDepolar.Dock = System.Windows.Forms.DockStyle.Left;
            this.searchDepolar.Location = new System.Drawing.Point(0, 0);
            this.searchDepolar.Name = "searchDepolar";
            this.searchDepolar.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Repository.ClearButton(),
                new DevExpress.XtraEditors.Repository.SearchButton()});
            this.searchDepolar.Properties.Client = this.gcDepolar;
            this.searchDepolar.Properties.NullValuePrompt = "Depo listesinde ara (Ad, Yetkili, Kod)...";
            this.searchDepolar.Size = new System.Drawing.Size(320, 20);
            this.searchDepolar.TabIndex = 0;

            // VIEW 2: Depo İçeriği
            this.pnlViewIcerik.Controls.Add(this.gcIcerik);
            this.pnlViewIcerik.Controls.Add(this.pnlIcerikTop);
            this.pnlViewIcerik.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlViewIcerik.Location = new System.Drawing.Point(2, 2);
            this.pnlViewIcerik.Name = "pnlViewIcerik";
            this.pnlViewIcerik.Size = new System.Drawing.Size(1096, 476);
            this.pnlViewIcerik.TabIndex = 1;
            this.pnlViewIcerik.Visible = false;

            this.gcIcerik.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcIcerik.Location = new System.Drawing.Point(2, 42);
            this.gcIcerik.MainView = this.gvIcerik;
            this.gcIcerik.Name = "gcIcerik";
            this.gcIcerik.Size = new System.Drawing.Size(1092, 432);
            this.gcIcerik.TabIndex = 1;
            this.gcIcerik.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
                this.gvIcerik});
            this.gvIcerik.Appearance.HeaderPanel.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold);
            this.gvIcerik.Appearance.HeaderPanel.Options.UseFont = true;
            this.gvIcerik.Appearance.Row.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.gvIcerik.Appearance.Row.Options.UseFont = true;
            this.gvIcerik.ColumnPanelRowHeight = 32;
            this.gvIcerik.GridControl = this.gcIcerik;
            this.gvIcerik.Name = "gvIcerik";
            this.gvIcerik.OptionsBehavior.Editable = false;
            this.gvIcerik.OptionsView.EnableAppearanceEvenRow = true;
            this.gvIcerik.OptionsView.ShowFooter = true;
            this.gvIcerik.OptionsView.ShowGroupPanel = false;
            this.gvIcerik.RowHeight = 28;

            this.pnlIcerikTop.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlIcerikTop.Controls.Add(this.btnIcerikExcel);
            this.pnlIcerikTop.Controls.Add(this.btnIcerikYazdir);
            this.pnlIcerikTop.Controls.Add(this.btnIcerikTransfer);
            this.pnlIcerikTop.Controls.Add(this.btnIcerikSayim);
            this.pnlIcerikTop.Controls.Add(this.radioIcerik);
            this.pnlIcerikTop.Controls.Add(this.searchIcerik);
            this.pnlIcerikTop.Controls.Add(this.btnGeriDepolar1);
            this.pnlIcerikTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlIcerikTop.Location = new System.Drawing.Point(2, 2);
            this.pnlIcerikTop.Name = "pnlIcerikTop";
            this.pnlIcerikTop.Size = new System.Drawing.Size(1092, 40);
            this.pnlIcerikTop.TabIndex = 0;

            this.btnIcerikExcel.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnIcerikExcel.Appearance.Options.UseFont = true;
            this.btnIcerikExcel.Dock = DockStyle.Right;
            this.btnIcerikExcel.Location = new System.Drawing.Point(677, 0);
            this.btnIcerikExcel.Name = "btnIcerikExcel";
            this.btnIcerikExcel.Size = new System.Drawing.Size(95, 40);
            this.btnIcerikExcel.TabIndex = 6;
            this.btnIcerikExcel.Text = "Dışa Aktar";

            this.btnIcerikYazdir.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnIcerikYazdir.Appearance.Options.UseFont = true;
            this.btnIcerikYazdir.Dock = DockStyle.Right;
            this.btnIcerikYazdir.Location = new System.Drawing.Point(772, 0);
            this.btnIcerikYazdir.Name = "btnIcerikYazdir";
            this.btnIcerikYazdir.Size = new System.Drawing.Size(80, 40);
            this.btnIcerikYazdir.TabIndex = 5;
            this.btnIcerikYazdir.Text = "Yazdır";

            this.btnIcerikTransfer.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnIcerikTransfer.Appearance.Options.UseFont = true;
            this.btnIcerikTransfer.Dock = DockStyle.Right;
            this.btnIcerikTransfer.Location = new System.Drawing.Point(852, 0);
            this.btnIcerikTransfer.Name = "btnIcerikTransfer";
            this.btnIcerikTransfer.Size = new System.Drawing.Size(120, 40);
            this.btnIcerikTransfer.TabIndex = 4;
            this.btnIcerikTransfer.Text = "Depo Transferi";

            this.btnIcerikSayim.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnIcerikSayim.Appearance.Options.UseFont = true;
            this.btnIcerikSayim.Dock = DockStyle.Right;
            this.btnIcerikSayim.Location = new System.Drawing.Point(972, 0);
            this.btnIcerikSayim.Name = "btnIcerikSayim";
            this.btnIcerikSayim.Size = new System.Drawing.Size(120, 40);
            this.btnIcerikSayim.TabIndex = 3;
            this.btnIcerikSayim.Text = "Hızlı Sayım / Giriş";

            this.radioIcerik.Dock = DockStyle.Left;
            this.radioIcerik.EditValue = "Mevcutlar";
            this.radioIcerik.Location = new System.Drawing.Point(430, 0);
            this.radioIcerik.Name = "radioIcerik";
            this.radioIcerik.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.radioIcerik.Properties.Appearance.Options.UseBackColor = true;
            this.radioIcerik.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.radioIcerik.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
                new DevExpress.XtraEditors.Controls.RadioGroupItem("Mevcutlar", "Stokta Var (>0)"),
                new DevExpress.XtraEditors.Controls.RadioGroupItem("Tumu", "Tüm Ürünler"),
                new DevExpress.XtraEditors.Controls.RadioGroupItem("SifirEksi", "Sıfır / Eksi") });
            this.radioIcerik.Size = new System.Drawing.Size(330, 40);
            this.radioIcerik.TabIndex = 2;

            this.searchIcerik.Client = this.gcIcerik;
            this.searchIcerik.Dock = DockStyle.Left;
            this.searchIcerik.Location = new System.Drawing.Point(150, 0);
            this.searchIcerik.Name = "searchIcerik";
            this.searchIcerik.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Repository.ClearButton(),
                new DevExpress.XtraEditors.Repository.SearchButton()});
            this.searchIcerik.Properties.Client = this.gcIcerik;
            this.searchIcerik.Properties.NullValuePrompt = "Depo içinde ürün / barkod ara...";
            this.searchIcerik.Size = new System.Drawing.Size(280, 20);
            this.searchIcerik.TabIndex = 1;

            this.btnGeriDepolar1.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.btnGeriDepolar1.Appearance.Options.UseFont = true;
            this.btnGeriDepolar1.Dock = DockStyle.Left;
            this.btnGeriDepolar1.Location = new System.Drawing.Point(0, 0);
            this.btnGeriDepolar1.Name = "btnGeriDepolar1";
            this.btnGeriDepolar1.Size = new System.Drawing.Size(150, 40);
            this.btnGeriDepolar1.TabIndex = 0;
            this.btnGeriDepolar1.Text = "← Depolar Listesi";

            // VIEW 3: Hareket Ekstresi
            this.pnlViewEkstre.Controls.Add(this.gcEkstre);
            this.pnlViewEkstre.Controls.Add(this.pnlEkstreTop);
            this.pnlViewEkstre.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlViewEkstre.Location = new System.Drawing.Point(2, 2);
            this.pnlViewEkstre.Name = "pnlViewEkstre";
            this.pnlViewEkstre.Size = new System.Drawing.Size(1096, 476);
            this.pnlViewEkstre.TabIndex = 2;
            this.pnlViewEkstre.Visible = false;

            this.gcEkstre.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcEkstre.Location = new System.Drawing.Point(2, 44);
            this.gcEkstre.MainView = this.gvEkstre;
            this.gcEkstre.Name = "gcEkstre";
            this.gcEkstre.Size = new System.Drawing.Size(1092, 430);
            this.gcEkstre.TabIndex = 1;
            this.gcEkstre.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
                this.gvEkstre});
            this.gvEkstre.Appearance.HeaderPanel.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold);
            this.gvEkstre.Appearance.HeaderPanel.Options.UseFont = true;
            this.gvEkstre.Appearance.Row.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.gvEkstre.Appearance.Row.Options.UseFont = true;
            this.gvEkstre.ColumnPanelRowHeight = 32;
            this.gvEkstre.GridControl = this.gcEkstre;
            this.gvEkstre.Name = "gvEkstre";
            this.gvEkstre.OptionsBehavior.Editable = false;
            this.gvEkstre.OptionsView.EnableAppearanceEvenRow = true;
            this.gvEkstre.OptionsView.ShowFooter = true;
            this.gvEkstre.OptionsView.ShowGroupPanel = false;
            this.gvEkstre.RowHeight = 28;

            this.pnlEkstreTop.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlEkstreTop.Controls.Add(this.pnlEkstreFilterRow);
            this.pnlEkstreTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlEkstreTop.Location = new System.Drawing.Point(2, 2);
            this.pnlEkstreTop.Name = "pnlEkstreTop";
            this.pnlEkstreTop.Size = new System.Drawing.Size(1092, 42);
            this.pnlEkstreTop.TabIndex = 0;

            this.pnlEkstreFilterRow.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlEkstreFilterRow.Controls.Add(this.lblEkstreNetBakiye);
            this.pnlEkstreFilterRow.Controls.Add(this.lblEkstreTopCikis);
            this.pnlEkstreFilterRow.Controls.Add(this.lblEkstreTopGiris);
            this.pnlEkstreFilterRow.Controls.Add(this.btnEkstreExcel);
            this.pnlEkstreFilterRow.Controls.Add(this.btnEkstreYazdir);
            this.pnlEkstreFilterRow.Controls.Add(this.searchEkstre);
            this.pnlEkstreFilterRow.Controls.Add(this.cmbEkstreTur);
            this.pnlEkstreFilterRow.Controls.Add(this.btnEkstreFiltrele);
            this.pnlEkstreFilterRow.Controls.Add(this.dtEkstreBitis);
            this.pnlEkstreFilterRow.Controls.Add(this.lblEkstreBitis);
            this.pnlEkstreFilterRow.Controls.Add(this.dtEkstreBaslangic);
            this.pnlEkstreFilterRow.Controls.Add(this.lblEkstreBaslangic);
            this.pnlEkstreFilterRow.Controls.Add(this.btnGeriDepolar2);
            this.pnlEkstreFilterRow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlEkstreFilterRow.Location = new System.Drawing.Point(0, 0);
            this.pnlEkstreFilterRow.Name = "pnlEkstreFilterRow";
            this.pnlEkstreFilterRow.Size = new System.Drawing.Size(1092, 42);
            this.pnlEkstreFilterRow.TabIndex = 0;

            this.lblEkstreNetBakiye.Location = new System.Drawing.Point(0, 0);
            this.lblEkstreNetBakiye.Name = "lblEkstreNetBakiye";
            this.lblEkstreNetBakiye.Size = new System.Drawing.Size(0, 13);
            this.lblEkstreNetBakiye.TabIndex = 0;
            this.lblEkstreNetBakiye.Visible = false;

            this.lblEkstreTopCikis.Location = new System.Drawing.Point(0, 0);
            this.lblEkstreTopCikis.Name = "lblEkstreTopCikis";
            this.lblEkstreTopCikis.Size = new System.Drawing.Size(0, 13);
            this.lblEkstreTopCikis.TabIndex = 1;
            this.lblEkstreTopCikis.Visible = false;

            this.lblEkstreTopGiris.Location = new System.Drawing.Point(0, 0);
            this.lblEkstreTopGiris.Name = "lblEkstreTopGiris";
            this.lblEkstreTopGiris.Size = new System.Drawing.Size(0, 13);
            this.lblEkstreTopGiris.TabIndex = 2;
            this.lblEkstreTopGiris.Visible = false;

            this.btnEkstreExcel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnEkstreExcel.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnEkstreExcel.Appearance.Options.UseFont = true;
            this.btnEkstreExcel.Location = new System.Drawing.Point(994, 4);
            this.btnEkstreExcel.Name = "btnEkstreExcel";
            this.btnEkstreExcel.Size = new System.Drawing.Size(95, 30);
            this.btnEkstreExcel.TabIndex = 7;
            this.btnEkstreExcel.Text = "Dışa Aktar";

            this.btnEkstreYazdir.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnEkstreYazdir.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnEkstreYazdir.Appearance.Options.UseFont = true;
            this.btnEkstreYazdir.Location = new System.Drawing.Point(909, 4);
            this.btnEkstreYazdir.Name = "btnEkstreYazdir";
            this.btnEkstreYazdir.Size = new System.Drawing.Size(80, 30);
            this.btnEkstreYazdir.TabIndex = 6;
            this.btnEkstreYazdir.Text = "Yazdır";

            this.searchEkstre.Client = this.gcEkstre;
            this.searchEkstre.Location = new System.Drawing.Point(673, 9);
            this.searchEkstre.Name = "searchEkstre";
            this.searchEkstre.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Repository.ClearButton(),
                new DevExpress.XtraEditors.Repository.SearchButton()});
            this.searchEkstre.Properties.Client = this.gcEkstre;
            this.searchEkstre.Properties.NullValuePrompt = "Ekstrede ara...";
            this.searchEkstre.Size = new System.Drawing.Size(140, 20);
            this.searchEkstre.TabIndex = 5;

            this.cmbEkstreTur.Location = new System.Drawing.Point(528, 9);
            this.cmbEkstreTur.Name = "cmbEkstreTur";
            this.cmbEkstreTur.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbEkstreTur.Properties.Items.AddRange(new object[] {
                "Tüm Hareketler", "Alış Faturası", "Satış Faturası", "Depolar Arası Transfer", "İade", "Sayım / Manuel"});
            this.cmbEkstreTur.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbEkstreTur.Size = new System.Drawing.Size(140, 20);
            this.cmbEkstreTur.TabIndex = 4;

            this.btnEkstreFiltrele.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnEkstreFiltrele.Appearance.Options.UseFont = true;
            this.btnEkstreFiltrele.Location = new System.Drawing.Point(448, 6);
            this.btnEkstreFiltrele.Name = "btnEkstreFiltrele";
            this.btnEkstreFiltrele.Size = new System.Drawing.Size(75, 26);
            this.btnEkstreFiltrele.TabIndex = 3;
            this.btnEkstreFiltrele.Text = "Filtrele";

            this.dtEkstreBitis.EditValue = null;
            this.dtEkstreBitis.Location = new System.Drawing.Point(346, 9);
            this.dtEkstreBitis.Name = "dtEkstreBitis";
            this.dtEkstreBitis.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dtEkstreBitis.Size = new System.Drawing.Size(95, 20);
            this.dtEkstreBitis.TabIndex = 2;

            this.lblEkstreBitis.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.lblEkstreBitis.Appearance.Options.UseFont = true;
            this.lblEkstreBitis.Location = new System.Drawing.Point(318, 12);
            this.lblEkstreBitis.Name = "lblEkstreBitis";
            this.lblEkstreBitis.Size = new System.Drawing.Size(24, 13);
            this.lblEkstreBitis.TabIndex = 8;
            this.lblEkstreBitis.Text = "Bitiş:";

            this.dtEkstreBaslangic.EditValue = null;
            this.dtEkstreBaslangic.Location = new System.Drawing.Point(216, 9);
            this.dtEkstreBaslangic.Name = "dtEkstreBaslangic";
            this.dtEkstreBaslangic.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dtEkstreBaslangic.Size = new System.Drawing.Size(95, 20);
            this.dtEkstreBaslangic.TabIndex = 1;

            this.lblEkstreBaslangic.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.lblEkstreBaslangic.Appearance.Options.UseFont = true;
            this.lblEkstreBaslangic.Location = new System.Drawing.Point(160, 12);
            this.lblEkstreBaslangic.Name = "lblEkstreBaslangic";
            this.lblEkstreBaslangic.Size = new System.Drawing.Size(51, 13);
            this.lblEkstreBaslangic.TabIndex = 9;
            this.lblEkstreBaslangic.Text = "Başlangıç:";

            this.btnGeriDepolar2.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.btnGeriDepolar2.Appearance.Options.UseFont = true;
            this.btnGeriDepolar2.Location = new System.Drawing.Point(2, 4);
            this.btnGeriDepolar2.Name = "btnGeriDepolar2";
            this.btnGeriDepolar2.Size = new System.Drawing.Size(150, 30);
            this.btnGeriDepolar2.TabIndex = 0;
            this.btnGeriDepolar2.Text = "← Depolar Listesi";

            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.btnKapat);
            this.pnlBottom.Controls.Add(this.btnYeni);
            this.pnlBottom.Controls.Add(this.btnDuzenle);
            this.pnlBottom.Controls.Add(this.btnDepoEkstresi);
            this.pnlBottom.Controls.Add(this.btnDepoIcerigi);
            this.pnlBottom.Controls.Add(this.btnDepoIslemleri);
            this.pnlBottom.Controls.Add(this.btnVarsayilanYap);
            this.pnlBottom.Controls.Add(this.btnSil);
            this.pnlBottom.Controls.Add(this.btnYenile);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(0, 586);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(1100, 42);
            this.pnlBottom.TabIndex = 3;

            this.btnKapat.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            this.btnKapat.Appearance.Options.UseFont = true;
            this.btnKapat.Dock = DockStyle.Right;
            this.btnKapat.Location = new System.Drawing.Point(995, 2);
            this.btnKapat.Name = "btnKapat";
            this.btnKapat.Size = new System.Drawing.Size(103, 38);
            this.btnKapat.TabIndex = 8;
            this.btnKapat.Text = "Kapat (Esc)";

            this.btnYeni.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F, System.Drawing.FontStyle.Bold);
            this.btnYeni.Appearance.Options.UseFont = true;
            this.btnYeni.Dock = DockStyle.Left;
            this.btnYeni.Location = new System.Drawing.Point(917, 2);
            this.btnYeni.Name = "btnYeni";
            this.btnYeni.Size = new System.Drawing.Size(145, 38);
            this.btnYeni.TabIndex = 7;
            this.btnYeni.Text = "+ Yeni Depo (F3)";

            this.btnDuzenle.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            this.btnDuzenle.Appearance.Options.UseFont = true;
            this.btnDuzenle.Dock = DockStyle.Left;
            this.btnDuzenle.Location = new System.Drawing.Point(797, 2);
            this.btnDuzenle.Name = "btnDuzenle";
            this.btnDuzenle.Size = new System.Drawing.Size(120, 38);
            this.btnDuzenle.TabIndex = 6;
            this.btnDuzenle.Text = "Düzenle (F4)";

            this.btnDepoEkstresi.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            this.btnDepoEkstresi.Appearance.Options.UseFont = true;
            this.btnDepoEkstresi.Dock = DockStyle.Left;
            this.btnDepoEkstresi.Location = new System.Drawing.Point(652, 2);
            this.btnDepoEkstresi.Name = "btnDepoEkstresi";
            this.btnDepoEkstresi.Size = new System.Drawing.Size(145, 38);
            this.btnDepoEkstresi.TabIndex = 5;
            this.btnDepoEkstresi.Text = "📋 Depo Ekstresi";

            this.btnDepoIcerigi.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F, System.Drawing.FontStyle.Bold);
            this.btnDepoIcerigi.Appearance.Options.UseFont = true;
            this.btnDepoIcerigi.Dock = DockStyle.Left;
            this.btnDepoIcerigi.Location = new System.Drawing.Point(487, 2);
            this.btnDepoIcerigi.Name = "btnDepoIcerigi";
            this.btnDepoIcerigi.Size = new System.Drawing.Size(165, 38);
            this.btnDepoIcerigi.TabIndex = 4;
            this.btnDepoIcerigi.Text = "📦 Depo İçeriği";

            this.btnDepoIslemleri.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            this.btnDepoIslemleri.Appearance.Options.UseFont = true;
            this.btnDepoIslemleri.Dock = DockStyle.Left;
            this.btnDepoIslemleri.Location = new System.Drawing.Point(347, 2);
            this.btnDepoIslemleri.Name = "btnDepoIslemleri";
            this.btnDepoIslemleri.Size = new System.Drawing.Size(140, 38);
            this.btnDepoIslemleri.TabIndex = 3;
            this.btnDepoIslemleri.Text = "Depo Araçları ▲";

            this.btnVarsayilanYap.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            this.btnVarsayilanYap.Appearance.Options.UseFont = true;
            this.btnVarsayilanYap.Dock = DockStyle.Left;
            this.btnVarsayilanYap.Location = new System.Drawing.Point(217, 2);
            this.btnVarsayilanYap.Name = "btnVarsayilanYap";
            this.btnVarsayilanYap.Size = new System.Drawing.Size(130, 38);
            this.btnVarsayilanYap.TabIndex = 2;
            this.btnVarsayilanYap.Text = "Varsayılan Yap";

            this.btnSil.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            this.btnSil.Appearance.Options.UseFont = true;
            this.btnSil.Dock = DockStyle.Left;
            this.btnSil.Location = new System.Drawing.Point(102, 2);
            this.btnSil.Name = "btnSil";
            this.btnSil.Size = new System.Drawing.Size(115, 38);
            this.btnSil.TabIndex = 1;
            this.btnSil.Text = "Sil / Pasif Yap";

            this.btnYenile.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            this.btnYenile.Appearance.Options.UseFont = true;
            this.btnYenile.Dock = DockStyle.Left;
            this.btnYenile.Location = new System.Drawing.Point(2, 2);
            this.btnYenile.Name = "btnYenile";
            this.btnYenile.Size = new System.Drawing.Size(100, 38);
            this.btnYenile.TabIndex = 0;
            this.btnYenile.Text = "Yenile (F5)";

            // 
            // frmDepoYonetimi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1100, 628);
            this.Controls.Add(this.pnlContent);
            this.Controls.Add(this.pnlNavSegment);
            this.Controls.Add(this.pnlTopInfo);
            this.Controls.Add(this.pnlBottom);
            this.KeyPreview = true;
            this.Name = "frmDepoYonetimi";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Depo ve Envanter Yönetimi";

            ((System.ComponentModel.ISupportInitialize)(this.pnlTopInfo)).EndInit();
            this.pnlTopInfo.ResumeLayout(false);
            this.pnlTopInfo.PerformLayout();

            ((System.ComponentModel.ISupportInitialize)(this.pnlNavSegment)).EndInit();
            this.pnlNavSegment.ResumeLayout(false);
            this.pnlNavSegment.PerformLayout();

            ((System.ComponentModel.ISupportInitialize)(this.pnlContent)).EndInit();
            this.pnlContent.ResumeLayout(false);

            ((System.ComponentModel.ISupportInitialize)(this.pnlViewDepolar)).EndInit();
            this.pnlViewDepolar.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcDepolar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvDepolar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlDepolarTop)).EndInit();
            this.pnlDepolarTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radioDepolar.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.searchDepolar.Properties)).EndInit();

            ((System.ComponentModel.ISupportInitialize)(this.pnlViewIcerik)).EndInit();
            this.pnlViewIcerik.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcIcerik)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvIcerik)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlIcerikTop)).EndInit();
            this.pnlIcerikTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radioIcerik.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.searchIcerik.Properties)).EndInit();

            ((System.ComponentModel.ISupportInitialize)(this.pnlViewEkstre)).EndInit();
            this.pnlViewEkstre.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcEkstre)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvEkstre)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlEkstreTop)).EndInit();
            this.pnlEkstreTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlEkstreFilterRow)).EndInit();
            this.pnlEkstreFilterRow.ResumeLayout(false);
            this.pnlEkstreFilterRow.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.searchEkstre.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbEkstreTur.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtEkstreBitis.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtEkstreBitis.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtEkstreBaslangic.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtEkstreBaslangic.Properties)).EndInit();

            ((System.ComponentModel.ISupportInitialize)(this.pnlBottom)).EndInit();
            this.pnlBottom.ResumeLayout(false);

            this.ResumeLayout(false);
        }
    }
}
