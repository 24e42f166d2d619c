/*
 * Shows the sign-in window, checks a user name and password against the Kullanicilar table over a
 * SqlConnection, and on success opens AnaForm. The constructor first builds and styles the
 * controls. It then wires the key and button handlers, fills in a remembered user name from the
 * current user's registry hive, and writes the license days left into the status label.
 * BtnGiris_Click runs the login in a fixed order: input check, connection string, schema step, row
 * lookup with password check, active flag, hash upgrade, license seat check, session setup and the
 * remember-me write. Pressing Escape ends the application, and so does closing this form.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Microsoft.Win32;
using System.Data;
using System.Data.SqlClient;

namespace LORBETOR._4
{
    /// <summary>
    /// Closing this form exits the whole application, so after a successful login the form is
    /// hidden rather than closed.
    /// </summary>
    public class frmLogin : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Tracks whether the password box shows plain text. Its starting value of false matches
        /// UseSystemPasswordChar = true set in InitializeComponent.
        /// </summary>
        private bool _isPasswordVisible = false;
        /// <summary>
        /// Only disposed when non-null. InitializeComponent never assigns it, so it stays null
        /// here.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        // Premium UI Controls
        private DevExpress.XtraEditors.PanelControl pnlLeft;
        private DevExpress.XtraEditors.PanelControl pnlRight;
        private DevExpress.XtraEditors.PictureEdit picLogo;
        private DevExpress.XtraEditors.LabelControl lblTitle;
        private DevExpress.XtraEditors.LabelControl lblSub;
        private DevExpress.XtraEditors.PanelControl pnlAccent;
        private DevExpress.XtraEditors.LabelControl lblCorpDesc;
        private DevExpress.XtraEditors.LabelControl lblCopyright;
        private DevExpress.XtraEditors.LabelControl lblLoginHeader;
        private DevExpress.XtraEditors.LabelControl lblLoginSub;
        private DevExpress.XtraEditors.LabelControl lblUser;
        private DevExpress.XtraEditors.TextEdit txtKullaniciAdi;
        private DevExpress.XtraEditors.LabelControl lblPass;
        private DevExpress.XtraEditors.TextEdit txtSifre;
        private DevExpress.XtraEditors.SimpleButton btnTogglePass;
        private DevExpress.XtraEditors.CheckEdit chkBeniHatirla;
        private DevExpress.XtraEditors.SimpleButton btnDbConfig;
        private DevExpress.XtraEditors.SimpleButton btnGiris;
        private DevExpress.XtraEditors.LabelControl lblDbStatus;
        private DevExpress.XtraEditors.LabelControl lblEscNote;

        public frmLogin()
        {
            // Must run first, because every later step in the constructor touches the controls it
            // creates.
            InitializeComponent();
            ApplyCustomStyles();

            // KeyPreview lets the form's KeyDown see keys before the focused child control handles
            // them.
            this.KeyPreview = true;
            this.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Escape)
                {
                    this.Close();
                    Application.Exit();
                }
            };

            txtKullaniciAdi.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Escape)
                {
                    this.Close();
                    Application.Exit();
                }
            };

            txtSifre.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Escape)
                {
                    this.Close();
                    Application.Exit();
                }
            };

            btnGiris.Click += BtnGiris_Click;

            // Each click flips the flag and sets the mask to its opposite, so the glyph always
            // matches the current visibility.
            btnTogglePass.Click += (s, e) =>
            {
                _isPasswordVisible = !_isPasswordVisible;
                txtSifre.Properties.UseSystemPasswordChar = !_isPasswordVisible;
                btnTogglePass.Text = _isPasswordVisible ? "🙈" : "👁";
            };

            // Only displays information and changes nothing. It shows the database file path and
            // the second item of the license status tuple.
            btnDbConfig.Click += (s, e) =>
            {
                string dbPath = SqliteSchemaInitializer.DatabaseFilePath;
                var lisans = LisansManager.LisansDurumunuGetir();
                XtraMessageBox.Show(
                    "VELRELOR Deneme Sürümü yerel gömülü veritabanı (SQLite) ile çalışmaktadır.\n" +
                    "Harici Microsoft SQL Server kurulumu GEREKTİRMEZ.\n\n" +
                    $"• Veritabanı Dosyası:\n{dbPath}\n\n" +
                    $"• Lisans Durumu:\n{lisans.Item2}",
                    "Veritabanı ve Lisans Bilgisi",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            };

            // Runs after the handlers are wired. If a saved name exists, it may move focus to the
            // password box.
            LoadSettings();
            UpdateDbStatus();
        }

        /// <summary>
        /// Colours both panels and loads the logo from an icon file next to the executable at
        /// 64×64, falling back to the form's own icon. Any exception leaves the default look.
        /// </summary>
        private void ApplyCustomStyles()
        {
            try
            {
                pnlLeft.Appearance.BackColor = Color.FromArgb(15, 23, 42);
                pnlLeft.Appearance.Options.UseBackColor = true;

                pnlRight.Appearance.BackColor = Color.FromArgb(248, 250, 252);
                pnlRight.Appearance.Options.UseBackColor = true;

                var iconPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "velreloricon.ico");
                if (File.Exists(iconPath))
                {
                    // The Icon is disposed after ToBitmap, which creates a separate Bitmap that
                    // the PictureEdit keeps.
                    using (var ico = new Icon(iconPath, 64, 64))
                    {
                        picLogo.Image = ico.ToBitmap();
                    }
                }
                else if (this.Icon != null)
                {
                    picLogo.Image = this.Icon.ToBitmap();
                }
            }
            catch { }
        }

        /// <summary>
        /// Item5 of the license tuple is shown as days left only when it is above zero. For
        /// example, 12 appends " | ⏳ Kalan: 12 Gün", while 0 or less appends nothing. On any
        /// exception the label gets the same text without the days.
        /// </summary>
        private void UpdateDbStatus()
        {
            try
            {
                var lisans = LisansManager.LisansDurumunuGetir();
                string kalan = lisans.Item5 > 0 ? $" | ⏳ Kalan: {lisans.Item5} Gün" : "";
                lblDbStatus.Text = "🟢 Yerel Veritabanı: Aktif (SQLite - SQL Gerektirmez)" + kalan;
                lblDbStatus.Appearance.ForeColor = Color.FromArgb(22, 101, 52);
            }
            catch
            {
                lblDbStatus.Text = "🟢 Yerel Veritabanı: Aktif (SQLite - SQL Gerektirmez)";
                lblDbStatus.Appearance.ForeColor = Color.FromArgb(22, 101, 52);
            }
        }

        /// <summary>
        /// Reads SavedUsername from the current user's key. A missing key or an empty value leaves
        /// the form blank. A non-empty name also ticks the remember box, so the name is saved again
        /// on the next login unless the user unticks it.
        /// </summary>
        private void LoadSettings()
        {
            try
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\VELRELOR_DENEME"))
                {
                    if (key != null)
                    {
                        string savedUser = key.GetValue("SavedUsername") as string;
                        if (!string.IsNullOrEmpty(savedUser))
                        {
                            txtKullaniciAdi.Text = savedUser;
                            chkBeniHatirla.Checked = true;
                            this.ActiveControl = txtSifre;
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Enter also reaches this handler through ProcessCmdKey.
        /// </summary>
        private void BtnGiris_Click(object sender, EventArgs e)
        {
            // Both fields are trimmed before the empty check, so input made only of spaces counts
            // as empty.
            string user = txtKullaniciAdi.Text.Trim();
            string pass = txtSifre.Text.Trim();

            if (string.IsNullOrEmpty(user) || string.IsNullOrEmpty(pass))
            {
                XtraMessageBox.Show("Kullanıcı adı ve şifre boş bırakılamaz.", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            try
            {
                // An empty or whitespace connection string stops the login before any database
                // access.
                string conn = DatabaseHelper.BaglantiDizesiAl();
                if (string.IsNullOrWhiteSpace(conn))
                {
                    XtraMessageBox.Show("Veritabanı bağlantı dizesi bulunamadı. Lütfen '⚙ Veritabanı Ayarı' butonuna tıklayarak sunucu bilgilerinizi kaydediniz.", "Bağlantı Hatası", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                using (var cn = new SqlConnection(conn))
                {
                    cn.Open();

                    // Called right after opening, so the schema the query reads is in place before
                    // it runs.
                    YetkiSistemi.SemaGarantile(cn);

                    // ISNULL turns null Yetki and YetkiDetay into empty strings. The user name is
                    // bound as a parameter.
                    string q = "SELECT KullaniciID, AdSoyad, ISNULL(Yetki, '') AS Yetki, ISNULL(YetkiDetay, '') AS YetkiDetay, IsActive, Sifre " +
                               "FROM Kullanicilar WHERE KullaniciAdi = @user";

                    using (var cmd = new SqlCommand(q, cn))
                    {
                        cmd.Parameters.AddWithValue("@user", user);

                        bool basarili = false;
                        bool duzSifre = false;
                        bool isActive = false;
                        int kullaniciID = 0;
                        string adSoyad = "";
                        string yetki = "";
                        string yetkiDetay = "";

                        using (var reader = cmd.ExecuteReader())
                        {
                            // Only the first row is read. SifreDogrula checks the typed password
                            // against the stored Sifre value and reports through duzSifre whether
                            // that value was plain, which the hash step below relies on. A missing
                            // row and a wrong password both leave basarili false and get the same
                            // message.
                            if (reader.Read() && KullaniciSession.SifreDogrula(pass, reader["Sifre"].ToString(), out duzSifre))
                            {
                                basarili = true;
                                // Values are copied out before the reader is disposed, because the
                                // later calls reuse the same connection while no reader may stay
                                // open on it.
                                isActive = Convert.ToBoolean(reader["IsActive"]);
                                kullaniciID = Convert.ToInt32(reader["KullaniciID"]);
                                adSoyad = reader["AdSoyad"].ToString();
                                yetki = reader["Yetki"].ToString();
                                yetkiDetay = reader["YetkiDetay"].ToString();
                            }
                        }

                        if (basarili)
                        {
                            // The active flag is checked only after the password matched, so a
                            // disabled account is reported only to someone who gave the right
                            // password.
                            if (!isActive)
                            {
                                XtraMessageBox.Show("Hesabınız pasif duruma getirilmiştir. Yönetici ile iletişime geçin.", "Erişim Engellendi", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                return;
                            }

                            // A row that still holds the plain password gets its hash now.
                            if (duzSifre) KullaniciSession.SifreHashKaydet(cn, kullaniciID, pass);

                            // LİSANS POLİTİKASI: Giriş Limit Kontrolü
                            int aktifToplam; int izinVerilen; int kullaniciSirasi;
                            // The out values are used only to build the refusal message. This
                            // check runs before OturumAyarla, so a refused login never sets a
                            // session.
                            if (!LisansPolitikasi.KullaniciGirisIzniVarMi(cn, user, LisansManager.AktifPaketGetir(), out aktifToplam, out izinVerilen, out kullaniciSirasi))
                            {
                                XtraMessageBox.Show(
                                    $"🔒 Mevcut lisans paketiniz ({LisansManager.AktifPaketAdiGetir()}) en fazla {izinVerilen} aktif kullanıcı oturumuna izin vermektedir.\n" +
                                    $"Sistemde {aktifToplam} aktif kullanıcı tanımlıdır (Hesap sıranız: {kullaniciSirasi}).\n\n" +
                                    $"Lütfen 'admin' hesabı ile giriş yapıp fazla kullanıcıları pasife alın veya 'Hakkında -> Lisans & Paketler' ekranından paketinizi yükseltin.",
                                    "Kullanıcı Limiti Aşıldı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }

                            // Başarılı Giriş: Oturum Bilgilerini Kaydet
                            KullaniciSession.OturumAyarla(kullaniciID, user, adSoyad, yetki, yetkiDetay);

                            // Beni Hatırla Kaydet
                            if (chkBeniHatirla.Checked)
                            {
                                // CreateSubKey opens or creates the key. The unchecked branch
                                // writes an empty name, which LoadSettings treats as nothing
                                // saved.
                                using (RegistryKey rk = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\VELRELOR_DENEME"))
                                {
                                    rk.SetValue("SavedUsername", user);
                                }
                            }
                            else
                            {
                                using (RegistryKey rk = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\VELRELOR_DENEME"))
                                {
                                    rk.SetValue("SavedUsername", "");
                                }
                            }

                            // Hide is used instead of Close because OnFormClosed calls
                            // Application.Exit, which would also end AnaForm.
                            this.Hide();
                            AnaForm anaForm = new AnaForm();
                            anaForm.Show();
                        }
                        else
                        {
                            XtraMessageBox.Show("Kullanıcı adı veya şifre hatalı!", "Giriş Başarısız", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches exceptions from connecting, the schema step, the query, the license
                // check or the registry write, and shows the exception message.
                XtraMessageBox.Show("Giriş sırasında hata oluştu:\n\n" + ex.Message + "\n\nSunucu bağlantı bilgilerinizi kontrol etmek için '⚙ Veritabanı Ayarı' butonunu kullanabilirsiniz.",
                    "Bağlantı Hatası", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Runs before the focused control sees the key. Enter anywhere on the form presses the
        /// login button, and returning true stops the key from going further.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                this.Close();
                Application.Exit();
                return true;
            }
            if (keyData == Keys.Enter)
            {
                btnGiris.PerformClick();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Every close, including the title-bar button, ends the application. This is why a
        /// successful login hides the form instead.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            Application.Exit();
            base.OnFormClosed(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the two docked panels: the left one holds branding and the right one holds the
        /// sign-in fields. Layout is suspended and ISupportInitialize begun before the properties
        /// are set, then ended afterwards, so each control applies them in one pass.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlLeft = new DevExpress.XtraEditors.PanelControl();
            this.picLogo = new DevExpress.XtraEditors.PictureEdit();
            this.lblTitle = new DevExpress.XtraEditors.LabelControl();
            this.lblSub = new DevExpress.XtraEditors.LabelControl();
            this.pnlAccent = new DevExpress.XtraEditors.PanelControl();
            this.lblCorpDesc = new DevExpress.XtraEditors.LabelControl();
            this.lblCopyright = new DevExpress.XtraEditors.LabelControl();
            this.pnlRight = new DevExpress.XtraEditors.PanelControl();
            this.lblLoginHeader = new DevExpress.XtraEditors.LabelControl();
            this.lblLoginSub = new DevExpress.XtraEditors.LabelControl();
            this.lblUser = new DevExpress.XtraEditors.LabelControl();
            this.txtKullaniciAdi = new DevExpress.XtraEditors.TextEdit();
            this.lblPass = new DevExpress.XtraEditors.LabelControl();
            this.txtSifre = new DevExpress.XtraEditors.TextEdit();
            this.btnTogglePass = new DevExpress.XtraEditors.SimpleButton();
            this.chkBeniHatirla = new DevExpress.XtraEditors.CheckEdit();
            this.btnDbConfig = new DevExpress.XtraEditors.SimpleButton();
            this.btnGiris = new DevExpress.XtraEditors.SimpleButton();
            this.lblDbStatus = new DevExpress.XtraEditors.LabelControl();
            this.lblEscNote = new DevExpress.XtraEditors.LabelControl();

            ((System.ComponentModel.ISupportInitialize)(this.pnlLeft)).BeginInit();
            this.pnlLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlRight)).BeginInit();
            this.pnlRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtKullaniciAdi.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSifre.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkBeniHatirla.Properties)).BeginInit();
            this.SuspendLayout();

            // pnlLeft
            this.pnlLeft.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlLeft.Controls.Add(this.picLogo);
            this.pnlLeft.Controls.Add(this.lblTitle);
            this.pnlLeft.Controls.Add(this.lblSub);
            this.pnlLeft.Controls.Add(this.pnlAccent);
            this.pnlLeft.Controls.Add(this.lblCorpDesc);
            this.pnlLeft.Controls.Add(this.lblCopyright);
            this.pnlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlLeft.Location = new Point(0, 0);
            this.pnlLeft.Name = "pnlLeft";
            this.pnlLeft.Size = new Size(260, 420);
            this.pnlLeft.TabIndex = 0;

            // picLogo
            this.picLogo.Location = new Point(24, 24);
            this.picLogo.Name = "picLogo";
            this.picLogo.Properties.AllowFocused = false;
            this.picLogo.Properties.Appearance.BackColor = Color.Transparent;
            this.picLogo.Properties.Appearance.Options.UseBackColor = true;
            this.picLogo.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picLogo.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.picLogo.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.picLogo.Size = new Size(56, 56);
            this.picLogo.TabIndex = 0;

            // lblTitle
            this.lblTitle.Appearance.Font = new Font("Segoe UI", 20F, FontStyle.Bold);
            this.lblTitle.Appearance.ForeColor = Color.White;
            this.lblTitle.Appearance.Options.UseFont = true;
            this.lblTitle.Appearance.Options.UseForeColor = true;
            this.lblTitle.Location = new Point(24, 88);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(126, 37);
            this.lblTitle.TabIndex = 1;
            this.lblTitle.Text = "VELRELOR";

            // lblSub
            this.lblSub.Appearance.Font = new Font("Segoe UI", 8.5F, FontStyle.Bold);
            this.lblSub.Appearance.ForeColor = Color.FromArgb(148, 163, 184);
            this.lblSub.Appearance.Options.UseFont = true;
            this.lblSub.Appearance.Options.UseForeColor = true;
            this.lblSub.Location = new Point(26, 126);
            this.lblSub.Name = "lblSub";
            this.lblSub.Size = new Size(155, 13);
            this.lblSub.TabIndex = 2;
            this.lblSub.Text = "v1.4 ENTERPRISE EDITION";

            // pnlAccent
            this.pnlAccent.Appearance.BackColor = Color.FromArgb(2, 132, 199);
            this.pnlAccent.Appearance.Options.UseBackColor = true;
            this.pnlAccent.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlAccent.Location = new Point(26, 152);
            this.pnlAccent.Name = "pnlAccent";
            this.pnlAccent.Size = new Size(36, 3);
            this.pnlAccent.TabIndex = 3;

            // lblCorpDesc
            this.lblCorpDesc.AllowHtmlString = true;
            this.lblCorpDesc.Appearance.Font = new Font("Segoe UI", 9F);
            this.lblCorpDesc.Appearance.ForeColor = Color.FromArgb(203, 213, 225);
            this.lblCorpDesc.Appearance.Options.UseFont = true;
            this.lblCorpDesc.Appearance.Options.UseForeColor = true;
            this.lblCorpDesc.Appearance.Options.UseTextOptions = true;
            this.lblCorpDesc.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblCorpDesc.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblCorpDesc.Location = new Point(26, 170);
            this.lblCorpDesc.Name = "lblCorpDesc";
            this.lblCorpDesc.Size = new Size(210, 195);
            this.lblCorpDesc.TabIndex = 4;
            this.lblCorpDesc.Text = "<b>Kurumsal Ticari Yönetim</b><br><br>İşletmenizin cari bakiye, çoklu depo ve mobil saha operasyonlarını tek merkezde birleştiren yeni nesil yönetim mimarisi.<br><br>Güçlü SQL Server altyapısı ve anlık veri güvenliği ile tüm süreçleriniz kesintisiz tam kontrol altında.";

            // lblCopyright
            this.lblCopyright.Appearance.Font = new Font("Segoe UI", 7.5F);
            this.lblCopyright.Appearance.ForeColor = Color.FromArgb(100, 116, 139);
            this.lblCopyright.Appearance.Options.UseFont = true;
            this.lblCopyright.Appearance.Options.UseForeColor = true;
            this.lblCopyright.Location = new Point(26, 385);
            this.lblCopyright.Name = "lblCopyright";
            this.lblCopyright.Size = new Size(147, 12);
            this.lblCopyright.TabIndex = 7;
            this.lblCopyright.Text = "© 2026 NEFBİM YAZILIM A.Ş.";

            // pnlRight
            this.pnlRight.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlRight.Controls.Add(this.lblLoginHeader);
            this.pnlRight.Controls.Add(this.lblLoginSub);
            this.pnlRight.Controls.Add(this.lblUser);
            this.pnlRight.Controls.Add(this.txtKullaniciAdi);
            this.pnlRight.Controls.Add(this.lblPass);
            this.pnlRight.Controls.Add(this.txtSifre);
            this.pnlRight.Controls.Add(this.btnTogglePass);
            this.pnlRight.Controls.Add(this.chkBeniHatirla);
            this.pnlRight.Controls.Add(this.btnDbConfig);
            this.pnlRight.Controls.Add(this.btnGiris);
            this.pnlRight.Controls.Add(this.lblDbStatus);
            this.pnlRight.Controls.Add(this.lblEscNote);
            this.pnlRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlRight.Location = new Point(260, 0);
            this.pnlRight.Name = "pnlRight";
            this.pnlRight.Size = new Size(420, 420);
            this.pnlRight.TabIndex = 1;

            // lblLoginHeader
            this.lblLoginHeader.Appearance.Font = new Font("Segoe UI", 16F, FontStyle.Bold);
            this.lblLoginHeader.Appearance.ForeColor = Color.FromArgb(15, 23, 42);
            this.lblLoginHeader.Appearance.Options.UseFont = true;
            this.lblLoginHeader.Appearance.Options.UseForeColor = true;
            this.lblLoginHeader.Location = new Point(34, 30);
            this.lblLoginHeader.Name = "lblLoginHeader";
            this.lblLoginHeader.Size = new Size(144, 30);
            this.lblLoginHeader.TabIndex = 0;
            this.lblLoginHeader.Text = "Kullanıcı Girişi";

            // lblLoginSub
            this.lblLoginSub.Appearance.Font = new Font("Segoe UI", 9F);
            this.lblLoginSub.Appearance.ForeColor = Color.FromArgb(100, 116, 139);
            this.lblLoginSub.Appearance.Options.UseFont = true;
            this.lblLoginSub.Appearance.Options.UseForeColor = true;
            this.lblLoginSub.Location = new Point(34, 62);
            this.lblLoginSub.Name = "lblLoginSub";
            this.lblLoginSub.Size = new Size(242, 15);
            this.lblLoginSub.TabIndex = 1;
            this.lblLoginSub.Text = "Lütfen sisteme erişmek için bilgilerinizi giriniz.";

            // lblUser
            this.lblUser.Appearance.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            this.lblUser.Appearance.ForeColor = Color.FromArgb(51, 65, 85);
            this.lblUser.Appearance.Options.UseFont = true;
            this.lblUser.Appearance.Options.UseForeColor = true;
            this.lblUser.Location = new Point(34, 98);
            this.lblUser.Name = "lblUser";
            this.lblUser.Size = new Size(74, 15);
            this.lblUser.TabIndex = 2;
            this.lblUser.Text = "Kullanıcı Adı:";

            // txtKullaniciAdi
            this.txtKullaniciAdi.Location = new Point(34, 118);
            this.txtKullaniciAdi.Name = "txtKullaniciAdi";
            this.txtKullaniciAdi.Properties.Appearance.Font = new Font("Segoe UI", 10.5F);
            this.txtKullaniciAdi.Properties.Appearance.Options.UseFont = true;
            this.txtKullaniciAdi.Properties.AutoHeight = false;
            this.txtKullaniciAdi.Size = new Size(346, 32);
            this.txtKullaniciAdi.TabIndex = 3;

            // lblPass
            this.lblPass.Appearance.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            this.lblPass.Appearance.ForeColor = Color.FromArgb(51, 65, 85);
            this.lblPass.Appearance.Options.UseFont = true;
            this.lblPass.Appearance.Options.UseForeColor = true;
            this.lblPass.Location = new Point(34, 160);
            this.lblPass.Name = "lblPass";
            this.lblPass.Size = new Size(31, 15);
            this.lblPass.TabIndex = 4;
            this.lblPass.Text = "Şifre:";

            // txtSifre
            this.txtSifre.Location = new Point(34, 180);
            this.txtSifre.Name = "txtSifre";
            this.txtSifre.Properties.Appearance.Font = new Font("Segoe UI", 10.5F);
            this.txtSifre.Properties.Appearance.Options.UseFont = true;
            this.txtSifre.Properties.AutoHeight = false;
            this.txtSifre.Properties.UseSystemPasswordChar = true;
            this.txtSifre.Size = new Size(306, 32);
            this.txtSifre.TabIndex = 5;

            // btnTogglePass
            this.btnTogglePass.Appearance.Font = new Font("Segoe UI", 9.5F);
            this.btnTogglePass.Appearance.Options.UseFont = true;
            this.btnTogglePass.Cursor = Cursors.Hand;
            this.btnTogglePass.Location = new Point(344, 180);
            this.btnTogglePass.Name = "btnTogglePass";
            this.btnTogglePass.Size = new Size(36, 32);
            this.btnTogglePass.TabIndex = 6;
            this.btnTogglePass.Text = "👁";
            this.btnTogglePass.ToolTip = "Şifreyi Göster / Gizle";

            // chkBeniHatirla
            this.chkBeniHatirla.Location = new Point(34, 222);
            this.chkBeniHatirla.Name = "chkBeniHatirla";
            this.chkBeniHatirla.Properties.Appearance.Font = new Font("Segoe UI", 9F);
            this.chkBeniHatirla.Properties.Appearance.ForeColor = Color.FromArgb(71, 85, 105);
            this.chkBeniHatirla.Properties.Appearance.Options.UseFont = true;
            this.chkBeniHatirla.Properties.Appearance.Options.UseForeColor = true;
            this.chkBeniHatirla.Properties.Caption = "Beni Hatırla";
            this.chkBeniHatirla.Size = new Size(120, 20);
            this.chkBeniHatirla.TabIndex = 7;

            // btnDbConfig
            this.btnDbConfig.Appearance.Font = new Font("Segoe UI", 8.5F);
            this.btnDbConfig.Appearance.ForeColor = Color.FromArgb(71, 85, 105);
            this.btnDbConfig.Appearance.Options.UseFont = true;
            this.btnDbConfig.Appearance.Options.UseForeColor = true;
            this.btnDbConfig.Cursor = Cursors.Hand;
            this.btnDbConfig.Location = new Point(250, 220);
            this.btnDbConfig.Name = "btnDbConfig";
            this.btnDbConfig.PaintStyle = DevExpress.XtraEditors.Controls.PaintStyles.Light;
            this.btnDbConfig.Size = new Size(130, 24);
            this.btnDbConfig.TabIndex = 8;
            this.btnDbConfig.Text = "⚙ Veritabanı Ayarı";
            this.btnDbConfig.ToolTip = "SQL Server Bağlantı Bilgilerini Düzenle";

            // btnGiris
            this.btnGiris.Appearance.BackColor = Color.FromArgb(14, 116, 144);
            this.btnGiris.Appearance.Font = new Font("Segoe UI", 10.5F, FontStyle.Bold);
            this.btnGiris.Appearance.ForeColor = Color.White;
            this.btnGiris.Appearance.Options.UseBackColor = true;
            this.btnGiris.Appearance.Options.UseFont = true;
            this.btnGiris.Appearance.Options.UseForeColor = true;
            this.btnGiris.Cursor = Cursors.Hand;
            this.btnGiris.Location = new Point(34, 256);
            this.btnGiris.Name = "btnGiris";
            this.btnGiris.Size = new Size(346, 42);
            this.btnGiris.TabIndex = 9;
            this.btnGiris.Text = "SİSTEME GİRİŞ YAP ➔";

            // lblDbStatus
            this.lblDbStatus.Appearance.Font = new Font("Segoe UI", 8.5F);
            this.lblDbStatus.Appearance.ForeColor = Color.FromArgb(22, 101, 52);
            this.lblDbStatus.Appearance.Options.UseFont = true;
            this.lblDbStatus.Appearance.Options.UseForeColor = true;
            this.lblDbStatus.Location = new Point(34, 314);
            this.lblDbStatus.Name = "lblDbStatus";
            this.lblDbStatus.Size = new Size(167, 13);
            this.lblDbStatus.TabIndex = 10;
            this.lblDbStatus.Text = "🟢 Veritabanı: SQL Server Aktif";

            // lblEscNote
            this.lblEscNote.Appearance.Font = new Font("Segoe UI", 8F);
            this.lblEscNote.Appearance.ForeColor = Color.FromArgb(148, 163, 184);
            this.lblEscNote.Appearance.Options.UseFont = true;
            this.lblEscNote.Appearance.Options.UseForeColor = true;
            this.lblEscNote.Location = new Point(34, 338);
            this.lblEscNote.Name = "lblEscNote";
            this.lblEscNote.Size = new Size(189, 13);
            this.lblEscNote.TabIndex = 11;
            this.lblEscNote.Text = "Çıkış yapmak için [Esc] tuşuna basabilirsiniz.";

            // frmLogin
            this.Appearance.BackColor = Color.FromArgb(248, 250, 252);
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new Size(680, 420);
            this.Controls.Add(this.pnlRight);
            this.Controls.Add(this.pnlLeft);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Text = "VELRELOR v1.4 - Güvenli Sistem Girişi";
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLogin";
            this.StartPosition = FormStartPosition.CenterScreen;

            ((System.ComponentModel.ISupportInitialize)(this.pnlLeft)).EndInit();
            this.pnlLeft.ResumeLayout(false);
            this.pnlLeft.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlRight)).EndInit();
            this.pnlRight.ResumeLayout(false);
            this.pnlRight.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtKullaniciAdi.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSifre.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkBeniHatirla.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
