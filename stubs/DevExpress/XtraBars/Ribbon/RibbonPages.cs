// Stand-in for DevExpress (not served here): ribbon pages, page groups, page categories and their collections. They
// keep the structure the program builds and rearranges; the ribbon redraws itself when they change. Written from the
// calls in src/, built on WinForms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonPageImageOptions
    {
        public Image Image { get; set; }
        public DevExpress.Utils.Svg.SvgImage SvgImage { get; set; }
    }

    [ToolboxItem(false), DesignTimeVisible(false)]
    public class RibbonPage : Component
    {
        private string text = "";
        private bool visible = true;

        public RibbonPage() { Groups = new RibbonPageGroupCollection(this); }

        public string Name { get; set; } = "";
        public string Text { get => text; set { if (text != (value ?? "")) { text = value ?? ""; Ribbon?.OnStructureChanged(); } } }
        public bool Visible { get => visible; set { if (visible != value) { visible = value; Ribbon?.OnPageVisibleChanged(this); } } }
        public RibbonPageGroupCollection Groups { get; }
        public RibbonPageImageOptions ImageOptions { get; } = new RibbonPageImageOptions();

        /// <summary>The ribbon whose Pages hold this page.</summary>
        internal RibbonControl Ribbon { get; set; }

        public override string ToString() => text;
    }

    [ToolboxItem(false), DesignTimeVisible(false)]
    public class RibbonPageGroup : Component, IBarLinkOwner
    {
        private string text = "";
        public RibbonPageGroup() { ItemLinks = new BarItemLinkCollection(this); }
        public RibbonPageGroup(string text) : this() { this.text = text ?? ""; }

        public string Name { get; set; } = "";
        public string Text { get => text; set { if (text != (value ?? "")) { text = value ?? ""; Page?.Ribbon?.OnStructureChanged(); } } }
        public BarItemLinkCollection ItemLinks { get; }

        /// <summary>The page whose Groups hold this group.</summary>
        internal RibbonPage Page { get; set; }

        void IBarLinkOwner.OnLinksChanged() => Page?.Ribbon?.OnStructureChanged();

        public override string ToString() => text;
    }

    /// <summary>A coloured set of pages; the stand-in keeps categories in a list and does not draw them.</summary>
    public class RibbonPageCategory : Component
    {
        /// <summary>
        /// Only the text is kept; DevExpress's RibbonPageCategory also has its own Pages collection
        /// and a Color, which this stub lacks.
        /// </summary>
        public string Text { get; set; } = "";
    }

    /// <summary>A list that tells its owner when items come and go.</summary>
    public abstract class RibbonOwnedList<T> : IEnumerable<T> where T : class
    {
        protected readonly List<T> list = new List<T>();

        public int Count => list.Count;
        public T this[int index] => list[index];

        public void Add(T item) => Insert(list.Count, item);
        public void AddRange(T[] items) { foreach (var i in items ?? new T[0]) Add(i); }

        public void Insert(int index, T item)
        {
            if (item == null) return;
            if (list.Contains(item)) list.Remove(item);
            if (index < 0 || index > list.Count) throw new ArgumentOutOfRangeException(nameof(index));
            list.Insert(index, item);
            OnAdded(item);
            OnChanged();
        }

        public void Remove(T item)
        {
            if (item == null || !list.Remove(item)) return;
            OnRemoved(item);
            OnChanged();
        }

        public void RemoveAt(int index)
        {
            var item = list[index];
            list.RemoveAt(index);
            OnRemoved(item);
            OnChanged();
        }

        public void Clear()
        {
            if (list.Count == 0) return;
            var old = list.ToList();
            list.Clear();
            foreach (var i in old) OnRemoved(i);
            OnChanged();
        }

        public bool Contains(T item) => list.Contains(item);
        public int IndexOf(T item) => list.IndexOf(item);

        protected virtual void OnAdded(T item) { }
        protected virtual void OnRemoved(T item) { }
        protected virtual void OnChanged() { }

        public IEnumerator<T> GetEnumerator() => list.ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class RibbonPageCollection : RibbonOwnedList<RibbonPage>
    {
        private readonly RibbonControl ribbon;

        internal RibbonPageCollection(RibbonControl ribbon) { this.ribbon = ribbon; }

        protected override void OnAdded(RibbonPage item)
        {
            if (item.Ribbon != null && item.Ribbon != ribbon) item.Ribbon.Pages.Remove(item);
            item.Ribbon = ribbon;
        }

        protected override void OnRemoved(RibbonPage item)
        {
            if (item.Ribbon == ribbon) item.Ribbon = null;
        }

        protected override void OnChanged() => ribbon.OnPagesChanged();
    }

    public class RibbonPageGroupCollection : RibbonOwnedList<RibbonPageGroup>
    {
        private readonly RibbonPage page;

        internal RibbonPageGroupCollection(RibbonPage page) { this.page = page; }

        protected override void OnAdded(RibbonPageGroup item)
        {
            // A group sits on one page only.
            if (item.Page != null && item.Page != page) item.Page.Groups.Remove(item);
            item.Page = page;
        }

        protected override void OnRemoved(RibbonPageGroup item)
        {
            if (item.Page == page) item.Page = null;
        }

        protected override void OnChanged() => page.Ribbon?.OnStructureChanged();
    }

    public class RibbonPageCategoryCollection : RibbonOwnedList<RibbonPageCategory>
    {
        internal RibbonPageCategoryCollection() { }
    }
}
