using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace LORBETOR._4
{
    public partial class frmFisGiris : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Grid is added first so it fills space left by docked panels.
        /// </summary>
        private void InitializeComponent()
        {
            pnlMaster = new DevExpress.XtraEditors.PanelControl();
            lblCari = new DevExpress.XtraEditors.LabelControl();
            sluCari = new DevExpress.XtraEditors.SearchLookUpEdit();
            sluCariView = new DevExpress.XtraGrid.Views.Grid.GridView();
            lblCikisDepo = new DevExpress.XtraEditors.LabelControl();
            sluCikisDepo = new DevExpress.XtraEditors.LookUpEdit();
            lblGirisDepo = new DevExpress.XtraEditors.LabelControl();
            sluGirisDepo = new DevExpress.XtraEditors.LookUpEdit();
            lblFisNo = new DevExpress.XtraEditors.LabelControl();
            txtFisNo = new DevExpress.XtraEditors.ButtonEdit();
            lblTarih = new DevExpress.XtraEditors.LabelControl();
            deTarih = new DevExpress.XtraEditors.DateEdit();
            lblAciklama = new DevExpress.XtraEditors.LabelControl();
            txtGenelAciklama = new DevExpress.XtraEditors.TextEdit();
            chkStokKontrolu = new DevExpress.XtraEditors.CheckEdit();
            gcKalemler = new DevExpress.XtraGrid.GridControl();
            gvKalemler = new DevExpress.XtraGrid.Views.Grid.GridView();
            colUrunAdi = new DevExpress.XtraGrid.Columns.GridColumn();
            colMiktar = new DevExpress.XtraGrid.Columns.GridColumn();
            colBirimFiyat = new DevExpress.XtraGrid.Columns.GridColumn();
            colIskontoOrani = new DevExpress.XtraGrid.Columns.GridColumn();
            colKdvOrani = new DevExpress.XtraGrid.Columns.GridColumn();
            colNetTutar = new DevExpress.XtraGrid.Columns.GridColumn();
            colKdvTutari = new DevExpress.XtraGrid.Columns.GridColumn();
            colToplamTutar = new DevExpress.XtraGrid.Columns.GridColumn();
            colSil = new DevExpress.XtraGrid.Columns.GridColumn();
            repositoryItemButtonEditSil = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            pnlAlt = new DevExpress.XtraEditors.PanelControl();
            gcCariBakiye = new DevExpress.XtraEditors.GroupControl();
            lblBorcB = new DevExpress.XtraEditors.LabelControl();
            txtBorcBakiye = new DevExpress.XtraEditors.TextEdit();
            lblAlacakB = new DevExpress.XtraEditors.LabelControl();
            txtAlacakBakiye = new DevExpress.XtraEditors.TextEdit();
            lblKalanB = new DevExpress.XtraEditors.LabelControl();
            txtKalanBakiye = new DevExpress.XtraEditors.TextEdit();
            gcFisToplami = new DevExpress.XtraEditors.GroupControl();
            lblTopMik = new DevExpress.XtraEditors.LabelControl();
            txtToplamMiktar = new DevExpress.XtraEditors.TextEdit();
            lblAra = new DevExpress.XtraEditors.LabelControl();
            txtAraToplam = new DevExpress.XtraEditors.TextEdit();
            lblKdvT = new DevExpress.XtraEditors.LabelControl();
            txtToplamKdv = new DevExpress.XtraEditors.TextEdit();
            lblIskT = new DevExpress.XtraEditors.LabelControl();
            txtToplamIskonto = new DevExpress.XtraEditors.TextEdit();
            lblGenel = new DevExpress.XtraEditors.LabelControl();
            txtGenelToplam = new DevExpress.XtraEditors.TextEdit();
            pnlButonlar = new DevExpress.XtraEditors.PanelControl();
            btnBarkodOkuyucu = new DevExpress.XtraEditors.SimpleButton();
            btnYeniFis = new DevExpress.XtraEditors.SimpleButton();
            btnDetayGetir = new DevExpress.XtraEditors.SimpleButton();
            btnFisiSil = new DevExpress.XtraEditors.SimpleButton();
            btnFisBitti = new DevExpress.XtraEditors.SimpleButton();
            btnKapat = new DevExpress.XtraEditors.SimpleButton();

            ((System.ComponentModel.ISupportInitialize)(pnlMaster)).BeginInit();
            pnlMaster.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(sluCari.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(sluCariView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(sluCikisDepo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(sluGirisDepo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtFisNo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(deTarih.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(deTarih.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtGenelAciklama.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(chkStokKontrolu.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(gcKalemler)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(gvKalemler)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(repositoryItemButtonEditSil)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pnlAlt)).BeginInit();
            pnlAlt.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(gcCariBakiye)).BeginInit();
            gcCariBakiye.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(txtBorcBakiye.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtAlacakBakiye.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtKalanBakiye.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(gcFisToplami)).BeginInit();
            gcFisToplami.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(txtToplamMiktar.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtAraToplam.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtToplamKdv.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtToplamIskonto.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtGenelToplam.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pnlButonlar)).BeginInit();
            pnlButonlar.SuspendLayout();
            SuspendLayout();
            
            pnlMaster.Controls.Add(lblCari);
            pnlMaster.Controls.Add(sluCari);
            pnlMaster.Controls.Add(lblCikisDepo);
            pnlMaster.Controls.Add(sluCikisDepo);
            pnlMaster.Controls.Add(lblGirisDepo);
            pnlMaster.Controls.Add(sluGirisDepo);
            pnlMaster.Controls.Add(lblFisNo);
            pnlMaster.Controls.Add(txtFisNo);
            pnlMaster.Controls.Add(lblTarih);
            pnlMaster.Controls.Add(deTarih);
            pnlMaster.Controls.Add(lblAciklama);
            pnlMaster.Controls.Add(txtGenelAciklama);
            pnlMaster.Controls.Add(chkStokKontrolu);
            pnlMaster.Dock = System.Windows.Forms.DockStyle.Top;
            pnlMaster.Location = new System.Drawing.Point(0, 0);
            pnlMaster.Name = "pnlMaster";
            pnlMaster.Size = new System.Drawing.Size(950, 75);
            pnlMaster.TabIndex = 0;
            
            lblCari.Location = new System.Drawing.Point(20, 15);
            lblCari.Name = "lblCari";
            lblCari.Size = new System.Drawing.Size(53, 13);
            lblCari.TabIndex = 0;
            lblCari.Text = "Firma/Cari:";
            
            sluCari.Location = new System.Drawing.Point(100, 12);
            sluCari.Name = "sluCari";
            sluCari.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            sluCari.Properties.DisplayMember = "AdSoyad";
            sluCari.Properties.NullText = "Cari Seçiniz...";
            sluCari.Properties.PopupView = sluCariView;
            sluCari.Properties.ValueMember = "CariID";
            sluCari.Size = new System.Drawing.Size(260, 20);
            sluCari.TabIndex = 1;
            
            sluCariView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            sluCariView.Name = "sluCariView";
            sluCariView.OptionsSelection.EnableAppearanceFocusedCell = false;
            sluCariView.OptionsView.ShowGroupPanel = false;

            lblCikisDepo.Location = new System.Drawing.Point(20, 15);
            lblCikisDepo.Name = "lblCikisDepo";
            lblCikisDepo.Size = new System.Drawing.Size(64, 13);
            lblCikisDepo.TabIndex = 8;
            lblCikisDepo.Text = "Çıkış Deposu:";
            lblCikisDepo.Visible = false;

            sluCikisDepo.Location = new System.Drawing.Point(90, 12);
            sluCikisDepo.Name = "sluCikisDepo";
            sluCikisDepo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            sluCikisDepo.Properties.NullText = "Çıkış Deposu Seçiniz...";
            sluCikisDepo.Size = new System.Drawing.Size(180, 20);
            sluCikisDepo.TabIndex = 9;
            sluCikisDepo.Visible = false;

            lblGirisDepo.Location = new System.Drawing.Point(285, 15);
            lblGirisDepo.Name = "lblGirisDepo";
            lblGirisDepo.Size = new System.Drawing.Size(63, 13);
            lblGirisDepo.TabIndex = 10;
            lblGirisDepo.Text = "Giriş Deposu:";
            lblGirisDepo.Visible = false;

            sluGirisDepo.Location = new System.Drawing.Point(355, 12);
            sluGirisDepo.Name = "sluGirisDepo";
            sluGirisDepo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            sluGirisDepo.Properties.NullText = "Giriş Deposu Seçiniz...";
            sluGirisDepo.Size = new System.Drawing.Size(180, 20);
            sluGirisDepo.TabIndex = 11;
            sluGirisDepo.Visible = false;

            lblFisNo.Location = new System.Drawing.Point(380, 15);
            lblFisNo.Name = "lblFisNo";
            lblFisNo.Size = new System.Drawing.Size(33, 13);
            lblFisNo.TabIndex = 2;
            lblFisNo.Text = "Fiş No:";
            
            txtFisNo.Location = new System.Drawing.Point(430, 12);
            txtFisNo.Name = "txtFisNo";
            txtFisNo.Size = new System.Drawing.Size(160, 20);
            txtFisNo.TabIndex = 3;
            
            lblTarih.Location = new System.Drawing.Point(20, 45);
            lblTarih.Name = "lblTarih";
            lblTarih.Size = new System.Drawing.Size(28, 13);
            lblTarih.TabIndex = 4;
            lblTarih.Text = "Tarih:";
            
            deTarih.EditValue = null;
            deTarih.Location = new System.Drawing.Point(100, 42);
            deTarih.Name = "deTarih";
            deTarih.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            deTarih.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            deTarih.Size = new System.Drawing.Size(130, 20);
            deTarih.TabIndex = 5;
            
            lblAciklama.Location = new System.Drawing.Point(380, 45);
            lblAciklama.Name = "lblAciklama";
            lblAciklama.Size = new System.Drawing.Size(45, 13);
            lblAciklama.TabIndex = 6;
            lblAciklama.Text = "Açıklama:";
            
            txtGenelAciklama.Location = new System.Drawing.Point(430, 42);
            txtGenelAciklama.Name = "txtGenelAciklama";
            txtGenelAciklama.Size = new System.Drawing.Size(280, 20);
            txtGenelAciklama.TabIndex = 7;
            
            chkStokKontrolu.Location = new System.Drawing.Point(715, 42);
            chkStokKontrolu.Name = "chkStokKontrolu";
            chkStokKontrolu.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F);
            chkStokKontrolu.Properties.Appearance.Options.UseFont = true;
            chkStokKontrolu.Properties.Caption = "Stok Kontrolü";
            chkStokKontrolu.Size = new System.Drawing.Size(120, 20);
            chkStokKontrolu.TabIndex = 8;
            
            gcKalemler.Dock = System.Windows.Forms.DockStyle.Fill;
            gcKalemler.Location = new System.Drawing.Point(0, 75);
            gcKalemler.MainView = gvKalemler;
            gcKalemler.Name = "gcKalemler";
            gcKalemler.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            repositoryItemButtonEditSil});
            gcKalemler.Size = new System.Drawing.Size(950, 364);
            gcKalemler.TabIndex = 1;
            gcKalemler.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            gvKalemler});
            
            gvKalemler.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            colUrunAdi, colMiktar, colBirimFiyat, colIskontoOrani, colKdvOrani,
            colNetTutar, colKdvTutari, colToplamTutar, colSil});
            gvKalemler.GridControl = gcKalemler;
            gvKalemler.Name = "gvKalemler";
            gvKalemler.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.True;
            gvKalemler.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.True;
            gvKalemler.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            gvKalemler.OptionsView.ShowGroupPanel = false;
            
            colUrunAdi.Caption = "Ürün Adı";
            colUrunAdi.FieldName = "UrunAdi";
            colUrunAdi.Name = "colUrunAdi";
            colUrunAdi.Visible = true;
            colUrunAdi.VisibleIndex = 0;
            colUrunAdi.Width = 240;
            
            colMiktar.Caption = "Miktar";
            colMiktar.DisplayFormat.FormatString = "#,##0.00###";
            colMiktar.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            colMiktar.FieldName = "Miktar";
            colMiktar.Name = "colMiktar";
            colMiktar.Visible = true;
            colMiktar.VisibleIndex = 1;
            colMiktar.Width = 70;
            
            colBirimFiyat.Caption = "Birim Fiyat";
            colBirimFiyat.DisplayFormat.FormatString = "#,##0.00###";
            colBirimFiyat.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            colBirimFiyat.FieldName = "BirimFiyat";
            colBirimFiyat.Name = "colBirimFiyat";
            colBirimFiyat.Visible = true;
            colBirimFiyat.VisibleIndex = 2;
            colBirimFiyat.Width = 85;
            
            colIskontoOrani.Caption = "İskonto (%)";
            colIskontoOrani.DisplayFormat.FormatString = "#,##0.00###";
            colIskontoOrani.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            colIskontoOrani.FieldName = "IskontoOrani";
            colIskontoOrani.Name = "colIskontoOrani";
            colIskontoOrani.Visible = true;
            colIskontoOrani.VisibleIndex = 3;
            
            colKdvOrani.Caption = "KDV (%)";
            colKdvOrani.DisplayFormat.FormatString = "N0";
            colKdvOrani.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            colKdvOrani.FieldName = "KdvOrani";
            colKdvOrani.Name = "colKdvOrani";
            colKdvOrani.Visible = true;
            colKdvOrani.VisibleIndex = 4;
            colKdvOrani.Width = 70;
            
            colNetTutar.Caption = "Net Tutar";
            colNetTutar.DisplayFormat.FormatString = "#,##0.00###";
            colNetTutar.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            colNetTutar.FieldName = "NetTutar";
            colNetTutar.Name = "colNetTutar";
            colNetTutar.OptionsColumn.AllowEdit = false;
            colNetTutar.Visible = true;
            colNetTutar.VisibleIndex = 5;
            colNetTutar.Width = 90;
            
            colKdvTutari.Caption = "KDV Tutarı";
            colKdvTutari.DisplayFormat.FormatString = "#,##0.00###";
            colKdvTutari.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            colKdvTutari.FieldName = "KdvTutari";
            colKdvTutari.Name = "colKdvTutari";
            colKdvTutari.OptionsColumn.AllowEdit = false;
            colKdvTutari.Visible = true;
            colKdvTutari.VisibleIndex = 6;
            colKdvTutari.Width = 85;
            
            colToplamTutar.Caption = "Toplam Tutar";
            colToplamTutar.DisplayFormat.FormatString = "#,##0.00###";
            colToplamTutar.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            colToplamTutar.FieldName = "ToplamTutar";
            colToplamTutar.Name = "colToplamTutar";
            colToplamTutar.OptionsColumn.AllowEdit = false;
            colToplamTutar.Visible = true;
            colToplamTutar.VisibleIndex = 7;
            colToplamTutar.Width = 100;
            
            colSil.Caption = "Sil";
            colSil.ColumnEdit = repositoryItemButtonEditSil;
            colSil.FieldName = "Sil";
            colSil.Name = "colSil";
            colSil.OptionsColumn.FixedWidth = true;
            colSil.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            colSil.Visible = true;
            colSil.VisibleIndex = 8;
            colSil.Width = 40;

            repositoryItemButtonEditSil.AutoHeight = false;
            repositoryItemButtonEditSil.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            repositoryItemButtonEditSil.Name = "repositoryItemButtonEditSil";
            repositoryItemButtonEditSil.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            
            pnlAlt.Controls.Add(gcCariBakiye);
            pnlAlt.Controls.Add(gcFisToplami);
            pnlAlt.Controls.Add(lblGenel);
            pnlAlt.Controls.Add(txtGenelToplam);
            pnlAlt.Dock = System.Windows.Forms.DockStyle.Bottom;
            pnlAlt.Location = new System.Drawing.Point(0, 439);
            pnlAlt.Name = "pnlAlt";
            pnlAlt.Size = new System.Drawing.Size(950, 116);
            pnlAlt.TabIndex = 2;
            
            gcCariBakiye.Controls.Add(lblBorcB);
            gcCariBakiye.Controls.Add(txtBorcBakiye);
            gcCariBakiye.Controls.Add(lblAlacakB);
            gcCariBakiye.Controls.Add(txtAlacakBakiye);
            gcCariBakiye.Controls.Add(lblKalanB);
            gcCariBakiye.Controls.Add(txtKalanBakiye);
            gcCariBakiye.Dock = System.Windows.Forms.DockStyle.Left;
            gcCariBakiye.Location = new System.Drawing.Point(2, 2);
            gcCariBakiye.Name = "gcCariBakiye";
            gcCariBakiye.Size = new System.Drawing.Size(250, 112);
            gcCariBakiye.TabIndex = 0;
            gcCariBakiye.Text = "Cari Hesap Bakiye";

            lblBorcB.Location = new System.Drawing.Point(15, 30);
            lblBorcB.Name = "lblBorcB";
            lblBorcB.Size = new System.Drawing.Size(59, 13);
            lblBorcB.TabIndex = 0;
            lblBorcB.Text = "Borç Bakiye:";

            txtBorcBakiye.Location = new System.Drawing.Point(85, 27);
            txtBorcBakiye.Name = "txtBorcBakiye";
            txtBorcBakiye.Properties.ReadOnly = true;
            txtBorcBakiye.Size = new System.Drawing.Size(120, 20);
            txtBorcBakiye.TabIndex = 1;

            lblAlacakB.Location = new System.Drawing.Point(15, 55);
            lblAlacakB.Name = "lblAlacakB";
            lblAlacakB.Size = new System.Drawing.Size(69, 13);
            lblAlacakB.TabIndex = 2;
            lblAlacakB.Text = "Alacak Bakiye:";

            txtAlacakBakiye.Location = new System.Drawing.Point(85, 52);
            txtAlacakBakiye.Name = "txtAlacakBakiye";
            txtAlacakBakiye.Properties.ReadOnly = true;
            txtAlacakBakiye.Size = new System.Drawing.Size(120, 20);
            txtAlacakBakiye.TabIndex = 3;

            lblKalanB.Location = new System.Drawing.Point(15, 80);
            lblKalanB.Name = "lblKalanB";
            lblKalanB.Size = new System.Drawing.Size(60, 13);
            lblKalanB.TabIndex = 4;
            lblKalanB.Text = "Top. Bakiye:";

            txtKalanBakiye.Location = new System.Drawing.Point(85, 77);
            txtKalanBakiye.Name = "txtKalanBakiye";
            txtKalanBakiye.Properties.ReadOnly = true;
            txtKalanBakiye.Size = new System.Drawing.Size(120, 20);
            txtKalanBakiye.TabIndex = 5;
            
            gcFisToplami.Controls.Add(lblTopMik);
            gcFisToplami.Controls.Add(txtToplamMiktar);
            gcFisToplami.Controls.Add(lblAra);
            gcFisToplami.Controls.Add(txtAraToplam);
            gcFisToplami.Controls.Add(lblKdvT);
            gcFisToplami.Controls.Add(txtToplamKdv);
            gcFisToplami.Controls.Add(lblIskT);
            gcFisToplami.Controls.Add(txtToplamIskonto);
            gcFisToplami.Dock = System.Windows.Forms.DockStyle.Right;
            gcFisToplami.Location = new System.Drawing.Point(678, 2);
            gcFisToplami.Name = "gcFisToplami";
            gcFisToplami.Size = new System.Drawing.Size(270, 112);
            gcFisToplami.TabIndex = 1;
            gcFisToplami.Text = "Fiş Genel Toplamları";

            lblTopMik.Location = new System.Drawing.Point(15, 25);
            lblTopMik.Name = "lblTopMik";
            lblTopMik.Size = new System.Drawing.Size(58, 13);
            lblTopMik.TabIndex = 0;
            lblTopMik.Text = "Top. Miktar:";

            txtToplamMiktar.Location = new System.Drawing.Point(85, 22);
            txtToplamMiktar.Name = "txtToplamMiktar";
            txtToplamMiktar.Properties.ReadOnly = true;
            txtToplamMiktar.Size = new System.Drawing.Size(120, 20);
            txtToplamMiktar.TabIndex = 1;

            lblAra.Location = new System.Drawing.Point(15, 47);
            lblAra.Name = "lblAra";
            lblAra.Size = new System.Drawing.Size(58, 13);
            lblAra.TabIndex = 2;
            lblAra.Text = "Ara Toplam:";

            txtAraToplam.Location = new System.Drawing.Point(85, 44);
            txtAraToplam.Name = "txtAraToplam";
            txtAraToplam.Properties.ReadOnly = true;
            txtAraToplam.Size = new System.Drawing.Size(120, 20);
            txtAraToplam.TabIndex = 3;

            lblKdvT.Location = new System.Drawing.Point(15, 69);
            lblKdvT.Name = "lblKdvT";
            lblKdvT.Size = new System.Drawing.Size(48, 13);
            lblKdvT.TabIndex = 4;
            lblKdvT.Text = "Top. KDV:";

            txtToplamKdv.Location = new System.Drawing.Point(85, 66);
            txtToplamKdv.Name = "txtToplamKdv";
            txtToplamKdv.Properties.ReadOnly = true;
            txtToplamKdv.Size = new System.Drawing.Size(120, 20);
            txtToplamKdv.TabIndex = 5;

            lblIskT.Location = new System.Drawing.Point(15, 91);
            lblIskT.Name = "lblIskT";
            lblIskT.Size = new System.Drawing.Size(65, 13);
            lblIskT.TabIndex = 6;
            lblIskT.Text = "Top. İskonto:";

            txtToplamIskonto.Location = new System.Drawing.Point(85, 88);
            txtToplamIskonto.Name = "txtToplamIskonto";
            txtToplamIskonto.Properties.ReadOnly = true;
            txtToplamIskonto.Size = new System.Drawing.Size(120, 20);
            txtToplamIskonto.TabIndex = 7;
            
            lblGenel.Appearance.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            lblGenel.Appearance.ForeColor = System.Drawing.Color.Red;
            lblGenel.Appearance.Options.UseFont = true;
            lblGenel.Appearance.Options.UseForeColor = true;
            lblGenel.Location = new System.Drawing.Point(402, 86);
            lblGenel.Name = "lblGenel";
            lblGenel.Size = new System.Drawing.Size(110, 21);
            lblGenel.TabIndex = 2;
            lblGenel.Text = "Genel Toplam:";
            
            txtGenelToplam.Location = new System.Drawing.Point(522, 83);
            txtGenelToplam.Name = "txtGenelToplam";
            txtGenelToplam.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            txtGenelToplam.Properties.Appearance.ForeColor = System.Drawing.Color.Red;
            txtGenelToplam.Properties.Appearance.Options.UseFont = true;
            txtGenelToplam.Properties.Appearance.Options.UseForeColor = true;
            txtGenelToplam.Properties.ReadOnly = true;
            txtGenelToplam.Size = new System.Drawing.Size(150, 28);
            txtGenelToplam.TabIndex = 3;
            
            pnlButonlar.Controls.Add(btnBarkodOkuyucu);
            pnlButonlar.Controls.Add(btnYeniFis);
            pnlButonlar.Controls.Add(btnDetayGetir);
            pnlButonlar.Controls.Add(btnFisiSil);
            pnlButonlar.Controls.Add(btnFisBitti);
            pnlButonlar.Controls.Add(btnKapat);
            pnlButonlar.Dock = System.Windows.Forms.DockStyle.Bottom;
            pnlButonlar.Location = new System.Drawing.Point(0, 555);
            pnlButonlar.Name = "pnlButonlar";
            pnlButonlar.Padding = new System.Windows.Forms.Padding(4);
            pnlButonlar.Size = new System.Drawing.Size(950, 45);
            pnlButonlar.TabIndex = 3;
            
            btnBarkodOkuyucu.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            btnBarkodOkuyucu.Appearance.Options.UseFont = true;
            btnBarkodOkuyucu.Dock = System.Windows.Forms.DockStyle.Left;
            btnBarkodOkuyucu.Location = new System.Drawing.Point(6, 6);
            btnBarkodOkuyucu.Name = "btnBarkodOkuyucu";
            btnBarkodOkuyucu.Size = new System.Drawing.Size(158, 33);
            btnBarkodOkuyucu.TabIndex = 5;
            btnBarkodOkuyucu.Text = "Barkod Okuyucu [F8]";
            
            btnYeniFis.Dock = System.Windows.Forms.DockStyle.Right;
            btnYeniFis.Location = new System.Drawing.Point(414, 6);
            btnYeniFis.Name = "btnYeniFis";
            btnYeniFis.Size = new System.Drawing.Size(100, 33);
            btnYeniFis.TabIndex = 0;
            btnYeniFis.Text = "Yeni Fiş";
            
            btnDetayGetir.Dock = System.Windows.Forms.DockStyle.Right;
            btnDetayGetir.Location = new System.Drawing.Point(514, 6);
            btnDetayGetir.Name = "btnDetayGetir";
            btnDetayGetir.Size = new System.Drawing.Size(100, 33);
            btnDetayGetir.TabIndex = 1;
            btnDetayGetir.Text = "Detay Getir";
            
            btnFisiSil.Appearance.ForeColor = System.Drawing.Color.Crimson;
            btnFisiSil.Appearance.Options.UseForeColor = true;
            btnFisiSil.Dock = System.Windows.Forms.DockStyle.Right;
            btnFisiSil.Location = new System.Drawing.Point(614, 6);
            btnFisiSil.Name = "btnFisiSil";
            btnFisiSil.Size = new System.Drawing.Size(100, 33);
            btnFisiSil.TabIndex = 2;
            btnFisiSil.Text = "Fişi Sil";
            
            btnFisBitti.Appearance.BackColor = System.Drawing.Color.FromArgb(46, 125, 50);
            btnFisBitti.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F, System.Drawing.FontStyle.Bold);
            btnFisBitti.Appearance.ForeColor = System.Drawing.Color.White;
            btnFisBitti.Appearance.Options.UseBackColor = true;
            btnFisBitti.Appearance.Options.UseFont = true;
            btnFisBitti.Appearance.Options.UseForeColor = true;
            btnFisBitti.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            btnFisBitti.Dock = System.Windows.Forms.DockStyle.Right;
            btnFisBitti.Location = new System.Drawing.Point(714, 6);
            btnFisBitti.Name = "btnFisBitti";
            btnFisBitti.Size = new System.Drawing.Size(130, 33);
            btnFisBitti.TabIndex = 3;
            btnFisBitti.Text = "Fiş Bitti [F2]";
            
            btnKapat.Dock = System.Windows.Forms.DockStyle.Right;
            btnKapat.Location = new System.Drawing.Point(844, 6);
            btnKapat.Name = "btnKapat";
            btnKapat.Size = new System.Drawing.Size(100, 33);
            btnKapat.TabIndex = 4;
            btnKapat.Text = "Kapat [Esc]";

            ClientSize = new System.Drawing.Size(950, 600);
            Controls.Add(gcKalemler);
            Controls.Add(pnlMaster);
            Controls.Add(pnlAlt);
            Controls.Add(pnlButonlar);
            Name = "frmFisGiris";
            Text = "Fiş Girişi";
            ((System.ComponentModel.ISupportInitialize)(pnlMaster)).EndInit();
            pnlMaster.ResumeLayout(false);
            pnlMaster.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(sluCari.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(sluCariView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(sluCikisDepo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(sluGirisDepo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtFisNo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(deTarih.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(deTarih.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtGenelAciklama.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(chkStokKontrolu.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(gcKalemler)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(gvKalemler)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(repositoryItemButtonEditSil)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pnlAlt)).EndInit();
            pnlAlt.ResumeLayout(false);
            pnlAlt.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(gcCariBakiye)).EndInit();
            gcCariBakiye.ResumeLayout(false);
            gcCariBakiye.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(txtBorcBakiye.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtAlacakBakiye.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtKalanBakiye.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(gcFisToplami)).EndInit();
            gcFisToplami.ResumeLayout(false);
            gcFisToplami.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(txtToplamMiktar.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtAraToplam.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtToplamKdv.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtToplamIskonto.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtGenelToplam.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pnlButonlar)).EndInit();
            pnlButonlar.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
