using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace LORBETOR._4
{
    public partial class frmKlavyeKisayollari : XtraForm
    {
        private System.ComponentModel.IContainer components = null;
        private PanelControl pnlHeader;
        private XtraScrollableControl pnlBody;
        private TextEdit txtSearch;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Text = "Klavye Kısayolları Rehberi";
            this.ShowIcon = true;

            // Üst Kısım: Arama Kutusu
            pnlHeader = new PanelControl { Dock = DockStyle.Top, Height = 56 };
            var lblTitle = new LabelControl
            {
                Text = "⌨️ Klavye Kısayolları & Hızlı Tuşlar",
                Font = new Font("Segoe UI", 11.5f, FontStyle.Bold),
                Location = new Point(14, 8)
            };
            var lblDesc = new LabelControl
            {
                Text = "Fareye dokunmadan en hızlı şekilde ticari işlem yapabilmeniz için optimize edilmiş tuş kombinasyonları.",
                Font = new Font("Segoe UI", 8.5f, FontStyle.Regular),
                Location = new Point(16, 30)
            };

            txtSearch = new TextEdit
            {
                Size = new Size(240, 26),
                Anchor = AnchorStyles.Top | AnchorStyles.Right
            };
            txtSearch.Location = new Point(pnlHeader.Width - 256, 14);
            txtSearch.Properties.NullValuePrompt = "🔍 Kısayol veya işlem ara...";
            txtSearch.EditValueChanged += (s, e) => FiltreleKisayollari(txtSearch.Text);

            pnlHeader.Controls.Add(lblTitle);
            pnlHeader.Controls.Add(lblDesc);
            pnlHeader.Controls.Add(txtSearch);

            // Orta Gövde: Kısayollar Izgarası
            pnlBody = new XtraScrollableControl
            {
                Dock = DockStyle.Fill,
                AutoScroll = true,
                Padding = new Padding(10)
            };
            pnlBody.Resize += (s, e) => FiltreleKisayollari(txtSearch.Text);

            this.Controls.Add(pnlBody);
            this.Controls.Add(pnlHeader);
            this.ResumeLayout(false);
        }
    }
}
