// Stand-in for DevExpress (not served here): item links (BarItemLink), link collections, LinkPersistInfo and LinksInfo.
// A link places one bar item in a ribbon group, menu, sub-item or status bar. Written from the calls in src/, built on
// WinForms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.XtraBars
{
    /// <summary>Whatever holds a link collection (ribbon group, menu, status bar…) and must redraw when it changes.</summary>
    internal interface IBarLinkOwner
    {
        void OnLinksChanged();
    }

    public class BarItemLink
    {
        private bool beginGroup;
        private bool visible = true;

        internal BarItemLink(BarItem item) { Item = item; }

        public BarItem Item { get; }
        public string Caption => Item?.Caption ?? "";
        public bool BeginGroup { get => beginGroup; set { if (beginGroup != value) { beginGroup = value; OwnerCollection?.Owner?.OnLinksChanged(); } } }
        public bool Visible { get => visible; set { if (visible != value) { visible = value; OwnerCollection?.Owner?.OnLinksChanged(); } } }
        public object Data { get; set; }

        internal BarItemLinkCollection OwnerCollection { get; set; }

        /// <summary>True when the link and its item are shown at run time.</summary>
        internal bool IsShown => visible && Item != null && Item.IsShown;

        public override string ToString() => Caption;
    }

    public class BarItemLinkCollection : IEnumerable<BarItemLink>
    {
        private readonly List<BarItemLink> links = new List<BarItemLink>();

        internal BarItemLinkCollection(IBarLinkOwner owner) { Owner = owner; }

        internal IBarLinkOwner Owner { get; }

        public int Count => links.Count;
        public BarItemLink this[int index] => links[index];

        public BarItemLink Add(BarItem item) => Insert(links.Count, item);

        public BarItemLink Add(BarItem item, bool beginGroup)
        {
            var link = Add(item);
            if (link != null) link.BeginGroup = beginGroup;
            return link;
        }

        public BarItemLink Insert(int index, BarItem item)
        {
            if (item == null) return null;
            if (index < 0 || index > links.Count) throw new ArgumentOutOfRangeException(nameof(index));
            var link = new BarItemLink(item) { OwnerCollection = this };
            links.Insert(index, link);
            item.links.Add(link);
            Owner?.OnLinksChanged();
            return link;
        }

        public void AddRange(BarItem[] items) { foreach (var i in items ?? new BarItem[0]) Add(i); }

        public void Remove(BarItemLink link)
        {
            if (link == null || !links.Remove(link)) return;
            Detach(link);
            Owner?.OnLinksChanged();
        }

        /// <summary>Removes every link of the item.</summary>
        public void Remove(BarItem item)
        {
            foreach (var l in links.Where(l => l.Item == item).ToList()) Remove(l);
        }

        public void RemoveAt(int index)
        {
            var link = links[index];
            links.RemoveAt(index);
            Detach(link);
            Owner?.OnLinksChanged();
        }

        public void Clear()
        {
            if (links.Count == 0) return;
            foreach (var l in links) Detach(l);
            links.Clear();
            Owner?.OnLinksChanged();
        }

        public bool Contains(BarItemLink link) => links.Contains(link);
        public int IndexOf(BarItemLink link) => links.IndexOf(link);

        private static void Detach(BarItemLink link)
        {
            link.Item?.links.Remove(link);
            link.OwnerCollection = null;
        }

        public IEnumerator<BarItemLink> GetEnumerator() => links.ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>One link as the designer writes it: the item and whether a separator comes before it.</summary>
    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) : this(item, false) { }
        public LinkPersistInfo(BarItem item, bool beginGroup) { Item = item; BeginGroup = beginGroup; }

        public BarItem Item { get; set; }
        public bool BeginGroup { get; set; }
    }

    /// <summary>The designer's list of links; each one added here is added at once to the owner's links.</summary>
    public class LinksInfo : IEnumerable<LinkPersistInfo>
    {
        private readonly List<LinkPersistInfo> infos = new List<LinkPersistInfo>();
        private readonly BarItemLinkCollection target;

        internal LinksInfo(BarItemLinkCollection target) { this.target = target; }

        public int Count => infos.Count;

        public void Add(LinkPersistInfo info)
        {
            if (info == null) return;
            infos.Add(info);
            target.Add(info.Item, info.BeginGroup);
        }

        public void AddRange(LinkPersistInfo[] items) { foreach (var i in items ?? new LinkPersistInfo[0]) Add(i); }

        public IEnumerator<LinkPersistInfo> GetEnumerator() => infos.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => infos.GetEnumerator();
    }
}
