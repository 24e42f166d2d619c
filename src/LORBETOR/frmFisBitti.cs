using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace LORBETOR._4
{
    /// <summary>
    /// The "receipt finished" dialog of the receipt and depot-transfer screens: it shows the totals
    /// and offers each way of finishing (FisBittiSonuc). A choice closes it with OK and sets Sonuc;
    /// closing it any other way leaves Sonuc at Iptal. Whether the receipt screen itself is modal
    /// (modal) matters only to that screen, which closes itself after the save.
    /// </summary>
    public class frmFisBitti : XtraForm
    {
        public FisBittiSonuc Sonuc { get; private set; } = FisBittiSonuc.Iptal;

        public frmFisBitti(decimal toplamMiktar, decimal araToplam, decimal kdv, decimal iskonto, decimal genelToplam, string fisTuru, bool modal)
        {
            Text = $"Fiş Bitti — {fisTuru}";
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            KeyPreview = true;
            ClientSize = new Size(420, 400);

            int y = 16;
            void Satir(string baslik, string deger, bool vurgulu = false)
            {
                var font = new Font("Tahoma", vurgulu ? 12f : 10f, vurgulu ? FontStyle.Bold : FontStyle.Regular);
                Controls.Add(new LabelControl { Text = baslik, Location = new Point(24, y), Appearance = { Font = font } });
                Controls.Add(new LabelControl { Text = deger, Location = new Point(220, y), Appearance = { Font = font, ForeColor = vurgulu ? Color.DarkGreen : Color.Black } });
                y += vurgulu ? 30 : 24;
            }
            Satir("Toplam Miktar:", toplamMiktar.ToString("N2"));
            Satir("Ara Toplam:", araToplam.ToString("N2") + " TL");
            Satir("KDV:", kdv.ToString("N2") + " TL");
            Satir("İskonto:", iskonto.ToString("N2") + " TL");
            Satir("Genel Toplam:", genelToplam.ToString("N2") + " TL", true);
            y += 8;

            Buton("💾 Kaydet [Enter]", FisBittiSonuc.Kaydet);
            Buton("🖨 Kaydet ve Önizle", FisBittiSonuc.KaydetVeOnizle);
            Buton("🧾 Kaydet, Önizle ve Yeni Fiş", FisBittiSonuc.KaydetOnizleVeYeniFis);
            Buton("📤 Kaydet ve e-Belge Gönder", FisBittiSonuc.KaydetVeEBelgeGonder);
            var btnVazgec = new SimpleButton { Text = "Vazgeç [Esc]", Location = new Point(24, y), Size = new Size(372, 30), DialogResult = DialogResult.Cancel };
            Controls.Add(btnVazgec);
            CancelButton = btnVazgec;
            ClientSize = new Size(420, y + 46);

            void Buton(string metin, FisBittiSonuc secim)
            {
                var btn = new SimpleButton { Text = metin, Location = new Point(24, y), Size = new Size(372, 34) };
                btn.Click += (s, e) => Sec(secim);
                Controls.Add(btn);
                y += 40;
            }

            KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter) { Sec(FisBittiSonuc.Kaydet); e.Handled = true; }
            };
        }

        private void Sec(FisBittiSonuc secim)
        {
            Sonuc = secim;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
