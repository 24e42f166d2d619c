using System;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace LORBETOR._4
{
    /// <summary>
    /// The assistant panel that AnaForm docks on its right edge: a conversation list, an input
    /// box, a send button and a voice button. Every question goes through AIAssistantHelper,
    /// which itself runs the commands it answers with (opening screens, account actions) on the
    /// main form through AnaForm.Instance.Invoke; so the panel awaits the helper on the UI thread
    /// and never blocks it, otherwise those Invoke calls could not run.
    /// </summary>
    public class ucAIAssistant : UserControl
    {
        private readonly AIAssistantHelper _asistan = new AIAssistantHelper();
        private AudioRecorder _kaydedici;
        private bool _mesgul;

        private PanelControl pnlUst;
        private LabelControl lblModel;
        private SimpleButton btnTemizle;
        private MemoEdit memoSohbet;
        private PanelControl pnlAlt;
        private TextEdit txtMesaj;
        private SimpleButton btnGonder;
        private SimpleButton btnSes;

        /// <summary>The main window that hosts the panel (AnaForm sets it when it docks the panel).</summary>
        public AnaForm MainForm { get; set; }

        public ucAIAssistant()
        {
            EkraniOlustur();

            // The helper switches to a fallback model on quota or 404 answers and reports it here.
            _asistan.OnModelChanged += model => UIThread(() => lblModel.Text = "Model: " + KisaModelAdi(model));
            Disposed += (s, e) => _kaydedici?.Dispose();

            MesajEkle("🤖 Asistan", "Merhaba, size nasıl yardımcı olabilirim? Örneğin \"kasa durumu\", \"kritik stoklar\", \"cari ekranını aç\" yazabilirsiniz.");
        }

        private void EkraniOlustur()
        {
            SuspendLayout();

            pnlUst = new PanelControl { Dock = DockStyle.Top, Height = 34 };
            lblModel = new LabelControl { Location = new Point(8, 10), Text = "Model: " + KisaModelAdi(_asistan.CurrentModel) };
            lblModel.Appearance.ForeColor = Color.DimGray;
            lblModel.Appearance.Options.UseForeColor = true;
            btnTemizle = new SimpleButton { Text = "Temizle", Dock = DockStyle.Right, Width = 80 };
            btnTemizle.Click += (s, e) => SohbetiTemizle();
            pnlUst.Controls.Add(lblModel);
            pnlUst.Controls.Add(btnTemizle);

            memoSohbet = new MemoEdit { Dock = DockStyle.Fill };
            memoSohbet.Properties.ReadOnly = true;
            memoSohbet.Properties.WordWrap = true;
            memoSohbet.Properties.ScrollBars = ScrollBars.Vertical;
            memoSohbet.Properties.Appearance.Font = new Font("Segoe UI", 9.5f);
            memoSohbet.Properties.Appearance.Options.UseFont = true;

            pnlAlt = new PanelControl { Dock = DockStyle.Bottom, Height = 38 };
            txtMesaj = new TextEdit { Dock = DockStyle.Fill };
            txtMesaj.Properties.NullValuePrompt = "Mesajınızı yazın ve Enter'a basın...";
            txtMesaj.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter)
                {
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                    _ = MesajGonderAsync();
                }
            };
            btnGonder = new SimpleButton { Text = "Gönder", Dock = DockStyle.Right, Width = 70 };
            btnGonder.Click += (s, e) => _ = MesajGonderAsync();
            btnSes = new SimpleButton { Text = "🎤 Sesli", Dock = DockStyle.Right, Width = 76 };
            btnSes.Click += (s, e) => SesButonu();
            // The Fill box is added first so it docks last, into the room the buttons leave.
            pnlAlt.Controls.Add(txtMesaj);
            pnlAlt.Controls.Add(btnGonder);
            pnlAlt.Controls.Add(btnSes);

            Controls.Add(memoSohbet);
            Controls.Add(pnlUst);
            Controls.Add(pnlAlt);
            Size = new Size(350, 500);
            ResumeLayout(false);
        }

        private async Task MesajGonderAsync()
        {
            string mesaj = (txtMesaj.Text ?? "").Trim();
            if (mesaj.Length == 0 || _mesgul) return;

            txtMesaj.Text = "";
            MesajEkle("👤 Siz", mesaj);
            MesgulAyarla(true);
            try
            {
                string yanit = await _asistan.SendMessageAsync(mesaj);
                MesajEkle("🤖 Asistan", string.IsNullOrWhiteSpace(yanit) ? "Yanıt alınamadı." : yanit);
            }
            catch (Exception ex)
            {
                MesajEkle("🤖 Asistan", "⚠️ Hata: " + ex.Message);
            }
            finally
            {
                MesgulAyarla(false);
            }
        }

        /// <summary>
        /// First click starts recording, the second (or the recorder's end-of-speech signal)
        /// stops it and sends the audio. Where no recording device can be opened (always under
        /// Mono, where winmm is missing) the panel says so instead.
        /// </summary>
        private void SesButonu()
        {
            if (_mesgul) return;
            if (_kaydedici != null && _kaydedici.IsRecording)
            {
                _ = SesKaydiniBitirAsync();
                return;
            }

            bool basladi = false;
            try
            {
                if (_kaydedici == null)
                {
                    _kaydedici = new AudioRecorder();
                    // Raised on the recorder's worker thread when the speaker falls silent.
                    _kaydedici.OnSpeechSilenceDetected += () => UIThread(() => { _ = SesKaydiniBitirAsync(); });
                }
                basladi = _kaydedici.StartRecording();
            }
            catch (Exception)
            {
                basladi = false;
            }

            if (!basladi)
            {
                MesajEkle("🤖 Asistan", "🎤 Bu bilgisayarda kullanılabilir bir mikrofon / ses kayıt aygıtı bulunamadı. Sesli komut kullanılamıyor; lütfen mesajınızı yazarak gönderiniz.");
                return;
            }

            btnSes.Text = "⏹ Durdur";
            lblModel.Text = "🎙️ Dinleniyor... (bitirmek için Durdur)";
        }

        private async Task SesKaydiniBitirAsync()
        {
            if (_kaydedici == null || !_kaydedici.IsRecording) return;

            byte[] wav = _kaydedici.StopRecording();
            btnSes.Text = "🎤 Sesli";
            lblModel.Text = "Model: " + KisaModelAdi(_asistan.CurrentModel);
            if (wav == null)
            {
                MesajEkle("🤖 Asistan", "⚠️ Ses kaydı alınamadı veya çok kısa. Lütfen tekrar deneyiniz.");
                return;
            }

            MesgulAyarla(true);
            try
            {
                var (soylenen, yanit) = await _asistan.SendAudioAsync(wav);
                if (!string.IsNullOrWhiteSpace(soylenen)) MesajEkle("🎙️ Söylenen", soylenen);
                MesajEkle("🤖 Asistan", string.IsNullOrWhiteSpace(yanit) ? "Yanıt alınamadı." : yanit);
            }
            catch (Exception ex)
            {
                MesajEkle("🤖 Asistan", "⚠️ Ses analizi sırasında hata: " + ex.Message);
            }
            finally
            {
                MesgulAyarla(false);
            }
        }

        private void SohbetiTemizle()
        {
            if (_mesgul) return;
            // The helper sends the whole history with every question; clearing both starts a new
            // conversation.
            _asistan.ChatHistory.Clear();
            memoSohbet.Text = "";
        }

        private void MesgulAyarla(bool mesgul)
        {
            _mesgul = mesgul;
            btnGonder.Enabled = !mesgul;
            btnSes.Enabled = !mesgul;
            btnTemizle.Enabled = !mesgul;
            lblModel.Text = mesgul ? "⏳ Yanıt bekleniyor..." : "Model: " + KisaModelAdi(_asistan.CurrentModel);
        }

        private void MesajEkle(string kimden, string metin)
        {
            // The helper writes Markdown emphasis (**kalın**, `kod`); the plain list drops the marks.
            string gorunen = (metin ?? "").Replace("**", "").Replace("`", "").Replace("\r\n", "\n").Replace("\n", Environment.NewLine);
            string satir = kimden + " (" + DateTime.Now.ToString("HH:mm") + "):" + Environment.NewLine + gorunen.Trim() + Environment.NewLine + Environment.NewLine;
            // AppendText leaves the caret at the end, so the newest message stays in view.
            memoSohbet.AppendText(satir);
        }

        private void UIThread(Action a)
        {
            if (IsDisposed) return;
            if (InvokeRequired) BeginInvoke(a);
            else a();
        }

        private static string KisaModelAdi(string model) => (model ?? "").Replace("models/", "");
    }
}
