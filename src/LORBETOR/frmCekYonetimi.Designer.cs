using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;

namespace LORBETOR._4
{
    partial class frmCekYonetimi
    {
        protected override void Dispose(bool disposing) { if (disposing && (components != null)) components.Dispose(); base.Dispose(disposing); }

        private void InitializeComponent()
        {
            this.Text = "Çek Portföy & Bordro Yönetimi";
            this.Size = new System.Drawing.Size(1200, 700);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.KeyPreview = true;

            barManager = new BarManager();
            barManager.Form = this;
            popupMenu = new PopupMenu(barManager);

            pnlTop = new PanelControl { Dock = DockStyle.Top, Height = 48, Parent = this };

            btnMusteriCekiEkle = new SimpleButton { Text = "Müşteri Çeki Al [F1]", Location = new Point(6, 6), Size = new Size(150, 36), Parent = pnlTop };
            btnMusteriCekiEkle.Appearance.Font = new Font("Segoe UI", 9, FontStyle.Bold);
            btnFirmaCekiEkle = new SimpleButton { Text = "Firma Çeki Ver [F2]", Location = new Point(162, 6), Size = new Size(145, 36), Parent = pnlTop };
            btnFirmaCekiEkle.Appearance.Font = new Font("Segoe UI", 9, FontStyle.Bold);

            btnDuzenle = new SimpleButton { Text = "Düzenle [F3]", Location = new Point(313, 6), Size = new Size(105, 36), Parent = pnlTop };
            btnSil = new SimpleButton { Text = "Sil [Del]", Location = new Point(424, 6), Size = new Size(95, 36), Parent = pnlTop };

            btnDurumDegistir = new SimpleButton { Text = "Bordro / Durum [F4]", Location = new Point(525, 6), Size = new Size(150, 36), Parent = pnlTop };
            btnDurumDegistir.Appearance.Font = new Font("Segoe UI", 9, FontStyle.Bold);

            btnYazdir = new SimpleButton { Text = "Yazdır", Location = new Point(681, 6), Size = new Size(95, 36), Parent = pnlTop };
            btnExcel = new SimpleButton { Text = "Excel", Location = new Point(782, 6), Size = new Size(90, 36), Parent = pnlTop };

            btnYenile = new SimpleButton { Text = "Yenile [F5]", Location = new Point(878, 6), Size = new Size(100, 36), Parent = pnlTop };
            btnKapat = new SimpleButton { Text = "Kapat [ESC]", Dock = DockStyle.Right, Size = new Size(100, 48), Parent = pnlTop };

            pnlFilters = new PanelControl { Dock = DockStyle.Top, Height = 42, Parent = this };

            radioDurum = new RadioGroup { Location = new Point(6, 6), Size = new Size(620, 30), Parent = pnlFilters };
            radioDurum.Properties.Items.Add(new DevExpress.XtraEditors.Controls.RadioGroupItem("Tümü", "Tümü"));
            radioDurum.Properties.Items.Add(new DevExpress.XtraEditors.Controls.RadioGroupItem("Portföyde", "Portföyde (Bekleyen)"));
            radioDurum.Properties.Items.Add(new DevExpress.XtraEditors.Controls.RadioGroupItem("Tahsile Verildi", "Tahsilde"));
            radioDurum.Properties.Items.Add(new DevExpress.XtraEditors.Controls.RadioGroupItem("Ciro Edildi", "Ciro Edilen"));
            radioDurum.Properties.Items.Add(new DevExpress.XtraEditors.Controls.RadioGroupItem("Tahsil Edildi", "Tahsil Edilen"));
            radioDurum.Properties.Items.Add(new DevExpress.XtraEditors.Controls.RadioGroupItem("Karşılıksız", "Karşılıksız"));
            radioDurum.SelectedIndex = 0;

            new LabelControl { Text = "Vade:", Location = new Point(635, 13), Parent = pnlFilters };
            dtBaslangic = new DateEdit { Location = new Point(675, 10), Width = 95, Parent = pnlFilters };
            dtBaslangic.DateTime = new DateTime(DateTime.Today.Year, 1, 1);
            new LabelControl { Text = "-", Location = new Point(775, 13), Parent = pnlFilters };
            dtBitis = new DateEdit { Location = new Point(785, 10), Width = 95, Parent = pnlFilters };
            dtBitis.DateTime = new DateTime(DateTime.Today.Year, 12, 31);
            new SimpleButton { Text = "Getir", Location = new Point(886, 9), Size = new Size(55, 24), Parent = pnlFilters }.Click += (s, e) => ListeyiYukle();

            searchControl = new SearchControl { Location = new Point(948, 10), Width = 230, Parent = pnlFilters };

            pnlBottom = new PanelControl { Dock = DockStyle.Bottom, Height = 58, Parent = this };
            lblAltOzet = new LabelControl {
                Dock = DockStyle.Fill, AllowHtmlString = true, AutoSizeMode = LabelAutoSizeMode.Vertical,
                Padding = new Padding(10, 4, 10, 4), Parent = pnlBottom
            };
            lblAltOzet.Appearance.Font = new Font("Segoe UI", 8.75F);
            lblAltOzet.Appearance.Options.UseFont = true;
            lblAltOzet.Appearance.Options.UseTextOptions = true;
            lblAltOzet.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;

            gcCekler = new DevExpress.XtraGrid.GridControl { Dock = DockStyle.Fill, Parent = this };
            gcCekler.BringToFront();
            gvCekler = new DevExpress.XtraGrid.Views.Grid.GridView(gcCekler);
            gcCekler.MainView = gvCekler;
            searchControl.Client = gcCekler;

            gvCekler.OptionsBehavior.Editable = false;
            gvCekler.OptionsBehavior.ReadOnly = true;
            gvCekler.OptionsSelection.EnableAppearanceFocusedCell = false;
            gvCekler.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            gvCekler.OptionsView.ShowAutoFilterRow = true;
            gvCekler.OptionsView.ShowFooter = true;
            gvCekler.OptionsView.EnableAppearanceEvenRow = true;

            try
            {
                var res = DevExpress.Images.ImageResourceCache.Default;
                btnMusteriCekiEkle.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/add");
                btnMusteriCekiEkle.ImageOptions.SvgImageSize = new System.Drawing.Size(18, 18);
                btnFirmaCekiEkle.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/new");
                btnFirmaCekiEkle.ImageOptions.SvgImageSize = new System.Drawing.Size(18, 18);
                btnDuzenle.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/edit");
                btnDuzenle.ImageOptions.SvgImageSize = new System.Drawing.Size(18, 18);
                btnSil.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/delete");
                btnSil.ImageOptions.SvgImageSize = new System.Drawing.Size(18, 18);
                btnDurumDegistir.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/apply");
                btnDurumDegistir.ImageOptions.SvgImageSize = new System.Drawing.Size(18, 18);
                btnYazdir.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("print/print");
                btnYazdir.ImageOptions.SvgImageSize = new System.Drawing.Size(18, 18);
                btnExcel.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("export/exporttoxlsx");
                btnExcel.ImageOptions.SvgImageSize = new System.Drawing.Size(18, 18);
                btnYenile.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/refresh");
                btnYenile.ImageOptions.SvgImageSize = new System.Drawing.Size(18, 18);
                btnKapat.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/cancel");
                btnKapat.ImageOptions.SvgImageSize = new System.Drawing.Size(18, 18);
            }
            catch { }
        }
    }
}
