/*
 * Builds a support window with a fixed header and a scrollable body of six cards. Each card has a
 * title, a description and a button that runs that card's action: open a chat link, show contact
 * details, start a remote desktop tool, copy the machine code, open the website or open the backup
 * folder. The cards are rebuilt from scratch whenever the body panel is resized. Each rebuild
 * picks a layout: two columns when the usable width is at least 700 px, otherwise a single column.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace LORBETOR._4
{
    /// <summary>
    /// The form holds no card state of its own; pnlBody's child controls are the only record of the
    /// current cards.
    /// </summary>
    public class frmTeknikDestek : DevExpress.XtraEditors.XtraForm
    {
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.PanelControl pnlHeader;
        private DevExpress.XtraEditors.XtraScrollableControl pnlBody;

        /// <summary>
        /// InitializeComponent has to run first because it creates pnlBody. The explicit rebuild
        /// afterwards fills the body even if no Resize event has fired yet.
        /// </summary>
        public frmTeknikDestek()
        {
            InitializeComponent();
            DuzenleKartlari();
        }

        private void DuzenleKartlari()
        {
            // Rebuilt on every pnlBody resize, so old cards are removed first to avoid stacking
            // duplicates.
            var eskiKartlar = new Control[pnlBody.Controls.Count];
            // The cards are copied out before Clear so they can still be reached and disposed once
            // they are off the panel.
            pnlBody.Controls.CopyTo(eskiKartlar, 0);
            pnlBody.Controls.Clear();
            foreach (var eski in eskiKartlar)
            {
                // Each label and button gets its own new Font on every rebuild. The fonts are
                // collected before the card is disposed and released afterwards. Buttons keep
                // theirs in Appearance.Font, matching where the button's font is set below.
                var eskiFontlar = new System.Collections.Generic.List<Font>();
                foreach (Control c in eski.Controls)
                    eskiFontlar.Add(c is SimpleButton sb ? sb.Appearance.Font : c.Font);
                eski.Dispose();
                foreach (var f in eskiFontlar) f.Dispose();
            }
            // Layout is suspended only after the old cards are gone, and is resumed once all new
            // cards are added.
            pnlBody.SuspendLayout();

            // Read once per rebuild; the WhatsApp link, card text and copy action all capture this
            // value.
            string hwid = LisansManager.DonanimIDGetir();
            // 28 px of client width are kept out of the card area. Example: client width 740 gives
            // 712, which is at least 700, so two columns of (712 - 12) / 2 = 350 px.
            int availableW = pnlBody.ClientSize.Width - 28;
            // Below 700 px, for example a client width of 600 giving 572, each card takes the full
            // 572 px.
            bool isWideEnough = availableW >= 700;
            int cardWidth = isWideEnough ? (availableW - 12) / 2 : availableW;
            // A fixed height; rows are spaced this plus 10 px apart in both layouts.
            int cardHeight = 88;

            // The cast gives every entry's Action the same delegate type, so all six initializers
            // share one anonymous type and the array type can be inferred.
            var cardData = new[]
            {
                new {
                    Baslik = "💬 WhatsApp Canlı Destek & Lisans Hattı",
                    AltBaslik = "+90 500 000 00 00\nHızlı mesaj gönderin, anında yanıt alın.",
                    BtnText = "WhatsApp Mesajı",
                    Action = (System.Action)(() => {
                        // Spaces in the prefilled message are already encoded as %20, and the
                        // machine code is appended at the end of the text parameter.
                        string waLink = $"https://wa.me/905000000000?text=Merhaba,%20ORNEKSOFT%20VELRELOR%20teknik%20destek%20talebinde%20bulunmak%20istiyorum.%20Makine%20Kodu:%20{hwid}";
                        // If the link cannot be opened, nothing happens and no message is shown.
                        try { Process.Start(new ProcessStartInfo(waLink) { UseShellExecute = true }); } catch { }
                    })
                },
                new {
                    Baslik = "📞 Müşteri Hizmetleri & Telefon Desteği",
                    AltBaslik = "0500 000 00 00\nÇalışma Saatleri: 08:30 - 20:00 (Haftanın 7 Günü)",
                    BtnText = "İletişim Bilgisi",
                    Action = (System.Action)(() => {
                        // This card only displays contact details; it starts no process.
                        DevExpress.XtraEditors.XtraMessageBox.Show("ÖRNEKSOFT Müşteri Hizmetleri:\n\nTelefon & WhatsApp: 0500 000 00 00\nWeb: urun-sitesi.example\nE-Posta: bilgi@urun-sitesi.example\nÇalışma Saatleri: 08:30 - 20:00 (Haftanın 7 Günü)", "İletişim", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    })
                },
                new {
                    Baslik = "💻 Canlı Uzak Masaüstü Desteği (AnyDesk)",
                    AltBaslik = "Teknisyenimiz bilgisayarınıza doğrudan bağlanarak sorunu hızlıca çözer.",
                    BtnText = "AnyDesk Başlat",
                    Action = (System.Action)(() => {
                        try {
                            // Tries the 32-bit Program Files folder first, then Program Files; if
                            // neither has AnyDesk.exe, or starting it throws, the download page
                            // opens instead.
                            string anyDeskPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), "AnyDesk", "AnyDesk.exe");
                            if (!System.IO.File.Exists(anyDeskPath))
                                anyDeskPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), "AnyDesk", "AnyDesk.exe");

                            if (System.IO.File.Exists(anyDeskPath))
                                Process.Start(anyDeskPath);
                            else
                                Process.Start(new ProcessStartInfo("https://anydesk.com/tr/downloads") { UseShellExecute = true });
                        } catch { Process.Start(new ProcessStartInfo("https://anydesk.com/tr/downloads") { UseShellExecute = true }); }
                    })
                },
                new {
                    Baslik = "🔑 Kurulum Kodu (HWID)",
                    AltBaslik = $"Makine Kodunuz: {hwid}\nDestek alırken bu kodu yetkiliye iletiniz.",
                    BtnText = "Kodu Kopyala",
                    Action = (System.Action)(() => {
                        // Clipboard failures are swallowed; the confirmation only shows after a
                        // successful copy.
                        try { Clipboard.SetText(hwid); DevExpress.XtraEditors.XtraMessageBox.Show("Makine kurulum kodu panoya kopyalandı:\n" + hwid, "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information); } catch { }
                    })
                },
                new {
                    Baslik = "🌐 Web Sitesi & Online Portallar",
                    AltBaslik = "urun-sitesi.example\nSürüm güncellemeleri, kılavuzlar ve online lisanslama.",
                    BtnText = "Web Sitesine Git",
                    Action = (System.Action)(() => {
                        // As with the chat link, a failure to open the browser is ignored.
                        try { Process.Start(new ProcessStartInfo("https://urun-sitesi.example") { UseShellExecute = true }); } catch { }
                    })
                },
                new {
                    Baslik = "🛡️ Otomatik Veritabanı Yedekleri",
                    AltBaslik = "Yerel SQL yedek dosyalarınıza doğrudan erişin ve arşivleyin.",
                    BtnText = "Yedek Klasörü",
                    Action = (System.Action)(() => {
                        try {
                            // Any failure here, including creating the directory or starting
                            // Explorer, is swallowed, so the button simply does nothing.
                            var binDir = AutoBackupManager.GetAutoBackupFolder();
                            // Created so Explorer can open the folder even before any backup
                            // exists.
                            if (!System.IO.Directory.Exists(binDir)) System.IO.Directory.CreateDirectory(binDir);
                            // Quoted so a path containing spaces reaches Explorer as one argument.
                            Process.Start("explorer.exe", $"\"{binDir}\"");
                        } catch { }
                    })
                }
            };

            // curCol is 0 or 1 and tracks which column the next card goes into; curY is the top of
            // the current row.
            int curCol = 0;
            int curY = 6;

            // With six cards in two columns the rows sit at y = 6, 104 and 202. In one column they
            // run from 6 to 496 in 98 px steps, and AutoScroll handles any overflow.
            for (int i = 0; i < cardData.Length; i++)
            {
                var dataItem = cardData[i];

                var card = new GroupControl
                {
                    Text = dataItem.Baslik,
                    Width = cardWidth,
                    Height = cardHeight
                };

                // Label width leaves room for the button: with cardWidth 350 the label is 205 px
                // wide and the button spans 218 to 338, leaving a 12 px right margin.
                var lblDesc = new LabelControl
                {
                    Text = dataItem.AltBaslik,
                    Font = new Font("Segoe UI", 8.5f, FontStyle.Regular),
                    Location = new Point(12, 30),
                    AutoSizeMode = LabelAutoSizeMode.Horizontal,
                    Width = cardWidth - 145,
                    Height = 44
                };

                // The button's x position is computed from cardWidth at build time. The Top|Right
                // anchor only matters if the card is resized without a rebuild.
                var btn = new SimpleButton
                {
                    Text = dataItem.BtnText,
                    Size = new Size(120, 30),
                    Location = new Point(cardWidth - 132, 34),
                    Anchor = AnchorStyles.Top | AnchorStyles.Right,
                    Cursor = Cursors.Hand
                };
                // The font is set through Appearance rather than Font, which is why the cleanup
                // above reads it from there.
                btn.Appearance.Font = new Font("Segoe UI", 8f, FontStyle.Bold);
                // dataItem is declared inside the loop, so each handler runs its own card's
                // action.
                btn.Click += (s, e) => { dataItem.Action(); };

                card.Controls.Add(lblDesc);
                card.Controls.Add(btn);

                // Because the column resets after every second card, an odd card count would leave
                // the last row half filled with curY not advanced.
                if (isWideEnough)
                {
                    // Second column starts after the first card plus a 12 px gap; with cardWidth
                    // 350 that is x = 368. The row only advances after the second card.
                    int x = curCol == 0 ? 6 : (6 + cardWidth + 12);
                    card.Location = new Point(x, curY);

                    if (curCol == 0)
                    {
                        curCol = 1;
                    }
                    else
                    {
                        curCol = 0;
                        curY += cardHeight + 10;
                    }
                }
                else
                {
                    // Single column: each card gets its own row, 98 px apart.
                    card.Location = new Point(6, curY);
                    curY += cardHeight + 10;
                }

                // Each card's location is fixed before it joins the panel, so no intermediate
                // positions are laid out.
                pnlBody.Controls.Add(card);
            }

            // Passing true performs the layout that was postponed while the cards were added.
            pnlBody.ResumeLayout(true);
        }

        /// <summary>
        /// Only the components container is released here. Cards and their fonts are released by
        /// the rebuild or by the base disposal of child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// pnlBody is added before pnlHeader so the header is docked first and the Fill body gets
        /// only the space below it. Subscribing pnlBody.Resize means every size change, including
        /// the first one when docking, triggers a full rebuild that also reads the machine code
        /// again.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Text = "Teknik Destek & Müşteri Hizmetleri";
            this.ShowIcon = true;

            // Header panel
            pnlHeader = new DevExpress.XtraEditors.PanelControl
            {
                Dock = DockStyle.Top,
                Height = 56
            };
            var lblTitle = new DevExpress.XtraEditors.LabelControl
            {
                Text = "🎧 ÖRNEKSOFT Teknik Destek & Müşteri Hizmetleri",
                Font = new Font("Segoe UI", 11.5f, FontStyle.Bold),
                Location = new Point(14, 8)
            };
            var lblSubtitle = new DevExpress.XtraEditors.LabelControl
            {
                Text = "Kurulum, lisanslama, veritabanı bakımı ve tüm sorularınız için yanınızdayız.",
                Font = new Font("Segoe UI", 8.5f, FontStyle.Regular),
                Location = new Point(16, 30)
            };
            pnlHeader.Controls.Add(lblTitle);
            pnlHeader.Controls.Add(lblSubtitle);

            // Body panel (Scrollable)
            pnlBody = new DevExpress.XtraEditors.XtraScrollableControl
            {
                Dock = DockStyle.Fill,
                AutoScroll = true,
                Padding = new Padding(10)
            };
            pnlBody.Resize += (s, e) => DuzenleKartlari();

            this.Controls.Add(pnlBody);
            this.Controls.Add(pnlHeader);
            this.ResumeLayout(false);
        }
    }
}
