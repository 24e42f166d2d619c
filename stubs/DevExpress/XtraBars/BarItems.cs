// Stand-in for DevExpress (not served here): bar items (BarItem, BarButtonItem, BarStaticItem, BarSubItem,
// SkinRibbonGalleryBarItem), their image options, visibility and click event types. An item is shown through
// its links as a WinForms menu or tool-strip item. Written from the calls in src/, built on WinForms.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;

namespace DevExpress.XtraBars
{
    public enum BarItemVisibility { Always, Never }

    public enum BarItemLinkAlignment { Default, Left, Right }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item, BarItemLink link) { Item = item; Link = link; }
        public BarItem Item { get; }
        public BarItemLink Link { get; }
    }

    public class BarItemImageUri
    {
        private string uri = "";
        /// <summary>The name of a stock image; kept, not drawn.</summary>
        public string Uri { get => uri; set => uri = value ?? ""; }
    }

    /// <summary>Images of a bar item. SVG images are kept but not drawn; Image and LargeImage are shown.</summary>
    public class BarItemImageOptions
    {
        private Image image, largeImage;
        private DevExpress.Utils.Svg.SvgImage svgImage;
        internal BarItem Owner;

        internal BarItemImageOptions(BarItem owner) { Owner = owner; }

        public Image Image { get => image; set { image = value; Owner?.OnChanged(); } }
        public Image LargeImage { get => largeImage; set { largeImage = value; Owner?.OnChanged(); } }
        public DevExpress.Utils.Svg.SvgImage SvgImage { get => svgImage; set { svgImage = value; Owner?.OnChanged(); } }
        public Size SvgImageSize { get; set; }
        public BarItemImageUri ImageUri { get; } = new BarItemImageUri();
    }

    [ToolboxItem(false), DesignTimeVisible(false)]
    public class BarItem : Component
    {
        private string caption = "";
        private bool enabled = true;
        private BarItemVisibility visibility = BarItemVisibility.Always;
        private string hint = "";
        private BarItemLinkAlignment alignment;
        internal readonly List<BarItemLink> links = new List<BarItemLink>();

        public BarItem() { ImageOptions = new BarItemImageOptions(this); }

        public BarManager Manager { get; set; }
        public string Name { get; set; } = "";
        public int Id { get; set; } = -1;
        public object Tag { get; set; }

        public string Caption { get => caption; set { if (caption != (value ?? "")) { caption = value ?? ""; OnChanged(); } } }
        public bool Enabled { get => enabled; set { if (enabled != value) { enabled = value; OnChanged(); } } }
        public BarItemVisibility Visibility { get => visibility; set { if (visibility != value) { visibility = value; OnChanged(); } } }
        public string Hint { get => hint; set { if (hint != (value ?? "")) { hint = value ?? ""; OnChanged(); } } }
        public BarItemLinkAlignment Alignment { get => alignment; set { alignment = value; OnChanged(); } }
        public RibbonItemStyles RibbonStyle { get; set; } = RibbonItemStyles.Default;
        public BarItemImageOptions ImageOptions { get; }

        public event ItemClickEventHandler ItemClick;

        /// <summary>True when the item is shown at run time.</summary>
        internal bool IsShown => visibility == BarItemVisibility.Always;

        /// <summary>Raises ItemClick as a click on the link does (nothing when the item is disabled).</summary>
        internal void PerformClick(BarItemLink link)
        {
            if (enabled) ItemClick?.Invoke(this, new ItemClickEventArgs(this, link));
        }

        /// <summary>Tells every place that shows this item to refresh it.</summary>
        internal void OnChanged()
        {
            foreach (var owner in links.Select(l => l.OwnerCollection?.Owner).Where(o => o != null).Distinct().ToList())
                owner.OnLinksChanged();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (var l in links.ToList()) l.OwnerCollection?.Remove(l);
                Manager?.Items.Remove(this);
            }
            base.Dispose(disposing);
        }

        public override string ToString() => string.IsNullOrEmpty(caption) ? Name : caption;
    }

    public class BarButtonItem : BarItem
    {
        public BarButtonItem() { }
        public BarButtonItem(BarManager manager, string caption)
        {
            Caption = caption;
            manager?.Items.Add(this);
        }
    }

    public class BarStaticItem : BarItem
    {
        public BarStaticItem() { }
    }

    public class BarSubItem : BarItem, IBarLinkOwner
    {
        public BarSubItem()
        {
            ItemLinks = new BarItemLinkCollection(this);
            LinksPersistInfo = new LinksInfo(ItemLinks);
        }

        public BarSubItem(BarManager manager, string caption) : this()
        {
            Caption = caption;
            manager?.Items.Add(this);
        }

        public BarItemLinkCollection ItemLinks { get; }
        /// <summary>The links as the designer lists them; adding here adds to ItemLinks.</summary>
        public LinksInfo LinksPersistInfo { get; }

        public BarItemLink AddItem(BarItem item) => ItemLinks.Add(item);
        public void AddItems(BarItem[] items) { foreach (var i in items ?? new BarItem[0]) ItemLinks.Add(i); }

        void IBarLinkOwner.OnLinksChanged() => OnChanged();
    }

    /// <summary>The skin gallery; picking a skin passes its name to UserLookAndFeel.Default and nothing visible
    /// changes.</summary>
    public class SkinRibbonGalleryBarItem : BarItem
    {
        internal static readonly string[] SkinNames =
        {
            "Basic", "Office 2019 Colorful", "Office 2019 White", "Office 2019 Black", "The Bezier", "WXI", "DevExpress Style"
        };

        public SkinRibbonGalleryBarItem() { }
    }
}
