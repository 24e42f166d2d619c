using System.Collections.Generic;

namespace LORBETOR._4
{
    public partial class frmCariYonetimi : DevExpress.XtraEditors.XtraForm
    {
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCariYonetimi));
            pnlTopInfo = new DevExpress.XtraEditors.PanelControl();
            pnlActionButtons = new DevExpress.XtraEditors.PanelControl();
            searchControl1 = new DevExpress.XtraEditors.SearchControl();
            gcCariler = new DevExpress.XtraGrid.GridControl();
            gvCariler = new DevExpress.XtraGrid.Views.Grid.GridView();
            cmbAramaTipi = new DevExpress.XtraEditors.ComboBoxEdit();
            lblBakiyeBaslik = new DevExpress.XtraEditors.LabelControl();
            radioGroupFiltre = new DevExpress.XtraEditors.RadioGroup();
            lblCanliBakiye = new DevExpress.XtraEditors.LabelControl();
            lblToplamBorc = new DevExpress.XtraEditors.LabelControl();
            lblToplamAlacak = new DevExpress.XtraEditors.LabelControl();
            lblLimitBaslik = new DevExpress.XtraEditors.LabelControl();
            lblLimit = new DevExpress.XtraEditors.LabelControl();
            lblTelefonBaslik = new DevExpress.XtraEditors.LabelControl();
            lblTelefon = new DevExpress.XtraEditors.LabelControl();
            lblMusteriBaslik = new DevExpress.XtraEditors.LabelControl();
            lblMusteriAdi = new DevExpress.XtraEditors.LabelControl();
            lblTipBaslik = new DevExpress.XtraEditors.LabelControl();
            lblTipi = new DevExpress.XtraEditors.LabelControl();
            btnYeniCariEkle2 = new DevExpress.XtraEditors.SimpleButton();
            btnIskontoIsle = new DevExpress.XtraEditors.SimpleButton();
            btnPosTahsilat = new DevExpress.XtraEditors.SimpleButton();
            btnTahsilatAl2 = new DevExpress.XtraEditors.SimpleButton();
            btnSatisHareketiGir = new DevExpress.XtraEditors.SimpleButton();
            btnTahsilatGunuAl2 = new DevExpress.XtraEditors.SimpleButton();
            splitContainerControlMain = new DevExpress.XtraEditors.SplitContainerControl();
            splitContainerControlLeft = new DevExpress.XtraEditors.SplitContainerControl();
            gcHatirlatmalar = new DevExpress.XtraGrid.GridControl();
            gvHatirlatmalar = new DevExpress.XtraGrid.Views.Grid.GridView();
            splitContainerControlRight = new DevExpress.XtraEditors.SplitContainerControl();
            gcHareketler = new DevExpress.XtraGrid.GridControl();
            gvHareketler = new DevExpress.XtraGrid.Views.Grid.GridView();
            gcOzet = new DevExpress.XtraGrid.GridControl();
            gvOzet = new DevExpress.XtraGrid.Views.Grid.GridView();
            panelTopRight = new DevExpress.XtraEditors.PanelControl();
            pnlHareketlerTop = new DevExpress.XtraEditors.PanelControl();
            btnGeri = new DevExpress.XtraEditors.SimpleButton();
            lblBaslangic = new DevExpress.XtraEditors.LabelControl();
            dtBaslangic = new DevExpress.XtraEditors.DateEdit();
            lblBitis = new DevExpress.XtraEditors.LabelControl();
            dtBitis = new DevExpress.XtraEditors.DateEdit();
            btnFiltrele = new DevExpress.XtraEditors.SimpleButton();
            btnOzetGor = new DevExpress.XtraEditors.SimpleButton();
            searchControlHareketler = new DevExpress.XtraEditors.SearchControl();
            pnlBottom = new DevExpress.XtraEditors.PanelControl();
            lblAltToplam = new DevExpress.XtraEditors.LabelControl();
            panelControl1 = new DevExpress.XtraEditors.PanelControl();
            btnPlanListesi = new DevExpress.XtraEditors.SimpleButton();
            btnKapat = new DevExpress.XtraEditors.SimpleButton();

            ((System.ComponentModel.ISupportInitialize)pnlTopInfo).BeginInit();
            pnlTopInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pnlActionButtons).BeginInit();
            pnlActionButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)searchControl1.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gcCariler).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gvCariler).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cmbAramaTipi.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)radioGroupFiltre.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)splitContainerControlMain).BeginInit();
            ((System.ComponentModel.ISupportInitialize)splitContainerControlMain.Panel1).BeginInit();
            splitContainerControlMain.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)splitContainerControlMain.Panel2).BeginInit();
            splitContainerControlMain.Panel2.SuspendLayout();
            splitContainerControlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)splitContainerControlLeft).BeginInit();
            ((System.ComponentModel.ISupportInitialize)splitContainerControlLeft.Panel1).BeginInit();
            splitContainerControlLeft.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)splitContainerControlLeft.Panel2).BeginInit();
            splitContainerControlLeft.Panel2.SuspendLayout();
            splitContainerControlLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)gcHatirlatmalar).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gvHatirlatmalar).BeginInit();
            ((System.ComponentModel.ISupportInitialize)splitContainerControlRight).BeginInit();
            ((System.ComponentModel.ISupportInitialize)splitContainerControlRight.Panel1).BeginInit();
            splitContainerControlRight.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)splitContainerControlRight.Panel2).BeginInit();
            splitContainerControlRight.Panel2.SuspendLayout();
            splitContainerControlRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)gcHareketler).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gvHareketler).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gcOzet).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gvOzet).BeginInit();
            ((System.ComponentModel.ISupportInitialize)panelTopRight).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pnlHareketlerTop).BeginInit();
            pnlHareketlerTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dtBaslangic.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dtBaslangic.Properties.CalendarTimeProperties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dtBitis.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dtBitis.Properties.CalendarTimeProperties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)searchControlHareketler.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pnlBottom).BeginInit();
            pnlBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)panelControl1).BeginInit();
            panelControl1.SuspendLayout();
            SuspendLayout();
            // 
            // pnlTopInfo
            // 
            pnlTopInfo.Controls.Add(pnlActionButtons);
            pnlTopInfo.Dock = System.Windows.Forms.DockStyle.Top;
            pnlTopInfo.Location = new System.Drawing.Point(0, 40);
            pnlTopInfo.Name = "pnlTopInfo";
            pnlTopInfo.Size = new System.Drawing.Size(1158, 106);
            pnlTopInfo.TabIndex = 1;
            // 
            // pnlActionButtons
            // 
            pnlActionButtons.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            pnlActionButtons.Controls.Add(searchControl1);
            pnlActionButtons.Controls.Add(cmbAramaTipi);
            pnlActionButtons.Controls.Add(lblBakiyeBaslik);
            pnlActionButtons.Controls.Add(radioGroupFiltre);
            pnlActionButtons.Controls.Add(lblCanliBakiye);
            pnlActionButtons.Controls.Add(lblToplamBorc);
            pnlActionButtons.Controls.Add(lblToplamAlacak);
            pnlActionButtons.Controls.Add(lblLimitBaslik);
            pnlActionButtons.Controls.Add(lblLimit);
            pnlActionButtons.Controls.Add(lblTelefonBaslik);
            pnlActionButtons.Controls.Add(lblTelefon);
            pnlActionButtons.Controls.Add(lblMusteriBaslik);
            pnlActionButtons.Controls.Add(lblMusteriAdi);
            pnlActionButtons.Controls.Add(lblTipBaslik);
            pnlActionButtons.Controls.Add(lblTipi);
            pnlActionButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            pnlActionButtons.Location = new System.Drawing.Point(2, 2);
            pnlActionButtons.Name = "pnlActionButtons";
            pnlActionButtons.Size = new System.Drawing.Size(1154, 102);
            pnlActionButtons.TabIndex = 12;
            // 
            // searchControl1
            // 
            searchControl1.Client = gcCariler;
            searchControl1.Location = new System.Drawing.Point(10, 65);
            searchControl1.Name = "searchControl1";
            searchControl1.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            searchControl1.Properties.Appearance.Options.UseFont = true;
            searchControl1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Repository.ClearButton(), new DevExpress.XtraEditors.Repository.SearchButton() });
            searchControl1.Properties.Client = gcCariler;
            searchControl1.Properties.NullValuePrompt = "Cari Listesinde Ara...";
            searchControl1.Size = new System.Drawing.Size(248, 28);
            searchControl1.TabIndex = 0;
            // 
            // gcCariler
            // 
            gcCariler.Dock = System.Windows.Forms.DockStyle.Fill;
            gcCariler.Location = new System.Drawing.Point(0, 0);
            gcCariler.MainView = gvCariler;
            gcCariler.Name = "gcCariler";
            gcCariler.Size = new System.Drawing.Size(600, 203);
            gcCariler.TabIndex = 0;
            gcCariler.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gvCariler });
            // 
            // gvCariler
            // 
            gvCariler.GridControl = gcCariler;
            gvCariler.Name = "gvCariler";
            gvCariler.OptionsBehavior.Editable = false;
            gvCariler.OptionsView.ShowAutoFilterRow = true;
            gvCariler.OptionsView.ShowGroupPanel = false;
            // 
            // cmbAramaTipi
            // 
            cmbAramaTipi.EditValue = "İçeren";
            cmbAramaTipi.Location = new System.Drawing.Point(264, 65);
            cmbAramaTipi.Name = "cmbAramaTipi";
            cmbAramaTipi.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            cmbAramaTipi.Properties.Appearance.Options.UseFont = true;
            cmbAramaTipi.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            cmbAramaTipi.Properties.Items.AddRange(new object[] { "İçeren", "İle Başlayan", "Eşit" });
            cmbAramaTipi.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            cmbAramaTipi.Size = new System.Drawing.Size(86, 28);
            cmbAramaTipi.TabIndex = 1;
            cmbAramaTipi.SelectedIndexChanged += CmbAramaTipi_SelectedIndexChanged;
            // 
            // lblBakiyeBaslik
            // 
            lblBakiyeBaslik.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            lblBakiyeBaslik.Appearance.ForeColor = System.Drawing.Color.Gray;
            lblBakiyeBaslik.Appearance.Options.UseFont = true;
            lblBakiyeBaslik.Appearance.Options.UseForeColor = true;
            lblBakiyeBaslik.Location = new System.Drawing.Point(716, 67);
            lblBakiyeBaslik.Name = "lblBakiyeBaslik";
            lblBakiyeBaslik.Size = new System.Drawing.Size(88, 14);
            lblBakiyeBaslik.TabIndex = 10;
            lblBakiyeBaslik.Text = "Güncel BAKİYE";
            // 
            // radioGroupFiltre
            // 
            radioGroupFiltre.EditValue = "Müşteri";
            radioGroupFiltre.Location = new System.Drawing.Point(356, 63);
            radioGroupFiltre.Name = "radioGroupFiltre";
            radioGroupFiltre.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] { new DevExpress.XtraEditors.Controls.RadioGroupItem("Tümü", "Tümü"), new DevExpress.XtraEditors.Controls.RadioGroupItem("Müşteri", "Müşteriler"), new DevExpress.XtraEditors.Controls.RadioGroupItem("Tedarikçi", "Tedarikçiler"), new DevExpress.XtraEditors.Controls.RadioGroupItem("Kırmızı", "Kırmızı Liste") });
            radioGroupFiltre.Size = new System.Drawing.Size(323, 30);
            radioGroupFiltre.TabIndex = 1;
            // 
            // lblCanliBakiye
            // 
            lblCanliBakiye.Appearance.Font = new System.Drawing.Font("Tahoma", 20F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            lblCanliBakiye.Appearance.Options.UseFont = true;
            lblCanliBakiye.Location = new System.Drawing.Point(821, 52);
            lblCanliBakiye.Name = "lblCanliBakiye";
            lblCanliBakiye.Size = new System.Drawing.Size(107, 33);
            lblCanliBakiye.TabIndex = 11;
            lblCanliBakiye.Text = "0.00  TL";
            // 
            // lblToplamBorc
            // 
            lblToplamBorc.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            lblToplamBorc.Appearance.Options.UseFont = true;
            lblToplamBorc.Location = new System.Drawing.Point(716, 4);
            lblToplamBorc.Name = "lblToplamBorc";
            lblToplamBorc.Size = new System.Drawing.Size(140, 18);
            lblToplamBorc.TabIndex = 8;
            lblToplamBorc.Text = "Top. Borç: 0.00  TL";
            // 
            // lblToplamAlacak
            // 
            lblToplamAlacak.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            lblToplamAlacak.Appearance.Options.UseFont = true;
            lblToplamAlacak.Location = new System.Drawing.Point(716, 28);
            lblToplamAlacak.Name = "lblToplamAlacak";
            lblToplamAlacak.Size = new System.Drawing.Size(156, 18);
            lblToplamAlacak.TabIndex = 9;
            lblToplamAlacak.Text = "Top. Alacak: 0.00  TL";
            // 
            // lblLimitBaslik
            // 
            lblLimitBaslik.Appearance.ForeColor = System.Drawing.Color.Gray;
            lblLimitBaslik.Appearance.Options.UseForeColor = true;
            lblLimitBaslik.Location = new System.Drawing.Point(316, 41);
            lblLimitBaslik.Name = "lblLimitBaslik";
            lblLimitBaslik.Size = new System.Drawing.Size(25, 13);
            lblLimitBaslik.TabIndex = 6;
            lblLimitBaslik.Text = "Limit:";
            // 
            // lblLimit
            // 
            lblLimit.Appearance.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            lblLimit.Appearance.ForeColor = System.Drawing.Color.DarkRed;
            lblLimit.Appearance.Options.UseFont = true;
            lblLimit.Appearance.Options.UseForeColor = true;
            lblLimit.Location = new System.Drawing.Point(356, 41);
            lblLimit.Name = "lblLimit";
            lblLimit.Size = new System.Drawing.Size(6, 16);
            lblLimit.TabIndex = 7;
            lblLimit.Text = "-";
            // 
            // lblTelefonBaslik
            // 
            lblTelefonBaslik.Appearance.ForeColor = System.Drawing.Color.Gray;
            lblTelefonBaslik.Appearance.Options.UseForeColor = true;
            lblTelefonBaslik.Location = new System.Drawing.Point(149, 41);
            lblTelefonBaslik.Name = "lblTelefonBaslik";
            lblTelefonBaslik.Size = new System.Drawing.Size(40, 13);
            lblTelefonBaslik.TabIndex = 2;
            lblTelefonBaslik.Text = "Telefon:";
            // 
            // lblTelefon
            // 
            lblTelefon.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            lblTelefon.Appearance.Options.UseFont = true;
            lblTelefon.Location = new System.Drawing.Point(204, 41);
            lblTelefon.Name = "lblTelefon";
            lblTelefon.Size = new System.Drawing.Size(5, 14);
            lblTelefon.TabIndex = 3;
            lblTelefon.Text = "-";
            // 
            // lblMusteriBaslik
            // 
            lblMusteriBaslik.Appearance.ForeColor = System.Drawing.Color.Gray;
            lblMusteriBaslik.Appearance.Options.UseForeColor = true;
            lblMusteriBaslik.Location = new System.Drawing.Point(10, 18);
            lblMusteriBaslik.Name = "lblMusteriBaslik";
            lblMusteriBaslik.Size = new System.Drawing.Size(93, 13);
            lblMusteriBaslik.TabIndex = 0;
            lblMusteriBaslik.Text = "Müşteri / Firma Adı:";
            // 
            // lblMusteriAdi
            // 
            lblMusteriAdi.Appearance.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            lblMusteriAdi.Appearance.ForeColor = System.Drawing.Color.Brown;
            lblMusteriAdi.Appearance.Options.UseFont = true;
            lblMusteriAdi.Appearance.Options.UseForeColor = true;
            lblMusteriAdi.Location = new System.Drawing.Point(112, 13);
            lblMusteriAdi.Name = "lblMusteriAdi";
            lblMusteriAdi.Size = new System.Drawing.Size(92, 23);
            lblMusteriAdi.TabIndex = 1;
            lblMusteriAdi.Text = "Seçilmedi";
            // 
            // lblTipBaslik
            // 
            lblTipBaslik.Appearance.ForeColor = System.Drawing.Color.Gray;
            lblTipBaslik.Appearance.Options.UseForeColor = true;
            lblTipBaslik.Location = new System.Drawing.Point(10, 41);
            lblTipBaslik.Name = "lblTipBaslik";
            lblTipBaslik.Size = new System.Drawing.Size(18, 13);
            lblTipBaslik.TabIndex = 4;
            lblTipBaslik.Text = "Tip:";
            // 
            // lblTipi
            // 
            lblTipi.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            lblTipi.Appearance.Options.UseFont = true;
            lblTipi.Location = new System.Drawing.Point(34, 37);
            lblTipi.Name = "lblTipi";
            lblTipi.Size = new System.Drawing.Size(6, 18);
            lblTipi.TabIndex = 5;
            lblTipi.Text = "-";
            // 
            // btnYeniCariEkle2
            // 
            btnYeniCariEkle2.Dock = System.Windows.Forms.DockStyle.Left;
            btnYeniCariEkle2.ImageOptions.Image = resources.GetObject("btnYeniCariEkle2.ImageOptions.Image") as System.Drawing.Image;
            btnYeniCariEkle2.Location = new System.Drawing.Point(147, 2);
            btnYeniCariEkle2.Name = "btnYeniCariEkle2";
            btnYeniCariEkle2.Size = new System.Drawing.Size(112, 37);
            btnYeniCariEkle2.TabIndex = 0;
            btnYeniCariEkle2.Text = "Yeni Cari [F1]";
            // 
            // btnIskontoIsle
            // 
            btnIskontoIsle.Dock = System.Windows.Forms.DockStyle.Left;
            btnIskontoIsle.Location = new System.Drawing.Point(259, 2);
            btnIskontoIsle.Name = "btnIskontoIsle";
            btnIskontoIsle.Size = new System.Drawing.Size(108, 37);
            btnIskontoIsle.TabIndex = 6;
            btnIskontoIsle.Text = "İskonto İşle";
            btnIskontoIsle.Click += BtnIskontoIsle_Click;
            // 
            // btnPosTahsilat
            // 
            btnPosTahsilat.Dock = System.Windows.Forms.DockStyle.Left;
            btnPosTahsilat.Location = new System.Drawing.Point(529, 2);
            btnPosTahsilat.Name = "btnPosTahsilat";
            btnPosTahsilat.Size = new System.Drawing.Size(172, 37);
            btnPosTahsilat.TabIndex = 7;
            btnPosTahsilat.Text = "POS Tahsilat Al [F6]";
            // 
            // btnTahsilatAl2
            // 
            btnTahsilatAl2.Dock = System.Windows.Forms.DockStyle.Left;
            btnTahsilatAl2.ImageOptions.SvgImage = resources.GetObject("btnTahsilatAl2.ImageOptions.SvgImage") as DevExpress.Utils.Svg.SvgImage;
            btnTahsilatAl2.Location = new System.Drawing.Point(367, 2);
            btnTahsilatAl2.Name = "btnTahsilatAl2";
            btnTahsilatAl2.Size = new System.Drawing.Size(162, 37);
            btnTahsilatAl2.TabIndex = 1;
            btnTahsilatAl2.Text = "Tahsilat Al [F2]";
            // 
            // btnSatisHareketiGir
            // 
            btnSatisHareketiGir.Dock = System.Windows.Forms.DockStyle.Left;
            btnSatisHareketiGir.ImageOptions.SvgImage = resources.GetObject("btnSatisHareketiGir.ImageOptions.SvgImage") as DevExpress.Utils.Svg.SvgImage;
            btnSatisHareketiGir.Location = new System.Drawing.Point(701, 2);
            btnSatisHareketiGir.Name = "btnSatisHareketiGir";
            btnSatisHareketiGir.Size = new System.Drawing.Size(196, 37);
            btnSatisHareketiGir.TabIndex = 2;
            btnSatisHareketiGir.Text = "Satış Hareketi Gir / Değiştir [F3]";
            // 
            // btnTahsilatGunuAl2
            // 
            btnTahsilatGunuAl2.Dock = System.Windows.Forms.DockStyle.Left;
            btnTahsilatGunuAl2.ImageOptions.SvgImage = resources.GetObject("btnTahsilatGunuAl2.ImageOptions.SvgImage") as DevExpress.Utils.Svg.SvgImage;
            btnTahsilatGunuAl2.Location = new System.Drawing.Point(897, 2);
            btnTahsilatGunuAl2.Name = "btnTahsilatGunuAl2";
            btnTahsilatGunuAl2.Size = new System.Drawing.Size(146, 37);
            btnTahsilatGunuAl2.TabIndex = 3;
            btnTahsilatGunuAl2.Text = "Tahsilat Günü Al [F4]";
            // 
            // splitContainerControlMain
            // 
            splitContainerControlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            splitContainerControlMain.Location = new System.Drawing.Point(0, 146);
            splitContainerControlMain.Name = "splitContainerControlMain";
            // 
            // splitContainerControlMain.Panel1
            // 
            splitContainerControlMain.Panel1.Controls.Add(splitContainerControlLeft);
            splitContainerControlMain.Panel1.Text = "Panel1";
            // 
            // splitContainerControlMain.Panel2
            // 
            splitContainerControlMain.Panel2.Controls.Add(splitContainerControlRight);
            splitContainerControlMain.Panel2.Controls.Add(panelTopRight);
            splitContainerControlMain.Panel2.Text = "Panel2";
            splitContainerControlMain.Size = new System.Drawing.Size(1158, 270);
            splitContainerControlMain.SplitterPosition = 600;
            splitContainerControlMain.TabIndex = 0;
            // 
            // splitContainerControlLeft
            // 
            splitContainerControlLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            splitContainerControlLeft.Horizontal = false;
            splitContainerControlLeft.Location = new System.Drawing.Point(0, 0);
            splitContainerControlLeft.Name = "splitContainerControlLeft";
            // 
            // splitContainerControlLeft.Panel1
            // 
            splitContainerControlLeft.Panel1.Controls.Add(gcCariler);
            splitContainerControlLeft.Panel1.Text = "Panel1";
            // 
            // splitContainerControlLeft.Panel2
            // 
            splitContainerControlLeft.Panel2.Controls.Add(gcHatirlatmalar);
            splitContainerControlLeft.Panel2.Text = "Panel2";
            splitContainerControlLeft.Size = new System.Drawing.Size(600, 270);
            splitContainerControlLeft.SplitterPosition = 203;
            splitContainerControlLeft.TabIndex = 0;
            // 
            // gcHatirlatmalar
            // 
            gcHatirlatmalar.Dock = System.Windows.Forms.DockStyle.Fill;
            gcHatirlatmalar.Location = new System.Drawing.Point(0, 0);
            gcHatirlatmalar.MainView = gvHatirlatmalar;
            gcHatirlatmalar.Name = "gcHatirlatmalar";
            gcHatirlatmalar.Size = new System.Drawing.Size(600, 57);
            gcHatirlatmalar.TabIndex = 0;
            gcHatirlatmalar.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gvHatirlatmalar });
            // 
            // gvHatirlatmalar
            // 
            gvHatirlatmalar.GridControl = gcHatirlatmalar;
            gvHatirlatmalar.Name = "gvHatirlatmalar";
            gvHatirlatmalar.OptionsBehavior.Editable = false;
            // 
            // splitContainerControlRight
            // 
            splitContainerControlRight.Dock = System.Windows.Forms.DockStyle.Fill;
            splitContainerControlRight.Horizontal = false;
            splitContainerControlRight.Location = new System.Drawing.Point(0, 60);
            splitContainerControlRight.Name = "splitContainerControlRight";
            // 
            // splitContainerControlRight.Panel1
            // 
            splitContainerControlRight.Panel1.Controls.Add(gcHareketler);
            splitContainerControlRight.Panel1.Text = "Panel1";
            // 
            // splitContainerControlRight.Panel2
            // 
            splitContainerControlRight.Panel2.Controls.Add(gcOzet);
            splitContainerControlRight.Panel2.Text = "Panel2";
            splitContainerControlRight.Size = new System.Drawing.Size(548, 210);
            splitContainerControlRight.SplitterPosition = 89;
            splitContainerControlRight.TabIndex = 0;
            // 
            // gcHareketler
            // 
            gcHareketler.Dock = System.Windows.Forms.DockStyle.Fill;
            gcHareketler.Location = new System.Drawing.Point(0, 0);
            gcHareketler.MainView = gvHareketler;
            gcHareketler.Name = "gcHareketler";
            gcHareketler.Size = new System.Drawing.Size(548, 89);
            gcHareketler.TabIndex = 0;
            gcHareketler.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gvHareketler });
            // 
            // gvHareketler
            // 
            gvHareketler.GridControl = gcHareketler;
            gvHareketler.Name = "gvHareketler";
            gvHareketler.OptionsBehavior.Editable = false;
            gvHareketler.OptionsView.ShowAutoFilterRow = true;
            gvHareketler.OptionsView.ShowGroupPanel = false;
            gvHareketler.CustomRowCellEdit += GvHareketler_CustomRowCellEdit;
            gvHareketler.CustomColumnDisplayText += GvHareketler_CustomColumnDisplayText;
            // 
            // gcOzet
            // 
            gcOzet.Dock = System.Windows.Forms.DockStyle.Fill;
            gcOzet.Location = new System.Drawing.Point(0, 0);
            gcOzet.MainView = gvOzet;
            gcOzet.Name = "gcOzet";
            gcOzet.Size = new System.Drawing.Size(548, 111);
            gcOzet.TabIndex = 0;
            gcOzet.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gvOzet });
            // 
            // gvOzet
            // 
            gvOzet.GridControl = gcOzet;
            gvOzet.Name = "gvOzet";
            gvOzet.OptionsBehavior.Editable = false;
            // 
            // panelTopRight
            // 
            panelTopRight.Dock = System.Windows.Forms.DockStyle.Top;
            panelTopRight.Location = new System.Drawing.Point(0, 0);
            panelTopRight.Name = "panelTopRight";
            panelTopRight.Size = new System.Drawing.Size(548, 60);
            panelTopRight.TabIndex = 1;
            // 
            // pnlHareketlerTop
            // 
            pnlHareketlerTop.Controls.Add(btnGeri);
            pnlHareketlerTop.Controls.Add(lblBaslangic);
            pnlHareketlerTop.Controls.Add(dtBaslangic);
            pnlHareketlerTop.Controls.Add(lblBitis);
            pnlHareketlerTop.Controls.Add(dtBitis);
            pnlHareketlerTop.Controls.Add(btnFiltrele);
            pnlHareketlerTop.Controls.Add(btnOzetGor);
            pnlHareketlerTop.Controls.Add(searchControlHareketler);
            pnlHareketlerTop.Dock = System.Windows.Forms.DockStyle.Top;
            pnlHareketlerTop.Location = new System.Drawing.Point(0, 0);
            pnlHareketlerTop.Name = "pnlHareketlerTop";
            pnlHareketlerTop.Size = new System.Drawing.Size(1158, 40);
            pnlHareketlerTop.TabIndex = 2;
            pnlHareketlerTop.Visible = false;
            // 
            // btnGeri
            // 
            btnGeri.ImageOptions.SvgImage = resources.GetObject("btnGeri.ImageOptions.SvgImage") as DevExpress.Utils.Svg.SvgImage;
            btnGeri.Location = new System.Drawing.Point(10, 5);
            btnGeri.Name = "btnGeri";
            btnGeri.Size = new System.Drawing.Size(150, 30);
            btnGeri.TabIndex = 0;
            btnGeri.Text = "Geri Dön (Cariler)";
            // 
            // lblBaslangic
            // 
            lblBaslangic.Location = new System.Drawing.Point(372, 13);
            lblBaslangic.Name = "lblBaslangic";
            lblBaslangic.Size = new System.Drawing.Size(48, 13);
            lblBaslangic.TabIndex = 1;
            lblBaslangic.Text = "Başlangıç:";
            // 
            // dtBaslangic
            // 
            dtBaslangic.EditValue = null;
            dtBaslangic.Location = new System.Drawing.Point(432, 11);
            dtBaslangic.Name = "dtBaslangic";
            dtBaslangic.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            dtBaslangic.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            dtBaslangic.Size = new System.Drawing.Size(100, 20);
            dtBaslangic.TabIndex = 2;
            // 
            // lblBitis
            // 
            lblBitis.Location = new System.Drawing.Point(552, 13);
            lblBitis.Name = "lblBitis";
            lblBitis.Size = new System.Drawing.Size(23, 13);
            lblBitis.TabIndex = 3;
            lblBitis.Text = "Bitiş:";
            // 
            // dtBitis
            // 
            dtBitis.EditValue = null;
            dtBitis.Location = new System.Drawing.Point(592, 11);
            dtBitis.Name = "dtBitis";
            dtBitis.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            dtBitis.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            dtBitis.Size = new System.Drawing.Size(100, 20);
            dtBitis.TabIndex = 4;
            // 
            // btnFiltrele
            // 
            btnFiltrele.ImageOptions.Image = resources.GetObject("btnFiltrele.ImageOptions.Image") as System.Drawing.Image;
            btnFiltrele.Location = new System.Drawing.Point(712, 5);
            btnFiltrele.Name = "btnFiltrele";
            btnFiltrele.Size = new System.Drawing.Size(80, 30);
            btnFiltrele.TabIndex = 5;
            btnFiltrele.Text = "Filtrele";
            // 
            // btnOzetGor
            // 
            btnOzetGor.ImageOptions.SvgImage = resources.GetObject("btnOzetGor.ImageOptions.SvgImage") as DevExpress.Utils.Svg.SvgImage;
            btnOzetGor.Location = new System.Drawing.Point(797, 5);
            btnOzetGor.Name = "btnOzetGor";
            btnOzetGor.Size = new System.Drawing.Size(90, 30);
            btnOzetGor.TabIndex = 6;
            btnOzetGor.Text = "Özet Gör";
            // 
            // searchControlHareketler
            // 
            searchControlHareketler.Client = gcHareketler;
            searchControlHareketler.Location = new System.Drawing.Point(166, 10);
            searchControlHareketler.Name = "searchControlHareketler";
            searchControlHareketler.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Repository.ClearButton(), new DevExpress.XtraEditors.Repository.SearchButton() });
            searchControlHareketler.Properties.Client = gcHareketler;
            searchControlHareketler.Properties.NullValuePrompt = "Hareketlerde Ara...";
            searchControlHareketler.Size = new System.Drawing.Size(200, 20);
            searchControlHareketler.TabIndex = 6;
            // 
            // pnlBottom
            // 
            pnlBottom.Controls.Add(lblAltToplam);
            pnlBottom.Controls.Add(panelControl1);
            pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            pnlBottom.Location = new System.Drawing.Point(0, 399);
            pnlBottom.Name = "pnlBottom";
            pnlBottom.Size = new System.Drawing.Size(1158, 98);
            pnlBottom.TabIndex = 3;
            // 
            // lblAltToplam
            // 
            lblAltToplam.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            lblAltToplam.Appearance.ForeColor = System.Drawing.Color.DarkBlue;
            lblAltToplam.Appearance.Options.UseFont = true;
            lblAltToplam.Appearance.Options.UseForeColor = true;
            lblAltToplam.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblAltToplam.AllowHtmlString = true;
            lblAltToplam.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblAltToplam.Dock = System.Windows.Forms.DockStyle.Fill;
            lblAltToplam.Location = new System.Drawing.Point(2, 2);
            lblAltToplam.Name = "lblAltToplam";
            lblAltToplam.Padding = new System.Windows.Forms.Padding(6, 2, 6, 2);
            lblAltToplam.Size = new System.Drawing.Size(1154, 53);
            lblAltToplam.TabIndex = 0;
            lblAltToplam.Text = "0,00  TL";
            lblAltToplam.Visible = false;
            lblAltToplam.ShowToolTips = false;
            // 
            // panelControl1
            // 
            panelControl1.Controls.Add(btnYeniCariEkle2);
            panelControl1.Controls.Add(btnIskontoIsle);
            panelControl1.Controls.Add(btnPosTahsilat);
            panelControl1.Controls.Add(btnTahsilatAl2);
            panelControl1.Controls.Add(btnSatisHareketiGir);
            panelControl1.Controls.Add(btnTahsilatGunuAl2);
            panelControl1.Controls.Add(btnPlanListesi);
            panelControl1.Controls.Add(btnKapat);
            panelControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            panelControl1.Location = new System.Drawing.Point(2, 38);
            panelControl1.Name = "panelControl1";
            panelControl1.Size = new System.Drawing.Size(1154, 41);
            panelControl1.TabIndex = 12;
            // 
            // btnPlanListesi
            // 
            btnPlanListesi.Dock = System.Windows.Forms.DockStyle.Left;
            btnPlanListesi.ImageOptions.SvgImage = resources.GetObject("btnPlanListesi.ImageOptions.SvgImage") as DevExpress.Utils.Svg.SvgImage;
            btnPlanListesi.Location = new System.Drawing.Point(923, 2);
            btnPlanListesi.Name = "btnPlanListesi";
            btnPlanListesi.Size = new System.Drawing.Size(122, 37);
            btnPlanListesi.TabIndex = 5;
            btnPlanListesi.Text = "Plan Listesi [F5]";
            btnPlanListesi.Click += BtnPlanListesi_Click;
            // 
            // btnKapat
            // 
            btnKapat.Dock = System.Windows.Forms.DockStyle.Right;
            btnKapat.ImageOptions.SvgImage = resources.GetObject("btnKapat.ImageOptions.SvgImage") as DevExpress.Utils.Svg.SvgImage;
            btnKapat.Location = new System.Drawing.Point(1054, 2);
            btnKapat.Name = "btnKapat";
            btnKapat.Size = new System.Drawing.Size(98, 37);
            btnKapat.TabIndex = 4;
            btnKapat.Text = "Kapat [ESC]";
            btnKapat.Click += BtnKapat_Click;
            // 
            // frmCariYonetimi
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(1158, 497);
            Controls.Add(splitContainerControlMain);
            Controls.Add(pnlTopInfo);
            Controls.Add(pnlHareketlerTop);
            Controls.Add(pnlBottom);
            Name = "frmCariYonetimi";
            Text = "Cari Hesap Yönetimi";
            ((System.ComponentModel.ISupportInitialize)pnlTopInfo).EndInit();
            pnlTopInfo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)pnlActionButtons).EndInit();
            pnlActionButtons.ResumeLayout(false);
            pnlActionButtons.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)searchControl1.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)gcCariler).EndInit();
            ((System.ComponentModel.ISupportInitialize)gvCariler).EndInit();
            ((System.ComponentModel.ISupportInitialize)cmbAramaTipi.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)radioGroupFiltre.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)splitContainerControlMain.Panel1).EndInit();
            splitContainerControlMain.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)splitContainerControlMain.Panel2).EndInit();
            splitContainerControlMain.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)splitContainerControlMain).EndInit();
            splitContainerControlMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)splitContainerControlLeft.Panel1).EndInit();
            splitContainerControlLeft.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)splitContainerControlLeft.Panel2).EndInit();
            splitContainerControlLeft.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)splitContainerControlLeft).EndInit();
            splitContainerControlLeft.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)gcHatirlatmalar).EndInit();
            ((System.ComponentModel.ISupportInitialize)gvHatirlatmalar).EndInit();
            ((System.ComponentModel.ISupportInitialize)splitContainerControlRight.Panel1).EndInit();
            splitContainerControlRight.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)splitContainerControlRight.Panel2).EndInit();
            splitContainerControlRight.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)splitContainerControlRight).EndInit();
            splitContainerControlRight.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)gcHareketler).EndInit();
            ((System.ComponentModel.ISupportInitialize)gvHareketler).EndInit();
            ((System.ComponentModel.ISupportInitialize)gcOzet).EndInit();
            ((System.ComponentModel.ISupportInitialize)gvOzet).EndInit();
            ((System.ComponentModel.ISupportInitialize)panelTopRight).EndInit();
            ((System.ComponentModel.ISupportInitialize)pnlHareketlerTop).EndInit();
            pnlHareketlerTop.ResumeLayout(false);
            pnlHareketlerTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)dtBaslangic.Properties.CalendarTimeProperties).EndInit();
            ((System.ComponentModel.ISupportInitialize)dtBaslangic.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)dtBitis.Properties.CalendarTimeProperties).EndInit();
            ((System.ComponentModel.ISupportInitialize)dtBitis.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)searchControlHareketler.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)pnlBottom).EndInit();
            pnlBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)panelControl1).EndInit();
            panelControl1.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
