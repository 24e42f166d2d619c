// Stand-in for DevExpress (not served here): RibbonHitInfo and RibbonHitTest, what lies under a point of the ribbon.
// Written from the calls in src/, built on WinForms.
using System.Drawing;

namespace DevExpress.XtraBars.Ribbon.ViewInfo
{
    public enum RibbonHitTest { None, PageHeader, PageHeaderBackground, PageGroup, PageGroupCaption, Item, ApplicationButton }

    public class RibbonHitInfo
    {
        internal RibbonHitInfo() { }

        public RibbonHitTest HitTest { get; set; } = RibbonHitTest.None;
        public RibbonPage Page { get; set; }
        public RibbonPageGroup PageGroup { get; set; }
        /// <summary>The item link under the point, or null.</summary>
        public BarItemLink Item { get; set; }
    }
}
