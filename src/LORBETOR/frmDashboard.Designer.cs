using System.Drawing;
using System.Windows.Forms;

namespace LORBETOR._4
{
    public partial class frmDashboard
    {
        private System.ComponentModel.IContainer components = null;

        // === ÜST HEADER PANELİ ===
        private DevExpress.XtraEditors.PanelControl pnlHeader;
        private DevExpress.XtraEditors.LabelControl lblHeaderTitle;
        private DevExpress.XtraEditors.LabelControl lblSonGuncelleme;
        private DevExpress.XtraEditors.SimpleButton btnYenile;

        // === KPI TABLOSU ===
        private TableLayoutPanel tlpKpi;
        private DevExpress.XtraEditors.PanelControl pnlKpi1;
        private DevExpress.XtraEditors.LabelControl lblTitle1;
        private DevExpress.XtraEditors.LabelControl lblCiro;
        private DevExpress.XtraEditors.LabelControl lblSub1;

        private DevExpress.XtraEditors.PanelControl pnlKpi2;
        private DevExpress.XtraEditors.LabelControl lblTitle2;
        private DevExpress.XtraEditors.LabelControl lblTahsilat;
        private DevExpress.XtraEditors.LabelControl lblSub2;

        private DevExpress.XtraEditors.PanelControl pnlKpi3;
        private DevExpress.XtraEditors.LabelControl lblTitle3;
        private DevExpress.XtraEditors.LabelControl lblOdeme;
        private DevExpress.XtraEditors.LabelControl lblSub3;

        private DevExpress.XtraEditors.PanelControl pnlKpi4;
        private DevExpress.XtraEditors.LabelControl lblTitle4;
        private DevExpress.XtraEditors.LabelControl lblAlacak;
        private DevExpress.XtraEditors.LabelControl lblSub4;

        private DevExpress.XtraEditors.PanelControl pnlKpi5;
        private DevExpress.XtraEditors.LabelControl lblTitle5;
        private DevExpress.XtraEditors.LabelControl lblBorc;
        private DevExpress.XtraEditors.LabelControl lblSub5;

        private DevExpress.XtraEditors.PanelControl pnlKpi6;
        private DevExpress.XtraEditors.LabelControl lblTitle6;
        private DevExpress.XtraEditors.LabelControl lblCariSayisi;
        private DevExpress.XtraEditors.LabelControl lblSub6;

        // === ANA GRID BÖLÜMÜ ===
        private TableLayoutPanel tlpMain;

        // Sol taraf: Top 20 Alacaklılar
        private DevExpress.XtraEditors.PanelControl pnlLeftCard;
        private DevExpress.XtraEditors.PanelControl pnlLeftHeader;
        private DevExpress.XtraEditors.LabelControl lblLeftHeader;
        private DevExpress.XtraGrid.GridControl gcTopAlacaklar;
        private DevExpress.XtraGrid.Views.Grid.GridView gvTopAlacaklar;

        // Orta: Son Yapılan İşlemler
        private DevExpress.XtraEditors.PanelControl pnlCenterCard;
        private DevExpress.XtraEditors.PanelControl pnlCenterHeader;
        private DevExpress.XtraEditors.LabelControl lblCenterHeader;
        private DevExpress.XtraGrid.GridControl gcSonIslemler;
        private DevExpress.XtraGrid.Views.Grid.GridView gvSonIslemler;

        // Sağ taraf: Piyasa Bilanço Grafiği & Detayı
        private DevExpress.XtraEditors.PanelControl pnlRightCard;
        private DevExpress.XtraEditors.PanelControl pnlRightHeader;
        private DevExpress.XtraEditors.LabelControl lblRightHeader;
        private TableLayoutPanel tlpRightBody;
        private DevExpress.XtraEditors.PanelControl pnlPie;
        private DevExpress.XtraEditors.PanelControl pnlBilancoDetay;
        private DevExpress.XtraEditors.LabelControl lblBilancoDetay;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // KPI Kartlarını otomatik üretmek için fabrika fonksiyonu
        private DevExpress.XtraEditors.PanelControl CreateKpiPanel(Color backColor, string titleText, string mainText, string subText,
                                                                    out DevExpress.XtraEditors.LabelControl lblTitle,
                                                                    out DevExpress.XtraEditors.LabelControl lblMain,
                                                                    out DevExpress.XtraEditors.LabelControl lblSub)
        {
            DevExpress.XtraEditors.PanelControl pnl = new DevExpress.XtraEditors.PanelControl();
            pnl.Dock = DockStyle.Fill;
            pnl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            pnl.Appearance.BackColor = backColor;
            pnl.Appearance.Options.UseBackColor = true;
            pnl.Margin = new Padding(5, 4, 5, 4);
            pnl.Padding = new Padding(10, 8, 10, 6);

            lblTitle = new DevExpress.XtraEditors.LabelControl();
            lblTitle.Dock = DockStyle.Top;
            lblTitle.Height = 20;
            lblTitle.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblTitle.Appearance.Font = new Font("Segoe UI", 8.5f, FontStyle.Bold);
            lblTitle.Appearance.ForeColor = Color.FromArgb(230, 240, 255);
            lblTitle.Appearance.Options.UseFont = true;
            lblTitle.Appearance.Options.UseForeColor = true;
            lblTitle.Appearance.Options.UseTextOptions = true;
            lblTitle.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            lblTitle.Text = titleText;
            lblTitle.UseMnemonic = false;
            lblTitle.ShowToolTips = false;

            lblSub = new DevExpress.XtraEditors.LabelControl();
            lblSub.Dock = DockStyle.Bottom;
            lblSub.Height = 20;
            lblSub.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblSub.Appearance.Font = new Font("Segoe UI", 8.25f, FontStyle.Regular);
            lblSub.Appearance.ForeColor = Color.FromArgb(225, 235, 245);
            lblSub.Appearance.Options.UseFont = true;
            lblSub.Appearance.Options.UseForeColor = true;
            lblSub.Appearance.Options.UseTextOptions = true;
            lblSub.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Bottom;
            lblSub.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
            lblSub.Text = subText;
            lblSub.UseMnemonic = false;
            lblSub.ShowToolTips = false;

            lblMain = new DevExpress.XtraEditors.LabelControl();
            lblMain.Dock = DockStyle.Fill;
            lblMain.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblMain.Appearance.Font = new Font("Segoe UI", 13.5f, FontStyle.Bold);
            lblMain.Appearance.ForeColor = Color.White;
            lblMain.Appearance.Options.UseFont = true;
            lblMain.Appearance.Options.UseForeColor = true;
            lblMain.Appearance.Options.UseTextOptions = true;
            lblMain.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblMain.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblMain.Text = mainText;
            lblMain.UseMnemonic = false;
            lblMain.ShowToolTips = false;

            pnl.Controls.Add(lblMain);
            pnl.Controls.Add(lblSub);
            pnl.Controls.Add(lblTitle);

            return pnl;
        }

        private void InitializeComponent()
        {
            this.pnlHeader = new DevExpress.XtraEditors.PanelControl();
            this.lblHeaderTitle = new DevExpress.XtraEditors.LabelControl();
            this.lblSonGuncelleme = new DevExpress.XtraEditors.LabelControl();
            this.btnYenile = new DevExpress.XtraEditors.SimpleButton();

            this.tlpKpi = new TableLayoutPanel();
            this.tlpMain = new TableLayoutPanel();

            this.pnlLeftCard = new DevExpress.XtraEditors.PanelControl();
            this.pnlLeftHeader = new DevExpress.XtraEditors.PanelControl();
            this.lblLeftHeader = new DevExpress.XtraEditors.LabelControl();
            this.gcTopAlacaklar = new DevExpress.XtraGrid.GridControl();
            this.gvTopAlacaklar = new DevExpress.XtraGrid.Views.Grid.GridView();

            this.pnlCenterCard = new DevExpress.XtraEditors.PanelControl();
            this.pnlCenterHeader = new DevExpress.XtraEditors.PanelControl();
            this.lblCenterHeader = new DevExpress.XtraEditors.LabelControl();
            this.gcSonIslemler = new DevExpress.XtraGrid.GridControl();
            this.gvSonIslemler = new DevExpress.XtraGrid.Views.Grid.GridView();

            this.pnlRightCard = new DevExpress.XtraEditors.PanelControl();
            this.pnlRightHeader = new DevExpress.XtraEditors.PanelControl();
            this.lblRightHeader = new DevExpress.XtraEditors.LabelControl();
            this.tlpRightBody = new TableLayoutPanel();
            this.pnlPie = new DevExpress.XtraEditors.PanelControl();
            this.pnlBilancoDetay = new DevExpress.XtraEditors.PanelControl();
            this.lblBilancoDetay = new DevExpress.XtraEditors.LabelControl();

            this.SuspendLayout();

            // 
            // pnlHeader : Kompakt İnce Header
            // 
            this.pnlHeader.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlHeader.Dock = DockStyle.Top;
            this.pnlHeader.Height = 46;
            this.pnlHeader.Appearance.BackColor = Color.White;
            this.pnlHeader.Appearance.Options.UseBackColor = true;
            this.pnlHeader.Padding = new Padding(12, 6, 12, 6);

            this.lblHeaderTitle.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblHeaderTitle.Dock = DockStyle.Fill;
            this.lblHeaderTitle.Appearance.Font = new Font("Segoe UI", 12f, FontStyle.Bold);
            this.lblHeaderTitle.Appearance.ForeColor = Color.FromArgb(31, 78, 121);
            this.lblHeaderTitle.Appearance.Options.UseFont = true;
            this.lblHeaderTitle.Appearance.Options.UseForeColor = true;
            this.lblHeaderTitle.Appearance.Options.UseTextOptions = true;
            this.lblHeaderTitle.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblHeaderTitle.Text = "📊  FİNANSAL GÖSTERGE PANELİ & PİYASA BİLANÇO ÖZETİ";
            this.lblHeaderTitle.UseMnemonic = false;
            this.lblHeaderTitle.ShowToolTips = false;

            this.btnYenile.Dock = DockStyle.Right;
            this.btnYenile.Width = 135;
            this.btnYenile.Text = "🔄 Verileri Yenile";
            this.btnYenile.Appearance.Font = new Font("Segoe UI", 9f, FontStyle.Bold);
            this.btnYenile.Appearance.Options.UseFont = true;
            this.btnYenile.Cursor = Cursors.Hand;

            this.lblSonGuncelleme.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblSonGuncelleme.Dock = DockStyle.Right;
            this.lblSonGuncelleme.Width = 210;
            this.lblSonGuncelleme.Text = "Son Güncelleme: --:--:--";
            this.lblSonGuncelleme.UseMnemonic = false;
            this.lblSonGuncelleme.ShowToolTips = false;
            this.lblSonGuncelleme.Appearance.Font = new Font("Segoe UI", 8.75f, FontStyle.Regular);
            this.lblSonGuncelleme.Appearance.ForeColor = Color.DimGray;
            this.lblSonGuncelleme.Appearance.Options.UseFont = true;
            this.lblSonGuncelleme.Appearance.Options.UseForeColor = true;
            this.lblSonGuncelleme.Appearance.Options.UseTextOptions = true;
            this.lblSonGuncelleme.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblSonGuncelleme.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblSonGuncelleme.Padding = new Padding(0, 0, 12, 0);

            this.pnlHeader.Controls.Add(this.lblHeaderTitle);
            this.pnlHeader.Controls.Add(this.lblSonGuncelleme);
            this.pnlHeader.Controls.Add(this.btnYenile);

            // 
            // tlpKpi : 6 Sütunlu Yatay KPI Bandı
            // 
            this.tlpKpi.Dock = DockStyle.Top;
            this.tlpKpi.ColumnCount = 6;
            this.tlpKpi.RowCount = 1;
            this.tlpKpi.Height = 112;
            this.tlpKpi.Padding = new Padding(7, 6, 7, 4);
            this.tlpKpi.BackColor = Color.FromArgb(244, 246, 249);
            for (int i = 0; i < 6; i++)
            {
                this.tlpKpi.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 16.6667f));
            }
            this.tlpKpi.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));

            // Kartlar
            this.pnlKpi1 = CreateKpiPanel(Color.FromArgb(31, 78, 121), "MÜŞTERİ ALACAKLARI (BRÜT)", "0,00 TL", "Müşteri Avansı: 0,00 TL", out this.lblTitle1, out this.lblAlacak, out this.lblSub1);
            this.pnlKpi2 = CreateKpiPanel(Color.FromArgb(16, 124, 65), "NET TAHSİL EDİLECEK", "0,00 TL", "Aktif Müşteri: 0 Cari", out this.lblTitle2, out this.lblTahsilat, out this.lblSub2);
            this.pnlKpi3 = CreateKpiPanel(Color.FromArgb(178, 34, 34), "TEDARİKÇİ BORCUMUZ (NET)", "0,00 TL", "Aktif Tedarikçi: 0 Cari", out this.lblTitle3, out this.lblBorc, out this.lblSub3);
            this.pnlKpi4 = CreateKpiPanel(Color.FromArgb(0, 102, 102), "GENEL NET POZİSYON", "0,00 TL", "Net Alacaklıyız", out this.lblTitle4, out this.lblOdeme, out this.lblSub4);

            this.pnlKpi5 = CreateKpiPanel(Color.FromArgb(75, 63, 114), "BUGÜNKÜ SATIŞ & TAHSİLAT", "0,00 TL", "Bugün Tahsilat: 0,00 TL", out this.lblTitle5, out this.lblCiro, out this.lblSub5);
            this.pnlKpi6 = CreateKpiPanel(Color.FromArgb(47, 72, 88), "SEVKİYAT & TAHSİLAT PLANI", "0 Yükleme Emri", "Tahsilat Planı: 0 Cari", out this.lblTitle6, out this.lblCariSayisi, out this.lblSub6);

            this.tlpKpi.Controls.Add(this.pnlKpi1, 0, 0);
            this.tlpKpi.Controls.Add(this.pnlKpi2, 1, 0);
            this.tlpKpi.Controls.Add(this.pnlKpi3, 2, 0);
            this.tlpKpi.Controls.Add(this.pnlKpi4, 3, 0);
            this.tlpKpi.Controls.Add(this.pnlKpi5, 4, 0);
            this.tlpKpi.Controls.Add(this.pnlKpi6, 5, 0);

            // 
            // tlpMain : Ana Grid Bölümü (3 Sütun Yatay)
            // 
            this.tlpMain.Dock = DockStyle.Fill;
            this.tlpMain.ColumnCount = 3;
            this.tlpMain.RowCount = 1;
            this.tlpMain.Padding = new Padding(7, 2, 7, 8);
            this.tlpMain.BackColor = Color.FromArgb(244, 246, 249);
            this.tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 37f));
            this.tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 36f));
            this.tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 27f));
            this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));

            // Sol Card
            this.pnlLeftCard.Dock = DockStyle.Fill;
            this.pnlLeftCard.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.pnlLeftCard.Appearance.BackColor = Color.White;
            this.pnlLeftCard.Appearance.Options.UseBackColor = true;
            this.pnlLeftCard.Margin = new Padding(5);

            this.pnlLeftHeader.Dock = DockStyle.Top;
            this.pnlLeftHeader.Height = 36;
            this.pnlLeftHeader.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlLeftHeader.Appearance.BackColor = Color.FromArgb(238, 244, 251);
            this.pnlLeftHeader.Appearance.Options.UseBackColor = true;
            this.pnlLeftHeader.Padding = new Padding(10, 0, 10, 0);

            this.lblLeftHeader.AllowHtmlString = true;
            this.lblLeftHeader.Dock = DockStyle.Fill;
            this.lblLeftHeader.Appearance.Font = new Font("Segoe UI", 9.25f);
            this.lblLeftHeader.Appearance.Options.UseFont = true;
            this.lblLeftHeader.Appearance.Options.UseTextOptions = true;
            this.lblLeftHeader.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblLeftHeader.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblLeftHeader.Text = "<b><color=#1F4E79>📋 EN YÜKSEK BAKİYELİ MÜŞTERİLER (İLK 20)</color></b> <size=-1><color=DimGray>(Ekstre için çift tıklayın)</color></size>";
            this.lblLeftHeader.UseMnemonic = false;
            this.lblLeftHeader.ShowToolTips = false;
            this.pnlLeftHeader.Controls.Add(this.lblLeftHeader);

            this.gcTopAlacaklar.Dock = DockStyle.Fill;
            this.gcTopAlacaklar.MainView = this.gvTopAlacaklar;
            this.gvTopAlacaklar.GridControl = this.gcTopAlacaklar;
            this.gvTopAlacaklar.OptionsBehavior.Editable = false;
            this.gvTopAlacaklar.OptionsBehavior.ReadOnly = true;
            this.gvTopAlacaklar.OptionsView.ShowGroupPanel = false;
            this.gvTopAlacaklar.OptionsView.ShowIndicator = false;
            this.gvTopAlacaklar.OptionsView.ShowFooter = true;
            this.gvTopAlacaklar.OptionsView.ColumnAutoWidth = true;
            this.gvTopAlacaklar.OptionsView.EnableAppearanceEvenRow = true;
            this.gvTopAlacaklar.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvTopAlacaklar.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.CellFocus;
            this.gvTopAlacaklar.RowHeight = 26;

            this.pnlLeftCard.Controls.Add(this.gcTopAlacaklar);
            this.pnlLeftCard.Controls.Add(this.pnlLeftHeader);

            // Orta Card
            this.pnlCenterCard.Dock = DockStyle.Fill;
            this.pnlCenterCard.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.pnlCenterCard.Appearance.BackColor = Color.White;
            this.pnlCenterCard.Appearance.Options.UseBackColor = true;
            this.pnlCenterCard.Margin = new Padding(5);

            this.pnlCenterHeader.Dock = DockStyle.Top;
            this.pnlCenterHeader.Height = 36;
            this.pnlCenterHeader.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlCenterHeader.Appearance.BackColor = Color.FromArgb(240, 246, 242);
            this.pnlCenterHeader.Appearance.Options.UseBackColor = true;
            this.pnlCenterHeader.Padding = new Padding(10, 0, 10, 0);

            this.lblCenterHeader.AllowHtmlString = true;
            this.lblCenterHeader.Dock = DockStyle.Fill;
            this.lblCenterHeader.Appearance.Font = new Font("Segoe UI", 9.25f);
            this.lblCenterHeader.Appearance.Options.UseFont = true;
            this.lblCenterHeader.Appearance.Options.UseTextOptions = true;
            this.lblCenterHeader.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCenterHeader.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCenterHeader.Text = "<b><color=#107C41>⚡ SON YAPILAN CARİ İŞLEMLER (CANLI AKIŞ)</color></b> <size=-1><color=DimGray>(Son 25 Hareket)</color></size>";
            this.lblCenterHeader.UseMnemonic = false;
            this.lblCenterHeader.ShowToolTips = false;
            this.pnlCenterHeader.Controls.Add(this.lblCenterHeader);

            this.gcSonIslemler.Dock = DockStyle.Fill;
            this.gcSonIslemler.MainView = this.gvSonIslemler;
            this.gvSonIslemler.GridControl = this.gcSonIslemler;
            this.gvSonIslemler.OptionsBehavior.Editable = false;
            this.gvSonIslemler.OptionsBehavior.ReadOnly = true;
            this.gvSonIslemler.OptionsView.ShowGroupPanel = false;
            this.gvSonIslemler.OptionsView.ShowIndicator = false;
            this.gvSonIslemler.OptionsView.ColumnAutoWidth = true;
            this.gvSonIslemler.OptionsView.EnableAppearanceEvenRow = true;
            this.gvSonIslemler.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvSonIslemler.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.CellFocus;
            this.gvSonIslemler.RowHeight = 26;

            this.pnlCenterCard.Controls.Add(this.gcSonIslemler);
            this.pnlCenterCard.Controls.Add(this.pnlCenterHeader);

            // Sağ Card
            this.pnlRightCard.Dock = DockStyle.Fill;
            this.pnlRightCard.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.pnlRightCard.Appearance.BackColor = Color.White;
            this.pnlRightCard.Appearance.Options.UseBackColor = true;
            this.pnlRightCard.Margin = new Padding(5);

            this.pnlRightHeader.Dock = DockStyle.Top;
            this.pnlRightHeader.Height = 36;
            this.pnlRightHeader.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlRightHeader.Appearance.BackColor = Color.FromArgb(245, 242, 250);
            this.pnlRightHeader.Appearance.Options.UseBackColor = true;
            this.pnlRightHeader.Padding = new Padding(10, 0, 10, 0);

            this.lblRightHeader.AllowHtmlString = true;
            this.lblRightHeader.Dock = DockStyle.Fill;
            this.lblRightHeader.Appearance.Font = new Font("Segoe UI", 9.25f);
            this.lblRightHeader.Appearance.Options.UseFont = true;
            this.lblRightHeader.Appearance.Options.UseTextOptions = true;
            this.lblRightHeader.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblRightHeader.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblRightHeader.Text = "<b><color=#4B3F72>📈 PİYASA DENGESİ & BİLANÇO ÖZETİ</color></b>";
            this.lblRightHeader.UseMnemonic = false;
            this.lblRightHeader.ShowToolTips = false;
            this.pnlRightHeader.Controls.Add(this.lblRightHeader);

            this.tlpRightBody.Dock = DockStyle.Fill;
            this.tlpRightBody.ColumnCount = 1;
            this.tlpRightBody.RowCount = 2;
            this.tlpRightBody.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            this.tlpRightBody.RowStyles.Add(new RowStyle(SizeType.Percent, 44f));
            this.tlpRightBody.RowStyles.Add(new RowStyle(SizeType.Percent, 56f));

            this.pnlPie.Dock = DockStyle.Fill;
            this.pnlPie.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlPie.Appearance.BackColor = Color.White;
            this.pnlPie.Appearance.Options.UseBackColor = true;

            this.pnlBilancoDetay.Dock = DockStyle.Fill;
            this.pnlBilancoDetay.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.pnlBilancoDetay.Appearance.BackColor = Color.FromArgb(250, 251, 253);
            this.pnlBilancoDetay.Appearance.Options.UseBackColor = true;
            this.pnlBilancoDetay.Padding = new Padding(12, 8, 12, 8);
            this.pnlBilancoDetay.Margin = new Padding(8, 2, 8, 8);

            this.lblBilancoDetay.AllowHtmlString = true;
            this.lblBilancoDetay.Dock = DockStyle.Fill;
            this.lblBilancoDetay.Appearance.Font = new Font("Segoe UI", 9f);
            this.lblBilancoDetay.Appearance.Options.UseFont = true;
            this.lblBilancoDetay.Appearance.Options.UseTextOptions = true;
            this.lblBilancoDetay.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblBilancoDetay.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblBilancoDetay.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblBilancoDetay.UseMnemonic = false;
            this.lblBilancoDetay.ShowToolTips = false;
            this.pnlBilancoDetay.Controls.Add(this.lblBilancoDetay);

            this.tlpRightBody.Controls.Add(this.pnlPie, 0, 0);
            this.tlpRightBody.Controls.Add(this.pnlBilancoDetay, 0, 1);
            this.pnlRightCard.Controls.Add(this.tlpRightBody);
            this.pnlRightCard.Controls.Add(this.pnlRightHeader);

            this.tlpMain.Controls.Add(this.pnlLeftCard, 0, 0);
            this.tlpMain.Controls.Add(this.pnlCenterCard, 1, 0);
            this.tlpMain.Controls.Add(this.pnlRightCard, 2, 0);

            // 
            // frmDashboard : Finansal Gösterge Paneli Ekranı
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new Size(1280, 740);
            this.Name = "frmDashboard";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Gösterge Paneli";
            this.Appearance.BackColor = Color.FromArgb(244, 246, 249);
            this.Appearance.Options.UseBackColor = true;

            this.Controls.Add(this.tlpMain);
            this.Controls.Add(this.tlpKpi);
            this.Controls.Add(this.pnlHeader);

            this.ResumeLayout(false);
        }
    }
}
