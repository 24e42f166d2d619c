// Stand-in for DevExpress (not served here): DXMenuItem, DXSubMenuItem, DXPopupMenu, IDXMenuManager and
// MenuManagerHelper, a plain menu model shown as a WinForms ContextMenuStrip. Written from the calls in src/, built on
// WinForms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils.Menu
{
    /// <summary>Something that can show menus; the stand-in shows every menu the same way, so it has no members.</summary>
    public interface IDXMenuManager { }

    /// <summary>Images of a menu item; HasImage is true once an image or an SVG image is set.</summary>
    public class DXMenuItemImageOptions
    {
        public Image Image { get; set; }
        public DevExpress.Utils.Svg.SvgImage SvgImage { get; set; }
        public Size SvgImageSize { get; set; }
        public bool HasImage => Image != null || SvgImage != null;
    }

    public class DXMenuItem
    {
        public DXMenuItem(string caption) { Caption = caption ?? ""; }
        public DXMenuItem(string caption, EventHandler click) : this(caption) { if (click != null) Click += click; }

        public string Caption { get; set; }
        public bool Enabled { get; set; } = true;
        /// <summary>A separator is drawn above the item.</summary>
        public bool BeginGroup { get; set; }
        public DXMenuItemImageOptions ImageOptions { get; } = new DXMenuItemImageOptions();
        public DevExpress.Utils.Svg.SvgImage SvgImage { get => ImageOptions.SvgImage; set => ImageOptions.SvgImage = value; }
        public bool HasImage => ImageOptions.HasImage;

        public event EventHandler Click;

        protected virtual void OnClick() => Click?.Invoke(this, EventArgs.Empty);

        internal virtual ToolStripItem CreateToolStripItem()
        {
            var mi = new ToolStripMenuItem((Caption ?? "").Replace("&", "&&")) { Enabled = Enabled };
            // SVG images are kept but not drawn; a plain image is shown.
            mi.Image = ImageOptions.Image;
            mi.Click += (s, e) => OnClick();
            return mi;
        }
    }

    public class DXMenuItemCollection : IEnumerable<DXMenuItem>
    {
        private readonly List<DXMenuItem> _items = new List<DXMenuItem>();

        public int Count => _items.Count;


        public DXMenuItem Add(DXMenuItem item) { if (item != null) _items.Add(item); return item; }
        public IEnumerator<DXMenuItem> GetEnumerator() => _items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => _items.GetEnumerator();
    }

    public class DXSubMenuItem : DXMenuItem
    {
        public DXSubMenuItem() : base("") { }

        public DXMenuItemCollection Items { get; } = new DXMenuItemCollection();

        internal override ToolStripItem CreateToolStripItem()
        {
            var mi = (ToolStripMenuItem)base.CreateToolStripItem();
            DXMenuStrip.Fill(mi.DropDownItems, Items);
            return mi;
        }
    }

    public class DXPopupMenu : DXSubMenuItem
    {
        public DXPopupMenu() { }
    }

    public static class MenuManagerHelper
    {
        /// <summary>Shows the menu as a ContextMenuStrip at pos, which is in the control's client coordinates (screen
        /// coordinates when control is null). The look-and-feel and the menu manager are accepted and not used.</summary>
        public static void ShowMenu(DXPopupMenu menu, DevExpress.LookAndFeel.UserLookAndFeel lookAndFeel, IDXMenuManager menuManager, Control control, Point pos)
        {
            if (menu == null) return;
            var strip = new ContextMenuStrip();
            DXMenuStrip.Fill(strip.Items, menu.Items);
            if (strip.Items.Count == 0) { strip.Dispose(); return; }
            strip.Closed += (s, e) =>
            {
                // Disposed later so a clicked item's handler has run first.
                var t = new Timer { Interval = 1 };
                t.Tick += (s2, e2) => { t.Stop(); t.Dispose(); strip.Dispose(); };
                t.Start();
            };
            if (control != null && !control.IsDisposed) strip.Show(control, pos);
            else strip.Show(pos);
        }
    }

    internal static class DXMenuStrip
    {
        internal static void Fill(ToolStripItemCollection target, DXMenuItemCollection items)
        {
            foreach (var item in items)
            {
                if (item == null) continue;
                if (item.BeginGroup && target.Count > 0) target.Add(new ToolStripSeparator());
                target.Add(item.CreateToolStripItem());
            }
        }
    }
}
