/*
 * Shows a licensing window with three areas: a top bar holding the machine code and the current
 * license status, a center row of five package cards, and a bottom bar for entering a license key.
 * The constructor builds all controls first and then fills the status area from LisansManager and
 * LisansPolitikasi. Each card's order button and the bottom WhatsApp button read the machine code
 * from lblHwid when clicked and open a wa.me link through the shell. When a key activates, the
 * license cache is cleared, mobile API users are invalidated, permissions are reapplied on each
 * open AnaForm and the status text is reloaded.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace LORBETOR._4
{
    /// <summary>
    /// Lisans & Paket Yönetimi Ana Ekranı
    /// </summary>
    public class frmLisansVePaketler : XtraForm
    {
        private System.ComponentModel.IContainer components;
        private PanelControl pnlTopBar;
        private XtraScrollableControl pnlCenterWrapper;
        private TableLayoutPanel tblPackages;
        private PanelControl pnlBottomBar;
        /// <summary>
        /// Holds the machine code. The purchase buttons read it when clicked, so they pick up any
        /// value YukleLisansBilgileri writes later.
        /// </summary>
        private LabelControl lblHwid;
        private LabelControl lblStatusText;
        private TextEdit txtLisansAnahtari;
        private SimpleButton btnEtkinlestir;
        private SimpleButton btnKopyalaHwid;

        public frmLisansVePaketler()
        {
            // Must run first, because YukleLisansBilgileri writes to lblHwid, lblStatusText and
            // btnKopyalaHwid, which are created here.
            InitializeComponent();
            YukleLisansBilgileri();
        }

        #region Dinamik Merkez Kart Oluşturma

        private void OlusturPaketKartlari()
        {
            // Removes any existing cards so that calling this again does not leave duplicate cards
            // in the table.
            tblPackages.Controls.Clear();

            // Array position i becomes column i of the five 20% columns set up in
            // InitializeComponent, so the cards appear left to right in this order.
            var paketler = new[]
            {
                new { Ad = "1 Aylık Paket", Fiyat = "1.200 TL", Periyot = "1 Ay Kullanım", Rozet = "BAŞLANGIÇ",
                      Ozellikler = new[] { "Max 1 Aktif Kullanıcı Sınırı", "Cari Hesap & Veresiye Takibi", "Borç / Alacak / Tahsilat Girişi", "Hareket Düzenle / Sil & Not Ekle", "Ekstre & Dekont Yazdırma / Dışa Aktar", "Yerel Veritabanı Yedekleme & Geri Yükle", "Standart E-Posta & Destek" } },
                new { Ad = "3 Aylık Paket", Fiyat = "4.000 TL", Periyot = "3 Ay Kullanım", Rozet = "ESNAF",
                      Ozellikler = new[] { "Tüm 1 Aylık Başlangıç Özellikleri", "Max 2 Aktif Kullanıcı Sınırı (1 Depo)", "Stok Kartları & Satış / Alış Fişleri", "Günlük Kasa & Dokunmatik Hızlı Satış [F10]", "Gün Sonu Z Raporu & Çek / Senet Yönetimi", "WhatsApp Bakiye/Ekstre & Mutabakat Mektubu", "Tahsilat Günü [F4] / Plan [F5] / Kırmızı Liste / İskonto", "Finansal Dashboard & Barkod Etiket Basımı" } },
                new { Ad = "6 Aylık Paket", Fiyat = "6.000 TL", Periyot = "6 Ay Kullanım", Rozet = "AVANTAJLI",
                      Ozellikler = new[] { "Tüm 3 Aylık Esnaf Özellikleri", "Max 3 Aktif Kullanıcı & Sınırsız Depo", "Çoklu Depo & Depolar Arası Transfer Fişi", "Depo Sayım Fişi & Toplu Fiyat Güncelleme", "Veri Ambarı & Gelişmiş Raporlar (71 Rapor)", "Stok & Cari Birleştirme Araçları", "Sistem Güvenlik Logları & Öncelikli Destek" } },
                new { Ad = "Pro ERP (1 Yıllık)", Fiyat = "10.000 TL", Periyot = "1 Yıl Kullanım", Rozet = "⭐ EN POPÜLER",
                      Ozellikler = new[] { "Tüm 6 Aylık Avantajlı Özellikler Dahil", "Max 5 Aktif Kullanıcı Desteği", "Fiziki POS Cihazı Entegrasyonu (COM / BT / Wi-Fi)", "Cari POS Tahsilat / Ödeme [F6] & Sağ Tık POS", "GİB e-Fatura / e-Arşiv / e-İrsaliye", "Masaüstü Yapay Zeka Asistanı & Patron WhatsApp Z", "SQL Script Konsolu & Ücretsiz Güncellemeler" } },
                new { Ad = "Sınırsız VIP", Fiyat = "40.000 TL", Periyot = "Ömür Boyu (Limitsiz)", Rozet = "👑 ÖMÜR BOYU",
                      Ozellikler = new[] { "SÜRE SINIRI YOK - KALICI LİSANS", "Sınırsız Aktif Kullanıcı & Sınırsız Depo", "Tüm Pro ERP Modülleri Dahil", "Mobil Saha PWA (saha.ornek-yazilim.example)", "Ofis Mobil Saha Sekmesi (Sipariş / Teklif / Yükleme)", "Mobil Sayım, Transfer & Plasiyer Mutabakatı", "Patron Canlı Mobil Özeti & Sahaya Mesaj/Görev", "7/24 VIP Telefon, Uzak & Yerinde Kurulum Desteği" } }
            };

            for (int i = 0; i < paketler.Length; i++)
            {
                // Declared inside the loop, so each click handler below captures its own package
                // rather than the last one.
                var p = paketler[i];

                // Paket kartı çerçevesi (GroupControl)
                var pnlCard = new GroupControl
                {
                    Text = p.Rozet + " | " + p.Ad,
                    Dock = DockStyle.Fill,
                    Margin = new Padding(4)
                };

                // Fiyat Kapsayıcısı (PanelControl)
                var pnlPrice = new PanelControl
                {
                    Dock = DockStyle.Top,
                    Height = 48,
                    BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder
                };

                // The price and the period are placed at fixed offsets (y 4 and y 28) so that both
                // fit inside the 48-pixel-high price panel.
                var lblFiyat = new LabelControl
                {
                    Text = p.Fiyat,
                    Font = new Font("Segoe UI", 13.5f, FontStyle.Bold),
                    Location = new Point(4, 4)
                };

                var lblPeriyot = new LabelControl
                {
                    Text = p.Periyot,
                    Font = new Font("Segoe UI", 7.5f, FontStyle.Regular),
                    Location = new Point(6, 28)
                };

                pnlPrice.Controls.Add(lblFiyat);
                pnlPrice.Controls.Add(lblPeriyot);

                // Sipariş butonu
                var btnSatinAl = new SimpleButton
                {
                    Text = "Hemen Sipariş Ver",
                    Dock = DockStyle.Bottom,
                    Height = 28,
                    Cursor = Cursors.Hand
                };
                btnSatinAl.Appearance.Font = new Font("Segoe UI", 8f, FontStyle.Bold);
                btnSatinAl.Click += (s, e) =>
                {
                    try
                    {
                        string hwid = lblHwid.Text;
                        // Name, price and machine code are passed through Uri.EscapeDataString
                        // because names such as "Pro ERP (1 Yıllık)" contain spaces, parentheses
                        // and non-ASCII letters. Without this they would break the query text.
                        string teklifUrl = $"https://wa.me/905550000000?text=Merhaba,%20MELLATEC%20YAZILIM%20VELRELOR%20{Uri.EscapeDataString(p.Ad)}%20({Uri.EscapeDataString(p.Fiyat)})%20lisansi%20satin%20almak%20istiyorum.%20Makine%20Kodu:%20{Uri.EscapeDataString(hwid)}";
                        // UseShellExecute true hands the URL to the system's default handler; any
                        // exception from launching it is discarded without a message.
                        System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(teklifUrl) { UseShellExecute = true });
                    }
                    catch { }
                };

                // Kart içi özellik kapsayıcısı (XtraScrollableControl)
                var pnlFeatures = new XtraScrollableControl
                {
                    Dock = DockStyle.Fill,
                    AutoScroll = true,
                    Padding = new Padding(4)
                };

                // Re-stacks the feature labels whenever the panel is resized, because their
                // heights change as the text rewraps. With a ClientSize width of 200, innerW is
                // 194. With a width of 100, the floor applies and innerW is 120. Labels are
                // stacked from y 4 with a 3-pixel gap, in the order they were added.
                pnlFeatures.Resize += (s, e) =>
                {
                    int innerW = Math.Max(120, pnlFeatures.ClientSize.Width - 6);
                    int curY = 4;
                    foreach (var ctrl in pnlFeatures.Controls)
                    {
                        if (ctrl is LabelControl lbl)
                        {
                            lbl.Width = innerW;
                            lbl.Location = new Point(2, curY);
                            curY += lbl.Height + 3;
                        }
                    }
                };

                // Kafeslerin içine özellik etiketlerini dinamik ekle
                int yPos = 4;
                // This is the first layout, at a fixed width of 160. Vertical auto-size gives each
                // label its wrapped height, and the Resize handler later redoes the layout at the
                // real width.
                foreach (var ozellik in p.Ozellikler)
                {
                    var lblOzellik = new LabelControl
                    {
                        Text = "✓ " + ozellik,
                        Font = new Font("Segoe UI", 8f, FontStyle.Regular),
                        Location = new Point(2, yPos),
                        AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical,
                        Width = 160
                    };
                    // Stops "&" in feature texts from being read as a mnemonic prefix, so it is
                    // shown literally.
                    lblOzellik.Appearance.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.None;
                    pnlFeatures.Controls.Add(lblOzellik);
                    yPos += lblOzellik.Height + 3;
                }

                // Docking is resolved from the last added control to the first. The price panel
                // (Top) and the button (Bottom) therefore take their space first, and the features
                // panel (Fill) gets what is left.
                pnlCard.Controls.Add(pnlFeatures);
                pnlCard.Controls.Add(btnSatinAl);
                pnlCard.Controls.Add(pnlPrice);

                tblPackages.Controls.Add(pnlCard, i, 0);
            }
        }

        private void YukleLisansBilgileri()
        {
            try
            {
                string hwid = LisansManager.DonanimIDGetir();
                lblHwid.Text = hwid;
                // HWID kodu uzundur — Kopyala butonu daima kodun sağında
                if (btnKopyalaHwid != null)
                    btnKopyalaHwid.Left = Math.Max(255, lblHwid.Right + 10);

                // Only the second of the five tuple values, the status message, is used.
                var (_, message, _, _, _) = LisansManager.LisansDurumunuGetir();
                var paket = LisansManager.AktifPaketGetir();
                // int.MaxValue marks an unlimited package and is shown as "Sınırsız Kullanıcı"
                // rather than a number.
                int maxK = LisansPolitikasi.MaksimumKullaniciSayisi(paket);
                string limitTag = maxK == int.MaxValue ? "Sınırsız Kullanıcı" : $"Max {maxK} Kullanıcı";
                string paketAdi = LisansPolitikasi.PaketAdiGetir(paket);

                lblStatusText.Appearance.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.None;
                // If the message already names the package (case-insensitive), only the user limit
                // is appended. Otherwise the result is, for example, message "Aktif", package
                // "Pro" and limit 5 giving "Aktif | Pro (Max 5 Kullanıcı)".
                lblStatusText.Text = (message ?? "").Contains(paketAdi, StringComparison.OrdinalIgnoreCase)
                    ? (message + " (" + limitTag + ")")
                    : $"{message} | {paketAdi} ({limitTag})";
            }
            catch (Exception ex)
            {
                // Any failure while reading license data shows up only in the status label, so the
                // form still opens.
                lblStatusText.Text = "Okunamadı: " + ex.Message;
            }
        }

        private void BtnEtkinlestir_Click(object sender, EventArgs e)
        {
            // Surrounding spaces are trimmed, so a key that is only whitespace is rejected as
            // empty before LisansManager is called.
            string key = txtLisansAnahtari.Text.Trim();
            if (string.IsNullOrEmpty(key))
            {
                XtraMessageBox.Show("Lütfen geçerli bir lisans anahtarı giriniz.", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            bool basarili = LisansManager.LisansiUygula(key);
            if (basarili)
            {
                // Called before any of the refreshes below, so the permission refresh, the status
                // reload and the package name in the message all run after it.
                LisansManager.CacheTemizle();
                MobilApiExtSunucusu.InvalidateAllUsers(); // Mobil saha API limit + Pro/VIP — anında güncelle
                foreach (Form openForm in Application.OpenForms)
                {
                    // Forms that are already disposed are skipped, and only AnaForm instances get
                    // their permissions reapplied.
                    if (openForm is AnaForm anaForm && !anaForm.IsDisposed)
                        anaForm.YetkileriYenidenUygula();
                }
                YukleLisansBilgileri();
                txtLisansAnahtari.Text = "";
                XtraMessageBox.Show("Tebrikler! Lisansınız başarıyla etkinleştirildi.\nAktif Paket: " + LisansManager.AktifPaketAdiGetir(), "Başarılı", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                XtraMessageBox.Show("Girdiğiniz lisans anahtarı geçersiz veya bu makine koduna uygun değil.\nLütfen BRABENIA YAZILIM destek hattı ile iletişime geçiniz.", "Etkinleştirme Hatası", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region Form Tasarımı

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the form inside SuspendLayout/ResumeLayout: a 52-pixel top bar with a 600-pixel
        /// right-docked info panel, a 48-pixel bottom bar, and a scrollable center. The fill area
        /// is added first so that the bottom and top bars dock before it. tblPackages has one row
        /// of five 20% columns and a 950x320 minimum size, so a narrow window scrolls instead of
        /// squeezing the cards. tblPackages must exist before OlusturPaketKartlari is called to
        /// fill it.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            Text = "Lisans & Paket Yönetimi";
            ShowIcon = true;

            // Üst bilgi çubuğu
            pnlTopBar = new PanelControl
            {
                Dock = DockStyle.Top,
                Height = 52
            };

            var lblBaslik = new LabelControl
            {
                Text = "💎 BRABENIA YAZILIM Lisans & Paket Yönetimi",
                Font = new Font("Segoe UI", 11.5f, FontStyle.Bold),
                Location = new Point(14, 7)
            };
            lblBaslik.Appearance.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.None;

            var lblAltBaslik = new LabelControl
            {
                Text = "İşletmenize en uygun paketi seçerek sınırsız ticari güce kavuşun.",
                Font = new Font("Segoe UI", 8.5f, FontStyle.Regular),
                Location = new Point(16, 28)
            };

            var pnlSagBilgi = new Panel
            {
                Dock = DockStyle.Right,
                Width = 600,
                BackColor = Color.Transparent
            };

            var lblKurulumKodu = new LabelControl
            {
                Text = "🔑 Kurulum Kodu:",
                Font = new Font("Segoe UI", 8f, FontStyle.Bold),
                Location = new Point(10, 8)
            };

            lblHwid = new LabelControl
            {
                Text = LisansManager.DonanimIDGetir(),
                Font = new Font("Consolas", 9f, FontStyle.Bold),
                Location = new Point(115, 8),
                Cursor = Cursors.Hand
            };

            btnKopyalaHwid = new SimpleButton
            {
                Text = "Kopyala",
                Size = new Size(58, 20),
                Location = new Point(255, 6),
                Cursor = Cursors.Hand
            };
            btnKopyalaHwid.Appearance.Font = new Font("Segoe UI", 7.5f, FontStyle.Bold);
            btnKopyalaHwid.Click += (s, e) =>
            {
                try
                {
                    Clipboard.SetText(lblHwid.Text);
                    XtraMessageBox.Show("Makine kurulum kodu panoya kopyalandı:\n" + lblHwid.Text, "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                catch { }
            };

            var lblDurum = new LabelControl
            {
                Text = "📌 Durum:",
                Font = new Font("Segoe UI", 8f, FontStyle.Bold),
                Location = new Point(10, 28)
            };

            lblStatusText = new LabelControl
            {
                Text = "Yükleniyor...",
                Font = new Font("Segoe UI", 8f, FontStyle.Bold),
                Location = new Point(70, 28)
            };

            pnlSagBilgi.Controls.Add(lblKurulumKodu);
            pnlSagBilgi.Controls.Add(lblHwid);
            pnlSagBilgi.Controls.Add(btnKopyalaHwid);
            pnlSagBilgi.Controls.Add(lblDurum);
            pnlSagBilgi.Controls.Add(lblStatusText);

            pnlTopBar.Controls.Add(lblBaslik);
            pnlTopBar.Controls.Add(lblAltBaslik);
            pnlTopBar.Controls.Add(pnlSagBilgi);

            // Alt etkinleştirme çubuğu
            pnlBottomBar = new PanelControl
            {
                Dock = DockStyle.Bottom,
                Height = 48
            };

            var lblLisansAnahtari = new LabelControl
            {
                Text = "🔑 Lisans Anahtarı:",
                Font = new Font("Segoe UI", 8.5f, FontStyle.Bold),
                Location = new Point(14, 14)
            };

            txtLisansAnahtari = new TextEdit
            {
                Size = new Size(200, 24),
                Location = new Point(125, 11)
            };
            txtLisansAnahtari.Properties.NullValuePrompt = "Lisans Anahtarını girin (Örn: XXXX-XXXX-XXXX-XXXX)";
            txtLisansAnahtari.Properties.Appearance.Font = new Font("Consolas", 9f, FontStyle.Bold);

            btnEtkinlestir = new SimpleButton
            {
                Text = "⚡ Etkinleştir",
                Size = new Size(95, 26),
                Location = new Point(332, 10),
                Cursor = Cursors.Hand
            };
            btnEtkinlestir.Appearance.Font = new Font("Segoe UI", 8f, FontStyle.Bold);
            btnEtkinlestir.Click += BtnEtkinlestir_Click;

            var btnWhatsApp = new SimpleButton
            {
                Text = "💬 WhatsApp Sipariş & Destek",
                Size = new Size(190, 26),
                Anchor = AnchorStyles.Top | AnchorStyles.Right,
                Cursor = Cursors.Hand
            };
            btnWhatsApp.Location = new Point(pnlBottomBar.Width - 345, 10);
            btnWhatsApp.Appearance.Font = new Font("Segoe UI", 8f, FontStyle.Bold);
            btnWhatsApp.Appearance.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.None;
            btnWhatsApp.Click += (s, e) =>
            {
                string hwid = lblHwid.Text;
                string destekUrl = "https://wa.me/905550000000?text=Merhaba,%20MELLATEC%20YAZILIM%20VELRELOR%20lisans%20paketleri%20hakkinda%20bilgi%20ve%20satin%20alma%20talebinde%20bulunmak%20istiyorum.%20Makine%20Kodu:%20" + hwid;
                try
                {
                    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(destekUrl) { UseShellExecute = true });
                }
                catch { }
            };

            var btnMusteriHizmetleri = new SimpleButton
            {
                Text = "📞 Müşteri Hizmetleri",
                Size = new Size(135, 26),
                Anchor = AnchorStyles.Top | AnchorStyles.Right,
                Cursor = Cursors.Hand
            };
            btnMusteriHizmetleri.Location = new Point(pnlBottomBar.Width - 145, 10);
            btnMusteriHizmetleri.Appearance.Font = new Font("Segoe UI", 8f, FontStyle.Bold);
            btnMusteriHizmetleri.Click += (s, e) =>
            {
                XtraMessageBox.Show("BRABENIA YAZILIM Destek & Lisanslama Hattı:\n\nTelefon: 0555 000 00 00\nWeb: ornek-yazilim.example\nE-Posta: bilgi@ornek-yazilim.example\nÇalışma Saatleri: 08:30 - 20:00 (Haftanın 7 Günü)", "İletişim & Destek", MessageBoxButtons.OK, MessageBoxIcon.Information);
            };

            pnlBottomBar.Controls.Add(lblLisansAnahtari);
            pnlBottomBar.Controls.Add(txtLisansAnahtari);
            pnlBottomBar.Controls.Add(btnEtkinlestir);
            pnlBottomBar.Controls.Add(btnWhatsApp);
            pnlBottomBar.Controls.Add(btnMusteriHizmetleri);

            // Orta paket alanı
            pnlCenterWrapper = new XtraScrollableControl
            {
                Dock = DockStyle.Fill,
                AutoScroll = true,
                Padding = new Padding(8)
            };

            tblPackages = new TableLayoutPanel
            {
                Dock = DockStyle.Fill,
                BackColor = Color.Transparent,
                RowCount = 1,
                ColumnCount = 5,
                MinimumSize = new Size(950, 320)
            };
            for (int k = 0; k < 5; k++)
            {
                tblPackages.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20f));
            }
            tblPackages.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));

            OlusturPaketKartlari();

            pnlCenterWrapper.Controls.Add(tblPackages);
            Controls.Add(pnlCenterWrapper);
            Controls.Add(pnlBottomBar);
            Controls.Add(pnlTopBar);
            ResumeLayout(false);
        }
        #endregion
    }
}
