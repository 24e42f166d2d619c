/*
 * Shows a dialog for editing the company's official, tax, contact and bank details, loaded from
 * FirmaConfig when the form opens and written back on save. The constructor stores the first-setup
 * flag and then builds the whole UI in InitializeComponent, which calls the two tab builders that
 * create every editor. It then fills the editors from the stored record. Saving requires a
 * non-blank title, splits an IBAN out of the free bank text, stores the record with the setup flag
 * set, logs the change and closes with DialogResult.OK. Closing by button or Esc saves nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;

namespace LORBETOR._4
{
    public class frmFirmaBilgileri : XtraForm
    {
        /// <summary>
        /// Set once in the constructor before the UI is built. Only InitializeComponent reads it,
        /// to choose the window title and banner heading for first setup versus later edits.
        /// </summary>
        private bool _isIlkKurulum;
        /// <summary>
        /// Dispose releases it only when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private PanelControl pnlBanner;
        private LabelControl lblBannerBaslik;
        private LabelControl lblBannerAciklama;

        private XtraTabControl tabControl;
        private XtraTabPage tabResmi;
        private XtraTabPage tabIletisim;

        /// <summary>
        /// Every editor field is created inside KurTabResmi or KurTabIletisim, so each one stays
        /// null until InitializeComponent has run.
        /// </summary>
        private TextEdit txtFirmaUnvan;
        private TextEdit txtKisaAd;
        private TextEdit txtYetkili;
        private TextEdit txtVergiDairesi;
        private TextEdit txtVergiNo;
        private TextEdit txtTicaretSicilNo;
        private TextEdit txtMersisNo;

        private TextEdit txtTelefon;
        private TextEdit txtGsm;
        private TextEdit txtEposta;
        private TextEdit txtWebSitesi;
        private TextEdit txtIl;
        private TextEdit txtIlce;
        private MemoEdit txtAdres;
        private MemoEdit txtBanka;

        private PanelControl pnlAlt;
        private SimpleButton btnKaydet;
        private SimpleButton btnKapat;

        /// <summary>
        /// isIlkKurulum defaults to false, which gives the ordinary settings titles.
        /// </summary>
        public frmFirmaBilgileri(bool isIlkKurulum = false)
        {
            _isIlkKurulum = isIlkKurulum;
            // Must come after the flag is stored, because the titles read it. It must also come
            // before BilgileriYukle, because the editors that method fills do not exist until this
            // runs.
            InitializeComponent();
            BilgileriYukle();
        }

        private void KurTabResmi()
        {
            // Kaydırılabilir Konteyner
            var panel = new System.Windows.Forms.Panel { Dock = DockStyle.Fill, AutoScroll = true };
            tabResmi.Controls.Add(panel);

            // Layout grid: labels at x=14 and editors at x=180 with width 440, so each row ends at
            // x=620. Every row moves down 34 pixels, leaving 8 pixels between 26-pixel rows.
            int y = 14;
            int lblW = 160;
            int txtW = 440;
            int h = 26;
            int spacing = 34;

            // Firma Unvan
            var lbl = new LabelControl { Text = "Firma Ticari Unvanı (*):", Location = new Point(14, y + 4), Size = new Size(lblW, h), Font = new Font("Segoe UI", 9f, FontStyle.Bold) };
            // Labels sit 4 pixels below their row's y so their text lines up with the editor
            // beside them.
            lbl.Parent = panel;
            txtFirmaUnvan = new TextEdit { Location = new Point(180, y), Size = new Size(txtW, h), Font = new Font("Segoe UI", 9.5f), Parent = panel };
            txtFirmaUnvan.Properties.NullValuePrompt = "Örn: DENEME GIDA TİCARET VE SANAYİ LTD. ŞTİ.";
            y += spacing;

            // Kısa Ad
            var lbl2 = new LabelControl { Text = "Kısa Firma Adı / Tabela:", Location = new Point(14, y + 4), Size = new Size(lblW, h), Font = new Font("Segoe UI", 9f) };
            lbl2.Parent = panel;
            txtKisaAd = new TextEdit { Location = new Point(180, y), Size = new Size(txtW, h), Font = new Font("Segoe UI", 9.5f), Parent = panel };
            txtKisaAd.Properties.NullValuePrompt = "Örn: DENEME GIDA";
            y += spacing;

            // Yetkili
            var lbl3 = new LabelControl { Text = "Şirket Yetkilisi / Sahibi:", Location = new Point(14, y + 4), Size = new Size(lblW, h), Font = new Font("Segoe UI", 9f) };
            lbl3.Parent = panel;
            txtYetkili = new TextEdit { Location = new Point(180, y), Size = new Size(txtW, h), Font = new Font("Segoe UI", 9.5f), Parent = panel };
            txtYetkili.Properties.NullValuePrompt = "Örn: Ad SOYAD";
            y += spacing;

            // Vergi Dairesi
            var lbl4 = new LabelControl { Text = "Vergi Dairesi:", Location = new Point(14, y + 4), Size = new Size(lblW, h), Font = new Font("Segoe UI", 9f) };
            lbl4.Parent = panel;
            txtVergiDairesi = new TextEdit { Location = new Point(180, y), Size = new Size(txtW, h), Font = new Font("Segoe UI", 9.5f), Parent = panel };
            txtVergiDairesi.Properties.NullValuePrompt = "Örn: Kadıköy V.D.";
            y += spacing;

            // Vergi No
            var lbl5 = new LabelControl { Text = "Vergi No / TCKN:", Location = new Point(14, y + 4), Size = new Size(lblW, h), Font = new Font("Segoe UI", 9f) };
            lbl5.Parent = panel;
            txtVergiNo = new TextEdit { Location = new Point(180, y), Size = new Size(txtW, h), Font = new Font("Segoe UI", 9.5f), Parent = panel };
            txtVergiNo.Properties.NullValuePrompt = "10 haneli VKN veya 11 haneli TCKN";
            y += spacing;

            // Ticaret Sicil
            var lbl6 = new LabelControl { Text = "Ticaret Sicil No:", Location = new Point(14, y + 4), Size = new Size(lblW, h), Font = new Font("Segoe UI", 9f) };
            lbl6.Parent = panel;
            txtTicaretSicilNo = new TextEdit { Location = new Point(180, y), Size = new Size(txtW, h), Font = new Font("Segoe UI", 9.5f), Parent = panel };
            txtTicaretSicilNo.Properties.NullValuePrompt = "İsteğe bağlı";
            y += spacing;

            // Mersis
            var lbl7 = new LabelControl { Text = "Mersis No:", Location = new Point(14, y + 4), Size = new Size(lblW, h), Font = new Font("Segoe UI", 9f) };
            lbl7.Parent = panel;
            txtMersisNo = new TextEdit { Location = new Point(180, y), Size = new Size(txtW, h), Font = new Font("Segoe UI", 9.5f), Parent = panel };
            txtMersisNo.Properties.NullValuePrompt = "İsteğe bağlı";
            y += spacing;

            // After seven rows y is 14 + 7×34 = 252, so the note starts at 262, below the Mersis
            // row.
            var lblNote = new LabelControl { Text = "(*) Firma Ticari Unvanı fatura ve mektupların en üstünde şirket adı olarak yer alacaktır.", Location = new Point(180, y + 10), Font = new Font("Segoe UI", 8.25f, FontStyle.Italic), ForeColor = Color.DimGray };
            lblNote.Parent = panel;
        }

        private void KurTabIletisim()
        {
            // Kaydırılabilir Konteyner
            var panel = new System.Windows.Forms.Panel { Dock = DockStyle.Fill, AutoScroll = true };
            tabIletisim.Controls.Add(panel);

            // Same grid as the first tab: x=14 labels, x=180 editors, 34-pixel row step.
            int y = 14;
            int lblW = 160;
            int txtW = 440;
            int h = 26;
            int spacing = 34;

            // Telefon
            var lbl = new LabelControl { Text = "Sabit Telefon No:", Location = new Point(14, y + 4), Size = new Size(lblW, h), Font = new Font("Segoe UI", 9f) };
            lbl.Parent = panel;
            txtTelefon = new TextEdit { Location = new Point(180, y), Size = new Size(txtW, h), Font = new Font("Segoe UI", 9.5f), Parent = panel };
            txtTelefon.Properties.NullValuePrompt = "Örn: 0 (212) 000 00 00";
            y += spacing;

            // GSM
            var lbl2 = new LabelControl { Text = "Cep / WhatsApp No:", Location = new Point(14, y + 4), Size = new Size(lblW, h), Font = new Font("Segoe UI", 9f) };
            lbl2.Parent = panel;
            txtGsm = new TextEdit { Location = new Point(180, y), Size = new Size(txtW, h), Font = new Font("Segoe UI", 9.5f), Parent = panel };
            txtGsm.Properties.NullValuePrompt = "Örn: 0 (5xx) xxx xx xx";
            y += spacing;

            // Eposta
            var lbl3 = new LabelControl { Text = "E-Posta Adresi:", Location = new Point(14, y + 4), Size = new Size(lblW, h), Font = new Font("Segoe UI", 9f) };
            lbl3.Parent = panel;
            txtEposta = new TextEdit { Location = new Point(180, y), Size = new Size(txtW, h), Font = new Font("Segoe UI", 9.5f), Parent = panel };
            txtEposta.Properties.NullValuePrompt = "Örn: muhasebe@firma.example";
            y += spacing;

            // Web Sitesi
            var lbl4 = new LabelControl { Text = "Web Sitesi:", Location = new Point(14, y + 4), Size = new Size(lblW, h), Font = new Font("Segoe UI", 9f) };
            lbl4.Parent = panel;
            txtWebSitesi = new TextEdit { Location = new Point(180, y), Size = new Size(txtW, h), Font = new Font("Segoe UI", 9.5f), Parent = panel };
            txtWebSitesi.Properties.NullValuePrompt = "Örn: www.firma.example";
            y += spacing;

            // İlçe / İl
            var lbl5 = new LabelControl { Text = "İlçe / İl:", Location = new Point(14, y + 4), Size = new Size(lblW, h), Font = new Font("Segoe UI", 9f) };
            lbl5.Parent = panel;
            // District and province share one 440-wide row as 215 + 10 gap + 215, which puts the
            // province box at 180 + 215 + 10 = 405.
            txtIlce = new TextEdit { Location = new Point(180, y), Size = new Size(215, h), Font = new Font("Segoe UI", 9.5f), Parent = panel };
            txtIlce.Properties.NullValuePrompt = "İlçe (Örn: Kadıköy)";
            txtIl = new TextEdit { Location = new Point(405, y), Size = new Size(215, h), Font = new Font("Segoe UI", 9.5f), Parent = panel };
            txtIl.Properties.NullValuePrompt = "İl (Örn: İstanbul)";
            y += spacing;

            // Adres
            var lbl6 = new LabelControl { Text = "Açık Adres:", Location = new Point(14, y + 4), Size = new Size(lblW, h), Font = new Font("Segoe UI", 9f) };
            lbl6.Parent = panel;
            // The address memo is 60 pixels tall, more than one 34-pixel row.
            txtAdres = new MemoEdit { Location = new Point(180, y), Size = new Size(txtW, 60), Font = new Font("Segoe UI", 9.5f), Parent = panel };
            txtAdres.Properties.NullValuePrompt = "Cadde, Mahalle, Sokak, No vb.";
            // The step is 68 instead of 34. With the address at y=184 its bottom is at 244, and
            // the bank memo lands at 252, clear of it.
            y += spacing + 34;

            // Banka
            var lbl7 = new LabelControl { Text = "Banka Hesap / IBAN:", Location = new Point(14, y + 4), Size = new Size(lblW, h), Font = new Font("Segoe UI", 9f) };
            lbl7.Parent = panel;
            txtBanka = new MemoEdit { Location = new Point(180, y), Size = new Size(txtW, 60), Font = new Font("Segoe UI", 9.5f), Parent = panel };
            txtBanka.Properties.NullValuePrompt = "Fatura ve ekstrelerde çıkacak banka adı ve IBAN no";
        }

        private void BilgileriYukle()
        {
            // Each field of the stored record maps onto one editor. The bank memo shows
            // BankaBilgileri, the full text as typed. BankaAdi and Iban are not shown here and are
            // rebuilt on every save.
            var fb = FirmaConfig.FirmaBilgisiGetir();
            txtFirmaUnvan.Text = fb.FirmaUnvan;
            txtKisaAd.Text = fb.KisaAd;
            txtYetkili.Text = fb.Yetkili;
            txtVergiDairesi.Text = fb.VergiDairesi;
            txtVergiNo.Text = fb.VergiNo;
            txtTicaretSicilNo.Text = fb.TicaretSicilNo;
            txtMersisNo.Text = fb.MersisNo;

            txtTelefon.Text = fb.Telefon;
            txtGsm.Text = fb.Gsm;
            txtEposta.Text = fb.Eposta;
            txtWebSitesi.Text = fb.WebSitesi;
            txtIl.Text = fb.Il;
            txtIlce.Text = fb.Ilce;
            txtAdres.Text = fb.Adres;
            txtBanka.Text = fb.BankaBilgileri;
        }

        private void BilgileriKaydet()
        {
            string unvan = txtFirmaUnvan.Text.Trim();
            // The title is trimmed first, so whitespace-only input counts as empty. On failure the
            // warning switches to the first tab, focuses the title box and saves nothing.
            if (string.IsNullOrWhiteSpace(unvan))
            {
                XtraMessageBox.Show("Lütfen firmanızın resmi ticari unvanını giriniz.", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                tabControl.SelectedTabPage = tabResmi;
                txtFirmaUnvan.Focus();
                return;
            }

            string bankaMetni = txtBanka.Text.Trim();
            string iban = "";
            string bankaAdi = "";

            // Empty bank text leaves both iban and bankaAdi empty.
            if (!string.IsNullOrWhiteSpace(bankaMetni))
            {
                // Pattern: "TR", two check digits, five four-digit groups and a final two digits,
                // 24 digits in all. Whitespace is allowed after the check digits and after each
                // group. The match is case-insensitive and can sit anywhere in the text.
                var match = System.Text.RegularExpressions.Regex.Match(bankaMetni, @"TR\d{2}\s*(\d{4}\s*){5}\d{2}", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                if (match.Success)
                {
                    // Example: in "Örnek Bank - TR12 3456 7890 1234 5678 9012 34" the match runs
                    // from TR to the end. Removing spaces gives "TR123456789012345678901234", 26
                    // characters.
                    iban = match.Value.Replace(" ", "");
                    // Removing the matched text from the full string leaves "Örnek Bank - ".
                    // Trimming spaces, dashes, colons and line breaks from both ends then gives
                    // "Örnek Bank".
                    bankaAdi = bankaMetni.Replace(match.Value, "").Trim(new[] { ' ', '-', ':', '\r', '\n' });
                }
                else
                {
                    // Without an IBAN match the whole text becomes the bank name and Iban stays
                    // empty.
                    bankaAdi = bankaMetni;
                }
            }

            // All other fields are trimmed, and BankaBilgileri keeps the whole trimmed bank text
            // alongside the split parts. KurulumYapildiMi is set true on every save, whichever way
            // the form was opened.
            var fb = new FirmaBilgisi
            {
                FirmaUnvan = unvan,
                KisaAd = txtKisaAd.Text.Trim(),
                Yetkili = txtYetkili.Text.Trim(),
                VergiDairesi = txtVergiDairesi.Text.Trim(),
                VergiNo = txtVergiNo.Text.Trim(),
                TicaretSicilNo = txtTicaretSicilNo.Text.Trim(),
                MersisNo = txtMersisNo.Text.Trim(),

                Telefon = txtTelefon.Text.Trim(),
                Gsm = txtGsm.Text.Trim(),
                Eposta = txtEposta.Text.Trim(),
                WebSitesi = txtWebSitesi.Text.Trim(),
                Il = txtIl.Text.Trim(),
                Ilce = txtIlce.Text.Trim(),
                Adres = txtAdres.Text.Trim(),
                BankaBilgileri = bankaMetni,
                BankaAdi = bankaAdi,
                Iban = iban,
                
                KurulumYapildiMi = true
            };

            FirmaConfig.FirmaBilgisiKaydet(fb);
            // The log entry is written only after the save call returns.
            Logger.Kaydet("Firma Bilgileri", "Ayarlar", "Firma bilgileri güncellendi: " + unvan);

            XtraMessageBox.Show(
                "Şirket / Firma bilgileriniz başarıyla kaydedildi.\n\n" +
                "Artık faturalarınızda, fişlerinizde, mutabakat mektuplarında ve Z raporlarında firmanızın unvanı ve iletişim bilgileri yer alacaktır.",
                "Bilgiler Kaydedildi", MessageBoxButtons.OK, MessageBoxIcon.Information);

            // Setting OK before Close lets a caller using ShowDialog tell a save apart from the
            // Kapat button or Esc, which close without setting a result.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Releases the container when disposing, then lets the base form dispose its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the form in code. The tab pages must exist before KurTabResmi and KurTabIletisim
        /// add their scrolling panels to them. Docked controls are laid out from the last added to
        /// the first. So the bottom panel and banner claim their edges before the tab control,
        /// which is added first and fills what remains. In the button bar, likewise, the last-added
        /// Kapat button takes the right edge, then the 10-pixel spacer, then Kaydet. KeyPreview
        /// lets Esc close the form even while an editor has focus.
        /// </summary>
        private void InitializeComponent()
        {
            this.Text = _isIlkKurulum ? "Hoş Geldiniz - Firma Bilgileri Tanımlama" : "Firma / Şirket Bilgileri Ayarları";
            this.Size = new Size(680, 580);
            this.MinimumSize = new Size(620, 520);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.IconOptions.SvgImage = MenuIconHelper.GetSvgImage("business/briefcase") ?? MenuIconHelper.GetSvgImage("business/organization");

            // Banner
            pnlBanner = new PanelControl
            {
                Dock = DockStyle.Top,
                Height = 70,
                Padding = new Padding(16, 10, 16, 10)
            };
            pnlBanner.Appearance.BackColor = Color.FromArgb(241, 245, 249);
            pnlBanner.Appearance.Options.UseBackColor = true;

            lblBannerBaslik = new LabelControl
            {
                Text = _isIlkKurulum ? "HOŞ GELDİNİZ! LÜTFEN FİRMA BİLGİLERİNİZİ TANIMLAYINIZ" : "FİRMA / ŞİRKET BİLGİLERİ AYARLARI",
                Location = new Point(16, 12),
                Font = new Font("Segoe UI", 11.5f, FontStyle.Bold),
                ForeColor = Color.FromArgb(30, 58, 138),
                Parent = pnlBanner
            };

            lblBannerAciklama = new LabelControl
            {
                Text = "Fatura, fiş, makbuz, mutabakat mektupları ve Z raporlarında yer alacak resmi şirket bilgilerinizi giriniz.",
                Location = new Point(16, 38),
                Font = new Font("Segoe UI", 9f),
                ForeColor = Color.FromArgb(100, 116, 139),
                Parent = pnlBanner
            };

            // Tabs
            tabControl = new XtraTabControl { Dock = DockStyle.Fill };

            tabResmi = new XtraTabPage { Text = "🏢 Resmi & Vergi Bilgileri", Padding = new Padding(15) };
            tabIletisim = new XtraTabPage { Text = "📞 İletişim, Adres & Banka", Padding = new Padding(15) };

            KurTabResmi();
            KurTabIletisim();

            tabControl.TabPages.AddRange(new[] { tabResmi, tabIletisim });

            // Alt Butonlar
            pnlAlt = new PanelControl
            {
                Dock = DockStyle.Bottom,
                Height = 52,
                Padding = new Padding(12, 8, 12, 8)
            };

            btnKapat = new SimpleButton
            {
                Text = "Kapat (Esc)",
                Dock = DockStyle.Right,
                Width = 110,
                Font = new Font("Segoe UI", 9f)
            };
            btnKapat.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/cancel");
            btnKapat.ImageOptions.SvgImageSize = new Size(16, 16);
            btnKapat.Click += (s, e) => Close();

            var spacer = new System.Windows.Forms.Panel { Dock = DockStyle.Right, Width = 10 };

            btnKaydet = new SimpleButton
            {
                Text = "Kaydet & Bilgileri Güncelle",
                Dock = DockStyle.Right,
                Width = 210,
                Font = new Font("Segoe UI", 9.25f, FontStyle.Bold)
            };
            btnKaydet.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("save/save");
            btnKaydet.ImageOptions.SvgImageSize = new Size(18, 18);
            btnKaydet.Click += (s, e) => BilgileriKaydet();

            pnlAlt.Controls.AddRange(new Control[] { btnKaydet, spacer, btnKapat });

            this.Controls.Add(tabControl);
            this.Controls.Add(pnlBanner);
            this.Controls.Add(pnlAlt);

            this.KeyPreview = true;
            this.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Escape)
                {
                    this.Close();
                    e.Handled = true;
                }
            };
        }
    }
}
