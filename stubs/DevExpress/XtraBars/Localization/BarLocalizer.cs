// Stand-in for DevExpress (not served here): BarLocalizer and BarString, the texts of the bars' and ribbon's own menu
// items. The active localizer (the program sets its own) gives the captions of the ribbon's customization menu. Written
// from the calls in src/, built on WinForms.
namespace DevExpress.XtraBars.Localization
{
    public enum BarString
    {
        CustomizationAddQAToolbar,
        CustomizationRemoveFromQAToolbar,
        ShowQuickAccessToolbarAboveRibbon,
        ShowQuickAccessToolbarBelowRibbon,
        MinimizeRibbon,
        CustomizeRuntimeItem,
        CustomizeQAToolbarRuntimeItem,
        CustomizationButtonCaption,
        CustomizationEditFormCaption,
        RibbonResetItemCaption,
        RibbonResetCollectionCaption,
    }

    public class BarLocalizer
    {
        private static BarLocalizer active = new BarLocalizer();

        /// <summary>The localizer in use; setting null puts back the default English texts.</summary>
        public static BarLocalizer Active { get => active; set => active = value ?? new BarLocalizer(); }

        public virtual string GetLocalizedString(BarString id)
        {
            switch (id)
            {
                case BarString.CustomizationAddQAToolbar: return "Add to Quick Access Toolbar";
                case BarString.CustomizationRemoveFromQAToolbar: return "Remove from Quick Access Toolbar";
                case BarString.ShowQuickAccessToolbarAboveRibbon: return "Show Quick Access Toolbar Above the Ribbon";
                case BarString.ShowQuickAccessToolbarBelowRibbon: return "Show Quick Access Toolbar Below the Ribbon";
                case BarString.MinimizeRibbon: return "Minimize the Ribbon";
                case BarString.CustomizeRuntimeItem: return "Customize the Ribbon...";
                case BarString.CustomizeQAToolbarRuntimeItem: return "Customize Quick Access Toolbar...";
                case BarString.CustomizationButtonCaption: return "Customize...";
                case BarString.CustomizationEditFormCaption: return "Customize Ribbon";
                case BarString.RibbonResetItemCaption: return "Reset";
                case BarString.RibbonResetCollectionCaption: return "Reset all customizations";
                default: return id.ToString();
            }
        }
    }
}
