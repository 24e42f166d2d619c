/*
 * Applies the signed-in user's permissions and the active license to the main ribbon, and handles
 * the clicks of the mobile and bulk-entry commands. YetkileriYenidenUygula recomputes the window
 * title, status captions, button and page visibility and lock hints in one pass, so it can be
 * called again whenever the session or license changes. AddOrUpdateRibbonCommand finds or creates
 * a ribbon button through a ref field, so repeated setup reuses an item instead of adding another.
 * Each click handler repeats the permission test that decides its button's visibility, then checks
 * the license, and only then opens its form in a tab.
 */
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using DevExpress.Utils.Svg;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using Certes;
using Certes.Acme;
using Certes.Acme.Resource;
using System.Text.Json;
using Open.Nat;
using System.IO.Compression;
using System.Linq;
using System.Management;
using Microsoft.Data.Sqlite;
using System.Net.Http;
using System.Net.Http.Json;
using System.Security.Cryptography;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Net.NetworkInformation; // IP ve Yerel IP (LAN) tespiti için eklendi
using System.Windows.Forms;

namespace LORBETOR._4
{
    public partial class AnaForm : RibbonForm
    {
        /// <summary>
        /// Rebuilds every permission- and license-dependent part of the ribbon from the current
        /// KullaniciSession and LisansManager state. For buttons, visibility follows permissions
        /// only: a license limit does not hide a button but puts a lock hint on it, and the click
        /// handler refuses the feature. Any exception inside the try is swallowed, leaving whatever
        /// was already set in place.
        /// </summary>
        public void YetkileriYenidenUygula()
        {
            // Shorthand for the session permission check, used for every key below.
            bool V(string k) => KullaniciSession.YetkiVarMi(k);

            void SetVis(DevExpress.XtraBars.BarItem item, bool allow)
            {
                // A button field that is still null is skipped instead of throwing, so the method
                // can run before every item exists.
                if (item == null) return;
                item.Visibility = allow ? DevExpress.XtraBars.BarItemVisibility.Always : DevExpress.XtraBars.BarItemVisibility.Never;
            }

            void SetLicHint(DevExpress.XtraBars.BarItem item, LisansOzellik oz)
            {
                if (item == null) return;
                // An empty hint means the feature is licensed; otherwise the hint names the
                // package that GerekenPaket maps the feature to. This check passes false and null,
                // unlike the click handlers, which pass true and the form.
                item.Hint = LisansManager.OzellikIzinliMi(oz, false, null) ? string.Empty : "🔒 Bu özellik için " + LisansPolitikasi.PaketAdiGetir(LisansPolitikasi.GerekenPaket(oz)) + " gereklidir.";
            }

            try
            {
                // Başlık yetki bilgisiyle ve aktif paket adıyla güncellenir
                string gosterilecekYetki = KullaniciSession.DetayModel?.RolAdi;
                // A role name from the detail model is preferred; when it is null, empty or
                // whitespace, the raw Yetkiler value is shown instead.
                if (string.IsNullOrWhiteSpace(gosterilecekYetki))
                {
                    gosterilecekYetki = KullaniciSession.Yetkiler;
                }

                string aktifPaket = LisansManager.AktifPaketAdiGetir();
                this.Text = $"VELRELOR Veresiye Takip | Paket: {aktifPaket} | Aktif Kullanıcı: {KullaniciSession.AdSoyad} ({gosterilecekYetki})";

                if (bsiKullanici != null)
                    bsiKullanici.Caption = $"Kullanıcı: {KullaniciSession.AdSoyad} ({gosterilecekYetki})";

                if (bsiTelif != null)
                    bsiTelif.Caption = $"© 2026 VELRELOR v1.4 | Paket: {aktifPaket}";

                // Butonların yetki görünürlük ayarları (Isim bazından eşleştirilerek)
                SetVis(btnRibbonHizliSatis, V("ofis.hizliSatis"));
                SetVis(btnCariYonetimi, V("ofis.cariGor"));
                SetVis(btnKasaYonetimi, V("ofis.kasaGor"));
                SetVis(btnCekYonetimi, V("ofis.cekSenetGor"));
                SetVis(btnSenetYonetimi, V("ofis.cekSenetGor"));

                SetVis(btnStokYonetimi, V("ofis.stokGor"));
                SetVis(btnDepoYonetimi, V("ofis.depoGor"));
                // Either viewing or adding receipts is enough to show the receipt button.
                SetVis(btnFisIslemleri, V("ofis.fisGor") || V("ofis.fisEkle"));
                SetVis(btnBarkodEtiket, V("ofis.stokFiyat"));

                SetVis(btnEIslemler, V("ofis.eIslemler"));

                SetVis(btnDashboard, V("ofis.dashboard"));
                SetVis(btnGunSonuZRaporu, V("ofis.gunSonuZ"));
                SetVis(btnGelismisRaporlar, V("ofis.raporlarGor"));

                // True when any mobile or warehouse count/transfer key is held; it drives only the
                // visibility of ribbonPage3 below. Example: a user whose only key is
                // ofis.depoSayim gets that page and btnMobilSayimlar, but not btnBekleyenIslemler.
                bool mobilGorebilir = V("ofis.mobilSahaGor") || V("ofis.mobilBekleyenOnay") || V("ofis.mobilYukleme") || V("ofis.mobilSayimOnay") || V("ofis.mobilMutabakatMesaj") || V("ofis.mobilAyarlar") || V("ofis.depoSayim") || V("ofis.depoTransfer");
                // ofis.mobilSahaGor works as a catch-all for the field-operation buttons, but the
                // connection, settings and settings-shortcut buttons require ofis.mobilAyarlar,
                // and the parameter shortcut also accepts ofis.sistemAyarlari.
                SetVis(btnBekleyenIslemler, V("ofis.mobilBekleyenOnay") || V("ofis.mobilSahaGor"));
                SetVis(btnHariciTeklifler, V("ofis.mobilBekleyenOnay") || V("ofis.mobilSahaGor"));
                SetVis(btnTeslimEdilenler, V("ofis.mobilYukleme") || V("ofis.mobilSahaGor"));
                SetVis(btnYuklemeNoktasi, V("ofis.mobilYukleme") || V("ofis.mobilSahaGor"));

                SetVis(btnMobilSayimlar, V("ofis.mobilSayimOnay") || V("ofis.depoSayim") || V("ofis.mobilSahaGor"));
                SetVis(_btnMobilTransferler, V("ofis.mobilSayimOnay") || V("ofis.depoTransfer") || V("ofis.mobilSahaGor"));
                SetVis(_btnPlasiyerMutabakat, V("ofis.mobilMutabakatMesaj") || V("ofis.mobilSahaGor"));
                SetVis(_btnMobilDuyuru, V("ofis.mobilMutabakatMesaj") || V("ofis.mobilSahaGor"));
                SetVis(_btnMobilBaglanti, V("ofis.mobilAyarlar"));
                SetVis(_btnMobilAyarlarKisayol, V("ofis.mobilAyarlar"));
                SetVis(_btnMobilParametreKisayol, V("ofis.sistemAyarlari") || V("ofis.mobilAyarlar"));

                SetVis(btnFirmaBilgileri, V("ofis.sistemAyarlari"));
                SetVis(btnParametreAyarlari, V("ofis.sistemAyarlari"));
                SetVis(btnYedekle, V("ofis.yedekle"));
                SetVis(btnLoglar, V("ofis.sistemAyarlari"));
                SetVis(btnSqlScript, V("ofis.sistemAyarlari"));
                // The merge and bulk-open buttons accept either the matching delete or add key or
                // the general system-settings key; the bulk-open click handlers below test the
                // same pair.
                SetVis(btnStokBirlestir, V("ofis.stokSil") || V("ofis.sistemAyarlari"));
                SetVis(btnCariBirlestir, V("ofis.cariSil") || V("ofis.sistemAyarlari"));
                SetVis(_btnTopluCariAc, V("ofis.cariEkle") || V("ofis.sistemAyarlari"));
                SetVis(_btnTopluStokAc, V("ofis.stokEkle") || V("ofis.sistemAyarlari"));

                SetVis(btnAyarlar, V("ofis.kullaniciYonetimi"));
                SetVis(btnFisTasarimlari, V("ofis.sistemAyarlari"));
                SetVis(btnBarkodTasarimlari, V("ofis.sistemAyarlari"));
                SetVis(btnEEntegrasyonAyarlari, V("ofis.eIslemler") || V("ofis.sistemAyarlari"));
                SetVis(btnMobilAyarlar, V("ofis.mobilAyarlar"));
                SetVis(btnAIAyarlari, V("ofis.sistemAyarlari"));
                SetVis(btnAIAssistan, V("ofis.aiAsistan"));

                // Butonlardaki lisans hint'leri
                SetLicHint(btnCariYonetimi, LisansOzellik.CariTemel);
                // A button can be visible and still carry a lock hint when the user has the
                // permission but the package lacks the feature.
                SetLicHint(btnYedekle, LisansOzellik.Yedekleme);
                SetLicHint(btnRibbonHizliSatis, LisansOzellik.HizliSatisVeZ);
                SetLicHint(btnGunSonuZRaporu, LisansOzellik.HizliSatisVeZ);
                SetLicHint(btnKasaYonetimi, LisansOzellik.KasaYonetimi);
                SetLicHint(btnCekYonetimi, LisansOzellik.CekVeSenet);
                SetLicHint(btnSenetYonetimi, LisansOzellik.CekVeSenet);
                SetLicHint(btnStokYonetimi, LisansOzellik.StokVeFis);
                SetLicHint(btnDepoYonetimi, LisansOzellik.StokVeFis);
                SetLicHint(btnFisIslemleri, LisansOzellik.StokVeFis);
                SetLicHint(btnFisTasarimlari, LisansOzellik.StokVeFis);
                SetLicHint(btnBarkodEtiket, LisansOzellik.BarkodEtiket);
                SetLicHint(btnBarkodTasarimlari, LisansOzellik.BarkodEtiket);
                SetLicHint(btnDashboard, LisansOzellik.Dashboard);
                SetLicHint(btnGelismisRaporlar, LisansOzellik.VeriAmbariRapor);
                SetLicHint(btnStokBirlestir, LisansOzellik.StokCariBirlestir);
                SetLicHint(btnCariBirlestir, LisansOzellik.StokCariBirlestir);
                SetLicHint(btnLoglar, LisansOzellik.SistemLoglari);
                SetLicHint(btnEIslemler, LisansOzellik.EBelge);
                SetLicHint(btnEEntegrasyonAyarlari, LisansOzellik.EBelge);
                SetLicHint(btnSqlScript, LisansOzellik.SqlScript);
                SetLicHint(btnAIAssistan, LisansOzellik.MasauastuAiVePatronZ);
                SetLicHint(btnAIAyarlari, LisansOzellik.MasauastuAiVePatronZ);

                // Every mobile button shares the MobilSaha license, which is also the license the
                // mobile click handlers check.
                SetLicHint(btnBekleyenIslemler, LisansOzellik.MobilSaha);
                SetLicHint(btnHariciTeklifler, LisansOzellik.MobilSaha);
                SetLicHint(btnTeslimEdilenler, LisansOzellik.MobilSaha);
                SetLicHint(btnYuklemeNoktasi, LisansOzellik.MobilSaha);
                SetLicHint(btnMobilSayimlar, LisansOzellik.MobilSaha);
                SetLicHint(_btnMobilTransferler, LisansOzellik.MobilSaha);
                SetLicHint(_btnPlasiyerMutabakat, LisansOzellik.MobilSaha);
                SetLicHint(_btnMobilDuyuru, LisansOzellik.MobilSaha);
                SetLicHint(_btnMobilBaglanti, LisansOzellik.MobilSaha);
                SetLicHint(_btnMobilAyarlarKisayol, LisansOzellik.MobilSaha);
                SetLicHint(_btnMobilParametreKisayol, LisansOzellik.MobilSaha);
                SetLicHint(btnMobilAyarlar, LisansOzellik.MobilSaha);

                // Ribbon sayfalarının görünürlüklerinin de yetkiye göre gösterilmesi/gizlenmesi sağlanır:
                if (ribbonPage2 != null)
                    ribbonPage2.Visible = V("ofis.raporlarGor");
                // The mobile page uses the combined mobilGorebilir flag, so any single mobile or
                // warehouse key keeps it visible.
                if (ribbonPage3 != null)
                    ribbonPage3.Visible = mobilGorebilir;
                if (ribbonPage4 != null)
                {
                    // Sistem yönetimi sekmesini, temaları barındırdığı için (groupTemalar varsa) göstermek uygundur:
                    bool raporVeAyarYetkisi = V("ofis.sistemAyarlari") || V("ofis.yedekle") || V("ofis.kullaniciYonetimi") || V("ofis.mobilAyarlar") || V("ofis.aiAsistan") || V("ofis.eIslemler") || V("ofis.stokSil") || V("ofis.cariSil");
                    // When groupTemalar exists the page stays visible whatever the permissions
                    // are, so the permission flag matters only when that group is null.
                    ribbonPage4.Visible = raporVeAyarYetkisi || groupTemalar != null;
                }

                if (_aiDockPanel != null)
                {
                    // The panel is only ever hidden here, never shown, so regaining the permission
                    // or license does not reopen it through this method.
                    if (!V("ofis.aiAsistan") || !LisansManager.OzellikIzinliMi(LisansOzellik.MasauastuAiVePatronZ, false, null))
                        _aiDockPanel.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
                }
            }
            catch { }
        }
        // =================================================================
        // YENİ BUTON OLUŞTURMA / BULMA (NİHAİ & GÜVENLİ)
        // =================================================================
        private BarButtonItem AddOrUpdateRibbonCommand(ref BarButtonItem field, string name, int id, string caption, string svg1, string svg2, DevExpress.Utils.Svg.SvgImage fallbackImg = null)
        {
            // Lookup order is the cached field first, then any ribbon item with the same Name, so
            // a button made by the designer or by an earlier call is reused instead of duplicated.
            // The ref parameter stores the result back into the caller's field.
            if (field == null)
            {
                field = ribbon.Items.OfType<BarButtonItem>().FirstOrDefault(i => i.Name == name);
            }

            if (field == null)
            {
                // New items get the given name and id and are added to ribbon.Items; the id is
                // used as given, with no check against existing items.
                field = new BarButtonItem(ribbon.Manager, caption)
                {
                    Name = name,
                    Id = id,
                    RibbonStyle = RibbonItemStyles.All
                };
                
                // The image is the first non-null value among fallbackImg, the svg1 lookup and the
                // svg2 lookup.
                field.ImageOptions.SvgImage = fallbackImg ?? MenuIconHelper.GetSvgImage(svg1) ?? MenuIconHelper.GetSvgImage(svg2);
                ribbon.Items.Add(field);
            }
            else
            {
                // An existing item keeps its image, id and style; only the caption is refreshed.
                field.Caption = caption;
            }

            return field;
        }

        private void BtnMobilTransferler_ItemClick(object s, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The checks short-circuit: either direct key lets the user through without a prompt,
            // and UyariGosterIfYok for ofis.mobilSayimOnay is consulted last, its false result
            // ending the handler. These three keys are the same ones that make the button visible.
            if (!KullaniciSession.YetkiVarMi("ofis.depoTransfer") && !KullaniciSession.YetkiVarMi("ofis.mobilSahaGor") && !YetkiSistemi.UyariGosterIfYok("ofis.mobilSayimOnay", "Mobil Depo Transferleri")) return;
            // The license is checked only after permission passes, with true and the form, unlike
            // the hint check in YetkileriYenidenUygula.
            if (!LisansManager.OzellikIzinliMi(LisansOzellik.MobilSaha, true, this)) return;
            OpenFormInTab(new frmMobilTransferListesi());
        }

        private void BtnPlasiyerMutabakat_ItemClick(object s, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // ofis.mobilSahaGor passes directly; otherwise ofis.mobilMutabakatMesaj is tested
            // through UyariGosterIfYok, matching the button's visibility rule.
            if (!KullaniciSession.YetkiVarMi("ofis.mobilSahaGor") && !YetkiSistemi.UyariGosterIfYok("ofis.mobilMutabakatMesaj", "Plasiyer Günlük Mutabakat")) return;
            if (!LisansManager.OzellikIzinliMi(LisansOzellik.MobilSaha, true, this)) return;
            OpenFormInTab(new frmPlasiyerMutabakat());
        }

        private void BtnMobilDuyuru_ItemClick(object s, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Same gate as the reconciliation command: ofis.mobilSahaGor or
            // ofis.mobilMutabakatMesaj.
            if (!KullaniciSession.YetkiVarMi("ofis.mobilSahaGor") && !YetkiSistemi.UyariGosterIfYok("ofis.mobilMutabakatMesaj", "Sahaya Mesaj & Görev")) return;
            if (!LisansManager.OzellikIzinliMi(LisansOzellik.MobilSaha, true, this)) return;
            OpenFormInTab(new frmMobilDuyuruYonetimi());
        }

        private void BtnMobilBaglanti_ItemClick(object s, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Only ofis.mobilAyarlar opens the device list; ofis.mobilSahaGor alone does not.
            if (!YetkiSistemi.UyariGosterIfYok("ofis.mobilAyarlar", "Bağlı Mobil Cihazlar")) return;
            if (!LisansManager.OzellikIzinliMi(LisansOzellik.MobilSaha, true, this)) return;
            OpenFormInTab(new frmMobilBaglantiDurumu());
        }

        private void BtnMobilParametreKisayol_ItemClick(object s, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (!KullaniciSession.YetkiVarMi("ofis.sistemAyarlari") && !KullaniciSession.YetkiVarMi("ofis.mobilAyarlar"))
            {
                // Reaching here means neither key is held, so the call's result is not needed; the
                // handler returns either way once it has run.
                YetkiSistemi.UyariGosterIfYok("ofis.mobilAyarlar", "Saha Parametreleri");
                return;
            }
            if (!LisansManager.OzellikIzinliMi(LisansOzellik.MobilSaha, true, this)) return;
            // The general parameter form is opened here, gated on the MobilSaha license.
            OpenFormInTab(new frmParametreAyarlari());
        }

        private bool MobilTransferlerLinkiMi(DevExpress.XtraBars.BarItemLink l)
        {
            // Compares by reference, so only links pointing at this exact button instance match.
            return l.Item == _btnMobilTransferler;
        }

        private void BtnTopluCariAc_ItemClick(object s, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // A user with ofis.cariEkle passes directly; otherwise ofis.sistemAyarlari is tested
            // through UyariGosterIfYok.
            if (!KullaniciSession.YetkiVarMi("ofis.cariEkle") && !YetkiSistemi.UyariGosterIfYok("ofis.sistemAyarlari", "Toplu Cari Açma"))
            {
                return;
            }
            // Gated on CariTemel, the same license whose hint is set on the customer management
            // button.
            if (!LisansManager.OzellikIzinliMi(LisansOzellik.CariTemel, true, this)) return;
            OpenFormInTab(new frmTopluCariAc());
        }

        private void BtnTopluStokAc_ItemClick(object s, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (!KullaniciSession.YetkiVarMi("ofis.stokEkle") && !YetkiSistemi.UyariGosterIfYok("ofis.sistemAyarlari", "Toplu Stok Kartı Açma"))
            {
                return;
            }
            // Gated on StokVeFis, the license whose hint is set on the stock, warehouse and
            // receipt buttons.
            if (!LisansManager.OzellikIzinliMi(LisansOzellik.StokVeFis, true, this)) return;
            OpenFormInTab(new frmTopluStokAc());
        }
    }
}
