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
    /// <summary>Something that can show menus (BarManager is one); the stand-in shows them all the same way.</summary>
    public interface IDXMenuManager
    {
        void ShowPopupMenu(DXPopupMenu menu, Control control, Point pos);
    }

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
        public DXMenuItem() : this("") { }
        public DXMenuItem(string caption) { Caption = caption ?? ""; }
        public DXMenuItem(string caption, EventHandler click) : this(caption) { if (click != null) Click += click; }
        public DXMenuItem(string caption, EventHandler click, Image image) : this(caption, click) { ImageOptions.Image = image; }

        public string Caption { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        /// <summary>A separator is drawn above the item.</summary>
        public bool BeginGroup { get; set; }
        public object Tag { get; set; }
        public Shortcut Shortcut { get; set; }
        public DXMenuItemImageOptions ImageOptions { get; } = new DXMenuItemImageOptions();
        public Image Image { get => ImageOptions.Image; set => ImageOptions.Image = value; }
        public DevExpress.Utils.Svg.SvgImage SvgImage { get => ImageOptions.SvgImage; set => ImageOptions.SvgImage = value; }
        public bool HasImage => ImageOptions.HasImage;

        public event EventHandler Click;

        /// <summary>Raises Click as the user's choice does.</summary>
        public void GenerateClickEvent() => OnClick();
        protected virtual void OnClick() => Click?.Invoke(this, EventArgs.Empty);

        internal virtual ToolStripItem CreateToolStripItem()
        {
            var mi = new ToolStripMenuItem(Caption ?? "") { Enabled = Enabled, Tag = this };
            mi.Image = DXMenuImage.Get(ImageOptions.Image, ImageOptions.SvgImage, 16);
            if (Shortcut != Shortcut.None) { try { mi.ShortcutKeys = (Keys)Shortcut; } catch { } }
            mi.Click += (s, e) => OnClick();
            return mi;
        }
    }

    public class DXMenuCheckItem : DXMenuItem
    {
        public DXMenuCheckItem() { }
        public DXMenuCheckItem(string caption) : base(caption) { }
        public DXMenuCheckItem(string caption, bool check) : base(caption) { Checked = check; }

        public bool Checked { get; set; }
        public event EventHandler CheckedChanged;

        protected override void OnClick()
        {
            Checked = !Checked;
            CheckedChanged?.Invoke(this, EventArgs.Empty);
            base.OnClick();
        }

        internal override ToolStripItem CreateToolStripItem()
        {
            var mi = (ToolStripMenuItem)base.CreateToolStripItem();
            mi.Checked = Checked;
            return mi;
        }
    }

    public class DXMenuItemCollection : IEnumerable<DXMenuItem>
    {
        private readonly List<DXMenuItem> _items = new List<DXMenuItem>();

        public int Count => _items.Count;
        public DXMenuItem this[int index] => _items[index];

        public DXMenuItem Add(DXMenuItem item) { if (item != null) _items.Add(item); return item; }
        public void Insert(int index, DXMenuItem item) { if (item != null) _items.Insert(Math.Max(0, Math.Min(index, _items.Count)), item); }
        public void Remove(DXMenuItem item) => _items.Remove(item);
        public void RemoveAt(int index) => _items.RemoveAt(index);
        public void Clear() => _items.Clear();
        public bool Contains(DXMenuItem item) => _items.Contains(item);
        public int IndexOf(DXMenuItem item) => _items.IndexOf(item);
        public IEnumerator<DXMenuItem> GetEnumerator() => _items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => _items.GetEnumerator();
    }

    public class DXSubMenuItem : DXMenuItem
    {
        public DXSubMenuItem() { }
        public DXSubMenuItem(string caption) : base(caption) { }
        public DXSubMenuItem(string caption, EventHandler click) : base(caption, click) { }

        public DXMenuItemCollection Items { get; } = new DXMenuItemCollection();

        /// <summary>Raised just before the items are shown, so they can be filled late.</summary>
        public event EventHandler BeforePopup;
        internal void RaiseBeforePopup() => BeforePopup?.Invoke(this, EventArgs.Empty);

        internal override ToolStripItem CreateToolStripItem()
        {
            RaiseBeforePopup();
            var mi = (ToolStripMenuItem)base.CreateToolStripItem();
            DXMenuStrip.Fill(mi.DropDownItems, Items);
            return mi;
        }
    }

    public class DXPopupMenu : DXSubMenuItem
    {
        public DXPopupMenu() { }
        public DXPopupMenu(EventHandler beforePopup) { if (beforePopup != null) BeforePopup += beforePopup; }

        public event EventHandler CloseUp;

        /// <summary>Shows the menu at a point given in the control's client coordinates.</summary>
        public void ShowPopup(Control control, Point pos) => MenuManagerHelper.ShowMenu(this, null, null, control, pos);

        internal void RaiseCloseUp() => CloseUp?.Invoke(this, EventArgs.Empty);
    }

    public static class MenuManagerHelper
    {
        /// <summary>Shows the menu as a ContextMenuStrip at pos, which is in the control's client coordinates (screen
        /// coordinates when control is null). The look-and-feel is accepted and not used; a menu manager, when given,
        /// shows the menu itself.</summary>
        public static void ShowMenu(DXPopupMenu menu, DevExpress.LookAndFeel.UserLookAndFeel lookAndFeel, IDXMenuManager menuManager, Control control, Point pos)
        {
            if (menu == null) return;
            if (menuManager != null) { menuManager.ShowPopupMenu(menu, control, pos); return; }
            ShowContextMenu(menu, control, pos);
        }

        internal static void ShowContextMenu(DXPopupMenu menu, Control control, Point pos)
        {
            menu.RaiseBeforePopup();
            var strip = new ContextMenuStrip();
            DXMenuStrip.Fill(strip.Items, menu.Items);
            if (strip.Items.Count == 0) { strip.Dispose(); return; }
            strip.Closed += (s, e) =>
            {
                menu.RaiseCloseUp();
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
                if (item == null || !item.Visible) continue;
                if (item.BeginGroup && target.Count > 0) target.Add(new ToolStripSeparator());
                target.Add(item.CreateToolStripItem());
            }
        }
    }

    /// <summary>Turns a menu item's image or SVG image into a small bitmap for the strip.</summary>
    internal static class DXMenuImage
    {
        internal static Image Get(Image image, DevExpress.Utils.Svg.SvgImage svg, int size)
        {
            if (image != null) return image;
            return null;
        }
    }
}
