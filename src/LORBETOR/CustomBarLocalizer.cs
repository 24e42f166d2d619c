/*
 * Supplies Turkish captions for the ribbon and quick access toolbar customization commands by
 * overriding the bar localizer's string lookup. Program assigns an instance to BarLocalizer.Active
 * at startup, so these captions replace the library's defaults.
 */
using DevExpress.Utils.Localization;
using DevExpress.XtraBars.Localization;

namespace LORBETOR._4;

public class CustomBarLocalizer : BarLocalizer
{
    public override string GetLocalizedString(BarString id)
    {
        switch (id)
        {
            case BarString.CustomizationAddQAToolbar:
                return "Hızlı Erişim Çubuğuna Kısayol Ekle";
            case BarString.CustomizationRemoveFromQAToolbar:
                return "Hızlı Erişim Çubuğundan Kısayolu Kaldır";
            case BarString.ShowQuickAccessToolbarAboveRibbon:
                return "Hızlı Erişim Çubuğunu Şeritin Üstünde Göster";
            case BarString.ShowQuickAccessToolbarBelowRibbon:
                return "Hızlı Erişim Çubuğunu Şeritin Altında Göster";
            case BarString.MinimizeRibbon:
                return "Şeriti Simge Durumuna Küçült";
            case BarString.CustomizeRuntimeItem:
                return "Şeriti ve Araç Çubuğunu Özelleştir...";
            case BarString.CustomizeQAToolbarRuntimeItem:
                return "Hızlı Erişim Çubuğunu Özelleştir...";
            case BarString.CustomizationButtonCaption:
                return "Özelleştir...";
            case BarString.CustomizationEditFormCaption:
                return "Şerit ve Araç Çubuğu Özelleştirme";
            case BarString.RibbonResetItemCaption:
                return "Şerit Görünümünü Sıfırla";
            // Both reset ids map to the same caption.
            case BarString.RibbonResetCollectionCaption:
                return "Şerit Görünümünü Sıfırla";
            // Any id not listed falls back to the library's built-in text, so those captions keep
            // its default language.
            default:
                return base.GetLocalizedString(id);
        }
    }
}
