/*
 * Builds an about window with a header strip, a bottom row of buttons that open other forms as
 * tabs in the open main form, and a two-by-two grid of text cards, one showing the hardware code
 * and license status read from LisansManager. InitializeComponent builds the layout from the two
 * factory methods while layout is suspended.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using WinFormsControl = System.Windows.Forms.Control;

namespace LORBETOR._4
{
    public class frmHakkinda : XtraForm
    {
        private System.ComponentModel.IContainer components = null;

        public frmHakkinda()
        {
            InitializeComponent();
        }

        private SimpleButton CreateNavButton(string text)
        {
            var btn = new SimpleButton
            {
                Text = text,
                Size = new Size(210, 32),
                Margin = new Padding(0, 0, 8, 0),
                Cursor = Cursors.Hand
            };
            // The font goes on Appearance, which controls how the DevExpress button draws its
            // caption.
            btn.Appearance.Font = new Font("Segoe UI", 8f, FontStyle.Bold);
            return btn;
        }

        private GroupControl CreateGroupCard(string title, string[] lines)
        {
            var group = new GroupControl
            {
                Text = title,
                Dock = DockStyle.Fill,
                Margin = new Padding(6)
            };

            var pnlList = new XtraScrollableControl
            {
                Dock = DockStyle.Fill,
                AutoScroll = true,
                Padding = new Padding(6)
            };

            // Labels stack from y=4 with a 5-pixel gap, so labels 15 high land at y=4, 24 and 44.
            int yPos = 4;
            for (int i = 0; i < lines.Length; i++)
            {
                var lbl = new LabelControl
                {
                    Text = lines[i],
                    Font = new Font("Segoe UI", 8.5f, FontStyle.Regular),
                    Location = new Point(6, yPos),
                    AutoSizeMode = LabelAutoSizeMode.Vertical,
                    Width = 280
                };
                pnlList.Controls.Add(lbl);
                yPos += lbl.Height + 5;
            }

            pnlList.Resize += (s, e) =>
            {
                // The width is the client width minus 14 with a floor of 180, so a 150-pixel
                // client gives 180-wide labels, and the panel then scrolls sideways.
                int wWidth = Math.Max(180, pnlList.ClientSize.Width - 14);
                int curY = 4;
                foreach (WinFormsControl ctl in pnlList.Controls)
                {
                    if (ctl is LabelControl lbl)
                    {
                        // The width is set before Height is read, so the vertically auto-sized
                        // label reports its height after the text rewraps.
                        lbl.Width = wWidth;
                        lbl.Location = new Point(6, curY);
                        curY += lbl.Height + 5;
                    }
                }
            };

            group.Controls.Add(pnlList);
            return group;
        }

        protected override void Dispose(bool disposing)
        {
            // The components field is never assigned here, so this branch only runs if something
            // fills it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The Fill panel is added before the Bottom and Top panels, so those two dock first and
        /// the content takes the space left between them.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();

            this.Text = "Program Hakkında - VELRELOR Ticari Takip Sistemi";
            this.ShowIcon = true;

            // ==========================================
            // 1. BAŞLIK ŞERİDİ (TOP PANEL)
            // ==========================================
            var pnlTop = new PanelControl
            {
                Dock = DockStyle.Top,
                Height = 64
            };

            var lblProgramName = new LabelControl
            {
                Text = "💎 VELRELOR Veresiye & Ticari Takip Sistemi",
                Font = new Font("Segoe UI", 13f, FontStyle.Bold),
                Location = new Point(14, 8)
            };

            var lblVersion = new LabelControl
            {
                Text = "Sürüm: v1.4 | 64-Bit .NET 8 Desktop Edition",
                Font = new Font("Segoe UI", 8.5f, FontStyle.Bold),
                Location = new Point(16, 34)
            };

            var lblProducer = new LabelControl
            {
                Text = "Geliştirici: ÖRNEK BİLİŞİM | Tüm Hakları Saklıdır © 2026",
                Font = new Font("Segoe UI", 8.5f, FontStyle.Regular),
                Anchor = AnchorStyles.Right | AnchorStyles.Top,
                Location = new Point(pnlTop.Width - 360, 34)
            };

            pnlTop.Controls.Add(lblProgramName);
            pnlTop.Controls.Add(lblVersion);
            pnlTop.Controls.Add(lblProducer);

            // ==========================================
            // 2. NAVİGASYON ŞERİDİ (BOTTOM PANEL)
            // ==========================================
            var pnlQuickNav = new PanelControl
            {
                Dock = DockStyle.Bottom,
                Height = 48
            };

            var pnlButtons = new FlowLayoutPanel
            {
                Dock = DockStyle.Fill,
                BackColor = Color.Transparent,
                WrapContents = false,
                AutoScroll = true,
                Padding = new Padding(6)
            };

            var btnGuide = CreateNavButton("📖 Kullanım Kılavuzu & Bilgi Bankası");
            btnGuide.Click += (s, e) => (Application.OpenForms["AnaForm"] as AnaForm)?.OpenFormInTab(new frmYardimRehberi());

            var btnLicense = CreateNavButton("💎 Lisans & Paketler");
            btnLicense.Click += (s, e) => (Application.OpenForms["AnaForm"] as AnaForm)?.OpenFormInTab(new frmLisansVePaketler());

            var btnShortcuts = CreateNavButton("⌨ Klavye Kısayolları");
            btnShortcuts.Click += (s, e) => (Application.OpenForms["AnaForm"] as AnaForm)?.OpenFormInTab(new frmKlavyeKisayollari());

            var btnSupport = CreateNavButton("🎧 Teknik Destek & İletişim");
            btnSupport.Click += (s, e) => (Application.OpenForms["AnaForm"] as AnaForm)?.OpenFormInTab(new frmTeknikDestek());

            pnlButtons.Controls.Add(btnGuide);
            pnlButtons.Controls.Add(btnLicense);
            pnlButtons.Controls.Add(btnShortcuts);
            pnlButtons.Controls.Add(btnSupport);

            pnlQuickNav.Controls.Add(pnlButtons);

            // ==========================================
            // 3. ANA İÇERİK (GRID BÖLÜNMÜŞ KARTLAR)
            // ==========================================
            var pnlContent = new XtraScrollableControl
            {
                Dock = DockStyle.Fill,
                AutoScroll = true,
                Padding = new Padding(10)
            };

            var tableLayout = new TableLayoutPanel
            {
                Dock = DockStyle.Fill,
                BackColor = Color.Transparent,
                RowCount = 2,
                ColumnCount = 2,
                MinimumSize = new Size(750, 360)
            };

            tableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));

            tableLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            tableLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));

            string hwid = LisansManager.DonanimIDGetir();
            var stat = LisansManager.LisansDurumunuGetir();

            var grpSys = CreateGroupCard("🖥 SİSTEM & LİSANS DURUMU", new string[]
            {
                "🔑 Kurulum Kodu: " + hwid,
                "🛡 Lisans Durumu: " + stat.Item2,
                "💾 Veritabanı: Microsoft SQL Server (LocalDB / Express)",
                "⚙ Çalışma Zamanı: .NET 8 Windows Desktop x64",
                "🛡 Otomatik Yedek: Aktif (Saatlik Yerel Arşivleme)"
            });

            var grpModules = CreateGroupCard("🧾 TEMEL MODÜLLER & MİMARİ", new string[]
            {
                "✔ Cari Hesap, Bakiye & Ekstre Takibi",
                "✔ Stok Kartları, Barkod & Depolar Arası Transfer",
                "✔ Perakende & Toptan Fiyat, Fatura ve Dekont Basımı",
                "✔ Sevkiyat, Yükleme Noktası & Kısmi Teslimat Akışı",
                "✔ Mobil Saha Sipariş & Teslimat (PWA Entegrasyonu)",
                "✔ Dinamik SQL Script Konsolu & Gelişmiş Veri Ambarı"
            });

            var grpSec = CreateGroupCard("🔒 GÜVENLİK & YASAL UYARI", new string[]
            {
                "✔ Donanım Kimliği (HWID) tabanlı güvenli lisans koruması",
                "✔ Tüm verileriniz kendi bilgisayarınızda yerel ve şifreli saklanır",
                "✔ KVKK mevzuatına tam uyumlu yerel veri mimarisi",
                "✔ Fikrî Mülkiyet: ÖRNEK BİLİŞİM mülkiyetindedir",
                "✔ İzinsiz kopyalanamaz, çoğaltılamaz veya tersine mühendislik yapılamaz"
            });

            var grpContact = CreateGroupCard("📞 İLETİŞİM & DESTEK MERKEZİ", new string[]
            {
                "🏢 Firma: ÖRNEK BİLİŞİM",
                "📞 Telefon & WhatsApp: 0500 000 00 00",
                "🌐 Web: ornekfirma.example",
                "✉ E-Posta: bilgi@ornekfirma.example / destek@ornekfirma.example",
                "🕒 Çalışma Saatleri: 08:30 - 20:00 (Haftanın 7 Günü)"
            });

            tableLayout.Controls.Add(grpSys, 0, 0);
            tableLayout.Controls.Add(grpModules, 1, 0);
            tableLayout.Controls.Add(grpSec, 0, 1);
            tableLayout.Controls.Add(grpContact, 1, 1);

            pnlContent.Controls.Add(tableLayout);

            this.Controls.Add(pnlContent);
            this.Controls.Add(pnlQuickNav);
            this.Controls.Add(pnlTop);

            this.ResumeLayout(false);
        }
    }
}
