/*
 * Builds the main window's startup state and runs the periodic reminder alerts for due collections
 * and payments. AnaForm_Load fills the status bar and starts its clock, reshapes the restored
 * ribbon, and opens a start screen based on permission and license. It then starts a background
 * task for schema updates and the backup scheduler, and queues a UI-thread step for the AI panel
 * and the first-run setup wizard. The reminder path runs in this order:
 * InitializeHatirlatmaSistemi builds the alert control and its timer, HatirlatmalariKontrolEt
 * queries due reminders off the UI thread and shows one alert per row, and the ButtonClick handler
 * acts on the DataRow stored in each alert. The "hide all" choice is kept in genelGizlemeTarihi,
 * which the button handler writes and the check method reads; it is held only in memory.
 */
using DevExpress.XtraBars.Alerter;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using System;
using System.Data.SqlClient;
using System.Data;
using System.Linq;
using System.IO;
using System.Xml.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using DevExpress.XtraBars.Alerter;
using DevExpress.XtraReports.UI;
using DevExpress.XtraEditors;
using DevExpress.Images;

using Microsoft.Win32;
using DevExpress.Utils;
using System.Speech.Synthesis;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;
using System.Management;
using System.Net.NetworkInformation;

using System.IO.Ports;
using Certes;
using System.Net.Sockets;
using Open.Nat;
using DevExpress.XtraPrinting;
using DevExpress.Pdf;

namespace LORBETOR._4
{
    public partial class AnaForm : RibbonForm
    {
        private void btnAIAyarlari_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The permission check runs before the license check, so a user without the permission
            // gets that warning and the license is never consulted.
            if (!YetkiSistemi.UyariGosterIfYok("ofis.sistemAyarlari")) return;
            if (!LisansManager.OzellikIzinliMi(LisansOzellik.MasauastuAiVePatronZ, true, this)) return;
            string currentKey = AIAssistantHelper.GetApiKey();
            string input = XtraInputBox.Show("Lütfen Gemini API Anahtarınızı giriniz:\n(https://aistudio.google.com/app/apikey)", "Yapay Zeka Ayarları", currentKey);
            // Blank or whitespace-only input leaves the stored key unchanged, so clearing the box
            // cannot erase an existing key.
            if (!string.IsNullOrWhiteSpace(input))
            {
                AIAssistantHelper.SaveApiKey(input);
                XtraMessageBox.Show("API Anahtarı başarıyla kaydedildi!", "Başarılı", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void btnMobilAyarlar_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (!YetkiSistemi.UyariGosterIfYok("ofis.mobilAyarlar")) return;
            if (!LisansManager.OzellikIzinliMi(LisansOzellik.MobilSaha, true, this)) return;
            using (frmMobilAyarlar frm = new frmMobilAyarlar()) { frm.ShowDialog(); }
        }

        private void AnaForm_Load(object sender, EventArgs e)
        {
            // 1. DURUM ÇUBUĞU (STATUS BAR) BİLGİLERİNİ DOLDUR
            this.Text = $"VELRELOR Veresiye Takip | Aktif Kullanıcı: {KullaniciSession.AdSoyad} ({KullaniciSession.Yetkiler})";

            // Errors while normalising and saving the ribbon layout are swallowed so they can
            // never block the window from closing. The structure is enforced with false before the
            // layout is saved.
            this.FormClosing += (s, a) =>
            {
                try
                {
                    EnforceRibbonStructure(false);
                    GridLayoutHelper.SaveRibbonLayout(this.ribbon, "AnaForm");
                }
                catch { }
            };
            try
            {
                // 🔥 DURUM SEKMESİ İKONLARI (MENU ICONHELPER ÜZERİNDEN GARANTİ YÜKLEME)
                if (ImageResourceCache.Default != null)
                {
                    // 🔥 Telif ikonunu MenuIconHelper üzerinden otomatik yükle!
                    bsiTelif.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("security/security_lock");
                    bsiTelif.ImageOptions.SvgImageSize = new System.Drawing.Size(14, 14);

                    bsiVeritabani.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("data/database");
                    bsiVeritabani.ImageOptions.SvgImageSize = new System.Drawing.Size(14, 14);

                    bsiKullanici.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("people/user");
                    bsiKullanici.ImageOptions.SvgImageSize = new System.Drawing.Size(14, 14);

                    bsiSonYedek.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("save/save");
                    bsiSonYedek.ImageOptions.SvgImageSize = new System.Drawing.Size(14, 14);

                    btnYedekDiziniAc.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/open");
                    btnYedekDiziniAc.ImageOptions.SvgImageSize = new System.Drawing.Size(14, 14);

                    // 🔥 Yardım ve Bilgi modülü ikonlarını otomatik yükle!
                    if (btnLisansVePaketler.ImageOptions.SvgImage == null && btnLisansVePaketler.ImageOptions.Image == null && btnLisansVePaketler.ImageOptions.LargeImage == null)
                    {
                        btnLisansVePaketler.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("icon builder/business_money");
                    }

                    if (btnGuncelSurumIndir != null && btnGuncelSurumIndir.ImageOptions.SvgImage == null && btnGuncelSurumIndir.ImageOptions.Image == null && btnGuncelSurumIndir.ImageOptions.LargeImage == null)
                    {
                        // If the download icon is missing, the refresh icon is used instead.
                        btnGuncelSurumIndir.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/download") ?? MenuIconHelper.GetSvgImage("actions/refresh");
                    }

                    if (btnKlavyeKisayollari.ImageOptions.SvgImage == null && btnKlavyeKisayollari.ImageOptions.Image == null && btnKlavyeKisayollari.ImageOptions.LargeImage == null)
                    {
                        btnKlavyeKisayollari.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("reports/report");
                    }

                    if (btnTeknikDestek.ImageOptions.SvgImage == null && btnTeknikDestek.ImageOptions.Image == null && btnTeknikDestek.ImageOptions.LargeImage == null)
                    {
                        btnTeknikDestek.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("support/support");
                    }

                    bsiTarihSaat.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("scheduling/time");
                    bsiTarihSaat.ImageOptions.SvgImageSize = new System.Drawing.Size(14, 14);
                }

                // The caption is fixed text and does not reflect the result of a connection test.
                bsiVeritabani.Caption = $"Veritabanı: Aktif (SQLite - SQL Gerektirmez)";
                bsiKullanici.Caption = $"Kullanıcı: {KullaniciSession.AdSoyad} ({KullaniciSession.Yetkiler})";
                bsiTarihSaat.Caption = DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss");
                GuncelleSonYedekDurumu();

                // BeginInvoke moves the status refresh onto the form's UI thread whatever thread
                // raises the event. The IsDisposed check and the catch stop a backup that finishes
                // after the form closes from throwing.
                AutoBackupManager.BackupCompleted += () =>
                {
                    try { if (!this.IsDisposed) this.BeginInvoke(new Action(GuncelleSonYedekDurumu)); } catch { }
                };
                // Ticks every 1000 ms, so the clock caption in the status bar stays current to the
                // second.
                statusTimer = new System.Windows.Forms.Timer();
                statusTimer.Interval = 1000;
                statusTimer.Tick += (stSender, stArgs) =>
                {
                    bsiTarihSaat.Caption = DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss");
                };
                statusTimer.Start();
            }
            catch { }

            // 2. RIBBON DÜZENİNİ YÜKLE VE DÜZENLE
            _suppressRibbonPageChanged = true;
            // The suppress flag is set just before this block, and the finally resets it even if
            // any step throws, so page-change handling resumes after Load.
            try
            {
                // The layout is restored first, so every clean-up step below works on the restored
                // ribbon rather than the designer one.
                GridLayoutHelper.EnsureRibbonSourceState(this.ribbon, true);
                GridLayoutHelper.RestoreRibbonLayout(this.ribbon, "AnaForm");

                // 🔥 YASAKLI SEKMELERİ TEMİZLE
                for (int i = ribbon.PageCategories.Count - 1; i >= 0; i--)
                {
                    // The loop runs from the end so that RemoveAt does not shift the next index to
                    // be checked. Categories and pages with default or blank titles are dropped.
                    if (ribbon.PageCategories[i].Text == "New Category" || string.IsNullOrWhiteSpace(ribbon.PageCategories[i].Text))
                        ribbon.PageCategories.RemoveAt(i);
                }
                for (int i = ribbon.Pages.Count - 1; i >= 0; i--)
                {
                    if (ribbon.Pages[i].Text == "New Tab" || string.IsNullOrWhiteSpace(ribbon.Pages[i].Text))
                        ribbon.Pages.RemoveAt(i);
                }

                if (btnHariciTeklifler != null) btnHariciTeklifler.Caption = "Harici Teklif Fişleri";
                if (btnBekleyenIslemler != null) btnBekleyenIslemler.Caption = "Bekleyen İşlemler";
                if (btnTeslimEdilenler != null) btnTeslimEdilenler.Caption = "Teslim Edilenler";
                if (btnYuklemeNoktasi != null) btnYuklemeNoktasi.Caption = "Yükleme Noktası";
                if (btnMobilAyarlar != null) btnMobilAyarlar.Caption = "Mobil Ayarlar";

                if (ribbonPage1 != null)
                {
                    // Every group on this page except the three named ones is removed. Those three
                    // are then emptied and refilled below, so the page's content is fixed whatever
                    // the restored layout held.
                    for (int i = ribbonPage1.Groups.Count - 1; i >= 0; i--)
                    {
                        RibbonPageGroup grp = ribbonPage1.Groups[i];
                        if (grp == ribbonPageGroup2 || grp == groupYardimRehberi || grp == groupDestekIletisim) continue;
                        ribbonPage1.Groups.RemoveAt(i);
                    }

                    ribbonPageGroup2.Text = "Bilgi & Lisans";
                    ribbonPageGroup2.ItemLinks.Clear();
                    if (btnHakkinda != null) { btnHakkinda.Visibility = BarItemVisibility.Always; ribbonPageGroup2.ItemLinks.Add(btnHakkinda); }
                    if (btnLisansVePaketler != null) { btnLisansVePaketler.Visibility = BarItemVisibility.Always; ribbonPageGroup2.ItemLinks.Add(btnLisansVePaketler); }
                    if (btnGuncelSurumIndir != null) { btnGuncelSurumIndir.Visibility = BarItemVisibility.Always; ribbonPageGroup2.ItemLinks.Add(btnGuncelSurumIndir); }

                    groupYardimRehberi.Text = "Yardım & Kılavuz";
                    groupYardimRehberi.ItemLinks.Clear();
                    if (btnKullanimKilavuzu != null) groupYardimRehberi.ItemLinks.Add(btnKullanimKilavuzu);
                    if (btnKlavyeKisayollari != null) groupYardimRehberi.ItemLinks.Add(btnKlavyeKisayollari);
                    // Contains stops the group from being added twice when the restored page
                    // already holds it.
                    if (!ribbonPage1.Groups.Contains(groupYardimRehberi)) ribbonPage1.Groups.Add(groupYardimRehberi);

                    groupDestekIletisim.Text = "Destek & İletişim";
                    groupDestekIletisim.ItemLinks.Clear();
                    if (btnTeknikDestek != null) groupDestekIletisim.ItemLinks.Add(btnTeknikDestek);
                    if (!ribbonPage1.Groups.Contains(groupDestekIletisim)) ribbonPage1.Groups.Add(groupDestekIletisim);

                    // Boş grupları temizle
                    for (int i = ribbonPage1.Groups.Count - 1; i >= 0; i--)
                    {
                        // A group left with no links is removed. For example, if btnTeknikDestek
                        // is null, the support group stays empty and disappears.
                        if (ribbonPage1.Groups[i].ItemLinks.Count == 0) ribbonPage1.Groups.RemoveAt(i);
                    }
                }

                if (ribbonStatusBar != null)
                {
                    // The Any check keeps a restored layout that already holds these links from
                    // gaining duplicates. Positions 2 and 3 are capped at the current link count,
                    // so a status bar with fewer links gets them appended at the end.
                    if (bsiSonYedek != null && !ribbonStatusBar.ItemLinks.Any(l => l.Item == bsiSonYedek))
                        ribbonStatusBar.ItemLinks.Insert(Math.Min(2, ribbonStatusBar.ItemLinks.Count), bsiSonYedek);
                    if (btnYedekDiziniAc != null && !ribbonStatusBar.ItemLinks.Any(l => l.Item == btnYedekDiziniAc))
                        ribbonStatusBar.ItemLinks.Insert(Math.Min(3, ribbonStatusBar.ItemLinks.Count), btnYedekDiziniAc);
                }

                if (btnRibbonHizliSatis != null)
                {
                    btnRibbonHizliSatis.Visibility = BarItemVisibility.Always;
                    if (btnRibbonHizliSatis.ImageOptions.SvgImage == null)
                        btnRibbonHizliSatis.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("business/shoppingcart")
                                                                 ?? MenuIconHelper.GetSvgImage("business/cash");
                    // The quick-sale button is inserted at position 0 only if the group does not
                    // already link to it, so repeated loads or restored layouts do not duplicate
                    // it.
                    if (groupModuller != null && !groupModuller.ItemLinks.Any(l => l.Item == btnRibbonHizliSatis))
                        groupModuller.ItemLinks.Insert(0, btnRibbonHizliSatis);
                }

                InitializeApplicationMenu();
                MobilSahaMenuleriniKur(false);
                EnforceRibbonStructure(true);
                // Permissions are applied again after the menus and pages above have been added,
                // so newly added items are also restricted.
                YetkileriYenidenUygula(); // Sekmeler eklendikten sonra (Modüller vb.) yetki kısıtlamalarını yeniden uygula

                // If the restored layout left ribbonPage2 selected, the modules page is shown
                // instead.
                if (ribbon.SelectedPage == ribbonPage2) ribbon.SelectedPage = pageModuller;
            }
            catch { }
            finally
            {
                _suppressRibbonPageChanged = false;
            }

            // 3. YETKİ VE LİSANS KONTROLÜ İLE AÇILIŞ DASHBOARD'U (Akıllı Dashboard)
            if (KullaniciSession.YetkiVarMi("ofis.dashboard") && LisansManager.OzellikIzinliMi(LisansOzellik.Dashboard))
            {
                // The open time is recorded before the form is attached as an MDI child. The Cari
                // branch below opens its form through OpenFormInTab instead.
                frmDashboard frm = new frmDashboard();
                _childOpenTimes[frm] = DateTime.UtcNow;
                frm.MdiParent = this;
                frm.Show();
                Logger.Kaydet("Ekran Görüntüleme", "Ana Ekran", "Dashboard (Gösterge Paneli) ekranı açıldı.");
            }
            // Akıllı Dashboard kapali ise ve cari yetkisi varsa listeyi baslangicta ac
            else if (KullaniciSession.YetkiVarMi("Cari") && LisansManager.OzellikIzinliMi(LisansOzellik.CariTemel))
            {
                OpenFormInTab(new frmCariYonetimi());
                Logger.Kaydet("Ekran Görüntüleme", "Ana Ekran", "Cari Hesap Yönetimi ekranı açıldı.");
            }

            // Background Schema tasks to avoid locking UI
            System.Threading.Tasks.Task.Run(() =>
            {
                // Each step has its own try, so one failing step does not skip the steps after it.
                try { StokDepoServisi.VeritabaniSemasiniGuncelle(); } catch { }
                try { CekSenetServisi.VeritabaniSemasiniGuncelle(); } catch { }
                try { DuckDnsUpdater.Baslat(); } catch { }

                // AI Asistan Gecmis Kayit Tablosu Guncellemesi
                try
                {
                    using (var conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                    {
                        conn.Open();
                        // The script creates AILoglar only when it does not exist and adds
                        // GizlemeTarihi only when the column is missing, so it can run at every
                        // start. The reminder query and the single-reminder hide action both
                        // depend on GizlemeTarihi.
                        string qAI = @"
IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[AILoglar]') AND type in (N'U'))
BEGIN
    CREATE TABLE [dbo].[AILoglar](
        [LogID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
        [Tarih] [datetime] NOT NULL DEFAULT(GETDATE()),
        [KullaniciID] [int] NULL,
        [Soru] [nvarchar](max) NULL,
        [Cevap] [nvarchar](max) NULL,
        [Model] [nvarchar](100) NULL
    )
END
IF COL_LENGTH('CariHatirlatmalar', 'GizlemeTarihi') IS NULL ALTER TABLE CariHatirlatmalar ADD GizlemeTarihi date NULL;";
                        new SqlCommand(qAI, conn).ExecuteNonQuery();
                    }
                }
                catch
                {
                }

                // Background backup timer
                try { AutoBackupManager.Start(); } catch { }
                // Backups start only after the schema steps have run. IsHandleCreated is checked
                // as well, because BeginInvoke needs a window handle.
                try { if (!this.IsDisposed && this.IsHandleCreated) this.BeginInvoke(new Action(GuncelleSonYedekDurumu)); } catch { }
            });

            // 3. KURULUM SİHİRBAZI KONTROLÜ (Sadece Admin ilk girişte)
            // AI Asistan Kapağını Kaldır (Widescreen Mode) - Sadece Lisans izin verdiyse
            BeginInvoke(new Action(() =>
            {
                // BeginInvoke queues this work until after AnaForm_Load returns, so it runs once
                // the message loop handles it. The AI panel is restored only when the state file
                // exists and its trimmed text is exactly "Visible" or "AutoHide"; a missing file
                // or any other text leaves the panel closed.
                try
                {
                    if (LisansManager.OzellikIzinliMi(LisansOzellik.MasauastuAiVePatronZ, false))
                    {
                        string stateFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "VELRELOR", "AI_PanelState.txt");
                        if (File.Exists(stateFile))
                        {
                            string state = File.ReadAllText(stateFile).Trim();
                            if (state == "Visible" || state == "AutoHide") InitializeAIAssistant();
                        }
                    }
                }
                catch { }

                try
                {
                    // A user counts as admin if the role text is "Admin" or "Yönetici", or if the
                    // user name is "admin" in any letter case.
                    bool isAdmin = (KullaniciSession.Yetkiler == "Admin" || KullaniciSession.Yetkiler == "Yönetici" ||
                                    string.Equals(KullaniciSession.KullaniciAdi, "admin", StringComparison.OrdinalIgnoreCase));
                    if (isAdmin && !FirmaConfig.KurulumYapildiMi())
                    {
                        // The wizard is modal and owned by this form, so the main window waits
                        // until it closes. It opens on each start until FirmaConfig reports that
                        // setup is done.
                        using (LORBETOR._4.frmFirmaBilgileri sihirbaz = new LORBETOR._4.frmFirmaBilgileri(true))
                        {
                            sihirbaz.ShowDialog(this);
                        }
                    }
                }
                catch { }
            }));
        }

        // ═══════════════════════════════════════════════════════════
        // 🔥 OTOMATİK HATIRLATMALAR (ALERT) SİSTEMİ
        // ═══════════════════════════════════════════════════════════

        private void InitializeHatirlatmaSistemi()
        {
            // The button names set below are the strings that AlertControlHatirlatma_ButtonClick
            // compares, so renaming a button breaks its action. A delay of 10000 ms keeps each
            // alert on screen for 10 seconds.
            alertControlHatirlatma = new AlertControl();
            alertControlHatirlatma.AutoFormDelay = 10000; // 10 Saniye ekranda kalır (Ferah görünüm için)
            alertControlHatirlatma.AllowHtmlText = true;

            // Butonlar
            AlertButton btnTahsilEt = new AlertButton(CreateIconBitmap("$", Color.MediumSeaGreen));
            btnTahsilEt.Hint = "İşlem Yap (Tahsil Et / Ödeme Yap)";
            btnTahsilEt.Name = "btnTahsilEt";

            AlertButton btnGizle = new AlertButton(CreateIconBitmap("1", Color.Orange));
            btnGizle.Hint = "Bu cari için bugün tekrar gösterme";
            btnGizle.Name = "btnGizle";

            AlertButton btnTumuGizle = new AlertButton(CreateIconBitmap("X", Color.Crimson));
            btnTumuGizle.Hint = "Hiçbirini Gösterme (Bugün için)";
            btnTumuGizle.Name = "btnTumuGizle";

            alertControlHatirlatma.Buttons.Add(btnTahsilEt);
            alertControlHatirlatma.Buttons.Add(btnGizle);
            alertControlHatirlatma.Buttons.Add(btnTumuGizle);

            alertControlHatirlatma.ButtonClick += AlertControlHatirlatma_ButtonClick;

            // Timer tabanlı kontrol (Her 1 Saatte bir)
            hatirlatmaTimer.Interval = 3600000;
            hatirlatmaTimer.Tick += (s, e) => { HatirlatmalariKontrolEt(); };
            hatirlatmaTimer.Start();

            // Form gösterildiğinde hemen kontrol et
            this.Shown += (s, e) => { HatirlatmalariKontrolEt(); };
        }

        private Bitmap CreateIconBitmap(string text, Color backColor)
        {
            // The caller owns the returned bitmap. The ellipse spans 0 to 15 so it fits inside the
            // 16x16 image.
            Bitmap bmp = new Bitmap(16, 16);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                g.FillEllipse(new SolidBrush(backColor), 0, 0, 15, 15);
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
                using (Font f = new Font("Segoe UI", 8f, FontStyle.Bold))
                {
                    SizeF sz = g.MeasureString(text, f);
                    // The text is centred by subtracting its measured size from 16 and halving.
                    // For example, a glyph measuring 10x14 is drawn at (3, 1).
                    g.DrawString(text, f, Brushes.White, (16 - sz.Width) / 2, (16 - sz.Height) / 2);
                }
            }
            return bmp;
        }

        private void AlertControlHatirlatma_ButtonClick(object sender, AlertButtonClickEventArgs e)
        {
            // Only alerts created by HatirlatmalariKontrolEt carry a DataRow in Tag. Any other
            // alert returns here before the row columns are read.
            DataRow row = e.Info.Tag as DataRow;
            if (row == null) return;

            int hatirlatmaID = Convert.ToInt32(row["HatirlatmaID"]);
            int cariID = Convert.ToInt32(row["CariID"]);
            string cariTipi = row["CariTipi"].ToString();

            if (e.ButtonName == "btnTahsilEt")
            {
                // İlgili cari için tahsilat/ödeme ekranını aç (Cari türüne göre otomatik Tahsilat/Ödeme sihirbazı açılır)
                using (frmHareketGirDegistirSil f = new frmHareketGirDegistirSil(cariID, cariTipi, -1, true, 0))
                {
                    f.ShowDialog();
                }
            }
            else if (e.ButtonName == "btnGizle")
            {
                // Bu cariyi bugün için veritabanında GİZLE olarak işaretle
                try
                {
                    using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                    {
                        conn.Open();
                        // Stamping today's date hides this reminder until the date changes,
                        // because the check query skips rows whose GizlemeTarihi equals today.
                        // Database errors are swallowed, so a failed update just lets the alert
                        // appear again on the next check.
                        using (SqlCommand cmd = new SqlCommand("UPDATE CariHatirlatmalar SET GizlemeTarihi = @tarih WHERE HatirlatmaID = @id", conn))
                        {
                            cmd.Parameters.AddWithValue("@tarih", DateTime.Today);
                            cmd.Parameters.AddWithValue("@id", hatirlatmaID);
                            cmd.ExecuteNonQuery();
                        }
                    }
                }
                catch { }
            }
            else if (e.ButtonName == "btnTumuGizle")
            {
                // Bugün için tüm hatırlatmaları gizle
                genelGizlemeTarihi = DateTime.Today;
            }
        }

        private void HatirlatmalariKontrolEt()
        {
            // Lisans sistemi Tahsilat Planı veya Hatırlatma izni vermediyse arka planda veritabanını sorgulama bile!
            if (!LisansManager.OzellikIzinliMi(LisansOzellik.TahsilatPlanVeHatirlatma, false)) return;

            // 🔥 Bugün için tümü gizlendiyse kontrol etme
            if (genelGizlemeTarihi == DateTime.Today) return;

            // Veritabanı işlemlerini asenkron yaparak ANA ARAYÜZÜ ASLA KASMIYORUZ
            System.Threading.Tasks.Task.Run(() =>
            {
                try
                {
                    DataTable dt;
                    using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                    {
                        conn.Open();
                        // The query returns reminders still marked "Bekliyor" whose promised date
                        // is today or earlier and that were not hidden today. Overdue items
                        // therefore keep reappearing on each hourly check until their status
                        // changes.
                        string sql = @"
                        SELECT h.HatirlatmaID, c.CariID, c.CariTipi, c.AdSoyad, h.AlinacakTutar, h.TaahhutTarihi 
                        FROM CariHatirlatmalar h
                        INNER JOIN Cariler c ON h.CariID = c.CariID
                        WHERE h.Durum = 'Bekliyor' 
                        AND CAST(h.TaahhutTarihi AS DATE) <= CAST(GETDATE() AS DATE)
                        AND (h.GizlemeTarihi IS NULL OR CAST(h.GizlemeTarihi AS DATE) != CAST(GETDATE() AS DATE))";
                        using (SqlDataAdapter da = new SqlDataAdapter(sql, conn))
                        {
                            dt = new DataTable();
                            da.Fill(dt);
                            // The method returns without showing anything when there are no rows,
                            // or when the form has closed or has no handle, because BeginInvoke
                            // would fail without one.
                            if (dt.Rows.Count == 0 || this.IsDisposed || !this.IsHandleCreated) return;

                            // Alerts are AlertControl UI, so they are created on the form's
                            // thread. The filled table is captured in the closure and outlives the
                            // disposed adapter and connection.
                            this.BeginInvoke(new Action(() =>
                            {
                                try
                                {
                                    foreach (DataRow row in dt.Rows)
                                    {
                                        // "Tümünü Gizle" seçildiyse kalan uyarıları gösterme
                                        if (genelGizlemeTarihi == DateTime.Today) break;

                                        string ad = row["AdSoyad"].ToString();
                                        decimal tutar = Convert.ToDecimal(row["AlinacakTutar"]);
                                        // A trimmed, case-insensitive "Müşteri" is treated as a
                                        // collection and any other type as a payment. For example,
                                        // " müşteri " gives "Tahsilat" and "Tedarikçi" gives
                                        // "Ödeme".
                                        string islemTipi = row["CariTipi"].ToString().Trim().Equals("Müşteri", StringComparison.OrdinalIgnoreCase) ? "Tahsilat" : "Ödeme";

                                        // 🔥 Ad Soyad en üstte kalın, ardından tutar ve tarih
                                        string text = $"<b>{ad}</b><br>Tutar: <b>{tutar:N2}</b><br>Tarih: {Convert.ToDateTime(row["TaahhutTarihi"]):dd.MM.yyyy HH:mm}";
                                        AlertInfo info = new AlertInfo("Bekleyen " + islemTipi + " Hatırlatması", text);
                                        // The row is stored so that the button handler can read
                                        // HatirlatmaID, CariID and CariTipi from the alert that
                                        // was clicked.
                                        info.Tag = row;
                                        // Ana formun üzerinde göster
                                        alertControlHatirlatma.Show(this, info);
                                    }
                                }
                                catch { }
                            }));
                        }
                    }
                }
                catch { }
            });
        }
    }
}
