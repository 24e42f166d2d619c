/*
 * Two unrelated dialogs for mobile field access. The first loads DuckDNS settings into text boxes
 * and saves the edited values. It then starts an elevated command shell that stops instances of
 * the app running as SYSTEM, clears URL reservations for the chosen port, imports a certificate
 * and recreates a startup scheduled task that runs the executable with -mobil. The second lists
 * "Depo Transferi" receipts from Fisler for a date range, with source and text filters, and shows
 * the line items of the focused receipt. The focused receipt's FisID is kept in _seciliFisId,
 * which the delete action reads.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Windows.Forms;
using LORBETOR._4;

namespace LORBETOR._4
{
    // ==========================================================
    // 1. MOBİL API & VPN AYARLARI
    // ==========================================================
    public class frmMobilAyarlar : XtraForm
    {
        private System.ComponentModel.IContainer? components;
        private TextEdit txtDomain;
        private TextEdit txtToken;
        private TextEdit txtPort;
        private SimpleButton btnKaydet;
        private LabelControl lblDomain;
        private LabelControl lblToken;
        private LabelControl lblPort;
        private LabelControl lblPortUyari;

        public frmMobilAyarlar()
        {
            InitializeComponent();
            // The saved settings are read on Load rather than in the constructor, so the boxes
            // show the current values each time the dialog is shown.
            this.Load += FrmMobilAyarlar_Load;
            btnKaydet.Click += BtnKaydet_Click;
        }

        private void FrmMobilAyarlar_Load(object? sender, EventArgs e)
        {
            var ayarlar = DuckDnsConfig.AyarlariGetir();
            txtDomain.Text = ayarlar.Domain;
            txtToken.Text = ayarlar.Token;
            txtPort.Text = ayarlar.Port.ToString();
        }

        private void BtnKaydet_Click(object? sender, EventArgs e)
        {
            // Empty or non-numeric input falls back to 5000, so "abc" is saved as port 5000 with
            // no warning; only an exact 5100 is rejected.
            int parsedPort = int.TryParse(txtPort.Text?.Trim(), out int p) ? p : 5000;
            // On 5100 the method returns before anything is saved or installed, and the dialog
            // stays open with the port text selected for retyping.
            if (parsedPort == 5100)
            {
                XtraMessageBox.Show(
                    "⚠️ 5100 numaralı port, merkezi E-Belge / E-Fatura Gateway servisi için ayrılmıştır!\n\n" +
                    "Mobil saha bağlantısı bu port üzerinden yapılamaz (çakışma meydana gelir).\n\n" +
                    "Lütfen firmanız için farklı bir mobil port belirleyiniz (Örn: 5001, 5002, 5005, 5010 vb.)",
                    "Ayrılmış Port Uyarısı (E-Belge Çakışması)",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                txtPort.Focus();
                txtPort.SelectAll();
                return;
            }
            var yeniAyarlar = new DuckDnsSettings
            {
                Domain = txtDomain.Text?.Trim() ?? "",
                Token = txtToken.Text?.Trim() ?? "",
                Port = parsedPort,
                // The tunnel host is not edited on this screen; its saved values are kept.
                TunelSunucu = DuckDnsConfig.AyarlariGetir().TunelSunucu,
                TunelPort = DuckDnsConfig.AyarlariGetir().TunelPort
            };

            // Settings are saved before the shell runs, so they are kept even if the elevation
            // prompt is declined.
            DuckDnsConfig.AyarlariKaydet(yeniAyarlar);
            // ServisiKur catches its own exceptions, so the success message below still appears
            // after a refused elevation, following the warning.
            ServisiKur(yeniAyarlar.Port);
            
            XtraMessageBox.Show("Mobil ağ ayarları kaydedildi ve arka plan servisi kuruldu!\nArtık bilgisayar her açıldığında otomatik başlayacak.\nHemen test için telefondan Safari ile bağlanabilirsiniz.", "Başarılı", MessageBoxButtons.OK, MessageBoxIcon.Information);
            this.Close();
        }

        /// <summary>
        /// Builds one cmd.exe line of commands joined with "&amp;". Because "&amp;" runs each
        /// command whatever the previous one returned, a taskkill that finds nothing or a schtasks
        /// /delete for a task that does not exist does not stop the later steps.
        /// </summary>
        private void ServisiKur(int port)
        {
            try
            {
                string exePath = System.Reflection.Assembly.GetExecutingAssembly().Location;
                // Under .NET 8 the executing assembly's Location is the .dll beside the app host,
                // e.g. C:\App\LORBETOR.4.dll. It becomes C:\App\LORBETOR.4.exe so the task
                // launches the executable.
                if (exePath.EndsWith(".dll", StringComparison.OrdinalIgnoreCase))
                {
                    exePath = exePath.Substring(0, exePath.Length - 4) + ".exe";
                }

                // Eski Registry Run anahtarını temizle (varsa)
                using (var reg = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", true))
                {
                    // A Run value with this name would start the program at user logon on top of
                    // the scheduled task, so it is removed when present; a missing key or value is
                    // skipped.
                    if (reg != null && reg.GetValue("VELRELOR_MOBIL_SERVIS") != null)
                    {
                        reg.DeleteValue("VELRELOR_MOBIL_SERVIS");
                    }
                }

                string q = "\"";
                // The /tr value is itself wrapped in quotes, so the exe path needs
                // backslash-escaped quotes inside it. The task command becomes
                // \"C:\App\LORBETOR.4.exe\" -mobil.
                string exeArg = "\\" + q + exePath + "\\" + q;
                // The certificate path contains no spaces but is quoted the same way as the other
                // arguments.
                string certPath = $"{q}C:\\ProgramData\\VELRELOR\\ssl_cert.pfx{q}";

                // The USERNAME eq SYSTEM filter limits taskkill to copies started by the scheduled
                // task, so the desktop instance the user is working in keeps running. Both http
                // and https reservations for the port are deleted; certutil imports the PFX into
                // the CA store. The task is then recreated with /f, set to run at system start as
                // SYSTEM with highest rights, and started at once.
                string args = $"/c taskkill /F /IM LORBETOR.4.exe /FI \"USERNAME eq SYSTEM\" & taskkill /F /IM LORBETOR.3.exe /FI \"USERNAME eq SYSTEM\" & taskkill /F /IM LORBETOR.2.exe /FI \"USERNAME eq SYSTEM\" & " +
                              $"netsh http delete urlacl url=http://+:{port}/ & " +
                              $"netsh http delete urlacl url=https://+:{port}/ & " +
                              $"certutil -p PFX_PASSWORD_PLACEHOLDER -importPFX CA {certPath} & " +
                              $"schtasks /delete /tn {q}VELRELOR_MOBIL_SERVIS{q} /f & " +
                              $"schtasks /create /tn {q}VELRELOR_MOBIL_SERVIS{q} /tr {q}{exeArg} -mobil{q} /sc onstart /ru SYSTEM /rl HIGHEST /f & " +
                              $"schtasks /run /tn {q}VELRELOR_MOBIL_SERVIS{q}";

                // UseShellExecute must be true for the "runas" verb to raise the elevation prompt;
                // declining it makes Start throw, which the catch below reports.
                var psi = new System.Diagnostics.ProcessStartInfo
                {
                    FileName = "cmd.exe",
                    Arguments = args,
                    UseShellExecute = true,
                    Verb = "runas",
                    CreateNoWindow = true,
                    WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden
                };

                var process = new System.Diagnostics.Process { StartInfo = psi };
                process.Start();
                // Blocks the UI thread until the whole command chain finishes, so the success
                // message is only shown afterwards.
                process.WaitForExit();
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show("Arka plan servisi kurulurken bir hata oluştu veya yetki reddedildi: " + ex.Message, "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a fixed-size, non-resizable dialog with absolute bounds; the warning label
        /// under the port box repeats the 5100 rule enforced in BtnKaydet_Click.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.Text = "Mobil Ağ Ayarları (DuckDNS / VDS Tünel)";
            this.Size = new System.Drawing.Size(430, 290);
            this.StartPosition = FormStartPosition.CenterParent;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            
            lblDomain = new DevExpress.XtraEditors.LabelControl { Text = "DuckDNS Domain:", Bounds = new System.Drawing.Rectangle(20, 20, 100, 20) };
            txtDomain = new DevExpress.XtraEditors.TextEdit { Bounds = new System.Drawing.Rectangle(130, 20, 250, 20) };

            lblToken = new DevExpress.XtraEditors.LabelControl { Text = "Güvenlik (Token):", Bounds = new System.Drawing.Rectangle(20, 60, 100, 20) };
            txtToken = new DevExpress.XtraEditors.TextEdit { Bounds = new System.Drawing.Rectangle(130, 60, 250, 20) };

            lblPort = new DevExpress.XtraEditors.LabelControl { Text = "Mobil API Port:", Bounds = new System.Drawing.Rectangle(20, 100, 100, 20) };
            txtPort = new DevExpress.XtraEditors.TextEdit { Bounds = new System.Drawing.Rectangle(130, 100, 120, 22) };

            lblPortUyari = new DevExpress.XtraEditors.LabelControl
            {
                Text = "ℹ️ 5100 portu E-Belge servisi için ayrılmıştır, mobil için kullanılamaz.",
                Bounds = new System.Drawing.Rectangle(130, 126, 270, 28),
                Font = new System.Drawing.Font("Segoe UI", 7.8f),
                ForeColor = System.Drawing.Color.DarkOrange
            };

            btnKaydet = new DevExpress.XtraEditors.SimpleButton { Text = "Ağ Ayarlarını Kaydet ve Servisi Kur", Bounds = new System.Drawing.Rectangle(130, 162, 250, 40) };
            btnKaydet.Appearance.BackColor = System.Drawing.Color.SeaGreen;
            btnKaydet.Appearance.ForeColor = System.Drawing.Color.White;
            btnKaydet.Appearance.Options.UseBackColor = true;
            btnKaydet.Appearance.Options.UseForeColor = true;

            this.Controls.Add(lblDomain); this.Controls.Add(txtDomain);
            this.Controls.Add(lblToken); this.Controls.Add(txtToken);
            this.Controls.Add(lblPort); this.Controls.Add(txtPort);
            this.Controls.Add(lblPortUyari);
            this.Controls.Add(btnKaydet);
        }
    }

    // ==========================================================
    // 2. VELRELOR 1.4: MOBİL ÜZERİNDEN GİRİLEN DEPO TRANSFER LİSTESİ
    // ==========================================================
    public class frmMobilTransferListesi : XtraForm
    {
        /// <summary>
        /// Assigned in BuildUi from the constructor, hence the null-forgiving initialisers.
        /// </summary>
        private DateEdit deBas = null!;
        private DateEdit deBit = null!;
        private ComboBoxEdit cmbKaynak = null!;
        private TextEdit txtAra = null!;
        private GridControl gcListe = null!;
        private GridControl gcDetay = null!;
        private GridView gvListe = null!;
        private GridView gvDetay = null!;
        private SimpleButton btnFiltrele = null!;
        private SimpleButton btnYazdir = null!;
        private SimpleButton btnExcel = null!;
        private SimpleButton btnSil = null!;
        private SimpleButton btnKapat = null!;

        /// <summary>
        /// FisID of the focused list row, or 0 when none is focused or loaded; SeciliTransferSil
        /// does nothing while it is 0.
        /// </summary>
        private int _seciliFisId = 0;

        public frmMobilTransferListesi()
        {
            Text = "Mobil & Depolar Arası Transfer Fişleri";
            Size = new System.Drawing.Size(1120, 660);
            StartPosition = FormStartPosition.CenterParent;

            BuildUi();
            // The list is filled before the saved grid layouts are restored, and layouts are saved
            // again on close, both keyed by the form's Name.
            Load += (s, e) => { Yenile(); GridLayoutHelper.RestoreAllLayouts(this, this.Name); };
            FormClosing += (s, e) => GridLayoutHelper.SaveAllLayouts(this, this.Name);
        }

        private void BuildUi()
        {
            // Filtre Paneli
            var pnlFiltre = new PanelControl { Dock = DockStyle.Top, Height = 58, Padding = new Padding(8) };

            deBas = new DateEdit { Location = new System.Drawing.Point(12, 18), Width = 115 };
            deBit = new DateEdit { Location = new System.Drawing.Point(135, 18), Width = 115 };
            // The default range covers the last 30 days up to today; Yenile widens the end date to
            // the last second of that day.
            deBas.DateTime = DateTime.Today.AddDays(-30);
            deBit.DateTime = DateTime.Today;

            cmbKaynak = new ComboBoxEdit { Location = new System.Drawing.Point(260, 18), Width = 165 };
            cmbKaynak.Properties.Items.AddRange(new object[] { "Tüm Transferler", "Sadece Mobilden Gelenler", "Sadece Masaüstü" });
            cmbKaynak.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // Text entry is disabled so only the three listed sources can be picked. Their indexes
            // 0, 1 and 2 are what Yenile branches on.
            cmbKaynak.SelectedIndex = 0;

            txtAra = new TextEdit { Location = new System.Drawing.Point(435, 18), Width = 220 };
            txtAra.Properties.NullValuePrompt = "Fiş No / Depo / Açıklama ara...";
            // Enter in the search box reloads the list, just like the Listele button.
            txtAra.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) Yenile(); };

            btnFiltrele = new SimpleButton { Text = "🔍 Listele", Location = new System.Drawing.Point(665, 16), Size = new System.Drawing.Size(95, 28) };
            btnYazdir = new SimpleButton { Text = "🖨️ Yazdır", Location = new System.Drawing.Point(768, 16), Size = new System.Drawing.Size(95, 28) };
            btnExcel = new SimpleButton { Text = "📊 Excel", Location = new System.Drawing.Point(871, 16), Size = new System.Drawing.Size(90, 28) };
            btnSil = new SimpleButton { Text = "🗑️ Fişi Sil", Location = new System.Drawing.Point(969, 16), Size = new System.Drawing.Size(95, 28) };
            btnSil.Appearance.BackColor = System.Drawing.Color.Crimson;
            btnSil.Appearance.ForeColor = System.Drawing.Color.White;
            btnSil.Appearance.Options.UseBackColor = true;
            btnSil.Appearance.Options.UseForeColor = true;

            btnKapat = new SimpleButton { Text = "Kapat", Location = new System.Drawing.Point(1070, 16), Size = new System.Drawing.Size(70, 28), Anchor = AnchorStyles.Top | AnchorStyles.Right };

            pnlFiltre.Controls.AddRange(new Control[] { deBas, deBit, cmbKaynak, txtAra, btnFiltrele, btnYazdir, btnExcel, btnSil, btnKapat });

            // Split Container
            var split = new SplitContainerControl { Dock = DockStyle.Fill, Horizontal = false, SplitterPosition = 320 };

            // Üst Liste
            gcListe = new GridControl { Dock = DockStyle.Fill, Name = "gcTransferListe" };
            gvListe = new GridView(gcListe) { Name = "gvTransferListe" };
            gvListe.OptionsBehavior.Editable = false;
            gvListe.OptionsView.ShowGroupPanel = false;
            gcListe.MainView = gvListe;

            // Alt Detay
            gcDetay = new GridControl { Dock = DockStyle.Fill, Name = "gcTransferDetay" };
            gvDetay = new GridView(gcDetay) { Name = "gvTransferDetay" };
            gvDetay.OptionsBehavior.Editable = false;
            gvDetay.OptionsView.ShowGroupPanel = false;
            gcDetay.MainView = gvDetay;

            split.Panel1.Controls.Add(gcListe);
            split.Panel2.Controls.Add(gcDetay);

            // The Fill-docked split is added before the Top-docked filter panel, so the panel
            // takes its strip first and the grids fill the rest beneath it.
            Controls.Add(split);
            Controls.Add(pnlFiltre);

            // Event Bağlamaları
            btnFiltrele.Click += (s, e) => Yenile();
            // Changing the source combo reloads at once, while date and text changes wait for
            // Listele or Enter.
            cmbKaynak.SelectedIndexChanged += (s, e) => Yenile();
            btnYazdir.Click += (s, e) => GridExportYardimcisi.Yazdir(gcListe, gvListe, "Depo Transfer Fişleri");
            btnExcel.Click += (s, e) => GridExportYardimcisi.ExportGrid(gcListe, $"DepoTransferleri_{DateTime.Now:yyyyMMdd}");
            btnSil.Click += (s, e) => SeciliTransferSil();
            btnKapat.Click += (s, e) => Close();

            // Each focus change reloads the line items and updates _seciliFisId, so the delete
            // action always targets the focused receipt.
            gvListe.FocusedRowChanged += (s, e) => DetayYukle();

            // Yetki
            if (!KullaniciSession.YetkiVarMi("ofis.fisSil"))
            {
                // The button is only disabled here; SeciliTransferSil repeats the permission check
                // at click time.
                btnSil.Enabled = false;
                btnSil.ToolTip = "Silme için 'ofis.fisSil' yetkisi gerekir.";
            }
        }

        // SQLite / MSSQL Uyumlu Sorgular
        private void Yenile()
        {
            try
            {
                // Opens a new connection per reload and disposes it at the end; any failure is
                // shown as a message and leaves the previous grid contents in place.
                using (var cn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    cn.Open();

                    // Depolar transfer tablosu aslında Fisler tablosunda tutuluyor
                    var sql = new StringBuilder(@"
                    SELECT f.FisID, f.FisNo AS [Fiş No], f.Tarih,
                           COALESCE(d.DepoAdi, N'MERKEZ DEPO') AS [Kaynak Depo],
                           " + (DatabaseHelper.IsSqlite
            ? "COALESCE((SELECT dh.DepoAdi FROM StokHareketleri sh INNER JOIN Depolar dh ON dh.DepoID = sh.DepoID WHERE sh.FisID = f.FisID AND sh.HareketYonu = N'GİRİŞ' LIMIT 1), N'')"
            : "COALESCE((SELECT TOP 1 dh.DepoAdi FROM StokHareketleri sh INNER JOIN Depolar dh ON dh.DepoID = sh.DepoID WHERE sh.FisID = f.FisID AND sh.HareketYonu = N'GİRİŞ'), N'')") + @" AS [Hedef Depo],
                           COALESCE((SELECT COUNT(1) FROM FisKalemleri fk WHERE fk.FisID = f.FisID), 0) AS [Kalem],
                           COALESCE(f.GenelToplam, 0) AS [Tutar],
                           COALESCE(f.Aciklama, N'') AS [Açıklama]
                    FROM Fisler f
                    LEFT JOIN Depolar d ON d.DepoID = f.DepoID
                    WHERE f.FisTuru = N'Depo Transferi'
                      AND f.Tarih >= @bas AND f.Tarih <= @bit");

                    // Mobile origin is recognised only by "Mobil" appearing in the description.
                    // Index 1 keeps matching receipts, index 2 keeps the rest with NULL counted as
                    // empty, and index 0 adds no clause.
                    if (cmbKaynak.SelectedIndex == 1) sql.Append(" AND COALESCE(f.Aciklama, N'') LIKE N'%Mobil%'");
                    else if (cmbKaynak.SelectedIndex == 2) sql.Append(" AND COALESCE(f.Aciklama, N'') NOT LIKE N'%Mobil%'");

                    // The same IsNullOrWhiteSpace test guards both the clause and the @ara
                    // parameter below, so the parameter exists exactly when the SQL refers to it.
                    if (!string.IsNullOrWhiteSpace(txtAra.Text)) sql.Append(" AND (f.FisNo LIKE @ara OR COALESCE(f.Aciklama, N'') LIKE @ara OR COALESCE(d.DepoAdi, N'') LIKE @ara)");

                    // FisID breaks ties between receipts with the same timestamp, so the order
                    // stays stable between reloads.
                    sql.Append(" ORDER BY f.Tarih DESC, f.FisID DESC");

                    using (var da = new SqlDataAdapter(sql.ToString(), cn))
                    {
                        da.SelectCommand.Parameters.AddWithValue("@bas", deBas.DateTime.Date);
                        // The end date is moved to the last second of the picked day: day D at
                        // 00:00 plus one day minus one second gives D 23:59:59, so receipts later
                        // that day are included.
                        da.SelectCommand.Parameters.AddWithValue("@bit", deBit.DateTime.Date.AddDays(1).AddSeconds(-1));
                        // The trimmed text is wrapped in wildcards, e.g. " abc " becomes "%abc%",
                        // matching it anywhere in the receipt number, description or source depot.
                        if (!string.IsNullOrWhiteSpace(txtAra.Text)) da.SelectCommand.Parameters.AddWithValue("@ara", "%" + txtAra.Text.Trim() + "%");

                        var dt = new DataTable();
                        da.Fill(dt);
                        gcListe.DataSource = dt;

                        // The FisID column is hidden but stays in the data, because DetayYukle
                        // reads it from the focused row.
                        if (gvListe.Columns["FisID"] != null) gvListe.Columns["FisID"].Visible = false;
                        if (gvListe.Columns["Tutar"] != null)
                        {
                            gvListe.Columns["Tutar"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                            gvListe.Columns["Tutar"].DisplayFormat.FormatString = "N2";
                        }

                        // Called explicitly because rebinding may not raise FocusedRowChanged;
                        // this keeps the detail grid and _seciliFisId in step with the new list.
                        DetayYukle();
                    }
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show("Transfer listesi yüklenemedi: " + ex.Message);
            }
        }

        private void DetayYukle()
        {
            // Reset first, so any early return leaves no receipt selected for deletion.
            _seciliFisId = 0;
            // A negative handle means no data row is focused, as with an empty list, so the detail
            // grid is cleared.
            if (gvListe.FocusedRowHandle < 0) { gcDetay.DataSource = null; return; }
            var value = gvListe.GetRowCellValue(gvListe.FocusedRowHandle, "FisID");
            if (value == null || value == DBNull.Value) return;
            _seciliFisId = Convert.ToInt32(value);

            try
            {
                using (var cn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                using (var da = new SqlDataAdapter(@"
                    SELECT fk.KalemID, COALESCE(fk.UrunAdi, N'') AS [Ürün Adı],
                           COALESCE(fk.Birim, N'Adet') AS [Birim],
                           fk.Miktar, fk.BirimFiyat AS [Birim Fiyat], fk.ToplamTutar AS [Toplam]
                    FROM FisKalemleri fk WHERE fk.FisID = @fid ORDER BY fk.KalemID", cn))
                {
                    da.SelectCommand.Parameters.AddWithValue("@fid", _seciliFisId);
                    var dt = new DataTable();
                    da.Fill(dt);
                    gcDetay.DataSource = dt;
                    if (gvDetay.Columns["KalemID"] != null) gvDetay.Columns["KalemID"].Visible = false;
                }
            }
            catch { }
        }

        private void SeciliTransferSil()
        {
            // Returns when YetkiSistemi.UyariGosterIfYok returns false for ofis.fisSil, before the
            // selection or the confirmation is checked.
            if (!YetkiSistemi.UyariGosterIfYok("ofis.fisSil", "Transfer Fişi Silme")) return;
            if (_seciliFisId <= 0) return;
            if (XtraMessageBox.Show("Seçili depo transfer fişi ve stok hareketleri geri alınarak silinecektir. Onaylıyor musunuz?", "Transfer Fişi Sil", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes) return;

            try
            {
                using (var cn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    cn.Open();
                    // All three deletes share one transaction. If any of them throws, Commit is
                    // never reached and disposing the transaction undoes the earlier deletes.
                    using (var tx = cn.BeginTransaction())
                    {
                        // Child rows are deleted first, stock movements then line items, and the
                        // Fisler header row last.
                        using (var cmd = new SqlCommand("DELETE FROM StokHareketleri WHERE FisID = @fid", cn, tx)) { cmd.Parameters.AddWithValue("@fid", _seciliFisId); cmd.ExecuteNonQuery(); }
                        using (var cmd = new SqlCommand("DELETE FROM FisKalemleri WHERE FisID = @fid", cn, tx)) { cmd.Parameters.AddWithValue("@fid", _seciliFisId); cmd.ExecuteNonQuery(); }
                        using (var cmd = new SqlCommand("DELETE FROM Fisler WHERE FisID = @fid", cn, tx)) { cmd.Parameters.AddWithValue("@fid", _seciliFisId); cmd.ExecuteNonQuery(); }
                        tx.Commit();
                        // The log entry is written and the list reloaded only after a successful
                        // commit; the reload also refocuses a row and so resets _seciliFisId.
                        Logger.Kaydet("Depo Transferi Silindi", "Mobil Saha", $"FisID: {_seciliFisId} silindi.");
                        Yenile();
                    }
                }
            }
            catch (Exception ex) { XtraMessageBox.Show("Silme hatası: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }
    }
}
