/*
 * Builds the main form's application menu and custom ribbon items, restores and saves the skin
 * theme, and opens each business module after access checks. Most openers follow one pattern: a
 * permission check, then a license check through LisansManager.OzellikIzinliMi, then opening the
 * form and writing a log entry with Logger.Kaydet. Permission checks take two forms.
 * KullaniciSession.YetkiVarMi only answers yes or no, so the caller shows its own message.
 * YetkiSistemi.UyariGosterIfYok shows the warning itself. Most screens open through OpenFormInTab,
 * while the dashboard and Z-report are kept as single MDI child instances.
 */
using DevExpress.Data;
using DevExpress.LookAndFeel;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraTreeList.Columns;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text.Json;
using System.Windows.Forms;


namespace LORBETOR._4
{
    public partial class AnaForm : RibbonForm
    {
        private void InitializeApplicationMenu()
        {
            // The field guard makes repeated calls harmless, because the menu and its items are
            // built only once.
            if (_appMenu != null) return;
            _appMenu = new ApplicationMenu();
            _appMenu.Ribbon = this.ribbon;

            // Hızlı Satış POS
            BarButtonItem btnHizliSatis = new BarButtonItem(this.ribbon.Manager, "Hızlı Satış (POS) [F10]");
            // If the shopping-cart icon lookup returns null, the cash icon is used instead.
            btnHizliSatis.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("business/shoppingcart") ?? MenuIconHelper.GetSvgImage("business/cash");
            btnHizliSatis.ItemClick += (s, e) => { OpenHizliSatis(); };
            _appMenu.ItemLinks.Add(btnHizliSatis);

            // Yeni Fiş Girişi
            BarButtonItem btnYeniFis = new BarButtonItem(this.ribbon.Manager, "Yeni Fiş / Fatura Girişi");
            btnYeniFis.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/new");
            btnYeniFis.ItemClick += (s, e) =>
            {
                // UyariGosterIfYok has already shown the warning when it returns false, so the
                // handler only needs to stop.
                if (!YetkiSistemi.UyariGosterIfYok("ofis.fisEkle")) return;
                // SecilenFisTuru is read inside the using block, before the wizard is disposed.
                using (var frmSihirbaz = new frmFisSihirbazi())
                {
                    if (frmSihirbaz.ShowDialog() == DialogResult.OK)
                    {
                        // Only this exact type string goes to the dedicated count form; every
                        // other chosen type is passed to frmFisGiris with two zero arguments.
                        if (frmSihirbaz.SecilenFisTuru == "Depo Sayım Fişi")
                        {
                            OpenFormInTab(new frmDepoSayimFisi());
                        }
                        else
                        {
                            OpenFormInTab(new frmFisGiris(frmSihirbaz.SecilenFisTuru, 0, 0));
                        }
                    }
                }
            };
            _appMenu.ItemLinks.Add(btnYeniFis);

            // Gün Sonu Z Raporu
            BarButtonItem btnZRaporu = new BarButtonItem(this.ribbon.Manager, "Gün Sonu Z-Raporu");
            btnZRaporu.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("reports/report");
            btnZRaporu.ItemClick += (s, e) => { OpenGunSonuZRaporu(); };
            _appMenu.ItemLinks.Add(btnZRaporu);

            // Kasa Yönetimi
            BarButtonItem btnKasalar = new BarButtonItem(this.ribbon.Manager, "Kasa Yönetimi");
            btnKasalar.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("business/cash");
            // This menu entry checks "ofis.kasaGor" and does no license check, while
            // OpenKasaYonetimi checks the "Kasa" right and the KasaYonetimi license.
            btnKasalar.ItemClick += (s, e) => { if (!YetkiSistemi.UyariGosterIfYok("ofis.kasaGor")) return; OpenFormInTab(new frmKasaYonetimi()); };
            _appMenu.ItemLinks.Add(btnKasalar);

            // Hızlı Stok Giriş/Çıkış
            BarButtonItem btnHizliStok = new BarButtonItem(this.ribbon.Manager, "Hızlı Stok Giriş / Çıkış");
            btnHizliStok.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("business/package");
            // This opens as a modal dialog, not a tab, and the form is disposed when the dialog
            // closes.
            btnHizliStok.ItemClick += (s, e) => { if (!YetkiSistemi.UyariGosterIfYok("ofis.depoSayim")) return; using (var frm = new frmStokHizliGirisCikis(0)) { frm.ShowDialog(); } };
            _appMenu.ItemLinks.Add(btnHizliStok);

            // Veritabanı Yedekleme
            BarButtonItem btnYedekleme = new BarButtonItem(this.ribbon.Manager, "Veritabanı Yedekleme");
            btnYedekleme.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("data/database");
            // Here backup opens modally under the "ofis.yedekle" right, while btnYedekle_ItemClick
            // opens the same form in a tab under the "Yedekle" right.
            btnYedekleme.ItemClick += (s, e) => { if (!YetkiSistemi.UyariGosterIfYok("ofis.yedekle")) return; using (var frm = new frmYedekle()) { frm.ShowDialog(); } };
            _appMenu.ItemLinks.Add(btnYedekleme);

            // Çıkış
            BarButtonItem btnCikis = new BarButtonItem(this.ribbon.Manager, "Çıkış");
            btnCikis.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/close");
            btnCikis.ItemClick += (s, e) => { this.Close(); };
            _appMenu.ItemLinks.Add(btnCikis);

            // The built menu becomes the application button's drop-down, and its button visibility
            // and caption are set just after.
            ribbon.ApplicationButtonDropDownControl = _appMenu;
            ribbon.ShowApplicationButton = DevExpress.Utils.DefaultBoolean.False;
            ribbon.ApplicationButtonText = "MENÜ";
        }

        private void InitializeCustomRibbonItems()
        {
            // Only this field is tested, but all three custom items are created in the same pass,
            // so they are either all present or none are.
            if (_btnRibbonKaldir != null) return;

            _btnRibbonKaldir = new BarButtonItem(this.ribbon.Manager, "Şeritten Kaldır");
            // All three custom items share this Tag value.
            _btnRibbonKaldir.Tag = "CustomRibbonMenu";
            _btnRibbonKaldir.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/delete");
            _btnRibbonKaldir.ItemClick += (s, e) =>
            {
                // The item comes from _currentRightClickedRibbonItem; when it is null, the click
                // does nothing.
                if (_currentRightClickedRibbonItem != null)
                {
                    // Visibility Never hides the item, and the layout save under the "AnaForm" key
                    // that follows records that change.
                    _currentRightClickedRibbonItem.Visibility = BarItemVisibility.Never;
                    GridLayoutHelper.SaveRibbonLayout(this.ribbon, "AnaForm");
                }
            };

            // The submenu is created empty, and no links are added to it within these methods.
            _mnuRibbonGizlenenler = new BarSubItem(this.ribbon.Manager, "Gizlenen Butonları Şerite Geri Ekle");
            _mnuRibbonGizlenenler.Tag = "CustomRibbonMenu";
            _mnuRibbonGizlenenler.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/add");

            _btnRibbonOzellestir = new BarButtonItem(this.ribbon.Manager, "Şeriti Özelleştir (Kısayol & Buton Ekle)...");
            _btnRibbonOzellestir.Tag = "CustomRibbonMenu";
            _btnRibbonOzellestir.ImageOptions.SvgImage = MenuIconHelper.GetSvgImage("actions/editoptions");
            _btnRibbonOzellestir.ItemClick += (s, e) => { this.ribbon.ShowCustomizationForm(); };

            // ItemLinks is not a generic collection, so it needs Cast before Any. The check stops
            // a second link when the group already holds the button, and nothing is added if
            // groupTemalar is null.
            if (groupTemalar != null && !groupTemalar.ItemLinks.Cast<DevExpress.XtraBars.BarItemLink>().Any(l => l.Item == _btnRibbonOzellestir))
            {
                groupTemalar.ItemLinks.Add(_btnRibbonOzellestir);
            }
        }

        private void InitializeRibbonMenu()
        {
            // Icon failures are swallowed here, so a lookup error just leaves the designer icon in
            // place.
            try
            {
                if (btnFirmaBilgileri != null)
                {
                    var svg = MenuIconHelper.GetSvgImage("business/briefcase") ?? MenuIconHelper.GetSvgImage("business/organization");
                    // Each icon is assigned only when a lookup succeeded, so a null result never
                    // clears an existing image.
                    if (svg != null) btnFirmaBilgileri.ImageOptions.SvgImage = svg;
                }
                if (btnParametreAyarlari != null)
                {
                    var svg = MenuIconHelper.GetSvgImage("icon%20builder/security_customrule") ?? MenuIconHelper.GetSvgImage("technology/gears");
                    if (svg != null) btnParametreAyarlari.ImageOptions.SvgImage = svg;
                }
            }
            catch { }

            try
            {
                // Both values come from saved user settings that the StyleChanged handler below
                // writes.
                string selectedSkinName = Properties.Settings.Default.ThemeName;
                string selectedPaletteName = Properties.Settings.Default.ThemePalette;

                // Example: with skin "A" and palette "B" stored, SetSkinStyle runs twice, first
                // with "A" and then with "A" and "B". With only a skin stored, the first call
                // alone applies it.
                if (!string.IsNullOrEmpty(selectedSkinName))
                {
                    DevExpress.LookAndFeel.UserLookAndFeel.Default.SetSkinStyle(selectedSkinName);
                }
                if (!string.IsNullOrEmpty(selectedPaletteName))
                {
                    DevExpress.LookAndFeel.UserLookAndFeel.Default.SetSkinStyle(selectedSkinName, selectedPaletteName);
                }
            }
            catch { }

            // Tema değiştiğinde seçilen tema ve paleti kaydet
            DevExpress.LookAndFeel.UserLookAndFeel.Default.StyleChanged += (s, e) =>
            {
                // The handler is attached each time InitializeRibbonMenu runs. A null palette name
                // leaves the previously stored palette unchanged, and settings are saved on every
                // style change.
                try
                {
                    Properties.Settings.Default.ThemeName = DevExpress.LookAndFeel.UserLookAndFeel.Default.SkinName;
                    string pal = DevExpress.LookAndFeel.UserLookAndFeel.Default.ActiveSvgPaletteName;
                    if (pal != null) Properties.Settings.Default.ThemePalette = pal;
                    Properties.Settings.Default.Save();
                }
                catch { }
            };
        }

        /// <summary>
        /// Permission is checked first, then the license, then the log entry is written before the
        /// tab opens. Nothing is logged when either check fails.
        /// </summary>
        public void OpenCariYonetimi()
        {
            // YetkiVarMi shows nothing on its own, so the message box here is the user's only
            // feedback.
            if (!KullaniciSession.YetkiVarMi("Cari")) { XtraMessageBox.Show("Bu modüle erişim yetkiniz yok."); return; }
            if (!LisansManager.OzellikIzinliMi(LisansOzellik.CariTemel, true, this)) return;
            Logger.Kaydet("Ekran Görüntüleme", "Ana Ekran", "Cari Yönetimi ekranı açıldı.");

            OpenFormInTab(new frmCariYonetimi());
        }

        /// <summary>
        /// The ribbon handler delegates to the public opener, so other code can open the same
        /// module through the same checks.
        /// </summary>
        private void btnCariYonetimi_ItemClick(object sender, ItemClickEventArgs e)
        {
            OpenCariYonetimi();
        }


        public void OpenKasaYonetimi()
        {
            if (!KullaniciSession.YetkiVarMi("Kasa")) { XtraMessageBox.Show("Bu modüle erişim yetkiniz yok."); return; }
            if (!LisansManager.OzellikIzinliMi(LisansOzellik.KasaYonetimi, true, this)) return;
            Logger.Kaydet("Ekran Görüntüleme", "Ana Ekran", "Kasa Yönetimi ekranı açıldı.");

            OpenFormInTab(new frmKasaYonetimi());
        }

        private void btnKasaYonetimi_ItemClick(object sender, ItemClickEventArgs e)
        {
            OpenKasaYonetimi();
        }

        public void OpenCekYonetimi()
        {
            // Either the "Cari" or the "Cek" right is enough; the message appears only when both
            // are missing.
            if (!KullaniciSession.YetkiVarMi("Cari") && !KullaniciSession.YetkiVarMi("Cek")) { XtraMessageBox.Show("Bu modüle erişim yetkiniz yok."); return; }
            if (!LisansManager.OzellikIzinliMi(LisansOzellik.CekVeSenet, true, this)) return;
            Logger.Kaydet("Ekran Görüntüleme", "Ana Ekran", "Çek Yönetimi ekranı açıldı.");

            OpenFormInTab(new frmCekYonetimi());
        }

        private void btnCekYonetimi_ItemClick(object sender, ItemClickEventArgs e)
        {
            OpenCekYonetimi();
        }

        public void OpenSenetYonetimi()
        {
            // Either the "Cari" or the "Senet" right is enough. Senet shares the CekVeSenet
            // license with the cheque screen.
            if (!KullaniciSession.YetkiVarMi("Cari") && !KullaniciSession.YetkiVarMi("Senet")) { XtraMessageBox.Show("Bu modüle erişim yetkiniz yok."); return; }
            if (!LisansManager.OzellikIzinliMi(LisansOzellik.CekVeSenet, true, this)) return;
            Logger.Kaydet("Ekran Görüntüleme", "Ana Ekran", "Senet Yönetimi ekranı açıldı.");

            OpenFormInTab(new frmSenetYonetimi());
        }

        private void btnSenetYonetimi_ItemClick(object sender, ItemClickEventArgs e)
        {
            OpenSenetYonetimi();
        }

        public void OpenRaporlar()
        {
            if (!KullaniciSession.YetkiVarMi("Raporlar")) { XtraMessageBox.Show("Bu modüle erişim yetkiniz yok."); return; }
            if (!LisansManager.OzellikIzinliMi(LisansOzellik.VeriAmbariRapor, true, this)) return;

            // Before the tab opens, the ribbon moves to ribbonPage2 and collapses, which leaves
            // more room for the reports form.
            this.ribbon.SelectedPage = ribbonPage2;
            this.ribbon.Minimized = true;
            Logger.Kaydet("Ekran Görüntüleme", "Ana Ekran", "Veri Ambarı ekranı açıldı.");

            OpenFormInTab(new frmRaporlar());
        }

        private void btnGelismisRaporlar_ItemClick(object sender, ItemClickEventArgs e)
        {
            OpenRaporlar();
        }

        private void btnHariciTeklifler_ItemClick(object sender, ItemClickEventArgs e)
        {
            // With && short-circuiting, a user holding "ofis.mobilBekleyenOnay" passes without
            // UyariGosterIfYok being called. Otherwise "ofis.mobilSahaGor" decides and shows the
            // warning. Here the log entry is written after the tab opens.
            if (!KullaniciSession.YetkiVarMi("ofis.mobilBekleyenOnay") && !YetkiSistemi.UyariGosterIfYok("ofis.mobilSahaGor")) return;
            if (!LisansManager.OzellikIzinliMi(LisansOzellik.MobilSaha, true, this)) return;
            OpenFormInTab(new frmHariciTeklifler());
            Logger.Kaydet("Ekran Görüntüleme", "Ana Ekran", "Harici Teklif Fişleri ekranı açıldı.");
        }

        private void btnBekleyenIslemler_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Same gate as the offers screen: the pending-approval right, or else
            // "ofis.mobilSahaGor" with its warning.
            if (!KullaniciSession.YetkiVarMi("ofis.mobilBekleyenOnay") && !YetkiSistemi.UyariGosterIfYok("ofis.mobilSahaGor")) return;
            if (!LisansManager.OzellikIzinliMi(LisansOzellik.MobilSaha, true, this)) return;
            OpenFormInTab(new frmTopluOnay());
            Logger.Kaydet("Ekran Görüntüleme", "Ana Ekran", "Bekleyen İşlemler ekranı açıldı.");
        }

        private void btnTeslimEdilenler_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The load right "ofis.mobilYukleme" passes silently; without it, "ofis.mobilSahaGor"
            // is checked with a warning.
            if (!KullaniciSession.YetkiVarMi("ofis.mobilYukleme") && !YetkiSistemi.UyariGosterIfYok("ofis.mobilSahaGor")) return;
            if (!LisansManager.OzellikIzinliMi(LisansOzellik.MobilSaha, true, this)) return;
            OpenFormInTab(new frmTeslimEdilenler());
            Logger.Kaydet("Ekran Görüntüleme", "Ana Ekran", "Teslim Edilenler ekranı açıldı.");
        }

        private void btnYuklemeNoktasi_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Same gate and license as the delivered list, leading to a different screen.
            if (!KullaniciSession.YetkiVarMi("ofis.mobilYukleme") && !YetkiSistemi.UyariGosterIfYok("ofis.mobilSahaGor")) return;
            if (!LisansManager.OzellikIzinliMi(LisansOzellik.MobilSaha, true, this)) return;
            OpenFormInTab(new frmYuklemeNoktasi());
            Logger.Kaydet("Ekran Görüntüleme", "Ana Ekran", "Yükleme Noktası ekranı açıldı.");
        }

        private void btnMobilSayimlar_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Count approval, field view or warehouse count rights. A warning appears only when
            // all are missing.
            if (!KullaniciSession.YetkiVarMi("ofis.mobilSayimOnay") && !KullaniciSession.YetkiVarMi("ofis.mobilSahaGor") && !YetkiSistemi.UyariGosterIfYok("ofis.depoSayim")) return;
            // All mobile field screens share the MobilSaha license.
            if (!LisansManager.OzellikIzinliMi(LisansOzellik.MobilSaha, true, this)) return;
            OpenFormInTab(new frmMobilSayimListesi());
            Logger.Kaydet("Ekran Görüntüleme", "Ana Ekran", "Mobil Depo Sayım Fişleri ekranı açıldı.");
        }

        private void btnDashboard_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (!YetkiSistemi.UyariGosterIfYok("ofis.dashboard")) return;
            // Unlike most openers, this one writes no log entry.
            if (!LisansManager.OzellikIzinliMi(LisansOzellik.Dashboard, true, this)) return;

            // A dashboard that is already open is brought forward instead of a second one being
            // created, so at most one exists among the MDI children.
            frmDashboard acikForm = this.MdiChildren.OfType<frmDashboard>().FirstOrDefault();
            if (acikForm != null)
            {
                acikForm.Activate();
                return;
            }

            var yeniForm = new frmDashboard();
            // The dashboard becomes a direct MDI child rather than going through OpenFormInTab.
            yeniForm.MdiParent = this;
            yeniForm.Show();
        }

        public void OpenGunSonuZRaporu()
        {
            if (!YetkiSistemi.UyariGosterIfYok("ofis.gunSonuZ")) return;
            if (!LisansManager.OzellikIzinliMi(LisansOzellik.HizliSatisVeZ, true, this)) return;

            // Single-instance lookup, the same as the dashboard.
            frmGunSonuZRaporu mevcutForm = this.MdiChildren.OfType<frmGunSonuZRaporu>().FirstOrDefault();
            if (mevcutForm != null)
            {
                mevcutForm.Activate();
                // This return skips the log entry, so a log is written only when a new Z-report
                // form is created.
                return;
            }
            else
            {
                var newForm = new frmGunSonuZRaporu();
                newForm.MdiParent = this;
                newForm.Show();
            }

            Logger.Kaydet("Ekran Görüntüleme", "Ana Ekran", "Gün Sonu Z Raporu ekranı açıldı.");
        }

        private void btnGunSonuZRaporu_ItemClick(object sender, ItemClickEventArgs e)
        {
            OpenGunSonuZRaporu();
        }

        private void btnYedekle_ItemClick(object sender, ItemClickEventArgs e)
        {
            // This uses the "Yedekle" right with its own message box.
            if (!KullaniciSession.YetkiVarMi("Yedekle")) { XtraMessageBox.Show("Bu modüle erişim yetkiniz yok."); return; }
            if (!LisansManager.OzellikIzinliMi(LisansOzellik.Yedekleme, true, this)) return;
            OpenFormInTab(new frmYedekle());
            Logger.Kaydet("Ekran Görüntüleme", "Ana Ekran", "Veritabanı Yedekleme Merkezi ekranı açıldı.");
        }

        private void OpenLoglar()
        {
            // The log screen is gated by the system settings right, not by a right of its own.
            if (!YetkiSistemi.UyariGosterIfYok("ofis.sistemAyarlari")) return;
            if (!LisansManager.OzellikIzinliMi(LisansOzellik.SistemLoglari, true, this)) return;
            Logger.Kaydet("Ekran Görüntüleme", "Ana Ekran", "Sistem Günlüğü ekranı açıldı.");

            OpenFormInTab(new frmLoglar());
        }

        private void btnLoglar_ItemClick(object sender, ItemClickEventArgs e)
        {
            OpenLoglar();
        }


        /// <summary>
        /// This opens the script runner without writing a log entry.
        /// </summary>
        private void btnSqlScript_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (!YetkiSistemi.UyariGosterIfYok("ofis.sistemAyarlari")) return;
            if (!LisansManager.OzellikIzinliMi(LisansOzellik.SqlScript, true, this)) return;
            OpenFormInTab(new frmSqlScriptCalistir());
        }

        private void btnStokBirlestir_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The stock delete right passes silently; without it, the system settings right is
            // checked with a warning.
            if (!KullaniciSession.YetkiVarMi("ofis.stokSil") && !YetkiSistemi.UyariGosterIfYok("ofis.sistemAyarlari")) return;
            if (!LisansManager.OzellikIzinliMi(LisansOzellik.StokCariBirlestir, true, this)) return;
            OpenFormInTab(new frmStokBirlestir());
            Logger.Kaydet("Ekran Görüntüleme", "Ana Ekran", "Stok Birleştirme ekranı açıldı.");
        }

        private void btnCariBirlestir_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The account delete right passes silently; without it, the system settings right is
            // checked with a warning. Merging shares the StokCariBirlestir license with stock
            // merging.
            if (!KullaniciSession.YetkiVarMi("ofis.cariSil") && !YetkiSistemi.UyariGosterIfYok("ofis.sistemAyarlari")) return;
            if (!LisansManager.OzellikIzinliMi(LisansOzellik.StokCariBirlestir, true, this)) return;
            OpenFormInTab(new frmCariBirlestir());
            Logger.Kaydet("Ekran Görüntüleme", "Ana Ekran", "Cari Birleştirme ekranı açıldı.");
        }

        public void OpenStokYonetimi()
        {
            // The "Stok" right and the StokVeFis license both gate the stock screen, and here the
            // log entry follows the tab.
            if (!KullaniciSession.YetkiVarMi("Stok")) { XtraMessageBox.Show("Bu modüle erişim yetkiniz yok."); return; }
            if (!LisansManager.OzellikIzinliMi(LisansOzellik.StokVeFis, true, this)) return;
            OpenFormInTab(new frmStokYonetimi());
            Logger.Kaydet("Ekran Görüntüleme", "Ana Ekran", "Stok Yönetimi ekranı açıldı.");
        }
    }
}
