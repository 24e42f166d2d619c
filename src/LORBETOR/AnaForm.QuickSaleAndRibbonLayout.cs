/*
 * Opens the quick-sale screen from a ribbon button or the F10 key, adds mobile-field and bulk
 * card-opening commands to the ribbon, and keeps the ribbon's pages and groups in a fixed shape
 * and order. MobilSahaMenuleriniKur creates each command once into its own field, attaches its
 * click handler only on that first creation, and links it into a group through EnsureGroupLink.
 * EnforceRibbonStructure renames the core pages, relinks the same button fields, removes stray,
 * empty and duplicate pages and groups, and rebuilds the page order when it has drifted. The two
 * methods share the button fields, _groupMobilTakip and the _mobilMenulerKuruldu flag.
 * EnforceRibbonStructure skips any button or group field that is still null, so mobile commands
 * appear there only after MobilSahaMenuleriniKur has filled those fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.IO.Ports;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Krypton.Toolkit;

namespace LORBETOR._4
{
    public partial class AnaForm : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        /// <summary>
        /// Routes the ribbon click through OpenHizliSatis so the button and the F10 key pass the
        /// same permission and license checks.
        /// </summary>
        private void btnRibbonHizliSatis_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            OpenHizliSatis();
        }

        /// <summary>
        /// Checks the permission, then the license, and opens the screen only if both pass. Each
        /// successful call creates a new frmHizliSatis instance in a tab and writes a log entry.
        /// </summary>
        public void OpenHizliSatis()
        {
            // Hızlı satış ekranına giriş yetkisi kontrolü
            if (!YetkiSistemi.UyariGosterIfYok("ofis.hizliSatis"))
                return;

            if (!LisansManager.OzellikIzinliMi(LisansOzellik.HizliSatisVeZ, true, this)) return;

            OpenFormInTab(new frmHizliSatis());
            // The log entry is written only after the form has been handed to OpenFormInTab, so
            // denied attempts leave no entry.
            Logger.Kaydet("Ekran Görüntüleme", "Ana Ekran", "Hızlı Satış (POS) ekranı açıldı.");
        }

        // Ana Ekrandayken klavyeden F10'a basıldığında çalışır
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // ProcessCmdKey runs for the whole form before the focused control handles the key, so
            // F10 opens quick sale even while a grid or editor has focus.
            if (keyData == Keys.F10)
            {
                OpenHizliSatis();
                return true; // Tuş işlendi, varsayılan işlemi engelle
            }
            // Every key other than F10 keeps the default handling.
            return base.ProcessCmdKey(ref msg, keyData);
        }

        // ==========================================
        // MOBİL SAHA MENÜLERİNİ RİBBONA EKLEME
        // ==========================================
        private void MobilSahaMenuleriniKur(bool forceRebuild = false)
        {
            // Reentrancy/tekrar kurulum koruması:
            // forceRebuild ile menüler belirli noktalarda yine de kurulabilir.
            if ((!forceRebuild && _mobilMenulerKuruldu) || ribbon == null || ribbonPage3 == null) return;

            // The flag is set before any button is built, so even if the try block fails partway,
            // later calls without forceRebuild do not retry. An early return for a null ribbon or
            // page leaves the flag unset, so a later call can still build the menus.
            _mobilMenulerKuruldu = true;

            // Any exception during setup ends the method silently, and buttons created up to that
            // point stay on the ribbon.
            try
            {
                // Tıklama olayları yalnızca buton ilk kez oluşturulduğunda bağlanır.

                // 1. Mobil Depo Transferleri
                bool yeniTransfer = _btnMobilTransferler == null;
                // yeniTransfer is read before this call because the field is passed by ref and may
                // be filled here. Attaching the handler only when the field was null keeps
                // repeated or forced rebuilds from stacking duplicate click handlers.
                AddOrUpdateRibbonCommand(
                    ref _btnMobilTransferler,
                    "btnMobilTransferler",
                    1011,
                    "Mobil Depo Transferleri",
                    "actions/convert",
                    "actions/refresh",
                    null);
                if (yeniTransfer)
                {
                    _btnMobilTransferler.ItemClick += (s, e) =>
                    {
                        // The screen opens for users with either ofis.depoTransfer or
                        // ofis.mobilSahaGor. Only when both are missing is ofis.mobilSayimOnay
                        // checked through UyariGosterIfYok, which also decides the result. For
                        // example, a user holding only mobilSayimOnay gets through.
                        if (!KullaniciSession.YetkiVarMi("ofis.depoTransfer") && !KullaniciSession.YetkiVarMi("ofis.mobilSahaGor") && !YetkiSistemi.UyariGosterIfYok("ofis.mobilSayimOnay", "Mobil Depo Transferleri"))
                            return;

                        // The MobilSaha license is checked only after permission passes, so an
                        // unauthorized user never reaches the license prompt.
                        if (!LisansManager.OzellikIzinliMi(LisansOzellik.MobilSaha, true, this)) return;
                        OpenFormInTab(new frmMobilTransferListesi());
                    };
                }

                // 2. Plasiyer Günlük Mutabakat
                bool yeniMutabakat = _btnPlasiyerMutabakat == null;
                AddOrUpdateRibbonCommand(
                    ref _btnPlasiyerMutabakat,
                    "btnPlasiyerMutabakat",
                    1012,
                    "Plasiyer Günlük Mutabakat",
                    "business/cash",
                    "reports/report",
                    null);
                if (yeniMutabakat)
                {
                    _btnPlasiyerMutabakat.ItemClick += (s, e) =>
                    {
                        // ofis.mobilSahaGor passes directly. Otherwise ofis.mobilMutabakatMesaj
                        // decides through UyariGosterIfYok.
                        if (!KullaniciSession.YetkiVarMi("ofis.mobilSahaGor") && !YetkiSistemi.UyariGosterIfYok("ofis.mobilMutabakatMesaj", "Plasiyer Günlük Mutabakat"))
                            return;

                        if (!LisansManager.OzellikIzinliMi(LisansOzellik.MobilSaha, true, this)) return;
                        OpenFormInTab(new frmPlasiyerMutabakat());
                    };
                }

                // 3. Sahaya Mesaj & Ziyaret Görevi
                bool yeniDuyuru = _btnMobilDuyuru == null;
                AddOrUpdateRibbonCommand(
                    ref _btnMobilDuyuru,
                    "btnMobilDuyuru",
                    1013,
                    "Sahaya Mesaj & Ziyaret Görevi",
                    "mail/mail",
                    "actions/edit",
                    null);
                if (yeniDuyuru)
                {
                    _btnMobilDuyuru.ItemClick += (s, e) =>
                    {
                        // Uses the same permission pair as the reconciliation button, with its own
                        // caption for the warning.
                        if (!KullaniciSession.YetkiVarMi("ofis.mobilSahaGor") && !YetkiSistemi.UyariGosterIfYok("ofis.mobilMutabakatMesaj", "Sahaya Mesaj & Görev"))
                            return;

                        if (!LisansManager.OzellikIzinliMi(LisansOzellik.MobilSaha, true, this)) return;
                        OpenFormInTab(new frmMobilDuyuruYonetimi());
                    };
                }

                // 4. Bağlı Cihazlar & Oturumlar
                bool yeniBaglanti = _btnMobilBaglanti == null;
                AddOrUpdateRibbonCommand(
                    ref _btnMobilBaglanti,
                    "btnMobilBaglanti",
                    1014,
                    "Bağlı Cihazlar & Oturumlar",
                    "people/user",
                    "actions/info",
                    null);
                if (yeniBaglanti)
                {
                    _btnMobilBaglanti.ItemClick += (s, e) =>
                    {
                        // Only ofis.mobilAyarlar grants access here. ofis.mobilSahaGor alone is
                        // not enough.
                        if (!YetkiSistemi.UyariGosterIfYok("ofis.mobilAyarlar", "Bağlı Mobil Cihazlar"))
                            return;

                        if (!LisansManager.OzellikIzinliMi(LisansOzellik.MobilSaha, true, this)) return;
                        OpenFormInTab(new frmMobilBaglantiDurumu());
                    };
                }

                // 5. Mobil VDS Ayarları
                bool yeniAyarlarKisayol = _btnMobilAyarlarKisayol == null;
                AddOrUpdateRibbonCommand(
                    ref _btnMobilAyarlarKisayol,
                    "btnMobilAyarlarKisayol",
                    1015,
                    "Mobil VDS Ayarları",
                    "technology/gears",
                    "actions/editoptions",
                    btnMobilAyarlar?.ImageOptions?.SvgImage);
                if (yeniAyarlarKisayol)
                {
                    // Reuses the existing btnMobilAyarlar handler, so the shortcut behaves exactly
                    // like that button. Its fallback image is also taken from that button.
                    _btnMobilAyarlarKisayol.ItemClick += btnMobilAyarlar_ItemClick;
                }

                // 6. Saha & Yazıcı Parametreleri
                bool yeniParametreKisayol = _btnMobilParametreKisayol == null;
                AddOrUpdateRibbonCommand(
                    ref _btnMobilParametreKisayol,
                    "btnMobilParametreKisayol",
                    1016,
                    "Saha & Yazıcı Parametreleri",
                    "actions/editoptions",
                    "technology/gears",
                    btnParametreAyarlari?.ImageOptions?.SvgImage);
                if (yeniParametreKisayol)
                {
                    _btnMobilParametreKisayol.ItemClick += (s, e) =>
                    {
                        // Either ofis.sistemAyarlari or ofis.mobilAyarlar is enough. When both are
                        // missing, the warning is shown and the method returns whatever the
                        // warning returns. For example, a user with only sistemAyarlari passes.
                        if (!KullaniciSession.YetkiVarMi("ofis.sistemAyarlari") && !KullaniciSession.YetkiVarMi("ofis.mobilAyarlar"))
                        {
                            YetkiSistemi.UyariGosterIfYok("ofis.mobilAyarlar", "Saha Parametreleri");
                            return;
                        }
                        if (!LisansManager.OzellikIzinliMi(LisansOzellik.MobilSaha, true, this)) return;
                        OpenFormInTab(new frmParametreAyarlari());
                    };
                }

                // Mobil Depo Transferleri, Mobil Saha İşlemleri grubunda yer alır.
                if (ribbonPageGroup5 != null && !ribbonPageGroup5.ItemLinks.Any(l => l.Item == _btnMobilTransferler))
                    ribbonPageGroup5.ItemLinks.Add(_btnMobilTransferler);

                // Saha takip komutları kendi grubunda toplanır; grup yoksa oluşturulur.
                if (_groupMobilTakip == null) _groupMobilTakip = ribbonPage3.Groups.OfType<DevExpress.XtraBars.Ribbon.RibbonPageGroup>().FirstOrDefault(g => g.Name == "groupMobilTakipVeBaglanti") ?? new DevExpress.XtraBars.Ribbon.RibbonPageGroup("Saha Takip, Duyuru & Bağlantı") { Name = "groupMobilTakipVeBaglanti" };
                // The group is reused from the field or found by name on ribbonPage3, and a new
                // one is created only if neither exists. Its caption is reassigned on every run,
                // so a found group with a changed caption is corrected.
                _groupMobilTakip.Text = "Saha Takip, Duyuru & Bağlantı";
                // Each link is added only if that exact button is not already in the group, so
                // repeated runs never duplicate links.
                EnsureGroupLink(_groupMobilTakip, _btnPlasiyerMutabakat);
                EnsureGroupLink(_groupMobilTakip, _btnMobilDuyuru);
                EnsureGroupLink(_groupMobilTakip, _btnMobilBaglanti);
                EnsureGroupLink(_groupMobilTakip, _btnMobilAyarlarKisayol);
                EnsureGroupLink(_groupMobilTakip, _btnMobilParametreKisayol);
                // Daha önce Ana Ekrandan silinmiş olma ihtimaline karşı her kurulumda etiketi tekrar sayfaya ekle.
                if (!ribbonPage3.Groups.Contains(_groupMobilTakip))
                    ribbonPage3.Groups.Add(_groupMobilTakip);

                // Hızlı İşlemler
                bool yeniTopluCari = _btnTopluCariAc == null;
                // The bulk customer import needs ofis.cariEkle. Without it, the
                // ofis.sistemAyarlari warning check decides, and the CariTemel license is checked
                // after that.
                AddOrUpdateRibbonCommand(
                    ref _btnTopluCariAc,
                    "btnTopluCariAc",
                    1017,
                    "Toplu Cari Aç (Excel)",
                    "people/customer",
                    "actions/add",
                    btnCariYonetimi?.ImageOptions?.SvgImage);
                if (yeniTopluCari)
                {
                    _btnTopluCariAc.ItemClick += (s, e) =>
                    {
                        if (!KullaniciSession.YetkiVarMi("ofis.cariEkle") && !YetkiSistemi.UyariGosterIfYok("ofis.sistemAyarlari", "Toplu Cari Açma"))
                            return;

                        if (!LisansManager.OzellikIzinliMi(LisansOzellik.CariTemel, true, this)) return;
                        OpenFormInTab(new frmTopluCariAc());
                    };
                }

                // The bulk stock import follows the same pattern with ofis.stokEkle and the
                // StokVeFis license.
                bool yeniTopluStok = _btnTopluStokAc == null;
                // It falls back to the stock management button's image, as the customer command
                // falls back to the customer management image.
                AddOrUpdateRibbonCommand(
                    ref _btnTopluStokAc,
                    "btnTopluStokAc",
                    1018,
                    "Toplu Stok Aç (Excel)",
                    "business/product",
                    "actions/add",
                    btnStokYonetimi?.ImageOptions?.SvgImage);
                if (yeniTopluStok)
                {
                    _btnTopluStokAc.ItemClick += (s, e) =>
                    {
                        if (!KullaniciSession.YetkiVarMi("ofis.stokEkle") && !YetkiSistemi.UyariGosterIfYok("ofis.sistemAyarlari", "Toplu Stok Kartı Açma"))
                            return;

                        if (!LisansManager.OzellikIzinliMi(LisansOzellik.StokVeFis, true, this)) return;
                        OpenFormInTab(new frmTopluStokAc());
                    };
                }

                // Toplu Kart Aç kısayolları Sistem grubunda yer alır.
                if (groupSistem != null)
                {
                    // These shortcuts are linked only when groupSistem exists.
                    // EnforceRibbonStructure relinks them the same way.
                    EnsureGroupLink(groupSistem, _btnTopluCariAc);
                    EnsureGroupLink(groupSistem, _btnTopluStokAc);
                }
            }
            catch { }
        }
        // ==========================================
        // MOBİL SAHA MENÜ HELPER METODLARI
        // ==========================================
        /// <summary>
        /// Butonun gruba bağlı olduğundan emin olur; bağlı değilse (örneğin daha önce silinmişse) yeniden ekler.
        /// </summary>
        private static void EnsureGroupLink(DevExpress.XtraBars.Ribbon.RibbonPageGroup group, DevExpress.XtraBars.BarItem item)
        {
            // A null group or item is ignored, which lets callers pass button fields that have not
            // been created yet.
            if (group == null || item == null) return;
            // Links are matched by BarItem identity, not by caption or name, so a different item
            // with the same text would still be added.
            if (!group.ItemLinks.Any(l => l.Item == item))
                group.ItemLinks.Add(item);
        }

        /// <summary>
        /// Ribbon yapısını her yeniden yüklemede aynı sırada tutar.
        /// resetOrder=true iken Genel Modüller > Mobil Saha Yönetimi > Veri Ambarı > Sistem Ve Ayarlar > Hakkında sırası zorlanır.
        /// Boş, mükerrer ve eski grupları kaldırır.
        /// </summary>
        public void EnforceRibbonStructure(bool resetOrder = false)
        {
            // Without a ribbon there is nothing to arrange.
            if (ribbon == null) return;

            // The flag stays true while pages are removed, cleared and re-added. The finally block
            // resets it even after a swallowed exception.
            _suppressRibbonPageChanged = true;
            try
            {
                // The order of this array defines the final page order. Null pages are dropped, so
                // they also drop out of the order comparison.
                var corePages = new[] { pageModuller, ribbonPage3, ribbonPage2, ribbonPage4, ribbonPage1 }
                    .Where(p => p != null)
                    .ToList();

                // Eski/istenmeyen sayfa isimlerini ve boş sayfaları temizle.
                var unwantedPageNames = new[] { "pageModuller", "ribbonPage3", "ribbonPage2", "ribbonPage4", "ribbonPage1" };
                // The page list is snapshotted with ToList so that pages can be removed while
                // looping. A non-core page is removed if it reuses a core name, is captioned Veri
                // Ambarı or New Tab, or has no groups. For example, a second page object named
                // ribbonPage2 is removed.
                foreach (DevExpress.XtraBars.Ribbon.RibbonPage p in ribbon.Pages.Cast<DevExpress.XtraBars.Ribbon.RibbonPage>().ToList())
                {
                    if (corePages.Contains(p)) continue;
                    if (unwantedPageNames.Contains(p.Name, StringComparer.OrdinalIgnoreCase) ||
                        string.Equals(p.Text, "Veri Ambarı", StringComparison.OrdinalIgnoreCase) ||
                        string.Equals(p.Text, "New Tab", StringComparison.OrdinalIgnoreCase) ||
                        p.Groups.Count == 0)
                    {
                        ribbon.Pages.Remove(p);
                    }
                }

                // Genel sayfa isimlerini sabitle.
                if (pageModuller != null) { pageModuller.Name = "pageModuller"; pageModuller.Text = "Genel Modüller"; }
                // Names are reset along with captions, because later checks such as the
                // unwanted-name list rely on them.
                if (ribbonPage3 != null) { ribbonPage3.Name = "ribbonPage3"; ribbonPage3.Text = "Mobil Saha Yönetimi"; }
                if (ribbonPage2 != null) { ribbonPage2.Name = "ribbonPage2"; ribbonPage2.Text = "Veri Ambarı"; }
                if (ribbonPage4 != null) { ribbonPage4.Name = "ribbonPage4"; ribbonPage4.Text = "Sistem Ve Ayarlar"; }
                if (ribbonPage1 != null) { ribbonPage1.Name = "ribbonPage1"; ribbonPage1.Text = "Hakkında"; }

                // Veri Ambarı > Raporlar grubunu sabitle.
                if (ribbonPageGroup4 != null)
                {
                    // ribbonPageGroup4 is detached from every page except ribbonPage2 and then
                    // re-added there, so it ends up on exactly that page.
                    foreach (var p in ribbon.Pages.Cast<DevExpress.XtraBars.Ribbon.RibbonPage>())
                    {
                        if (p != ribbonPage2 && p.Groups.Contains(ribbonPageGroup4))
                            p.Groups.Remove(ribbonPageGroup4);
                    }
                    ribbonPageGroup4.Name = "ribbonPageGroup4";
                    ribbonPageGroup4.Text = "Veri Ambarı Raporları";
                    // Guarantees that the advanced reports button is linked in the reports group.
                    EnsureGroupLink(ribbonPageGroup4, btnGelismisRaporlar);
                    if (ribbonPage2 != null && !ribbonPage2.Groups.Contains(ribbonPageGroup4))
                        ribbonPage2.Groups.Add(ribbonPageGroup4);
                }

                // Mobil Saha Yönetimi > Mobil Saha İşlemleri grubunu sabitle ve öne al.
                if (ribbonPage3 != null)
                {
                    // Relinks the standard mobile buttons plus _btnMobilTransferler. A missing
                    // group is inserted at index 0 so it becomes the first group on the page.
                    if (ribbonPageGroup5 != null)
                    {
                        ribbonPageGroup5.Name = "ribbonPageGroup5";
                        ribbonPageGroup5.Text = "Mobil Saha İşlemleri";
                        EnsureGroupLink(ribbonPageGroup5, btnBekleyenIslemler);
                        EnsureGroupLink(ribbonPageGroup5, btnHariciTeklifler);
                        EnsureGroupLink(ribbonPageGroup5, btnTeslimEdilenler);
                        EnsureGroupLink(ribbonPageGroup5, btnYuklemeNoktasi);
                        EnsureGroupLink(ribbonPageGroup5, btnMobilSayimlar);
                        EnsureGroupLink(ribbonPageGroup5, _btnMobilTransferler);
                        if (!ribbonPage3.Groups.Contains(ribbonPageGroup5)) ribbonPage3.Groups.Insert(0, ribbonPageGroup5);
                    }

                    // Özelleştir ekranından / Ribbon Ayarları'ndan sonradan oluşturulmuş "(Custom)" grupları,
                    // boş grupları ve eski saha takip gruplarını Mobil Saha Yönetimi sayfasından kaldır.
                    foreach (var g in ribbonPage3.Groups.Cast<DevExpress.XtraBars.Ribbon.RibbonPageGroup>().ToList())
                    {
                        // The two managed groups are kept. Any other group is removed if it is
                        // empty, has (Custom) in its caption, or uses the old tracking name or
                        // caption. This also removes a duplicate group object named
                        // groupMobilTakipVeBaglanti.
                        if (g == ribbonPageGroup5 || g == _groupMobilTakip) continue;
                        bool hasItems = g.ItemLinks.Count > 0;
                        bool isCustom = (g.Text ?? string.Empty).Contains("(Custom)", StringComparison.OrdinalIgnoreCase);
                        bool isLegacyMobil = g.Name == "groupMobilTakipVeBaglanti" || (g.Text ?? string.Empty).Contains("Saha Takip", StringComparison.OrdinalIgnoreCase);
                        if (!hasItems || isCustom || isLegacyMobil)
                            ribbonPage3.Groups.Remove(g);
                    }

                    // Re-added at the end of the page if a cleanup removed it.
                    if (_groupMobilTakip != null)
                    {
                        _groupMobilTakip.Name = "groupMobilTakipVeBaglanti";
                        _groupMobilTakip.Text = "Saha Takip, Duyuru & Bağlantı";
                        EnsureGroupLink(_groupMobilTakip, _btnPlasiyerMutabakat);
                        EnsureGroupLink(_groupMobilTakip, _btnMobilDuyuru);
                        EnsureGroupLink(_groupMobilTakip, _btnMobilBaglanti);
                        EnsureGroupLink(_groupMobilTakip, _btnMobilAyarlarKisayol);
                        EnsureGroupLink(_groupMobilTakip, _btnMobilParametreKisayol);
                        if (!ribbonPage3.Groups.Contains(_groupMobilTakip)) ribbonPage3.Groups.Add(_groupMobilTakip);
                    }
                }

                // Toplu Kart Aç kısayolları Ana Ekran > Sistem ve Ayarlar içinde kalsın.
                if (groupSistem != null)
                {
                    // Keeps the bulk-open shortcuts in groupSistem, in case a customization moved
                    // or removed their links.
                    EnsureGroupLink(groupSistem, _btnTopluCariAc);
                    EnsureGroupLink(groupSistem, _btnTopluStokAc);
                }

                // Boş grupları ve aynı isimle mükerrer bırakılmış grupları tüm sayfalardan temizle.
                var seenGroupNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                // Empty groups are removed first, so an empty duplicate never claims a name.
                // ribbonPageGroup4 is kept even when empty.
                foreach (DevExpress.XtraBars.Ribbon.RibbonPage p in ribbon.Pages.Cast<DevExpress.XtraBars.Ribbon.RibbonPage>())
                {
                    foreach (DevExpress.XtraBars.Ribbon.RibbonPageGroup g in p.Groups.Cast<DevExpress.XtraBars.Ribbon.RibbonPageGroup>().ToList())
                    {
                        if (g.ItemLinks.Count == 0 && g != ribbonPageGroup4)
                        {
                            p.Groups.Remove(g);
                            continue;
                        }
                        // HashSet.Add returns false for a repeated name, so the first group with a
                        // name survives and later ones are removed unless protected. Protected
                        // groups still record their name. If an unprotected group comes first, it
                        // is kept. Groups with blank names are never deduplicated.
                        if (!string.IsNullOrWhiteSpace(g.Name) && !seenGroupNames.Add(g.Name) &&
                            g != _groupMobilTakip && g != ribbonPageGroup4 && g != ribbonPageGroup5)
                        {
                            // Aynı isimli ikinci gruplar genelde geçiş sırasında kalan hayalet etiketlerdir.
                            p.Groups.Remove(g);
                        }
                    }
                }

                // Sayfa sırasını yalnızca sıra bozulduysa veya resetOrder=true iken yeniden dizelim.
                var currentVisible = ribbon.Pages.Cast<DevExpress.XtraBars.Ribbon.RibbonPage>().Where(p => corePages.Contains(p)).ToList();
                // The core pages are compared in their current ribbon order against corePages. For
                // example, Hakkında sitting before Sistem Ve Ayarlar triggers a reorder. So does a
                // core page missing from the ribbon, which the reorder adds back.
                bool orderChanged = resetOrder || !currentVisible.SequenceEqual(corePages);

                if (orderChanged)
                {
                    // Non-core pages keep their relative order and are placed after all core
                    // pages.
                    var afterPages = ribbon.Pages.Cast<DevExpress.XtraBars.Ribbon.RibbonPage>().Where(p => !corePages.Contains(p)).ToList();
                    // The selection is captured before Clear, because clearing the pages drops it.
                    var selectedBefore = ribbon.SelectedPage;
                    ribbon.SuspendLayout();
                    try
                    {
                        // Rebuilding the whole collection is how the order is enforced. Layout is
                        // suspended so the ribbon is not redrawn for each add.
                        ribbon.Pages.Clear();
                        foreach (var p in corePages) ribbon.Pages.Add(p);
                        foreach (var p in afterPages) ribbon.Pages.Add(p);
                        // The previous page is restored only if it is still present and visible.
                        // Otherwise Genel Modüller is selected, and if that is null the selection
                        // is left to the ribbon.
                        if (selectedBefore != null && ribbon.Pages.Contains(selectedBefore) && selectedBefore.Visible)
                            ribbon.SelectedPage = selectedBefore;
                        else if (pageModuller != null)
                            ribbon.SelectedPage = pageModuller;
                    }
                    finally
                    {
                        // Passing false resumes layout without forcing an immediate layout pass.
                        ribbon.ResumeLayout(false);
                    }
                }
            }
            catch { }
            finally { _suppressRibbonPageChanged = false; }
        }

    }
}
