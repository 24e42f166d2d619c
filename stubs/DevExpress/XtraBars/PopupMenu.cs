// Stand-in for DevExpress (not served here): PopupMenu (a list of item links shown as a WinForms ContextMenuStrip) and
// the helper that turns bar item links into WinForms menu and tool-strip items. Written from the calls in src/, built
// on WinForms.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    [ToolboxItem(false)]
    public class PopupMenu : Component, IBarLinkOwner, ISupportInitialize
    {
        private ContextMenuStrip shown;

        public PopupMenu() { ItemLinks = new BarItemLinkCollection(this); LinksPersistInfo = new LinksInfo(ItemLinks); }
        public PopupMenu(IContainer container) : this() { container?.Add(this); }
        public PopupMenu(BarManager manager) : this() { Manager = manager; }

        public BarManager Manager { get; set; }
        public string Name { get; set; } = "";
        public BarItemLinkCollection ItemLinks { get; }
        public LinksInfo LinksPersistInfo { get; }

        /// <summary>Raised when the shown menu closes.</summary>
        internal event EventHandler CloseUp;

        public void BeginInit() { }
        public void EndInit() { }

        public BarItemLink AddItem(BarItem item) => ItemLinks.Add(item);
        public void AddItems(BarItem[] items) { foreach (var i in items ?? new BarItem[0]) ItemLinks.Add(i); }
        public void ClearLinks() => ItemLinks.Clear();

        /// <summary>Shows the menu at a point in screen coordinates.</summary>
        public void ShowPopup(Point screenPos)
        {
            HidePopup();
            var strip = new ContextMenuStrip();
            BarStrip.FillMenu(strip.Items, ItemLinks);
            if (strip.Items.Count == 0) { strip.Dispose(); return; }
            shown = strip;
            strip.Closed += (s, e) =>
            {
                if (shown == strip) shown = null;
                CloseUp?.Invoke(this, EventArgs.Empty);
                BarStrip.DisposeLater(strip);
            };
            strip.Show(screenPos);
        }

        private void HidePopup() => shown?.Close();

        void IBarLinkOwner.OnLinksChanged() { }

        protected override void Dispose(bool disposing)
        {
            if (disposing) { HidePopup(); ItemLinks.Clear(); }
            base.Dispose(disposing);
        }
    }

    /// <summary>Builds WinForms menu and tool-strip items from bar item links. Each built item carries its link in
    /// Tag and raises the bar item's ItemClick when clicked.</summary>
    internal static class BarStrip
    {
        internal static string ToolTipOf(BarItem item) => item.Hint ?? "";

        /// <summary>A caption as a strip item shows it: '&amp;' is doubled so it is not taken as a mnemonic.</summary>
        internal static string Text(string caption) => (caption ?? "").Replace("&", "&&");

        internal static Image SmallImage(BarItem item) => item.ImageOptions.Image ?? item.ImageOptions.LargeImage;
        internal static Image LargeImage(BarItem item) => item.ImageOptions.LargeImage ?? item.ImageOptions.Image;

        /// <summary>Adds menu items for the shown links, with a separator before each link that begins a group.</summary>
        internal static void FillMenu(ToolStripItemCollection target, BarItemLinkCollection links)
        {
            foreach (var link in links)
            {
                if (!link.IsShown) continue;
                if (link.BeginGroup && target.Count > 0) target.Add(new ToolStripSeparator());
                target.Add(CreateMenuItem(link));
            }
        }

        internal static ToolStripItem CreateMenuItem(BarItemLink link)
        {
            var item = link.Item;
            var mi = new ToolStripMenuItem(Text(item.Caption)) { Tag = link, Enabled = item.Enabled, ToolTipText = ToolTipOf(item), Image = SmallImage(item) };
            if (item is BarSubItem sub)
            {
                FillMenu(mi.DropDownItems, sub.ItemLinks);
                if (mi.DropDownItems.Count == 0) mi.DropDownItems.Add(new ToolStripMenuItem("(boş)") { Enabled = false });
            }
            else if (item is SkinRibbonGalleryBarItem)
            {
                FillSkins(mi.DropDownItems);
            }
            else
            {
                mi.Click += (s, e) => item.PerformClick(link);
            }
            return mi;
        }

        /// <summary>A tool-strip item for a ribbon or status bar; large puts the image above the text.</summary>
        internal static ToolStripItem CreateToolItem(BarItemLink link, bool large)
        {
            var item = link.Item;
            ToolStripItem ti;
            if (item is BarSubItem sub)
            {
                var dd = new ToolStripDropDownButton(Text(item.Caption));
                FillMenu(dd.DropDownItems, sub.ItemLinks);
                ti = dd;
            }
            else if (item is SkinRibbonGalleryBarItem)
            {
                var dd = new ToolStripDropDownButton(Text(item.Caption));
                FillSkins(dd.DropDownItems);
                ti = dd;
            }
            else if (item is BarStaticItem)
            {
                ti = new ToolStripLabel(Text(item.Caption));
                ti.Click += (s, e) => item.PerformClick(link);
            }
            else
            {
                ti = new ToolStripButton(Text(item.Caption));
                ti.Click += (s, e) => item.PerformClick(link);
            }
            ti.Tag = link;
            ti.Enabled = item.Enabled;
            ti.ToolTipText = ToolTipOf(item);
            ti.AutoToolTip = false;
            var img = large ? LargeImage(item) : SmallImage(item);
            if (img != null)
            {
                ti.Image = img;
                ti.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                ti.ImageScaling = large ? ToolStripItemImageScaling.None : ToolStripItemImageScaling.SizeToFit;
                if (large) ti.TextImageRelation = TextImageRelation.ImageAboveText;
            }
            else ti.DisplayStyle = ToolStripItemDisplayStyle.Text;
            return ti;
        }

        private static void FillSkins(ToolStripItemCollection target)
        {
            var laf = DevExpress.LookAndFeel.UserLookAndFeel.Default;
            foreach (var name in SkinRibbonGalleryBarItem.SkinNames)
            {
                var mi = new ToolStripMenuItem(name) { Checked = string.Equals(laf.SkinName, name, StringComparison.OrdinalIgnoreCase) };
                mi.Click += (s, e) => laf.SetSkinStyle(name);
                target.Add(mi);
            }
        }

        /// <summary>Disposes a closed menu once the current message (a click being handled) is done.</summary>
        internal static void DisposeLater(IDisposable d)
        {
            var t = new Timer { Interval = 1 };
            t.Tick += (s, e) => { t.Stop(); t.Dispose(); d.Dispose(); };
            t.Start();
        }
    }
}
