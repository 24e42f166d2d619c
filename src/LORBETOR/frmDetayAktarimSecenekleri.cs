/*
 * Builds the dialog: a label, a radio group whose item values are AktarimSecenegi members,
 * defaulting to AyriSatirEkle, and OK/Cancel buttons wired to their click handlers.
 */
using System.ComponentModel;
using DevExpress.XtraEditors;

namespace LORBETOR._4
{
    partial class frmDetayAktarimSecenekleri
    {
        private IContainer components = null;

        private RadioGroup rgSecenekler;
        private LabelControl lblSoru;
        private SimpleButton btnTamam;
        private SimpleButton btnIptal;

        protected override void Dispose(bool disposing)
        {
            // Frees container-held components only on explicit disposal.
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        #region ARAYÜZ TASARIMI

        private void InitializeComponent()
        {
            lblSoru = new LabelControl();
            rgSecenekler = new RadioGroup();
            btnTamam = new SimpleButton();
            btnIptal = new SimpleButton();
            ((ISupportInitialize)rgSecenekler.Properties).BeginInit();
            SuspendLayout();

            // lblSoru
            lblSoru.Text = "Çağrılan fişteki ürünler mevcut listenizde zaten varsa nasıl bir işlem yapılsın?";
            lblSoru.Location = new System.Drawing.Point(20, 20);
            lblSoru.AutoSizeMode = LabelAutoSizeMode.Vertical;
            lblSoru.Width = 340;

            // rgSecenekler
            rgSecenekler.Location = new System.Drawing.Point(20, 60);
            rgSecenekler.Size = new System.Drawing.Size(340, 90);
            rgSecenekler.Properties.Items.Add(new DevExpress.XtraEditors.Controls.RadioGroupItem(AktarimSecenegi.AyriSatirEkle, "Birleştirme, Ayrı Satır Olarak Ekle (Önerilen)"));
            rgSecenekler.Properties.Items.Add(new DevExpress.XtraEditors.Controls.RadioGroupItem(AktarimSecenegi.BirlestirYeniFiyat, "Miktarı Topla, Fiyat/KDV'yi Çağrılan Fişten Güncelle"));
            rgSecenekler.Properties.Items.Add(new DevExpress.XtraEditors.Controls.RadioGroupItem(AktarimSecenegi.BirlestirEskiFiyatKoru, "Miktarı Topla, Fiyat/KDV'yi Mevcut Listeden Koru"));
            rgSecenekler.EditValue = AktarimSecenegi.AyriSatirEkle;

            // btnTamam
            btnTamam.Text = "Tamam";
            btnTamam.Location = new System.Drawing.Point(260, 170);
            btnTamam.Size = new System.Drawing.Size(100, 30);
            btnTamam.Click += BtnTamam_Click;

            // btnIptal
            btnIptal.Text = "İptal";
            btnIptal.Location = new System.Drawing.Point(150, 170);
            btnIptal.Size = new System.Drawing.Size(100, 30);
            btnIptal.Click += BtnIptal_Click;

            // Ana Form
            ClientSize = new System.Drawing.Size(400, 250);
            Controls.Add(lblSoru);
            Controls.Add(rgSecenekler);
            Controls.Add(btnTamam);
            Controls.Add(btnIptal);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Detay Aktarım Seçenekleri";
            ((ISupportInitialize)rgSecenekler.Properties).EndInit();
            ResumeLayout(false);
        }
        #endregion
    }
}
