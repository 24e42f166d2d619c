// Stand-in for DevExpress (not served here): ribbon enums (item styles, quick access toolbar location). Written from
// the calls in src/, built on WinForms.
using System;

namespace DevExpress.XtraBars.Ribbon
{
    /// <summary>How an item may be drawn in a ribbon group; Large items show their large image above the text.</summary>
    [Flags]
    public enum RibbonItemStyles { Default = 0, Large = 1, SmallWithText = 2, SmallWithoutText = 4, All = Large | SmallWithText | SmallWithoutText }

    public enum RibbonQuickAccessToolbarLocation { Default, Above, Below, Hidden }
}
