// Stand-in for DevExpress (not served here): saving and restoring a ribbon's layout as XML (page order and texts, the
// groups of each page with their links, item visibility, the quick access toolbar and the minimized state), and
// RibbonSourceStateInfo, the register of each ribbon's layout as first built. Written from the calls in src/, built on
// WinForms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace DevExpress.XtraBars.Ribbon
{
    /// <summary>
    /// Saves a ribbon's layout as XML and applies it back by matching names, and keeps a static
    /// register of each ribbon's layout as XML text. ToXml writes the minimized state, toolbar
    /// location, toolbar links, item visibility and each page's groups and links, skipping items
    /// without a name. Save writes that as UTF-8 without a byte-order mark, and Restore loads the
    /// file, if it exists, into Apply. Apply sets item visibility, reorders pages and groups, and
    /// rebuilds each named group's links: saved named links first, then its unnamed ones. It then
    /// replaces the toolbar links, location and minimized state. RibbonSourceStateInfo.Create
    /// stores ToXml's text under the ribbon in Info.
    /// </summary>
    internal static class RibbonLayoutXml
    {
        private static XElement Prop(string name, object value) => new XElement("property", new XAttribute("name", name), value?.ToString() ?? "");
        private static string PropOf(XElement e, string name) => e.Elements("property").FirstOrDefault(p => (string)p.Attribute("name") == name)?.Value;

        internal static XDocument ToXml(RibbonControl ribbon)
        {
            var root = new XElement("XtraSerializer", new XAttribute("version", "1.0"), new XAttribute("application", "Ribbon"),
                Prop("Minimized", ribbon.Minimized),
                Prop("ToolbarLocation", ribbon.ToolbarLocation),
                new XElement("Toolbar", ribbon.Toolbar.ItemLinks.Where(l => !string.IsNullOrEmpty(l.Item?.Name))
                    .Select(l => new XElement("link", Prop("Item", l.Item.Name)))),
                new XElement("Items", ribbon.Items.Where(i => !string.IsNullOrEmpty(i.Name))
                    .Select(i => new XElement("item", Prop("Name", i.Name), Prop("Visibility", i.Visibility)))),
                new XElement("Pages", ribbon.Pages.Select(p => new XElement("page",
                    Prop("Name", p.Name), Prop("Text", p.Text),
                    new XElement("Groups", p.Groups.Select(g => new XElement("group",
                        Prop("Name", g.Name), Prop("Text", g.Text),
                        new XElement("Links", g.ItemLinks.Where(l => !string.IsNullOrEmpty(l.Item?.Name))
                            .Select(l => new XElement("link", Prop("Item", l.Item.Name), Prop("BeginGroup", l.BeginGroup)))))))))));
            return new XDocument(root);
        }

        internal static void Save(RibbonControl ribbon, string path)
        {
            using (var w = new StreamWriter(path, false, new UTF8Encoding(false)))
                ToXml(ribbon).Save(w);
        }

        internal static void Restore(RibbonControl ribbon, string path)
        {
            if (!File.Exists(path)) return;
            Apply(ribbon, XDocument.Load(path));
        }

        /// <summary>Puts back what the XML holds for the pages, groups and items found by name; anything the XML
        /// does not name stays as it is. Links to items without a name are kept after the restored ones.</summary>
        internal static void Apply(RibbonControl ribbon, XDocument doc)
        {
            var root = doc.Root;
            if (root == null) return;
            var items = ribbon.Items.Where(i => !string.IsNullOrEmpty(i.Name)).GroupBy(i => i.Name).ToDictionary(g => g.Key, g => g.First());

            foreach (var e in root.Element("Items")?.Elements("item") ?? Enumerable.Empty<XElement>())
            {
                if (items.TryGetValue(PropOf(e, "Name") ?? "", out var item) &&
                    Enum.TryParse(PropOf(e, "Visibility"), out BarItemVisibility vis))
                    item.Visibility = vis;
            }

            var savedPages = root.Element("Pages")?.Elements("page").ToList();
            if (savedPages != null)
            {
                var pages = ribbon.Pages.ToList();
                var groups = pages.SelectMany(p => p.Groups).Where(g => !string.IsNullOrEmpty(g.Name))
                    .GroupBy(g => g.Name).ToDictionary(g => g.Key, g => g.First());
                var order = new List<RibbonPage>();
                foreach (var pe in savedPages)
                {
                    var page = pages.FirstOrDefault(p => !string.IsNullOrEmpty(p.Name) && p.Name == PropOf(pe, "Name"));
                    if (page == null || order.Contains(page)) continue;
                    order.Add(page);
                    string text = PropOf(pe, "Text");
                    if (!string.IsNullOrEmpty(text)) page.Text = text;
                    int gi = 0;
                    foreach (var ge in pe.Element("Groups")?.Elements("group") ?? Enumerable.Empty<XElement>())
                    {
                        if (!groups.TryGetValue(PropOf(ge, "Name") ?? "", out var group)) continue;
                        string gtext = PropOf(ge, "Text");
                        if (!string.IsNullOrEmpty(gtext)) group.Text = gtext;
                        if (group.Page != page || page.Groups.IndexOf(group) != gi) page.Groups.Insert(Math.Min(gi, page.Groups.Count), group);
                        gi++;
                        var keep = group.ItemLinks.Where(l => string.IsNullOrEmpty(l.Item?.Name)).Select(l => l.Item).ToList();
                        var saved = (ge.Element("Links")?.Elements("link") ?? Enumerable.Empty<XElement>())
                            .Select(le => (name: PropOf(le, "Item") ?? "", begin: PropOf(le, "BeginGroup") == "True"))
                            .Where(x => items.ContainsKey(x.name)).ToList();
                        group.ItemLinks.Clear();
                        foreach (var (name, begin) in saved) group.ItemLinks.Add(items[name], begin);
                        foreach (var item in keep) group.ItemLinks.Add(item);
                    }
                }
                for (int i = 0; i < order.Count; i++)
                    if (ribbon.Pages.IndexOf(order[i]) != i) ribbon.Pages.Insert(i, order[i]);
            }

            var toolbar = root.Element("Toolbar");
            if (toolbar != null)
            {
                ribbon.Toolbar.ItemLinks.Clear();
                foreach (var le in toolbar.Elements("link"))
                    if (items.TryGetValue(PropOf(le, "Item") ?? "", out var item)) ribbon.Toolbar.ItemLinks.Add(item);
            }
            if (Enum.TryParse(PropOf(root, "ToolbarLocation"), out RibbonQuickAccessToolbarLocation loc)) ribbon.ToolbarLocation = loc;
            if (bool.TryParse(PropOf(root, "Minimized"), out bool min)) ribbon.Minimized = min;
        }
    }

    /// <summary>The register of ribbons whose first-built layout is kept (Info maps each ribbon to its layout XML).
    /// Create records a ribbon's current layout.</summary>
    public class RibbonSourceStateInfo
    {
        private static readonly RibbonSourceStateInfo instance = new RibbonSourceStateInfo();

        public static RibbonSourceStateInfo Instance => instance;

        public readonly IDictionary Info = new Hashtable();

        public static void Create(RibbonControl ribbon)
        {
            if (ribbon == null) return;
            instance.Info[ribbon] = RibbonLayoutXml.ToXml(ribbon).ToString();
        }
    }
}
