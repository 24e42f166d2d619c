// Stand-in for DevExpress (not served here): RibbonControl, drawn as WinForms tool strips: a header strip with the page
// tabs (and the application button and quick access toolbar), and a strip with the selected page's groups and items.
// Right-clicking it shows the customization menu. Written from the calls in src/, built on WinForms.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars.Localization;
using DevExpress.XtraBars.Ribbon.ViewInfo;

namespace DevExpress.XtraBars.Ribbon
{
    /// <summary>The bar manager of a ribbon: it holds the ribbon's items.</summary>
    public class RibbonBarManager : BarManager
    {
        internal RibbonBarManager() { }
    }

    public class RibbonQuickAccessToolbar : IBarLinkOwner
    {
        private readonly RibbonControl ribbon;
        internal RibbonQuickAccessToolbar(RibbonControl ribbon) { this.ribbon = ribbon; ItemLinks = new BarItemLinkCollection(this); }
        public BarItemLinkCollection ItemLinks { get; }
        void IBarLinkOwner.OnLinksChanged() => ribbon.OnStructureChanged();
    }

    public delegate void RibbonCustomizationMenuEventHandler(object sender, RibbonCustomizationMenuEventArgs e);

    public class RibbonCustomizationMenuEventArgs : EventArgs
    {
        public RibbonCustomizationMenuEventArgs(PopupMenu menu, RibbonHitInfo hitInfo) { CustomizationMenu = menu; HitInfo = hitInfo; }
        public PopupMenu CustomizationMenu { get; }
        public RibbonHitInfo HitInfo { get; }
    }

    [ToolboxItem(false)]
    public class RibbonControl : Control, ISupportInitialize
    {
        private readonly ToolStrip header, body, qatBelow;
        private RibbonPage selectedPage;
        private bool minimized;
        private RibbonQuickAccessToolbarLocation toolbarLocation = RibbonQuickAccessToolbarLocation.Default;
        private DefaultBoolean showApplicationButton = DefaultBoolean.Default;
        private string applicationButtonText = "";
        private bool rebuildPosted, initializing;

        public RibbonControl()
        {
            Manager = new RibbonBarManager();
            Pages = new RibbonPageCollection(this);
            PageCategories = new RibbonPageCategoryCollection();
            Toolbar = new RibbonQuickAccessToolbar(this);
            ExpandCollapseItem = new BarButtonItem { Name = "ExpandCollapseItem" };
            ExpandCollapseItem.ItemClick += (s, e) => Minimized = !Minimized;

            Dock = DockStyle.Top;
            // This stub lays the ribbon out as stacked WinForms tool strips: a header for the
            // application button, toolbar and page tabs, an optional strip for the toolbar below
            // the ribbon, and a body holding the selected page's groups in one row, each led by a
            // caption label. DevExpress instead paints its own ribbon, with each group's caption
            // under that group's items.
            header = NewStrip();
            body = NewStrip();
            body.ImageScalingSize = new Size(32, 32);
            qatBelow = NewStrip();
            // Top-docked controls added later sit higher: body at the bottom, the header on top.
            Controls.Add(body);
            Controls.Add(qatBelow);
            Controls.Add(header);
            header.MouseDown += Strip_MouseDown;
            body.MouseDown += Strip_MouseDown;
            qatBelow.MouseDown += Strip_MouseDown;
            Rebuild();
        }

        private static ToolStrip NewStrip() => new ToolStrip
        {
            Dock = DockStyle.Top,
            GripStyle = ToolStripGripStyle.Hidden,
            RenderMode = ToolStripRenderMode.System,
            ShowItemToolTips = true,
            CanOverflow = true,
            Stretch = true,
        };

        public RibbonBarManager Manager { get; }
        public BarManagerItems Items => Manager.Items;
        public RibbonPageCollection Pages { get; }
        public RibbonPageCategoryCollection PageCategories { get; }
        public RibbonQuickAccessToolbar Toolbar { get; }
        public BarButtonItem ExpandCollapseItem { get; }
        public RibbonStatusBar StatusBar { get; set; }
        public int MaxItemId { get => Manager.MaxItemId; set => Manager.MaxItemId = value; }

        /// <summary>The application menu (or other drop-down) the application button opens.</summary>
        public object ApplicationButtonDropDownControl { get; set; }
        public DefaultBoolean ShowApplicationButton { get => showApplicationButton; set { showApplicationButton = value; OnStructureChanged(); } }
        public string ApplicationButtonText { get => applicationButtonText; set { applicationButtonText = value ?? ""; OnStructureChanged(); } }

        public RibbonQuickAccessToolbarLocation ToolbarLocation
        {
            get => toolbarLocation;
            set { if (toolbarLocation != value) { toolbarLocation = value; OnStructureChanged(); } }
        }

        /// <summary>A minimized ribbon shows only its page tabs.</summary>
        public bool Minimized
        {
            get => minimized;
            set { if (minimized != value) { minimized = value; OnStructureChanged(); } }
        }

        public RibbonPage SelectedPage
        {
            get => selectedPage;
            set
            {
                if (value != null && !Pages.Contains(value)) return;
                if (selectedPage == value) return;
                selectedPage = value;
                OnStructureChanged();
                SelectedPageChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler SelectedPageChanged;
        public event RibbonCustomizationMenuEventHandler ShowCustomizationMenu;

        public void BeginInit() { initializing = true; }
        public void EndInit() { initializing = false; OnPagesChanged(); }

        /// <summary>What lies under a point given in the ribbon's client coordinates.</summary>
        public RibbonHitInfo CalcHitInfo(Point pt)
        {
            var hi = new RibbonHitInfo();
            foreach (var strip in new[] { header, qatBelow, body })
            {
                if (!strip.Visible || !strip.Bounds.Contains(pt)) continue;
                var ti = strip.GetItemAt(new Point(pt.X - strip.Left, pt.Y - strip.Top));
                switch (ti?.Tag)
                {
                    case RibbonPage page:
                        hi.HitTest = RibbonHitTest.PageHeader; hi.Page = page; break;
                    case RibbonPageGroup group:
                        hi.HitTest = RibbonHitTest.PageGroupCaption; hi.PageGroup = group; hi.Page = group.Page; break;
                    case BarItemLink link:
                        hi.HitTest = RibbonHitTest.Item; hi.Item = link;
                        hi.PageGroup = link.OwnerCollection?.Owner as RibbonPageGroup; hi.Page = hi.PageGroup?.Page; break;
                    case ApplicationMenu _:
                        hi.HitTest = RibbonHitTest.ApplicationButton; break;
                    default:
                        hi.HitTest = strip == body ? RibbonHitTest.PageGroup : RibbonHitTest.PageHeaderBackground; break;
                }
                break;
            }
            return hi;
        }

        /// <summary>Shows the customization form: every page's groups and items, with a check box per item that says
        /// whether it is shown.</summary>
        public void ShowCustomizationForm()
        {
            using (var f = new RibbonCustomizationForm(this)) f.ShowDialog(FindForm());
        }

        public void SaveLayoutToXml(string xmlFile) => RibbonLayoutXml.Save(this, xmlFile);
        public void RestoreLayoutFromXml(string xmlFile) => RibbonLayoutXml.Restore(this, xmlFile);

        // ----- structure changes -----

        internal void OnPagesChanged()
        {
            if (!initializing && (selectedPage == null || !Pages.Contains(selectedPage) || !selectedPage.Visible))
            {
                var first = Pages.FirstOrDefault(p => p.Visible);
                if (selectedPage != first) SelectedPage = first;
                else if (selectedPage != null && !Pages.Contains(selectedPage)) { selectedPage = null; SelectedPageChanged?.Invoke(this, EventArgs.Empty); }
            }
            OnStructureChanged();
        }

        internal void OnPageVisibleChanged(RibbonPage page)
        {
            if (page == selectedPage && !page.Visible) SelectedPage = Pages.FirstOrDefault(p => p.Visible);
            else if (selectedPage == null && page.Visible) SelectedPage = page;
            OnStructureChanged();
        }

        /// <summary>Redraws the strips once the current message is done (many changes in a row redraw once).</summary>
        internal void OnStructureChanged()
        {
            if (!IsHandleCreated || IsDisposed) return;
            if (rebuildPosted) return;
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
            SuspendLayout();
            try
            {
                RebuildHeader();
                RebuildQatBelow();
                RebuildBody();
            }
            finally { ResumeLayout(true); }
            int h = header.PreferredSize.Height;
            if (qatBelow.Visible) h += qatBelow.PreferredSize.Height;
            if (body.Visible) h += body.PreferredSize.Height;
            Height = h;
        }

        private bool QatAbove => toolbarLocation == RibbonQuickAccessToolbarLocation.Default || toolbarLocation == RibbonQuickAccessToolbarLocation.Above;

        private void RebuildHeader()
        {
            ClearStrip(header);
            if (showApplicationButton != DefaultBoolean.False)
            {
                var app = new ToolStripDropDownButton(string.IsNullOrEmpty(applicationButtonText) ? "≡" : BarStrip.Text(applicationButtonText))
                {
                    Tag = ApplicationButtonDropDownControl as ApplicationMenu,
                    Font = new Font(header.Font, FontStyle.Bold),
                };
                if (ApplicationButtonDropDownControl is ApplicationMenu menu)
                    app.DropDownOpening += (s, e) => { app.DropDownItems.Clear(); BarStrip.FillMenu(app.DropDownItems, menu.ItemLinks); };
                app.DropDownItems.Add(new ToolStripMenuItem(" ")); // filled on opening
                header.Items.Add(app);
                header.Items.Add(new ToolStripSeparator());
            }
            if (QatAbove && Toolbar.ItemLinks.Any(l => l.IsShown))
            {
                foreach (var link in Toolbar.ItemLinks.Where(l => l.IsShown)) header.Items.Add(BarStrip.CreateToolItem(link, false));
                header.Items.Add(new ToolStripSeparator());
            }
            foreach (var page in Pages.Where(p => p.Visible))
            {
                header.Items.Add(new ToolStripButton(BarStrip.Text(page.Text))
                {
                    Tag = page,
                    Checked = page == selectedPage,
                    Image = page.ImageOptions.Image,
                    DisplayStyle = page.ImageOptions.Image != null ? ToolStripItemDisplayStyle.ImageAndText : ToolStripItemDisplayStyle.Text,
                    Font = page == selectedPage ? new Font(header.Font, FontStyle.Bold) : header.Font,
                });
            }
            var toggle = new ToolStripButton(minimized ? "▼" : "▲")
            {
                Tag = ExpandCollapseItem.links.FirstOrDefault(),
                Alignment = ToolStripItemAlignment.Right,
                ToolTipText = BarLocalizer.Active.GetLocalizedString(BarString.MinimizeRibbon),
            };
            toggle.Click += (s, e) => ExpandCollapseItem.PerformClick(null);
            header.Items.Add(toggle);
        }

        private void RebuildQatBelow()
        {
            ClearStrip(qatBelow);
            bool show = toolbarLocation == RibbonQuickAccessToolbarLocation.Below && Toolbar.ItemLinks.Any(l => l.IsShown);
            if (show) foreach (var link in Toolbar.ItemLinks.Where(l => l.IsShown)) qatBelow.Items.Add(BarStrip.CreateToolItem(link, false));
            qatBelow.Visible = show;
        }

        private void RebuildBody()
        {
            ClearStrip(body);
            // A minimized ribbon hides the body here, and clicking a tab only selects the page.
            // DevExpress instead shows the clicked page's groups in a drop-down over the form, and
            // the ribbon stays minimized.
            body.Visible = !minimized && selectedPage != null;
            if (!body.Visible) return;
            bool first = true;
            foreach (var group in selectedPage.Groups)
            {
                var links = group.ItemLinks.Where(l => l.IsShown).ToList();
                if (links.Count == 0) continue;
                if (!first) body.Items.Add(new ToolStripSeparator());
                first = false;
                body.Items.Add(new ToolStripLabel(BarStrip.Text(group.Text))
                {
                    Tag = group,
                    ForeColor = SystemColors.GrayText,
                    Font = new Font(body.Font, FontStyle.Italic),
                });
                foreach (var link in links)
                {
                    if (link.BeginGroup) body.Items.Add(new ToolStripSeparator());
                    bool large = (link.Item.RibbonStyle & RibbonItemStyles.Large) != 0;
                    body.Items.Add(BarStrip.CreateToolItem(link, large));
                }
            }
        }

        private static void ClearStrip(ToolStrip strip)
        {
            var old = strip.Items.Cast<ToolStripItem>().ToList();
            strip.Items.Clear();
            foreach (var i in old) i.Dispose();
        }

        // ----- mouse -----

        private void Strip_MouseDown(object sender, MouseEventArgs e)
        {
            var strip = (ToolStrip)sender;
            var pt = new Point(e.X + strip.Left, e.Y + strip.Top);
            var args = new DXMouseEventArgs(e.Button, e.Clicks, pt.X, pt.Y, e.Delta);
            OnMouseDown(args);
            if (args.Handled) return;
            var hi = CalcHitInfo(pt);
            if (e.Button == MouseButtons.Left && hi.HitTest == RibbonHitTest.PageHeader && hi.Page != null)
            {
                if (e.Clicks > 1) Minimized = !Minimized;
                else SelectedPage = hi.Page;
            }
            else if (e.Button == MouseButtons.Right)
            {
                ShowCustomizationMenuAt(hi, strip.PointToScreen(e.Location));
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e is DXMouseEventArgs dx && dx.Handled) return;
            if (!(e is DXMouseEventArgs) && e.Button == MouseButtons.Right)
                ShowCustomizationMenuAt(CalcHitInfo(e.Location), PointToScreen(e.Location));
        }

        /// <summary>Builds the standard customization menu, lets ShowCustomizationMenu change it, and shows it.</summary>
        private void ShowCustomizationMenuAt(RibbonHitInfo hi, Point screen)
        {
            var loc = BarLocalizer.Active;
            var menu = new PopupMenu(Manager);
            var link = hi.Item;
            if (link?.Item != null && link.Item != ExpandCollapseItem)
            {
                bool inToolbar = link.OwnerCollection == Toolbar.ItemLinks;
                var qat = new BarButtonItem { Caption = loc.GetLocalizedString(inToolbar ? BarString.CustomizationRemoveFromQAToolbar : BarString.CustomizationAddQAToolbar) };
                var target = link.Item;
                qat.ItemClick += (s, e) =>
                {
                    if (inToolbar) Toolbar.ItemLinks.Remove(link);
                    else if (!Toolbar.ItemLinks.Any(l => l.Item == target)) Toolbar.ItemLinks.Add(target);
                };
                menu.ItemLinks.Add(qat);
            }
            bool above = QatAbove;
            var loc2 = new BarButtonItem { Caption = loc.GetLocalizedString(above ? BarString.ShowQuickAccessToolbarBelowRibbon : BarString.ShowQuickAccessToolbarAboveRibbon) };
            loc2.ItemClick += (s, e) => ToolbarLocation = above ? RibbonQuickAccessToolbarLocation.Below : RibbonQuickAccessToolbarLocation.Above;
            menu.ItemLinks.Add(loc2, true);
            var custom = new BarButtonItem { Caption = loc.GetLocalizedString(BarString.CustomizeRuntimeItem) };
            custom.ItemClick += (s, e) => ShowCustomizationForm();
            menu.ItemLinks.Add(custom, true);
            var min = new BarButtonItem { Caption = loc.GetLocalizedString(BarString.MinimizeRibbon) };
            min.ItemClick += (s, e) => Minimized = !Minimized;
            menu.ItemLinks.Add(min, true);

            // The menu lives for one showing; its links are dropped afterwards so the items it borrowed keep no
            // trace of it.
            menu.CloseUp += (s, e) => BarStrip.DisposeLater(menu);
            var args = new RibbonCustomizationMenuEventArgs(menu, hi);
            ShowCustomizationMenu?.Invoke(this, args);
            menu.ShowPopup(screen);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Manager.Dispose();
            base.Dispose(disposing);
        }
    }
}
