/*
 * Implements a DevExpress dialog that downloads an installer to a folder the user picks, showing
 * progress, and offers to run it. The download button leads to BaslatIndirmeAsync, which checks
 * the folder, asks for confirmation and locks the controls. It then runs the download on a worker
 * thread, trying each candidate address in turn through DownloadWithResumeAsync. That method
 * writes to a ".downloading" temp file and resumes with HTTP Range requests after a failed
 * attempt. The shared _cts is created for each download and cancelled by the close button or by
 * closing the form. Worker-thread progress reaches the controls only through TryUpdateUi.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Windows.Forms;
using System.Threading;
using System.Threading.Tasks;
using DevExpress.XtraEditors;

namespace LORBETOR._4
{
    public class frmGuncelleme : XtraForm
    {
        /// <summary>
        /// Null until the first download starts; replaced on each run, and read by the worker, the
        /// close handlers and the completion logic.
        /// </summary>
        private CancellationTokenSource? _cts;
        private System.ComponentModel.IContainer? components = null;

        /// <summary>
        /// The download folder defaults to the Desktop, and closing the form is hooked so that a
        /// running download is cancelled.
        /// </summary>
        public frmGuncelleme()
        {
            InitializeComponent();
            this.txtIndirmeKonumu.Text = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            this.FormClosing += FrmGuncelleme_FormClosing;
        }

        /// <summary>
        /// Cancelling lets the worker loop and any pending read stop instead of writing into a form
        /// that is going away.
        /// </summary>
        private void FrmGuncelleme_FormClosing(object? sender, FormClosingEventArgs e)
        {
            if (_cts != null && !_cts.IsCancellationRequested)
            {
                _cts.Cancel();
            }
        }

        /// <summary>
        /// The dialog opens on the typed folder only if it exists, otherwise on the Desktop. A
        /// cancelled dialog leaves the text unchanged.
        /// </summary>
        private void BtnKonumSec_Click(object? sender, EventArgs e)
        {
            using var fbd = new FolderBrowserDialog();
            fbd.Description = "Güncel kurulum paketinin indirileceği klasörü seçiniz:";

            string? currentPath = txtIndirmeKonumu.Text?.Trim();
            if (!string.IsNullOrWhiteSpace(currentPath) && Directory.Exists(currentPath))
            {
                fbd.SelectedPath = currentPath;
            }
            else
            {
                fbd.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            }

            if (fbd.ShowDialog(this) == DialogResult.OK && !string.IsNullOrWhiteSpace(fbd.SelectedPath))
            {
                txtIndirmeKonumu.Text = fbd.SelectedPath;
            }
        }

        /// <summary>
        /// An async void handler, so any exception that escapes BaslatIndirmeAsync would not be
        /// observed by a caller.
        /// </summary>
        private async void BtnIndir_Click(object? sender, EventArgs e)
        {
            await BaslatIndirmeAsync();
        }

        /// <summary>
        /// While a download runs this button is labelled as cancel, but it both cancels and closes
        /// the form.
        /// </summary>
        private void BtnKapat_Click(object? sender, EventArgs e)
        {
            if (_cts != null && !_cts.IsCancellationRequested)
            {
                _cts.Cancel();
            }
            this.Close();
        }

        /// <summary>
        /// A blank path falls back to the Desktop, and a missing folder is created before the user
        /// is asked to confirm.
        /// </summary>
        private async Task BaslatIndirmeAsync()
        {
            string? saveDir = txtIndirmeKonumu.Text?.Trim();
            if (string.IsNullOrWhiteSpace(saveDir))
            {
                saveDir = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                txtIndirmeKonumu.Text = saveDir;
            }

            try
            {
                if (!Directory.Exists(saveDir))
                {
                    Directory.CreateDirectory(saveDir);
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show("Seçilen klasör konumu oluşturulamadı veya erişilemiyor:\n\n" + ex.Message, "Konum Hatası", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (XtraMessageBox.Show(
                "En güncel VELRELOR v1.4 kurulum paketi aşağıdaki konuma indirilecek:\n\n" +
                "📁 " + saveDir + "\n\n" +
                "İndirme işlemini başlatmak istiyor musunuz?",
                "Sürüm Güncelleme Onayı",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }

            // Controls are locked so a second download or a folder change cannot start
            // mid-transfer; the finally block unlocks them.
            btnIndir.Enabled = false;
            btnKapat.Text = "İptal";
            btnKapat.Enabled = true;
            btnKonumSec.Enabled = false;
            txtIndirmeKonumu.Enabled = false;
            prgDownload.Position = 0;
            lblDurum.Text = "⏳ Güncelleme sunucusuna bağlanılıyor, lütfen bekleyiniz...";
            lblDurum.ForeColor = Color.FromArgb(180, 83, 9);

            // A new token source for each run means an earlier cancelled run does not stop this
            // one.
            _cts = new CancellationTokenSource();
            string targetFile = Path.Combine(saveDir, "VELRELOR_v1.4_Pro_Setup.exe");
            // Bytes go to this side file, so a partial download never carries the installer's
            // final name.
            string tempFile = targetFile + ".downloading";

            try
            {
                bool success = false;

                // The transfer runs on a pool thread; everything it shows on screen is marshalled
                // back through TryUpdateUi.
                await Task.Run(async () =>
                {
                    // The Unix-seconds value is appended only to the built-in fallback addresses.
                    // A configured address is used alone and unchanged.
                    string cacheBuster = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
                    string guncellemeAdresi = SistemParametreleri.Guncel.GuncellemeIndirmeAdresi;
                    string[] downloadUrls = !string.IsNullOrWhiteSpace(guncellemeAdresi) ? new[] { guncellemeAdresi } : new string[]
                    {
                        "https://downloads.example/VELRELOR_v1.4_Pro_Setup.exe?v=" + cacheBuster,
                        "https://www.downloads.example/VELRELOR_v1.4_Pro_Setup.exe?v=" + cacheBuster
                    };

                    var handler = new HttpClientHandler();

                    using (var client = new HttpClient(handler))
                    {
                        client.Timeout = TimeSpan.FromMinutes(30);

                        foreach (var url in downloadUrls)
                        {
                            // Once cancelled, no further address is tried.
                            if (_cts.Token.IsCancellationRequested) break;

                            bool downloaded = await DownloadWithResumeAsync(client, url, tempFile, _cts.Token);

                            if (downloaded)
                            {
                                // File.Move fails if the destination exists, so any older
                                // installer is deleted first; File.Delete does not throw when the
                                // file is absent.
                                File.Delete(targetFile); File.Move(tempFile, targetFile);
                                success = true;
                                break;
                            }
                        }
                    }
                });

                // The form may have been closed while the worker ran; touching its controls after
                // that would fail.
                if (this.IsDisposed) return;

                if (success && File.Exists(targetFile))
                {
                    lblDurum.Text = "✅ İndirme tamamlandı! Kurulum paketi hazır.";
                    lblDurum.ForeColor = Color.FromArgb(22, 101, 52);
                    prgDownload.Position = 100;

                    if (XtraMessageBox.Show(
                        "✅ Güncel VELRELOR Kurulum Paketi başarıyla indirildi!\n\n" +
                        "Dosya Konumu:\n" + targetFile + "\n\n" +
                        "Kurulumu şimdi başlatmak ve programı güncellemek istiyor musunuz?",
                        "İndirme Tamamlandı",
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Information) == DialogResult.Yes)
                    {
                        // UseShellExecute lets the shell launch the installer, and the application
                        // exits straight after so it can be replaced.
                        System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(targetFile)
                        {
                            UseShellExecute = true
                        });

                        Application.Exit();
                    }
                }
                else
                {
                    lblDurum.Text = "❌ İndirme tamamlanamadı. Lütfen internet bağlantınızı kontrol ediniz.";
                    lblDurum.ForeColor = Color.FromArgb(185, 28, 28);

                    // A user-cancelled run only updates the label, with no error box.
                    if (!_cts.IsCancellationRequested)
                    {
                        XtraMessageBox.Show("Güncelleme sunucusundan paket indirilemedi.\n\nLütfen internet bağlantınızı kontrol edip tekrar deneyiniz.", "Bağlantı Hatası", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                if (!this.IsDisposed)
                {
                    lblDurum.Text = "❌ Hata: " + ex.Message;
                    lblDurum.ForeColor = Color.FromArgb(185, 28, 28);
                    XtraMessageBox.Show("İndirme işlemi sırasında bir hata oluştu:\n\n" + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            finally
            {
                if (!this.IsDisposed)
                {
                    btnIndir.Enabled = true;
                    btnKapat.Text = "Kapat";
                    btnKapat.Enabled = true;
                    btnKonumSec.Enabled = true;
                    txtIndirmeKonumu.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Returns true only when the temp file is judged complete. Any earlier temp file is
        /// deleted, so each address starts from zero and resuming happens only between attempts on
        /// the same address.
        /// </summary>
        private async Task<bool> DownloadWithResumeAsync(HttpClient client, string url, string tempFile, CancellationToken ct)
        {
            try
            {
                if (File.Exists(tempFile))
                {
                    File.Delete(tempFile);
                }
            }
            catch { }

            int attempt = 0;
            // Eight attempts in all; the status text counts retries from 1 to 7.
            const int maxAttempts = 8;

            while (attempt < maxAttempts)
            {
                if (ct.IsCancellationRequested) break;

                try
                {
                    // The current temp size becomes the resume offset for this attempt.
                    long existingBytes = File.Exists(tempFile) ? new FileInfo(tempFile).Length : 0;

                    if (attempt > 0)
                    {
                        TryUpdateUi(() => lblDurum.Text = $"🔄 Bağlantı yenileniyor ({attempt}/{maxAttempts - 1}), kaldığı yerden devam ediliyor...");
                        await Task.Delay(1000, ct);
                    }
                    else
                    {
                        TryUpdateUi(() => lblDurum.Text = "🌐 Sunucudan güncel Pro kurulum paketi alınıyor...");
                    }

                    using var request = new HttpRequestMessage(HttpMethod.Get, url);
                    request.Version = HttpVersion.Version11;

                    if (existingBytes > 0)
                    {
                        request.Headers.Range = new RangeHeaderValue(existingBytes, null);
                    }

                    using var response = await client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, ct);

                    // A 416 reply means the saved offset is unusable, so the partial file is
                    // dropped and the next attempt starts over.
                    if (response.StatusCode == System.Net.HttpStatusCode.RequestedRangeNotSatisfiable && existingBytes > 0)
                    {
                        try { if (File.Exists(tempFile)) File.Delete(tempFile); } catch { }
                        attempt++;
                        continue;
                    }

                    // An error status or an HTML page gives up on this address at once, without
                    // retries.
                    if (!response.IsSuccessStatusCode)
                    {
                        break;
                    }

                    if (response.Content.Headers.ContentType?.MediaType?.StartsWith("text/html", StringComparison.OrdinalIgnoreCase) == true)
                    {
                        break;
                    }

                    // A 200 reply to a Range request means the server ignored it, so the file is
                    // rewritten from zero through FileMode.Create.
                    bool isResume = response.StatusCode == System.Net.HttpStatusCode.PartialContent && existingBytes > 0;
                    long totalBytes;

                    if (isResume)
                    {
                        // With 40 MB saved and a 206 reply carrying Content-Length 60 MB but no
                        // total in Content-Range, the total is 100 MB; -1 means unknown.
                        totalBytes = response.Content.Headers.ContentRange?.Length ??
                                     (response.Content.Headers.ContentLength > 0 ? existingBytes + response.Content.Headers.ContentLength.Value : -1);
                    }
                    else
                    {
                        existingBytes = 0;
                        totalBytes = response.Content.Headers.ContentLength ?? -1;
                    }

                    using var contentStream = await response.Content.ReadAsStreamAsync();
                    using var fileStream = new FileStream(tempFile, isResume ? FileMode.Append : FileMode.Create, FileAccess.Write, FileShare.None, 131072, true);

                    byte[] buffer = new byte[131072];
                    long totalRead = existingBytes;
                    long sessionRead = 0;
                    var sw = System.Diagnostics.Stopwatch.StartNew();
                    long lastUiTime = 0;

                    while (true)
                    {
                        int bytesRead;
                        // Each read gets its own 20-second limit. A stalled read throws a
                        // cancellation that the filtered catch skips, because ct is still live, so
                        // the catch-all below counts it as a failed attempt and the next one
                        // resumes.
                        using (var readCts = CancellationTokenSource.CreateLinkedTokenSource(ct))
                        {
                            readCts.CancelAfter(TimeSpan.FromSeconds(20));
                            bytesRead = await contentStream.ReadAsync(buffer, 0, buffer.Length, readCts.Token);
                        }

                        if (bytesRead <= 0)
                        {
                            break;
                        }

                        await fileStream.WriteAsync(buffer, 0, bytesRead, ct);
                        totalRead += bytesRead;
                        sessionRead += bytesRead;

                        // Progress is posted at most about every 40 ms, plus once when the last
                        // byte arrives, so the UI thread is not flooded.
                        if (sw.ElapsedMilliseconds - lastUiTime > 40 || (totalBytes > 0 && totalRead >= totalBytes))
                        {
                            lastUiTime = sw.ElapsedMilliseconds;
                            // For example, 52,428,800 of 104,857,600 bytes gives 50. Speed uses
                            // only this attempt's bytes, so resumed data does not inflate it.
                            int percent = totalBytes > 0 ? (int)((totalRead * 100) / totalBytes) : 0;
                            double speed = sw.Elapsed.TotalSeconds > 0 ? (sessionRead / 1048576.0) / sw.Elapsed.TotalSeconds : 0;
                            double curMb = totalRead / 1048576.0;
                            double totalMb = totalBytes / 1048576.0;

                            TryUpdateUi(() =>
                            {
                                prgDownload.Position = Math.Min(Math.Max(percent, 0), 100);
                                if (totalBytes > 0)
                                {
                                    lblDurum.Text = $"📥 İndiriliyor: %{percent} ({curMb:F1} MB / {totalMb:F1} MB) - {speed:F1} MB/sn";
                                }
                                else
                                {
                                    lblDurum.Text = $"📥 İndiriliyor: {curMb:F1} MB - {speed:F1} MB/sn";
                                }
                            });
                        }
                    }

                    await fileStream.FlushAsync(ct); // tamponda kalan son parça diske yazılmadan boyut eksik okunur
                    long finalFileSize = File.Exists(tempFile) ? new FileInfo(tempFile).Length : 0;
                    // The size must match exactly when the total is known. With no known length,
                    // any file over 10 MiB is accepted. Otherwise control falls through to another
                    // attempt that resumes from the current size.
                    if (totalBytes > 0 && finalFileSize == totalBytes)
                    {
                        return true;
                    }
                    else if (totalBytes <= 0 && finalFileSize > 10 * 1024 * 1024)
                    {
                        return true;
                    }
                }
                catch (OperationCanceledException) when (ct.IsCancellationRequested)
                {
                    break;
                }
                catch { }

                attempt++;
            }

            // Reached on cancellation, a rejected address or used-up attempts; the partial file is
            // removed so it is not resumed from another address.
            try { if (File.Exists(tempFile)) File.Delete(tempFile); } catch { }
            return false;
        }

        /// <summary>
        /// BeginInvoke queues the action on the UI thread without waiting. Updates are dropped once
        /// the form is disposed or has no handle, and a disposal race that still throws is
        /// swallowed.
        /// </summary>
        private void TryUpdateUi(Action action)
        {
            try
            {
                if (!this.IsDisposed && this.IsHandleCreated)
                {
                    this.BeginInvoke(action);
                }
            }
            catch { }
        }

        /// <summary>
        /// Assigned in InitializeComponent, which the constructor calls first, so these are set
        /// before any handler runs.
        /// </summary>
        private DevExpress.XtraEditors.PanelControl pnlTop = null!;
        private DevExpress.XtraEditors.LabelControl lblHeaderTitle = null!;
        private DevExpress.XtraEditors.LabelControl lblHeaderSub = null!;
        private DevExpress.XtraEditors.PanelControl pnlCard = null!;
        private DevExpress.XtraEditors.LabelControl lblMevcutSurum = null!;
        private DevExpress.XtraEditors.LabelControl lblSunucuKaynak = null!;
        private DevExpress.XtraEditors.LabelControl lblDurum = null!;
        private DevExpress.XtraEditors.LabelControl lblKonumBaslik = null!;
        private DevExpress.XtraEditors.TextEdit txtIndirmeKonumu = null!;
        private DevExpress.XtraEditors.SimpleButton btnKonumSec = null!;
        private DevExpress.XtraEditors.ProgressBarControl prgDownload = null!;
        private DevExpress.XtraEditors.SimpleButton btnIndir = null!;
        private DevExpress.XtraEditors.SimpleButton btnKapat = null!;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout in code and wires the three button handlers. The progress range is 0
        /// to 100 to match the clamped percentage, and the path box stays editable, so a typed
        /// folder may not exist yet.
        /// </summary>
        private void InitializeComponent()
        {
            this.Text = "VELRELOR - Sürüm Güncelleme Merkezi";
            this.ClientSize = new Size(580, 390);
            this.StartPosition = FormStartPosition.CenterParent;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowIcon = true;
            this.Appearance.BackColor = Color.FromArgb(248, 250, 252);
            this.Appearance.Options.UseBackColor = true;

            pnlTop = new DevExpress.XtraEditors.PanelControl { Dock = DockStyle.Top, Height = 74, BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder };
            pnlTop.Appearance.BackColor = Color.FromArgb(15, 23, 42);
            pnlTop.Appearance.Options.UseBackColor = true;

            lblHeaderTitle = new DevExpress.XtraEditors.LabelControl
            {
                Text = "🚀 VELRELOR Güncelleme Merkezi",
                Font = new Font("Segoe UI", 13.5f, FontStyle.Bold),
                ForeColor = Color.White,
                Location = new Point(20, 14)
            };
            lblHeaderTitle.Appearance.Options.UseFont = true;
            lblHeaderTitle.Appearance.Options.UseForeColor = true;

            lblHeaderSub = new DevExpress.XtraEditors.LabelControl
            {
                Text = "Sisteminiz için en son ve kararlı sürüm paketi doğrudan indirilir.",
                Font = new Font("Segoe UI", 8.5f),
                ForeColor = Color.FromArgb(148, 163, 184),
                Location = new Point(22, 44)
            };
            lblHeaderSub.Appearance.Options.UseFont = true;
            lblHeaderSub.Appearance.Options.UseForeColor = true;

            pnlTop.Controls.Add(lblHeaderTitle);
            pnlTop.Controls.Add(lblHeaderSub);
            this.Controls.Add(pnlTop);

            pnlCard = new DevExpress.XtraEditors.PanelControl
            {
                Location = new Point(20, 88),
                Size = new Size(540, 110),
                BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple
            };
            pnlCard.Appearance.BackColor = Color.White;
            pnlCard.Appearance.Options.UseBackColor = true;

            lblMevcutSurum = new DevExpress.XtraEditors.LabelControl
            {
                Text = "📌 Kurulu Sistem Sürümü: <b>v1.4.0 Enterprise Edition</b>",
                Font = new Font("Segoe UI", 9.5f),
                AllowHtmlString = true,
                Location = new Point(16, 14)
            };

            lblSunucuKaynak = new DevExpress.XtraEditors.LabelControl
            {
                Text = "🌐 Güncelleme Dağıtım Kanalı: <b>VELRELOR Bulut Yayın Sunucusu (Resmi)</b>",
                Font = new Font("Segoe UI", 9.5f),
                AllowHtmlString = true,
                Location = new Point(16, 42)
            };

            lblDurum = new DevExpress.XtraEditors.LabelControl
            {
                Text = "ℹ️ Durum: En güncel sürüm paketi indirilmeye hazır.",
                Font = new Font("Segoe UI", 9, FontStyle.Italic),
                ForeColor = Color.FromArgb(71, 85, 105),
                Location = new Point(16, 74)
            };

            pnlCard.Controls.Add(lblMevcutSurum);
            pnlCard.Controls.Add(lblSunucuKaynak);
            pnlCard.Controls.Add(lblDurum);
            this.Controls.Add(pnlCard);

            lblKonumBaslik = new DevExpress.XtraEditors.LabelControl
            {
                Text = "📁 İndirilecek Klasör Konumu:",
                Font = new Font("Segoe UI", 9, FontStyle.Bold),
                ForeColor = Color.FromArgb(30, 41, 59),
                Location = new Point(20, 210)
            };
            lblKonumBaslik.Appearance.Options.UseFont = true;
            lblKonumBaslik.Appearance.Options.UseForeColor = true;
            this.Controls.Add(lblKonumBaslik);

            txtIndirmeKonumu = new DevExpress.XtraEditors.TextEdit
            {
                Location = new Point(20, 232),
                Size = new Size(424, 28)
            };
            txtIndirmeKonumu.Properties.Appearance.Font = new Font("Segoe UI", 9.5f);
            txtIndirmeKonumu.Properties.Appearance.Options.UseFont = true;
            txtIndirmeKonumu.Properties.ReadOnly = false;
            this.Controls.Add(txtIndirmeKonumu);

            btnKonumSec = new DevExpress.XtraEditors.SimpleButton
            {
                Text = "📂 Konum Seç...",
                Font = new Font("Segoe UI", 8.75f, FontStyle.Bold),
                Location = new Point(450, 231),
                Size = new Size(110, 28),
                Cursor = Cursors.Hand
            };
            btnKonumSec.Click += BtnKonumSec_Click;
            this.Controls.Add(btnKonumSec);

            prgDownload = new DevExpress.XtraEditors.ProgressBarControl
            {
                Location = new Point(20, 274),
                Size = new Size(540, 26)
            };
            prgDownload.Properties.Minimum = 0;
            prgDownload.Properties.Maximum = 100;
            prgDownload.Properties.Step = 1;
            prgDownload.Properties.ShowTitle = true;
            prgDownload.Properties.PercentView = true;
            prgDownload.Properties.ProgressViewStyle = DevExpress.XtraEditors.Controls.ProgressViewStyle.Solid;
            prgDownload.Position = 0;
            this.Controls.Add(prgDownload);

            btnIndir = new DevExpress.XtraEditors.SimpleButton
            {
                Text = "📥 Güncel Sürümü İndir",
                Font = new Font("Segoe UI", 10.5f, FontStyle.Bold),
                Location = new Point(20, 318),
                Size = new Size(240, 44),
                Cursor = Cursors.Hand
            };
            btnIndir.Appearance.BackColor = Color.FromArgb(14, 116, 144);
            btnIndir.Appearance.ForeColor = Color.White;
            btnIndir.Appearance.Options.UseBackColor = true;
            btnIndir.Appearance.Options.UseFont = true;
            btnIndir.Appearance.Options.UseForeColor = true;
            btnIndir.Click += BtnIndir_Click;
            this.Controls.Add(btnIndir);

            btnKapat = new DevExpress.XtraEditors.SimpleButton
            {
                Text = "Kapat",
                Font = new Font("Segoe UI", 9.5f),
                Location = new Point(440, 318),
                Size = new Size(120, 44),
                Cursor = Cursors.Hand
            };
            btnKapat.Click += BtnKapat_Click;
            this.Controls.Add(btnKapat);
        }
    }
}
