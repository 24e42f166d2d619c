/*
 * Shows a modal settings dialog for electronic invoicing and fills it from the settings object
 * returned by EEntegrasyonConfig.AyarlariGetir. The constructor builds the tab pages and buttons,
 * then adds every editor in code, then loads the stored values, in that order. A reachability
 * check calls the gateway's ping endpoint and, when it can, refreshes the integrator list from the
 * gateway. Saving validates the sender's tax number and title, runs that check without a popup,
 * then writes the trimmed and normalized values back through EEntegrasyonConfig.AyarlariKaydet.
 * The gateway address is always stored as a full http URL on port 5100, whatever the user typed.
 */
using System;
using System.Drawing;
using System.Net.Http;
using System.Text.Json;
using System.Windows.Forms;
using System.Collections.Generic;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;

namespace LORBETOR._4
{
    /// <summary>
    /// Settings window for the gateway address, access key, integrator with its login and service
    /// address, test mode, sender company details, series prefixes and mailbox labels. Saving runs a
    /// reachability test first and lets the user save anyway if it fails.
    /// </summary>
    public class frmEEntegrasyonAyarlari : XtraForm
    {
        private System.ComponentModel.IContainer components = null!;
        /// <summary>
        /// The tab control, its three pages and the two buttons are created in InitializeComponent;
        /// the editors declared below are created later in KontrolleriOlustur, so none of them
        /// exist until the constructor has run both methods.
        /// </summary>
        private XtraTabControl tabMain = null!;
        private XtraTabPage tpVdsEntegrator = null!;
        private XtraTabPage tpFirmaBilgileri = null!;
        private XtraTabPage tpSeriVeEtiketler = null!;
        private SimpleButton btnKaydet = null!;
        private SimpleButton btnIptal = null!;

        /// <summary>
        /// Holds only a host as the user typed it; every use passes it through GetTamVdsAdresi,
        /// which strips any scheme, port and trailing slash.
        /// </summary>
        private TextEdit txtVdsIp = null!;
        /// <summary>
        /// For display only: it is read-only, reset to 5100 on load, and its text is never read
        /// back when building the address.
        /// </summary>
        private TextEdit txtVdsPort = null!;
        private TextEdit txtApiKey = null!;
        private SimpleButton btnVdsTest = null!;
        private LabelControl lblVdsDurum = null!;

        private ComboBoxEdit cmbEntegrator = null!;
        private CheckEdit chkTestModu = null!;
        private TextEdit txtKullaniciAdi = null!;
        private TextEdit txtSifre = null!;
        private TextEdit txtServisAdresi = null!;

        private TextEdit txtFirmaVkn = null!;
        private TextEdit txtFirmaUnvan = null!;
        private TextEdit txtVergiDairesi = null!;
        private TextEdit txtIl = null!;
        private TextEdit txtIlce = null!;
        private MemoEdit txtAdres = null!;
        private TextEdit txtTelefon = null!;
        private TextEdit txtEposta = null!;
        private TextEdit txtMersisNo = null!;

        private TextEdit txtFaturaOnEk = null!;
        private TextEdit txtArsivOnEk = null!;
        private TextEdit txtIrsaliyeOnEk = null!;
        private TextEdit txtPostaKutusuEtiketi = null!;
        private TextEdit txtGondericiBirimEtiketi = null!;

        /// <summary>
        /// Order matters: KontrolleriOlustur adds controls to tab pages that InitializeComponent
        /// creates, and AyarlariYukle writes into editors that KontrolleriOlustur creates; swapping
        /// any two calls would hit null references.
        /// </summary>
        public frmEEntegrasyonAyarlari()
        {
            this.InitializeComponent();
            KontrolleriOlustur();
            AyarlariYukle();

            btnKaydet.Click += BtnKaydet_Click;
            // Cancel closes the form without setting DialogResult, so the caller sees the default
            // result rather than OK.
            btnIptal.Click += (s, e) => this.Close();
        }

        /// <summary>
        /// Places every label and editor by absolute coordinates and assigns the editor fields,
        /// which until now held only null-forgiving placeholders.
        /// </summary>
        private void KontrolleriOlustur()
        {
            // y is a running row cursor: each row is drawn at y and the cursor then advances by 32
            // to 40 pixels; labels sit at y + 2 so their text lines up with the 24-pixel-high
            // editors.
            int y = 22;
            int labelX = 130;

            // ==========================================
            // 1. TAB SAYFASI: VDS ve ENTEGRATÖR
            // ==========================================
            tpVdsEntegrator.Controls.Add(new LabelControl { Text = "VDS Sunucu IP:", Bounds = new Rectangle(20, y + 2, labelX, 20), Font = new Font("Segoe UI", 9F, FontStyle.Bold) });
            txtVdsIp = new TextEdit { Bounds = new Rectangle(155, y, 140, 24) };
            tpVdsEntegrator.Controls.Add(txtVdsIp);

            tpVdsEntegrator.Controls.Add(new LabelControl { Text = "Port:", Bounds = new Rectangle(305, y + 2, 35, 20), Font = new Font("Segoe UI", 9F, FontStyle.Bold) });
            txtVdsPort = new TextEdit { Bounds = new Rectangle(345, y, 45, 24), Text = "5100" };
            // Read-only because GetTamVdsAdresi always appends port 5100, so an edited value here
            // would have no effect.
            txtVdsPort.Properties.ReadOnly = true;
            txtVdsPort.ToolTip = "5100 portu merkezi e-Belge Gateway servisi için sabitlenmiştir.";
            tpVdsEntegrator.Controls.Add(txtVdsPort);

            LabelControl lblSabitPort = new LabelControl { Text = "(Sabit)", Bounds = new Rectangle(395, y + 3, 35, 20), Font = new Font("Segoe UI", 8.5F, FontStyle.Italic), ForeColor = Color.Gray };
            tpVdsEntegrator.Controls.Add(lblSabitPort);

            btnVdsTest = new SimpleButton { Text = "⚡ VDS Test", Bounds = new Rectangle(435, y - 1, 115, 26) };
            // The button's own test shows a message box (true); the save path calls the same
            // method with false and shows its own prompt instead.
            btnVdsTest.Click += async (s, e) => await VdsBaglantisiniTestEtAsync(true);
            tpVdsEntegrator.Controls.Add(btnVdsTest);

            y += 36;
            tpVdsEntegrator.Controls.Add(new LabelControl { Text = "Ağ Geçidi Güvenlik:", Bounds = new Rectangle(20, y + 2, labelX, 20) });
            txtApiKey = new TextEdit { Bounds = new Rectangle(155, y, 290, 24) };
            tpVdsEntegrator.Controls.Add(txtApiKey);

            y += 36;
            // Starts in a neutral grey; VdsBaglantisiniTestEtAsync later recolors it orange while
            // connecting, green on success and crimson on failure.
            lblVdsDurum = new LabelControl { Text = "Durum: VDS bağlantısı bekleniyor...", Bounds = new Rectangle(155, y, 430, 20), Font = new Font("Segoe UI", 8.5F) };
            lblVdsDurum.ForeColor = Color.FromArgb(100, 116, 139);
            tpVdsEntegrator.Controls.Add(lblVdsDurum);

            y += 38;
            tpVdsEntegrator.Controls.Add(new LabelControl { Text = "Özel Entegratör:", Bounds = new Rectangle(20, y + 2, labelX, 20), Font = new Font("Segoe UI", 9F, FontStyle.Bold) });
            cmbEntegrator = new ComboBoxEdit { Bounds = new Rectangle(155, y, 290, 24) };
            // With the text editor disabled the user can only pick an existing item, so the saved
            // integrator name is always one of the listed strings.
            cmbEntegrator.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // These are the starting items; a successful gateway test that returns a non-empty
            // list replaces them entirely.
            cmbEntegrator.Properties.Items.AddRange(new object[] { "İşNet (NetteFatura)", "Uyumsoft (Çok Yakında)", "Nilvera (Çok Yakında)", "Simülasyon / Test Modu" });
            tpVdsEntegrator.Controls.Add(cmbEntegrator);

            y += 32;
            tpVdsEntegrator.Controls.Add(new LabelControl { Text = "Kullanıcı Adı:", Bounds = new Rectangle(20, y + 2, labelX, 20), Font = new Font("Segoe UI", 9F, FontStyle.Bold) });
            txtKullaniciAdi = new TextEdit { Bounds = new Rectangle(155, y, 140, 24) };
            tpVdsEntegrator.Controls.Add(txtKullaniciAdi);

            tpVdsEntegrator.Controls.Add(new LabelControl { Text = "Şifre:", Bounds = new Rectangle(305, y + 2, 35, 20), Font = new Font("Segoe UI", 9F, FontStyle.Bold) });
            txtSifre = new TextEdit { Bounds = new Rectangle(345, y, 100, 24) };
            // Masks the password on screen only; the plain text is still read from Text when
            // saving.
            txtSifre.Properties.UseSystemPasswordChar = true;
            tpVdsEntegrator.Controls.Add(txtSifre);

            y += 32;
            tpVdsEntegrator.Controls.Add(new LabelControl { Text = "e-Fatura Servis Adresi:", Bounds = new Rectangle(20, y + 2, labelX, 20) });
            // An empty value is saved as an empty string, and the prompt text appears only while
            // the field is empty.
            txtServisAdresi = new TextEdit { Bounds = new Rectangle(155, y, 440, 24) };
            // Boş bırakılırsa entegratör istemcisinin kendi (üretilmiş) servis adresi kullanılır.
            txtServisAdresi.Properties.NullValuePrompt = "Boş: entegratörün varsayılan servis adresi";
            tpVdsEntegrator.Controls.Add(txtServisAdresi);

            y += 34;
            chkTestModu = new CheckEdit
            {
                Text = "Test / Sandbox Modunu Kullan (İşNet Test Ortamı - GİB'e resmi iletilmez)",
                Bounds = new Rectangle(155, y, 440, 24)
            };
            chkTestModu.Properties.Appearance.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            chkTestModu.Properties.Appearance.ForeColor = Color.FromArgb(180, 83, 9);
            tpVdsEntegrator.Controls.Add(chkTestModu);

            y += 34;
            LabelControl lblInfo = new LabelControl
            {
                Text = "ℹ️ VDS Ağ Geçidi merkezi çalışır. Tüm müşteri firmalarınız aynı VDS IP ve Port (5100) üzerinden faturasını iletir.\nİşNet kimlik doğrulamasını VDS IP'niz (203.0.113.10) ve fatura içindeki VKN ile otomatik yapar.",
                Bounds = new Rectangle(20, y + 10, 620, 42),
                Font = new Font("Segoe UI", 8.5F),
                ForeColor = Color.FromArgb(71, 85, 105)
            };
            tpVdsEntegrator.Controls.Add(lblInfo);

            // ==========================================
            // 2. TAB SAYFASI: FİRMA BİLGİLERİ
            // ==========================================
            y = 15;
            // The second page restarts the cursor at 15 because each tab page has its own
            // coordinate space; the third page does the same.
            tpFirmaBilgileri.Controls.Add(new LabelControl { Text = "Firma VKN / TCKN:*", Bounds = new Rectangle(20, y, labelX, 20), Font = new Font("Segoe UI", 9F, FontStyle.Bold) });
            txtFirmaVkn = new TextEdit { Bounds = new Rectangle(180, y, 200, 24) };
            // Caps typed input at 11 characters; together with the length check in
            // BtnKaydet_Click, only 10- or 11-character values can be saved.
            txtFirmaVkn.Properties.MaxLength = 11;
            tpFirmaBilgileri.Controls.Add(txtFirmaVkn);

            y += 32;
            tpFirmaBilgileri.Controls.Add(new LabelControl { Text = "Firma Resmi Ünvanı:*", Bounds = new Rectangle(20, y, labelX, 20), Font = new Font("Segoe UI", 9F, FontStyle.Bold) });
            txtFirmaUnvan = new TextEdit { Bounds = new Rectangle(180, y, 440, 24) };
            tpFirmaBilgileri.Controls.Add(txtFirmaUnvan);

            y += 32;
            tpFirmaBilgileri.Controls.Add(new LabelControl { Text = "Vergi Dairesi:", Bounds = new Rectangle(20, y, labelX, 20) });
            txtVergiDairesi = new TextEdit { Bounds = new Rectangle(180, y, 250, 24) };
            tpFirmaBilgileri.Controls.Add(txtVergiDairesi);

            y += 32;
            tpFirmaBilgileri.Controls.Add(new LabelControl { Text = "İl / İlçe:", Bounds = new Rectangle(20, y, labelX, 20) });
            txtIl = new TextEdit { Bounds = new Rectangle(180, y, 120, 24) };
            txtIlce = new TextEdit { Bounds = new Rectangle(305, y, 125, 24) };
            tpFirmaBilgileri.Controls.Add(txtIl);
            tpFirmaBilgileri.Controls.Add(txtIlce);

            y += 32;
            tpFirmaBilgileri.Controls.Add(new LabelControl { Text = "Açık Adres:", Bounds = new Rectangle(20, y, labelX, 20) });
            txtAdres = new MemoEdit { Bounds = new Rectangle(180, y, 440, 48) };
            tpFirmaBilgileri.Controls.Add(txtAdres);

            y += 56;
            tpFirmaBilgileri.Controls.Add(new LabelControl { Text = "Telefon:", Bounds = new Rectangle(20, y, labelX, 20) });
            txtTelefon = new TextEdit { Bounds = new Rectangle(180, y, 200, 24) };
            tpFirmaBilgileri.Controls.Add(txtTelefon);

            y += 32;
            tpFirmaBilgileri.Controls.Add(new LabelControl { Text = "E-Posta Adresi:", Bounds = new Rectangle(20, y, labelX, 20) });
            txtEposta = new TextEdit { Bounds = new Rectangle(180, y, 250, 24) };
            tpFirmaBilgileri.Controls.Add(txtEposta);

            y += 32;
            tpFirmaBilgileri.Controls.Add(new LabelControl { Text = "MERSİS No:", Bounds = new Rectangle(20, y, labelX, 20) });
            txtMersisNo = new TextEdit { Bounds = new Rectangle(180, y, 200, 24) };
            tpFirmaBilgileri.Controls.Add(txtMersisNo);

            // ==========================================
            // 3. TAB SAYFASI: SERİ ÖN EK VE GİB ETİKETLERİ
            // ==========================================
            y = 15;
            tpSeriVeEtiketler.Controls.Add(new LabelControl { Text = "e-Fatura Seri Ön Ek (3 Hane):", Bounds = new Rectangle(20, y, 200, 20), Font = new Font("Segoe UI", 9F, FontStyle.Bold) });
            txtFaturaOnEk = new TextEdit { Bounds = new Rectangle(230, y, 80, 24) };
            // Limits each series prefix to 3 characters; the same applies to the e-Archive and
            // dispatch prefixes below.
            txtFaturaOnEk.Properties.MaxLength = 3;
            tpSeriVeEtiketler.Controls.Add(txtFaturaOnEk);

            y += 36;
            tpSeriVeEtiketler.Controls.Add(new LabelControl { Text = "e-Arşiv Seri Ön Ek (3 Hane):", Bounds = new Rectangle(20, y, 200, 20), Font = new Font("Segoe UI", 9F, FontStyle.Bold) });
            txtArsivOnEk = new TextEdit { Bounds = new Rectangle(230, y, 80, 24) };
            txtArsivOnEk.Properties.MaxLength = 3;
            tpSeriVeEtiketler.Controls.Add(txtArsivOnEk);

            y += 36;
            tpSeriVeEtiketler.Controls.Add(new LabelControl { Text = "e-İrsaliye Seri Ön Ek (3 Hane):", Bounds = new Rectangle(20, y, 200, 20), Font = new Font("Segoe UI", 9F, FontStyle.Bold) });
            txtIrsaliyeOnEk = new TextEdit { Bounds = new Rectangle(230, y, 80, 24) };
            txtIrsaliyeOnEk.Properties.MaxLength = 3;
            tpSeriVeEtiketler.Controls.Add(txtIrsaliyeOnEk);

            y += 40;
            tpSeriVeEtiketler.Controls.Add(new LabelControl { Text = "GİB Posta Kutusu Etiketi (PK):", Bounds = new Rectangle(20, y, 200, 20) });
            txtPostaKutusuEtiketi = new TextEdit { Bounds = new Rectangle(230, y, 380, 24) };
            tpSeriVeEtiketler.Controls.Add(txtPostaKutusuEtiketi);

            y += 36;
            tpSeriVeEtiketler.Controls.Add(new LabelControl { Text = "Gönderici Birim Etiketi (GB):", Bounds = new Rectangle(20, y, 200, 20) });
            txtGondericiBirimEtiketi = new TextEdit { Bounds = new Rectangle(230, y, 380, 24) };
            tpSeriVeEtiketler.Controls.Add(txtGondericiBirimEtiketi);
        }

        /// <summary>
        /// VDS IP'yi sabit, profesyonel ve standart VDS Gateway adresine çevirir.
        /// </summary>
        private string GetTamVdsAdresi()
        {
            string hamIp = txtVdsIp?.Text?.Trim() ?? "";

            // Varsayılan alan adı veya boşsa varsayılan VDS IP'sini kullan
            if (string.IsNullOrWhiteSpace(hamIp) || hamIp.Contains("duckdns", StringComparison.OrdinalIgnoreCase))
            {
                // An empty field, or a host containing the checked name fragment, is replaced by
                // the built-in default address before any further cleanup.
                hamIp = "203.0.113.10";
            }

            // Protokol temizliği
            if (hamIp.StartsWith("http://", StringComparison.OrdinalIgnoreCase))
                hamIp = hamIp.Substring(7);
            else if (hamIp.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                hamIp = hamIp.Substring(8);

            // Trailing slashes are removed before the port split so "host/" and "host:1234/" both
            // reduce to "host".
            hamIp = hamIp.TrimEnd('/');

            // Varsa kullanıcının kendi portunu ayıkla (IP:Port)
            if (hamIp.Contains(":"))
            {
                // Only the text before the first colon is kept, so any port the user typed is
                // discarded.
                hamIp = hamIp.Split(':')[0];
            }

            // The scheme is always http and the port always 5100, regardless of the input.
            return "http://" + hamIp + ":5100";
        }

        private void AyarlariYukle()
        {
            // Reads the stored settings and copies them into the editors, substituting defaults
            // for missing values.
            var settings = EEntegrasyonConfig.AyarlariGetir();

            // VDS Adresinden IP veya bilinen default IP'yi ayıkla
            string rawAdrs = settings.VdsAdresi ?? "";
            string defaultIp = "203.0.113.10";

            if (!string.IsNullOrWhiteSpace(rawAdrs))
            {
                try
                {
                    // A stored address without a scheme makes the Uri constructor throw; the empty
                    // catch then keeps the default address.
                    Uri uri = new Uri(rawAdrs);
                    if (!string.IsNullOrWhiteSpace(uri.Host) && !uri.Host.Contains("duckdns", StringComparison.OrdinalIgnoreCase) && uri.Host != "localhost" && uri.Host != "127.0.0.1")
                    {
                        defaultIp = uri.Host;
                    }
                }
                catch { }
            }

            txtVdsIp.Text = defaultIp;
            // The port field is reset rather than read from settings, since the address always
            // ends in 5100.
            txtVdsPort.Text = "5100";

            // An empty stored key shows a placeholder text, which is saved as the key if the user
            // leaves it unchanged.
            txtApiKey.Text = string.IsNullOrWhiteSpace(settings.ApiKey) ? "YOUR-GATEWAY-API-KEY" : settings.ApiKey;

            cmbEntegrator.SelectedItem = settings.EntegratorAdi;
            // If the stored name is not among the items, SelectedIndex stays negative and the
            // first item is chosen, so the combo box is never left empty while items exist.
            if (cmbEntegrator.SelectedIndex < 0 && cmbEntegrator.Properties.Items.Count > 0)
                cmbEntegrator.SelectedIndex = 0;

            chkTestModu.Checked = settings.TestModu;
            txtKullaniciAdi.Text = settings.KullaniciAdi;
            txtSifre.Text = settings.Sifre;
            txtServisAdresi.Text = settings.ServisAdresi;
            txtFirmaVkn.Text = settings.FirmaVkn;
            txtFirmaUnvan.Text = settings.FirmaUnvan;
            txtVergiDairesi.Text = settings.VergiDairesi;
            txtIl.Text = settings.Il;
            txtIlce.Text = settings.Ilce;
            txtAdres.Text = settings.Adres;
            txtTelefon.Text = settings.Telefon;
            txtEposta.Text = settings.Eposta;
            txtMersisNo.Text = settings.MersisNo;
            // These prefix defaults match the ones BtnKaydet_Click applies when a prefix field is
            // blank, so an empty field loads and saves the same way.
            txtFaturaOnEk.Text = string.IsNullOrWhiteSpace(settings.FaturaOnEk) ? "XDF" : settings.FaturaOnEk;
            txtArsivOnEk.Text = string.IsNullOrWhiteSpace(settings.ArsivOnEk) ? "EAR" : settings.ArsivOnEk;
            txtIrsaliyeOnEk.Text = string.IsNullOrWhiteSpace(settings.IrsaliyeOnEk) ? "IRS" : settings.IrsaliyeOnEk;
            // The two mailbox labels get defaults only here; saving writes whatever the field
            // holds, even an empty string, and the next load shows the default again.
            txtPostaKutusuEtiketi.Text = string.IsNullOrWhiteSpace(settings.PostaKutusuEtiketi) ? "urn:mail:defaultpk@norrora.net.tr" : settings.PostaKutusuEtiketi;
            txtGondericiBirimEtiketi.Text = string.IsNullOrWhiteSpace(settings.GondericiBirimEtiketi) ? "urn:mail:defaultgb@norrora.net.tr" : settings.GondericiBirimEtiketi;
        }

        /// <summary>
        /// Returns true when the ping request succeeds and false on any exception from it;
        /// bildirimGoster only decides whether a message box is shown, and the status label is
        /// updated in both cases.
        /// </summary>
        private async System.Threading.Tasks.Task<bool> VdsBaglantisiniTestEtAsync(bool bildirimGoster)
        {
            string tamAdres = GetTamVdsAdresi();
            // Disabled for the whole test, including when the save handler runs it, so a second
            // test cannot start while one is pending.
            btnVdsTest.Enabled = false;
            lblVdsDurum.Text = "⏳ VDS Ağ Geçidine bağlanılıyor...";
            lblVdsDurum.ForeColor = Color.FromArgb(234, 88, 12);

            try
            {
                // The 5-second timeout applies to each request on this client, so the ping and the
                // list request each get up to 5 seconds.
                using var client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

                string pingUrl = tamAdres + "/api/efatura/ping";
                // GetStringAsync throws on a non-success HTTP status as well as on network errors,
                // so any such failure goes to the outer catch; the response body is not used.
                await client.GetStringAsync(pingUrl);

                // Sunucudan entegratör listesi çekmeyi dene
                try
                {
                    string entUrl = tamAdres + "/api/efatura/entegratorler";
                    string entJson = await client.GetStringAsync(entUrl);
                    // Expects a JSON array of strings; a missing endpoint, a bad status or
                    // unexpected JSON ends up in the empty inner catch and leaves the current
                    // items untouched.
                    var entListesi = JsonSerializer.Deserialize<List<string>>(entJson);
                    if (entListesi != null && entListesi.Count > 0)
                    {
                        // The current choice is captured before the items are cleared, since
                        // clearing loses it.
                        string onceki = cmbEntegrator.SelectedItem?.ToString() ?? "";
                        cmbEntegrator.Properties.Items.Clear();
                        foreach (var e in entListesi) cmbEntegrator.Properties.Items.Add(e);

                        // The previous integrator stays selected if the gateway still lists it;
                        // otherwise the first gateway entry is chosen.
                        if (!string.IsNullOrEmpty(onceki) && cmbEntegrator.Properties.Items.Contains(onceki))
                            cmbEntegrator.SelectedItem = onceki;
                        else
                            cmbEntegrator.SelectedIndex = 0;
                    }
                }
                catch { }

                // Reached whenever the ping succeeded, even if the list request failed, because
                // only the ping decides success.
                lblVdsDurum.Text = "🟢 VDS Gateway Aktif ve Erişilebilir! (" + tamAdres + ")";
                lblVdsDurum.ForeColor = Color.ForestGreen;

                if (bildirimGoster)
                {
                    XtraMessageBox.Show($"VDS e-Belge Ağ Geçidi ile iletişim başarılı!\n\nAdres: {tamAdres}\nEntegratör Listesi Güncellendi.", "Bağlantı Başarılı", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                return true;
            }
            catch (Exception ex)
            {
                // The exception message is shown in the label so the cause stays visible after any
                // message box is closed.
                lblVdsDurum.Text = "🔴 VDS Gateway'e Ulaşılamadı: " + ex.Message;
                lblVdsDurum.ForeColor = Color.Crimson;

                if (bildirimGoster)
                {
                    XtraMessageBox.Show(
                        $"VDS Gateway servisine bağlanılamadı!\n\n" +
                        $"Adres: {tamAdres}\n" +
                        $"Hata: {ex.Message}\n\n" +
                        $"Olası Nedenler:\n" +
                        $"1. VDS sunucusunda 'VelrelorEBelgeGateway' Windows Servisi henüz başlatılmamış olabilir.\n" +
                        $"2. VDS Güvenlik Duvarında 5100 portu açık olmayabilir.\n" +
                        $"3. VDS IP adresinin doğru (203.0.113.10) olduğundan emin olunuz.",
                        "Bağlantı Hatası", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return false;
            }
            finally
            {
                // Runs on both the success and failure paths, so the test button is always
                // re-enabled.
                btnVdsTest.Enabled = true;
            }
        }

        /// <summary>
        /// Handles save. It validates the required fields, checks the gateway, asks before saving
        /// if the gateway is unreachable, then saves and closes with OK.
        /// </summary>
        private async void BtnKaydet_Click(object sender, EventArgs e)
        {
            // Rejects empty input and anything shorter than 10 characters after trimming; only the
            // length is checked, so 10- or 11-character input passes.
            if (string.IsNullOrWhiteSpace(txtFirmaVkn.Text) || txtFirmaVkn.Text.Trim().Length < 10)
            {
                XtraMessageBox.Show("Lütfen 10 haneli VKN veya 11 haneli TCKN giriniz!", "Eksik Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Switches to the sender tab before focusing, so the user sees the field that
                // failed.
                tabMain.SelectedTabPage = tpFirmaBilgileri;
                txtFirmaVkn.Focus();
                return;
            }

            if (string.IsNullOrWhiteSpace(txtFirmaUnvan.Text))
            {
                XtraMessageBox.Show("Lütfen firmanızın resmi ünvanını giriniz!", "Eksik Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                tabMain.SelectedTabPage = tpFirmaBilgileri;
                txtFirmaUnvan.Focus();
                return;
            }

            // Silent test: the status label still updates, but the only popup on failure is the
            // yes/no prompt below.
            bool gatewayAcik = await VdsBaglantisiniTestEtAsync(false);
            if (!gatewayAcik)
            {
                string tamAdres = GetTamVdsAdresi();
                DialogResult result = XtraMessageBox.Show(
                    "VDS Ağ Geçidine (" + tamAdres + ") şu anda ulaşılamadı. Ayarları yine de kaydetmek istiyor musunuz?\n\n(VDS servisi başlatıldığında otomatik olarak aktif olacaktır)",
                    "VDS Uyarısı", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

                // Any answer other than Yes leaves the form open with nothing saved.
                if (result != DialogResult.Yes) return;
            }

            // Reloads the stored settings and overwrites only the fields below, so any other
            // members of the returned object keep the values AyarlariGetir gave them.
            var settings = EEntegrasyonConfig.AyarlariGetir();
            // Stores the normalized URL, not the raw text, which is what lets AyarlariYukle get
            // the host back with Uri.Host.
            settings.VdsAdresi = GetTamVdsAdresi();
            settings.ApiKey = txtApiKey.Text.Trim();
            // Falls back to the first built-in integrator name if nothing is selected.
            settings.EntegratorAdi = cmbEntegrator.SelectedItem?.ToString() ?? "İşNet (NetteFatura)";
            settings.TestModu = chkTestModu.Checked;
            settings.KullaniciAdi = txtKullaniciAdi.Text.Trim();
            // The password is the only text saved without trimming, so leading or trailing spaces
            // are kept.
            settings.Sifre = txtSifre.Text;
            settings.ServisAdresi = txtServisAdresi.Text.Trim();

            settings.FirmaVkn = txtFirmaVkn.Text.Trim();
            settings.FirmaUnvan = txtFirmaUnvan.Text.Trim();
            settings.VergiDairesi = txtVergiDairesi.Text.Trim();
            settings.Il = txtIl.Text.Trim();
            settings.Ilce = txtIlce.Text.Trim();
            settings.Adres = txtAdres.Text.Trim();
            settings.Telefon = txtTelefon.Text.Trim();
            settings.Eposta = txtEposta.Text.Trim();
            settings.MersisNo = txtMersisNo.Text.Trim();

            // A blank or whitespace-only prefix falls back to the default; otherwise it is trimmed
            // and upper-cased, for example " abc" becomes "ABC".
            settings.FaturaOnEk = string.IsNullOrWhiteSpace(txtFaturaOnEk.Text) ? "XDF" : txtFaturaOnEk.Text.Trim().ToUpperInvariant();
            settings.ArsivOnEk = string.IsNullOrWhiteSpace(txtArsivOnEk.Text) ? "EAR" : txtArsivOnEk.Text.Trim().ToUpperInvariant();
            settings.IrsaliyeOnEk = string.IsNullOrWhiteSpace(txtIrsaliyeOnEk.Text) ? "IRS" : txtIrsaliyeOnEk.Text.Trim().ToUpperInvariant();
            settings.PostaKutusuEtiketi = txtPostaKutusuEtiketi.Text.Trim();
            settings.GondericiBirimEtiketi = txtGondericiBirimEtiketi.Text.Trim();

            // If writing fails, the error is shown and the method returns, so the form stays open
            // and DialogResult is not set.
            try { EEntegrasyonConfig.AyarlariKaydet(settings); }
            catch (Exception ex) { XtraMessageBox.Show("Ayarlar kaydedilemedi: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error); return; }
            XtraMessageBox.Show("E-Entegrasyon ve VDS Ağ Geçidi parametreleri başarıyla kaydedildi.", "Başarılı", MessageBoxButtons.OK, MessageBoxIcon.Information);
            // OK tells the calling code that new settings were written.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Disposes the component container when called with disposing set to true, then lets the
        /// base form release its own resources.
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
        /// Creates the tab control, its three empty pages and the two buttons, and sets the
        /// dialog's fixed size; the controls inside each page are added afterwards by
        /// KontrolleriOlustur. Layout stays suspended between SuspendLayout and ResumeLayout, and
        /// the tab control between BeginInit and EndInit, so it is not recomputed after each
        /// property change.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabMain = new XtraTabControl();
            this.tpVdsEntegrator = new XtraTabPage();
            this.tpFirmaBilgileri = new XtraTabPage();
            this.tpSeriVeEtiketler = new XtraTabPage();
            this.btnKaydet = new SimpleButton();
            this.btnIptal = new SimpleButton();

            ((System.ComponentModel.ISupportInitialize)this.tabMain).BeginInit();
            this.tabMain.SuspendLayout();
            this.SuspendLayout();

            // tabMain
            this.tabMain.Location = new Point(12, 12);
            this.tabMain.Name = "tabMain";
            this.tabMain.SelectedTabPage = this.tpVdsEntegrator;
            this.tabMain.Size = new Size(676, 400);
            this.tabMain.TabIndex = 0;
            this.tabMain.TabPages.AddRange(new XtraTabPage[] { this.tpVdsEntegrator, this.tpFirmaBilgileri, this.tpSeriVeEtiketler });

            // tpVdsEntegrator
            this.tpVdsEntegrator.Name = "tpVdsEntegrator";
            this.tpVdsEntegrator.Size = new Size(674, 365);
            this.tpVdsEntegrator.Text = "1. VDS ve Entegratör";

            // tpFirmaBilgileri
            this.tpFirmaBilgileri.Name = "tpFirmaBilgileri";
            this.tpFirmaBilgileri.Size = new Size(674, 365);
            this.tpFirmaBilgileri.Text = "2. Gönderici Firma (GİB)";

            // tpSeriVeEtiketler
            this.tpSeriVeEtiketler.Name = "tpSeriVeEtiketler";
            this.tpSeriVeEtiketler.Size = new Size(674, 365);
            this.tpSeriVeEtiketler.Text = "3. Seri Ön Ek & Etiketler";

            // BtnKaydet
            this.btnKaydet.Appearance.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            this.btnKaydet.Appearance.Options.UseFont = true;
            this.btnKaydet.Location = new Point(375, 422);
            this.btnKaydet.Name = "btnKaydet";
            this.btnKaydet.Size = new Size(185, 36);
            this.btnKaydet.TabIndex = 1;
            this.btnKaydet.Text = "💾 Test Et ve Kaydet";

            // BtnIptal
            this.btnIptal.Appearance.Font = new Font("Segoe UI", 9F);
            this.btnIptal.Appearance.Options.UseFont = true;
            this.btnIptal.Location = new Point(568, 422);
            this.btnIptal.Name = "btnIptal";
            this.btnIptal.Size = new Size(120, 36);
            this.btnIptal.TabIndex = 2;
            this.btnIptal.Text = "Kapat";

            this.AutoScaleDimensions = new SizeF(7F, 17F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(700, 470);
            this.Controls.Add(this.btnIptal);
            this.Controls.Add(this.btnKaydet);
            this.Controls.Add(this.tabMain);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmEEntegrasyonAyarlari";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "E-Fatura & E-Belge Entegrasyon Parametreleri";

            ((System.ComponentModel.ISupportInitialize)this.tabMain).EndInit();
            this.tabMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
