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

        internal BarItemLink(BarItem item) { Item = item; }

        public BarItem Item { get; }
        public bool BeginGroup { get => beginGroup; set { if (beginGroup != value) { beginGroup = value; OwnerCollection?.Owner?.OnLinksChanged(); } } }

        internal BarItemLinkCollection OwnerCollection { get; set; }

        /// <summary>True when the item is shown at run time.</summary>
        internal bool IsShown => Item != null && Item.IsShown;

        public override string ToString() => Item?.Caption ?? "";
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

        public void Remove(BarItemLink link)
        {
            if (link == null || !links.Remove(link)) return;
            Detach(link);
            Owner?.OnLinksChanged();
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

        public BarItem Item { get; }
        public bool BeginGroup { get; }
    }

    /// <summary>The designer's list of links; each one added here is added at once to the owner's links.</summary>
    public class LinksInfo
    {
        private readonly List<LinkPersistInfo> infos = new List<LinkPersistInfo>();
        private readonly BarItemLinkCollection target;

        internal LinksInfo(BarItemLinkCollection target) { this.target = target; }

        private void Add(LinkPersistInfo info)
        {
            if (info == null) return;
            infos.Add(info);
            target.Add(info.Item, info.BeginGroup);
        }

        public void AddRange(LinkPersistInfo[] items) { foreach (var i in items ?? new LinkPersistInfo[0]) Add(i); }
    }
}
