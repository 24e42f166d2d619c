namespace LORBETOR._4
{
    public partial class frmStokYonetimi : DevExpress.XtraEditors.XtraForm
    {
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmStokYonetimi));
            barManager1 = new DevExpress.XtraBars.BarManager(components);
            barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            popupStoklar = new DevExpress.XtraBars.PopupMenu(components);
            popupHareketler = new DevExpress.XtraBars.PopupMenu(components);
            pnlTopInfo = new DevExpress.XtraEditors.PanelControl();
            lblUrunBaslik = new DevExpress.XtraEditors.LabelControl();
            lblUrunAdi = new DevExpress.XtraEditors.LabelControl();
            lblBarkodBaslik = new DevExpress.XtraEditors.LabelControl();
            lblBarkod = new DevExpress.XtraEditors.LabelControl();
            lblKategoriBaslik = new DevExpress.XtraEditors.LabelControl();
            lblKategori = new DevExpress.XtraEditors.LabelControl();
            lblBirimBaslik = new DevExpress.XtraEditors.LabelControl();
            lblBirim = new DevExpress.XtraEditors.LabelControl();
            lblKritikBaslik = new DevExpress.XtraEditors.LabelControl();
            lblKritikStok = new DevExpress.XtraEditors.LabelControl();
            searchControl1 = new DevExpress.XtraEditors.SearchControl();
            gcStoklar = new DevExpress.XtraGrid.GridControl();
            gvStoklar = new DevExpress.XtraGrid.Views.Grid.GridView();
            colStokID = new DevExpress.XtraGrid.Columns.GridColumn();
            colStokKodu = new DevExpress.XtraGrid.Columns.GridColumn();
            colBarkod = new DevExpress.XtraGrid.Columns.GridColumn();
            colStokAdi = new DevExpress.XtraGrid.Columns.GridColumn();
            colKategori = new DevExpress.XtraGrid.Columns.GridColumn();
            colBirim = new DevExpress.XtraGrid.Columns.GridColumn();
            colAlisFiyati = new DevExpress.XtraGrid.Columns.GridColumn();
            colSatisFiyati = new DevExpress.XtraGrid.Columns.GridColumn();
            colKdvOrani = new DevExpress.XtraGrid.Columns.GridColumn();
            colKritikStok = new DevExpress.XtraGrid.Columns.GridColumn();
            colMevcutStok = new DevExpress.XtraGrid.Columns.GridColumn();
            colDurum = new DevExpress.XtraGrid.Columns.GridColumn();
            colKirmiziListe = new DevExpress.XtraGrid.Columns.GridColumn();
            cmbAramaTipi = new DevExpress.XtraEditors.ComboBoxEdit();
            radioGroupFiltre = new DevExpress.XtraEditors.RadioGroup();
            lblToplamGiris = new DevExpress.XtraEditors.LabelControl();
            lblToplamCikis = new DevExpress.XtraEditors.LabelControl();
            lblBakiyeBaslik = new DevExpress.XtraEditors.LabelControl();
            lblCanliBakiye = new DevExpress.XtraEditors.LabelControl();
            lblDepoDagilimi = new DevExpress.XtraEditors.LabelControl();
            pnlHareketlerTop = new DevExpress.XtraEditors.PanelControl();
            btnGeri = new DevExpress.XtraEditors.SimpleButton();
            searchControlHareketler = new DevExpress.XtraEditors.SearchControl();
            gcHareketler = new DevExpress.XtraGrid.GridControl();
            gvHareketler = new DevExpress.XtraGrid.Views.Grid.GridView();
            colHrkTarih = new DevExpress.XtraGrid.Columns.GridColumn();
            colHrkHareketYonu = new DevExpress.XtraGrid.Columns.GridColumn();
            colHrkHareketTuru = new DevExpress.XtraGrid.Columns.GridColumn();
            colHrkDepoAdi = new DevExpress.XtraGrid.Columns.GridColumn();
            colHrkMiktar = new DevExpress.XtraGrid.Columns.GridColumn();
            colHrkBirimFiyat = new DevExpress.XtraGrid.Columns.GridColumn();
            colHrkToplamTutar = new DevExpress.XtraGrid.Columns.GridColumn();
            colHrkCariVeFis = new DevExpress.XtraGrid.Columns.GridColumn();
            colHrkAciklama = new DevExpress.XtraGrid.Columns.GridColumn();
            colHrkHareketID = new DevExpress.XtraGrid.Columns.GridColumn();
            colHrkFisID = new DevExpress.XtraGrid.Columns.GridColumn();
            colHrkCariHareketID = new DevExpress.XtraGrid.Columns.GridColumn();
            lblBaslangic = new DevExpress.XtraEditors.LabelControl();
            dtBaslangic = new DevExpress.XtraEditors.DateEdit();
            lblBitis = new DevExpress.XtraEditors.LabelControl();
            dtBitis = new DevExpress.XtraEditors.DateEdit();
            btnFiltrele = new DevExpress.XtraEditors.SimpleButton();
            lblEkstreGiris = new DevExpress.XtraEditors.LabelControl();
            lblEkstreCikis = new DevExpress.XtraEditors.LabelControl();
            lblEkstreBakiye = new DevExpress.XtraEditors.LabelControl();
            pnlBottom = new DevExpress.XtraEditors.PanelControl();
            lblAltToplam = new DevExpress.XtraEditors.LabelControl();
            btnYeni = new DevExpress.XtraEditors.SimpleButton();
            btnDuzenle = new DevExpress.XtraEditors.SimpleButton();
            btnHareketler = new DevExpress.XtraEditors.SimpleButton();
            btnDepoTransfer = new DevExpress.XtraEditors.SimpleButton();
            btnHizliGirisCikis = new DevExpress.XtraEditors.SimpleButton();
            btnDepoStoklari = new DevExpress.XtraEditors.SimpleButton();
            btnDepolar = new DevExpress.XtraEditors.SimpleButton();
            btnSil = new DevExpress.XtraEditors.SimpleButton();
            btnYenile = new DevExpress.XtraEditors.SimpleButton();
            btnKapat = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)barManager1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)popupStoklar).BeginInit();
            ((System.ComponentModel.ISupportInitialize)popupHareketler).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pnlTopInfo).BeginInit();
            ((System.Windows.Forms.Control)pnlTopInfo).SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)searchControl1.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gcStoklar).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gvStoklar).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cmbAramaTipi.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)radioGroupFiltre.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pnlHareketlerTop).BeginInit();
            ((System.Windows.Forms.Control)pnlHareketlerTop).SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)searchControlHareketler.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gcHareketler).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gvHareketler).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dtBaslangic.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dtBaslangic.Properties.CalendarTimeProperties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dtBitis.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dtBitis.Properties.CalendarTimeProperties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pnlBottom).BeginInit();
            ((System.Windows.Forms.Control)pnlBottom).SuspendLayout();
            SuspendLayout();
            // 
            // barManager1
            // 
            barManager1.DockControls.Add((DevExpress.XtraBars.BarDockControl)barDockControlTop);
            barManager1.DockControls.Add((DevExpress.XtraBars.BarDockControl)barDockControlBottom);
            barManager1.DockControls.Add((DevExpress.XtraBars.BarDockControl)barDockControlLeft);
            barManager1.DockControls.Add((DevExpress.XtraBars.BarDockControl)barDockControlRight);
            barManager1.Form = this;
            // 
            // barDockControlTop
            // 
            barDockControlTop.CausesValidation = false;
            barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            barDockControlTop.Location = new System.Drawing.Point(0, 0);
            barDockControlTop.Manager = barManager1;
            barDockControlTop.Size = new System.Drawing.Size(1063, 0);
            // 
            // barDockControlBottom
            // 
            barDockControlBottom.CausesValidation = false;
            barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            barDockControlBottom.Location = new System.Drawing.Point(0, 555);
            barDockControlBottom.Manager = barManager1;
            barDockControlBottom.Size = new System.Drawing.Size(1063, 0);
            // 
            // barDockControlLeft
            // 
            barDockControlLeft.CausesValidation = false;
            barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            barDockControlLeft.Manager = barManager1;
            barDockControlLeft.Size = new System.Drawing.Size(0, 555);
            // 
            // barDockControlRight
            // 
            barDockControlRight.CausesValidation = false;
            barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            barDockControlRight.Location = new System.Drawing.Point(1063, 0);
            barDockControlRight.Manager = barManager1;
            barDockControlRight.Size = new System.Drawing.Size(0, 555);
            // 
            // popupStoklar
            // 
            popupStoklar.Manager = barManager1;
            popupStoklar.Name = "popupStoklar";
            // 
            // popupHareketler
            // 
            popupHareketler.Manager = barManager1;
            popupHareketler.Name = "popupHareketler";
            // 
            // pnlTopInfo
            // 
            pnlTopInfo.Controls.Add(lblUrunBaslik);
            pnlTopInfo.Controls.Add(lblUrunAdi);
            pnlTopInfo.Controls.Add(lblBarkodBaslik);
            pnlTopInfo.Controls.Add(lblBarkod);
            pnlTopInfo.Controls.Add(lblKategoriBaslik);
            pnlTopInfo.Controls.Add(lblKategori);
            pnlTopInfo.Controls.Add(lblBirimBaslik);
            pnlTopInfo.Controls.Add(lblBirim);
            pnlTopInfo.Controls.Add(lblKritikBaslik);
            pnlTopInfo.Controls.Add(lblKritikStok);
            pnlTopInfo.Controls.Add(searchControl1);
            pnlTopInfo.Controls.Add(cmbAramaTipi);
            pnlTopInfo.Controls.Add(radioGroupFiltre);
            pnlTopInfo.Controls.Add(lblToplamGiris);
            pnlTopInfo.Controls.Add(lblToplamCikis);
            pnlTopInfo.Controls.Add(lblBakiyeBaslik);
            pnlTopInfo.Controls.Add(lblCanliBakiye);
            pnlTopInfo.Controls.Add(lblDepoDagilimi);
            pnlTopInfo.Dock = System.Windows.Forms.DockStyle.Top;
            pnlTopInfo.Location = new System.Drawing.Point(0, 0);
            pnlTopInfo.Name = "pnlTopInfo";
            pnlTopInfo.Size = new System.Drawing.Size(1063, 91);
            pnlTopInfo.TabIndex = 0;
            // 
            // lblUrunBaslik
            // 
            lblUrunBaslik.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F);
            lblUrunBaslik.Appearance.ForeColor = System.Drawing.Color.Gray;
            lblUrunBaslik.Appearance.Options.UseFont = true;
            lblUrunBaslik.Appearance.Options.UseForeColor = true;
            lblUrunBaslik.Location = new System.Drawing.Point(10, 10);
            lblUrunBaslik.Name = "lblUrunBaslik";
            lblUrunBaslik.Size = new System.Drawing.Size(84, 15);
            lblUrunBaslik.TabIndex = 0;
            lblUrunBaslik.Text = "Ürün / Stok Adı:";
            // 
            // lblUrunAdi
            // 
            lblUrunAdi.Appearance.Font = new System.Drawing.Font("Tahoma", 13.5F, System.Drawing.FontStyle.Bold);
            lblUrunAdi.Appearance.ForeColor = System.Drawing.Color.Brown;
            lblUrunAdi.Appearance.Options.UseFont = true;
            lblUrunAdi.Appearance.Options.UseForeColor = true;
            lblUrunAdi.Location = new System.Drawing.Point(100, 4);
            lblUrunAdi.Name = "lblUrunAdi";
            lblUrunAdi.Size = new System.Drawing.Size(86, 22);
            lblUrunAdi.TabIndex = 1;
            lblUrunAdi.Text = "Seçilmedi";
            // 
            // lblBarkodBaslik
            // 
            lblBarkodBaslik.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.5F);
            lblBarkodBaslik.Appearance.ForeColor = System.Drawing.Color.Gray;
            lblBarkodBaslik.Appearance.Options.UseFont = true;
            lblBarkodBaslik.Appearance.Options.UseForeColor = true;
            lblBarkodBaslik.Location = new System.Drawing.Point(10, 33);
            lblBarkodBaslik.Name = "lblBarkodBaslik";
            lblBarkodBaslik.Size = new System.Drawing.Size(39, 13);
            lblBarkodBaslik.TabIndex = 2;
            lblBarkodBaslik.Text = "Barkod:";
            // 
            // lblBarkod
            // 
            lblBarkod.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            lblBarkod.Appearance.Options.UseFont = true;
            lblBarkod.Location = new System.Drawing.Point(50, 32);
            lblBarkod.Name = "lblBarkod";
            lblBarkod.Size = new System.Drawing.Size(5, 15);
            lblBarkod.TabIndex = 3;
            lblBarkod.Text = "-";
            // 
            // lblKategoriBaslik
            // 
            lblKategoriBaslik.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.5F);
            lblKategoriBaslik.Appearance.ForeColor = System.Drawing.Color.Gray;
            lblKategoriBaslik.Appearance.Options.UseFont = true;
            lblKategoriBaslik.Appearance.Options.UseForeColor = true;
            lblKategoriBaslik.Location = new System.Drawing.Point(133, 33);
            lblKategoriBaslik.Name = "lblKategoriBaslik";
            lblKategoriBaslik.Size = new System.Drawing.Size(46, 13);
            lblKategoriBaslik.TabIndex = 4;
            lblKategoriBaslik.Text = "Kategori:";
            // 
            // lblKategori
            // 
            lblKategori.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            lblKategori.Appearance.Options.UseFont = true;
            lblKategori.Location = new System.Drawing.Point(177, 32);
            lblKategori.Name = "lblKategori";
            lblKategori.Size = new System.Drawing.Size(5, 15);
            lblKategori.TabIndex = 5;
            lblKategori.Text = "-";
            // 
            // lblBirimBaslik
            // 
            lblBirimBaslik.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.5F);
            lblBirimBaslik.Appearance.ForeColor = System.Drawing.Color.Gray;
            lblBirimBaslik.Appearance.Options.UseFont = true;
            lblBirimBaslik.Appearance.Options.UseForeColor = true;
            lblBirimBaslik.Location = new System.Drawing.Point(266, 33);
            lblBirimBaslik.Name = "lblBirimBaslik";
            lblBirimBaslik.Size = new System.Drawing.Size(28, 13);
            lblBirimBaslik.TabIndex = 6;
            lblBirimBaslik.Text = "Birim:";
            // 
            // lblBirim
            // 
            lblBirim.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            lblBirim.Appearance.Options.UseFont = true;
            lblBirim.Location = new System.Drawing.Point(295, 32);
            lblBirim.Name = "lblBirim";
            lblBirim.Size = new System.Drawing.Size(5, 15);
            lblBirim.TabIndex = 7;
            lblBirim.Text = "-";
            // 
            // lblKritikBaslik
            // 
            lblKritikBaslik.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.5F);
            lblKritikBaslik.Appearance.ForeColor = System.Drawing.Color.Gray;
            lblKritikBaslik.Appearance.Options.UseFont = true;
            lblKritikBaslik.Appearance.Options.UseForeColor = true;
            lblKritikBaslik.Location = new System.Drawing.Point(360, 33);
            lblKritikBaslik.Name = "lblKritikBaslik";
            lblKritikBaslik.Size = new System.Drawing.Size(63, 13);
            lblKritikBaslik.TabIndex = 8;
            lblKritikBaslik.Text = "Kritik Seviye:";
            // 
            // lblKritikStok
            // 
            lblKritikStok.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            lblKritikStok.Appearance.ForeColor = System.Drawing.Color.DarkRed;
            lblKritikStok.Appearance.Options.UseFont = true;
            lblKritikStok.Appearance.Options.UseForeColor = true;
            lblKritikStok.Location = new System.Drawing.Point(417, 32);
            lblKritikStok.Name = "lblKritikStok";
            lblKritikStok.Size = new System.Drawing.Size(5, 15);
            lblKritikStok.TabIndex = 9;
            lblKritikStok.Text = "-";
            // 
            // searchControl1
            // 
            searchControl1.Client = gcStoklar;
            searchControl1.Location = new System.Drawing.Point(10, 55);
            searchControl1.Name = "searchControl1";
            searchControl1.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 12F);
            searchControl1.Properties.Appearance.Options.UseFont = true;
            searchControl1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Repository.ClearButton(), new DevExpress.XtraEditors.Repository.SearchButton() });
            searchControl1.Properties.Client = gcStoklar;
            searchControl1.Properties.NullValuePrompt = "Stok Listesinde Ara...";
            searchControl1.Size = new System.Drawing.Size(213, 26);
            searchControl1.TabIndex = 10;
            // 
            // gcStoklar
            // 
            gcStoklar.Dock = System.Windows.Forms.DockStyle.Fill;
            gcStoklar.Location = new System.Drawing.Point(0, 127);
            gcStoklar.MainView = gvStoklar;
            gcStoklar.Name = "gcStoklar";
            gcStoklar.Size = new System.Drawing.Size(1063, 386);
            gcStoklar.TabIndex = 2;
            gcStoklar.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gvStoklar });
            // 
            // gvStoklar
            // 
            gvStoklar.ColumnPanelRowHeight = 28;
            gvStoklar.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { colStokID, colStokKodu, colBarkod, colStokAdi, colKategori, colBirim, colAlisFiyati, colSatisFiyati, colKdvOrani, colKritikStok, colMevcutStok, colDurum, colKirmiziListe });
            gvStoklar.DetailHeight = 303;
            gvStoklar.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            gvStoklar.GridControl = gcStoklar;
            gvStoklar.Name = "gvStoklar";
            gvStoklar.OptionsBehavior.Editable = false;
            gvStoklar.OptionsEditForm.PopupEditFormWidth = 686;
            gvStoklar.OptionsSelection.EnableAppearanceFocusedCell = false;
            gvStoklar.OptionsView.EnableAppearanceEvenRow = true;
            gvStoklar.OptionsView.ShowAutoFilterRow = true;
            gvStoklar.OptionsView.ShowFooter = true;
            // 
            // colStokID
            // 
            colStokID.Caption = "ID";
            colStokID.FieldName = "StokID";
            colStokID.MinWidth = 17;
            colStokID.Name = "colStokID";
            colStokID.Width = 64;
            // 
            // colStokKodu
            // 
            colStokKodu.Caption = "Stok Kodu";
            colStokKodu.FieldName = "StokKodu";
            colStokKodu.MinWidth = 17;
            colStokKodu.Name = "colStokKodu";
            colStokKodu.Visible = true;
            colStokKodu.VisibleIndex = 0;
            colStokKodu.Width = 81;
            // 
            // colBarkod
            // 
            colBarkod.Caption = "Barkod";
            colBarkod.FieldName = "Barkod";
            colBarkod.MinWidth = 17;
            colBarkod.Name = "colBarkod";
            colBarkod.Visible = true;
            colBarkod.VisibleIndex = 1;
            colBarkod.Width = 94;
            // 
            // colStokAdi
            // 
            colStokAdi.Caption = "Stok / Ürün Adı";
            colStokAdi.FieldName = "StokAdi";
            colStokAdi.MinWidth = 17;
            colStokAdi.Name = "colStokAdi";
            colStokAdi.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] { new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Count, "StokAdi", "Kayıt: {0}") });
            colStokAdi.Visible = true;
            colStokAdi.VisibleIndex = 2;
            colStokAdi.Width = 223;
            // 
            // colKategori
            // 
            colKategori.Caption = "Kategori";
            colKategori.FieldName = "Kategori";
            colKategori.MinWidth = 17;
            colKategori.Name = "colKategori";
            colKategori.Visible = true;
            colKategori.VisibleIndex = 3;
            colKategori.Width = 94;
            // 
            // colBirim
            // 
            colBirim.AppearanceCell.Options.UseTextOptions = true;
            colBirim.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            colBirim.Caption = "Birim";
            colBirim.FieldName = "Birim";
            colBirim.MinWidth = 17;
            colBirim.Name = "colBirim";
            colBirim.Visible = true;
            colBirim.VisibleIndex = 4;
            colBirim.Width = 60;
            // 
            // colAlisFiyati
            // 
            colAlisFiyati.Caption = "Alış Fiyatı";
            colAlisFiyati.DisplayFormat.FormatString = "N2";
            colAlisFiyati.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            colAlisFiyati.FieldName = "AlisFiyati";
            colAlisFiyati.MinWidth = 17;
            colAlisFiyati.Name = "colAlisFiyati";
            colAlisFiyati.Visible = true;
            colAlisFiyati.VisibleIndex = 5;
            colAlisFiyati.Width = 77;
            // 
            // colSatisFiyati
            // 
            colSatisFiyati.Caption = "Satış Fiyatı";
            colSatisFiyati.DisplayFormat.FormatString = "N2";
            colSatisFiyati.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            colSatisFiyati.FieldName = "SatisFiyati";
            colSatisFiyati.MinWidth = 17;
            colSatisFiyati.Name = "colSatisFiyati";
            colSatisFiyati.Visible = true;
            colSatisFiyati.VisibleIndex = 6;
            colSatisFiyati.Width = 81;
            // 
            // colKdvOrani
            // 
            colKdvOrani.AppearanceCell.Options.UseTextOptions = true;
            colKdvOrani.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            colKdvOrani.Caption = "KDV %";
            colKdvOrani.FieldName = "KdvOrani";
            colKdvOrani.MinWidth = 17;
            colKdvOrani.Name = "colKdvOrani";
            colKdvOrani.Visible = true;
            colKdvOrani.VisibleIndex = 7;
            colKdvOrani.Width = 56;
            // 
            // colKritikStok
            // 
            colKritikStok.Caption = "Kritik Stok";
            colKritikStok.DisplayFormat.FormatString = "N2";
            colKritikStok.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            colKritikStok.FieldName = "KritikStok";
            colKritikStok.MinWidth = 17;
            colKritikStok.Name = "colKritikStok";
            colKritikStok.Visible = true;
            colKritikStok.VisibleIndex = 8;
            colKritikStok.Width = 73;
            // 
            // colMevcutStok
            // 
            colMevcutStok.AppearanceCell.Font = new System.Drawing.Font("Segoe UI", 9.25F, System.Drawing.FontStyle.Bold);
            colMevcutStok.AppearanceCell.Options.UseFont = true;
            colMevcutStok.Caption = "Mevcut Stok";
            colMevcutStok.DisplayFormat.FormatString = "N2";
            colMevcutStok.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            colMevcutStok.FieldName = "Mevcut Stok";
            colMevcutStok.MinWidth = 17;
            colMevcutStok.Name = "colMevcutStok";
            colMevcutStok.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] { new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Mevcut Stok", "Toplam: {0:N2}") });
            colMevcutStok.Visible = true;
            colMevcutStok.VisibleIndex = 9;
            colMevcutStok.Width = 99;
            // 
            // colDurum
            // 
            colDurum.AppearanceCell.Options.UseTextOptions = true;
            colDurum.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            colDurum.Caption = "Durum";
            colDurum.FieldName = "Durum";
            colDurum.MinWidth = 17;
            colDurum.Name = "colDurum";
            colDurum.Visible = true;
            colDurum.VisibleIndex = 10;
            colDurum.Width = 60;
            // 
            // colKirmiziListe
            // 
            colKirmiziListe.Caption = "Kırmızı";
            colKirmiziListe.FieldName = "KirmiziListe";
            colKirmiziListe.MinWidth = 17;
            colKirmiziListe.Name = "colKirmiziListe";
            colKirmiziListe.Width = 64;
            // 
            // cmbAramaTipi
            // 
            cmbAramaTipi.EditValue = "İçeren";
            cmbAramaTipi.Location = new System.Drawing.Point(228, 55);
            cmbAramaTipi.Name = "cmbAramaTipi";
            cmbAramaTipi.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 12F);
            cmbAramaTipi.Properties.Appearance.Options.UseFont = true;
            cmbAramaTipi.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            cmbAramaTipi.Properties.Items.AddRange(new object[] { "İçeren", "İle Başlayan", "Eşit" });
            cmbAramaTipi.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            cmbAramaTipi.Size = new System.Drawing.Size(79, 26);
            cmbAramaTipi.TabIndex = 11;
            // 
            // radioGroupFiltre
            // 
            radioGroupFiltre.EditValue = "Aktifler";
            radioGroupFiltre.Location = new System.Drawing.Point(312, 55);
            radioGroupFiltre.Name = "radioGroupFiltre";
            radioGroupFiltre.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F);
            radioGroupFiltre.Properties.Appearance.Options.UseFont = true;
            radioGroupFiltre.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] { new DevExpress.XtraEditors.Controls.RadioGroupItem("Tümü", "Tümü"), new DevExpress.XtraEditors.Controls.RadioGroupItem("Aktifler", "Aktifler"), new DevExpress.XtraEditors.Controls.RadioGroupItem("Kritik", "Kritik / Kırmızı"), new DevExpress.XtraEditors.Controls.RadioGroupItem("Pasifler", "Pasifler") });
            radioGroupFiltre.Size = new System.Drawing.Size(423, 26);
            radioGroupFiltre.TabIndex = 12;
            // 
            // lblToplamGiris
            // 
            lblToplamGiris.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            lblToplamGiris.Appearance.Font = new System.Drawing.Font("Tahoma", 10.5F, System.Drawing.FontStyle.Bold);
            lblToplamGiris.Appearance.Options.UseFont = true;
            lblToplamGiris.Appearance.Options.UseTextOptions = true;
            lblToplamGiris.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            lblToplamGiris.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblToplamGiris.Location = new System.Drawing.Point(608, 7);
            lblToplamGiris.Name = "lblToplamGiris";
            lblToplamGiris.Size = new System.Drawing.Size(243, 16);
            lblToplamGiris.TabIndex = 13;
            lblToplamGiris.Text = "Top. Giriş: 0,00";
            // 
            // lblToplamCikis
            // 
            lblToplamCikis.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            lblToplamCikis.Appearance.Font = new System.Drawing.Font("Tahoma", 10.5F, System.Drawing.FontStyle.Bold);
            lblToplamCikis.Appearance.Options.UseFont = true;
            lblToplamCikis.Appearance.Options.UseTextOptions = true;
            lblToplamCikis.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            lblToplamCikis.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblToplamCikis.Location = new System.Drawing.Point(608, 24);
            lblToplamCikis.Name = "lblToplamCikis";
            lblToplamCikis.Size = new System.Drawing.Size(243, 16);
            lblToplamCikis.TabIndex = 14;
            lblToplamCikis.Text = "Top. Çıkış: 0,00";
            // 
            // lblBakiyeBaslik
            // 
            lblBakiyeBaslik.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            lblBakiyeBaslik.Appearance.Font = new System.Drawing.Font("Tahoma", 8.5F, System.Drawing.FontStyle.Bold);
            lblBakiyeBaslik.Appearance.ForeColor = System.Drawing.Color.Gray;
            lblBakiyeBaslik.Appearance.Options.UseFont = true;
            lblBakiyeBaslik.Appearance.Options.UseForeColor = true;
            lblBakiyeBaslik.Appearance.Options.UseTextOptions = true;
            lblBakiyeBaslik.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            lblBakiyeBaslik.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblBakiyeBaslik.Location = new System.Drawing.Point(861, 7);
            lblBakiyeBaslik.Name = "lblBakiyeBaslik";
            lblBakiyeBaslik.Size = new System.Drawing.Size(189, 13);
            lblBakiyeBaslik.TabIndex = 15;
            lblBakiyeBaslik.Text = "GÜNCEL MEVCUT STOK";
            // 
            // lblCanliBakiye
            // 
            lblCanliBakiye.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            lblCanliBakiye.Appearance.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold);
            lblCanliBakiye.Appearance.ForeColor = System.Drawing.Color.ForestGreen;
            lblCanliBakiye.Appearance.Options.UseFont = true;
            lblCanliBakiye.Appearance.Options.UseForeColor = true;
            lblCanliBakiye.Appearance.Options.UseTextOptions = true;
            lblCanliBakiye.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            lblCanliBakiye.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblCanliBakiye.Location = new System.Drawing.Point(857, 21);
            lblCanliBakiye.Name = "lblCanliBakiye";
            lblCanliBakiye.Size = new System.Drawing.Size(193, 28);
            lblCanliBakiye.TabIndex = 16;
            lblCanliBakiye.Text = "0,00 Adet";
            // 
            // lblDepoDagilimi
            // 
            lblDepoDagilimi.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            lblDepoDagilimi.Appearance.Font = new System.Drawing.Font("Segoe UI", 8F);
            lblDepoDagilimi.Appearance.ForeColor = System.Drawing.Color.DimGray;
            lblDepoDagilimi.Appearance.Options.UseFont = true;
            lblDepoDagilimi.Appearance.Options.UseForeColor = true;
            lblDepoDagilimi.Appearance.Options.UseTextOptions = true;
            lblDepoDagilimi.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            lblDepoDagilimi.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblDepoDagilimi.Location = new System.Drawing.Point(741, 58);
            lblDepoDagilimi.Name = "lblDepoDagilimi";
            lblDepoDagilimi.Size = new System.Drawing.Size(309, 20);
            lblDepoDagilimi.TabIndex = 17;
            // 
            // pnlHareketlerTop
            // 
            pnlHareketlerTop.Controls.Add(btnGeri);
            pnlHareketlerTop.Controls.Add(searchControlHareketler);
            pnlHareketlerTop.Controls.Add(lblBaslangic);
            pnlHareketlerTop.Controls.Add(dtBaslangic);
            pnlHareketlerTop.Controls.Add(lblBitis);
            pnlHareketlerTop.Controls.Add(dtBitis);
            pnlHareketlerTop.Controls.Add(btnFiltrele);
            pnlHareketlerTop.Controls.Add(lblEkstreGiris);
            pnlHareketlerTop.Controls.Add(lblEkstreCikis);
            pnlHareketlerTop.Controls.Add(lblEkstreBakiye);
            pnlHareketlerTop.Dock = System.Windows.Forms.DockStyle.Top;
            pnlHareketlerTop.Location = new System.Drawing.Point(0, 91);
            pnlHareketlerTop.Name = "pnlHareketlerTop";
            pnlHareketlerTop.Size = new System.Drawing.Size(1063, 36);
            pnlHareketlerTop.TabIndex = 1;
            pnlHareketlerTop.Visible = false;
            // 
            // btnGeri
            // 
            btnGeri.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            btnGeri.Appearance.Options.UseFont = true;
            btnGeri.ImageOptions.SvgImage = (DevExpress.Utils.Svg.SvgImage)resources.GetObject("btnGeri.ImageOptions.SvgImage");
            btnGeri.Location = new System.Drawing.Point(9, 5);
            btnGeri.Name = "btnGeri";
            btnGeri.Size = new System.Drawing.Size(154, 26);
            btnGeri.TabIndex = 0;
            btnGeri.Text = "Geri Dön (Stoklar)";
            btnGeri.Click += btnGeri_Click;
            // 
            // searchControlHareketler
            // 
            searchControlHareketler.Client = gcHareketler;
            searchControlHareketler.Location = new System.Drawing.Point(169, 8);
            searchControlHareketler.Name = "searchControlHareketler";
            searchControlHareketler.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Repository.ClearButton(), new DevExpress.XtraEditors.Repository.SearchButton() });
            searchControlHareketler.Properties.Client = gcHareketler;
            searchControlHareketler.Properties.NullValuePrompt = "Hareketlerde Ara...";
            searchControlHareketler.Size = new System.Drawing.Size(164, 20);
            searchControlHareketler.TabIndex = 1;
            // 
            // gcHareketler
            // 
            gcHareketler.Dock = System.Windows.Forms.DockStyle.Fill;
            gcHareketler.Location = new System.Drawing.Point(0, 127);
            gcHareketler.MainView = gvHareketler;
            gcHareketler.Name = "gcHareketler";
            gcHareketler.Size = new System.Drawing.Size(1063, 386);
            gcHareketler.TabIndex = 3;
            gcHareketler.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gvHareketler });
            gcHareketler.Visible = false;
            // 
            // gvHareketler
            // 
            gvHareketler.ColumnPanelRowHeight = 26;
            gvHareketler.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { colHrkTarih, colHrkHareketYonu, colHrkHareketTuru, colHrkDepoAdi, colHrkMiktar, colHrkBirimFiyat, colHrkToplamTutar, colHrkCariVeFis, colHrkAciklama, colHrkHareketID, colHrkFisID, colHrkCariHareketID });
            gvHareketler.DetailHeight = 303;
            gvHareketler.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            gvHareketler.GridControl = gcHareketler;
            gvHareketler.Name = "gvHareketler";
            gvHareketler.OptionsBehavior.Editable = false;
            gvHareketler.OptionsEditForm.PopupEditFormWidth = 686;
            gvHareketler.OptionsSelection.EnableAppearanceFocusedCell = false;
            gvHareketler.OptionsView.EnableAppearanceEvenRow = true;
            gvHareketler.OptionsView.ShowAutoFilterRow = true;
            gvHareketler.OptionsView.ShowFooter = true;
            gvHareketler.OptionsView.ShowGroupPanel = false;
            // 
            // colHrkTarih
            // 
            colHrkTarih.Caption = "Tarih";
            colHrkTarih.DisplayFormat.FormatString = "dd.MM.yyyy HH:mm";
            colHrkTarih.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            colHrkTarih.FieldName = "Tarih";
            colHrkTarih.MinWidth = 17;
            colHrkTarih.Name = "colHrkTarih";
            colHrkTarih.Visible = true;
            colHrkTarih.VisibleIndex = 0;
            colHrkTarih.Width = 107;
            // 
            // colHrkHareketYonu
            // 
            colHrkHareketYonu.AppearanceCell.Options.UseTextOptions = true;
            colHrkHareketYonu.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            colHrkHareketYonu.Caption = "Yön";
            colHrkHareketYonu.FieldName = "HareketYonu";
            colHrkHareketYonu.MinWidth = 17;
            colHrkHareketYonu.Name = "colHrkHareketYonu";
            colHrkHareketYonu.Visible = true;
            colHrkHareketYonu.VisibleIndex = 1;
            colHrkHareketYonu.Width = 60;
            // 
            // colHrkHareketTuru
            // 
            colHrkHareketTuru.Caption = "Hareket Türü";
            colHrkHareketTuru.FieldName = "HareketTuru";
            colHrkHareketTuru.MinWidth = 17;
            colHrkHareketTuru.Name = "colHrkHareketTuru";
            colHrkHareketTuru.Visible = true;
            colHrkHareketTuru.VisibleIndex = 2;
            colHrkHareketTuru.Width = 99;
            // 
            // colHrkDepoAdi
            // 
            colHrkDepoAdi.Caption = "Depo";
            colHrkDepoAdi.FieldName = "DepoAdi";
            colHrkDepoAdi.MinWidth = 17;
            colHrkDepoAdi.Name = "colHrkDepoAdi";
            colHrkDepoAdi.Visible = true;
            colHrkDepoAdi.VisibleIndex = 3;
            colHrkDepoAdi.Width = 94;
            // 
            // colHrkMiktar
            // 
            colHrkMiktar.AppearanceCell.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            colHrkMiktar.AppearanceCell.Options.UseFont = true;
            colHrkMiktar.Caption = "Miktar";
            colHrkMiktar.DisplayFormat.FormatString = "N2";
            colHrkMiktar.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            colHrkMiktar.FieldName = "Miktar";
            colHrkMiktar.MinWidth = 17;
            colHrkMiktar.Name = "colHrkMiktar";
            colHrkMiktar.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] { new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Miktar", "Top: {0:N2}") });
            colHrkMiktar.Visible = true;
            colHrkMiktar.VisibleIndex = 4;
            colHrkMiktar.Width = 73;
            // 
            // colHrkBirimFiyat
            // 
            colHrkBirimFiyat.Caption = "Birim Fiyat";
            colHrkBirimFiyat.DisplayFormat.FormatString = "N2";
            colHrkBirimFiyat.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            colHrkBirimFiyat.FieldName = "BirimFiyat";
            colHrkBirimFiyat.MinWidth = 17;
            colHrkBirimFiyat.Name = "colHrkBirimFiyat";
            colHrkBirimFiyat.Visible = true;
            colHrkBirimFiyat.VisibleIndex = 5;
            colHrkBirimFiyat.Width = 77;
            // 
            // colHrkToplamTutar
            // 
            colHrkToplamTutar.Caption = "Toplam Tutar";
            colHrkToplamTutar.DisplayFormat.FormatString = "N2";
            colHrkToplamTutar.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            colHrkToplamTutar.FieldName = "ToplamTutar";
            colHrkToplamTutar.MinWidth = 17;
            colHrkToplamTutar.Name = "colHrkToplamTutar";
            colHrkToplamTutar.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] { new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "ToplamTutar", "{0:N2} TL") });
            colHrkToplamTutar.Visible = true;
            colHrkToplamTutar.VisibleIndex = 6;
            colHrkToplamTutar.Width = 90;
            // 
            // colHrkCariVeFis
            // 
            colHrkCariVeFis.Caption = "Cari / Belge";
            colHrkCariVeFis.FieldName = "CariVeFis";
            colHrkCariVeFis.MinWidth = 17;
            colHrkCariVeFis.Name = "colHrkCariVeFis";
            colHrkCariVeFis.Visible = true;
            colHrkCariVeFis.VisibleIndex = 7;
            colHrkCariVeFis.Width = 137;
            // 
            // colHrkAciklama
            // 
            colHrkAciklama.Caption = "Açıklama";
            colHrkAciklama.FieldName = "Aciklama";
            colHrkAciklama.MinWidth = 17;
            colHrkAciklama.Name = "colHrkAciklama";
            colHrkAciklama.Visible = true;
            colHrkAciklama.VisibleIndex = 8;
            colHrkAciklama.Width = 171;
            // 
            // colHrkHareketID
            // 
            colHrkHareketID.Caption = "HareketID";
            colHrkHareketID.FieldName = "HareketID";
            colHrkHareketID.MinWidth = 17;
            colHrkHareketID.Name = "colHrkHareketID";
            colHrkHareketID.Width = 64;
            // 
            // colHrkFisID
            // 
            colHrkFisID.Caption = "FisID";
            colHrkFisID.FieldName = "FisID";
            colHrkFisID.MinWidth = 17;
            colHrkFisID.Name = "colHrkFisID";
            colHrkFisID.Width = 64;
            // 
            // colHrkCariHareketID
            // 
            colHrkCariHareketID.Caption = "CariHareketID";
            colHrkCariHareketID.FieldName = "CariHareketID";
            colHrkCariHareketID.MinWidth = 17;
            colHrkCariHareketID.Name = "colHrkCariHareketID";
            colHrkCariHareketID.Width = 64;
            // 
            // lblBaslangic
            // 
            lblBaslangic.Location = new System.Drawing.Point(343, 12);
            lblBaslangic.Name = "lblBaslangic";
            lblBaslangic.Size = new System.Drawing.Size(48, 13);
            lblBaslangic.TabIndex = 2;
            lblBaslangic.Text = "Başlangıç:";
            // 
            // dtBaslangic
            // 
            dtBaslangic.EditValue = null;
            dtBaslangic.Location = new System.Drawing.Point(393, 10);
            dtBaslangic.Name = "dtBaslangic";
            dtBaslangic.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            dtBaslangic.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            dtBaslangic.Size = new System.Drawing.Size(81, 20);
            dtBaslangic.TabIndex = 3;
            // 
            // lblBitis
            // 
            lblBitis.Location = new System.Drawing.Point(480, 12);
            lblBitis.Name = "lblBitis";
            lblBitis.Size = new System.Drawing.Size(23, 13);
            lblBitis.TabIndex = 4;
            lblBitis.Text = "Bitiş:";
            // 
            // dtBitis
            // 
            dtBitis.EditValue = null;
            dtBitis.Location = new System.Drawing.Point(506, 10);
            dtBitis.Name = "dtBitis";
            dtBitis.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            dtBitis.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            dtBitis.Size = new System.Drawing.Size(81, 20);
            dtBitis.TabIndex = 5;
            // 
            // btnFiltrele
            // 
            btnFiltrele.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F);
            btnFiltrele.Appearance.Options.UseFont = true;
            btnFiltrele.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("btnFiltrele.ImageOptions.Image");
            btnFiltrele.Location = new System.Drawing.Point(596, 5);
            btnFiltrele.Name = "btnFiltrele";
            btnFiltrele.Size = new System.Drawing.Size(73, 26);
            btnFiltrele.TabIndex = 6;
            btnFiltrele.Text = "Filtrele";
            btnFiltrele.Click += btnFiltrele_Click;
            // 
            // lblEkstreGiris
            // 
            lblEkstreGiris.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            lblEkstreGiris.Appearance.Font = new System.Drawing.Font("Tahoma", 9.5F, System.Drawing.FontStyle.Bold);
            lblEkstreGiris.Appearance.ForeColor = System.Drawing.Color.DarkGreen;
            lblEkstreGiris.Appearance.Options.UseFont = true;
            lblEkstreGiris.Appearance.Options.UseForeColor = true;
            lblEkstreGiris.Location = new System.Drawing.Point(703, 11);
            lblEkstreGiris.Name = "lblEkstreGiris";
            lblEkstreGiris.Size = new System.Drawing.Size(95, 16);
            lblEkstreGiris.TabIndex = 7;
            lblEkstreGiris.Text = "Top. Giriş: 0,00";
            // 
            // lblEkstreCikis
            // 
            lblEkstreCikis.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            lblEkstreCikis.Appearance.Font = new System.Drawing.Font("Tahoma", 9.5F, System.Drawing.FontStyle.Bold);
            lblEkstreCikis.Appearance.ForeColor = System.Drawing.Color.DarkRed;
            lblEkstreCikis.Appearance.Options.UseFont = true;
            lblEkstreCikis.Appearance.Options.UseForeColor = true;
            lblEkstreCikis.Location = new System.Drawing.Point(814, 11);
            lblEkstreCikis.Name = "lblEkstreCikis";
            lblEkstreCikis.Size = new System.Drawing.Size(96, 16);
            lblEkstreCikis.TabIndex = 8;
            lblEkstreCikis.Text = "Top. Çıkış: 0,00";
            // 
            // lblEkstreBakiye
            // 
            lblEkstreBakiye.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            lblEkstreBakiye.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            lblEkstreBakiye.Appearance.ForeColor = System.Drawing.Color.DarkBlue;
            lblEkstreBakiye.Appearance.Options.UseFont = true;
            lblEkstreBakiye.Appearance.Options.UseForeColor = true;
            lblEkstreBakiye.Location = new System.Drawing.Point(930, 10);
            lblEkstreBakiye.Name = "lblEkstreBakiye";
            lblEkstreBakiye.Size = new System.Drawing.Size(126, 18);
            lblEkstreBakiye.TabIndex = 9;
            lblEkstreBakiye.Text = "Net Bakiye: 0,00";
            // 
            // pnlBottom
            // 
            pnlBottom.Controls.Add(lblAltToplam);
            pnlBottom.Controls.Add(btnYeni);
            pnlBottom.Controls.Add(btnDuzenle);
            pnlBottom.Controls.Add(btnHareketler);
            pnlBottom.Controls.Add(btnDepoTransfer);
            pnlBottom.Controls.Add(btnHizliGirisCikis);
            pnlBottom.Controls.Add(btnDepoStoklari);
            pnlBottom.Controls.Add(btnDepolar);
            pnlBottom.Controls.Add(btnSil);
            pnlBottom.Controls.Add(btnYenile);
            pnlBottom.Controls.Add(btnKapat);
            pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            pnlBottom.Location = new System.Drawing.Point(0, 513);
            pnlBottom.Name = "pnlBottom";
            pnlBottom.Size = new System.Drawing.Size(1063, 42);
            pnlBottom.TabIndex = 4;
            // 
            // lblAltToplam
            // 
            lblAltToplam.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            lblAltToplam.Appearance.ForeColor = System.Drawing.Color.MidnightBlue;
            lblAltToplam.Appearance.Options.UseFont = true;
            lblAltToplam.Appearance.Options.UseForeColor = true;
            lblAltToplam.Location = new System.Drawing.Point(10, 15);
            lblAltToplam.Name = "lblAltToplam";
            lblAltToplam.Size = new System.Drawing.Size(0, 15);
            lblAltToplam.TabIndex = 0;
            lblAltToplam.Visible = false;
            // 
            // btnYeni
            // 
            btnYeni.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F, System.Drawing.FontStyle.Bold);
            btnYeni.Appearance.Options.UseFont = true;
            btnYeni.Dock = System.Windows.Forms.DockStyle.Left;
            btnYeni.ImageOptions.ImageUri.Uri = "Add";
            btnYeni.Location = new System.Drawing.Point(1065, 2);
            btnYeni.Name = "btnYeni";
            btnYeni.Size = new System.Drawing.Size(148, 38);
            btnYeni.TabIndex = 1;
            btnYeni.Text = "+ Yeni Stok (F3)";
            btnYeni.Click += btnYeni_Click;
            // 
            // btnDuzenle
            // 
            btnDuzenle.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            btnDuzenle.Appearance.Options.UseFont = true;
            btnDuzenle.Dock = System.Windows.Forms.DockStyle.Left;
            btnDuzenle.ImageOptions.ImageUri.Uri = "Edit";
            btnDuzenle.Location = new System.Drawing.Point(937, 2);
            btnDuzenle.Name = "btnDuzenle";
            btnDuzenle.Size = new System.Drawing.Size(128, 38);
            btnDuzenle.TabIndex = 2;
            btnDuzenle.Text = "Düzenle (F4)";
            btnDuzenle.Click += btnDuzenle_Click;
            btnHareketler.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            btnHareketler.Appearance.Options.UseFont = true;
            btnHareketler.Dock = System.Windows.Forms.DockStyle.Left;
            btnHareketler.ImageOptions.ImageUri.Uri = "List";
            btnHareketler.Location = new System.Drawing.Point(823, 2);
            btnHareketler.Name = "btnHareketler";
            btnHareketler.Size = new System.Drawing.Size(114, 38);
            btnHareketler.TabIndex = 3;
            btnHareketler.Text = "Stok Ekstresi";
            btnHareketler.Click += btnHareketler_Click;
            btnDepoTransfer.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            btnDepoTransfer.Appearance.Options.UseFont = true;
            btnDepoTransfer.Dock = System.Windows.Forms.DockStyle.Left;
            btnDepoTransfer.ImageOptions.ImageUri.Uri = "Navigation";
            btnDepoTransfer.Location = new System.Drawing.Point(688, 2);
            btnDepoTransfer.Name = "btnDepoTransfer";
            btnDepoTransfer.Size = new System.Drawing.Size(135, 38);
            btnDepoTransfer.TabIndex = 4;
            btnDepoTransfer.Text = "Depo Transferi";
            btnDepoTransfer.Visible = false;
            btnDepoTransfer.Click += btnDepoTransfer_Click;
            btnHizliGirisCikis.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            btnHizliGirisCikis.Appearance.Options.UseFont = true;
            btnHizliGirisCikis.Dock = System.Windows.Forms.DockStyle.Left;
            btnHizliGirisCikis.ImageOptions.ImageUri.Uri = "NewOrder";
            btnHizliGirisCikis.Location = new System.Drawing.Point(529, 2);
            btnHizliGirisCikis.Name = "btnHizliGirisCikis";
            btnHizliGirisCikis.Size = new System.Drawing.Size(159, 38);
            btnHizliGirisCikis.TabIndex = 4;
            btnHizliGirisCikis.Text = "Sayım / Giriş-Çıkış";
            btnHizliGirisCikis.Visible = false;
            btnHizliGirisCikis.Click += btnHizliGirisCikis_Click;
            btnDepoStoklari.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F, System.Drawing.FontStyle.Bold);
            btnDepoStoklari.Appearance.Options.UseFont = true;
            btnDepoStoklari.Dock = System.Windows.Forms.DockStyle.Left;
            btnDepoStoklari.ImageOptions.ImageUri.Uri = "Home";
            btnDepoStoklari.Location = new System.Drawing.Point(405, 2);
            btnDepoStoklari.Name = "btnDepoStoklari";
            btnDepoStoklari.Size = new System.Drawing.Size(165, 38);
            btnDepoStoklari.TabIndex = 5;
            btnDepoStoklari.Text = "Fiyat & Araçlar ▲";
            btnDepoStoklari.Click += btnDepoStoklari_Click;
            btnDepolar.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F, System.Drawing.FontStyle.Bold);
            btnDepolar.Appearance.Options.UseFont = true;
            btnDepolar.Dock = System.Windows.Forms.DockStyle.Left;
            btnDepolar.ImageOptions.ImageUri.Uri = "Navigation";
            btnDepolar.Location = new System.Drawing.Point(245, 2);
            btnDepolar.Name = "btnDepolar";
            btnDepolar.Size = new System.Drawing.Size(160, 38);
            btnDepolar.TabIndex = 6;
            btnDepolar.Text = "Depo & Sayım ▲";
            btnDepolar.Click += btnDepolar_Click;
            btnSil.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            btnSil.Appearance.Options.UseFont = true;
            btnSil.Dock = System.Windows.Forms.DockStyle.Left;
            btnSil.ImageOptions.ImageUri.Uri = "Delete";
            btnSil.Location = new System.Drawing.Point(112, 2);
            btnSil.Name = "btnSil";
            btnSil.Size = new System.Drawing.Size(133, 38);
            btnSil.TabIndex = 7;
            btnSil.Text = "Sil / Durum ▲";
            btnSil.Click += btnSil_Click;
            btnYenile.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            btnYenile.Appearance.Options.UseFont = true;
            btnYenile.Dock = System.Windows.Forms.DockStyle.Left;
            btnYenile.ImageOptions.ImageUri.Uri = "Refresh";
            btnYenile.Location = new System.Drawing.Point(2, 2);
            btnYenile.Name = "btnYenile";
            btnYenile.Size = new System.Drawing.Size(110, 38);
            btnYenile.TabIndex = 8;
            btnYenile.Text = "Yenile (F5)";
            btnYenile.Click += btnYenile_Click;
            btnKapat.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            btnKapat.Appearance.Options.UseFont = true;
            btnKapat.Dock = System.Windows.Forms.DockStyle.Right;
            btnKapat.ImageOptions.ImageUri.Uri = "Cancel";
            btnKapat.Location = new System.Drawing.Point(950, 2);
            btnKapat.Name = "btnKapat";
            btnKapat.Size = new System.Drawing.Size(111, 38);
            btnKapat.TabIndex = 9;
            btnKapat.Text = "Kapat (Esc)";
            btnKapat.Click += btnKapat_Click;
            // 
            // frmStokYonetimi
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(1063, 555);
            Controls.Add(gcHareketler);
            Controls.Add(gcStoklar);
            Controls.Add(pnlHareketlerTop);
            Controls.Add(pnlTopInfo);
            Controls.Add(pnlBottom);
            Controls.Add(barDockControlLeft);
            Controls.Add(barDockControlRight);
            Controls.Add(barDockControlBottom);
            Controls.Add(barDockControlTop);
            KeyPreview = true;
            Name = "frmStokYonetimi";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "Stok Kartları ve Envanter Yönetimi";
            KeyDown += frmStokYonetimi_KeyDown;
            ((System.ComponentModel.ISupportInitialize)barManager1).EndInit();
            ((System.ComponentModel.ISupportInitialize)popupStoklar).EndInit();
            ((System.ComponentModel.ISupportInitialize)popupHareketler).EndInit();
            ((System.ComponentModel.ISupportInitialize)pnlTopInfo).EndInit();
            ((System.Windows.Forms.Control)pnlTopInfo).ResumeLayout(false);
            ((System.Windows.Forms.Control)pnlTopInfo).PerformLayout();
            ((System.ComponentModel.ISupportInitialize)searchControl1.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)gcStoklar).EndInit();
            ((System.ComponentModel.ISupportInitialize)gvStoklar).EndInit();
            ((System.ComponentModel.ISupportInitialize)cmbAramaTipi.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)radioGroupFiltre.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)pnlHareketlerTop).EndInit();
            ((System.Windows.Forms.Control)pnlHareketlerTop).ResumeLayout(false);
            ((System.Windows.Forms.Control)pnlHareketlerTop).PerformLayout();
            ((System.ComponentModel.ISupportInitialize)searchControlHareketler.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)gcHareketler).EndInit();
            ((System.ComponentModel.ISupportInitialize)gvHareketler).EndInit();
            ((System.ComponentModel.ISupportInitialize)dtBaslangic.Properties.CalendarTimeProperties).EndInit();
            ((System.ComponentModel.ISupportInitialize)dtBaslangic.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)dtBitis.Properties.CalendarTimeProperties).EndInit();
            ((System.ComponentModel.ISupportInitialize)dtBitis.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)pnlBottom).EndInit();
            ((System.Windows.Forms.Control)pnlBottom).ResumeLayout(false);
            ((System.Windows.Forms.Control)pnlBottom).PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
