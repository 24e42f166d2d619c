using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;

namespace LORBETOR._4
{
    public partial class frmGunSonuZRaporu : XtraForm
    {
        private System.ComponentModel.IContainer components = null;

        private PanelControl pnlUst;
        private LabelControl lblTarih;
        private DateEdit dtTarih;
        private SimpleButton btnBugun;
        private SimpleButton btnDun;
        private SimpleButton btnOnceki;
        private SimpleButton btnSonraki;
        private SimpleButton btnYenile;
        private SimpleButton btnWhatsApp;
        private SimpleButton btnYazdir;
        private SimpleButton btnExcel;
        private SimpleButton btnKapat;

        private PanelControl pnlKpi;
        private PanelControl cardCiro;
        private PanelControl cardTahsilat;
        private PanelControl cardOdeme;
        private PanelControl cardKasa;
        private LabelControl lblValCiro;
        private LabelControl lblSubCiro;
        private LabelControl lblValTahsilat;
        private LabelControl lblSubTahsilat;
        private LabelControl lblValOdeme;
        private LabelControl lblSubOdeme;
        private LabelControl lblValKasa;
        private LabelControl lblSubKasa;

        private XtraTabControl tabControl;
        private XtraTabPage tabOzet;
        private XtraTabPage tabFisler;
        private XtraTabPage tabHareketler;
        private GridControl gcOzet;
        private GridView gvOzet;
        private System.Data.DataTable dtOzet;
        private GridControl gcFisler;
        private GridView gvFisler;
        private System.Data.DataTable dtFisler;
        private GridControl gcHareketler;
        private GridView gvHareketler;
        private System.Data.DataTable dtHareketler;

        private PanelControl pnlAlt;
        private LabelControl lblAltBilgi;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.Text = "Gün Sonu \"Z Raporu\" & Kasa Kapanış Özeti (Patron Ekranı)";
            this.Size = new Size(1160, 720);
            this.MinimumSize = new Size(1000, 600);
            this.StartPosition = FormStartPosition.CenterParent;
            this.KeyPreview = true;
            this.IconOptions.SvgImage = MenuIconHelper.GetSvgImage("business/money");

            // ==========================================
            // 1. ÜST PANEL (Tarih Filtreleri ve Butonlar)
            // ==========================================
            pnlUst = new PanelControl()
            {
                Dock = DockStyle.Top,
                Height = 52,
                Padding = new Padding(10, 8, 10, 8)
            };

            lblTarih = new LabelControl()
            {
                Text = "Rapor Tarihi:",
                Location = new Point(12, 16),
                Font = new Font("Segoe UI", 9.5f, FontStyle.Bold)
            };

            dtTarih = new DateEdit()
            {
                Location = new Point(96, 12),
                Size = new Size(125, 26)
            };
            dtTarih.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            dtTarih.Properties.DisplayFormat.FormatString = "dd.MM.yyyy";
            dtTarih.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            dtTarih.Properties.EditFormat.FormatString = "dd.MM.yyyy";
            dtTarih.DateTime = DateTime.Today;
            dtTarih.EditValueChanged += (s, e) => RaporuYukle();

            btnBugun = new SimpleButton()
            {
                Text = "Bugün",
                Location = new Point(228, 12),
                Size = new Size(65, 26)
            };
            btnBugun.Click += (s, e) => { dtTarih.DateTime = DateTime.Today; };

            btnDun = new SimpleButton()
            {
                Text = "Dün",
                Location = new Point(297, 12),
                Size = new Size(55, 26)
            };
            btnDun.Click += (s, e) => { dtTarih.DateTime = DateTime.Today.AddDays(-1); };

            btnOnceki = new SimpleButton()
            {
                Text = "◀ Önceki",
                Location = new Point(356, 12),
                Size = new Size(72, 26)
            };
            btnOnceki.Click += (s, e) => { dtTarih.DateTime = dtTarih.DateTime.AddDays(-1); };

            btnSonraki = new SimpleButton()
            {
                Text = "Sonraki ▶",
                Location = new Point(432, 12),
                Size = new Size(72, 26)
            };
            btnSonraki.Click += (s, e) => { dtTarih.DateTime = dtTarih.DateTime.AddDays(1); };

            btnYenile = new SimpleButton()
            {
                Text = "Yenile (F5)",
                Location = new Point(510, 12),
                Size = new Size(95, 26)
            };
            btnYenile.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/refresh");
            btnYenile.ImageOptions.SvgImageSize = new Size(16, 16);
            btnYenile.Click += (s, e) => RaporuYukle();

            btnKapat = new SimpleButton()
            {
                Text = "Kapat (Esc)",
                Dock = DockStyle.Right,
                Width = 105,
                Font = new Font("Segoe UI", 9f)
            };
            btnKapat.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/cancel");
            btnKapat.ImageOptions.SvgImageSize = new Size(16, 16);
            btnKapat.Click += (s, e) => this.Close();

            var bosluk1 = new Panel { Dock = DockStyle.Right, Width = 6 };

            btnExcel = new SimpleButton()
            {
                Text = "Excel / Dışa Aktar",
                Dock = DockStyle.Right,
                Width = 140,
                Font = new Font("Segoe UI", 9f)
            };
            btnExcel.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("export/exporttoxlsx");
            btnExcel.ImageOptions.SvgImageSize = new Size(16, 16);
            btnExcel.Click += (s, e) => DisaAktar();

            var bosluk2 = new Panel { Dock = DockStyle.Right, Width = 6 };

            btnYazdir = new SimpleButton()
            {
                Text = "Z Raporu Yazdır",
                Dock = DockStyle.Right,
                Width = 135,
                Font = new Font("Segoe UI", 9f, FontStyle.Bold)
            };
            btnYazdir.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("print/print");
            btnYazdir.ImageOptions.SvgImageSize = new Size(16, 16);
            btnYazdir.Click += (s, e) => YazdirZRaporu();

            var bosluk3 = new Panel { Dock = DockStyle.Right, Width = 6 };

            btnWhatsApp = new SimpleButton()
            {
                Text = "WhatsApp ile Patrona Gönder",
                Dock = DockStyle.Right,
                Width = 215,
                Font = new Font("Segoe UI", 9f, FontStyle.Bold)
            };
            btnWhatsApp.ImageOptions.SvgImage = WhatsAppYardimcisi.GetWhatsAppSvgIcon();
            btnWhatsApp.ImageOptions.SvgImageSize = new Size(18, 18);
            btnWhatsApp.Click += (s, e) => WhatsAppIlePatronaGonder();

            pnlUst.Controls.AddRange(new Control[] {
                lblTarih, dtTarih, btnBugun, btnDun, btnOnceki, btnSonraki, btnYenile,
                btnKapat, bosluk1,
                btnExcel, bosluk2,
                btnYazdir, bosluk3,
                btnWhatsApp
            });

            // ==========================================
            // 2. KPI ÖZET KARTLARI (ŞIK DASHBOARD KARTLARI)
            // ==========================================
            pnlKpi = new PanelControl()
            {
                Dock = DockStyle.Top,
                Height = 92,
                Padding = new Padding(8, 6, 8, 6)
            };

            cardCiro = OlusturKpiKarti("GÜNLÜK SATIŞ & CİRO", out lblValCiro, out lblSubCiro,
                Color.FromArgb(238, 242, 255), Color.FromArgb(30, 58, 138), Color.FromArgb(79, 70, 229));

            cardTahsilat = OlusturKpiKarti("TOPLAM TAHSİLAT (GİRİŞ)", out lblValTahsilat, out lblSubTahsilat,
                Color.FromArgb(240, 253, 244), Color.FromArgb(20, 83, 45), Color.FromArgb(22, 163, 74));

            cardOdeme = OlusturKpiKarti("TOPLAM ÖDEME & MASRAF", out lblValOdeme, out lblSubOdeme,
                Color.FromArgb(254, 242, 242), Color.FromArgb(127, 29, 29), Color.FromArgb(220, 38, 38));

            cardKasa = OlusturKpiKarti("GÜN SONU KASA MEVCUDU", out lblValKasa, out lblSubKasa,
                Color.FromArgb(255, 251, 235), Color.FromArgb(120, 53, 15), Color.FromArgb(217, 119, 6));

            pnlKpi.Controls.Add(cardKasa);
            pnlKpi.Controls.Add(cardOdeme);
            pnlKpi.Controls.Add(cardTahsilat);
            pnlKpi.Controls.Add(cardCiro);
            pnlKpi.Resize += PnlKpi_Resize;

            // ==========================================
            // 3. TAB PAGE CONTROLLER (Z Raporu Özeti & Detaylar)
            // ==========================================
            tabControl = new XtraTabControl()
            {
                Dock = DockStyle.Fill
            };

            // Sekme 1: Gün Sonu Özet Tablosu (Z Muhasebe Raporu)
            tabOzet = new XtraTabPage() { Text = "📊 Z Raporu Kasa & Finans Röntgeni" };
            gcOzet = new GridControl { Dock = DockStyle.Fill };
            gvOzet = new GridView(gcOzet);
            gcOzet.MainView = gvOzet;
            gvOzet.OptionsBehavior.Editable = false;
            gvOzet.OptionsView.ShowGroupPanel = false;
            gvOzet.OptionsView.ShowColumnHeaders = true;
            gvOzet.OptionsView.EnableAppearanceEvenRow = true;
            gvOzet.RowHeight = 28;
            gvOzet.ColumnPanelRowHeight = 32;
            gvOzet.RowCellStyle += GvOzet_RowCellStyle;
            tabOzet.Controls.Add(gcOzet);
            tabControl.TabPages.Add(tabOzet);

            // Sekme 2: Günün Satış Fişleri (Kesilen Faturalar)
            tabFisler = new XtraTabPage() { Text = "🧾 Günün Satış Fişleri & Faturaları" };
            gcFisler = new GridControl { Dock = DockStyle.Fill };
            gvFisler = new GridView(gcFisler);
            gcFisler.MainView = gvFisler;
            gvFisler.OptionsBehavior.Editable = false;
            gvFisler.OptionsView.ShowGroupPanel = false;
            gvFisler.OptionsView.ShowFooter = true;
            gvFisler.OptionsView.EnableAppearanceEvenRow = true;
            gvFisler.RowHeight = 26;
            gvFisler.ColumnPanelRowHeight = 30;
            tabFisler.Controls.Add(gcFisler);
            tabControl.TabPages.Add(tabFisler);

            // Sekme 3: Kasa, Nakit ve BANKA Tahsilat & Ödeme Hareketleri
            tabHareketler = new XtraTabPage() { Text = "💰 Günün Kasa, Tahsilat & Ödemeleri" };
            gcHareketler = new GridControl { Dock = DockStyle.Fill };
            gvHareketler = new GridView(gcHareketler);
            gcHareketler.MainView = gvHareketler;
            gvHareketler.OptionsBehavior.Editable = false;
            gvHareketler.OptionsView.ShowGroupPanel = false;
            gvHareketler.OptionsView.ShowFooter = true;
            gvHareketler.OptionsView.EnableAppearanceEvenRow = true;
            gvHareketler.RowHeight = 26;
            gvHareketler.ColumnPanelRowHeight = 30;
            tabHareketler.Controls.Add(gcHareketler);
            tabControl.TabPages.Add(tabHareketler);

            // ==========================================
            // 4. ALT BİLGİ İNFO ÇUBUĞU
            // ==========================================
            pnlAlt = new PanelControl()
            {
                Dock = DockStyle.Bottom,
                Height = 34,
                Padding = new Padding(12, 6, 12, 6)
            };

            lblAltBilgi = new LabelControl()
            {
                Text = "Z Raporu verileri hazır.",
                Dock = DockStyle.Fill,
                Font = new Font("Segoe UI", 9f),
                ForeColor = Color.DimGray
            };
            lblAltBilgi.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            pnlAlt.Controls.Add(lblAltBilgi);

            // ==========================================
            // KONTROLLERİN FORMA EKLENMESİ
            // ==========================================
            this.Controls.Add(tabControl);
            this.Controls.Add(pnlKpi);
            this.Controls.Add(pnlUst);
            this.Controls.Add(pnlAlt);

            this.Load += (s, e) =>
            {
                RaporuYukle();
                PnlKpi_Resize(null, null);
            };

            this.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Escape) { this.Close(); e.Handled = true; }
                else if (e.KeyCode == Keys.F5) { RaporuYukle(); e.Handled = true; }
            };
        }
    }
}
