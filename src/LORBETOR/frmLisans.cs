/*
 * Shows this computer's machine code and lets the user either activate with a license key or start
 * a trial, then hands off to the login form. The constructor fills in the machine code and wires
 * the handlers. On load, when the first item of the license status tuple is false, the subtitle is
 * rewritten to warn about a clock set backwards or a used-up trial. Each successful path hides
 * this form and shows a new frmLogin, while closing this form exits the whole application.
 */
using System;
using DevExpress.Utils;
using DevExpress.XtraEditors;

namespace LORBETOR._4
{
    public partial class frmLisans : XtraForm
    {
        public frmLisans()
        {
            InitializeComponent();
            // The key check later receives this displayed value together with the entered key, so
            // activation is checked against the code shown here.
            txtMakineKodu.Text = LisansManager.DonanimIDGetir();
            btnAktiflestir.Click += BtnAktiflestir_Click;
            btnDemo.Click += BtnDemo_Click;
            Load += FrmLisans_Load;
        }

        private void FrmLisans_Load(object sender, EventArgs e)
        {
            var lisansDurumu = LisansManager.LisansDurumunuGetir();
            if (!lisansDurumu.Item1)
            {
                // The clock check runs first, so its warning wins over the expired-trial message
                // when both apply; if neither holds, the designer's default subtitle stays.
                if (LisansManager.SaatGeriAlinmisMi(null))
                {
                    lblSub.Text = "UYARI: Sistem Saati Geri Alınmış! Lütfen Tarih/Saati Düzeltiniz.";
                    lblSub.Appearance.ForeColor = System.Drawing.Color.Red;
                }
                else if (LisansManager.DenemeSuresiDahaOnceKullanildiMi())
                {
                    lblSub.Text = "14 Günlük Deneme Süreniz Sona Ermiştir. Lisans Anahtarınızı Giriniz:";
                    lblSub.Appearance.ForeColor = System.Drawing.Color.OrangeRed;
                }
            }
        }

        private void BtnAktiflestir_Click(object sender, EventArgs e)
        {
            // Trimming lets a key pasted with surrounding spaces still match, and makes a
            // whitespace-only entry count as empty.
            string girilenLisans = txtLisans.Text.Trim();
            if (string.IsNullOrEmpty(girilenLisans))
            {
                XtraMessageBox.Show("Lütfen lisans anahtarınızı girin.", "Uyarı", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return;
            }

            // A null result rejects the key; a non-null one is written out and supplies the plan
            // name and end date for the success message.
            var lisans = LisansManager.SabitLisansKontrolEt(girilenLisans, txtMakineKodu.Text);
            if (lisans != null)
            {
                LisansManager.LisansDosyasiOlustur(lisans);
                XtraMessageBox.Show($"Lisans başarıyla aktifleştirildi!\n\nPaket: {lisans.PlanAdi}\nBitiş: {lisans.BitisTarihi:dd.MM.yyyy}", "Başarılı", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                // The form is hidden rather than closed, because closing runs OnFormClosed, which
                // exits the application and would take the new login form down with it.
                Hide();
                new frmLogin().Show();
            }
            else
            {
                XtraMessageBox.Show("Geçersiz lisans anahtarı. Lütfen tekrar deneyin.", "Hata", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        private void BtnDemo_Click(object sender, EventArgs e)
        {
            var lisansDurumu = LisansManager.LisansDurumunuGetir();
            // An already active status skips starting a trial; Item5 is shown as the remaining
            // days and Item4 as the end date.
            if (lisansDurumu.Item1)
            {
                XtraMessageBox.Show($"14 Günlük Deneme Sürümünüz aktif!\n\nKalan Süre: {lisansDurumu.Item5} Gün ({lisansDurumu.Item4:dd.MM.yyyy})", "Bilgi", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                Hide();
                new frmLogin().Show();
                return;
            }

            // The order matters: the clock check, then the earlier-trial check, and the trial
            // starts only when both pass, so a used trial cannot be restarted from this button.
            if (LisansManager.SaatGeriAlinmisMi(null))
            {
                XtraMessageBox.Show("Sistem saati geri alınmış olarak tespit edildi! Lütfen bilgisayarınızın tarih ve saatini güncelleyiniz.", "Uyarı", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return;
            }

            if (LisansManager.DenemeSuresiDahaOnceKullanildiMi())
            {
                XtraMessageBox.Show("Bu bilgisayarda 14 günlük deneme süresi daha önce kullanılmış ve sona ermiştir.\n\nKullanıma devam etmek için lütfen lisans anahtarı giriniz veya KARAYEL BİLİŞİM ile iletişime geçiniz.", "Deneme Süresi Doldu", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return;
            }

            LisansManager.DenemeSurumunuKontrolEtVeBaslat();
            XtraMessageBox.Show("14 Günlük Deneme sürümü başarıyla başlatıldı!", "Başarılı", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            Hide();
            new frmLogin().Show();
        }

        protected override void OnFormClosed(System.Windows.Forms.FormClosedEventArgs e)
        {
            // Closing this window ends the whole program, not just this form; the success paths
            // hide it instead so that this does not run.
            System.Windows.Forms.Application.Exit();
        }
    }
}
