namespace LORBETOR._4
{
    partial class frmStokSecimDialog
    {
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.PanelControl pnlUst;
        private DevExpress.XtraEditors.SearchControl searchControl;
        private DevExpress.XtraEditors.LabelControl lblBilgi;
        private DevExpress.XtraEditors.LabelControl lblAdet;
        private DevExpress.XtraEditors.SpinEdit spnVarsayilanAdet;
        private DevExpress.XtraGrid.GridControl gcStoklar;
        private DevExpress.XtraGrid.Views.Grid.GridView gvStoklar;
        private DevExpress.XtraEditors.PanelControl pnlAlt;
        private DevExpress.XtraEditors.SimpleButton btnSec;
        private DevExpress.XtraEditors.SimpleButton btnKapat;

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
            pnlUst = new DevExpress.XtraEditors.PanelControl();
            searchControl = new DevExpress.XtraEditors.SearchControl();
            lblBilgi = new DevExpress.XtraEditors.LabelControl();
            lblAdet = new DevExpress.XtraEditors.LabelControl();
            spnVarsayilanAdet = new DevExpress.XtraEditors.SpinEdit();
            gcStoklar = new DevExpress.XtraGrid.GridControl();
            gvStoklar = new DevExpress.XtraGrid.Views.Grid.GridView();
            pnlAlt = new DevExpress.XtraEditors.PanelControl();
            btnSec = new DevExpress.XtraEditors.SimpleButton();
            btnKapat = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)pnlUst).BeginInit();
            pnlUst.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)searchControl.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)spnVarsayilanAdet.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gcStoklar).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gvStoklar).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pnlAlt).BeginInit();
            pnlAlt.SuspendLayout();
            this.SuspendLayout();

            // pnlUst
            pnlUst.Dock = System.Windows.Forms.DockStyle.Top;
            pnlUst.Height = 55;
            pnlUst.Controls.Add(lblBilgi);
            pnlUst.Controls.Add(searchControl);
            pnlUst.Controls.Add(lblAdet);
            pnlUst.Controls.Add(spnVarsayilanAdet);

            // lblBilgi
            lblBilgi.Text = "Ürün Ara:";
            lblBilgi.Font = new System.Drawing.Font("Segoe UI", 9f, System.Drawing.FontStyle.Bold);
            lblBilgi.Location = new System.Drawing.Point(14, 18);

            // searchControl
            searchControl.Client = gcStoklar;
            searchControl.Location = new System.Drawing.Point(80, 15);
            searchControl.Size = new System.Drawing.Size(350, 26);
            searchControl.Properties.NullValuePrompt = "Ürün adı, barkod veya stok kodu yazın...";

            // lblAdet
            lblAdet.Text = "Basım Adedi:";
            lblAdet.Font = new System.Drawing.Font("Segoe UI", 9f);
            lblAdet.Location = new System.Drawing.Point(450, 18);

            // spnVarsayilanAdet
            spnVarsayilanAdet.Location = new System.Drawing.Point(530, 15);
            spnVarsayilanAdet.Size = new System.Drawing.Size(80, 26);
            spnVarsayilanAdet.Properties.MinValue = 1m;
            spnVarsayilanAdet.Properties.MaxValue = 9999m;
            spnVarsayilanAdet.EditValue = 1;

            // gcStoklar
            gcStoklar.Dock = System.Windows.Forms.DockStyle.Fill;
            gcStoklar.MainView = gvStoklar;

            // gvStoklar
            gvStoklar.Name = "gvStoklar";
            gvStoklar.GridControl = gcStoklar;
            gvStoklar.OptionsView.ShowGroupPanel = false;
            gvStoklar.OptionsBehavior.Editable = false;
            gvStoklar.OptionsSelection.MultiSelect = true;
            gvStoklar.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CheckBoxRowSelect;
            gvStoklar.RowHeight = 26;
            gvStoklar.Appearance.HeaderPanel.Font = new System.Drawing.Font("Segoe UI", 9f, System.Drawing.FontStyle.Bold);
            gvStoklar.Appearance.Row.Font = new System.Drawing.Font("Segoe UI", 9f);
            gvStoklar.DoubleClick += (s, e) => SeciliSatirlariAktar();

            // pnlAlt
            pnlAlt.Dock = System.Windows.Forms.DockStyle.Bottom;
            pnlAlt.Height = 50;
            pnlAlt.Controls.Add(btnSec);
            pnlAlt.Controls.Add(btnKapat);

            _ = DevExpress.Images.ImageResourceCache.Default;

            // btnSec
            btnSec.Text = "Seçilenleri Listeye Ekle [Enter]";
            btnSec.Dock = System.Windows.Forms.DockStyle.Left;
            btnSec.Width = 220;
            btnSec.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5f, System.Drawing.FontStyle.Bold);
            btnSec.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/apply");
            btnSec.ImageOptions.SvgImageSize = new System.Drawing.Size(18, 18);
            btnSec.Click += (s, e) => SeciliSatirlariAktar();

            // btnKapat
            btnKapat.Text = "Kapat [ESC]";
            btnKapat.Dock = System.Windows.Forms.DockStyle.Right;
            btnKapat.Width = 110;
            btnKapat.Appearance.Font = new System.Drawing.Font("Segoe UI", 9f);
            btnKapat.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/cancel");
            btnKapat.ImageOptions.SvgImageSize = new System.Drawing.Size(18, 18);
            btnKapat.Click += (s, e) =>
            {
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                this.Close();
            };

            // frmStokSecimDialog
            this.Name = "frmStokSecimDialog";
            this.ClientSize = new System.Drawing.Size(880, 520);
            this.Controls.Add(gcStoklar);
            this.Controls.Add(pnlUst);
            this.Controls.Add(pnlAlt);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Stok Listesinden Ürün Seçimi";
            this.KeyPreview = true;
            this.KeyDown += (s, e) =>
            {
                if (e.KeyCode == System.Windows.Forms.Keys.Escape)
                {
                    this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                    this.Close();
                    return;
                }
                if (e.KeyCode == System.Windows.Forms.Keys.Enter && !searchControl.IsEditorActive)
                {
                    SeciliSatirlariAktar();
                }
            };
            this.Load += new System.EventHandler(FrmStokSecimDialog_Load);

            ((System.ComponentModel.ISupportInitialize)pnlUst).EndInit();
            pnlUst.ResumeLayout(false);
            pnlUst.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)searchControl.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)spnVarsayilanAdet.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)gcStoklar).EndInit();
            ((System.ComponentModel.ISupportInitialize)gvStoklar).EndInit();
            ((System.ComponentModel.ISupportInitialize)pnlAlt).EndInit();
            pnlAlt.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
