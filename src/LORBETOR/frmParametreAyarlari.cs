/*
 * Settings dialog that edits four groups of stored parameters: field pricing, automatic office
 * printing, quick-sale defaults, and the connection to a card payment terminal. The constructor
 * builds every page in code, loads the current values from SistemParametreleri.Guncel into the
 * controls, and starts a background connection scan once the window is shown. On the terminal
 * page, scan results are kept in one list. The list is filtered into the grid, and a clicked row
 * copies its channel, port or address into the channel settings panel. Saving copies every control
 * back onto the same parameter object and passes it to SistemParametreleri.Kaydet. The Build*
 * methods must run before AyarlariYukle, because loading writes into the controls they create.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace LORBETOR._4
{
    /// <summary>
    /// A single form holding four page panels, of which SetActivePage shows one at a time. Most
    /// controls are created in code instead of in InitializeComponent, so their fields are assigned
    /// inside the Build* methods.
    /// </summary>
    public class frmParametreAyarlari : XtraForm
    {
        /// <summary>
        /// The nav button that is currently highlighted. It is null until the first SetActivePage
        /// call, so that method skips restoring colours the first time.
        /// </summary>
        private SimpleButton _activeNavButton;
        /// <summary>
        /// One cancellation source per connection scan. Each new scan cancels and replaces it, and
        /// closing the form cancels it.
        /// </summary>
        private System.Threading.CancellationTokenSource _posScanCts;
        /// <summary>
        /// True while a scan is awaiting results. The grid's empty-area painter reads it to choose
        /// between a "scanning" message and a "nothing found" message.
        /// </summary>
        private bool _posTaramaCalisiyor;
        /// <summary>
        /// A baud selector on the Bluetooth panel that mirrors cmbPosBaud in both directions. Only
        /// cmbPosBaud is read when testing, previewing or saving.
        /// </summary>
        private ComboBoxEdit _cmbBtBaud;
        /// <summary>
        /// Becomes true only after SistemParametreleri.Kaydet returns without throwing in
        /// BtnKaydet_Click, so the caller can tell a saved session from a merely closed one.
        /// </summary>
        public bool AyarlarKaydedildi { get; private set; }

        public frmParametreAyarlari()
        {
            // Must run first: it creates the page panels, the nav buttons and the bottom bar that
            // every following step of the constructor uses.
            InitializeComponent();

            // Hızlı Satış navigasyon düğmesi her zaman gizli tutulur.
            btnNavHizliSatis.Visible = false;

            // Tüm Sayfa İçeriklerini Programatik Oluştur
            BuildSahaPage();
            // Each Build* method adds its controls to its page panel. AyarlariYukle below depends
            // on these controls existing, and the POS page also wires its event handlers here.
            BuildOfisPage();
            BuildHizliSatisPage();
            BuildPosPage();

            // Alt buton konumlarını panel boyutuna göre düzenle
            pnlBottom.Resize += (s, e) => DuzenleAltButonKonumlari();
            // Called once by hand because the Resize handler only fires on later size changes.
            DuzenleAltButonKonumlari();

            // İlk Açılışta Varsayılan Sayfa Saha Ayarları
            SetActivePage(pnlPageSaha, btnNavSaha);

            // Ayarları Yükle
            AyarlariYukle();

            // Form açıldığında Masaüstü/PosKey tarzı POS cihazlarını ve aktif COM portlarını tara
            Shown += async (s, e) => {
                // Windows'a sabitlenmiş MDI çocuğu (docking) değil, OS üzerinde gerçek pencere.
                if (this.MdiParent == null && this.TopLevel)
                {
                    // The minimum size is enforced only for a free-standing window. When the form
                    // is an MDI child or is embedded in another host, that host decides its size.
                    this.MinimumSize = new System.Drawing.Size(860, 500);
                }

                // The quick scan is awaited inside Shown, so the window is already on screen while
                // COM, Bluetooth and network checks run. A scan can also be started later from the
                // toolbar buttons.
                await PosBaglantilariTaraAsync(false);
            };

            // Form Kapanırken Devam Eden Taramayı İptal Et
            FormClosing += (s, e) => {
                // Cancelling lets an in-flight scan see its token cancelled after its await and
                // return before touching the closing form's controls.
                try { _posScanCts?.Cancel(); } catch { }
            };
        }

        /// <summary>
        /// Convenience overload. It runs the full default constructor first, including loading
        /// values, and then optionally switches to the terminal page.
        /// </summary>
        public frmParametreAyarlari(bool posSekmesiAc) : this()
        {
            if (posSekmesiAc)
            {
                // Overrides the Saha page that the base constructor selected. Loaded values are
                // unaffected because only panel visibility and nav colours change.
                SetActivePage(pnlPagePos, btnNavPos);
            }
        }

        /// <summary>
        /// Right-aligns Kapat with a 16 px margin and places Kaydet 12 px to its left, both centred
        /// vertically. Example with a 1037x36 bar: Kapat goes to x=1037-90-16=931, y=(36-28)/2=4,
        /// and Kaydet goes to x=931-140-12=779.
        /// </summary>
        private void DuzenleAltButonKonumlari()
        {
            try
            {
                btnKapat.Size = new System.Drawing.Size(90, 28);
                btnKapat.Location = new System.Drawing.Point(pnlBottom.ClientSize.Width - btnKapat.Width - 16, (pnlBottom.ClientSize.Height - btnKapat.Height) / 2);
                btnKaydet.Size = new System.Drawing.Size(140, 28);
                btnKaydet.Location = new System.Drawing.Point(btnKapat.Left - btnKaydet.Width - 12, (pnlBottom.ClientSize.Height - btnKaydet.Height) / 2);
            }
            catch { }
        }

        /// <summary>
        /// Hides all four pages and then shows only the target, fill-docked and brought to the
        /// front. This keeps exactly one page visible. Nav button colours switch the same way: the
        /// previous button returns to the neutral palette and the new one gets the blue highlight.
        /// </summary>
        private void SetActivePage(PanelControl targetPage, SimpleButton navBtn)
        {
            pnlPageSaha.Visible = false;
            pnlPageOfis.Visible = false;
            pnlPageHizliSatis.Visible = false;
            pnlPagePos.Visible = false;

            targetPage.Visible = true;
            targetPage.Dock = DockStyle.Fill;
            targetPage.BringToFront();

            // On the first call from the constructor there is no previous button to restore.
            if (_activeNavButton != null)
            {
                _activeNavButton.Appearance.BackColor = System.Drawing.Color.FromArgb(241, 245, 249);
                _activeNavButton.Appearance.ForeColor = System.Drawing.Color.FromArgb(30, 41, 59);
            }

            _activeNavButton = navBtn;
            _activeNavButton.Appearance.BackColor = System.Drawing.Color.FromArgb(37, 99, 235);
            _activeNavButton.Appearance.ForeColor = System.Drawing.Color.White;
        }

        /// <summary>
        /// Shared Click handler for all four nav buttons, as wired in InitializeComponent. It
        /// compares the sender by reference, and a sender that is none of the four changes nothing.
        /// </summary>
        private void BtnNav_Click(object sender, EventArgs e)
        {
            if (sender == btnNavSaha)
            {
                SetActivePage(pnlPageSaha, btnNavSaha);
                return;
            }
            if (sender == btnNavOfis)
            {
                SetActivePage(pnlPageOfis, btnNavOfis);
                return;
            }
            if (sender == btnNavHizliSatis)
            {
                SetActivePage(pnlPageHizliSatis, btnNavHizliSatis);
                return;
            }
            if (sender == btnNavPos)
            {
                SetActivePage(pnlPagePos, btnNavPos);
            }
        }

        #region PosKey Tarzı Bağlantı Tarayıcı ve Filtreleme Eventleri

        /// <summary>
        /// Full, unfiltered device list from the most recent completed scan. It starts empty and is
        /// replaced wholesale when a scan finishes.
        /// </summary>
        private List<PosBaglantiCihazi> _sonTaramaCihazlari = new List<PosBaglantiCihazi>();
        /// <summary>
        /// Current grid filter. It holds "Tumu" for all rows, or one of the channel codes
        /// "SeriPort", "Bluetooth" or "TcpIp" that are compared against
        /// PosBaglantiCihazi.KanalKodu.
        /// </summary>
        private string _aktifKanalFiltre = "Tumu";

        /// <summary>
        /// Recolours the four filter pills so the one matching _aktifKanalFiltre gets the same
        /// blue/white highlight as the active nav button. Any other value leaves all four neutral.
        /// </summary>
        private void FiltreButonStilleriniGuncelle()
        {
            void Stil(SimpleButton btn, bool secili)
            {
                btn.Appearance.BackColor = secili ? System.Drawing.Color.FromArgb(37, 99, 235) : System.Drawing.Color.FromArgb(241, 245, 249);
                btn.Appearance.ForeColor = secili ? System.Drawing.Color.White : System.Drawing.Color.FromArgb(51, 65, 85);
            }
            Stil(btnFiltreTumu, _aktifKanalFiltre == "Tumu");
            Stil(btnFiltreCom, _aktifKanalFiltre == "SeriPort");
            Stil(btnFiltreBt, _aktifKanalFiltre == "Bluetooth");
            Stil(btnFiltreWifi, _aktifKanalFiltre == "TcpIp");
        }

        /// <summary>
        /// Used by the pill clicks and again at the end of every scan, so a chosen filter survives
        /// a rescan.
        /// </summary>
        private void FiltreUygula(string kanalFiltre)
        {
            _aktifKanalFiltre = kanalFiltre;
            FiltreButonStilleriniGuncelle();

            if (_aktifKanalFiltre == "Tumu")
            {
                // "Tumu" binds the stored list itself. Every other filter binds a fresh filtered
                // copy, so the stored full list is never narrowed and switching back to "Tumu"
                // shows every row again.
                grdPosBaglantilar.DataSource = _sonTaramaCihazlari;
            }
            else
            {
                grdPosBaglantilar.DataSource = _sonTaramaCihazlari
                    .Where(c => c.KanalKodu == _aktifKanalFiltre).ToList();
            }
            // Makes the grid re-read its rows. The same list instance can be rebound after its
            // contents were replaced, and the empty-area message may also need repainting.
            grdPosBaglantilar.RefreshDataSource();
        }

        /// <summary>
        /// Seçili bağlantı kanalına ait ayar panelini gösterir ve seçili hedefin özetini günceller.
        /// </summary>
        private void AktifPosKanaliniGoster(string kanal)
        {
            // The channel is normalised once, so the three comparisons below use the same value.
            // Exactly one panel becomes visible when the normalised value equals one of the three
            // codes.
            string k = PosTerminalServisi.NormalizeBaglantiTuru(kanal);
            pnlPosSeriAyar.Visible = (k == "SeriPort");
            pnlPosBtAyar.Visible = (k == "Bluetooth");
            pnlPosTcpAyar.Visible = (k == "TcpIp");

            // Alt panel BT Baud referansını gizli combobox'tan ana combobox'a senkronize et (çakışma önlemi)
            if (_cmbBtBaud != null && cmbPosBaud.SelectedItem != null)
            {
                // _cmbBtBaud is null until BuildPosPage creates it, so calls before that point
                // skip the sync.
                _cmbBtBaud.SelectedItem = cmbPosBaud.SelectedItem;
            }

            // Throwaway parameter object built only to feed KisaBaglantiOzeti. It is never saved.
            // Its field mapping matches BtnKaydet_Click, so the label previews the connection that
            // Save would store. An unparsable or missing baud falls back to 9600.
            var hedef = new SistemParametreleri
            {
                PosBaglantiTuru = k,
                PosPortAdi = SeciliComPortAl(k),
                PosBaudRate = int.TryParse(cmbPosBaud.SelectedItem?.ToString(), out int b) ? b : 9600,
                PosIpAdresi = txtPosIp.Text.Trim(),
                PosTcpPort = (int)spnPosTcpPort.Value,
                PosBluetoothCihazAdi = txtBtCihazAdi.Text.Trim(),
                PosBluetoothAdres = txtBtMac.Text.Trim(),
                PosModeli = cmbPosModel.SelectedItem?.ToString() ?? "Standart POS (GMP-3)"
            };

            lblPosTestDurum.Text = "Seçili Hedef: " + PosTerminalServisi.KisaBaglantiOzeti(hedef);
            lblPosTestDurum.ForeColor = System.Drawing.Color.FromArgb(71, 85, 105);
        }

        /// <summary>
        /// Bluetooth reads the paired-COM combo and every other channel reads the serial combo.
        /// When nothing is selected in the serial combo, its typed text is used instead.
        /// </summary>
        private string SeciliComPortAl(string kanal)
        {
            string ham = kanal == "Bluetooth"
                ? cmbBtComPort.SelectedItem?.ToString() ?? ""
                : cmbPosPort.SelectedItem?.ToString() ?? cmbPosPort.Text ?? "";
            // Pulls the first whole-word COM name out of a display string and upper-cases it. For
            // example, "com12 (USB Serial)" gives "COM12". The "(Doğrudan BT RFCOMM)" entry has no
            // match and gives "", which stands for no COM port.
            var m = System.Text.RegularExpressions.Regex.Match(ham, @"\b(COM\d+)\b", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            return m.Success ? m.Groups[1].Value.ToUpperInvariant() : "";
        }

        /// <summary>
        /// Copies one scanned device row into the channel settings. A single click passes
        /// otomatikAktifEt=false and only fills the fields. A double click passes true, which also
        /// ticks the integration checkbox.
        /// </summary>
        private void CihazSatiriniSec(PosBaglantiCihazi cih, bool otomatikAktifEt)
        {
            if (otomatikAktifEt && !chkPosAktif.Checked)
            {
                chkPosAktif.Checked = true;
            }

            string kanal = PosTerminalServisi.NormalizeBaglantiTuru(cih.KanalKodu);
            // Switching the radio group selects the channel. The explicit AktifPosKanaliniGoster
            // call at the end refreshes the panels and summary either way.
            rgPosKanal.EditValue = kanal;

            if (kanal == "SeriPort")
            {
                if (!string.IsNullOrWhiteSpace(cih.ComPort))
                {
                    // A port found in the device row may be missing from the combo, for example
                    // after the list was refreshed. Adding it first lets the selection below land
                    // on a real list item.
                    if (!cmbPosPort.Properties.Items.Contains(cih.ComPort))
                    {
                        cmbPosPort.Properties.Items.Add(cih.ComPort);
                    }
                    cmbPosPort.SelectedItem = cih.ComPort;
                }
            }
            else if (kanal == "Bluetooth")
            {
                txtBtCihazAdi.Text = cih.CihazAdi;
                txtBtMac.Text = cih.BluetoothAdres;
                if (!string.IsNullOrWhiteSpace(cih.ComPort))
                {
                    if (!cmbBtComPort.Properties.Items.Contains(cih.ComPort))
                    {
                        cmbBtComPort.Properties.Items.Add(cih.ComPort);
                    }
                    cmbBtComPort.SelectedItem = cih.ComPort;
                }
                else
                {
                    // Index 0 is the "(Doğrudan BT RFCOMM)" entry that every fill of this combo
                    // inserts first. It makes SeciliComPortAl return "" for a Bluetooth device
                    // without a paired COM port.
                    cmbBtComPort.SelectedIndex = 0;
                }
            }
            else if (kanal == "TcpIp")
            {
                txtPosIp.Text = cih.IpAdresi;
                // Only ports in the spin editor's 1–65535 range are copied. A row with port 0
                // keeps whatever port was already entered.
                if (cih.TcpPort > 0 && cih.TcpPort <= 65535)
                {
                    spnPosTcpPort.Value = cih.TcpPort;
                }
            }

            AktifPosKanaliniGoster(kanal);
            // Replaces the summary text that AktifPosKanaliniGoster has just written with a
            // confirmation naming the chosen device and its address.
            lblPosTestDurum.Text = $"✓ Seçildi: {cih.CihazAdi} ({cih.AdresVeyaPort}) — Bağlantıyı test edip Kaydet'e basabilirsiniz.";
            lblPosTestDurum.ForeColor = System.Drawing.Color.FromArgb(29, 78, 216);
        }

        /// <summary>
        /// COM/USB, Bluetooth ve ağ bağlantılarını arka planda tarar ve sonuçları tabloya yansıtır.
        /// </summary>
        private async Task PosBaglantilariTaraAsync(bool derinTarama)
        {
            // Önceki tarama iptal edilir
            try
            {
                // Cancels any scan still running, so only the newest scan applies its results. The
                // older scan sees its own token cancelled after its await and returns early.
                _posScanCts?.Cancel();
            }
            catch { }
            // The old source is disposed only after cancelling. The token is then copied to a
            // local, so later checks in this call refer to this scan's token even if another scan
            // replaces _posScanCts meanwhile.
            _posScanCts?.Dispose();
            _posScanCts = new System.Threading.CancellationTokenSource();
            var token = _posScanCts.Token;

            // The flag and the RefreshDataSource call at the end of this block make an empty grid
            // show the "scanning" message while results are pending.
            _posTaramaCalisiyor = true;
            btnPosTaramaHizli.Enabled = false;
            btnPosTaramaDerin.Enabled = false;
            // During a deep scan the quick button shows a short "↻ Tara" and the deep button
            // carries the progress text. During a quick scan the quick button itself shows
            // "Taranıyor...".
            btnPosTaramaHizli.Text = derinTarama ? "↻ Tara" : "Taranıyor...";
            if (derinTarama) btnPosTaramaDerin.Text = "Derin Taranıyor...";

            lblPosDurumCom.Text = "● COM/USB taranıyor...";
            lblPosDurumCom.ForeColor = System.Drawing.Color.FromArgb(100, 116, 139);

            lblPosDurumBt.Text = derinTarama ? "● Yakın Bluetooth cihazları aranıyor..." : "● Bluetooth taranıyor...";
            lblPosDurumBt.ForeColor = System.Drawing.Color.FromArgb(100, 116, 139);

            lblPosDurumWifi.Text = derinTarama ? "● Wi-Fi/Ağ POS portları taranıyor..." : "● Wi-Fi/Ağ kontrol ediliyor...";
            lblPosDurumWifi.ForeColor = System.Drawing.Color.FromArgb(100, 116, 139);

            grdPosBaglantilar.RefreshDataSource();

            try
            {
                // The null-conditional reads give a null IP if the text box has not been created.
                // In that case the TCP port falls back to 5000, the same default the spin editor
                // starts with.
                string hedefIp = txtPosIp?.Text?.Trim();
                int hedefTcpPort = spnPosTcpPort is null ? 5000 : (int)spnPosTcpPort.Value;

                var tarama = await PosTerminalServisi.AktifBaglantilariTaraAsync(derinTarama, hedefIp, hedefTcpPort, token);

                // After the await, the form may have closed or a newer scan may have cancelled
                // this token. In both cases the results are discarded without touching any
                // control.
                if (this.IsDisposed || token.IsCancellationRequested)
                {
                    return;
                }

                // Stores the full result set. The current filter is applied to it at the end of
                // the try block.
                _sonTaramaCihazlari = tarama.Cihazlar;

                // COM Portlarını doldur
                string oncekiCom = SeciliComPortAl("SeriPort");
                // The previous selection is captured before Clear, because clearing the items
                // loses it. Example: COM3 was selected and the scan returns COM1, COM3, so COM3
                // stays selected. A scan returning only COM1 selects COM1. A scan returning
                // nothing leaves index -1, so the "no active port" NullText shows.
                cmbPosPort.Properties.Items.Clear();
                foreach (var cp in tarama.ComPortlar)
                {
                    cmbPosPort.Properties.Items.Add(cp);
                }
                if (!string.IsNullOrEmpty(oncekiCom) && cmbPosPort.Properties.Items.Contains(oncekiCom))
                {
                    cmbPosPort.SelectedItem = oncekiCom;
                }
                else if (cmbPosPort.Properties.Items.Count > 0)
                {
                    cmbPosPort.SelectedIndex = 0;
                }
                else
                {
                    cmbPosPort.SelectedIndex = -1;
                }

                // BT Eşleşmiş COM Portlarını doldur
                string oncekiBtCom = SeciliComPortAl("Bluetooth");
                // The Bluetooth combo is rebuilt from the same port list, always with the direct
                // RFCOMM entry first, so index 0 keeps meaning "no COM port".
                cmbBtComPort.Properties.Items.Clear();
                cmbBtComPort.Properties.Items.Add("(Doğrudan BT RFCOMM)");
                foreach (var cp in tarama.ComPortlar)
                {
                    cmbBtComPort.Properties.Items.Add(cp);
                }

                // A previously chosen paired port survives the rescan only if it is still present.
                // Otherwise the selection falls back to the direct RFCOMM entry.
                if (!string.IsNullOrEmpty(oncekiBtCom) && cmbBtComPort.Properties.Items.Contains(oncekiBtCom))
                {
                    cmbBtComPort.SelectedItem = oncekiBtCom;
                }
                else
                {
                    cmbBtComPort.SelectedIndex = 0;
                }

                // Durum Özetleri
                lblPosDurumCom.Text = tarama.ComPortlar.Count > 0
                    ? "● COM: " + string.Join(", ", tarama.ComPortlar)
                    : "● COM/USB: Aktif port yok";
                lblPosDurumCom.ForeColor = tarama.ComPortlar.Count > 0
                    ? System.Drawing.Color.ForestGreen
                    : System.Drawing.Color.Crimson;

                // Counts Bluetooth rows in the full result set, not in the filtered grid. Example:
                // with the Wi-Fi filter active and two Bluetooth devices found, the label still
                // reads "(2 cihaz)".
                int btSayisi = tarama.Cihazlar.Count(c => c.KanalKodu == "Bluetooth");
                lblPosDurumBt.Text = tarama.BluetoothAdaptoruVar
                    ? $"● BT: Hazır ({btSayisi} cihaz)"
                    : "○ BT: Adaptör algılanmadı";
                lblPosDurumBt.ForeColor = tarama.BluetoothAdaptoruVar
                    ? System.Drawing.Color.FromArgb(29, 78, 216)
                    : System.Drawing.Color.FromArgb(100, 116, 139);

                // The summary text from the scan is shown only when a Wi-Fi or network connection
                // was reported. Otherwise a fixed "no connection" text is shown.
                lblPosDurumWifi.Text = tarama.WifiVeyaAgAktif
                    ? "● " + tarama.WifiOzet
                    : "● Wi-Fi / Ağ bağlantısı yok";
                lblPosDurumWifi.ForeColor = tarama.WifiVeyaAgAktif
                    ? System.Drawing.Color.ForestGreen
                    : System.Drawing.Color.Crimson;

                // Re-applies the last chosen filter to the new list, so a user who picked
                // "Bluetooth" still sees only Bluetooth rows after rescanning.
                FiltreUygula(_aktifKanalFiltre);
            }
            catch (OperationCanceledException) { }
            catch (Exception ex)
            {
                // Errors other than cancellation go to the status label instead of a dialog, so a
                // failing automatic scan on Shown does not interrupt the user.
                if (!this.IsDisposed)
                {
                    lblPosTestDurum.Text = "Tarama sırasında hata: " + ex.Message;
                }
            }
            finally
            {
                // Runs on the cancelled, failed and successful paths alike. It restores button
                // texts and enabled states and clears the flag. The final refresh repaints an
                // empty grid with the "nothing found" message.
                if (!this.IsDisposed)
                {
                    _posTaramaCalisiyor = false;
                    btnPosTaramaHizli.Enabled = true;
                    btnPosTaramaDerin.Enabled = true;
                    btnPosTaramaHizli.Text = "↻ Bağlantıları Tara";
                    btnPosTaramaDerin.Text = "Derin Tarama (BT && Ağ)";
                    grdPosBaglantilar.RefreshDataSource();
                }
            }
        }

        private async Task PosBaglantiTestEtAsync()
        {
            // Every input is read before the await, so the test uses the values shown at the
            // moment of the click. The defaults match BtnKaydet_Click: baud 9600 when unparsable,
            // and the first model name when none is selected.
            string kanal = PosTerminalServisi.NormalizeBaglantiTuru(rgPosKanal.EditValue?.ToString());
            string com = SeciliComPortAl(kanal);
            int baud = int.TryParse(cmbPosBaud.SelectedItem?.ToString(), out int b) ? b : 9600;
            string tcpIp = txtPosIp.Text.Trim();
            int tcpPort = (int)spnPosTcpPort.Value;
            string btMac = txtBtMac.Text.Trim();
            string btAd = txtBtCihazAdi.Text.Trim();
            string posModel = cmbPosModel.SelectedItem?.ToString() ?? "Standart POS (GMP-3)";

            // The button stays disabled until the test finishes, so one click cannot start
            // overlapping tests. The finally block re-enables it even when the test call throws.
            btnPosTest.Enabled = false;
            lblPosTestDurum.Text = "⏳ POS cihazı ile bağlantı ve el sıkışma test ediliyor...";
            lblPosTestDurum.ForeColor = System.Drawing.Color.FromArgb(180, 83, 9);

            try
            {
                var sonuc = await PosTerminalServisi.TestBaglantiAsync(kanal, com, baud, tcpIp, tcpPort, btMac, btAd, posModel);

                if (sonuc.Basarili)
                {
                    // Newlines in the service message become spaces so the single-line label can
                    // show it. The full multi-line text still appears in the message box.
                    lblPosTestDurum.Text = "✓ " + sonuc.Mesaj.Replace("\n", " ");
                    lblPosTestDurum.ForeColor = System.Drawing.Color.ForestGreen;
                    XtraMessageBox.Show(sonuc.Mesaj, "POS Bağlantısı Başarılı", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    // On failure only the first line of the message goes into the label. For
                    // example, "Port açılamadı\nAyrıntı..." becomes "Port açılamadı". The full
                    // text appears in the warning box.
                    lblPosTestDurum.Text = "✗ Bağlantı kurulamadı: " + sonuc.Mesaj.Split('\n')[0];
                    lblPosTestDurum.ForeColor = System.Drawing.Color.Crimson;
                    XtraMessageBox.Show(sonuc.Mesaj, "POS Cihazı Bulunamadı / Yanıt Yok", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            finally
            {
                btnPosTest.Enabled = true;
            }
        }
        #endregion

        #region Kontrol Vizibilitesi (Enabled)

        /// <summary>
        /// Enables or disables every connection setting together with the integration checkbox. It
        /// is wired to CheckedChanged and also called at the end of AyarlariYukle.
        /// </summary>
        private void GuncellePosKontrolDurumlari()
        {
            bool acik = chkPosAktif.Checked;
            rgPosKanal.Enabled = acik;
            lblPosModel.Enabled = acik;
            cmbPosModel.Enabled = acik;
            lblPosZamanAsimi.Enabled = acik;
            spnPosZamanAsimi.Enabled = acik;
            pnlPosSeriAyar.Enabled = acik;
            pnlPosBtAyar.Enabled = acik;
            pnlPosTcpAyar.Enabled = acik;
            // The test button is enabled no matter how the checkbox is set, so a connection can be
            // tested before integration is switched on.
            btnPosTest.Enabled = true;
        }

        /// <summary>
        /// All office printer, template and copy-count controls follow the auto-print checkbox. The
        /// same method runs when the checkbox changes and once after loading.
        /// </summary>
        private void GuncelleOfisKontrolDurumlari()
        {
            bool acik = chkOtomatikYazdir.Checked;
            lblOfisYazici.Enabled = acik;
            cmbOfisYazici.Enabled = acik;
            btnOfisTestYazdir.Enabled = acik;
            lblOfisSablon.Enabled = acik;
            cmbOfisSablon.Enabled = acik;
            lblOfisKopya.Enabled = acik;
            spnOfisKopya.Enabled = acik;
        }

        #endregion

        /// <summary>
        /// The field-pricing page has one checkbox and an explanatory label inside a fill-docked
        /// group. AyarlariYukle and BtnKaydet_Click map the checkbox to SahaSabitFiyatKullan.
        /// </summary>
        private void BuildSahaPage()
        {
            grpSaha = new GroupControl { Text = "📱 Saha Satış & Fiyatlandırma Parametreleri", Dock = DockStyle.Fill, Padding = new Padding(15) };
            grpSaha.AppearanceCaption.Font = new System.Drawing.Font("Segoe UI", 10f, System.Drawing.FontStyle.Bold);

            chkSabitFiyat = new CheckEdit { Text = "Sahada Stok Kartı Sabit Satış Fiyatını Kullan", Location = new System.Drawing.Point(20, 45), Size = new System.Drawing.Size(580, 26) };
            chkSabitFiyat.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5f, System.Drawing.FontStyle.Bold);

            lblSabitFiyatInfo = new LabelControl
            {
                Text = "• İşaretlenirse: Saha personeli stok kartındaki tanımlı sabit satış fiyatını görür.\n• İşaretsizse (Varsayılan): Her carinin geçmiş son hareketindeki özel fiyatı kullanılır.",
                Location = new System.Drawing.Point(42, 75),
                Font = new System.Drawing.Font("Segoe UI", 8.5f),
                ForeColor = System.Drawing.Color.FromArgb(100, 116, 139)
            };

            grpSaha.Controls.AddRange(new Control[] { chkSabitFiyat, lblSabitFiyatInfo });
            pnlPageSaha.Controls.Add(grpSaha);
        }

        /// <summary>
        /// Builds the office auto-print page: the switch, a printer picker with a test-print
        /// button, a template picker and a copy count. The printer list is filled later by
        /// AyarlariYukle.
        /// </summary>
        private void BuildOfisPage()
        {
            grpOfis = new GroupControl { Text = "🖨️ Merkez Ofis Otomatik Fiş / Dekont Yazdırma (Mobil Siparişler)", Dock = DockStyle.Fill, Padding = new Padding(15) };
            grpOfis.AppearanceCaption.Font = new System.Drawing.Font("Segoe UI", 10f, System.Drawing.FontStyle.Bold);

            chkOtomatikYazdir = new CheckEdit { Text = "Mobilden Sipariş Geldiğinde Ofis Yazıcısından Otomatik Fiş / Dekont Yazdır", Location = new System.Drawing.Point(20, 45), Size = new System.Drawing.Size(620, 26) };
            chkOtomatikYazdir.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5f, System.Drawing.FontStyle.Bold);

            lblOtomatikYazdirInfo = new LabelControl
            {
                Text = "• VELRELOR programı açık olmasa dahi (bilgisayar açıkken) ofisteki yazıcıdan anında fiş dökülür.",
                Location = new System.Drawing.Point(42, 75),
                Font = new System.Drawing.Font("Segoe UI", 8.5f),
                ForeColor = System.Drawing.Color.FromArgb(100, 116, 139)
            };

            lblOfisYazici = new LabelControl { Text = "Ofis Yazıcısı (USB / WiFi / Ağ Yazıcısı):", Location = new System.Drawing.Point(20, 115), Font = new System.Drawing.Font("Segoe UI", 9f, System.Drawing.FontStyle.Bold) };
            cmbOfisYazici = new ComboBoxEdit { Location = new System.Drawing.Point(20, 138), Size = new System.Drawing.Size(420, 26) };
            cmbOfisYazici.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;

            btnOfisTestYazdir = new SimpleButton { Text = "Test Çıktısı Al", Location = new System.Drawing.Point(450, 138), Size = new System.Drawing.Size(130, 26) };
            // Sends a test print using the printer and template selected at the time of the click.
            // An empty printer name is passed as "" when nothing is selected. Any exception from
            // printing is shown in an error box instead of propagating.
            btnOfisTestYazdir.Click += (s, e) => {
                try
                {
                    string y = cmbOfisYazici.SelectedItem?.ToString() ?? "";
                    string ss = cmbOfisSablon.SelectedItem?.ToString() ?? "Termal_80mm_Dekont.repx";
                    // Template entries look like "file.repx (description)", so only the text
                    // before the first space is passed. For example, "Termal_80mm_Dekont.repx
                    // (80mm ...)" becomes "Termal_80mm_Dekont.repx". SablonAdiniCikar applies the
                    // same rule when saving.
                    int pos = ss.IndexOf(' ');
                    if (pos > 0) ss = ss.Substring(0, pos);
                    RaporYardimcisi.TestFisiYazdir(y, ss);
                    XtraMessageBox.Show($"Test çıktısı '{y}' yazıcısına gönderildi!", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                catch (Exception ex) { XtraMessageBox.Show("Yazdırma hatası: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error); }
            };

            lblOfisSablon = new LabelControl { Text = "Yazdırma Şablonu (Dekont / Fiş Biçimi):", Location = new System.Drawing.Point(20, 180), Font = new System.Drawing.Font("Segoe UI", 9f, System.Drawing.FontStyle.Bold) };
            cmbOfisSablon = new ComboBoxEdit { Location = new System.Drawing.Point(20, 203), Size = new System.Drawing.Size(420, 26) };
            cmbOfisSablon.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            // The combo must hold its entries before AyarlariYukle, because SeciliSablonAyarla
            // selects by matching against them.
            DoldurSablonCombo(cmbOfisSablon);

            lblOfisKopya = new LabelControl { Text = "Kopya Sayısı:", Location = new System.Drawing.Point(450, 180), Font = new System.Drawing.Font("Segoe UI", 9f, System.Drawing.FontStyle.Bold) };
            spnOfisKopya = new SpinEdit { Location = new System.Drawing.Point(450, 203), Size = new System.Drawing.Size(130, 26) };
            // Copy count is limited to 1–10 in the editor. AyarlariYukle also raises stored values
            // below 1 to 1 before assigning.
            spnOfisKopya.Properties.MinValue = 1;
            spnOfisKopya.Properties.MaxValue = 10;
            spnOfisKopya.Value = 1;

            // CheckedChanged does not fire when a loaded value equals the current one, which is
            // why AyarlariYukle also calls GuncelleOfisKontrolDurumlari explicitly.
            chkOtomatikYazdir.CheckedChanged += (s, e) => GuncelleOfisKontrolDurumlari();

            grpOfis.Controls.AddRange(new Control[] {
                chkOtomatikYazdir, lblOtomatikYazdirInfo, lblOfisYazici, cmbOfisYazici, btnOfisTestYazdir,
                lblOfisSablon, cmbOfisSablon, lblOfisKopya, spnOfisKopya
            });
            pnlPageOfis.Controls.Add(grpOfis);
        }

        /// <summary>
        /// Builds the quick-sale page: three behaviour switches with explanations, a printer and
        /// template picker, a copy count, and a button that opens the quick-product editor.
        /// </summary>
        private void BuildHizliSatisPage()
        {
            grpHizliSatis = new GroupControl { Text = "🛒 Hızlı Satış (POS) Parametreleri ve Kontrolleri", Dock = DockStyle.Fill, Padding = new Padding(15) };
            grpHizliSatis.AppearanceCaption.Font = new System.Drawing.Font("Segoe UI", 10f, System.Drawing.FontStyle.Bold);

            chkHizliFisYazdir = new CheckEdit { Text = "Satış Ekranında 'Fiş Yazdır [F8]' Kutusu Varsayılan Olarak Açık Gelsin", Location = new System.Drawing.Point(20, 45), Size = new System.Drawing.Size(620, 26) };
            chkHizliFisYazdir.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5f, System.Drawing.FontStyle.Bold);
            lblHizliFisYazdirInfo = new LabelControl { Text = "• Satış onaylandığında otomatik olarak fiş dökümü başlatılır.", Location = new System.Drawing.Point(42, 72), Font = new System.Drawing.Font("Segoe UI", 8.5f), ForeColor = System.Drawing.Color.FromArgb(100, 116, 139) };

            chkHizliStokKontrol = new CheckEdit { Text = "Stok Miktar Kontrolü Yapılsın (Yetersiz stokta uyar/engelle)", Location = new System.Drawing.Point(20, 100), Size = new System.Drawing.Size(620, 26) };
            chkHizliStokKontrol.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5f, System.Drawing.FontStyle.Bold);
            lblHizliStokInfo = new LabelControl { Text = "• İşaretlenirse: Stokta yeterli adet yoksa kasiyere uyarı verilir ve stok eksiye düşürülmez.", Location = new System.Drawing.Point(42, 127), Font = new System.Drawing.Font("Segoe UI", 8.5f), ForeColor = System.Drawing.Color.FromArgb(100, 116, 139) };

            chkHizliCariLimit = new CheckEdit { Text = "Cari Risk / Borç Limit Kontrolü Yapılsın", Location = new System.Drawing.Point(20, 155), Size = new System.Drawing.Size(620, 26) };
            chkHizliCariLimit.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5f, System.Drawing.FontStyle.Bold);
            lblHizliCariLimitInfo = new LabelControl { Text = "• İşaretlenirse: [F4] Veresiye satışta müşterinin borç limiti aşılıyorsa uyarı penceresi açılır.", Location = new System.Drawing.Point(42, 182), Font = new System.Drawing.Font("Segoe UI", 8.5f), ForeColor = System.Drawing.Color.FromArgb(100, 116, 139) };

            lblHizliYazici = new LabelControl { Text = "Hızlı Satış Fiş Yazıcısı:", Location = new System.Drawing.Point(20, 220), Font = new System.Drawing.Font("Segoe UI", 9f, System.Drawing.FontStyle.Bold) };
            cmbHizliYazici = new ComboBoxEdit { Location = new System.Drawing.Point(20, 243), Size = new System.Drawing.Size(420, 26) };
            cmbHizliYazici.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;

            lblHizliSablon = new LabelControl { Text = "Hızlı Satış Fiş / Dekont Şablonu:", Location = new System.Drawing.Point(20, 280), Font = new System.Drawing.Font("Segoe UI", 9f, System.Drawing.FontStyle.Bold) };
            cmbHizliSablon = new ComboBoxEdit { Location = new System.Drawing.Point(20, 303), Size = new System.Drawing.Size(420, 26) };
            cmbHizliSablon.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            DoldurSablonCombo(cmbHizliSablon);

            lblHizliKopya = new LabelControl { Text = "Kopya Sayısı:", Location = new System.Drawing.Point(450, 280), Font = new System.Drawing.Font("Segoe UI", 9f, System.Drawing.FontStyle.Bold) };
            spnHizliKopya = new SpinEdit { Location = new System.Drawing.Point(450, 303), Size = new System.Drawing.Size(130, 26) };
            spnHizliKopya.Properties.MinValue = 1;
            spnHizliKopya.Properties.MaxValue = 10;
            spnHizliKopya.Value = 1;

            btnHizliUrunAyar = new SimpleButton { Text = "⚡ Sık Satılan Hızlı Ürünleri Özelleştir (Ekle / Çıkar / Sırala)", Location = new System.Drawing.Point(20, 350), Size = new System.Drawing.Size(380, 35) };
            btnHizliUrunAyar.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5f, System.Drawing.FontStyle.Bold);
            btnHizliUrunAyar.Click += (s, e) =>
            {
                // The product editor is shown modally and disposed when closed. Nothing is read
                // back from it here.
                using (var frm = new frmHizliUrunSecimi())
                {
                    frm.ShowDialog(this);
                }
            };

            grpHizliSatis.Controls.AddRange(new Control[] {
                chkHizliFisYazdir, lblHizliFisYazdirInfo, chkHizliStokKontrol, lblHizliStokInfo, chkHizliCariLimit, lblHizliCariLimitInfo,
                lblHizliYazici, cmbHizliYazici, lblHizliSablon, cmbHizliSablon, lblHizliKopya, spnHizliKopya, btnHizliUrunAyar
            });
            pnlPageHizliSatis.Controls.Add(grpHizliSatis);
        }

        /// <summary>
        /// Builds the payment-terminal page from top to bottom: the integration switch, the channel
        /// and model settings with one sub-panel per channel, a toolbar with filter pills and scan
        /// buttons, the device grid, and a bottom bar with the test button and status text. It also
        /// wires the page's event handlers.
        /// </summary>
        private void BuildPosPage()
        {
            // POS Sayfasını yatay düzenli ve taşmaya karşı kaydırılabilir paneline sarıyoruz
            var posScrollHost = new System.Windows.Forms.Panel
            {
                Dock = DockStyle.Fill,
                AutoScroll = true,
                BackColor = System.Drawing.Color.Transparent
            };

            // The group starts at a fixed 846x420. PosSayfaDuzenle later either fills the scroll
            // host with it or keeps a fixed minimum size and turns on scroll bars.
            grpPos = new GroupControl { Text = "POS Cihazı / Banka Terminali ve Aktif Bağlantı Yönetimi", Location = new System.Drawing.Point(0, 0), Size = new System.Drawing.Size(846, 420), Padding = new Padding(8, 4, 8, 4) };
            grpPos.AppearanceCaption.Font = new System.Drawing.Font("Segoe UI", 9.75f, System.Drawing.FontStyle.Bold);

            // 1. Üst Panel — POS entegrasyon anahtarı
            var pnlPosToggle = new PanelControl { Dock = DockStyle.Top, Size = new System.Drawing.Size(830, 30), BorderStyle = BorderStyles.NoBorder };
            pnlPosToggle.Appearance.BackColor = System.Drawing.Color.White;
            pnlPosToggle.Appearance.Options.UseBackColor = true;

            chkPosAktif = new CheckEdit { Text = "POS Cihazı / Banka Terminali Entegrasyonunu Etkinleştir", Location = new System.Drawing.Point(6, 4), Size = new System.Drawing.Size(406, 22) };
            chkPosAktif.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.25f, System.Drawing.FontStyle.Bold);
            lblPosAktifInfo = new LabelControl { Text = "— Hızlı Satış [F3] ve Cari POS ekranlarında seçili aktif kanaldan onay alınır.", Location = new System.Drawing.Point(416, 6), AutoSizeMode = LabelAutoSizeMode.None, Size = new System.Drawing.Size(408, 18), AutoEllipsis = true, Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right, Font = new System.Drawing.Font("Segoe UI", 8.25f), ForeColor = System.Drawing.Color.FromArgb(100, 116, 139) };
            pnlPosToggle.Controls.AddRange(new Control[] { chkPosAktif, lblPosAktifInfo });

            // 2. Panel — Bağlantı ayarları (compact)
            var pnlPosAyar = new PanelControl { Dock = DockStyle.Top, Size = new System.Drawing.Size(830, 104), BorderStyle = BorderStyles.Simple };
            pnlPosAyar.Appearance.BackColor = System.Drawing.Color.FromArgb(248, 250, 252);
            pnlPosAyar.Appearance.Options.UseBackColor = true;

            var lblPosKanalBasligi = new LabelControl { Text = "Bağlantı Kanalı Türü:", Location = new System.Drawing.Point(12, 5), Font = new System.Drawing.Font("Segoe UI", 8.5f, System.Drawing.FontStyle.Bold) };
            rgPosKanal = new RadioGroup { Location = new System.Drawing.Point(12, 22), Size = new System.Drawing.Size(458, 24) };
            rgPosKanal.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            rgPosKanal.Properties.Appearance.Options.UseBackColor = true;
            rgPosKanal.BorderStyle = BorderStyles.NoBorder;
            rgPosKanal.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.5f, System.Drawing.FontStyle.Bold);
            // Three columns lay the items out in one row. The item values "SeriPort", "Bluetooth"
            // and "TcpIp" are the channel codes compared throughout this form.
            rgPosKanal.Properties.Columns = 3;
            rgPosKanal.Properties.Items.AddRange(new RadioGroupItem[]
            {
                new RadioGroupItem("SeriPort", "USB / Seri (COM)"),
                new RadioGroupItem("Bluetooth", "Bluetooth (BT)"),
                new RadioGroupItem("TcpIp", "Wi-Fi / Ağ (TCP)")
            });
            // Default channel before AyarlariYukle overwrites it with the stored one.
            rgPosKanal.EditValue = "SeriPort";

            // Model seçimi ve Zaman Aşımı sağ tarafta konumlanır
            lblPosModel = new LabelControl { Text = "POS Cihazı Modeli / Protokolü:", Location = new System.Drawing.Point(486, 5), Font = new System.Drawing.Font("Segoe UI", 8.5f, System.Drawing.FontStyle.Bold) };
            cmbPosModel = new ComboBoxEdit { Location = new System.Drawing.Point(486, 22), Size = new System.Drawing.Size(330, 24) };
            cmbPosModel.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            // The first entry is also the fallback name used when no model is selected, both when
            // testing and when saving.
            cmbPosModel.Properties.Items.AddRange(new[] {
                "Standart POS (GMP-3)",
                "Standart Kablolu POS (GMP-3 / COM)",
                "Ingenico iPP / iCT / iWE Serisi",
                "Beko / Token 300TR",
                "Hugin T300 / VX675",
                "Verifone / Pax / Pavo Ağ POS",
                "Simülasyon / Test Modu"
            });

            lblPosZamanAsimi = new LabelControl { Text = "Zaman Aşımı (Sn):", Location = new System.Drawing.Point(696, 51), Font = new System.Drawing.Font("Segoe UI", 8.5f, System.Drawing.FontStyle.Bold) };
            spnPosZamanAsimi = new SpinEdit { Location = new System.Drawing.Point(696, 69), Size = new System.Drawing.Size(120, 24) };
            // Timeout range 10–120 seconds. AyarlariYukle clamps stored values into the same
            // range.
            spnPosZamanAsimi.Properties.MinValue = 10;
            spnPosZamanAsimi.Properties.MaxValue = 120;
            spnPosZamanAsimi.Value = 30;

            // Genişliğe göre dinamik yerleşim
            pnlPosAyar.Resize += (s, e) =>
            {
                // Keeps the model picker and timeout box right-aligned with a 14 px margin once
                // the panel is wider than 600 px. Example with w=900: rightEdge=886,
                // colWidth=max(482,554)=554, combo width=max(180,332)=332, timeout
                // left=886-120=766. With w=700 the column stays at 482 and the combo narrows to
                // 204.
                int w = pnlPosAyar.ClientSize.Width;
                if (w > 600)
                {
                    int rightEdge = w - 14;
                    int colWidth = System.Math.Max(482, rightEdge - 332);
                    lblPosModel.Left = colWidth;
                    cmbPosModel.Location = new System.Drawing.Point(colWidth, 22);
                    cmbPosModel.Width = System.Math.Max(180, rightEdge - colWidth);

                    int zamanLeft = rightEdge - spnPosZamanAsimi.Width;
                    lblPosZamanAsimi.Left = zamanLeft;
                    spnPosZamanAsimi.Location = new System.Drawing.Point(zamanLeft, 69);
                }
            };

            // A. Seri / USB Kontrolleri
            pnlPosSeriAyar = new PanelControl { Location = new System.Drawing.Point(10, 49), Size = new System.Drawing.Size(668, 50), BorderStyle = BorderStyles.NoBorder };
            // The serial, Bluetooth and TCP panels share location (10,49) and size 668x50. They
            // sit on top of each other, and AktifPosKanaliniGoster shows one at a time.
            pnlPosSeriAyar.Appearance.BackColor = System.Drawing.Color.Transparent;
            pnlPosSeriAyar.Appearance.Options.UseBackColor = true;
            lblPosPort = new LabelControl { Text = "Aktif COM Portu (Yalnızca Algılananlar):", Location = new System.Drawing.Point(2, 2), Font = new System.Drawing.Font("Segoe UI", 8.5f, System.Drawing.FontStyle.Bold) };
            cmbPosPort = new ComboBoxEdit { Location = new System.Drawing.Point(2, 20), Size = new System.Drawing.Size(270, 24) };
            cmbPosPort.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            // The text shown when SelectedIndex is -1, which a scan or load sets when no COM port
            // was found.
            cmbPosPort.Properties.NullText = "Algılanan aktif COM portu yok";

            lblPosBaud = new LabelControl { Text = "Baud Rate:", Location = new System.Drawing.Point(288, 2), Font = new System.Drawing.Font("Segoe UI", 8.5f, System.Drawing.FontStyle.Bold) };
            cmbPosBaud = new ComboBoxEdit { Location = new System.Drawing.Point(288, 20), Size = new System.Drawing.Size(125, 24) };
            cmbPosBaud.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            // The stored baud is matched against these strings. An unmatched value falls back to
            // the first entry, "9600".
            cmbPosBaud.Properties.Items.AddRange(new[] { "9600", "19200", "38400", "57600", "115200" });

            var lblPosSeriIpucu = new LabelControl { Text = "Takılı USB/Seri port yoksa liste boş kalır.\nCihazı takıp 'Tara'ya basın.", Location = new System.Drawing.Point(428, 16), Size = new System.Drawing.Size(235, 30), AutoSizeMode = LabelAutoSizeMode.None, Font = new System.Drawing.Font("Segoe UI", 8f), ForeColor = System.Drawing.Color.FromArgb(100, 116, 139) };
            pnlPosSeriAyar.Controls.AddRange(new Control[] { lblPosPort, cmbPosPort, lblPosBaud, cmbPosBaud, lblPosSeriIpucu });

            // B. Bluetooth & BT-SPP Kontrolleri
            pnlPosBtAyar = new PanelControl { Location = new System.Drawing.Point(10, 49), Size = new System.Drawing.Size(668, 50), BorderStyle = BorderStyles.NoBorder, Visible = false };
            pnlPosBtAyar.Appearance.BackColor = System.Drawing.Color.Transparent;
            pnlPosBtAyar.Appearance.Options.UseBackColor = true;

            lblBtCihaz = new LabelControl { Text = "Bluetooth Cihaz Adı:", Location = new System.Drawing.Point(2, 2), Font = new System.Drawing.Font("Segoe UI", 8.5f, System.Drawing.FontStyle.Bold) };
            txtBtCihazAdi = new TextEdit { Location = new System.Drawing.Point(2, 20), Size = new System.Drawing.Size(190, 24) };
            txtBtCihazAdi.Properties.NullValuePrompt = "Aşağıdaki tablodan seçiniz";

            lblBtMac = new LabelControl { Text = "BT MAC Adresi:", Location = new System.Drawing.Point(202, 2), Font = new System.Drawing.Font("Segoe UI", 8.5f, System.Drawing.FontStyle.Bold) };
            txtBtMac = new TextEdit { Location = new System.Drawing.Point(202, 20), Size = new System.Drawing.Size(145, 24) };
            txtBtMac.Properties.NullValuePrompt = "XX:XX:XX:XX:XX:XX";

            lblBtCom = new LabelControl { Text = "Eşleşen COM (Varsa):", Location = new System.Drawing.Point(358, 2), Font = new System.Drawing.Font("Segoe UI", 8.5f, System.Drawing.FontStyle.Bold) };
            cmbBtComPort = new ComboBoxEdit { Location = new System.Drawing.Point(358, 20), Size = new System.Drawing.Size(180, 24) };
            cmbBtComPort.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            // The direct RFCOMM entry at index 0 is the default and means the Bluetooth device is
            // used without a paired COM port.
            cmbBtComPort.Properties.Items.Add("(Doğrudan BT RFCOMM)");
            cmbBtComPort.SelectedIndex = 0;

            var lblBtBaud = new LabelControl { Text = "Baud:", Location = new System.Drawing.Point(548, 2), Font = new System.Drawing.Font("Segoe UI", 8.5f, System.Drawing.FontStyle.Bold) };
            _cmbBtBaud = new ComboBoxEdit { Location = new System.Drawing.Point(548, 20), Size = new System.Drawing.Size(110, 24) };
            _cmbBtBaud.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            _cmbBtBaud.Properties.Items.AddRange(new[] { "9600", "19200", "38400", "57600", "115200" });
            _cmbBtBaud.SelectedIndex = 0;
            // A change here is written to cmbPosBaud, the only baud value used for testing and
            // saving. AktifPosKanaliniGoster and AyarlariYukle copy in the other direction, so
            // both boxes show the same rate.
            _cmbBtBaud.SelectedIndexChanged += (s, e) => {
                if (_cmbBtBaud.SelectedItem != null)
                    cmbPosBaud.SelectedItem = _cmbBtBaud.SelectedItem;
            };

            pnlPosBtAyar.Controls.AddRange(new Control[] { lblBtCihaz, txtBtCihazAdi, lblBtMac, txtBtMac, lblBtCom, cmbBtComPort, lblBtBaud, _cmbBtBaud });

            // C. TCP/IP / Wi-Fi / LAN Kontrolleri
            pnlPosTcpAyar = new PanelControl { Location = new System.Drawing.Point(10, 49), Size = new System.Drawing.Size(668, 50), BorderStyle = BorderStyles.NoBorder, Visible = false };
            pnlPosTcpAyar.Appearance.BackColor = System.Drawing.Color.Transparent;
            pnlPosTcpAyar.Appearance.Options.UseBackColor = true;

            lblPosIp = new LabelControl { Text = "POS IP Adresi (Wi-Fi / LAN):", Location = new System.Drawing.Point(2, 2), Font = new System.Drawing.Font("Segoe UI", 8.5f, System.Drawing.FontStyle.Bold) };
            txtPosIp = new TextEdit { Location = new System.Drawing.Point(2, 20), Size = new System.Drawing.Size(205, 24) };
            txtPosIp.Properties.NullValuePrompt = "Örn: 192.168.1.50";

            lblPosTcpPort = new LabelControl { Text = "TCP Port:", Location = new System.Drawing.Point(220, 2), Font = new System.Drawing.Font("Segoe UI", 8.5f, System.Drawing.FontStyle.Bold) };
            spnPosTcpPort = new SpinEdit { Location = new System.Drawing.Point(220, 20), Size = new System.Drawing.Size(105, 24) };
            spnPosTcpPort.Properties.MinValue = 1;
            spnPosTcpPort.Properties.MaxValue = 65535;
            spnPosTcpPort.Properties.IsFloatValue = false;
            spnPosTcpPort.Value = 5000;

            // Sık Kullanılan Hızlı Port Butonları — taşmayı önlemek için kompakt yerleştirildi
            var lblHizliPort = new LabelControl { Text = "Hızlı Port Seç:", Location = new System.Drawing.Point(340, 2), Font = new System.Drawing.Font("Segoe UI", 8.25f, System.Drawing.FontStyle.Bold), ForeColor = System.Drawing.Color.FromArgb(71, 85, 105) };
            pnlPosTcpAyar.Controls.AddRange(new Control[] { lblPosIp, txtPosIp, lblPosTcpPort, spnPosTcpPort, lblHizliPort });

            int[] hizliPortlar = { 5000, 4000, 5555, 9000 };
            for (int i = 0; i < hizliPortlar.Length; i++)
            {
                // Copying the loop value into a local gives each button its own port for its click
                // handler. Buttons sit 62 px apart at x=340, 402, 464 and 526, and each is 56 px
                // wide.
                int pVal = hizliPortlar[i];
                var btnPort = new SimpleButton { Text = pVal.ToString(), Location = new System.Drawing.Point(340 + i * 62, 20), Size = new System.Drawing.Size(56, 24) };
                btnPort.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25f, System.Drawing.FontStyle.Bold);
                btnPort.Click += (s, e) => { spnPosTcpPort.Value = pVal; };
                pnlPosTcpAyar.Controls.Add(btnPort);
            }

            pnlPosAyar.Controls.AddRange(new Control[] { lblPosKanalBasligi, rgPosKanal, lblPosModel, cmbPosModel, lblPosZamanAsimi, spnPosZamanAsimi, pnlPosSeriAyar, pnlPosBtAyar, pnlPosTcpAyar });


            // 3. Alt Toolbar — Test Butonu + Tarama Filtre Seçiciler
            var pnlPosAltTest = new PanelControl { Dock = DockStyle.Bottom, Size = new System.Drawing.Size(830, 36), BorderStyle = BorderStyles.NoBorder };
            pnlPosAltTest.Appearance.BackColor = System.Drawing.Color.White;
            pnlPosAltTest.Appearance.Options.UseBackColor = true;

            lblPosTestDurum = new LabelControl { Text = "Bağlantı ayarları seçildikten sonra iletişim testi yapabilirsiniz.", Location = new System.Drawing.Point(4, 9), Size = new System.Drawing.Size(594, 18), AutoSizeMode = LabelAutoSizeMode.None, AutoEllipsis = true, Font = new System.Drawing.Font("Segoe UI", 8.5f, System.Drawing.FontStyle.Bold), ForeColor = System.Drawing.Color.FromArgb(71, 85, 105) };
            btnPosTest = new SimpleButton { Text = "POS Bağlantısını Test Et", Location = new System.Drawing.Point(614, 4), Size = new System.Drawing.Size(210, 28) };
            btnPosTest.Appearance.BackColor = System.Drawing.Color.FromArgb(37, 99, 235);
            btnPosTest.Appearance.ForeColor = System.Drawing.Color.White;
            btnPosTest.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.75f, System.Drawing.FontStyle.Bold);
            btnPosTest.Appearance.Options.UseBackColor = true;
            btnPosTest.Appearance.Options.UseForeColor = true;
            btnPosTest.Appearance.Options.UseFont = true;

            // Pins the test button to the right edge and lets the status label use the space
            // before it. Example with w=830: the button goes to x=830-210-4=616, and the label
            // width becomes max(150, 616-14)=602.
            void PosPanelYerlesim()
            {
                int w = pnlPosAltTest.ClientSize.Width;
                // Skips the small widths reported before the first real layout. Without this guard
                // the button could be pushed to a negative position.
                if (w <= 260) return; // henüz düzen hesaplanmamış (ilk boyama)
                btnPosTest.Location = new System.Drawing.Point(w - btnPosTest.Width - 4, 4);
                lblPosTestDurum.Size = new System.Drawing.Size(System.Math.Max(150, btnPosTest.Left - 14), 18);
            }
            pnlPosAltTest.Controls.AddRange(new Control[] { lblPosTestDurum, btnPosTest });
            pnlPosAltTest.Resize += (s, e) => PosPanelYerlesim();

            // 4. Filtreleme ToolBar & ResizedScan Butonları
            btnPosTest.Click += async (s, e) => await PosBaglantiTestEtAsync();

            // Durum bandı, tarama araç çubuğu ve cihaz tablosunu barındıran içerik paneli
            var grpPosIcerik = new PanelControl
            {
                Dock = DockStyle.Fill,
                Size = new System.Drawing.Size(830, 220),
                BorderStyle = BorderStyles.NoBorder,
                Padding = new Padding(0, 4, 0, 2)
            };
            grpPosIcerik.Appearance.BackColor = System.Drawing.Color.White;
            grpPosIcerik.Appearance.Options.UseBackColor = true;

            // Port durum bandı
            var pnlDurumBand = new PanelControl { Dock = DockStyle.Top, Size = new System.Drawing.Size(830, 24), BorderStyle = BorderStyles.NoBorder };
            lblPosDurumCom = new LabelControl { Location = new System.Drawing.Point(2, 2), Size = new System.Drawing.Size(255, 20), AutoSizeMode = LabelAutoSizeMode.None, AutoEllipsis = true, Font = new System.Drawing.Font("Segoe UI", 8.25f, System.Drawing.FontStyle.Bold), Text = "● COM/USB taranıyor..." };
            lblPosDurumBt = new LabelControl { Location = new System.Drawing.Point(265, 2), Size = new System.Drawing.Size(245, 20), AutoSizeMode = LabelAutoSizeMode.None, AutoEllipsis = true, Font = new System.Drawing.Font("Segoe UI", 8.25f, System.Drawing.FontStyle.Bold), Text = "● Bluetooth taranıyor..." };
            lblPosDurumWifi = new LabelControl { Location = new System.Drawing.Point(518, 2), Size = new System.Drawing.Size(308, 20), AutoSizeMode = LabelAutoSizeMode.None, AutoEllipsis = true, Font = new System.Drawing.Font("Segoe UI", 8.25f, System.Drawing.FontStyle.Bold), Text = "● Wi-Fi/Ağ taranıyor..." };
            pnlDurumBand.Controls.AddRange(new Control[] { lblPosDurumCom, lblPosDurumBt, lblPosDurumWifi });
            // Stretches the third status label to the right edge. Example with w=830: the
            // available width is 830-518-4=308, with a floor of 180. At 540 px or less the fixed
            // sizes are left as they are.
            pnlDurumBand.Resize += (s, e) =>
            {
                int w = pnlDurumBand.ClientSize.Width;
                if (w <= 540) return;
                int avail = w - lblPosDurumWifi.Left - 4;
                lblPosDurumWifi.Width = System.Math.Max(180, avail);
            };

            var pnlTaramaToolbar = new PanelControl { Dock = DockStyle.Top, Size = new System.Drawing.Size(830, 32), BorderStyle = BorderStyles.NoBorder };

            // Kanal filtre düğmeleri
            btnFiltreTumu = CreateFilterPill("Tümü", 0);
            // Pill x positions follow the widths chosen in CreateFilterPill. "Tümü" is 68 wide at
            // 0, and each of the others is 82 wide at 70, 158 and 242, leaving 2 px gaps.
            btnFiltreCom = CreateFilterPill("USB / COM", 70);
            btnFiltreBt = CreateFilterPill("Bluetooth", 158);
            btnFiltreWifi = CreateFilterPill("Wi-Fi / Ağ", 242);

            // Each pill passes the channel code that FiltreUygula compares with KanalKodu. "Tumu"
            // is the special value meaning no filter.
            btnFiltreTumu.Click += (s, e) => FiltreUygula("Tumu");
            btnFiltreCom.Click += (s, e) => FiltreUygula("SeriPort");
            btnFiltreBt.Click += (s, e) => FiltreUygula("Bluetooth");
            btnFiltreWifi.Click += (s, e) => FiltreUygula("TcpIp");

            btnPosTaramaHizli = new SimpleButton { Text = "↻ Bağlantıları Tara", Location = new System.Drawing.Point(400, 3), Size = new System.Drawing.Size(138, 26) };
            btnPosTaramaHizli.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25f, System.Drawing.FontStyle.Bold);
            btnPosTaramaHizli.Appearance.Options.UseFont = true;
            // Both scan buttons share PosBaglantilariTaraAsync and differ only in the depth flag.
            // Starting one cancels any scan still running.
            btnPosTaramaHizli.Click += async (s, e) => await PosBaglantilariTaraAsync(false);

            btnPosTaramaDerin = new SimpleButton { Text = "Derin Tarama (BT && Ağ)", Location = new System.Drawing.Point(544, 3), Size = new System.Drawing.Size(164, 26) };
            btnPosTaramaDerin.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25f, System.Drawing.FontStyle.Bold);
            btnPosTaramaDerin.Appearance.Options.UseFont = true;
            btnPosTaramaDerin.ToolTip = "Yakındaki eşleşmemiş Bluetooth cihazlarını ve yerel ağdaki POS portlarını derinlemesine tarar";
            btnPosTaramaDerin.Click += async (s, e) => await PosBaglantilariTaraAsync(true);

            btnPosWinBt = new SimpleButton { Text = "BT Eşleştir...", Location = new System.Drawing.Point(714, 3), Size = new System.Drawing.Size(108, 26) };
            btnPosWinBt.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25f, System.Drawing.FontStyle.Bold);
            btnPosWinBt.Appearance.Options.UseFont = true;
            btnPosWinBt.ToolTip = "Windows Bluetooth cihaz ekleme/eşleştirme ayarlarını açar";
            btnPosWinBt.Click += (s, e) => {
                // UseShellExecute must be true for Process.Start to hand a URI such as
                // ms-settings:bluetooth to the shell instead of treating it as an executable path.
                try { System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("ms-settings:bluetooth") { UseShellExecute = true }); }
                catch (Exception ex) { XtraMessageBox.Show("Windows Bluetooth ayarları açılamadı: " + ex.Message, "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information); }
            };

            // Toolbar sağ buton kümesini genişliğe göre dinamik hizalar
            void ToolbarYerlesim()
            {
                // Right-aligns the three action buttons from the right edge with 6 px gaps.
                // Example with w=830: the pairing button goes to x=720, the deep scan button to
                // 550, and the quick scan button to 406. Widths of 480 or less are skipped as not
                // yet laid out.
                int w = pnlTaramaToolbar.ClientSize.Width;
                if (w <= 480) return; // ilk boyama: henüz düzen hesaplanmamış
                btnPosWinBt.Location = new System.Drawing.Point(w - btnPosWinBt.Width - 2, 3);
                btnPosTaramaDerin.Location = new System.Drawing.Point(btnPosWinBt.Left - btnPosTaramaDerin.Width - 6, 3);
                btnPosTaramaHizli.Location = new System.Drawing.Point(btnPosTaramaDerin.Left - btnPosTaramaHizli.Width - 6, 3);
            }
            pnlTaramaToolbar.Controls.AddRange(new Control[] { btnFiltreTumu, btnFiltreCom, btnFiltreBt, btnFiltreWifi, btnPosTaramaHizli, btnPosTaramaDerin, btnPosWinBt });
            pnlTaramaToolbar.Resize += (s, e) => ToolbarYerlesim();

            // 5. Grid Tarama Araçları
            grdPosBaglantilar = new GridControl { Dock = DockStyle.Fill };
            gvPosBaglantilar = new GridView(grdPosBaglantilar);
            grdPosBaglantilar.MainView = gvPosBaglantilar;
            // The grid is read-only. Rows are only selected by single or double click, never
            // edited.
            gvPosBaglantilar.OptionsBehavior.Editable = false;
            gvPosBaglantilar.OptionsBehavior.ReadOnly = true;
            gvPosBaglantilar.OptionsView.ShowGroupPanel = false;
            gvPosBaglantilar.OptionsView.EnableAppearanceOddRow = true;
            // Zebra rows
            gvPosBaglantilar.OptionsView.ColumnAutoWidth = true;
            gvPosBaglantilar.OptionsSelection.EnableAppearanceFocusedCell = false;
            gvPosBaglantilar.RowHeight = 24;
            gvPosBaglantilar.ColumnPanelRowHeight = 24;
            gvPosBaglantilar.Appearance.HeaderPanel.Font = new System.Drawing.Font("Segoe UI", 8.25f, System.Drawing.FontStyle.Bold);
            gvPosBaglantilar.Appearance.Row.Font = new System.Drawing.Font("Segoe UI", 8.5f);

            // The field names must match property names of PosBaglantiCihazi, because the grid
            // binds columns to row properties by name.
            gvPosBaglantilar.Columns.AddVisible("KanalEtiketi", "Bağlantı Türü").Width = 130;
            gvPosBaglantilar.Columns.AddVisible("CihazAdi", "Cihaz / Bağlantı Adı").Width = 195;
            gvPosBaglantilar.Columns.AddVisible("AdresVeyaPort", "Port / Adres").Width = 120;
            gvPosBaglantilar.Columns.AddVisible("Durum", "Durum").Width = 122;
            gvPosBaglantilar.Columns.AddVisible("Detay", "Donanım / Ağ Detayı").Width = 268;

            gvPosBaglantilar.RowCellStyle += (s, e) => {
                if (e.Column.FieldName == "Durum")
                {
                    string durum = e.CellValue?.ToString() ?? "";
                    e.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.5f, System.Drawing.FontStyle.Bold);
                    // The first matching rule wins. For example, a status containing both
                    // "Eşleşmiş" and "Bağlı" is green, not blue, because the green test runs
                    // first.
                    if (durum.Contains("Açık") || durum.Contains("Bağlı") || durum.Contains("Adayı") || durum.Contains("Aktif"))
                        e.Appearance.ForeColor = System.Drawing.Color.FromArgb(21, 128, 61); // Green
                    else if (durum.Contains("Eşleşmiş"))
                        e.Appearance.ForeColor = System.Drawing.Color.FromArgb(29, 78, 216); // Blue
                    else if (durum.Contains("Çevrimiçi"))
                        e.Appearance.ForeColor = System.Drawing.Color.FromArgb(180, 83, 9); // Amber
                    else
                        e.Appearance.ForeColor = System.Drawing.Color.FromArgb(100, 116, 139); // Muted Gray
                }
            };

            gvPosBaglantilar.CustomDrawEmptyForeground += (s, e) => {
                // The message depends on _posTaramaCalisiyor, so an empty grid reads "scanning"
                // during a scan and "nothing found" after it. This is why the scan code refreshes
                // the grid when it sets and clears that flag.
                string msj = _posTaramaCalisiyor
                    ? "Aktif portlar, Bluetooth ve Wi-Fi ağ cihazları taranıyor, lütfen bekleyiniz..."
                    : "Bu filtrede kullanılabilir cihaz/port algılanmadı.\nKablo/BT/Wi-Fi bağlantısını kontrol edip 'Bağlantıları Tara' veya 'Derin Tarama' butonuna basın.";
                var sf = new System.Drawing.StringFormat { Alignment = System.Drawing.StringAlignment.Center, LineAlignment = System.Drawing.StringAlignment.Center };
                using (sf)
                using (var brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(100, 116, 139)))
                {
                    e.Graphics.DrawString(msj, new System.Drawing.Font("Segoe UI", 9f), brush, e.Bounds, sf);
                }
            };

            // A single click fills the settings from the clicked row without touching the
            // integration checkbox. Rows that are not PosBaglantiCihazi, such as group rows, are
            // ignored.
            gvPosBaglantilar.RowClick += (s, e) => {
                if (gvPosBaglantilar.GetRow(e.RowHandle) is PosBaglantiCihazi cih)
                {
                    CihazSatiriniSec(cih, false);
                }
            };

            // A double click uses the focused row, ticks the integration checkbox as well, and
            // confirms with a dialog. Nothing is saved until Kaydet is pressed.
            gvPosBaglantilar.DoubleClick += (s, e) => {
                if (gvPosBaglantilar.GetFocusedRow() is PosBaglantiCihazi cih)
                {
                    CihazSatiriniSec(cih, true);
                    XtraMessageBox.Show($"'{cih.CihazAdi}' başarıyla aktif POS terminali olarak atandı ve paneller güncellendi.", "Aktif Bağlantı Güncellendi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            };

            // Docking is laid out in reverse order of adding. The fill-docked grid is added first,
            // so it takes only the space left after the two top bars.
            grpPosIcerik.Controls.Add(grdPosBaglantilar);

            grpPosIcerik.Controls.Add(pnlTaramaToolbar);
            // Added last, so the status band docks at the very top, with the scan toolbar directly
            // below it.
            grpPosIcerik.Controls.Add(pnlDurumBand);
            // The same rule applies in the group: the content panel is added first so it fills the
            // space left between the top switch, the settings panel and the bottom test bar.
            grpPos.Controls.Add(grpPosIcerik);
            grpPos.Controls.Add(pnlPosAltTest);
            grpPos.Controls.Add(pnlPosAyar);
            grpPos.Controls.Add(pnlPosToggle);

            // --- Kaydırılabilir taşıyıcı düzeni: 780x396 altında kaydırma çubukları açılır ---
            posScrollHost.Controls.Add(grpPos);
            pnlPagePos.Controls.Add(posScrollHost);

            // Below a host size of 780x396 the group keeps at least that size and the host
            // scrolls. At or above it, the group fills the host and scrolling is off. Example: a
            // 700x500 host gives the group 780x500 with a horizontal scroll bar.
            void PosSayfaDuzenle()
            {
                int w = posScrollHost.ClientSize.Width;
                int h = posScrollHost.ClientSize.Height;
                // Skips the zero sizes reported while the page is hidden or not yet laid out.
                if (w <= 0 || h <= 0) return;

                if (w >= 780 && h >= 396)
                {
                    // Yeterli alan varsa grubu taşıyıcıya doldur ve kaydırmayı kapat
                    if (posScrollHost.AutoScroll) posScrollHost.AutoScroll = false;
                    if (grpPos.Dock != DockStyle.Fill) grpPos.Dock = DockStyle.Fill;
                }
                else
                {
                    if (grpPos.Dock != DockStyle.None) grpPos.Dock = DockStyle.None;
                    if (!posScrollHost.AutoScroll) posScrollHost.AutoScroll = true;
                    grpPos.Location = new System.Drawing.Point(0, 0);
                    grpPos.Size = new System.Drawing.Size(Math.Max(w, 780), Math.Max(h, 396));
                }
            }

            posScrollHost.Resize += (s, e) => PosSayfaDuzenle();
            // Called once so the group has the right docking before the first resize event.
            PosSayfaDuzenle();

            // --- Event Bağlantıları ---
            rgPosKanal.SelectedIndexChanged += (s, e) => AktifPosKanaliniGoster(rgPosKanal.EditValue?.ToString() ?? "SeriPort");
            // Both handlers are attached before AyarlariYukle runs, so loading stored values can
            // trigger them. AyarlariYukle then makes explicit final calls to set the end state.
            chkPosAktif.CheckedChanged += (s, e) => GuncellePosKontrolDurumlari();

            // The first call, with _aktifKanalFiltre still "Tumu", highlights the "Tümü" pill.
            FiltreButonStilleriniGuncelle();
        }

        /// <summary>
        /// Creates a filter button at (x,3). Labels longer than 7 characters get 82 px and shorter
        /// ones get 68 px. The Use* options are enabled so the colours set later by
        /// FiltreButonStilleriniGuncelle take effect.
        /// </summary>
        private SimpleButton CreateFilterPill(string text, int x)
        {
            var btn = new SimpleButton { Text = text, Location = new System.Drawing.Point(x, 3) };
            btn.Size = new System.Drawing.Size(text.Length > 7 ? 82 : 68, 26);
            btn.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25f, System.Drawing.FontStyle.Bold);
            btn.Appearance.Options.UseFont = true;
            btn.Appearance.Options.UseBackColor = true;
            btn.Appearance.Options.UseForeColor = true;
            return btn;
        }

        #region Ayarları Yükleme ve Kaydetme

        /// <summary>
        /// Each entry has the form "file.repx (description)". SeciliSablonAyarla matches entries by
        /// that file-name prefix, and SablonAdiniCikar recovers the name from the text before the
        /// first space.
        /// </summary>
        private void DoldurSablonCombo(ComboBoxEdit cmb)
        {
            cmb.Properties.Items.Clear();
            cmb.Properties.Items.Add("Termal_80mm_Dekont.repx (80mm Termal Cari Dekontu - Tavsiye Edilen)");
            cmb.Properties.Items.Add("Termal_80mm_Bilgi_Fisi.repx (80mm Termal Sipariş Fişi)");
            cmb.Properties.Items.Add("A5_Cari_Islem_Dekontu.repx (A5 Sayfa Cari İşlem Dekontu)");
            cmb.Properties.Items.Add("A4_Fiyat_Teklifi.repx (A4 Standart Teklif Formu)");
        }

        /// <summary>
        /// Writes stored parameters into every control on all four pages. It runs once from the
        /// constructor after the Build* methods. Out-of-range or unknown stored values are mapped
        /// to list defaults or clamped, so every control ends up with a valid selection.
        /// </summary>
        private void AyarlariYukle()
        {
            // The same object that BtnKaydet_Click modifies and passes to Kaydet.
            var p = SistemParametreleri.Guncel;
            chkSabitFiyat.Checked = p.SahaSabitFiyatKullan;

            // Yazıcıları Tara
            cmbOfisYazici.Properties.Items.Clear();
            cmbHizliYazici.Properties.Items.Clear();
            cmbOfisYazici.Properties.Items.Add("(Varsayılan Windows Yazıcısı)");
            cmbHizliYazici.Properties.Items.Add("(Varsayılan Windows Yazıcısı)");
            // Both printer lists hold the default-printer entry at index 0 followed by every
            // installed printer. A stored name that is no longer installed therefore falls back to
            // index 0 below.
            foreach (string printer in PrinterSettings.InstalledPrinters)
            {
                cmbOfisYazici.Properties.Items.Add(printer);
                cmbHizliYazici.Properties.Items.Add(printer);
            }

            // Ofis Sipariş Değerleri
            chkOtomatikYazdir.Checked = p.MobilSiparisOtomatikYazdir;
            cmbOfisYazici.SelectedItem = p.SecilenYaziciAdi;
            // The assignment does not select a name that is absent from the list, leaving the
            // index below 0, so the default-printer entry is chosen.
            if (cmbOfisYazici.SelectedIndex < 0) cmbOfisYazici.SelectedIndex = 0;
            SeciliSablonAyarla(cmbOfisSablon, p.YazdirmaSablonAdi);
            // Stored counts below 1, such as 0 from an unset value, are raised to 1, the editor's
            // minimum.
            spnOfisKopya.Value = Math.Max(1, p.KopyaSayisi);

            // Hızlı Satış Değerleri
            chkHizliFisYazdir.Checked = p.HizliSatisFisYazdirVarsayilan;
            chkHizliStokKontrol.Checked = p.HizliSatisStokMiktarKontrolu;
            chkHizliCariLimit.Checked = p.HizliSatisCariLimitKontrolu;
            cmbHizliYazici.SelectedItem = p.HizliSatisYaziciAdi;
            if (cmbHizliYazici.SelectedIndex < 0) cmbHizliYazici.SelectedIndex = 0;
            SeciliSablonAyarla(cmbHizliSablon, p.HizliSatisSablonAdi);
            spnHizliKopya.Value = Math.Max(1, p.HizliSatisKopyaSayisi);

            // POS Bağlantı & Entegrasyon Yapılandırmaları
            chkPosAktif.Checked = p.PosEntegrasyonuAktif;

            string posKanal = PosTerminalServisi.NormalizeBaglantiTuru(p.PosBaglantiTuru);
            rgPosKanal.EditValue = posKanal;

            // A synchronous port list for the initial fill, so the combos are usable immediately.
            // The scan started on Shown replaces these lists and keeps the selection made here
            // when the port still exists.
            var aktifComPortlar = PosTerminalServisi.AktifPortlariAl();
            cmbPosPort.Properties.Items.Clear();
            cmbBtComPort.Properties.Items.Clear();
            cmbBtComPort.Properties.Items.Add("(Doğrudan BT RFCOMM)");
            foreach (var cp in aktifComPortlar)
            {
                cmbPosPort.Properties.Items.Add(cp);
                cmbBtComPort.Properties.Items.Add(cp);
            }

            // The stored port name goes into the combo that matches the stored channel. The other
            // combo is reset to its default entry.
            if (posKanal == "Bluetooth")
            {
                txtBtCihazAdi.Text = p.PosBluetoothCihazAdi ?? "";
                txtBtMac.Text = p.PosBluetoothAdres ?? "";
                if (!string.IsNullOrWhiteSpace(p.PosPortAdi) && cmbBtComPort.Properties.Items.Contains(p.PosPortAdi))
                {
                    cmbBtComPort.SelectedItem = p.PosPortAdi;
                }
                else cmbBtComPort.SelectedIndex = 0;
            }
            else
            {
                if (!string.IsNullOrWhiteSpace(p.PosPortAdi) && cmbPosPort.Properties.Items.Contains(p.PosPortAdi))
                {
                    cmbPosPort.SelectedItem = p.PosPortAdi;
                }
                else if (cmbPosPort.Properties.Items.Count > 0)
                {
                    cmbPosPort.SelectedIndex = 0;
                }
                else cmbPosPort.SelectedIndex = -1;

                // The Bluetooth combo falls back to the direct RFCOMM entry whenever the stored
                // channel is not Bluetooth.
                cmbBtComPort.SelectedIndex = 0;
            }

            txtPosIp.Text = p.PosIpAdresi ?? "";
            // A non-positive stored port becomes 5000, and the result is clamped to 1–65535. For
            // example, 0 gives 5000 and 70000 gives 65535.
            spnPosTcpPort.Value = Math.Min(Math.Max(p.PosTcpPort > 0 ? p.PosTcpPort : 5000, 1), 65535);
            cmbPosBaud.SelectedItem = p.PosBaudRate.ToString();
            // A stored rate not in the list, such as 4800, leaves the index at -1, so the first
            // entry "9600" is selected.
            if (cmbPosBaud.SelectedIndex < 0) cmbPosBaud.SelectedIndex = 0;
            if (_cmbBtBaud != null) { _cmbBtBaud.SelectedItem = cmbPosBaud.SelectedItem; if (_cmbBtBaud.SelectedIndex < 0) _cmbBtBaud.SelectedIndex = 0; }

            cmbPosModel.SelectedItem = p.PosModeli;
            // A stored model name that is not in the list falls back to the first entry.
            if (cmbPosModel.SelectedIndex < 0) cmbPosModel.SelectedIndex = 0;
            // Clamped to the editor's 10–120 range. For example, 5 gives 10 and 300 gives 120.
            spnPosZamanAsimi.Value = Math.Min(Math.Max(p.PosZamanAsimiSaniye, 10), 120);

            // These final calls set panel visibility, the summary text and enabled states from the
            // fully loaded values, whether or not change handlers fired during loading.
            AktifPosKanaliniGoster(posKanal);
            GuncelleOfisKontrolDurumlari();
            GuncellePosKontrolDurumlari();
        }

        /// <summary>
        /// Selects the first entry whose text starts with the stored file name, ignoring case. A
        /// null name is treated as the thermal receipt template. No match selects index 0. Example:
        /// "A5_Cari_Islem_Dekontu.repx" selects index 2.
        /// </summary>
        private void SeciliSablonAyarla(ComboBoxEdit cmb, string dosyaAdi)
        {
            string selName = dosyaAdi ?? "Termal_80mm_Dekont.repx";
            int idx = 0;
            for (int i = 0; i < cmb.Properties.Items.Count; i++)
            {
                if (cmb.Properties.Items[i].ToString().StartsWith(selName, StringComparison.OrdinalIgnoreCase))
                {
                    idx = i;
                    break;
                }
            }
            cmb.SelectedIndex = idx;
        }

        /// <summary>
        /// Reverses the display format by returning the text before the first space.
        /// "A4_Fiyat_Teklifi.repx (A4 ...)" becomes "A4_Fiyat_Teklifi.repx". With nothing selected,
        /// the thermal receipt template name is returned.
        /// </summary>
        private string SablonAdiniCikar(ComboBoxEdit cmb)
        {
            string full = cmb.SelectedItem?.ToString() ?? "Termal_80mm_Dekont.repx";
            int pos = full.IndexOf(' ');
            if (pos > 0) return full.Substring(0, pos);
            return full;
        }

        /// <summary>
        /// Copies every page's controls onto the current parameter object and persists it. Any
        /// exception, including one from Kaydet, is reported in an error box, and AyarlarKaydedildi
        /// then keeps its previous value.
        /// </summary>
        private void BtnKaydet_Click(object sender, EventArgs e)
        {
            try
            {
                var p = SistemParametreleri.Guncel;
                p.SahaSabitFiyatKullan = chkSabitFiyat.Checked;

                p.MobilSiparisOtomatikYazdir = chkOtomatikYazdir.Checked;
                p.SecilenYaziciAdi = cmbOfisYazici.SelectedItem?.ToString() ?? "(Varsayılan Windows Yazıcısı)";
                p.YazdirmaSablonAdi = SablonAdiniCikar(cmbOfisSablon);
                p.KopyaSayisi = (int)spnOfisKopya.Value;

                p.HizliSatisFisYazdirVarsayilan = chkHizliFisYazdir.Checked;
                p.HizliSatisStokMiktarKontrolu = chkHizliStokKontrol.Checked;
                p.HizliSatisCariLimitKontrolu = chkHizliCariLimit.Checked;
                p.HizliSatisYaziciAdi = cmbHizliYazici.SelectedItem?.ToString() ?? "(Varsayılan Windows Yazıcısı)";
                p.HizliSatisSablonAdi = SablonAdiniCikar(cmbHizliSablon);
                p.HizliSatisKopyaSayisi = (int)spnHizliKopya.Value;

                // POS Entegrasyon Parametreleri Kaydediliyor
                if (chkPosAktif.Checked && !LisansManager.OzellikIzinliMi(LisansOzellik.FizikiPos, true, this))
                {
                    // When the licence check refuses the terminal feature, the checkbox is cleared
                    // and the method returns before Kaydet is called, so AyarlarKaydedildi is not
                    // set in this call.
                    chkPosAktif.Checked = false;
                    return;
                }

                var secKanal = PosTerminalServisi.NormalizeBaglantiTuru(rgPosKanal.EditValue?.ToString());
                p.PosEntegrasyonuAktif = chkPosAktif.Checked;
                p.PosBaglantiTuru = secKanal;
                // The port comes from the combo that matches the chosen channel. For TcpIp it is
                // read from the serial combo, the same rule SeciliComPortAl applies everywhere.
                p.PosPortAdi = SeciliComPortAl(secKanal);
                p.PosBaudRate = int.TryParse(cmbPosBaud.SelectedItem?.ToString(), out int b) ? b : 9600;
                p.PosIpAdresi = txtPosIp.Text.Trim();
                p.PosTcpPort = (int)spnPosTcpPort.Value;
                p.PosBluetoothCihazAdi = txtBtCihazAdi.Text.Trim();
                p.PosBluetoothAdres = txtBtMac.Text.Trim();
                p.PosModeli = cmbPosModel.SelectedItem?.ToString() ?? "Standart POS (GMP-3)";
                p.PosZamanAsimiSaniye = (int)spnPosZamanAsimi.Value;

                SistemParametreleri.Kaydet(p);
                // Set only after Kaydet has returned. An exception thrown by Kaydet goes to the
                // catch block first.
                AyarlarKaydedildi = true;

                // The summary is built from the saved object, so the label shows exactly what was
                // persisted.
                lblPosTestDurum.Text = "✓ Kaydedildi: " + PosTerminalServisi.KisaBaglantiOzeti(p);
                lblPosTestDurum.ForeColor = System.Drawing.Color.ForestGreen;

                XtraMessageBox.Show("Tüm sistem, hızlı satış ve POS bağlantı parametreleri kaydedildi ve uygulandı.", "Parametreler Güncellendi", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show("Parametreler kaydedilirken hata oluştu: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void BtnKapat_Click(object sender, EventArgs e)
        {
            // Closing raises FormClosing, which cancels any scan that is still running.
            this.Close();
        }
        #endregion

        #region Form Tasarımı

        /// <summary>
        /// Disposed in Dispose when not null. The controls created in code are owned through the
        /// form's control tree.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private PanelControl pnlTop;
        private LabelControl lblHeaderTitle;
        private LabelControl lblHeaderDesc;
        private PanelControl pnlBottom;
        private SimpleButton btnKaydet;
        private SimpleButton btnKapat;
        private SplitContainerControl splitContainer;
        private PanelControl pnlNav;
        private SimpleButton btnNavSaha;
        private SimpleButton btnNavOfis;
        private SimpleButton btnNavHizliSatis;
        private SimpleButton btnNavPos;
        private PanelControl pnlPageSaha;
        private PanelControl pnlPageOfis;
        private PanelControl pnlPageHizliSatis;
        private PanelControl pnlPagePos;
        private GroupControl grpSaha;
        private CheckEdit chkSabitFiyat;
        private LabelControl lblSabitFiyatInfo;
        private GroupControl grpOfis;
        private CheckEdit chkOtomatikYazdir;
        private LabelControl lblOtomatikYazdirInfo;
        private LabelControl lblOfisYazici;
        private ComboBoxEdit cmbOfisYazici;
        private SimpleButton btnOfisTestYazdir;
        private LabelControl lblOfisSablon;
        private ComboBoxEdit cmbOfisSablon;
        private LabelControl lblOfisKopya;
        private SpinEdit spnOfisKopya;
        private GroupControl grpHizliSatis;
        private CheckEdit chkHizliFisYazdir;
        private LabelControl lblHizliFisYazdirInfo;
        private CheckEdit chkHizliStokKontrol;
        private LabelControl lblHizliStokInfo;
        private CheckEdit chkHizliCariLimit;
        private LabelControl lblHizliCariLimitInfo;
        private LabelControl lblHizliYazici;
        private ComboBoxEdit cmbHizliYazici;
        private LabelControl lblHizliSablon;
        private ComboBoxEdit cmbHizliSablon;
        private LabelControl lblHizliKopya;
        private SpinEdit spnHizliKopya;
        private SimpleButton btnHizliUrunAyar;
        private GroupControl grpPos;
        private CheckEdit chkPosAktif;
        private LabelControl lblPosAktifInfo;
        private RadioGroup rgPosKanal;
        private LabelControl lblPosModel;
        private ComboBoxEdit cmbPosModel;
        private LabelControl lblPosBaud;
        private ComboBoxEdit cmbPosBaud;
        private LabelControl lblPosZamanAsimi;
        private SpinEdit spnPosZamanAsimi;
        private PanelControl pnlPosSeriAyar;
        private LabelControl lblPosPort;
        private ComboBoxEdit cmbPosPort;
        private PanelControl pnlPosBtAyar;
        private LabelControl lblBtCihaz;
        private TextEdit txtBtCihazAdi;
        private LabelControl lblBtMac;
        private TextEdit txtBtMac;
        private LabelControl lblBtCom;
        private ComboBoxEdit cmbBtComPort;
        private PanelControl pnlPosTcpAyar;
        private LabelControl lblPosIp;
        private TextEdit txtPosIp;
        private LabelControl lblPosTcpPort;
        private SpinEdit spnPosTcpPort;
        private SimpleButton btnPosTest;
        private LabelControl lblPosTestDurum;
        private LabelControl lblPosDurumCom;
        private LabelControl lblPosDurumBt;
        private LabelControl lblPosDurumWifi;
        private SimpleButton btnPosTaramaHizli;
        private SimpleButton btnPosTaramaDerin;
        private SimpleButton btnPosWinBt;
        private SimpleButton btnFiltreTumu;
        private SimpleButton btnFiltreCom;
        private SimpleButton btnFiltreBt;
        private SimpleButton btnFiltreWifi;
        private GridControl grdPosBaglantilar;
        private GridView gvPosBaglantilar;

        /// <summary>
        /// Releases the components container when disposing, then lets the base form dispose its
        /// child controls.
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
        /// Builds the fixed shell: a header bar, a bottom bar with Kaydet and Kapat, and a split
        /// container with nav buttons on the left and four empty page panels on the right. The
        /// Build* methods fill the page panels later. Layout is suspended while controls are added
        /// and resumed at the end, and docked controls are added in reverse order so the
        /// fill-docked split container gets the space between the header and the bottom bar.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlTop = new PanelControl();
            this.lblHeaderTitle = new LabelControl();
            this.lblHeaderDesc = new LabelControl();
            this.pnlBottom = new PanelControl();
            this.btnKaydet = new SimpleButton();
            this.btnKapat = new SimpleButton();
            this.splitContainer = new SplitContainerControl();
            this.pnlNav = new PanelControl();
            this.btnNavPos = new SimpleButton();
            this.btnNavHizliSatis = new SimpleButton();
            this.btnNavOfis = new SimpleButton();
            this.btnNavSaha = new SimpleButton();
            this.pnlPagePos = new PanelControl();
            this.pnlPageHizliSatis = new PanelControl();
            this.pnlPageOfis = new PanelControl();
            this.pnlPageSaha = new PanelControl();
            ((System.ComponentModel.ISupportInitialize)(this.pnlTop)).BeginInit();
            this.pnlTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlBottom)).BeginInit();
            this.pnlBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer.Panel1)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer.Panel2)).BeginInit();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlNav)).BeginInit();
            this.pnlNav.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlPagePos)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlPageHizliSatis)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlPageOfis)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlPageSaha)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlTop
            // 
            this.pnlTop.Appearance.BackColor = System.Drawing.Color.FromArgb(240, 244, 248);
            this.pnlTop.Appearance.Options.UseBackColor = true;
            this.pnlTop.BorderStyle = BorderStyles.NoBorder;
            this.pnlTop.Controls.Add(this.lblHeaderTitle);
            this.pnlTop.Controls.Add(this.lblHeaderDesc);
            this.pnlTop.Dock = DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Margin = new Padding(2);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(1037, 46);
            this.pnlTop.TabIndex = 0;
            // 
            // lblHeaderTitle
            // 
            this.lblHeaderTitle.Appearance.Font = new System.Drawing.Font("Segoe UI", 11.5f, System.Drawing.FontStyle.Bold);
            this.lblHeaderTitle.Appearance.ForeColor = System.Drawing.Color.FromArgb(30, 41, 59);
            this.lblHeaderTitle.Appearance.Options.UseFont = true;
            this.lblHeaderTitle.Appearance.Options.UseForeColor = true;
            this.lblHeaderTitle.Location = new System.Drawing.Point(15, 4);
            this.lblHeaderTitle.Margin = new Padding(2);
            this.lblHeaderTitle.Name = "lblHeaderTitle";
            this.lblHeaderTitle.Size = new System.Drawing.Size(371, 22);
            this.lblHeaderTitle.TabIndex = 0;
            this.lblHeaderTitle.Text = "Sistem, Saha, Hızlı Satış ve POS Parametreleri";
            // 
            // lblHeaderDesc
            // 
            this.lblHeaderDesc.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.5f);
            this.lblHeaderDesc.Appearance.ForeColor = System.Drawing.Color.FromArgb(100, 116, 139);
            this.lblHeaderDesc.Appearance.Options.UseFont = true;
            this.lblHeaderDesc.Appearance.Options.UseForeColor = true;
            this.lblHeaderDesc.Location = new System.Drawing.Point(15, 26);
            this.lblHeaderDesc.Margin = new Padding(2);
            this.lblHeaderDesc.Name = "lblHeaderDesc";
            this.lblHeaderDesc.Size = new System.Drawing.Size(452, 16);
            this.lblHeaderDesc.TabIndex = 1;
            this.lblHeaderDesc.Text = "Hızlı satış, otomatik yazdırma, banka POS terminali ve fiyatlandırma ayarlarını yönetin.";
            // 
            // pnlBottom
            // 
            this.pnlBottom.Appearance.BackColor = System.Drawing.Color.FromArgb(248, 250, 252);
            this.pnlBottom.Appearance.Options.UseBackColor = true;
            this.pnlBottom.BorderStyle = BorderStyles.NoBorder;
            this.pnlBottom.Controls.Add(this.btnKaydet);
            this.pnlBottom.Controls.Add(this.btnKapat);
            this.pnlBottom.Dock = DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(0, 430);
            this.pnlBottom.Margin = new Padding(2);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(1037, 36);
            this.pnlBottom.TabIndex = 1;
            // 
            // btnKaydet
            // 
            this.btnKaydet.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnKaydet.Appearance.BackColor = System.Drawing.Color.SeaGreen;
            this.btnKaydet.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5f, System.Drawing.FontStyle.Bold);
            this.btnKaydet.Appearance.ForeColor = System.Drawing.Color.White;
            this.btnKaydet.Appearance.Options.UseBackColor = true;
            this.btnKaydet.Appearance.Options.UseFont = true;
            this.btnKaydet.Appearance.Options.UseForeColor = true;
            this.btnKaydet.Location = new System.Drawing.Point(819, 6);
            this.btnKaydet.Margin = new Padding(2);
            this.btnKaydet.Name = "btnKaydet";
            this.btnKaydet.Size = new System.Drawing.Size(120, 23);
            this.btnKaydet.TabIndex = 0;
            this.btnKaydet.Text = "Kaydet && Uygula";
            this.btnKaydet.Click += new EventHandler(this.BtnKaydet_Click);
            // 
            // btnKapat
            // 
            this.btnKapat.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnKapat.Appearance.Font = new System.Drawing.Font("Segoe UI", 9f);
            this.btnKapat.Appearance.Options.UseFont = true;
            this.btnKapat.Location = new System.Drawing.Point(947, 6);
            this.btnKapat.Margin = new Padding(2);
            this.btnKapat.Name = "btnKapat";
            this.btnKapat.Size = new System.Drawing.Size(79, 23);
            this.btnKapat.TabIndex = 1;
            this.btnKapat.Text = "Kapat";
            this.btnKapat.Click += new EventHandler(this.BtnKapat_Click);
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = DockStyle.Fill;
            this.splitContainer.Location = new System.Drawing.Point(0, 44);
            this.splitContainer.Margin = new Padding(2);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Panel1.Controls.Add(this.pnlNav);
            this.splitContainer.Panel1.Text = "Nav";
            this.splitContainer.Panel2.Controls.Add(this.pnlPagePos);
            this.splitContainer.Panel2.Controls.Add(this.pnlPageHizliSatis);
            this.splitContainer.Panel2.Controls.Add(this.pnlPageOfis);
            this.splitContainer.Panel2.Controls.Add(this.pnlPageSaha);
            this.splitContainer.Panel2.Text = "Content";
            this.splitContainer.Size = new System.Drawing.Size(1037, 386);
            this.splitContainer.SplitterPosition = 230;
            this.splitContainer.TabIndex = 2;
            // 
            // pnlNav
            // 
            this.pnlNav.Appearance.BackColor = System.Drawing.Color.FromArgb(241, 245, 249);
            this.pnlNav.Appearance.Options.UseBackColor = true;
            this.pnlNav.BorderStyle = BorderStyles.NoBorder;
            this.pnlNav.Controls.Add(this.btnNavPos);
            this.pnlNav.Controls.Add(this.btnNavHizliSatis);
            this.pnlNav.Controls.Add(this.btnNavOfis);
            this.pnlNav.Controls.Add(this.btnNavSaha);
            this.pnlNav.Dock = DockStyle.Fill;
            this.pnlNav.Location = new System.Drawing.Point(0, 0);
            this.pnlNav.Margin = new Padding(2);
            this.pnlNav.Name = "pnlNav";
            this.pnlNav.Padding = new Padding(6, 5, 6, 5);
            this.pnlNav.Size = new System.Drawing.Size(211, 386);
            this.pnlNav.TabIndex = 0;
            // 
            // btnNavPos
            // 
            this.btnNavPos.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5f, System.Drawing.FontStyle.Bold);
            this.btnNavPos.Appearance.Options.UseFont = true;
            this.btnNavPos.Appearance.Options.UseTextOptions = true;
            this.btnNavPos.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.btnNavPos.Dock = DockStyle.Top;
            this.btnNavPos.Location = new System.Drawing.Point(6, 92);
            this.btnNavPos.Margin = new Padding(2);
            this.btnNavPos.Name = "btnNavPos";
            this.btnNavPos.Size = new System.Drawing.Size(199, 29);
            this.btnNavPos.TabIndex = 0;
            this.btnNavPos.Text = "💳  POS Terminali && Bağlantılar";
            this.btnNavPos.Click += new EventHandler(this.BtnNav_Click);
            // 
            // btnNavHizliSatis
            // 
            this.btnNavHizliSatis.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5f, System.Drawing.FontStyle.Bold);
            this.btnNavHizliSatis.Appearance.Options.UseFont = true;
            this.btnNavHizliSatis.Appearance.Options.UseTextOptions = true;
            this.btnNavHizliSatis.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.btnNavHizliSatis.Dock = DockStyle.Top;
            this.btnNavHizliSatis.Location = new System.Drawing.Point(6, 63);
            this.btnNavHizliSatis.Margin = new Padding(2);
            this.btnNavHizliSatis.Name = "btnNavHizliSatis";
            this.btnNavHizliSatis.Size = new System.Drawing.Size(199, 29);
            this.btnNavHizliSatis.TabIndex = 1;
            this.btnNavHizliSatis.Text = "🛒  Hızlı Satış Parametreleri";
            this.btnNavHizliSatis.Click += new EventHandler(this.BtnNav_Click);
            // 
            // btnNavOfis
            // 
            this.btnNavOfis.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5f, System.Drawing.FontStyle.Bold);
            this.btnNavOfis.Appearance.Options.UseFont = true;
            this.btnNavOfis.Appearance.Options.UseTextOptions = true;
            this.btnNavOfis.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.btnNavOfis.Dock = DockStyle.Top;
            this.btnNavOfis.Location = new System.Drawing.Point(6, 34);
            this.btnNavOfis.Margin = new Padding(2);
            this.btnNavOfis.Name = "btnNavOfis";
            this.btnNavOfis.Size = new System.Drawing.Size(199, 29);
            this.btnNavOfis.TabIndex = 2;
            this.btnNavOfis.Text = "🖨\uFE0F  Ofis Otomatik Yazdırma";
            this.btnNavOfis.Click += new EventHandler(this.BtnNav_Click);
            // 
            // btnNavSaha
            // 
            this.btnNavSaha.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5f, System.Drawing.FontStyle.Bold);
            this.btnNavSaha.Appearance.Options.UseFont = true;
            this.btnNavSaha.Appearance.Options.UseTextOptions = true;
            this.btnNavSaha.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.btnNavSaha.Dock = DockStyle.Top;
            this.btnNavSaha.Location = new System.Drawing.Point(6, 5);
            this.btnNavSaha.Margin = new Padding(2);
            this.btnNavSaha.Name = "btnNavSaha";
            this.btnNavSaha.Size = new System.Drawing.Size(199, 29);
            this.btnNavSaha.TabIndex = 3;
            this.btnNavSaha.Text = "📱  Saha Fiyatlandırma";
            this.btnNavSaha.Click += new EventHandler(this.BtnNav_Click);
            // 
            // pnlPagePos
            // 
            this.pnlPagePos.Location = new System.Drawing.Point(0, 0);
            this.pnlPagePos.Margin = new Padding(2);
            this.pnlPagePos.Name = "pnlPagePos";
            this.pnlPagePos.Size = new System.Drawing.Size(150, 65);
            this.pnlPagePos.TabIndex = 0;
            // 
            // pnlPageHizliSatis
            // 
            this.pnlPageHizliSatis.Location = new System.Drawing.Point(0, 0);
            this.pnlPageHizliSatis.Margin = new Padding(2);
            this.pnlPageHizliSatis.Name = "pnlPageHizliSatis";
            this.pnlPageHizliSatis.Size = new System.Drawing.Size(150, 65);
            this.pnlPageHizliSatis.TabIndex = 1;
            // 
            // pnlPageOfis
            // 
            this.pnlPageOfis.Location = new System.Drawing.Point(0, 0);
            this.pnlPageOfis.Margin = new Padding(2);
            this.pnlPageOfis.Name = "pnlPageOfis";
            this.pnlPageOfis.Size = new System.Drawing.Size(150, 65);
            this.pnlPageOfis.TabIndex = 2;
            // 
            // pnlPageSaha
            // 
            this.pnlPageSaha.Location = new System.Drawing.Point(0, 0);
            this.pnlPageSaha.Margin = new Padding(2);
            this.pnlPageSaha.Name = "pnlPageSaha";
            this.pnlPageSaha.Size = new System.Drawing.Size(150, 65);
            this.pnlPageSaha.TabIndex = 3;
            // 
            // frmParametreAyarlari
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1080, 620);
            this.StartPosition = FormStartPosition.CenterParent;
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.pnlBottom);
            this.Controls.Add(this.pnlTop);
            this.Margin = new Padding(2);
            this.Name = "frmParametreAyarlari";
            this.Text = "Sistem & Saha Parametre Ayarları";
            ((System.ComponentModel.ISupportInitialize)(this.pnlTop)).EndInit();
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlBottom)).EndInit();
            this.pnlBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer.Panel1)).EndInit();
            this.splitContainer.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer.Panel2)).EndInit();
            this.splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlNav)).EndInit();
            this.pnlNav.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlPagePos)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlPageHizliSatis)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlPageOfis)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlPageSaha)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
