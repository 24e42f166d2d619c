/*
 * A fixed-size dialog offers three payment methods in a radio group, preselects one from a default
 * string, and exposes the chosen item's value once OK is clicked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LORBETOR._4
{
    public class frmTahsilatPopup : DevExpress.XtraEditors.XtraForm
    {
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.RadioGroup rgYontem;
        private DevExpress.XtraEditors.SimpleButton btnTamam;
        private DevExpress.XtraEditors.SimpleButton btnIptal;

        public string SecilenYontem { get; private set; } = "";

        public frmTahsilatPopup(string varsayilan = "")
        {
            InitializeComponent();
            // Matching is by substring, so "Kredi Kartı" selects index 1; any text matching
            // neither keeps index 0 from InitializeComponent.
            if (varsayilan.Contains("Kredi")) rgYontem.SelectedIndex = 1;
            else if (varsayilan.Contains("Haval")) rgYontem.SelectedIndex = 2;
            
            // SecilenYontem is set only here, so it stays empty when the user cancels.
            btnTamam.Click += (s, e) => {
                if (rgYontem.SelectedIndex >= 0)
                {
                    SecilenYontem = rgYontem.Properties.Items[rgYontem.SelectedIndex].Value.ToString();
                }
            };
        }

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
            this.Text = "Tahsilat Yöntemi";
            this.Size = new System.Drawing.Size(300, 200);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;

            this.rgYontem = new DevExpress.XtraEditors.RadioGroup();
            this.rgYontem.Properties.Items.Add(new DevExpress.XtraEditors.Controls.RadioGroupItem("Nakit", "Nakit"));
            this.rgYontem.Properties.Items.Add(new DevExpress.XtraEditors.Controls.RadioGroupItem("Kredi Kartı", "Kredi Kartı"));
            this.rgYontem.Properties.Items.Add(new DevExpress.XtraEditors.Controls.RadioGroupItem("Havale/EFT", "Havale/EFT"));
            this.rgYontem.Dock = DockStyle.Top;
            this.rgYontem.Height = 100;
            this.rgYontem.SelectedIndex = 0;

            this.btnTamam = new DevExpress.XtraEditors.SimpleButton() { Text = "Tamam", DialogResult = DialogResult.OK, Bounds = new Rectangle(40, 110, 100, 30) };
            this.btnIptal = new DevExpress.XtraEditors.SimpleButton() { Text = "İptal", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(150, 110, 100, 30) };

            this.Controls.Add(this.rgYontem);
            this.Controls.Add(this.btnTamam);
            this.Controls.Add(this.btnIptal);
        }
    }
}
