/*
 * Finds icons in the DevExpress image resource cache and puts them on popup menu items, bar
 * buttons and simple buttons, filling in missing icons just before a menu is shown. Every lookup
 * goes through GetSvg or GetPng, which try a list of resource keys in order and return the first
 * image found. ResolveIconResources maps an icon type to an SVG, a PNG and an image URI name. When
 * no type is given, GuessIconType derives one from the caption. SetIcon, SetBarIcon and
 * SetButtonIcon apply that result, and EnsureMenuIcons and EnsurePopupMenuIcons call them only for
 * items that have no icon yet. ShowMenu and ShowPopup run that pass before showing the menu.
 */
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace LORBETOR._4
{
    /// <summary>
    /// DX25 sistem menüleri için SVG ikon yardımcı sınıfı.
    /// Tüm menü itemlarına DevAV palette ikonlarını atar.
    /// </summary>
    public static class MenuIconHelper
    {
        // DevExpress SVG image cache
        private static DevExpress.Utils.Svg.SvgImage GetSvg(params string[] keys)
        {
            // All lookups share the library's default cache instance, and a null cache makes every
            // lookup return null instead of throwing.
            var cache = DevExpress.Images.ImageResourceCache.Default;
            if (cache is null) return null;
            // The keys are tried in the order given, so callers put the preferred resource first
            // and fallbacks after it; the first non-null image ends the search.
            foreach (var key in keys)
            {
                // Callers build some keys from user input, so null or empty entries are skipped
                // rather than passed to the cache.
                if (string.IsNullOrEmpty(key)) continue;
                // A key that throws is treated like a missing one, and the loop moves on to the
                // next candidate.
                try
                {
                    var img = cache.GetSvgImage(key);
                    if (img is not null) return img;
                }
                catch { }
            }
            // Null here means no key matched or all of them failed, and every caller treats it as
            // "no icon".
            return null;
        }

        /// <summary>
        /// This has the same search order and error handling as GetSvg, but it asks the cache for
        /// raster images instead of SVGs.
        /// </summary>
        private static System.Drawing.Image GetPng(params string[] keys)
        {
            var cache = DevExpress.Images.ImageResourceCache.Default;
            if (cache is null) return null;
            foreach (var key in keys)
            {
                if (string.IsNullOrEmpty(key)) continue;
                try
                {
                    var img = cache.GetImage(key);
                    if (img is not null) return img;
                }
                catch { }
            }
            return null;
        }

        /// <summary>
        /// A bare name is tried three ways; for example "save" tries "save", then
        /// "images/save.png", then "devav/actions/save.png".
        /// </summary>
        public static System.Drawing.Image GetPngImage(string key)
        {
            if (string.IsNullOrWhiteSpace(key)) return null;
            return GetPng(key, $"images/{key}.png", $"devav/actions/{key}.png");
        }

        /// <summary>
        /// The SVG is resolved with GetSvgImage and rasterized to the requested size, 32×32 unless
        /// stated. Any failure during lookup or rendering gives null.
        /// </summary>
        public static System.Drawing.Image GetSvgAsImage(string key, int width = 32, int height = 32)
        {
            try
            {
                // GetSvgImage never throws for a blank key; it returns null, which skips
                // rendering.
                var svg = GetSvgImage(key);
                if (svg is not null)
                    return DevExpress.Utils.Svg.SvgBitmap.Create(svg).Render(new System.Drawing.Size(width, height), null, DevExpress.Utils.DefaultBoolean.Default, DevExpress.Utils.DefaultBoolean.Default);
            }
            catch { }
            return null;
        }

        public static DevExpress.Utils.Svg.SvgImage GetSvgImage(string key)
        {
            // A blank key or a missing cache ends the lookup early, so the switch below is reached
            // only when the cache exists.
            if (string.IsNullOrWhiteSpace(key)) return null;
            if (DevExpress.Images.ImageResourceCache.Default is null) return null;
            // The switch below compares only the trimmed, lowercased form, so "Actions/Save " and
            // "actions/save" fall into the same case.
            string lower = key.Trim().ToLowerInvariant();
            // The raw key, its lowercased form and two path guesses are tried first. For example,
            // "actions/refresh" also tries "svgimages/actions/refresh.svg" and
            // "svgimages/icon%20builder/actions_refresh.svg".
            var direct = GetSvg(key, lower, $"svgimages/{lower}.svg", $"svgimages/icon%20builder/{lower.Replace("/", "_")}.svg");
            // The alias table below is used only when none of the direct paths resolved.
            if (direct is not null) return direct;
            // Each case lists fallback keys in preference order. An unknown name falls to the
            // default edit icon, so a non-blank key returns an image whenever that resource
            // exists.
            return lower switch
            {
                "actions/refresh" or "refresh" => GetSvg("svgimages/icon%20builder/actions_refresh.svg", "svgimages/scheduling/refresh.svg"),
                "actions/save" or "save/save" or "save" => GetSvg("svgimages/save/save.svg", "svgimages/outlook%20inspired/save.svg"),
                "actions/reset" or "reset" => GetSvg("svgimages/outlook%20inspired/reset.svg", "svgimages/spreadsheet/reset.svg"),
                "actions/edit" or "edit/edit" or "edit" => GetSvg("svgimages/icon%20builder/actions_edit.svg", "svgimages/outlook%20inspired/edit.svg"),
                "actions/delete" or "delete" => GetSvg("svgimages/icon%20builder/actions_delete.svg", "svgimages/outlook%20inspired/delete.svg"),
                "actions/clear" => GetSvg("svgimages/icon%20builder/actions_clear.svg", "svgimages/icon%20builder/actions_delete.svg"),
                "actions/remove" => GetSvg("svgimages/icon%20builder/actions_removecircled.svg", "devav/actions/remove.svg"),
                "actions/add" or "actions/new" or "add" => GetSvg("svgimages/icon%20builder/actions_add.svg", "svgimages/outlook%20inspired/new.svg"),
                "actions/print" or "print/print" => GetSvg("svgimages/print/print.svg", "svgimages/icon%20builder/actions_print.svg"),
                "actions/preview" or "print/preview" => GetSvg("svgimages/spreadsheet/printpreview.svg", "svgimages/print/print.svg"),
                "export/export" or "export/exporttoxlsx" => GetSvg("svgimages/export/exporttoxlsx.svg", "svgimages/export/export.svg"),
                "actions/close" or "actions/cancel" => GetSvg("svgimages/outlook%20inspired/cancel.svg", "svgimages/outlook%20inspired/close.svg"),
                "actions/undo" or "history/undo" or "actions/backward" or "actions/arrow2left" => GetSvg("svgimages/icon%20builder/actions_undo.svg", "svgimages/icon%20builder/actions_arrow2left.svg", "svgimages/outlook%20inspired/undo.svg"),
                "actions/apply" or "icon%20builder/security_customrule" => GetSvg("devav/actions/apply.svg", "svgimages/icon%20builder/actions_checkcircled.svg", "svgimages/icon%20builder/actions_check.svg"),
                "actions/open" or "open" => GetSvg("svgimages/outlook%20inspired/open.svg", "svgimages/icon%20builder/actions_folderopen.svg"),
                "find/find" or "actions/search" => GetSvg("svgimages/icon%20builder/actions_find.svg"),
                "actions/filter" => GetSvg("svgimages/icon%20builder/actions_filter.svg", "svgimages/dashboards/singlemasterfilter.svg"),
                "edit/copy" => GetSvg("svgimages/icon%20builder/actions_copy.svg", "svgimages/outlook%20inspired/copy.svg"),
                "actions/send" or "mail/send" => GetSvg("svgimages/icon%20builder/actions_send.svg"),
                "actions/forward" or "navigation" => GetSvg("svgimages/icon%20builder/actions_arrow2right.svg", "svgimages/scheduling/forward.svg"),
                "actions/download" or "actions/arrow2down" or "download" => GetSvg("svgimages/icon%20builder/actions_arrow2down.svg", "svgimages/icon%20builder/actions_download.svg"),
                "actions/arrow2up" => GetSvg("svgimages/icon%20builder/actions_arrow2up.svg"),
                "actions/recurrence" => GetSvg("svgimages/scheduling/recurrence.svg", "svgimages/icon%20builder/actions_reload.svg"),
                "actions/home" or "business/home" => GetSvg("svgimages/icon%20builder/actions_home.svg"),
                "barcode/barcode" => GetSvg("svgimages/icon%20builder/shopping_barcode.svg", "svgimages/content/barcode.svg"),
                "reports/report" or "reports/reportlayout" => GetSvg("svgimages/icon%20builder/business_report.svg"),
                "programming/ide" => GetSvg("svgimages/icon%20builder/actions_settings.svg"),
                "people/user" or "business/usergroup" => GetSvg("svgimages/icon%20builder/actions_user.svg"),
                "business-objects/bo_customer" => GetSvg("svgimages/outlook%20inspired/customers.svg", "devav/view/customers.svg"),
                "business-objects/bo_sale" => GetSvg("svgimages/icon%20builder/shopping_sales.svg", "devav/print/salesreport.svg"),
                "business/boproduct" => GetSvg("svgimages/icon%20builder/shopping_box.svg"),
                "business/shoppingcart" => GetSvg("svgimages/icon%20builder/shopping_shoppingcart.svg"),
                "financial/financial" or "actions/currency" or "business/currency" => GetSvg("svgimages/icon%20builder/business_money.svg", "svgimages/icon%20builder/business_cash.svg"),
                "actions/percentage" => GetSvg("svgimages/icon%20builder/shopping_percent.svg"),
                "chart/chartpie" => GetSvg("svgimages/icon%20builder/business_piechart.svg"),
                "data/database" => GetSvg("svgimages/icon%20builder/actions_database.svg"),
                "scheduling/time" => GetSvg("svgimages/icon%20builder/actions_clock.svg"),
                "security/security_lock" => GetSvg("svgimages/icon%20builder/security_lock.svg"),
                _ => GetSvg("svgimages/icon%20builder/actions_edit.svg")
            };
        }

        /// <summary>Ikon tipine göre hem svg hem png file path döner.</summary>
        public static void ResolveIconResources(
            string iconType, string fallbackCaption,
            out DevExpress.Utils.Svg.SvgImage svg,
            out System.Drawing.Image png,
            out string uri)
        {
            // The out values are cleared first, so a branch whose lookups all fail still leaves
            // each of them defined.
            svg = null;
            png = null;
            uri = null;
            // A null iconType gives null here, and whitespace gives an empty string; both then
            // count as "not given".
            string t = iconType?.Trim().ToLowerInvariant();

            // Eğer IconType verilmemişse caption'dan tahmin et
            if (string.IsNullOrEmpty(t) && !string.IsNullOrEmpty(fallbackCaption))
                t = GuessIconType(fallbackCaption);

            // Every value GuessIconType can return has a case here. Types that match no case,
            // including null when there is no caption either, take the default edit icon with uri
            // "Edit".
            switch (t)
            {
                // Each branch pairs an SVG lookup with a 16×16 PNG fallback and a fixed uri name.
                // The uri is set even when both lookups fail, so callers always get a non-null
                // uri.
                case "refresh":
                case "yenile":
                    svg = GetSvg("svgimages/icon%20builder/actions_refresh.svg", "svgimages/scheduling/refresh.svg");
                    png = GetPng("images/actions/refresh_16x16.png");
                    uri = "Refresh"; break;
                case "kaydet":
                case "save":
                case "gorunumkaydet":
                    svg = GetSvg("svgimages/save/save.svg", "svgimages/outlook%20inspired/save.svg");
                    png = GetPng("images/save/save_16x16.png");
                    uri = "Save"; break;
                case "sifirla":
                case "reset":
                case "gorunumsifirla":
                    svg = GetSvg("svgimages/outlook%20inspired/reset.svg", "svgimages/spreadsheet/reset.svg");
                    png = GetPng("images/actions/reset_16x16.png");
                    uri = "Reset"; break;
                case "duzenle":
                case "edit":
                case "sec":
                    svg = GetSvg("svgimages/icon%20builder/actions_edit.svg", "svgimages/outlook%20inspired/edit.svg");
                    png = GetPng("images/edit/edit_16x16.png");
                    uri = "Edit"; break;
                case "temizle":
                case "delete":
                case "sil":
                    svg = GetSvg("svgimages/icon%20builder/actions_delete.svg", "svgimages/outlook%20inspired/delete.svg");
                    png = GetPng("images/edit/delete_16x16.png");
                    uri = "Delete"; break;
                case "yazdir":
                case "print":
                    svg = GetSvg("svgimages/print/print.svg", "svgimages/outlook%20inspired/print.svg");
                    png = GetPng("images/print/print_16x16.png");
                    uri = "Print"; break;
                case "preview":
                case "onizle":
                case "onizleme":
                    // Preview has three SVG candidates and two PNG candidates, and falls back to
                    // the plain print icon if no preview icon exists.
                    svg = GetSvg("svgimages/spreadsheet/printpreview.svg", "svgimages/print/printpreview.svg", "svgimages/print/print.svg");
                    png = GetPng("images/print/preview_16x16.png", "images/print/print_16x16.png");
                    uri = "Preview"; break;
                case "export":
                case "excel":
                case "disaaktar":
                    svg = GetSvg("svgimages/export/exporttoxlsx.svg", "svgimages/export/export.svg");
                    png = GetPng("images/export/exporttoxlsx_16x16.png");
                    uri = "ExportToXLSX"; break;
                case "gerial":
                case "undo":
                case "teslimatgerial":
                    svg = GetSvg("svgimages/icon%20builder/actions_undo.svg", "svgimages/outlook%20inspired/undo.svg");
                    png = GetPng("images/history/undo_16x16.png");
                    uri = "Undo"; break;
                case "cancel":
                case "reddet":
                case "pasif":
                case "iptal":
                    svg = GetSvg("svgimages/outlook%20inspired/cancel.svg", "svgimages/icon%20builder/actions_delete.svg");
                    png = GetPng("images/actions/cancel_16x16.png");
                    uri = "Cancel"; break;
                case "open":
                case "ac":
                    svg = GetSvg("svgimages/outlook%20inspired/open.svg", "svgimages/actions/open.svg");
                    png = GetPng("images/actions/open_16x16.png");
                    uri = "Open"; break;
                case "ekle":
                case "yeni":
                case "add":
                    svg = GetSvg("svgimages/icon%20builder/actions_add.svg", "svgimages/outlook%20inspired/new.svg");
                    png = GetPng("images/actions/add_16x16.png");
                    uri = "Add"; break;
                case "search":
                case "detay":
                case "bul":
                case "filtrele":
                    // The search branch also serves the caption guesses for detail, history and
                    // query actions, because GuessIconType maps all of them to "search".
                    svg = GetSvg("svgimages/icon%20builder/actions_find.svg", "svgimages/find/find.svg");
                    png = GetPng("images/find/find_16x16.png");
                    uri = "Find"; break;
                case "onayla":
                case "apply":
                case "aktif":
                case "teslimet":
                case "varsayilan":
                    svg = GetSvg("devav/actions/apply.svg", "svgimages/icon%20builder/actions_check.svg");
                    png = GetPng("images/actions/apply_16x16.png");
                    uri = "Apply"; break;
                case "kopyala":
                case "cogalt":
                case "copy":
                    svg = GetSvg("svgimages/icon%20builder/actions_copy.svg", "svgimages/outlook%20inspired/copy.svg");
                    png = GetPng("images/edit/copy_16x16.png");
                    uri = "Copy"; break;
                case "gonder":
                case "send":
                case "transfer":
                case "navigation":
                    // This branch has only one SVG key, so a missing arrow resource leaves svg
                    // null and callers use the PNG instead.
                    svg = GetSvg("svgimages/icon%20builder/actions_arrow2right.svg");
                    png = GetPng("images/actions/right_16x16.png");
                    uri = "Forward"; break;
                default:
                    svg = GetSvg("svgimages/icon%20builder/actions_edit.svg");
                    png = GetPng("images/edit/edit_16x16.png");
                    uri = "Edit"; break;
            }
        }

        /// <summary>Caption'dan ikon tipi tahmin eder.</summary>
        public static string GuessIconType(string caption)
        {
            // A blank caption maps to "edit", the same result as a caption that matches nothing.
            if (string.IsNullOrWhiteSpace(caption)) return "edit";
            // Matching is by substring on the lowercased caption, and the checks run top to bottom
            // with the first hit winning. For example, "Görünümü Sıfırla" becomes "görünümü
            // sıfırla" and matches the reset check before any later rule.
            string c = caption.ToLowerInvariant();
            // Refresh is checked first, so a caption with both "yenile" and "kaydet" gets the
            // refresh icon.
            if (c.Contains("yenile") || c.Contains("tazele")) return "refresh";
            if (c.Contains("sıfırla") || c.Contains("sifirla") || c.Contains("varsayılan görünüm")) return "reset";
            if (c.Contains("kaydet") || c.Contains("sakla")) return "save";
            if (c.Contains("geri al") || c.Contains("gerial") || c.Contains("iade")) return "undo";
            if (c.Contains("iptal") || c.Contains("reddet") || c.Contains("pasif") || c.Contains("azalt")) return "cancel";
            // For example, "Kaydı Sil" becomes "kaydı sil", fails the save check because it
            // contains no "kaydet", and returns "delete" through "sil".
            if (c.Contains("sil") || c.Contains("kaldır") || c.Contains("temizle") || c.Contains("çıkar")) return "delete";
            if (c.Contains("önizle") || c.Contains("onizle") || c.Contains("görüntüle") || c.Contains("goruntule")) return "preview";
            if (c.Contains("yazdır") || c.Contains("yazdir") || c.Contains("etiket") || c.Contains("fiş bas") || c.Contains("makbuz")) return "print";
            // Export is checked before apply, copy, transfer and add, so any caption containing
            // "aktar", "indir", "pdf" or similar gets the export icon whatever other words it has.
            if (c.Contains("excel") || c.Contains("aktar") || c.Contains("dışa") || c.Contains("disa") || c.Contains("indir") || c.Contains("xml") || c.Contains("pdf")) return "export";
            if (c.Contains("teslim et") || c.Contains("onayla") || c.Contains("varsayılan yap") || c.Contains("aktif") || c.Contains("tahsil") || c.Contains("öde") || c.Contains("eşitle")) return "apply";
            if (c.Contains("çoğalt") || c.Contains("cogalt") || c.Contains("kopyala")) return "copy";
            // This returns "transfer", which ResolveIconResources maps to the forward-arrow icon.
            if (c.Contains("transfer") || c.Contains("gönder") || c.Contains("gonder") || c.Contains("ciro") || c.Contains("sevk") || c.Contains("git")) return "transfer";
            if (c.Contains("yeni") || c.Contains("ekle") || c.Contains("oluştur") || c.Contains("olustur") || c.Contains("artır")) return "add";
            // These short substrings sit near the end, so they apply only to captions that no
            // earlier group has claimed.
            if (c.Contains("detay") || c.Contains("bul") || c.Contains("ara") || c.Contains("incele") || c.Contains("hareket") || c.Contains("ekstre") || c.Contains("geçmiş") || c.Contains("sorgula")) return "search";
            // The "ac " form needs a trailing space, so the ASCII spelling matches only when a
            // word follows it.
            if (c.Contains("aç") || c.Contains("ac ") || c.Contains("klasör")) return "open";
            if (c.Contains("düzenle") || c.Contains("duzenle") || c.Contains("değiştir") || c.Contains("degistir") || c.Contains("güncelle") || c.Contains("seç")) return "edit";
            // The final return keeps the result non-null, so ResolveIconResources always receives
            // a usable type.
            return "edit";
        }

        /// <summary>Ikon tipine göre SVG image döner.</summary>
        public static DevExpress.Utils.Svg.SvgImage GetSvgByType(string iconType)
        {
            // Passing a null caption turns off guessing, so a blank iconType here gives the
            // default edit SVG.
            ResolveIconResources(iconType, null, out var svg, out _, out _);
            return svg;
        }

        /// <summary>DXMenuItem'a ikon atar.</summary>
        public static void SetIcon(DXMenuItem item, string iconType = null)
        {
            // A null item is ignored, so callers can pass an item without checking it first.
            if (item is null) return;
            // When iconType is null or blank, the item's caption drives the choice; an explicit
            // type overrides the caption.
            ResolveIconResources(iconType, item.Caption, out var svg, out var png, out _);
            // Errors raised while setting images are swallowed, which leaves the item without an
            // icon rather than stopping the menu from being built.
            try
            {
                // Önce SVG dene
                if (svg is not null)
                {
                    // The SVG has priority and is shown at 16×16; the PNG is used only when no SVG
                    // resolved.
                    item.ImageOptions.SvgImage     = svg;
                    item.ImageOptions.SvgImageSize = new Size(16, 16);
                }
                // SVG yoksa PNG dene
                else if (png is not null)
                {
                    item.ImageOptions.Image = png;
                }
            }
            catch { }
        }

        /// <summary>PngImage veya SVG image ile ResolveIconResources sonucundan BarButtonItem ikon atar.</summary>
        public static void SetBarIcon(BarButtonItem item, string iconType = null)
        {
            // A null item is ignored, and the caption is used to guess the icon when no type is
            // passed.
            if (item is null) return;
            ResolveIconResources(iconType, item.Caption, out var svg, out var png, out var uri);
            try
            {
                // The SVG and PNG are handled the same way as in SetIcon.
                if (svg is not null)
                {
                    item.ImageOptions.SvgImage     = svg;
                    item.ImageOptions.SvgImageSize = new Size(16, 16);
                }
                else if (png is not null)
                {
                    // The image URI below is checked separately from the SVG and PNG branches.
                    // Because ResolveIconResources always sets a uri, it is written whenever the
                    // item has no ImageUri yet, even after an SVG was assigned.
                    item.ImageOptions.Image = png;
                }
                // URI fallback — tüm yöntemler fail ederse bu dene
                if (!string.IsNullOrEmpty(uri) && string.IsNullOrEmpty(item.ImageOptions.ImageUri.Uri))
                    item.ImageOptions.ImageUri.Uri = uri;
            }
            catch { }
        }

        /// <summary>SimpleButton'a ikon atar.</summary>
        public static void SetButtonIcon(SimpleButton btn, string iconType)
        {
            // For a SimpleButton, the guess is based on its Text, since the button has no caption
            // property.
            if (btn is null) return;
            ResolveIconResources(iconType, btn.Text, out var svg, out var png, out _);
            try
            {
                if (svg is not null)
                {
                    btn.ImageOptions.SvgImage     = svg;
                    btn.ImageOptions.SvgImageSize = new Size(16, 16);
                }
                else if (png is not null)
                {
                    btn.ImageOptions.Image = png;
                }
            }
            catch { }
        }



        /// <summary>
        /// DXPopupMenu'nün tüm item'larına ikon atar — ikonu olmayan item'a caption'a göre tahmin ederek ikon verir.
        /// MenuManagerHelper.ShowMenu çağrısının hemen öncesinde kullan.
        /// </summary>
        public static void EnsureMenuIcons(DevExpress.Utils.Menu.DXPopupMenu menu)
        {
            // A menu with no item collection is skipped without error.
            if (menu is null || menu.Items is null) return;
            // Only the top level and the direct children of each submenu are visited. Items nested
            // inside a child submenu are not visited.
            foreach (var obj in menu.Items)
            {
                // Entries that are not DXMenuItem instances are passed over.
                if (obj is DXMenuItem item)
                {
                    // An item counts as having an icon if either image flag is set, so icons
                    // assigned earlier, in either way, are never replaced.
                    if (!item.ImageOptions.HasImage && !item.HasImage)
                        SetIcon(item);
                    // Submenu içindeki itemlar da
                    if (item is DXSubMenuItem sub && sub.Items is not null)
                        foreach (var child in sub.Items)
                            if (child is DXMenuItem ci && !ci.ImageOptions.HasImage && !ci.HasImage)
                                SetIcon(ci);
                }
            }
        }

        /// <summary>ShowMenu çağrısını sarar — ShowMenu öncesi tüm itemları güvence altına alır.</summary>
        public static void ShowMenu(
            DevExpress.Utils.Menu.DXPopupMenu menu,
            DevExpress.LookAndFeel.UserLookAndFeel lookAndFeel,
            DevExpress.Utils.Menu.IDXMenuManager menuManager,
            System.Windows.Forms.Control control,
            System.Drawing.Point pos)
        {
            // Icons have to be added before the menu is shown so they appear the first time it
            // opens.
            EnsureMenuIcons(menu);
            // This runs after the icon pass on the same menu, whatever icons that pass was able to
            // add.
            DevExpress.Utils.Menu.MenuManagerHelper.ShowMenu(menu, lookAndFeel, menuManager, control, pos);
        }

        // ── BarManager PopupMenu için ikon yardımcıları ─────────────────────

        /// <summary>
        /// PopupMenu'ı göstermeden önce tüm ikonsuz item'lara ikon atar.
        /// </summary>
        public static void EnsurePopupMenuIcons(DevExpress.XtraBars.PopupMenu menu)
        {
            // A null menu or a null link collection makes this a no-op.
            if (menu == null || menu.ItemLinks == null) return;
            foreach (DevExpress.XtraBars.BarItemLink link in menu.ItemLinks)
            {
                // Null links and links to items other than BarButtonItem are skipped.
                if (link?.Item is DevExpress.XtraBars.BarButtonItem bbi)
                {
                    // Svg, Image veya ImageUri — hiçbiri yoksa caption'a göre ata
                    bool hasIcon = bbi.ImageOptions.SvgImage != null
                                || bbi.ImageOptions.Image    != null
                                || !string.IsNullOrEmpty(bbi.ImageOptions.ImageUri.Uri);
                    // An item counts as having an icon if it has an SVG, an image or a URI, and
                    // only items with none of these reach SetBarIcon, which guesses the icon from
                    // the caption.
                    if (!hasIcon) SetBarIcon(bbi);
                }
            }
        }

        /// <summary>
        /// PopupMenu.ShowPopup çağrısını sarar — göstermeden önce tüm itemlara ikon atar.
        /// </summary>
        public static void ShowPopup(DevExpress.XtraBars.PopupMenu menu, System.Drawing.Point pos)
        {
            // A null menu is neither filled in nor shown.
            if (menu == null) return;
            // Icons are filled in before ShowPopup so the menu opens with them already in place.
            MenuIconHelper.EnsurePopupMenuIcons(menu);
            menu.ShowPopup(pos);
        }
    }
}
