// Stand-in for DevExpress (not served here): RibbonStatusBar (item links shown in a WinForms StatusStrip, right-aligned
// links at the far end) and ApplicationMenu (the links of the application button's drop-down). Written from the calls
// in src/, built on WinForms.
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Ribbon
{
    [ToolboxItem(false)]
    public class RibbonStatusBar : Control, IBarLinkOwner
    {
        private readonly StatusStrip strip;
        private bool rebuildPosted;

        public RibbonStatusBar()
        {
            ItemLinks = new BarItemLinkCollection(this);
            Dock = DockStyle.Bottom;
            strip = new StatusStrip { Dock = DockStyle.Fill, SizingGrip = false, ShowItemToolTips = true };
            Controls.Add(strip);
            Height = 24;
        }

        public BarItemLinkCollection ItemLinks { get; }
        public RibbonControl Ribbon { get; set; }

        void IBarLinkOwner.OnLinksChanged()
        {
            if (!IsHandleCreated || IsDisposed || rebuildPosted) return;
            rebuildPosted = true;
            try { BeginInvoke(new Action(() => { rebuildPosted = false; if (!IsDisposed) Rebuild(); })); }
            catch (InvalidOperationException) { rebuildPosted = false; }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            Rebuild();
        }

        private void Rebuild()
        {
            var old = strip.Items.Cast<ToolStripItem>().ToList();
            strip.Items.Clear();
            foreach (var i in old) i.Dispose();
            var shown = ItemLinks.Where(l => l.IsShown).ToList();
            var left = shown.Where(l => l.Item.Alignment != BarItemLinkAlignment.Right).ToList();
            var right = shown.Where(l => l.Item.Alignment == BarItemLinkAlignment.Right).ToList();
            foreach (var l in left) Add(l);
            // A stretching empty label pushes the right-aligned links to the far end.
            strip.Items.Add(new ToolStripStatusLabel { Spring = true });
            foreach (var l in right) Add(l);
        }

        private void Add(BarItemLink link)
        {
            if (link.BeginGroup && strip.Items.Count > 0) strip.Items.Add(new ToolStripSeparator());
            var item = link.Item;
            ToolStripItem ti;
            if (item is BarStaticItem)
            {
                ti = new ToolStripStatusLabel(BarStrip.Text(item.Caption));
                ti.Click += (s, e) => item.PerformClick(link);
            }
            else ti = BarStrip.CreateToolItem(link, false);
            ti.Tag = link;
            ti.Enabled = item.Enabled;
            ti.ToolTipText = BarStrip.ToolTipOf(item);
            if (ti.Image == null && BarStrip.SmallImage(item) != null) ti.Image = BarStrip.SmallImage(item);
            strip.Items.Add(ti);
        }
    }

    [ToolboxItem(false)]
    public class ApplicationMenu : Component, IBarLinkOwner
    {
        public ApplicationMenu() { ItemLinks = new BarItemLinkCollection(this); }

        public RibbonControl Ribbon { get; set; }
        public BarItemLinkCollection ItemLinks { get; }

        /// <summary>
        /// Changes to the links are ignored and the menu is never shown in this stub, whereas
        /// DevExpress's ApplicationMenu is a popup menu that lists these links when the application
        /// button is clicked.
        /// </summary>
        void IBarLinkOwner.OnLinksChanged() { }
    }
}
