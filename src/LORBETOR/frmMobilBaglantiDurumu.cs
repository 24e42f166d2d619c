/*
 * Shows the mobile API server's state and its addresses, and lists the active mobile device
 * sessions read from the MobilAktifOturumlar table. The constructor builds the controls and then
 * hooks Load to BilgileriYenile. BilgileriYenile reads the port and domain from DuckDnsConfig,
 * probes the port and fills the labels and the grid. OturumSonlandir marks one or all sessions
 * inactive in the database, invalidates the matching server-side user cache, and then calls
 * BilgileriYenile again so the grid stays in step with the table.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Net;
using System.Net.NetworkInformation;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using System.Data.SqlClient;

namespace LORBETOR._4
{
    /// <summary>
    /// The form keeps no state of its own beyond its controls; each refresh re-reads the
    /// configuration and the database.
    /// </summary>
    public class frmMobilBaglantiDurumu : XtraForm
    {
        private LabelControl lblDurum;
        private LabelControl lblUrlYerel;
        private LabelControl lblUrlVds;
        private GridControl gcOturumlar;
        private GridView gvOturumlar;
        private SimpleButton btnKopyala;
        private SimpleButton btnTarayicidaAc;
        private SimpleButton btnAyarlar;
        private SimpleButton btnOturumKapat;
        private SimpleButton btnTumunuKapat;
        private SimpleButton btnYenile;
        private SimpleButton btnKapat;

        public frmMobilBaglantiDurumu()
        {
            Text = "Mobil Saha Bağlantısı & Aktif Cihaz Oturumları";
            Size = new Size(1020, 600);
            StartPosition = FormStartPosition.CenterParent;
            // BuildUi must run before Load fires, because BilgileriYenile writes to the labels and
            // the grid it creates.
            BuildUi();
            Load += (s, e) => BilgileriYenile();
        }

        private void BuildUi()
        {
            GroupControl gcInfo = new GroupControl { Text = "Canlı Mobil Sunucu & VDS Bağlantı Bilgileri", Dock = DockStyle.Top, Height = 158, Padding = new Padding(12) };
            lblDurum = new LabelControl { Location = new Point(16, 32), AutoSizeMode = LabelAutoSizeMode.Vertical };
            lblDurum.Appearance.Font = new Font("Tahoma", 9.5f, FontStyle.Bold);
            lblDurum.Appearance.Options.UseFont = true;
            lblUrlYerel = new LabelControl { Location = new Point(16, 62), AutoSizeMode = LabelAutoSizeMode.Vertical };
            lblUrlVds = new LabelControl { Location = new Point(16, 86), AutoSizeMode = LabelAutoSizeMode.Vertical };

            btnKopyala = new SimpleButton { Text = "📋 Bağlantı Adresini Kopyala", Location = new Point(16, 114), Size = new Size(195, 32) };
            btnTarayicidaAc = new SimpleButton { Text = "🌐 Tarayıcıda Aç", Location = new Point(220, 114), Size = new Size(140, 32) };
            btnAyarlar = new SimpleButton { Text = "⚙️ VDS / Port Ayarları", Location = new Point(368, 114), Size = new Size(155, 32) };
            btnYenile = new SimpleButton { Text = "🔄 Yenile", Location = new Point(531, 114), Size = new Size(100, 32) };

            gcInfo.Controls.AddRange(new Control[] { lblDurum, lblUrlYerel, lblUrlVds, btnKopyala, btnTarayicidaAc, btnAyarlar, btnYenile });

            gcOturumlar = new GridControl { Dock = DockStyle.Fill };
            gvOturumlar = new GridView(gcOturumlar);
            gvOturumlar.OptionsBehavior.Editable = false;
            gvOturumlar.OptionsView.ShowGroupPanel = false;
            gcOturumlar.MainView = gvOturumlar;

            PanelControl pnlOturumButons = new PanelControl { Dock = DockStyle.Bottom, Height = 48, BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder };
            btnOturumKapat = new SimpleButton { Text = "⛔ Seçili Oturumu Kapat (Cihazı Çıkart)", Location = new Point(12, 8), Size = new Size(265, 32) };
            btnOturumKapat.Appearance.BackColor = Color.DarkOrange; btnOturumKapat.Appearance.ForeColor = Color.White;
            btnOturumKapat.Appearance.Options.UseBackColor = true; btnOturumKapat.Appearance.Options.UseForeColor = true;
            
            btnTumunuKapat = new SimpleButton { Text = "🔒 Tüm Mobil Oturumları Kapat", Location = new Point(286, 8), Size = new Size(215, 32) };
            btnTumunuKapat.Appearance.BackColor = Color.Crimson; btnTumunuKapat.Appearance.ForeColor = Color.White;
            btnTumunuKapat.Appearance.Options.UseBackColor = true; btnTumunuKapat.Appearance.Options.UseForeColor = true;

            btnKapat = new SimpleButton { Text = "Kapat", Location = new Point(900, 8), Size = new Size(100, 32), Anchor = AnchorStyles.Right | AnchorStyles.Top };
            pnlOturumButons.Controls.AddRange(new Control[] { btnOturumKapat, btnTumunuKapat, btnKapat });

            // WinForms docks controls in reverse order of addition, so the Fill grid is added
            // first and takes only the space left between the top group and the bottom button
            // panel.
            Controls.Add(gcOturumlar);
            Controls.Add(gcInfo);
            Controls.Add(pnlOturumButons);

            btnYenile.Click += (s, e) => BilgileriYenile();
            // The copied address comes from GetMobilPublicUrl, so it is the domain address when a
            // domain is set, not the LAN address shown in lblUrlYerel.
            btnKopyala.Click += (s, e) => { string url = GetMobilPublicUrl(); Clipboard.SetText(url); XtraMessageBox.Show("Mobil erişim bağlantısı panoya kopyalandı:\n" + url, "Kopyalandı", MessageBoxButtons.OK, MessageBoxIcon.Information); };
            // The shell opens the URL in the default browser, and any failure to start it is
            // ignored.
            btnTarayicidaAc.Click += (s, e) => { try { System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(GetMobilPublicUrl()) { UseShellExecute = true }); } catch { } };
            // The form refreshes after the settings dialog closes, whatever its result, so a
            // changed port or domain shows at once.
            btnAyarlar.Click += (s, e) => { using (frmMobilAyarlar f = new frmMobilAyarlar()) { f.ShowDialog(this); BilgileriYenile(); } };
            btnOturumKapat.Click += (s, e) => OturumSonlandir(false);
            btnTumunuKapat.Click += (s, e) => OturumSonlandir(true);
            btnKapat.Click += (s, e) => Close();

            // Without the ofis.mobilAyarlar permission, the settings and session buttons are
            // disabled; OturumSonlandir checks the permission again on its own.
            if (!KullaniciSession.YetkiVarMi("ofis.mobilAyarlar")) { btnAyarlar.Enabled = false; btnOturumKapat.Enabled = false; btnTumunuKapat.Enabled = false; }
        }

        private string GetLocalLanIp() { try { var ip = Dns.GetHostEntry(Dns.GetHostName()).AddressList.FirstOrDefault(a => a.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork && !IPAddress.IsLoopback(a)); return ip?.ToString() ?? "127.0.0.1"; } catch { return "127.0.0.1"; } }

        private string GetMobilPublicUrl()
        {
            var cfg = DuckDnsConfig.AyarlariGetir(); int port = cfg.Port > 0 ? cfg.Port : 5000;
            if (!string.IsNullOrWhiteSpace(cfg.Domain)) return $"https://{cfg.Domain.Trim().ToLowerInvariant()}.duckdns.org:{port}/";
            return $"https://{GetLocalLanIp()}:{port}/";
        }

        /// <summary>
        /// Returns true at once if the in-process server reports that it is running. Otherwise it
        /// is true when any local TCP listener, from any process, uses the port, and false if the
        /// listener list cannot be read.
        /// </summary>
        private static bool IsMobilPortActive(int port)
        {
            if (MobilApiSunucusu.CalisiyorMu) return true;
            try { return IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners().Any(ep => ep.Port == port); } catch { return false; }
        }

        private void BilgileriYenile()
        {
            // The 5000 fallback here matches GetMobilPublicUrl, so the status label and the copied
            // URL use the same port.
            var cfg = DuckDnsConfig.AyarlariGetir(); int port = cfg.Port > 0 ? cfg.Port : 5000; bool p = IsMobilPortActive(port);
            lblDurum.Text = p ? $"🟢 Mobil API Sunucusu AKTİF | Port: {port}" : $"🔴 Mobil API Sunucusu PASİF | Port: {port}";
            lblDurum.Appearance.ForeColor = p ? Color.DarkGreen : Color.Crimson; lblDurum.Appearance.Options.UseForeColor = true;
            lblUrlYerel.Text = $"Yerel Ağ (Wi-Fi) Adresi: https://{GetLocalLanIp()}:{port}/";
            // The external address text is fixed; only the port and the domain come from the
            // configuration, and an empty domain shows as "Tanımsız".
            lblUrlVds.Text = $"Harici / VDS Tünel Adresi: 203.0.113.10:{port}  (Domain: {(string.IsNullOrWhiteSpace(cfg.Domain) ? "Tanımsız" : cfg.Domain)})";

            try
            {
                using (var conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    // SemaGarantile runs on the open connection before the SELECT that depends on
                    // MobilAktifOturumlar.
                    conn.Open(); YetkiSistemi.SemaGarantile(conn);
                    // Only rows with AktifMi = 1 are selected, so the Durum column always reads
                    // 'Aktif' here. Rows are sorted by most recent SonGorulme first.
                    using (var da = new SqlDataAdapter(@"
                    SELECT OturumID, KullaniciID, KullaniciAdi AS [Kullanıcı], AdSoyad AS [Ad Soyad],
                           Rol, GirisTarihi AS [Giriş Tarihi], SonGorulme AS [Son Görülme],
                           SonIp AS [IP], CihazBilgisi AS [Cihaz],
                           CASE WHEN AktifMi = 1 THEN N'Aktif' ELSE N'Kapatıldı' END AS [Durum]
                    FROM MobilAktifOturumlar
                    WHERE AktifMi = 1
                    ORDER BY SonGorulme DESC", conn))
                    {
                        System.Data.DataTable dt = new System.Data.DataTable(); da.Fill(dt); gcOturumlar.DataSource = dt;
                        // The ID columns are hidden but stay in the bound DataTable, because
                        // OturumSonlandir reads OturumID and KullaniciID from the focused row. The
                        // null checks cover a view that has not created these columns.
                        if (gvOturumlar.Columns["OturumID"] != null) gvOturumlar.Columns["OturumID"].Visible = false;
                        if (gvOturumlar.Columns["KullaniciID"] != null) gvOturumlar.Columns["KullaniciID"].Visible = false;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// When tumu is true, every active session is closed after a confirmation. When it is
        /// false, only the session in the focused grid row is closed.
        /// </summary>
        private void OturumSonlandir(bool tumu)
        {
            // Returns without touching the database when the permission check fails.
            if (!YetkiSistemi.UyariGosterIfYok("ofis.mobilAyarlar", "Mobil Oturum Yönetimi")) return;
            try
            {
                using (var conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    if (tumu)
                    {
                        // Answering No returns inside the using block, so the connection is
                        // disposed and no refresh happens.
                        if (XtraMessageBox.Show("Tüm mobil cihaz oturumları sonlandırılsın mı?", "Onay", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
                        using (var cmd = new SqlCommand("UPDATE MobilAktifOturumlar SET AktifMi = 0 WHERE AktifMi = 1", conn)) { cmd.ExecuteNonQuery();
                            // The cache of every user is invalidated only after the UPDATE has
                            // run.
                            MobilApiExtSunucusu.InvalidateAllUsers();
                        }
                    }
                    else
                    {
                        // A negative FocusedRowHandle means no data row is focused, for example
                        // when the grid is empty; in that case nothing changes and the grid is not
                        // refreshed.
                        if (gvOturumlar.FocusedRowHandle < 0) return; int oturumId = Convert.ToInt32(gvOturumlar.GetRowCellValue(gvOturumlar.FocusedRowHandle, "OturumID")); int kId = Convert.ToInt32(gvOturumlar.GetRowCellValue(gvOturumlar.FocusedRowHandle, "KullaniciID"));
                        using (var cmd = new SqlCommand("UPDATE MobilAktifOturumlar SET AktifMi = 0 WHERE OturumID = @id", conn)) { cmd.Parameters.AddWithValue("@id", oturumId); cmd.ExecuteNonQuery();
                            // Only the cache of the user who owned the closed session is
                            // invalidated; that user's other sessions stay active.
                            MobilApiExtSunucusu.InvalidateUserCache(kId);
                        }
                    }
                    // The refresh opens its own connection while this one is still open, and it
                    // reloads the grid so the closed sessions disappear.
                    BilgileriYenile();
                }
            }
            catch (Exception ex) { XtraMessageBox.Show("Hata: " + ex.Message); }
        }
    }
}
