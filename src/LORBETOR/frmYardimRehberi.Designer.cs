using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace LORBETOR._4
{
    partial class frmYardimRehberi
    {
        private System.ComponentModel.IContainer components = null;
        private SplitContainerControl splitMain;
        private PanelControl pnlLeftNav;
        private PanelControl pnlRightView;
        private TextEdit txtSearch;
        private ListBoxControl lbKonular;
        private XtraScrollableControl pnlContentContainer;
        
        // Doc Header Panel items
        private LabelControl lblDocCategory;
        private LabelControl lblDocTitle;
        private LabelControl lblDocBadge;
        private LabelControl lblDocShortcut;
        private SimpleButton btnOpenModule;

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
            this.SuspendLayout();
            this.Text = "Kullanım Kılavuzu & Bilgi Bankası";
            this.ShowIcon = true;

            // SplitMain
            splitMain = new SplitContainerControl() { Dock = DockStyle.Fill, SplitterPosition = 270, FixedPanel = SplitFixedPanel.Panel1 };
            
            // Left Nav
            pnlLeftNav = new PanelControl() { Dock = DockStyle.Fill, Padding = new Padding(6) };
            txtSearch = new TextEdit() { Dock = DockStyle.Top, Height = 28 };
            txtSearch.Properties.NullValuePrompt = "🔍 Konu veya işlem ara...";
            txtSearch.EditValueChanged += (s, e) => FiltreleKonulari(txtSearch.Text);
            
            Panel separatorTop = new Panel() { Dock = DockStyle.Top, Height = 6, BackColor = Color.Transparent };

            lbKonular = new ListBoxControl() { Dock = DockStyle.Fill, ItemHeight = 32 };
            lbKonular.Appearance.Font = new Font("Segoe UI", 9f);
            lbKonular.SelectedIndexChanged += LbKonular_SelectedIndexChanged;
            
            pnlLeftNav.Controls.Add(lbKonular);
            pnlLeftNav.Controls.Add(separatorTop);
            pnlLeftNav.Controls.Add(txtSearch);
            splitMain.Panel1.Controls.Add(pnlLeftNav);

            // Right View
            pnlRightView = new PanelControl() { Dock = DockStyle.Fill, BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder };
            
            PanelControl pnlDocHeader = new PanelControl() { Dock = DockStyle.Top, Height = 56 };
            
            lblDocCategory = new LabelControl() { Text = "KATEGORİ", Font = new Font("Segoe UI", 7.5f, FontStyle.Bold), Location = new Point(14, 6) };
            lblDocTitle = new LabelControl() { Text = "Yardım Konusu Başlığı", Font = new Font("Segoe UI", 11f, FontStyle.Bold), Location = new Point(14, 20) };
            lblDocBadge = new LabelControl() { Text = "TEMEL MODÜL", Font = new Font("Segoe UI", 7.5f, FontStyle.Bold), Location = new Point(14, 38) };
            lblDocShortcut = new LabelControl() { Text = "Kısayol: F2", Font = new Font("Segoe UI", 7.5f, FontStyle.Bold), Location = new Point(130, 38) };

            btnOpenModule = new SimpleButton()
            {
                Text = "🚀 İlgili Modülü Aç",
                Size = new Size(135, 28),
                Anchor = AnchorStyles.Top | AnchorStyles.Right,
                Cursor = Cursors.Hand
            };
            btnOpenModule.Location = new Point(pnlDocHeader.Width - 150, 14);
            btnOpenModule.Appearance.Font = new Font("Segoe UI", 8f, FontStyle.Bold);
            btnOpenModule.Click += BtnOpenModule_Click;

            pnlDocHeader.Controls.Add(lblDocCategory);
            pnlDocHeader.Controls.Add(lblDocTitle);
            pnlDocHeader.Controls.Add(lblDocBadge);
            pnlDocHeader.Controls.Add(lblDocShortcut);
            pnlDocHeader.Controls.Add(btnOpenModule);

            pnlContentContainer = new XtraScrollableControl() { Dock = DockStyle.Fill, AutoScroll = true, Padding = new Padding(10) };
            pnlContentContainer.Resize += (s, e) =>
            {
                if (_isUpdatingLayout) return;
                try
                {
                    _isUpdatingLayout = true;
                    if (_seciliKonu != null)
                    {
                        GosterKonuDetay(_seciliKonu);
                    }
                }
                finally
                {
                    _isUpdatingLayout = false;
                }
            };
            pnlRightView.Controls.Add(pnlContentContainer);
            pnlRightView.Controls.Add(pnlDocHeader);

            splitMain.Panel2.Controls.Add(pnlRightView);
            this.Controls.Add(splitMain);
            this.ResumeLayout(false);
        }
    }
}
