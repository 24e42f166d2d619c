using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LORBETOR._4
{
    partial class frmCariMutabakat
    {
        private System.ComponentModel.IContainer components = null;

        private PanelControl pnlUst;
        private LabelControl lblCari;
        private SearchLookUpEdit sluCari;
        private GridView gvSluCari;

        private LabelControl lblTarih;
        private DateEdit dtTarih;
        private SimpleButton btnBugun;
        private SimpleButton btnAySonu;
        private SimpleButton btnYenile;

        private PanelControl pnlKpi;
        private LabelControl lblValBorc;
        private LabelControl lblValAlacak;
        private LabelControl lblValBakiye;
        private LabelControl lblValDurum;

        private XtraTabControl tabControl;
        private XtraTabPage tabMektup;
        private XtraTabPage tabEkstre;
        private MemoEdit memoMektup;
        private GridControl gcEkstre;
        private GridView gvEkstre;

        private PanelControl pnlAlt;
        private SimpleButton btnYazdir;
        private SimpleButton btnPdf;
        private SimpleButton btnWhatsApp;
        private SimpleButton btnKapat;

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
            this.Text = "Cari Hesap Bakiye Mutabakat Formu (Mektup & PDF / WhatsApp)";
            this.Size = new System.Drawing.Size(1080, 680);
            this.MinimumSize = new System.Drawing.Size(950, 560);
            this.StartPosition = FormStartPosition.CenterParent;
            this.KeyPreview = true;
            this.IconOptions.SvgImage = MenuIconHelper.GetSvgImage("business/signature");

            // ---- ÜST PANEL (FİLTRELER) ----
            pnlUst = new PanelControl { Dock = DockStyle.Top, Height = 56, Padding = new Padding(12, 10, 12, 10) };

            lblCari = new LabelControl { Text = "Mutabakat Yapılacak Cari:", Location = new System.Drawing.Point(14, 18), Font = new System.Drawing.Font("Segoe UI", 9.25f, FontStyle.Bold) };

            sluCari = new SearchLookUpEdit { Location = new System.Drawing.Point(185, 14), Size = new System.Drawing.Size(330, 26) };
            gvSluCari = new GridView();
            sluCari.Properties.View = gvSluCari;
            sluCari.Properties.NullText = "Cari seçiniz...";
            sluCari.EditValueChanged += (s, e) => MutabakatiHesapla();

            lblTarih = new LabelControl { Text = "Mutabakat Tarihi:", Location = new System.Drawing.Point(535, 18), Font = new System.Drawing.Font("Segoe UI", 9.25f, FontStyle.Bold) };

            dtTarih = new DateEdit { Location = new System.Drawing.Point(650, 14), Size = new System.Drawing.Size(125, 26) };
            dtTarih.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            dtTarih.Properties.DisplayFormat.FormatString = "dd.MM.yyyy";
            dtTarih.DateTime = DateTime.Today;
            dtTarih.EditValueChanged += (s, e) => MutabakatiHesapla();

            btnBugun = new SimpleButton { Text = "Bugün", Location = new System.Drawing.Point(782, 14), Size = new System.Drawing.Size(60, 26) };
            btnBugun.Click += (s, e) => { dtTarih.DateTime = DateTime.Today; };

            btnAySonu = new SimpleButton { Text = "Geçen Ay Sonu", Location = new System.Drawing.Point(847, 14), Size = new System.Drawing.Size(100, 26) };
            btnAySonu.Click += (s, e) => {
                DateTime today = DateTime.Today;
                DateTime firstDayOfCurrentMonth = new DateTime(today.Year, today.Month, 1);
                dtTarih.DateTime = firstDayOfCurrentMonth.AddDays(-1);
            };

            btnYenile = new SimpleButton { Text = "Yenile", Location = new System.Drawing.Point(952, 14), Size = new System.Drawing.Size(80, 26) };
            btnYenile.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/refresh");
            btnYenile.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            btnYenile.Click += (s, e) => MutabakatiHesapla();

            pnlUst.Controls.AddRange(new Control[] { lblCari, sluCari, lblTarih, dtTarih, btnBugun, btnAySonu, btnYenile });

            // ---- KPI DASHBOARD PANELİ ----
            pnlKpi = new PanelControl { Dock = DockStyle.Top, Height = 78, Padding = new Padding(12, 6, 12, 6) };

            PanelControl cardBorc = OlusturKpiKarti("TOPLAM BORÇ", out lblValBorc, Color.FromArgb(248, 250, 252), Color.FromArgb(15, 23, 42));
            PanelControl cardAlacak = OlusturKpiKarti("TOPLAM ALACAK", out lblValAlacak, Color.FromArgb(248, 250, 252), Color.FromArgb(15, 23, 42));
            PanelControl cardBakiye = OlusturKpiKarti("NET BAKİYE (TL)", out lblValBakiye, Color.FromArgb(238, 242, 255), Color.FromArgb(30, 58, 138));
            PanelControl cardDurum = OlusturKpiKarti("MUTABAKAT DURUMU", out lblValDurum, Color.FromArgb(254, 252, 232), Color.FromArgb(161, 98, 7));

            pnlKpi.Controls.AddRange(new Control[] { cardDurum, cardBakiye, cardAlacak, cardBorc });

            pnlKpi.Resize += (s, e) =>
            {
                int w = pnlKpi.ClientSize.Width - 24;
                int cardW = Math.Max(180, (w - 18) / 4);
                cardBorc.SetBounds(12, 6, cardW, 64);
                cardAlacak.SetBounds(12 + cardW + 6, 6, cardW, 64);
                cardBakiye.SetBounds(12 + (cardW + 6) * 2, 6, cardW, 64);
                cardDurum.SetBounds(12 + (cardW + 6) * 3, 6, cardW, 64);
            };

            // ---- ORTA PANEL (SEKMELER: MEKTUP / EKSTRE) ----
            tabControl = new XtraTabControl { Dock = DockStyle.Fill };

            tabMektup = new XtraTabPage { Text = "📄 Resmi Mutabakat Mektubu Metni" };
            memoMektup = new MemoEdit
            {
                Dock = DockStyle.Fill,
                Font = new System.Drawing.Font("Segoe UI", 10.5f),
                ReadOnly = false
            };
            memoMektup.Properties.WordWrap = true;
            tabMektup.Controls.Add(memoMektup);

            tabEkstre = new XtraTabPage { Text = "📋 Ekstre Özeti (Son İşlemler)" };
            gcEkstre = new GridControl { Dock = DockStyle.Fill };
            gvEkstre = new GridView(gcEkstre);
            gcEkstre.MainView = gvEkstre;
            gvEkstre.OptionsBehavior.Editable = false;
            gvEkstre.OptionsView.ShowGroupPanel = false;
            gvEkstre.OptionsView.ShowFooter = true;
            gvEkstre.OptionsView.EnableAppearanceEvenRow = true;
            gvEkstre.RowHeight = 26;
            gvEkstre.ColumnPanelRowHeight = 30;
            tabEkstre.Controls.Add(gcEkstre);

            tabControl.TabPages.AddRange(new XtraTabPage[] { tabMektup, tabEkstre });

            // ---- ALT PANEL (BUTONLAR) ----
            pnlAlt = new PanelControl { Dock = DockStyle.Bottom, Height = 54, Padding = new Padding(12, 9, 12, 9) };

            // WhatsApp butonu (Sol Taraf)
            btnWhatsApp = new SimpleButton { Text = "WhatsApp ile Mutabakat Gönder", Dock = DockStyle.Left, Width = 260, Font = new System.Drawing.Font("Segoe UI", 9.25f, System.Drawing.FontStyle.Bold) };
            btnWhatsApp.ImageOptions.SvgImage = WhatsAppYardimcisi.GetWhatsAppSvgIcon();
            btnWhatsApp.ImageOptions.SvgImageSize = new System.Drawing.Size(18, 18);
            btnWhatsApp.Click += (s, e) => { WhatsAppGonder(); };

            // Kapat butonu (Sağ Taraf)
            btnKapat = new SimpleButton { Text = "Kapat (Esc)", Dock = DockStyle.Right, Width = 110, Font = new System.Drawing.Font("Segoe UI", 9f) };
            btnKapat.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/cancel");
            btnKapat.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            btnKapat.Click += (s, e) => { this.Close(); };

            Panel pnlSpace1 = new Panel { Dock = DockStyle.Right, Width = 10 };

            btnPdf = new SimpleButton { Text = "PDF Olarak Kaydet", Dock = DockStyle.Right, Width = 165, Font = new System.Drawing.Font("Segoe UI", 9f) };
            btnPdf.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("export/exporttopdf");
            btnPdf.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            btnPdf.Click += (s, e) => { PdfKaydet(); };

            Panel pnlSpace2 = new Panel { Dock = DockStyle.Right, Width = 10 };

            btnYazdir = new SimpleButton { Text = "Mutabakat Mektubu Yazdır (A4)", Dock = DockStyle.Right, Width = 240, Font = new System.Drawing.Font("Segoe UI", 9f, System.Drawing.FontStyle.Bold) };
            btnYazdir.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("print/print");
            btnYazdir.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            btnYazdir.Click += (s, e) => { Yazdir(); };

            pnlAlt.Controls.Clear();
            pnlAlt.Controls.Add(btnWhatsApp);
            pnlAlt.Controls.Add(btnYazdir);
            pnlAlt.Controls.Add(pnlSpace2);
            pnlAlt.Controls.Add(btnPdf);
            pnlAlt.Controls.Add(pnlSpace1);
            pnlAlt.Controls.Add(btnKapat);

            this.Controls.Add(tabControl);
            this.Controls.Add(pnlKpi);
            this.Controls.Add(pnlUst);
            this.Controls.Add(pnlAlt);

            this.Load += (s, e) =>
            {
                CarileriYukle();

                if (_baslangicCariId > 0)
                {
                    sluCari.EditValue = _baslangicCariId;
                }
            };

            this.KeyDown += (s, e) => {
                if (e.KeyCode == Keys.Escape)
                {
                    this.Close();
                    e.Handled = true;
                }
                else if (e.KeyCode == Keys.F5)
                {
                    MutabakatiHesapla();
                    e.Handled = true;
                }
            };
        }
    }
}
