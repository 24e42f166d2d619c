using System;

namespace LORBETOR._4
{
    public partial class frmDetayAktarimSecenekleri : DevExpress.XtraEditors.XtraForm
    {
        public enum AktarimSecenegi
        {
            BirlestirYeniFiyat = 0,
            BirlestirEskiFiyatKoru = 1,
            AyriSatirEkle = 2
        }

        public AktarimSecenegi SecilenAktarim { get; private set; } = AktarimSecenegi.AyriSatirEkle;

        public frmDetayAktarimSecenekleri()
        {
            InitializeComponent();
        }

        private void BtnTamam_Click(object sender, EventArgs e)
        {
            SecilenAktarim = (AktarimSecenegi)rgSecenekler.EditValue;
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        private void BtnIptal_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }
    }
}
