namespace LORBETOR._4
{
    public partial class frmHizliSatis
    {
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            pnlHeader = new DevExpress.XtraEditors.PanelControl();
            tlpHeader = new System.Windows.Forms.TableLayoutPanel();
            lblCariKartBaslik = new DevExpress.XtraEditors.LabelControl();
            btnMusteriDegistir = new DevExpress.XtraEditors.SimpleButton();
            btnMusteriTemizle = new DevExpress.XtraEditors.SimpleButton();
            lblMusteriBakiye = new DevExpress.XtraEditors.LabelControl();
            lblDepoBaslik = new DevExpress.XtraEditors.LabelControl();
            lueDepo = new DevExpress.XtraEditors.LookUpEdit();
            lblGunlukCiro = new DevExpress.XtraEditors.LabelControl();
            btnBeklet = new DevExpress.XtraEditors.SimpleButton();
            btnSonSatislar = new DevExpress.XtraEditors.SimpleButton();
            btnIptal = new DevExpress.XtraEditors.SimpleButton();
            lblFisNo = new DevExpress.XtraEditors.LabelControl();
            lblKasiyer = new DevExpress.XtraEditors.LabelControl();
            lblSaat = new DevExpress.XtraEditors.LabelControl();
            timerSaat = new System.Windows.Forms.Timer(components);
            splitMain = new DevExpress.XtraEditors.SplitContainerControl();
            grpSepet = new DevExpress.XtraEditors.GroupControl();
            gcSepet = new DevExpress.XtraGrid.GridControl();
            gvSepet = new DevExpress.XtraGrid.Views.Grid.GridView();
            colSira = new DevExpress.XtraGrid.Columns.GridColumn();
            colStokID = new DevExpress.XtraGrid.Columns.GridColumn();
            colBarkod = new DevExpress.XtraGrid.Columns.GridColumn();
            colStokAdi = new DevExpress.XtraGrid.Columns.GridColumn();
            colMiktar = new DevExpress.XtraGrid.Columns.GridColumn();
            colBirim = new DevExpress.XtraGrid.Columns.GridColumn();
            colBirimFiyat = new DevExpress.XtraGrid.Columns.GridColumn();
            colIskontoOrani = new DevExpress.XtraGrid.Columns.GridColumn();
            colKdvOrani = new DevExpress.XtraGrid.Columns.GridColumn();
            colToplamTutar = new DevExpress.XtraGrid.Columns.GridColumn();
            colSil = new DevExpress.XtraGrid.Columns.GridColumn();
            repoBtnSil = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            pnlCartToolbar = new DevExpress.XtraEditors.PanelControl();
            tlpCartToolbar = new System.Windows.Forms.TableLayoutPanel();
            btnMiktarArtir = new DevExpress.XtraEditors.SimpleButton();
            btnMiktarAzalt = new DevExpress.XtraEditors.SimpleButton();
            btnMiktar10 = new DevExpress.XtraEditors.SimpleButton();
            btnSatirSil = new DevExpress.XtraEditors.SimpleButton();
            btnDuzHesap = new DevExpress.XtraEditors.SimpleButton();
            pnlBarkod = new DevExpress.XtraEditors.PanelControl();
            tlpBarkodBar = new System.Windows.Forms.TableLayoutPanel();
            lblCarpanBaslik = new DevExpress.XtraEditors.LabelControl();
            spnHizliMiktar = new DevExpress.XtraEditors.SpinEdit();
            txtBarkod = new DevExpress.XtraEditors.TextEdit();
            btnUrunBul = new DevExpress.XtraEditors.SimpleButton();
            btnSepetTemizle = new DevExpress.XtraEditors.SimpleButton();
            pnlRight = new DevExpress.XtraEditors.PanelControl();
            grpHizliUrunler = new DevExpress.XtraEditors.GroupControl();
            tileHizliUrunler = new DevExpress.XtraEditors.TileControl();
            tileGroupHizli = new DevExpress.XtraEditors.TileGroup();
            pnlVitrinSagBar = new DevExpress.XtraEditors.PanelControl();
            btnTileSifirla = new DevExpress.XtraEditors.SimpleButton();
            btnTileKucult = new DevExpress.XtraEditors.SimpleButton();
            lblTileOlcek = new DevExpress.XtraEditors.LabelControl();
            btnTileBuyut = new DevExpress.XtraEditors.SimpleButton();
            pnlVitrinTop = new DevExpress.XtraEditors.PanelControl();
            pnlKategoriViewport = new DevExpress.XtraEditors.PanelControl();
            flpKategoriler = new System.Windows.Forms.FlowLayoutPanel();
            btnKatVitrin = new DevExpress.XtraEditors.CheckButton();
            btnKatTumUrunler = new DevExpress.XtraEditors.CheckButton();
            btnKatSola = new DevExpress.XtraEditors.SimpleButton();
            btnKatSaga = new DevExpress.XtraEditors.SimpleButton();
            btnHizliUrunAyar = new DevExpress.XtraEditors.SimpleButton();
            grpTahsilat = new DevExpress.XtraEditors.GroupControl();
            pnlActionButtons = new DevExpress.XtraEditors.PanelControl();
            tlpBottom = new System.Windows.Forms.TableLayoutPanel();
            btnNakit = new DevExpress.XtraEditors.SimpleButton();
            btnKrediKarti = new DevExpress.XtraEditors.SimpleButton();
            btnVeresiye = new DevExpress.XtraEditors.SimpleButton();
            btnParcali = new DevExpress.XtraEditors.SimpleButton();
            pnlBottomChecks = new DevExpress.XtraEditors.PanelControl();
            tlpOptions = new System.Windows.Forms.TableLayoutPanel();
            chkFisYazdir = new DevExpress.XtraEditors.CheckEdit();
            chkYuklemeNoktasi = new DevExpress.XtraEditors.CheckEdit();
            pnlCashInput = new DevExpress.XtraEditors.PanelControl();
            tlpCashRow = new System.Windows.Forms.TableLayoutPanel();
            lblAlinanBaslik = new DevExpress.XtraEditors.LabelControl();
            txtAlinanPara = new DevExpress.XtraEditors.TextEdit();
            btnBanknot20 = new DevExpress.XtraEditors.SimpleButton();
            btnBanknot50 = new DevExpress.XtraEditors.SimpleButton();
            btnBanknot100 = new DevExpress.XtraEditors.SimpleButton();
            btnBanknot200 = new DevExpress.XtraEditors.SimpleButton();
            btnBanknotTam = new DevExpress.XtraEditors.SimpleButton();
            btnBanknotSifirla = new DevExpress.XtraEditors.SimpleButton();
            lblParaUstuAmount = new DevExpress.XtraEditors.LabelControl();
            pnlSummaryCard = new DevExpress.XtraEditors.PanelControl();
            tlpDigitalDisplay = new System.Windows.Forms.TableLayoutPanel();
            pnlDigitalLeft = new DevExpress.XtraEditors.PanelControl();
            lblOzetDetay = new DevExpress.XtraEditors.LabelControl();
            lblKalemBilgi = new DevExpress.XtraEditors.LabelControl();
            pnlDigitalRight = new DevExpress.XtraEditors.PanelControl();
            lblGenelToplamTutar = new DevExpress.XtraEditors.LabelControl();
            lblGenelToplamBaslik = new DevExpress.XtraEditors.LabelControl();
            btnBanknot10 = new DevExpress.XtraEditors.SimpleButton();
            lblParaUstuDurum = new DevExpress.XtraEditors.LabelControl();

            ((System.ComponentModel.ISupportInitialize)pnlHeader).BeginInit();
            pnlHeader.SuspendLayout();
            tlpHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)lueDepo.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)splitMain).BeginInit();
            ((System.ComponentModel.ISupportInitialize)splitMain.Panel1).BeginInit();
            splitMain.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)splitMain.Panel2).BeginInit();
            splitMain.Panel2.SuspendLayout();
            splitMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)grpSepet).BeginInit();
            grpSepet.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)gcSepet).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gvSepet).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repoBtnSil).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pnlCartToolbar).BeginInit();
            pnlCartToolbar.SuspendLayout();
            tlpCartToolbar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pnlBarkod).BeginInit();
            pnlBarkod.SuspendLayout();
            tlpBarkodBar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)spnHizliMiktar.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)txtBarkod.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pnlRight).BeginInit();
            pnlRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)grpHizliUrunler).BeginInit();
            grpHizliUrunler.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pnlVitrinSagBar).BeginInit();
            pnlVitrinSagBar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pnlVitrinTop).BeginInit();
            pnlVitrinTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pnlKategoriViewport).BeginInit();
            pnlKategoriViewport.SuspendLayout();
            flpKategoriler.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)grpTahsilat).BeginInit();
            grpTahsilat.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pnlActionButtons).BeginInit();
            pnlActionButtons.SuspendLayout();
            tlpBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pnlBottomChecks).BeginInit();
            pnlBottomChecks.SuspendLayout();
            tlpOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)chkFisYazdir.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)chkYuklemeNoktasi.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pnlCashInput).BeginInit();
            pnlCashInput.SuspendLayout();
            tlpCashRow.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)txtAlinanPara.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pnlSummaryCard).BeginInit();
            pnlSummaryCard.SuspendLayout();
            tlpDigitalDisplay.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pnlDigitalLeft).BeginInit();
            pnlDigitalLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pnlDigitalRight).BeginInit();
            pnlDigitalRight.SuspendLayout();
            SuspendLayout();
            // 
            // pnlHeader
            // 
            pnlHeader.Controls.Add(tlpHeader);
            pnlHeader.Dock = System.Windows.Forms.DockStyle.Top;
            pnlHeader.Location = new System.Drawing.Point(0, 0);
            pnlHeader.Name = "pnlHeader";
            pnlHeader.Padding = new System.Windows.Forms.Padding(6, 4, 6, 4);
            pnlHeader.Size = new System.Drawing.Size(1240, 44);
            pnlHeader.TabIndex = 0;
            // 
            // tlpHeader
            // 
            tlpHeader.BackColor = System.Drawing.Color.Transparent;
            tlpHeader.ColumnCount = 10;
            tlpHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            tlpHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 210F));
            tlpHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            tlpHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            tlpHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            tlpHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 145F));
            tlpHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tlpHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            tlpHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 105F));
            tlpHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 95F));
            tlpHeader.Controls.Add(lblCariKartBaslik, 0, 0);
            tlpHeader.Controls.Add(btnMusteriDegistir, 1, 0);
            tlpHeader.Controls.Add(btnMusteriTemizle, 2, 0);
            tlpHeader.Controls.Add(lblMusteriBakiye, 3, 0);
            tlpHeader.Controls.Add(lblDepoBaslik, 4, 0);
            tlpHeader.Controls.Add(lueDepo, 5, 0);
            tlpHeader.Controls.Add(lblGunlukCiro, 6, 0);
            tlpHeader.Controls.Add(btnBeklet, 7, 0);
            tlpHeader.Controls.Add(btnSonSatislar, 8, 0);
            tlpHeader.Controls.Add(btnIptal, 9, 0);
            tlpHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            tlpHeader.Location = new System.Drawing.Point(8, 6);
            tlpHeader.Name = "tlpHeader";
            tlpHeader.RowCount = 1;
            tlpHeader.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tlpHeader.Size = new System.Drawing.Size(1224, 32);
            tlpHeader.TabIndex = 0;
            // 
            // lblCariKartBaslik
            // 
            lblCariKartBaslik.Anchor = System.Windows.Forms.AnchorStyles.Left;
            lblCariKartBaslik.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            lblCariKartBaslik.Appearance.Options.UseFont = true;
            lblCariKartBaslik.Location = new System.Drawing.Point(4, 8);
            lblCariKartBaslik.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            lblCariKartBaslik.Name = "lblCariKartBaslik";
            lblCariKartBaslik.Size = new System.Drawing.Size(48, 15);
            lblCariKartBaslik.TabIndex = 0;
            lblCariKartBaslik.Text = "Cari (F1):";
            // 
            // btnMusteriDegistir
            // 
            btnMusteriDegistir.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            btnMusteriDegistir.Appearance.Options.UseFont = true;
            btnMusteriDegistir.Dock = System.Windows.Forms.DockStyle.Fill;
            btnMusteriDegistir.Location = new System.Drawing.Point(58, 2);
            btnMusteriDegistir.Margin = new System.Windows.Forms.Padding(2);
            btnMusteriDegistir.Name = "btnMusteriDegistir";
            btnMusteriDegistir.Size = new System.Drawing.Size(206, 28);
            btnMusteriDegistir.TabIndex = 1;
            btnMusteriDegistir.Text = "Perakende Satış (Seç)";
            // 
            // btnMusteriTemizle
            // 
            btnMusteriTemizle.Dock = System.Windows.Forms.DockStyle.Fill;
            btnMusteriTemizle.Location = new System.Drawing.Point(267, 2);
            btnMusteriTemizle.Margin = new System.Windows.Forms.Padding(1, 2, 4, 2);
            btnMusteriTemizle.Name = "btnMusteriTemizle";
            btnMusteriTemizle.Size = new System.Drawing.Size(27, 28);
            btnMusteriTemizle.TabIndex = 2;
            btnMusteriTemizle.ToolTip = "Perakende satışa dön";
            // 
            // lblMusteriBakiye
            // 
            lblMusteriBakiye.Anchor = System.Windows.Forms.AnchorStyles.Left;
            lblMusteriBakiye.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            lblMusteriBakiye.Appearance.Options.UseFont = true;
            lblMusteriBakiye.Location = new System.Drawing.Point(302, 8);
            lblMusteriBakiye.Margin = new System.Windows.Forms.Padding(4, 0, 12, 0);
            lblMusteriBakiye.Name = "lblMusteriBakiye";
            lblMusteriBakiye.Size = new System.Drawing.Size(60, 15);
            lblMusteriBakiye.TabIndex = 3;
            lblMusteriBakiye.Text = "Perakende";
            // 
            // lblDepoBaslik
            // 
            lblDepoBaslik.Anchor = System.Windows.Forms.AnchorStyles.Left;
            lblDepoBaslik.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            lblDepoBaslik.Appearance.Options.UseFont = true;
            lblDepoBaslik.Location = new System.Drawing.Point(378, 8);
            lblDepoBaslik.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            lblDepoBaslik.Name = "lblDepoBaslik";
            lblDepoBaslik.Size = new System.Drawing.Size(33, 15);
            lblDepoBaslik.TabIndex = 4;
            lblDepoBaslik.Text = "Depo:";
            // 
            // lueDepo
            // 
            lueDepo.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            lueDepo.Location = new System.Drawing.Point(417, 6);
            lueDepo.Margin = new System.Windows.Forms.Padding(2, 4, 8, 4);
            lueDepo.Name = "lueDepo";
            lueDepo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            lueDepo.Properties.NullText = "Depo Seçiniz";
            lueDepo.Size = new System.Drawing.Size(135, 20);
            lueDepo.TabIndex = 5;
            // 
            // lblGunlukCiro
            // 
            lblGunlukCiro.Anchor = System.Windows.Forms.AnchorStyles.Left;
            lblGunlukCiro.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            lblGunlukCiro.Appearance.Options.UseFont = true;
            lblGunlukCiro.Location = new System.Drawing.Point(566, 8);
            lblGunlukCiro.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            lblGunlukCiro.Name = "lblGunlukCiro";
            lblGunlukCiro.Size = new System.Drawing.Size(122, 15);
            lblGunlukCiro.TabIndex = 6;
            lblGunlukCiro.Text = "Bugünkü POS: 0,00 TL";
            // 
            // btnBeklet
            // 
            btnBeklet.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.75F, System.Drawing.FontStyle.Bold);
            btnBeklet.Appearance.Options.UseFont = true;
            btnBeklet.Dock = System.Windows.Forms.DockStyle.Fill;
            btnBeklet.Location = new System.Drawing.Point(916, 2);
            btnBeklet.Margin = new System.Windows.Forms.Padding(2);
            btnBeklet.Name = "btnBeklet";
            btnBeklet.Size = new System.Drawing.Size(106, 28);
            btnBeklet.TabIndex = 7;
            btnBeklet.Text = "Beklet (F6)";
            // 
            // btnSonSatislar
            // 
            btnSonSatislar.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.75F);
            btnSonSatislar.Appearance.Options.UseFont = true;
            btnSonSatislar.Dock = System.Windows.Forms.DockStyle.Fill;
            btnSonSatislar.Location = new System.Drawing.Point(1026, 2);
            btnSonSatislar.Margin = new System.Windows.Forms.Padding(2);
            btnSonSatislar.Name = "btnSonSatislar";
            btnSonSatislar.Size = new System.Drawing.Size(101, 28);
            btnSonSatislar.TabIndex = 8;
            btnSonSatislar.Text = "Son Fişler";
            // 
            // btnIptal
            // 
            btnIptal.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.75F, System.Drawing.FontStyle.Bold);
            btnIptal.Appearance.Options.UseFont = true;
            btnIptal.Dock = System.Windows.Forms.DockStyle.Fill;
            btnIptal.Location = new System.Drawing.Point(1131, 2);
            btnIptal.Margin = new System.Windows.Forms.Padding(2);
            btnIptal.Name = "btnIptal";
            btnIptal.Size = new System.Drawing.Size(91, 28);
            btnIptal.TabIndex = 9;
            btnIptal.Text = "İptal (F7)";
            // 
            // Hidden mirror labels
            // 
            lblFisNo.Location = new System.Drawing.Point(0, 0);
            lblFisNo.Name = "lblFisNo";
            lblFisNo.Size = new System.Drawing.Size(75, 14);
            lblFisNo.TabIndex = 0;
            lblFisNo.Visible = false;

            lblKasiyer.Location = new System.Drawing.Point(0, 0);
            lblKasiyer.Name = "lblKasiyer";
            lblKasiyer.Size = new System.Drawing.Size(75, 14);
            lblKasiyer.TabIndex = 0;
            lblKasiyer.Visible = false;

            lblSaat.Location = new System.Drawing.Point(0, 0);
            lblSaat.Name = "lblSaat";
            lblSaat.Size = new System.Drawing.Size(75, 14);
            lblSaat.TabIndex = 0;
            lblSaat.Visible = false;

            timerSaat.Enabled = true;
            timerSaat.Interval = 1000;

            // 
            // splitMain
            // 
            splitMain.Dock = System.Windows.Forms.DockStyle.Fill;
            splitMain.Location = new System.Drawing.Point(0, 44);
            splitMain.Name = "splitMain";
            // 
            // splitMain.Panel1
            // 
            splitMain.Panel1.Controls.Add(grpSepet);
            splitMain.Panel1.Padding = new System.Windows.Forms.Padding(4, 4, 2, 4);
            // 
            // splitMain.Panel2
            // 
            splitMain.Panel2.Controls.Add(pnlRight);
            splitMain.Panel2.Padding = new System.Windows.Forms.Padding(2, 4, 4, 4);
            splitMain.Size = new System.Drawing.Size(1240, 556);
            splitMain.SplitterPosition = 650;
            splitMain.TabIndex = 1;

            // 
            // grpSepet
            // 
            grpSepet.Controls.Add(gcSepet);
            grpSepet.Controls.Add(pnlCartToolbar);
            grpSepet.Controls.Add(pnlBarkod);
            grpSepet.Dock = System.Windows.Forms.DockStyle.Fill;
            grpSepet.Location = new System.Drawing.Point(4, 4);
            grpSepet.Name = "grpSepet";
            grpSepet.Size = new System.Drawing.Size(644, 548);
            grpSepet.TabIndex = 0;
            grpSepet.Text = "Satış Sepeti ve Barkod Girişi";

            // 
            // gcSepet
            // 
            gcSepet.Dock = System.Windows.Forms.DockStyle.Fill;
            gcSepet.Location = new System.Drawing.Point(2, 63);
            gcSepet.MainView = gvSepet;
            gcSepet.Name = "gcSepet";
            gcSepet.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { repoBtnSil });
            gcSepet.Size = new System.Drawing.Size(640, 443);
            gcSepet.TabIndex = 0;
            gcSepet.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gvSepet });
            
            // 
            // gvSepet
            // 
            gvSepet.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { colSira, colStokID, colBarkod, colStokAdi, colMiktar, colBirim, colBirimFiyat, colIskontoOrani, colKdvOrani, colToplamTutar, colSil });
            gvSepet.GridControl = gcSepet;
            gvSepet.Name = "gvSepet";
            gvSepet.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            gvSepet.OptionsCustomization.AllowQuickHideColumns = false;
            gvSepet.OptionsView.EnableAppearanceEvenRow = true;
            gvSepet.OptionsView.ShowGroupPanel = false;
            gvSepet.OptionsView.ShowIndicator = false;
            gvSepet.RowHeight = 28;
            gvSepet.ColumnPanelRowHeight = 30;

            colSira.Caption = "#";
            colSira.FieldName = "Sira";
            colSira.Name = "colSira";
            colSira.OptionsColumn.AllowEdit = false;
            colSira.Visible = true;
            colSira.VisibleIndex = 0;
            colSira.Width = 35;

            colStokID.Caption = "StokID";
            colStokID.FieldName = "StokID";
            colStokID.Name = "colStokID";

            colBarkod.Caption = "Barkod";
            colBarkod.FieldName = "Barkod";
            colBarkod.Name = "colBarkod";
            colBarkod.OptionsColumn.AllowEdit = false;
            colBarkod.Visible = true;
            colBarkod.VisibleIndex = 1;
            colBarkod.Width = 95;

            colStokAdi.Caption = "Ürün / Stok Adı";
            colStokAdi.FieldName = "StokAdi";
            colStokAdi.Name = "colStokAdi";
            colStokAdi.OptionsColumn.AllowEdit = false;
            colStokAdi.Visible = true;
            colStokAdi.VisibleIndex = 2;
            colStokAdi.Width = 210;

            colMiktar.AppearanceCell.Font = new System.Drawing.Font("Segoe UI", 9.5F, System.Drawing.FontStyle.Bold);
            colMiktar.AppearanceCell.Options.UseFont = true;
            colMiktar.Caption = "Miktar";
            colMiktar.DisplayFormat.FormatString = "n2";
            colMiktar.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            colMiktar.FieldName = "Miktar";
            colMiktar.Name = "colMiktar";
            colMiktar.Visible = true;
            colMiktar.VisibleIndex = 3;
            colMiktar.Width = 65;

            colBirim.Caption = "Birim";
            colBirim.FieldName = "Birim";
            colBirim.Name = "colBirim";
            colBirim.OptionsColumn.AllowEdit = false;
            colBirim.Visible = true;
            colBirim.VisibleIndex = 4;
            colBirim.Width = 50;

            colBirimFiyat.Caption = "B.Fiyat";
            colBirimFiyat.DisplayFormat.FormatString = "n2";
            colBirimFiyat.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            colBirimFiyat.FieldName = "BirimFiyat";
            colBirimFiyat.Name = "colBirimFiyat";
            colBirimFiyat.Visible = true;
            colBirimFiyat.VisibleIndex = 5;
            colBirimFiyat.Width = 80;

            colIskontoOrani.Caption = "İsk %";
            colIskontoOrani.DisplayFormat.FormatString = "n0";
            colIskontoOrani.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            colIskontoOrani.FieldName = "IskontoOrani";
            colIskontoOrani.Name = "colIskontoOrani";
            colIskontoOrani.Visible = true;
            colIskontoOrani.VisibleIndex = 6;
            colIskontoOrani.Width = 48;

            colKdvOrani.Caption = "KDV %";
            colKdvOrani.DisplayFormat.FormatString = "n0";
            colKdvOrani.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            colKdvOrani.FieldName = "KdvOrani";
            colKdvOrani.Name = "colKdvOrani";
            colKdvOrani.OptionsColumn.AllowEdit = false;
            colKdvOrani.Visible = true;
            colKdvOrani.VisibleIndex = 7;
            colKdvOrani.Width = 50;

            colToplamTutar.AppearanceCell.Font = new System.Drawing.Font("Segoe UI", 9.5F, System.Drawing.FontStyle.Bold);
            colToplamTutar.AppearanceCell.Options.UseFont = true;
            colToplamTutar.Caption = "Net Tutar";
            colToplamTutar.DisplayFormat.FormatString = "n2";
            colToplamTutar.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            colToplamTutar.FieldName = "ToplamTutar";
            colToplamTutar.Name = "colToplamTutar";
            colToplamTutar.OptionsColumn.AllowEdit = false;
            colToplamTutar.Visible = true;
            colToplamTutar.VisibleIndex = 8;
            colToplamTutar.Width = 95;

            colSil.Caption = "Sil";
            colSil.ColumnEdit = repoBtnSil;
            colSil.FieldName = "Sil";
            colSil.Name = "colSil";
            colSil.Visible = true;
            colSil.VisibleIndex = 9;
            colSil.Width = 38;

            repoBtnSil.AutoHeight = false;
            repoBtnSil.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete) });
            repoBtnSil.Name = "repoBtnSil";
            repoBtnSil.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;

            // 
            // pnlCartToolbar
            // 
            pnlCartToolbar.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            pnlCartToolbar.Controls.Add(tlpCartToolbar);
            pnlCartToolbar.Dock = System.Windows.Forms.DockStyle.Bottom;
            pnlCartToolbar.Location = new System.Drawing.Point(2, 506);
            pnlCartToolbar.Name = "pnlCartToolbar";
            pnlCartToolbar.Padding = new System.Windows.Forms.Padding(2);
            pnlCartToolbar.Size = new System.Drawing.Size(640, 40);
            pnlCartToolbar.TabIndex = 1;
            // 
            // tlpCartToolbar
            // 
            tlpCartToolbar.BackColor = System.Drawing.Color.Transparent;
            tlpCartToolbar.ColumnCount = 5;
            tlpCartToolbar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 18F));
            tlpCartToolbar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 18F));
            tlpCartToolbar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 18F));
            tlpCartToolbar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            tlpCartToolbar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 26F));
            tlpCartToolbar.Controls.Add(btnMiktarArtir, 0, 0);
            tlpCartToolbar.Controls.Add(btnMiktarAzalt, 1, 0);
            tlpCartToolbar.Controls.Add(btnMiktar10, 2, 0);
            tlpCartToolbar.Controls.Add(btnSatirSil, 3, 0);
            tlpCartToolbar.Controls.Add(btnDuzHesap, 4, 0);
            tlpCartToolbar.Dock = System.Windows.Forms.DockStyle.Fill;
            tlpCartToolbar.Location = new System.Drawing.Point(2, 2);
            tlpCartToolbar.Name = "tlpCartToolbar";
            tlpCartToolbar.RowCount = 1;
            tlpCartToolbar.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tlpCartToolbar.Size = new System.Drawing.Size(636, 36); 
            tlpCartToolbar.TabIndex = 0;

            btnMiktarArtir.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            btnMiktarArtir.Appearance.Options.UseFont = true;
            btnMiktarArtir.Dock = System.Windows.Forms.DockStyle.Fill;
            btnMiktarArtir.Location = new System.Drawing.Point(2, 2);
            btnMiktarArtir.Margin = new System.Windows.Forms.Padding(2);
            btnMiktarArtir.Name = "btnMiktarArtir";
            btnMiktarArtir.Size = new System.Drawing.Size(110, 32);
            btnMiktarArtir.TabIndex = 0;
            btnMiktarArtir.Text = "+1 Artır";

            btnMiktarAzalt.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            btnMiktarAzalt.Appearance.Options.UseFont = true;
            btnMiktarAzalt.Dock = System.Windows.Forms.DockStyle.Fill;
            btnMiktarAzalt.Location = new System.Drawing.Point(116, 2);
            btnMiktarAzalt.Margin = new System.Windows.Forms.Padding(2);
            btnMiktarAzalt.Name = "btnMiktarAzalt";
            btnMiktarAzalt.Size = new System.Drawing.Size(110, 32);
            btnMiktarAzalt.TabIndex = 1;
            btnMiktarAzalt.Text = "-1 Azalt";

            btnMiktar10.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            btnMiktar10.Appearance.Options.UseFont = true;
            btnMiktar10.Dock = System.Windows.Forms.DockStyle.Fill;
            btnMiktar10.Location = new System.Drawing.Point(230, 2);
            btnMiktar10.Margin = new System.Windows.Forms.Padding(2);
            btnMiktar10.Name = "btnMiktar10";
            btnMiktar10.Size = new System.Drawing.Size(110, 32);
            btnMiktar10.TabIndex = 2;
            btnMiktar10.Text = "+10 Ekle";

            btnSatirSil.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F);
            btnSatirSil.Appearance.Options.UseFont = true;
            btnSatirSil.Dock = System.Windows.Forms.DockStyle.Fill;
            btnSatirSil.Location = new System.Drawing.Point(344, 2);
            btnSatirSil.Margin = new System.Windows.Forms.Padding(2);
            btnSatirSil.Name = "btnSatirSil";
            btnSatirSil.Size = new System.Drawing.Size(123, 32);
            btnSatirSil.TabIndex = 3;
            btnSatirSil.Text = "Satırı Sil";

            btnDuzHesap.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            btnDuzHesap.Appearance.Options.UseFont = true;
            btnDuzHesap.Dock = System.Windows.Forms.DockStyle.Fill;
            btnDuzHesap.Location = new System.Drawing.Point(471, 2);
            btnDuzHesap.Margin = new System.Windows.Forms.Padding(2);
            btnDuzHesap.Name = "btnDuzHesap";
            btnDuzHesap.Size = new System.Drawing.Size(163, 32);
            btnDuzHesap.TabIndex = 4;
            btnDuzHesap.Text = "İskonto / Düz Hesap";

            // 
            // pnlBarkod
            // 
            pnlBarkod.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            pnlBarkod.Controls.Add(tlpBarkodBar);
            pnlBarkod.Dock = System.Windows.Forms.DockStyle.Top;
            pnlBarkod.Location = new System.Drawing.Point(2, 23);
            pnlBarkod.Name = "pnlBarkod";
            pnlBarkod.Padding = new System.Windows.Forms.Padding(2);
            pnlBarkod.Size = new System.Drawing.Size(640, 40);
            pnlBarkod.TabIndex = 2;

            // 
            // tlpBarkodBar
            // 
            tlpBarkodBar.BackColor = System.Drawing.Color.Transparent;
            tlpBarkodBar.ColumnCount = 5;
            tlpBarkodBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            tlpBarkodBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 75F));
            tlpBarkodBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tlpBarkodBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            tlpBarkodBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            tlpBarkodBar.Controls.Add(lblCarpanBaslik, 0, 0);
            tlpBarkodBar.Controls.Add(spnHizliMiktar, 1, 0);
            tlpBarkodBar.Controls.Add(txtBarkod, 2, 0);
            tlpBarkodBar.Controls.Add(btnUrunBul, 3, 0);
            tlpBarkodBar.Controls.Add(btnSepetTemizle, 4, 0);
            tlpBarkodBar.Dock = System.Windows.Forms.DockStyle.Fill;
            tlpBarkodBar.Location = new System.Drawing.Point(2, 2);
            tlpBarkodBar.Name = "tlpBarkodBar";
            tlpBarkodBar.RowCount = 1;
            tlpBarkodBar.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tlpBarkodBar.Size = new System.Drawing.Size(636, 36); 
            tlpBarkodBar.TabIndex = 0;

            lblCarpanBaslik.Anchor = System.Windows.Forms.AnchorStyles.Left;
            lblCarpanBaslik.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            lblCarpanBaslik.Appearance.Options.UseFont = true;
            lblCarpanBaslik.Location = new System.Drawing.Point(4, 10);
            lblCarpanBaslik.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            lblCarpanBaslik.Name = "lblCarpanBaslik";
            lblCarpanBaslik.Size = new System.Drawing.Size(30, 15);
            lblCarpanBaslik.TabIndex = 0;
            lblCarpanBaslik.Text = "Adet:";

            spnHizliMiktar.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            spnHizliMiktar.EditValue = new decimal(new int[] { 1, 0, 0, 0 });
            spnHizliMiktar.Location = new System.Drawing.Point(40, 6);
            spnHizliMiktar.Margin = new System.Windows.Forms.Padding(2, 3, 4, 3);
            spnHizliMiktar.Name = "spnHizliMiktar";
            spnHizliMiktar.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            spnHizliMiktar.Properties.Appearance.Options.UseFont = true;
            spnHizliMiktar.Properties.Appearance.Options.UseTextOptions = true;
            spnHizliMiktar.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            spnHizliMiktar.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            spnHizliMiktar.Properties.MaxValue = new decimal(new int[] { 10000, 0, 0, 0 });
            spnHizliMiktar.Properties.MinValue = new decimal(new int[] { 1, 0, 0, 0 });
            spnHizliMiktar.Size = new System.Drawing.Size(69, 24);
            spnHizliMiktar.TabIndex = 1;

            txtBarkod.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            txtBarkod.Location = new System.Drawing.Point(115, 6);
            txtBarkod.Margin = new System.Windows.Forms.Padding(2, 3, 4, 3);
            txtBarkod.Name = "txtBarkod";
            txtBarkod.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F, System.Drawing.FontStyle.Bold);
            txtBarkod.Properties.Appearance.Options.UseFont = true;
            txtBarkod.Properties.NullValuePrompt = "Barkod okutun veya ürün adı yazıp Enter...";
            txtBarkod.Size = new System.Drawing.Size(317, 24);
            txtBarkod.TabIndex = 2;
            txtBarkod.KeyDown += TxtBarkod_KeyDown;

            btnUrunBul.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            btnUrunBul.Appearance.Options.UseFont = true;
            btnUrunBul.Dock = System.Windows.Forms.DockStyle.Fill;
            btnUrunBul.Location = new System.Drawing.Point(438, 2);
            btnUrunBul.Margin = new System.Windows.Forms.Padding(2);
            btnUrunBul.Name = "btnUrunBul";
            btnUrunBul.Size = new System.Drawing.Size(106, 32);
            btnUrunBul.TabIndex = 3;
            btnUrunBul.Text = "Rehber (F9)";

            btnSepetTemizle.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F);
            btnSepetTemizle.Appearance.Options.UseFont = true;
            btnSepetTemizle.Dock = System.Windows.Forms.DockStyle.Fill;
            btnSepetTemizle.Location = new System.Drawing.Point(548, 2);
            btnSepetTemizle.Margin = new System.Windows.Forms.Padding(2);
            btnSepetTemizle.Name = "btnSepetTemizle";
            btnSepetTemizle.Size = new System.Drawing.Size(86, 32);
            btnSepetTemizle.TabIndex = 4;
            btnSepetTemizle.Text = "Temizle";

            // 
            // pnlRight
            // 
            pnlRight.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            pnlRight.Controls.Add(grpHizliUrunler);
            pnlRight.Controls.Add(grpTahsilat);
            pnlRight.Dock = System.Windows.Forms.DockStyle.Fill;
            pnlRight.Location = new System.Drawing.Point(2, 4);
            pnlRight.Name = "pnlRight";
            pnlRight.Size = new System.Drawing.Size(574, 548);
            pnlRight.TabIndex = 0;

            // 
            // grpHizliUrunler
            // 
            grpHizliUrunler.Controls.Add(tileHizliUrunler);
            grpHizliUrunler.Controls.Add(pnlVitrinSagBar);
            grpHizliUrunler.Controls.Add(pnlVitrinTop);
            grpHizliUrunler.Dock = System.Windows.Forms.DockStyle.Fill;
            grpHizliUrunler.Location = new System.Drawing.Point(0, 0);
            grpHizliUrunler.Name = "grpHizliUrunler";
            grpHizliUrunler.Size = new System.Drawing.Size(574, 326);
            grpHizliUrunler.TabIndex = 0;
            grpHizliUrunler.Text = "Hızlı Satış Ürün Vitrini";

            // 
            // tileHizliUrunler
            // 
            tileHizliUrunler.AllowDrag = false;
            tileHizliUrunler.Dock = System.Windows.Forms.DockStyle.Fill;
            tileHizliUrunler.Groups.Add(tileGroupHizli);
            tileHizliUrunler.ItemPadding = new System.Windows.Forms.Padding(8, 6, 8, 6);
            tileHizliUrunler.ItemSize = 86;
            tileHizliUrunler.Location = new System.Drawing.Point(2, 61);
            tileHizliUrunler.MaxId = 1;
            tileHizliUrunler.Name = "tileHizliUrunler";
            tileHizliUrunler.Orientation = System.Windows.Forms.Orientation.Vertical;
            tileHizliUrunler.Padding = new System.Windows.Forms.Padding(6);
            tileHizliUrunler.RowCount = 0;
            tileHizliUrunler.ScrollMode = DevExpress.XtraEditors.TileControlScrollMode.ScrollBar;
            tileHizliUrunler.Size = new System.Drawing.Size(524, 263);
            tileHizliUrunler.TabIndex = 0;
            tileGroupHizli.Name = "tileGroupHizli";

            // 
            // pnlVitrinSagBar
            // 
            pnlVitrinSagBar.Controls.Add(btnTileSifirla);
            pnlVitrinSagBar.Controls.Add(btnTileKucult);
            pnlVitrinSagBar.Controls.Add(lblTileOlcek);
            pnlVitrinSagBar.Controls.Add(btnTileBuyut);
            pnlVitrinSagBar.Dock = System.Windows.Forms.DockStyle.Right;
            pnlVitrinSagBar.Location = new System.Drawing.Point(526, 61);
            pnlVitrinSagBar.Name = "pnlVitrinSagBar";
            pnlVitrinSagBar.Padding = new System.Windows.Forms.Padding(3, 6, 3, 6);
            pnlVitrinSagBar.Size = new System.Drawing.Size(46, 263);
            pnlVitrinSagBar.TabIndex = 2;

            btnTileSifirla.Appearance.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Bold);
            btnTileSifirla.Appearance.Options.UseFont = true;
            btnTileSifirla.Dock = System.Windows.Forms.DockStyle.Top;
            btnTileSifirla.Location = new System.Drawing.Point(5, 106);
            btnTileSifirla.Name = "btnTileSifirla";
            btnTileSifirla.Size = new System.Drawing.Size(36, 32);
            btnTileSifirla.TabIndex = 3;
            btnTileSifirla.Text = "1:1";
            btnTileSifirla.ToolTip = "Varsayılan ölçeğe sıfırla (%100)";

            btnTileKucult.Appearance.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            btnTileKucult.Appearance.Options.UseFont = true;
            btnTileKucult.Dock = System.Windows.Forms.DockStyle.Top;
            btnTileKucult.Location = new System.Drawing.Point(5, 70);
            btnTileKucult.Name = "btnTileKucult";
            btnTileKucult.Size = new System.Drawing.Size(36, 36);
            btnTileKucult.TabIndex = 2;
            btnTileKucult.Text = "-";
            btnTileKucult.ToolTip = "Ürün bloklarını küçült";

            lblTileOlcek.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            lblTileOlcek.Appearance.Options.UseFont = true;
            lblTileOlcek.Appearance.Options.UseTextOptions = true;
            lblTileOlcek.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            lblTileOlcek.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblTileOlcek.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblTileOlcek.Dock = System.Windows.Forms.DockStyle.Top;
            lblTileOlcek.Location = new System.Drawing.Point(5, 44);
            lblTileOlcek.Name = "lblTileOlcek";
            lblTileOlcek.Size = new System.Drawing.Size(36, 26);
            lblTileOlcek.TabIndex = 1;
            lblTileOlcek.Text = "%100";
            lblTileOlcek.ToolTip = "Aktif blok ölçeği";

            btnTileBuyut.Appearance.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            btnTileBuyut.Appearance.Options.UseFont = true;
            btnTileBuyut.Dock = System.Windows.Forms.DockStyle.Top;
            btnTileBuyut.Location = new System.Drawing.Point(5, 8);
            btnTileBuyut.Name = "btnTileBuyut";
            btnTileBuyut.Size = new System.Drawing.Size(36, 36);
            btnTileBuyut.TabIndex = 0;
            btnTileBuyut.Text = "+";
            btnTileBuyut.ToolTip = "Ürün bloklarını büyüt";

            // 
            // pnlVitrinTop
            // 
            pnlVitrinTop.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            pnlVitrinTop.Controls.Add(pnlKategoriViewport);
            pnlVitrinTop.Controls.Add(btnKatSola);
            pnlVitrinTop.Controls.Add(btnKatSaga);
            pnlVitrinTop.Controls.Add(btnHizliUrunAyar);
            pnlVitrinTop.Dock = System.Windows.Forms.DockStyle.Top;
            pnlVitrinTop.Location = new System.Drawing.Point(2, 23);
            pnlVitrinTop.Name = "pnlVitrinTop";
            pnlVitrinTop.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            pnlVitrinTop.Size = new System.Drawing.Size(570, 38);
            pnlVitrinTop.TabIndex = 1;

            // 
            // pnlKategoriViewport
            // 
            pnlKategoriViewport.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            pnlKategoriViewport.Controls.Add(flpKategoriler);
            pnlKategoriViewport.Dock = System.Windows.Forms.DockStyle.Fill;
            pnlKategoriViewport.Location = new System.Drawing.Point(28, 3);
            pnlKategoriViewport.Name = "pnlKategoriViewport";
            pnlKategoriViewport.Size = new System.Drawing.Size(398, 32);
            pnlKategoriViewport.TabIndex = 1;

            flpKategoriler.AutoSize = true;
            flpKategoriler.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            flpKategoriler.BackColor = System.Drawing.Color.Transparent;
            flpKategoriler.Controls.Add(btnKatVitrin);
            flpKategoriler.Controls.Add(btnKatTumUrunler);
            flpKategoriler.Location = new System.Drawing.Point(0, 1);
            flpKategoriler.Margin = new System.Windows.Forms.Padding(0);
            flpKategoriler.Name = "flpKategoriler";
            flpKategoriler.Size = new System.Drawing.Size(182, 30);
            flpKategoriler.TabIndex = 0;
            flpKategoriler.WrapContents = false;

            btnKatVitrin.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.75F, System.Drawing.FontStyle.Bold);
            btnKatVitrin.Appearance.Options.UseFont = true;
            btnKatVitrin.Checked = true;
            btnKatVitrin.GroupIndex = 1;
            btnKatVitrin.Location = new System.Drawing.Point(2, 0);
            btnKatVitrin.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            btnKatVitrin.Name = "btnKatVitrin";
            btnKatVitrin.Size = new System.Drawing.Size(76, 30);
            btnKatVitrin.TabIndex = 0;
            btnKatVitrin.Tag = "Vitrin";
            btnKatVitrin.Text = "Vitrin";

            btnKatTumUrunler.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.75F, System.Drawing.FontStyle.Bold);
            btnKatTumUrunler.Appearance.Options.UseFont = true;
            btnKatTumUrunler.GroupIndex = 1;
            btnKatTumUrunler.Location = new System.Drawing.Point(82, 0);
            btnKatTumUrunler.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            btnKatTumUrunler.Name = "btnKatTumUrunler";
            btnKatTumUrunler.Size = new System.Drawing.Size(98, 30);
            btnKatTumUrunler.TabIndex = 1;
            btnKatTumUrunler.TabStop = false;
            btnKatTumUrunler.Tag = "Tüm Ürünler";
            btnKatTumUrunler.Text = "Tüm Ürünler";

            btnKatSola.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            btnKatSola.Appearance.Options.UseFont = true;
            btnKatSola.Dock = System.Windows.Forms.DockStyle.Left;
            btnKatSola.Location = new System.Drawing.Point(4, 3);
            btnKatSola.Name = "btnKatSola";
            btnKatSola.Size = new System.Drawing.Size(24, 32);
            btnKatSola.TabIndex = 0;
            btnKatSola.Text = "<";
            btnKatSola.ToolTip = "Kategorileri sola kaydır";
            btnKatSola.Visible = false;

            btnKatSaga.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            btnKatSaga.Appearance.Options.UseFont = true;
            btnKatSaga.Dock = System.Windows.Forms.DockStyle.Right;
            btnKatSaga.Location = new System.Drawing.Point(426, 3);
            btnKatSaga.Name = "btnKatSaga";
            btnKatSaga.Size = new System.Drawing.Size(24, 32);
            btnKatSaga.TabIndex = 2;
            btnKatSaga.Text = ">";
            btnKatSaga.ToolTip = "Kategorileri sağa kaydır";
            btnKatSaga.Visible = false;

            btnHizliUrunAyar.Dock = System.Windows.Forms.DockStyle.Right;
            btnHizliUrunAyar.Location = new System.Drawing.Point(450, 3);
            btnHizliUrunAyar.Name = "btnHizliUrunAyar";
            btnHizliUrunAyar.Size = new System.Drawing.Size(116, 32);
            btnHizliUrunAyar.TabIndex = 3;
            btnHizliUrunAyar.Text = "Vitrin Seç";
            btnHizliUrunAyar.ToolTip = "Vitrin ürünlerini ve buton adlarını düzenle";

            // 
            // grpTahsilat
            // 
            grpTahsilat.Controls.Add(pnlActionButtons);
            grpTahsilat.Controls.Add(pnlBottomChecks);
            grpTahsilat.Controls.Add(pnlCashInput);
            grpTahsilat.Controls.Add(pnlSummaryCard);
            grpTahsilat.Dock = System.Windows.Forms.DockStyle.Bottom;
            grpTahsilat.Location = new System.Drawing.Point(0, 326);
            grpTahsilat.Name = "grpTahsilat";
            grpTahsilat.Padding = new System.Windows.Forms.Padding(4, 2, 4, 4);
            grpTahsilat.Size = new System.Drawing.Size(574, 222); 
            grpTahsilat.TabIndex = 1;
            grpTahsilat.Text = "Hesap Özeti ve Tahsilat İşlemi";

            // 
            // pnlActionButtons
            // 
            pnlActionButtons.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            pnlActionButtons.Controls.Add(tlpBottom);
            pnlActionButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            pnlActionButtons.Location = new System.Drawing.Point(6, 147);
            pnlActionButtons.Name = "pnlActionButtons";
            pnlActionButtons.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            pnlActionButtons.Size = new System.Drawing.Size(562, 69);
            pnlActionButtons.TabIndex = 0;

            // 
            // tlpBottom
            // 
            tlpBottom.BackColor = System.Drawing.Color.Transparent;
            tlpBottom.ColumnCount = 4;
            tlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            tlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            tlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            tlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            tlpBottom.Controls.Add(btnNakit, 0, 0);
            tlpBottom.Controls.Add(btnKrediKarti, 1, 0);
            tlpBottom.Controls.Add(btnVeresiye, 2, 0);
            tlpBottom.Controls.Add(btnParcali, 3, 0);
            tlpBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            tlpBottom.Location = new System.Drawing.Point(0, 2); 
            tlpBottom.Name = "tlpBottom";
            tlpBottom.RowCount = 1;
            tlpBottom.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tlpBottom.Size = new System.Drawing.Size(562, 67); 
            tlpBottom.TabIndex = 0;

            btnNakit.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F, System.Drawing.FontStyle.Bold);
            btnNakit.Appearance.Options.UseFont = true;
            btnNakit.Dock = System.Windows.Forms.DockStyle.Fill;
            btnNakit.Location = new System.Drawing.Point(2, 2);
            btnNakit.Margin = new System.Windows.Forms.Padding(2);
            btnNakit.Name = "btnNakit";
            btnNakit.Size = new System.Drawing.Size(136, 63);
            btnNakit.TabIndex = 0;
            btnNakit.Text = "Nakit Satış (F2)";

            btnKrediKarti.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F, System.Drawing.FontStyle.Bold);
            btnKrediKarti.Appearance.Options.UseFont = true;
            btnKrediKarti.Dock = System.Windows.Forms.DockStyle.Fill;
            btnKrediKarti.Location = new System.Drawing.Point(142, 2);
            btnKrediKarti.Margin = new System.Windows.Forms.Padding(2);
            btnKrediKarti.Name = "btnKrediKarti";
            btnKrediKarti.Size = new System.Drawing.Size(136, 63);
            btnKrediKarti.TabIndex = 1;
            btnKrediKarti.Text = "Kredi Kartı (F3)";

            btnVeresiye.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F, System.Drawing.FontStyle.Bold);
            btnVeresiye.Appearance.Options.UseFont = true;
            btnVeresiye.Dock = System.Windows.Forms.DockStyle.Fill;
            btnVeresiye.Location = new System.Drawing.Point(282, 2);
            btnVeresiye.Margin = new System.Windows.Forms.Padding(2);
            btnVeresiye.Name = "btnVeresiye";
            btnVeresiye.Size = new System.Drawing.Size(136, 63);
            btnVeresiye.TabIndex = 2;
            btnVeresiye.Text = "Açık Hesap (F4)";

            btnParcali.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F, System.Drawing.FontStyle.Bold);
            btnParcali.Appearance.Options.UseFont = true;
            btnParcali.Dock = System.Windows.Forms.DockStyle.Fill;
            btnParcali.Location = new System.Drawing.Point(422, 2);
            btnParcali.Margin = new System.Windows.Forms.Padding(2);
            btnParcali.Name = "btnParcali";
            btnParcali.Size = new System.Drawing.Size(138, 63);
            btnParcali.TabIndex = 3;
            btnParcali.Text = "Parçalı (F5)";

            // 
            // pnlBottomChecks
            // 
            pnlBottomChecks.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            pnlBottomChecks.Controls.Add(tlpOptions);
            pnlBottomChecks.Dock = System.Windows.Forms.DockStyle.Top;
            pnlBottomChecks.Location = new System.Drawing.Point(6, 119);
            pnlBottomChecks.Name = "pnlBottomChecks";
            pnlBottomChecks.Size = new System.Drawing.Size(562, 28);
            pnlBottomChecks.TabIndex = 1;

            // 
            // tlpOptions
            // 
            tlpOptions.BackColor = System.Drawing.Color.Transparent;
            tlpOptions.ColumnCount = 2;
            tlpOptions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            tlpOptions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            tlpOptions.Controls.Add(chkFisYazdir, 0, 0);
            tlpOptions.Controls.Add(chkYuklemeNoktasi, 1, 0);
            tlpOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            tlpOptions.Location = new System.Drawing.Point(0, 0);
            tlpOptions.Name = "tlpOptions";
            tlpOptions.RowCount = 1;
            tlpOptions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tlpOptions.Size = new System.Drawing.Size(562, 28);
            tlpOptions.TabIndex = 0;

            chkFisYazdir.Anchor = System.Windows.Forms.AnchorStyles.Left;
            chkFisYazdir.Location = new System.Drawing.Point(3, 4);
            chkFisYazdir.Name = "chkFisYazdir";
            chkFisYazdir.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.75F, System.Drawing.FontStyle.Bold);
            chkFisYazdir.Properties.Appearance.Options.UseFont = true;
            chkFisYazdir.Properties.Caption = "Satış Sonrası Fiş Yazdır (F8)";
            chkFisYazdir.Size = new System.Drawing.Size(210, 20);
            chkFisYazdir.TabIndex = 0;

            chkYuklemeNoktasi.Anchor = System.Windows.Forms.AnchorStyles.Right;
            chkYuklemeNoktasi.Location = new System.Drawing.Point(364, 4);
            chkYuklemeNoktasi.Name = "chkYuklemeNoktasi";
            chkYuklemeNoktasi.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.75F, System.Drawing.FontStyle.Bold);
            chkYuklemeNoktasi.Properties.Appearance.Options.UseFont = true;
            chkYuklemeNoktasi.Properties.Caption = "Yükleme Noktasına Sevk Et";
            chkYuklemeNoktasi.Size = new System.Drawing.Size(195, 20);
            chkYuklemeNoktasi.TabIndex = 1;

            // 
            // pnlCashInput
            // 
            pnlCashInput.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            pnlCashInput.Controls.Add(tlpCashRow);
            pnlCashInput.Dock = System.Windows.Forms.DockStyle.Top;
            pnlCashInput.Location = new System.Drawing.Point(6, 81);
            pnlCashInput.Name = "pnlCashInput";
            pnlCashInput.Padding = new System.Windows.Forms.Padding(0, 2, 0, 2);
            pnlCashInput.Size = new System.Drawing.Size(562, 38);
            pnlCashInput.TabIndex = 2;

            // 
            // tlpCashRow
            // 
            tlpCashRow.BackColor = System.Drawing.Color.Transparent;
            tlpCashRow.ColumnCount = 9;
            tlpCashRow.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            tlpCashRow.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 82F));
            tlpCashRow.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 42F));
            tlpCashRow.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 42F));
            tlpCashRow.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 48F));
            tlpCashRow.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 48F));
            tlpCashRow.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 46F));
            tlpCashRow.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            tlpCashRow.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tlpCashRow.Controls.Add(lblAlinanBaslik, 0, 0);
            tlpCashRow.Controls.Add(txtAlinanPara, 1, 0);
            tlpCashRow.Controls.Add(btnBanknot20, 2, 0);
            tlpCashRow.Controls.Add(btnBanknot50, 3, 0);
            tlpCashRow.Controls.Add(btnBanknot100, 4, 0);
            tlpCashRow.Controls.Add(btnBanknot200, 5, 0);
            tlpCashRow.Controls.Add(btnBanknotTam, 6, 0);
            tlpCashRow.Controls.Add(btnBanknotSifirla, 7, 0);
            tlpCashRow.Controls.Add(lblParaUstuAmount, 8, 0);
            tlpCashRow.Dock = System.Windows.Forms.DockStyle.Fill;
            tlpCashRow.Location = new System.Drawing.Point(0, 2); 
            tlpCashRow.Name = "tlpCashRow";
            tlpCashRow.RowCount = 1;
            tlpCashRow.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tlpCashRow.Size = new System.Drawing.Size(562, 34); 
            tlpCashRow.TabIndex = 0;

            lblAlinanBaslik.Anchor = System.Windows.Forms.AnchorStyles.Left;
            lblAlinanBaslik.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.5F, System.Drawing.FontStyle.Bold);
            lblAlinanBaslik.Appearance.Options.UseFont = true;
            lblAlinanBaslik.Location = new System.Drawing.Point(4, 10);
            lblAlinanBaslik.Margin = new System.Windows.Forms.Padding(4, 0, 3, 0);
            lblAlinanBaslik.Name = "lblAlinanBaslik";
            lblAlinanBaslik.Size = new System.Drawing.Size(37, 13);
            lblAlinanBaslik.TabIndex = 0;
            lblAlinanBaslik.Text = "Alınan:";

            txtAlinanPara.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            txtAlinanPara.Location = new System.Drawing.Point(46, 5);
            txtAlinanPara.Margin = new System.Windows.Forms.Padding(2, 4, 3, 4);
            txtAlinanPara.Name = "txtAlinanPara";
            txtAlinanPara.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F, System.Drawing.FontStyle.Bold);
            txtAlinanPara.Properties.Appearance.Options.UseFont = true;
            txtAlinanPara.Properties.NullValuePrompt = "0,00";
            txtAlinanPara.Size = new System.Drawing.Size(77, 24);
            txtAlinanPara.TabIndex = 1;

            btnBanknot20.Dock = System.Windows.Forms.DockStyle.Fill;
            btnBanknot20.Location = new System.Drawing.Point(127, 3);
            btnBanknot20.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
            btnBanknot20.Name = "btnBanknot20";
            btnBanknot20.Size = new System.Drawing.Size(40, 28);
            btnBanknot20.TabIndex = 2;
            btnBanknot20.Text = "+20";

            btnBanknot50.Dock = System.Windows.Forms.DockStyle.Fill;
            btnBanknot50.Location = new System.Drawing.Point(169, 3);
            btnBanknot50.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
            btnBanknot50.Name = "btnBanknot50";
            btnBanknot50.Size = new System.Drawing.Size(40, 28);
            btnBanknot50.TabIndex = 3;
            btnBanknot50.Text = "+50";

            btnBanknot100.Dock = System.Windows.Forms.DockStyle.Fill;
            btnBanknot100.Location = new System.Drawing.Point(211, 3);
            btnBanknot100.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
            btnBanknot100.Name = "btnBanknot100";
            btnBanknot100.Size = new System.Drawing.Size(46, 28);
            btnBanknot100.TabIndex = 4;
            btnBanknot100.Text = "+100";

            btnBanknot200.Dock = System.Windows.Forms.DockStyle.Fill;
            btnBanknot200.Location = new System.Drawing.Point(259, 3);
            btnBanknot200.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
            btnBanknot200.Name = "btnBanknot200";
            btnBanknot200.Size = new System.Drawing.Size(46, 28);
            btnBanknot200.TabIndex = 5;
            btnBanknot200.Text = "+200";

            btnBanknotTam.Dock = System.Windows.Forms.DockStyle.Fill;
            btnBanknotTam.Location = new System.Drawing.Point(307, 3);
            btnBanknotTam.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
            btnBanknotTam.Name = "btnBanknotTam";
            btnBanknotTam.Size = new System.Drawing.Size(44, 28);
            btnBanknotTam.TabIndex = 6;
            btnBanknotTam.Text = "Tam";

            btnBanknotSifirla.Dock = System.Windows.Forms.DockStyle.Fill;
            btnBanknotSifirla.Location = new System.Drawing.Point(353, 3);
            btnBanknotSifirla.Margin = new System.Windows.Forms.Padding(1, 3, 2, 3);
            btnBanknotSifirla.Name = "btnBanknotSifirla";
            btnBanknotSifirla.Size = new System.Drawing.Size(33, 28);
            btnBanknotSifirla.TabIndex = 7;
            btnBanknotSifirla.Text = "C";
            btnBanknotSifirla.ToolTip = "Alınan tutarı sıfırla";

            lblParaUstuAmount.Anchor = System.Windows.Forms.AnchorStyles.Right;
            lblParaUstuAmount.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F, System.Drawing.FontStyle.Bold);
            lblParaUstuAmount.Appearance.Options.UseFont = true;
            lblParaUstuAmount.Location = new System.Drawing.Point(445, 8);
            lblParaUstuAmount.Margin = new System.Windows.Forms.Padding(4, 0, 6, 0);
            lblParaUstuAmount.Name = "lblParaUstuAmount";
            lblParaUstuAmount.Size = new System.Drawing.Size(111, 17);
            lblParaUstuAmount.TabIndex = 8;
            lblParaUstuAmount.Text = "Para Üstü: 0,00 TL";

            // 
            // pnlSummaryCard
            // 
            pnlSummaryCard.Controls.Add(tlpDigitalDisplay);
            pnlSummaryCard.Dock = System.Windows.Forms.DockStyle.Top;
            pnlSummaryCard.Location = new System.Drawing.Point(6, 25);
            pnlSummaryCard.Name = "pnlSummaryCard";
            pnlSummaryCard.Size = new System.Drawing.Size(562, 56);
            pnlSummaryCard.TabIndex = 3;

            // 
            // tlpDigitalDisplay
            // 
            tlpDigitalDisplay.BackColor = System.Drawing.Color.Transparent;
            tlpDigitalDisplay.ColumnCount = 2;
            tlpDigitalDisplay.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 54F));
            tlpDigitalDisplay.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 46F));
            tlpDigitalDisplay.Controls.Add(pnlDigitalLeft, 0, 0);
            tlpDigitalDisplay.Controls.Add(pnlDigitalRight, 1, 0);
            tlpDigitalDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
            tlpDigitalDisplay.Location = new System.Drawing.Point(2, 2);
            tlpDigitalDisplay.Name = "tlpDigitalDisplay";
            tlpDigitalDisplay.RowCount = 1;
            tlpDigitalDisplay.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tlpDigitalDisplay.Size = new System.Drawing.Size(558, 52); 
            tlpDigitalDisplay.TabIndex = 0;

            pnlDigitalLeft.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            pnlDigitalLeft.Controls.Add(lblOzetDetay);
            pnlDigitalLeft.Controls.Add(lblKalemBilgi);
            pnlDigitalLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            pnlDigitalLeft.Location = new System.Drawing.Point(3, 3);
            pnlDigitalLeft.Name = "pnlDigitalLeft";
            pnlDigitalLeft.Padding = new System.Windows.Forms.Padding(6, 4, 4, 2);
            pnlDigitalLeft.Size = new System.Drawing.Size(295, 46); 
            pnlDigitalLeft.TabIndex = 0;

            lblOzetDetay.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.5F);
            lblOzetDetay.Appearance.Options.UseFont = true;
            lblOzetDetay.Dock = System.Windows.Forms.DockStyle.Bottom;
            lblOzetDetay.Location = new System.Drawing.Point(6, 31);
            lblOzetDetay.Name = "lblOzetDetay";
            lblOzetDetay.Size = new System.Drawing.Size(176, 13);
            lblOzetDetay.TabIndex = 0;
            lblOzetDetay.Text = "Ara Toplam: 0,00 TL  |  KDV: 0,00 TL";

            lblKalemBilgi.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F, System.Drawing.FontStyle.Bold);
            lblKalemBilgi.Appearance.Options.UseFont = true;
            lblKalemBilgi.Dock = System.Windows.Forms.DockStyle.Top;
            lblKalemBilgi.Location = new System.Drawing.Point(6, 4);
            lblKalemBilgi.Name = "lblKalemBilgi";
            lblKalemBilgi.Size = new System.Drawing.Size(207, 17);
            lblKalemBilgi.TabIndex = 1;
            lblKalemBilgi.Text = "Kalem Sayısı: 0  |  Toplam Adet: 0";

            pnlDigitalRight.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            pnlDigitalRight.Controls.Add(lblGenelToplamTutar);
            pnlDigitalRight.Controls.Add(lblGenelToplamBaslik);
            pnlDigitalRight.Dock = System.Windows.Forms.DockStyle.Fill;
            pnlDigitalRight.Location = new System.Drawing.Point(304, 3);
            pnlDigitalRight.Name = "pnlDigitalRight";
            pnlDigitalRight.Padding = new System.Windows.Forms.Padding(4, 2, 8, 2);
            pnlDigitalRight.Size = new System.Drawing.Size(251, 46); 
            pnlDigitalRight.TabIndex = 1;

            lblGenelToplamTutar.Appearance.Font = new System.Drawing.Font("Segoe UI", 15F, System.Drawing.FontStyle.Bold);
            lblGenelToplamTutar.Appearance.Options.UseFont = true;
            lblGenelToplamTutar.Appearance.Options.UseTextOptions = true;
            lblGenelToplamTutar.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            lblGenelToplamTutar.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblGenelToplamTutar.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblGenelToplamTutar.Dock = System.Windows.Forms.DockStyle.Fill;
            lblGenelToplamTutar.Location = new System.Drawing.Point(4, 15);
            lblGenelToplamTutar.Name = "lblGenelToplamTutar";
            lblGenelToplamTutar.Size = new System.Drawing.Size(239, 29); 
            lblGenelToplamTutar.TabIndex = 0;
            lblGenelToplamTutar.Text = "0,00 TL";

            lblGenelToplamBaslik.Appearance.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Bold);
            lblGenelToplamBaslik.Appearance.Options.UseFont = true;
            lblGenelToplamBaslik.Appearance.Options.UseTextOptions = true;
            lblGenelToplamBaslik.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            lblGenelToplamBaslik.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            lblGenelToplamBaslik.Dock = System.Windows.Forms.DockStyle.Top;
            lblGenelToplamBaslik.Location = new System.Drawing.Point(4, 2);
            lblGenelToplamBaslik.Name = "lblGenelToplamBaslik";
            lblGenelToplamBaslik.Size = new System.Drawing.Size(239, 13); 
            lblGenelToplamBaslik.TabIndex = 1;
            lblGenelToplamBaslik.Text = "ÖDENECEK NET TUTAR";

            btnBanknot10.Location = new System.Drawing.Point(0, 0);
            btnBanknot10.Name = "btnBanknot10";
            btnBanknot10.Size = new System.Drawing.Size(75, 23);
            btnBanknot10.TabIndex = 0;
            btnBanknot10.Text = "+10";
            btnBanknot10.Visible = false;

            lblParaUstuDurum.Location = new System.Drawing.Point(0, 0);
            lblParaUstuDurum.Name = "lblParaUstuDurum";
            lblParaUstuDurum.Size = new System.Drawing.Size(75, 14);
            lblParaUstuDurum.TabIndex = 0;
            lblParaUstuDurum.Visible = false;

            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(1240, 600);
            Controls.Add(splitMain);
            Controls.Add(pnlHeader);
            KeyPreview = true;
            Name = "frmHizliSatis";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "Hızlı Satış (POS) Terminali";

            ((System.ComponentModel.ISupportInitialize)pnlHeader).EndInit();
            pnlHeader.ResumeLayout(false);
            tlpHeader.ResumeLayout(false);
            tlpHeader.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)lueDepo.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)splitMain.Panel1).EndInit();
            splitMain.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)splitMain.Panel2).EndInit();
            splitMain.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)splitMain).EndInit();
            splitMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)grpSepet).EndInit();
            grpSepet.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)gcSepet).EndInit();
            ((System.ComponentModel.ISupportInitialize)gvSepet).EndInit();
            ((System.ComponentModel.ISupportInitialize)repoBtnSil).EndInit();
            ((System.ComponentModel.ISupportInitialize)pnlCartToolbar).EndInit();
            pnlCartToolbar.ResumeLayout(false);
            tlpCartToolbar.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)pnlBarkod).EndInit();
            pnlBarkod.ResumeLayout(false);
            tlpBarkodBar.ResumeLayout(false);
            tlpBarkodBar.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)spnHizliMiktar.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)txtBarkod.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)pnlRight).EndInit();
            pnlRight.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)grpHizliUrunler).EndInit();
            grpHizliUrunler.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)pnlVitrinSagBar).EndInit();
            pnlVitrinSagBar.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)pnlVitrinTop).EndInit();
            pnlVitrinTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)pnlKategoriViewport).EndInit();
            pnlKategoriViewport.ResumeLayout(false);
            pnlKategoriViewport.PerformLayout();
            flpKategoriler.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)grpTahsilat).EndInit();
            grpTahsilat.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)pnlActionButtons).EndInit();
            pnlActionButtons.ResumeLayout(false);
            tlpBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)pnlBottomChecks).EndInit();
            pnlBottomChecks.ResumeLayout(false);
            tlpOptions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)chkFisYazdir.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)chkYuklemeNoktasi.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)pnlCashInput).EndInit();
            pnlCashInput.ResumeLayout(false);
            tlpCashRow.ResumeLayout(false);
            tlpCashRow.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)txtAlinanPara.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)pnlSummaryCard).EndInit();
            pnlSummaryCard.ResumeLayout(false);
            tlpDigitalDisplay.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)pnlDigitalLeft).EndInit();
            pnlDigitalLeft.ResumeLayout(false);
            pnlDigitalLeft.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)pnlDigitalRight).EndInit();
            pnlDigitalRight.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
