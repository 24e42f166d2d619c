using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using System.Drawing;
using System.Windows.Forms;

namespace LORBETOR._4
{
    partial class frmDepoTransfer
    {
        private System.ComponentModel.IContainer components = null;

        // UI Nesneleri
        private DevExpress.XtraEditors.PanelControl pnlTop;
        private DevExpress.XtraEditors.ButtonEdit txtFisNo;
        private DevExpress.XtraEditors.DateEdit deTarih;
        private DevExpress.XtraEditors.SearchLookUpEdit sluKaynakDepo;
        private DevExpress.XtraEditors.SearchLookUpEdit sluHedefDepo;
        private DevExpress.XtraEditors.TextEdit txtBelgeNo;
        private DevExpress.XtraEditors.TextEdit txtAciklama;
        private DevExpress.XtraEditors.TextEdit txtBarkod;

        private DevExpress.XtraGrid.GridControl gcKalemler;
        private DevExpress.XtraGrid.Views.Grid.GridView gvKalemler;

        private DevExpress.XtraEditors.Repository.RepositoryItemSearchLookUpEdit repoStok;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repoMiktar;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repoBirimFiyat;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repoSil;

        private DevExpress.XtraEditors.PanelControl pnlBottom;
        private DevExpress.XtraEditors.LabelControl lblOzetKalem;
        private DevExpress.XtraEditors.LabelControl lblOzetMiktar;
        private DevExpress.XtraEditors.LabelControl lblOzetTutar;
        private DevExpress.XtraEditors.SimpleButton btnKaydet;
        private DevExpress.XtraEditors.SimpleButton btnKapat;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.Text = "Depo Transfer Fişi Girişi";
            this.Size = new System.Drawing.Size(1060, 680);
            this.MinimumSize = new System.Drawing.Size(880, 520);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.KeyPreview = true;
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmDepoTransfer_KeyDown);

            // 1. Üst Panel
            pnlTop = new DevExpress.XtraEditors.PanelControl
            {
                Dock = System.Windows.Forms.DockStyle.Top,
                Height = 135
            };

            // Fiş No
            var lblFisNo = new DevExpress.XtraEditors.LabelControl { Text = "Fiş No:", Location = new System.Drawing.Point(15, 15), Font = new System.Drawing.Font("Segoe UI", 9, System.Drawing.FontStyle.Bold) };
            txtFisNo = new DevExpress.XtraEditors.ButtonEdit { Location = new System.Drawing.Point(75, 12), Size = new System.Drawing.Size(160, 24) };
            txtFisNo.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 9);
            txtFisNo.Properties.Buttons.Clear();
            txtFisNo.Properties.Buttons.Add(new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Search) { ToolTip = "Fiş Bul" });
            txtFisNo.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.TxtFisNo_ButtonClick);

            // Tarih
            var lblTarih = new DevExpress.XtraEditors.LabelControl { Text = "Tarih:", Location = new System.Drawing.Point(245, 15), Font = new System.Drawing.Font("Segoe UI", 9, System.Drawing.FontStyle.Bold) };
            deTarih = new DevExpress.XtraEditors.DateEdit { Location = new System.Drawing.Point(290, 12), Size = new System.Drawing.Size(130, 24) };
            deTarih.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 9);
            deTarih.DateTime = System.DateTime.Now;

            // Belge No
            var lblBelgeNo = new DevExpress.XtraEditors.LabelControl { Text = "Belge / Sevk No:", Location = new System.Drawing.Point(440, 15), Font = new System.Drawing.Font("Segoe UI", 9, System.Drawing.FontStyle.Bold) };
            txtBelgeNo = new DevExpress.XtraEditors.TextEdit { Location = new System.Drawing.Point(545, 12), Size = new System.Drawing.Size(150, 24) };
            txtBelgeNo.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 9);

            // Kaynak Depo
            var lblKaynakDepo = new DevExpress.XtraEditors.LabelControl { Text = "Çıkış Deposu (Kaynak):", Location = new System.Drawing.Point(15, 48), Font = new System.Drawing.Font("Segoe UI", 9, System.Drawing.FontStyle.Bold), ForeColor = System.Drawing.Color.DarkRed };
            sluKaynakDepo = new DevExpress.XtraEditors.SearchLookUpEdit { Location = new System.Drawing.Point(160, 45), Size = new System.Drawing.Size(260, 24) };
            sluKaynakDepo.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 9);
            sluKaynakDepo.EditValueChanged += new System.EventHandler(this.SluKaynakDepo_EditValueChanged);

            // Hedef Depo
            var lblHedefDepo = new DevExpress.XtraEditors.LabelControl { Text = "Giriş Deposu (Hedef):", Location = new System.Drawing.Point(440, 48), Font = new System.Drawing.Font("Segoe UI", 9, System.Drawing.FontStyle.Bold), ForeColor = System.Drawing.Color.DarkGreen };
            sluHedefDepo = new DevExpress.XtraEditors.SearchLookUpEdit { Location = new System.Drawing.Point(585, 45), Size = new System.Drawing.Size(260, 24) };
            sluHedefDepo.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 9);

            // Açıklama
            var lblAciklama = new DevExpress.XtraEditors.LabelControl { Text = "Açıklama:", Location = new System.Drawing.Point(15, 82), Font = new System.Drawing.Font("Segoe UI", 9, System.Drawing.FontStyle.Bold) };
            txtAciklama = new DevExpress.XtraEditors.TextEdit { Location = new System.Drawing.Point(75, 79), Size = new System.Drawing.Size(345, 24) };
            txtAciklama.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 9);

            // Barkod
            var lblBarkod = new DevExpress.XtraEditors.LabelControl { Text = "Hızlı Barkod / Ara:", Location = new System.Drawing.Point(440, 82), Font = new System.Drawing.Font("Segoe UI", 9, System.Drawing.FontStyle.Bold), ForeColor = System.Drawing.Color.DodgerBlue };
            txtBarkod = new DevExpress.XtraEditors.TextEdit { Location = new System.Drawing.Point(560, 79), Size = new System.Drawing.Size(285, 24) };
            txtBarkod.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 9, System.Drawing.FontStyle.Bold);
            txtBarkod.Properties.NullValuePrompt = "Barkod okutun veya yazıp Enter'a basın...";
            txtBarkod.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TxtBarkod_KeyDown);

            pnlTop.Controls.AddRange(new System.Windows.Forms.Control[] {
                lblFisNo, txtFisNo, lblTarih, deTarih, lblBelgeNo, txtBelgeNo,
                lblKaynakDepo, sluKaynakDepo, lblHedefDepo, sluHedefDepo,
                lblAciklama, txtAciklama, lblBarkod, txtBarkod
            });

            // 2. Alt Panel
            pnlBottom = new DevExpress.XtraEditors.PanelControl
            {
                Dock = System.Windows.Forms.DockStyle.Bottom,
                Height = 58
            };

            lblOzetKalem = new DevExpress.XtraEditors.LabelControl { Text = "Kalem Sayısı: 0", Location = new System.Drawing.Point(20, 20), Font = new System.Drawing.Font("Segoe UI", 9.5f, System.Drawing.FontStyle.Bold), ForeColor = System.Drawing.Color.DarkSlateGray };
            lblOzetMiktar = new DevExpress.XtraEditors.LabelControl { Text = "Toplam Miktar: 0,00", Location = new System.Drawing.Point(160, 20), Font = new System.Drawing.Font("Segoe UI", 9.5f, System.Drawing.FontStyle.Bold), ForeColor = System.Drawing.Color.DarkSlateGray };
            lblOzetTutar = new DevExpress.XtraEditors.LabelControl { Text = "Genel Toplam: 0,00 TL", Location = new System.Drawing.Point(340, 20), Font = new System.Drawing.Font("Segoe UI", 10.5f, System.Drawing.FontStyle.Bold), ForeColor = System.Drawing.Color.Navy };

            btnKaydet = new DevExpress.XtraEditors.SimpleButton { Text = "Fiş Bitti (F2)", Dock = System.Windows.Forms.DockStyle.Right, Width = 140 };
            btnKaydet.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5f, System.Drawing.FontStyle.Bold);
            try { btnKaydet.ImageOptions.SvgImage = LORBETOR._4.MenuIconHelper.GetSvgImage("actions/check"); } catch { }
            btnKaydet.Click += (s, e) => FisBittiIslemi();

            btnKapat = new DevExpress.XtraEditors.SimpleButton { Text = "Kapat (Esc)", Dock = System.Windows.Forms.DockStyle.Right, Width = 115 };
            btnKapat.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5f);
            try { btnKapat.ImageOptions.SvgImage = LORBETOR._4.MenuIconHelper.GetSvgImage("actions/close"); } catch { }
            btnKapat.Click += (s, e) => this.Close();

            pnlBottom.Controls.AddRange(new System.Windows.Forms.Control[] { lblOzetKalem, lblOzetMiktar, lblOzetTutar, btnKaydet, btnKapat });

            // 3. Grid
            gcKalemler = new DevExpress.XtraGrid.GridControl { Dock = System.Windows.Forms.DockStyle.Fill };
            gvKalemler = new DevExpress.XtraGrid.Views.Grid.GridView(gcKalemler);
            gcKalemler.MainView = gvKalemler;

            gvKalemler.OptionsView.ShowGroupPanel = false;
            gvKalemler.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            gvKalemler.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            gvKalemler.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            gvKalemler.Appearance.HeaderPanel.Font = new System.Drawing.Font("Segoe UI", 9.5f, System.Drawing.FontStyle.Bold);
            gvKalemler.Appearance.Row.Font = new System.Drawing.Font("Segoe UI", 9.5f);
            gvKalemler.RowHeight = 28;

            this.Controls.Add(gcKalemler);
            this.Controls.Add(pnlBottom);
            this.Controls.Add(pnlTop);
        }

        #endregion
    }
}
