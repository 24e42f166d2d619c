/*
 * A modal dialog that sends one payment amount to a bank POS terminal through PosTerminalServisi
 * and shows the progress. Once the form is shown, it starts an attempt: it resets the timer, the
 * status card and the step labels, then awaits OdemeTalebiGonderAsync. Stage reports from that
 * call reach the UI thread through BeginInvoke. On success it lists the approval details, waits
 * briefly and closes with OK. On failure or an exception it shows the message and reveals the
 * retry and settings buttons. One flag stops attempts from overlapping, and a shared token source
 * is cancelled when the dialog is cancelled or closed.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.Utils;

namespace LORBETOR._4
{
    /// <summary>
    /// The caller reads Sonuc after the dialog closes; DialogResult is OK only on the success path.
    /// </summary>
    public class frmPosIslem : XtraForm
    {
        private readonly decimal _tutar;
        /// <summary>
        /// Its negation is passed as the last argument of OdemeTalebiGonderAsync.
        /// </summary>
        private readonly bool _zorunluGercekBaglanti;
        /// <summary>
        /// When not blank, it is appended to the window title and replaces the subtitle.
        /// </summary>
        private readonly string _bilgiMetni;
        /// <summary>
        /// Replaced at the start of each attempt and cancelled by the cancel button and on closing.
        /// </summary>
        private CancellationTokenSource _cts = new CancellationTokenSource();

        /// <summary>
        /// Set for the length of one attempt so that a retry or settings click during a call does
        /// nothing.
        /// </summary>
        private bool _islemCalisiyor;
        private readonly System.Windows.Forms.Timer _sayacTimer;
        private DateTime _baslangicZamani;

        /// <summary>
        /// Starts as an empty PosSonuc and is overwritten by the service result, or by a failed
        /// result built from an exception.
        /// </summary>
        public PosSonuc Sonuc { get; private set; } = new PosSonuc();

        /// <summary>
        /// Defaults to no forced real connection and no info text.
        /// </summary>
        public frmPosIslem(decimal tutar) : this(tutar, false, null)
        {
        }

        public frmPosIslem(decimal tutar, bool zorunluGercekBaglanti, string? bilgiMetni = null)
        {
            _tutar = tutar;
            _zorunluGercekBaglanti = zorunluGercekBaglanti;
            _bilgiMetni = bilgiMetni;

            InitializeComponent();

            // A half-second tick keeps the seconds display current; for example, 75 seconds after
            // _baslangicZamani the label reads "Süre  01:15".
            _sayacTimer = new System.Windows.Forms.Timer { Interval = 500 };
            _sayacTimer.Tick += (s, e) =>
            {
                var gecen = DateTime.Now - _baslangicZamani;
                lblSure.Text = $"Süre  {gecen.Minutes:00}:{gecen.Seconds:00}";
            };

            // A failure to load the icon is ignored so the dialog still opens.
            try { picPosIkon.SvgImage = PosTerminalServisi.GetPosCardSvgIcon(); } catch { }
            // N2 formats with the current culture, e.g. 1234.5 becomes "1.234,50 ₺" under tr-TR.
            lblTutar.Text = $"{_tutar:N2} ₺";

            if (!string.IsNullOrWhiteSpace(_bilgiMetni))
            {
                this.Text = "POS Terminali — " + _bilgiMetni;
                lblAltBaslik.Text = _bilgiMetni;
            }
            else
            {
                lblAltBaslik.Text = "Kredi Kartı / Banka POS İletişimi";
            }

            CihazBilgisiniGuncelle();
        }

        /// <summary>
        /// Reads SistemParametreleri.Guncel on every call, so calling it again after settings
        /// change shows the new model and channel. Simulation mode gets amber styling, and a real
        /// terminal gets the dark header.
        /// </summary>
        private void CihazBilgisiniGuncelle()
        {
            var p = SistemParametreleri.Guncel;
            // A blank model name falls back to the default label text.
            lblModelChip.Text = string.IsNullOrWhiteSpace(p.PosModeli) ? "Standart POS (GMP-3)" : p.PosModeli;
            lblKanalBadge.Text = PosTerminalServisi.KanalEtiketiAl(p);

            if (PosTerminalServisi.SimulasyonModuMu(p.PosModeli))
            {
                pnlHeader.BackColor = Color.FromArgb(146, 64, 14);
                lblKanalBadge.Appearance.BackColor = Color.FromArgb(217, 119, 6);
                lblBaslik.Text = "POS TEST / SİMÜLASYON MODU";
                lblCihazBilgi.Text = "● Test Modu Aktif — Gerçek banka POS bağlantısı yapılmadan yazılım testi yürütülür.";
                lblCihazBilgi.Appearance.ForeColor = Color.FromArgb(180, 83, 9);
            }
            else
            {
                pnlHeader.BackColor = Color.FromArgb(15, 23, 42);
                // The connection type is normalized first, so only the exact values "Bluetooth"
                // and "TcpIp" get their own badge colour; any other value gets the default.
                string baglanti = PosTerminalServisi.NormalizeBaglantiTuru(p.PosBaglantiTuru);
                lblKanalBadge.Appearance.BackColor = baglanti switch
                {
                    "Bluetooth" => Color.FromArgb(37, 99, 235),
                    "TcpIp" => Color.FromArgb(5, 150, 105),
                    _ => Color.FromArgb(2, 132, 199)
                };
                lblBaslik.Text = "BANKA POS TERMİNALİ";
                lblCihazBilgi.Text = PosTerminalServisi.KisaBaglantiOzeti(p);
                lblCihazBilgi.Appearance.ForeColor = Color.FromArgb(51, 65, 85);
            }
        }

        /// <summary>
        /// Colours the four step labels by comparing the stage's integer value with each step's
        /// position. With a value of 2, step 1 shows done, step 2 active, and steps 3 and 4 plain.
        /// </summary>
        private void AdimlariGuncelle(PosIslemAsama aktifAsama)
        {
            // Error wins over done, and done wins over active.
            void StilVer(LabelControl lbl, string ad, bool tamamlandi, bool aktif, bool hatali)
            {
                if (hatali)
                {
                    lbl.Text = "✗ " + ad;
                    lbl.Appearance.BackColor = Color.FromArgb(254, 226, 226);
                    lbl.Appearance.ForeColor = Color.FromArgb(185, 28, 28);
                }
                else if (tamamlandi)
                {
                    lbl.Text = "✓ " + ad;
                    lbl.Appearance.BackColor = Color.FromArgb(220, 252, 231);
                    lbl.Appearance.ForeColor = Color.FromArgb(21, 128, 61);
                }
                else if (aktif)
                {
                    lbl.Text = "▶ " + ad;
                    lbl.Appearance.BackColor = Color.FromArgb(219, 234, 254);
                    lbl.Appearance.ForeColor = Color.FromArgb(29, 78, 216);
                }
                else
                {
                    lbl.Text = ad;
                    lbl.Appearance.BackColor = Color.White;
                    lbl.Appearance.ForeColor = Color.FromArgb(100, 116, 139);
                }
            }

            // The error stage does not say which step failed, so the first three steps go back to
            // plain and only the last label shows the failure.
            if (aktifAsama == PosIslemAsama.Hata)
            {
                StilVer(lblAdim1, "1. Bağlantı", false, false, false);
                StilVer(lblAdim2, "2. El Sıkışma", false, false, false);
                StilVer(lblAdim3, "3. Kart / Şifre", false, false, false);
                StilVer(lblAdim4, "Başarısız", false, false, true);
                return;
            }

            int a = (int)aktifAsama;
            StilVer(lblAdim1, "1. Bağlantı", a > 1, a == 1, false);
            StilVer(lblAdim2, "2. El Sıkışma", a > 2, a == 2, false);
            StilVer(lblAdim3, "3. Kart / Şifre", a > 3, a == 3, false);
            // The last step is never shown as active; it is only marked done, at a value of 4 or
            // more.
            StilVer(lblAdim4, "4. Onay", a >= 4, false, false);
        }

        /// <summary>
        /// Starting here instead of in the constructor lets the dialog paint before the awaited
        /// call begins.
        /// </summary>
        protected override async void OnShown(EventArgs e)
        {
            base.OnShown(e);
            await PosIsleminiBaslatAsync();
        }

        private async System.Threading.Tasks.Task PosIsleminiBaslatAsync()
        {
            // The retry button, the settings button and OnShown all enter here, so this check
            // keeps one call in flight.
            if (_islemCalisiyor) return;
            _islemCalisiyor = true;
            
            // Each attempt gets a new, uncancelled token; the previous source is disposed first.
            _cts?.Dispose();
            _cts = new CancellationTokenSource();
            
            _baslangicZamani = DateTime.Now;
            lblSure.Text = "Süre  00:00";
            _sayacTimer.Start();

            btnAyarlar.Visible = false;
            btnTekrarDene.Visible = false;
            btnIptal.Enabled = true;
            btnIptal.Text = "İşlemi İptal Et";

            pnlDurumAccent.BackColor = Color.FromArgb(37, 99, 235);
            lblDurumBaslik.Text = "POS Bağlantısı Başlatılıyor...";
            lblDurumBaslik.Appearance.ForeColor = Color.FromArgb(15, 23, 42);
            lblDurum.Appearance.ForeColor = Color.FromArgb(71, 85, 105);
            lblDurum.Text = "Aktif bağlantı ve POS terminali doğrulanıyor...";
            progressBar.Properties.Stopped = false;

            AdimlariGuncelle(PosIslemAsama.PortKontrol);
            // Refreshed here too, because a retry can follow a settings change.
            CihazBilgisiniGuncelle();

            try
            {
                // The callback posts its work with BeginInvoke so labels are changed on the UI
                // thread. It does nothing once the handle is gone, and the queued delegate checks
                // again because the form may be disposed before it runs.
                Sonuc = await PosTerminalServisi.OdemeTalebiGonderAsync(_tutar, (asama, msg) =>
                {
                    if (IsHandleCreated && !IsDisposed)
                    {
                        BeginInvoke(new Action(() =>
                        {
                            if (IsDisposed) return;
                            AdimlariGuncelle(asama);
                            lblDurumBaslik.Text = asama switch
                            {
                                PosIslemAsama.PortKontrol => "Bağlantı / Port Kontrol Ediliyor...",
                                PosIslemAsama.ElSikisma => "POS Terminali ile El Sıkışılıyor...",
                                PosIslemAsama.KartBekleniyor => "POS Ekranında Kart / Şifre Bekleniyor...",
                                _ => "POS İşlemi Sürüyor..."
                            };
                            lblDurum.Text = msg;
                        }));
                    }
                }, _cts.Token, !_zorunluGercekBaglanti);

                // If the form closed while the call was awaited, no controls are touched.
                if (IsDisposed) return;

                _sayacTimer.Stop();
                progressBar.Properties.Stopped = true;

                if (Sonuc.Basarili)
                {
                    AdimlariGuncelle(PosIslemAsama.Onaylandi);
                    pnlDurumAccent.BackColor = Color.FromArgb(22, 163, 74);
                    lblDurumBaslik.Text = "✓ Ödeme POS Cihazından Onaylandı";
                    lblDurumBaslik.Appearance.ForeColor = Color.FromArgb(21, 128, 61);
                    lblDurum.Appearance.ForeColor = Color.FromArgb(22, 101, 52);

                    var satirlar = new System.Collections.Generic.List<string>();
                    if (!string.IsNullOrWhiteSpace(Sonuc.OnayKodu)) satirlar.Add("Onay Kodu: " + Sonuc.OnayKodu);
                    if (!string.IsNullOrWhiteSpace(Sonuc.ReferansNo)) satirlar.Add("Referans No: " + Sonuc.ReferansNo);
                    // With both values present this gives "Onay Kodu: X  •  Referans No: Y" plus a
                    // newline before the message; with neither, only the message is shown.
                    string onayMetni = satirlar.Count > 0 ? string.Join("  •  ", satirlar) + "\n" : "";
                    lblDurum.Text = onayMetni + Sonuc.Mesaj;

                    btnIptal.Enabled = false;
                    btnIptal.Text = "Tamamlandı ✓";

                    // The approval stays visible for 900 ms before the dialog closes with OK; the
                    // disposed check covers a close during that wait.
                    await System.Threading.Tasks.Task.Delay(900);
                    if (!IsDisposed)
                    {
                        DialogResult = DialogResult.OK;
                        Close();
                    }
                }
                else
                {
                    // The dialog stays open on failure so the user can retry, change settings, or
                    // close with the cancel button or Esc.
                    AdimlariGuncelle(PosIslemAsama.Hata);
                    pnlDurumAccent.BackColor = Color.FromArgb(220, 38, 38);
                    lblDurumBaslik.Text = "✗ POS Onayı Alınamadı";
                    lblDurumBaslik.Appearance.ForeColor = Color.FromArgb(185, 28, 28);
                    lblDurum.Appearance.ForeColor = Color.FromArgb(127, 29, 29);
                    lblDurum.Text = Sonuc.Mesaj;

                    btnAyarlar.Visible = true;
                    btnTekrarDene.Visible = true;
                    btnIptal.Text = "Kapat [Esc]";
                }
            }
            catch (Exception ex)
            {
                // A thrown call still leaves Sonuc as a failed result that carries the exception
                // message, so callers never see a stale success.
                if (IsDisposed) return;
                _sayacTimer.Stop();
                progressBar.Properties.Stopped = true;
                AdimlariGuncelle(PosIslemAsama.Hata);
                Sonuc = new PosSonuc { Basarili = false, Mesaj = ex.Message };

                pnlDurumAccent.BackColor = Color.FromArgb(220, 38, 38);
                lblDurumBaslik.Text = "✗ POS İletişim Hatası";
                lblDurumBaslik.Appearance.ForeColor = Color.FromArgb(185, 28, 28);
                lblDurum.Appearance.ForeColor = Color.FromArgb(127, 29, 29);
                lblDurum.Text = ex.Message;

                btnAyarlar.Visible = true;
                btnTekrarDene.Visible = true;
                btnIptal.Text = "Kapat [Esc]";
            }
            finally
            {
                // This also runs on the early disposed returns, so the flag is always cleared and
                // a later retry can start.
                _sayacTimer.Stop();
                _islemCalisiyor = false;
            }
        }

        /// <summary>
        /// Ignored while an attempt runs. The settings dialog is modal, device info is refreshed
        /// after it closes, and a new attempt starts only if settings were saved.
        /// </summary>
        private async void btnAyarlar_Click(object sender, EventArgs e)
        {
            if (_islemCalisiyor) return;

            using var frm = new frmParametreAyarlari(true);
            frm.ShowDialog(this);
            CihazBilgisiniGuncelle();

            if (frm.AyarlarKaydedildi)
            {
                await PosIsleminiBaslatAsync();
            }
        }

        private async void btnTekrarDene_Click(object sender, EventArgs e)
        {
            await PosIsleminiBaslatAsync();
        }

        /// <summary>
        /// The token is cancelled before closing so the pending service call can stop; Sonuc keeps
        /// whatever it held.
        /// </summary>
        private void btnIptal_Click(object sender, EventArgs e)
        {
            try { _cts.Cancel(); } catch { }
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Covers close routes other than the cancel button, such as the title-bar close box; the
        /// cancel is wrapped because the source may already be disposed.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            _sayacTimer?.Stop();
            try { _cts.Cancel(); } catch { }
            base.OnFormClosing(e);
        }

        /// <summary>
        /// Releases the designer's component container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        #region Designer Code

        private System.ComponentModel.IContainer components = null;
        private Panel pnlHeader;
        private PictureEdit picPosIkon;
        private LabelControl lblBaslik;
        private LabelControl lblAltBaslik;
        private LabelControl lblKanalBadge;
        private LabelControl lblSure;

        private Panel pnlBody;
        private PanelControl pnlTutarCard;
        private LabelControl lblTutarEtiket;
        private LabelControl lblModelChip;
        private LabelControl lblTutar;
        private Panel pnlTutarDivider;
        private LabelControl lblCihazBilgi;

        private Panel pnlAdimlar;
        private LabelControl lblAdim1, lblAdim2, lblAdim3, lblAdim4;
        private MarqueeProgressBarControl progressBar;

        private PanelControl pnlDurumCard;
        private Panel pnlDurumAccent;
        private LabelControl lblDurumBaslik;
        private LabelControl lblDurum;

        private Panel pnlFooter;
        private Panel pnlFooterDivider;
        private SimpleButton btnAyarlar;
        private SimpleButton btnTekrarDene;
        private SimpleButton btnIptal;

        /// <summary>
        /// Shared plain style for the step labels. Widths of 130 at x positions 0, 138, 276 and 414
        /// leave 8-pixel gaps and end exactly at the panel's width of 544.
        /// </summary>
        private static void InitStepLabel(LabelControl lbl, int x, int w, string text)
        {
            lbl.Appearance.BackColor = Color.White;
            lbl.Appearance.ForeColor = Color.FromArgb(100, 116, 139);
            lbl.Appearance.Font = new Font("Segoe UI", 8.25f, FontStyle.Bold);
            lbl.Appearance.Options.UseBackColor = true;
            lbl.Appearance.Options.UseForeColor = true;
            lbl.Appearance.Options.UseFont = true;
            lbl.Appearance.Options.UseTextOptions = true;
            lbl.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            lbl.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lbl.AutoSizeMode = LabelAutoSizeMode.None;
            lbl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            lbl.Location = new Point(x, 0);
            lbl.Size = new Size(w, 32);
            lbl.Text = text;
        }

        /// <summary>
        /// Builds the header docked at the top, the footer docked at the bottom and the body
        /// filling the rest. btnIptal is set as CancelButton, so Esc runs its click handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlHeader = new Panel();
            this.picPosIkon = new PictureEdit();
            this.lblBaslik = new LabelControl();
            this.lblAltBaslik = new LabelControl();
            this.lblKanalBadge = new LabelControl();
            this.lblSure = new LabelControl();

            this.pnlBody = new Panel();
            this.pnlTutarCard = new PanelControl();
            this.lblTutarEtiket = new LabelControl();
            this.lblModelChip = new LabelControl();
            this.lblTutar = new LabelControl();
            this.pnlTutarDivider = new Panel();
            this.lblCihazBilgi = new LabelControl();

            this.pnlAdimlar = new Panel();
            this.lblAdim1 = new LabelControl();
            this.lblAdim2 = new LabelControl();
            this.lblAdim3 = new LabelControl();
            this.lblAdim4 = new LabelControl();
            this.progressBar = new MarqueeProgressBarControl();

            this.pnlDurumCard = new PanelControl();
            this.pnlDurumAccent = new Panel();
            this.lblDurumBaslik = new LabelControl();
            this.lblDurum = new LabelControl();

            this.pnlFooter = new Panel();
            this.pnlFooterDivider = new Panel();
            this.btnAyarlar = new SimpleButton();
            this.btnTekrarDene = new SimpleButton();
            this.btnIptal = new SimpleButton();

            this.pnlHeader.SuspendLayout();
            this.pnlBody.SuspendLayout();
            this.pnlAdimlar.SuspendLayout();
            this.pnlFooter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.picPosIkon.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.progressBar.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.pnlTutarCard).BeginInit();
            this.pnlTutarCard.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.pnlDurumCard).BeginInit();
            this.pnlDurumCard.SuspendLayout();
            this.SuspendLayout();

            // pnlHeader
            this.pnlHeader.BackColor = Color.FromArgb(15, 23, 42);
            this.pnlHeader.Dock = DockStyle.Top;
            this.pnlHeader.Location = new Point(0, 0);
            this.pnlHeader.Size = new Size(580, 76);
            this.pnlHeader.Controls.Add(this.picPosIkon);
            this.pnlHeader.Controls.Add(this.lblBaslik);
            this.pnlHeader.Controls.Add(this.lblAltBaslik);
            this.pnlHeader.Controls.Add(this.lblKanalBadge);
            this.pnlHeader.Controls.Add(this.lblSure);

            // picPosIkon
            this.picPosIkon.Location = new Point(18, 17);
            this.picPosIkon.Size = new Size(42, 42);
            this.picPosIkon.Properties.AllowFocused = false;
            this.picPosIkon.Properties.Appearance.BackColor = Color.Transparent;
            this.picPosIkon.Properties.Appearance.Options.UseBackColor = true;
            this.picPosIkon.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picPosIkon.Properties.ReadOnly = true;
            this.picPosIkon.Properties.ShowMenu = false;
            this.picPosIkon.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;

            // lblBaslik
            this.lblBaslik.Appearance.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
            this.lblBaslik.Appearance.ForeColor = Color.White;
            this.lblBaslik.Appearance.Options.UseFont = true;
            this.lblBaslik.Appearance.Options.UseForeColor = true;
            this.lblBaslik.AutoSizeMode = LabelAutoSizeMode.None;
            this.lblBaslik.Location = new Point(70, 14);
            this.lblBaslik.Size = new Size(330, 24);
            this.lblBaslik.Text = "BANKA POS TERMİNALİ";

            // lblAltBaslik
            this.lblAltBaslik.Appearance.Font = new Font("Segoe UI", 8.75F);
            this.lblAltBaslik.Appearance.ForeColor = Color.FromArgb(203, 213, 225);
            this.lblAltBaslik.Appearance.Options.UseFont = true;
            this.lblAltBaslik.Appearance.Options.UseForeColor = true;
            this.lblAltBaslik.AutoEllipsis = true;
            this.lblAltBaslik.AutoSizeMode = LabelAutoSizeMode.None;
            this.lblAltBaslik.Location = new Point(70, 41);
            this.lblAltBaslik.Size = new Size(340, 20);
            this.lblAltBaslik.Text = "Ödeme / Tahsilat Terminal İletişimi";

            // lblKanalBadge
            this.lblKanalBadge.Appearance.BackColor = Color.FromArgb(2, 132, 199);
            this.lblKanalBadge.Appearance.Font = new Font("Segoe UI", 8F, FontStyle.Bold);
            this.lblKanalBadge.Appearance.ForeColor = Color.White;
            this.lblKanalBadge.Appearance.Options.UseBackColor = true;
            this.lblKanalBadge.Appearance.Options.UseFont = true;
            this.lblKanalBadge.Appearance.Options.UseForeColor = true;
            this.lblKanalBadge.Appearance.Options.UseTextOptions = true;
            this.lblKanalBadge.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblKanalBadge.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblKanalBadge.AutoSizeMode = LabelAutoSizeMode.None;
            this.lblKanalBadge.Location = new Point(418, 14);
            this.lblKanalBadge.Size = new Size(144, 24);
            this.lblKanalBadge.Text = "USB / SERİ (COM)";

            // lblSure
            this.lblSure.Appearance.Font = new Font("Consolas", 9.5F, FontStyle.Bold);
            this.lblSure.Appearance.ForeColor = Color.FromArgb(148, 163, 184);
            this.lblSure.Appearance.Options.UseFont = true;
            this.lblSure.Appearance.Options.UseForeColor = true;
            this.lblSure.Appearance.Options.UseTextOptions = true;
            this.lblSure.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblSure.AutoSizeMode = LabelAutoSizeMode.None;
            this.lblSure.Location = new Point(418, 42);
            this.lblSure.Size = new Size(144, 20);
            this.lblSure.Text = "Süre  00:00";

            // pnlFooter
            this.pnlFooter.BackColor = Color.White;
            this.pnlFooter.Dock = DockStyle.Bottom;
            this.pnlFooter.Location = new Point(0, 410);
            this.pnlFooter.Size = new Size(580, 60);
            this.pnlFooter.Controls.Add(this.pnlFooterDivider);
            this.pnlFooter.Controls.Add(this.btnAyarlar);
            this.pnlFooter.Controls.Add(this.btnTekrarDene);
            this.pnlFooter.Controls.Add(this.btnIptal);

            // pnlFooterDivider
            this.pnlFooterDivider.BackColor = Color.FromArgb(226, 232, 240);
            this.pnlFooterDivider.Dock = DockStyle.Top;
            this.pnlFooterDivider.Height = 1;

            // btnAyarlar
            this.btnAyarlar.Appearance.BackColor = Color.FromArgb(241, 245, 249);
            this.btnAyarlar.Appearance.ForeColor = Color.FromArgb(51, 65, 85);
            this.btnAyarlar.Appearance.Font = new Font("Segoe UI", 8.75F, FontStyle.Bold);
            this.btnAyarlar.Appearance.Options.UseBackColor = true;
            this.btnAyarlar.Appearance.Options.UseForeColor = true;
            this.btnAyarlar.Appearance.Options.UseFont = true;
            this.btnAyarlar.Location = new Point(18, 13);
            this.btnAyarlar.Size = new Size(192, 35);
            this.btnAyarlar.TabIndex = 7;
            this.btnAyarlar.Text = "POS && Bağlantı Ayarları";
            this.btnAyarlar.Visible = false;
            this.btnAyarlar.Click += new EventHandler(this.btnAyarlar_Click);

            // btnTekrarDene
            this.btnTekrarDene.Appearance.BackColor = Color.FromArgb(37, 99, 235);
            this.btnTekrarDene.Appearance.ForeColor = Color.White;
            this.btnTekrarDene.Appearance.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            this.btnTekrarDene.Appearance.Options.UseBackColor = true;
            this.btnTekrarDene.Appearance.Options.UseForeColor = true;
            this.btnTekrarDene.Appearance.Options.UseFont = true;
            this.btnTekrarDene.Location = new Point(290, 13);
            this.btnTekrarDene.Size = new Size(134, 35);
            this.btnTekrarDene.TabIndex = 5;
            this.btnTekrarDene.Text = "↻ Tekrar Gönder";
            this.btnTekrarDene.Visible = false;
            this.btnTekrarDene.Click += new EventHandler(this.btnTekrarDene_Click);

            // btnIptal
            this.btnIptal.Appearance.BackColor = Color.FromArgb(248, 250, 252);
            this.btnIptal.Appearance.ForeColor = Color.FromArgb(51, 65, 85);
            this.btnIptal.Appearance.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            this.btnIptal.Appearance.Options.UseBackColor = true;
            this.btnIptal.Appearance.Options.UseForeColor = true;
            this.btnIptal.Appearance.Options.UseFont = true;
            this.btnIptal.Location = new Point(432, 13);
            this.btnIptal.Size = new Size(130, 35);
            this.btnIptal.TabIndex = 6;
            this.btnIptal.Text = "İşlemi İptal Et";
            this.btnIptal.Click += new EventHandler(this.btnIptal_Click);

            // pnlBody
            this.pnlBody.BackColor = Color.FromArgb(241, 245, 249);
            this.pnlBody.Dock = DockStyle.Fill;
            this.pnlBody.Controls.Add(this.pnlTutarCard);
            this.pnlBody.Controls.Add(this.pnlAdimlar);
            this.pnlBody.Controls.Add(this.progressBar);
            this.pnlBody.Controls.Add(this.pnlDurumCard);

            // pnlTutarCard
            this.pnlTutarCard.Appearance.BackColor = Color.White;
            this.pnlTutarCard.Appearance.Options.UseBackColor = true;
            this.pnlTutarCard.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.pnlTutarCard.Location = new Point(18, 16);
            this.pnlTutarCard.Size = new Size(544, 118);
            this.pnlTutarCard.Controls.Add(this.lblTutarEtiket);
            this.pnlTutarCard.Controls.Add(this.lblModelChip);
            this.pnlTutarCard.Controls.Add(this.lblTutar);
            this.pnlTutarCard.Controls.Add(this.pnlTutarDivider);
            this.pnlTutarCard.Controls.Add(this.lblCihazBilgi);

            // lblTutarEtiket
            this.lblTutarEtiket.Appearance.Font = new Font("Segoe UI", 8.25F, FontStyle.Bold);
            this.lblTutarEtiket.Appearance.ForeColor = Color.FromArgb(100, 116, 139);
            this.lblTutarEtiket.Appearance.Options.UseFont = true;
            this.lblTutarEtiket.Appearance.Options.UseForeColor = true;
            this.lblTutarEtiket.Location = new Point(18, 12);
            this.lblTutarEtiket.Text = "POS'A GÖNDERİLEN İŞLEM TUTARI";

            // lblModelChip
            this.lblModelChip.Appearance.Font = new Font("Segoe UI", 8.25F, FontStyle.Bold);
            this.lblModelChip.Appearance.ForeColor = Color.FromArgb(71, 85, 105);
            this.lblModelChip.Appearance.Options.UseFont = true;
            this.lblModelChip.Appearance.Options.UseForeColor = true;
            this.lblModelChip.Appearance.Options.UseTextOptions = true;
            this.lblModelChip.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblModelChip.AutoEllipsis = true;
            this.lblModelChip.AutoSizeMode = LabelAutoSizeMode.None;
            this.lblModelChip.Location = new Point(236, 10);
            this.lblModelChip.Size = new Size(290, 20);
            this.lblModelChip.Text = "Standart POS (GMP-3)";

            // lblTutar
            this.lblTutar.Appearance.Font = new Font("Segoe UI", 24F, FontStyle.Bold);
            this.lblTutar.Appearance.ForeColor = Color.FromArgb(29, 78, 216);
            this.lblTutar.Appearance.Options.UseFont = true;
            this.lblTutar.Appearance.Options.UseForeColor = true;
            this.lblTutar.Appearance.Options.UseTextOptions = true;
            this.lblTutar.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblTutar.AutoSizeMode = LabelAutoSizeMode.None;
            this.lblTutar.Location = new Point(16, 32);
            this.lblTutar.Size = new Size(512, 46);
            this.lblTutar.Text = "0,00 ₺";

            // pnlTutarDivider
            this.pnlTutarDivider.BackColor = Color.FromArgb(226, 232, 240);
            this.pnlTutarDivider.Location = new Point(18, 84);
            this.pnlTutarDivider.Size = new Size(508, 1);

            // lblCihazBilgi
            this.lblCihazBilgi.Appearance.Font = new Font("Segoe UI", 8.75F, FontStyle.Bold);
            this.lblCihazBilgi.Appearance.ForeColor = Color.FromArgb(51, 65, 85);
            this.lblCihazBilgi.Appearance.Options.UseFont = true;
            this.lblCihazBilgi.Appearance.Options.UseForeColor = true;
            this.lblCihazBilgi.AutoEllipsis = true;
            this.lblCihazBilgi.AutoSizeMode = LabelAutoSizeMode.None;
            this.lblCihazBilgi.Location = new Point(18, 91);
            this.lblCihazBilgi.Size = new Size(508, 20);
            this.lblCihazBilgi.Text = "Bağlantı kontrol ediliyor...";

            // pnlAdimlar
            this.pnlAdimlar.BackColor = Color.Transparent;
            this.pnlAdimlar.Location = new Point(18, 144);
            this.pnlAdimlar.Size = new Size(544, 34);
            
            InitStepLabel(this.lblAdim1, 0, 130, "1. Bağlantı");
            InitStepLabel(this.lblAdim2, 138, 130, "2. El Sıkışma");
            InitStepLabel(this.lblAdim3, 276, 130, "3. Kart / Şifre");
            InitStepLabel(this.lblAdim4, 414, 130, "4. Banka Onayı");
            
            this.pnlAdimlar.Controls.AddRange(new Control[] { this.lblAdim1, this.lblAdim2, this.lblAdim3, this.lblAdim4 });

            // progressBar
            this.progressBar.EditValue = 0;
            this.progressBar.Location = new Point(18, 187);
            this.progressBar.Name = "progressBar";
            this.progressBar.Properties.MarqueeAnimationSpeed = 28;
            this.progressBar.Properties.ShowTitle = false;
            this.progressBar.Size = new Size(544, 12);
            this.progressBar.TabIndex = 3;

            // pnlDurumCard
            this.pnlDurumCard.Appearance.BackColor = Color.White;
            this.pnlDurumCard.Appearance.Options.UseBackColor = true;
            this.pnlDurumCard.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.pnlDurumCard.Location = new Point(18, 209);
            this.pnlDurumCard.Size = new Size(544, 132);
            this.pnlDurumCard.Controls.Add(this.lblDurumBaslik);
            this.pnlDurumCard.Controls.Add(this.lblDurum);
            this.pnlDurumCard.Controls.Add(this.pnlDurumAccent);

            // pnlDurumAccent
            this.pnlDurumAccent.BackColor = Color.FromArgb(37, 99, 235);
            this.pnlDurumAccent.Dock = DockStyle.Left;
            this.pnlDurumAccent.Width = 5;

            // lblDurumBaslik
            this.lblDurumBaslik.Appearance.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            this.lblDurumBaslik.Appearance.ForeColor = Color.FromArgb(15, 23, 42);
            this.lblDurumBaslik.Appearance.Options.UseFont = true;
            this.lblDurumBaslik.Appearance.Options.UseForeColor = true;
            this.lblDurumBaslik.AutoEllipsis = true;
            this.lblDurumBaslik.AutoSizeMode = LabelAutoSizeMode.None;
            this.lblDurumBaslik.Location = new Point(18, 12);
            this.lblDurumBaslik.Size = new Size(512, 22);
            this.lblDurumBaslik.Text = "POS Bağlantısı Başlatılıyor...";

            // lblDurum
            this.lblDurum.Appearance.Font = new Font("Segoe UI", 9F, FontStyle.Regular);
            this.lblDurum.Appearance.ForeColor = Color.FromArgb(71, 85, 105);
            this.lblDurum.Appearance.Options.UseFont = true;
            this.lblDurum.Appearance.Options.UseForeColor = true;
            this.lblDurum.Appearance.Options.UseTextOptions = true;
            this.lblDurum.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblDurum.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblDurum.AutoSizeMode = LabelAutoSizeMode.None;
            this.lblDurum.Location = new Point(18, 38);
            this.lblDurum.Size = new Size(512, 84);
            this.lblDurum.Text = "Aktif bağlantı ve POS terminali doğrulanıyor...";

            // frmPosIslem
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnIptal;
            this.ClientSize = new Size(580, 492);
            this.Controls.Add(this.pnlBody);
            this.Controls.Add(this.pnlHeader);
            this.Controls.Add(this.pnlFooter);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPosIslem";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Banka POS Terminali İletişimi";
            
            ((System.ComponentModel.ISupportInitialize)this.picPosIkon.Properties).EndInit();
            this.pnlHeader.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.pnlTutarCard).EndInit();
            this.pnlTutarCard.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.progressBar.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.pnlDurumCard).EndInit();
            this.pnlDurumCard.ResumeLayout(false);
            this.pnlBody.ResumeLayout(false);
            this.pnlAdimlar.ResumeLayout(false);
            this.pnlFooter.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
