// Stand-in for DevExpress (not served here): DocumentManager with its views. With a TabbedView, the MDI children of
// the parent form open maximized and a tab strip above them lists them (click a tab to bring its form forward, × to
// close it). Written from the calls in src/, built on WinForms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking2010.Views;
using DevExpress.XtraBars.Docking2010.Views.Tabbed;

namespace DevExpress.XtraBars.Docking2010
{
    public class DocumentManager : Component
    {
        private Form mdiParent;
        private BaseView view;
        private ToolStrip tabs;
        private MdiClient client;
        private bool rebuildPosted;

        public DocumentManager() { ViewCollection = new BaseViewCollection(); }

        public Form MdiParent { get => mdiParent; set { Detach(); mdiParent = value; Attach(); } }
        public BaseView View { get => view; set { Detach(); view = value; if (value != null && !ViewCollection.Contains(value)) ViewCollection.Add(value); Attach(); } }
        public BaseViewCollection ViewCollection { get; }

        private void Attach()
        {
            if (mdiParent == null || !(view is TabbedView)) return;
            mdiParent.IsMdiContainer = true;
            client = mdiParent.Controls.OfType<MdiClient>().FirstOrDefault();
            tabs = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden, RenderMode = ToolStripRenderMode.System, Visible = false };
            mdiParent.Controls.Add(tabs);
            // Laid out after the ribbon and before the MDI area (docking runs from the last child to the first).
            tabs.BringToFront();
            client?.BringToFront();
            mdiParent.MdiChildActivate += Parent_MdiChildActivate;
            if (client != null) { client.ControlAdded += Client_ControlAdded; client.ControlRemoved += Client_ControlRemoved; }
            Rebuild();
        }

        private void Detach()
        {
            if (tabs == null) return;
            mdiParent.MdiChildActivate -= Parent_MdiChildActivate;
            if (client != null) { client.ControlAdded -= Client_ControlAdded; client.ControlRemoved -= Client_ControlRemoved; }
            tabs.Parent?.Controls.Remove(tabs);
            tabs.Dispose();
            tabs = null;
            client = null;
        }

        private void Client_ControlAdded(object sender, ControlEventArgs e)
        {
            if (e.Control is Form f)
            {
                f.TextChanged += Child_Changed;
                // A tabbed document fills the MDI area.
                f.WindowState = FormWindowState.Maximized;
                f.Shown += Child_Shown;
            }
            PostRebuild();
        }

        private static void Child_Shown(object sender, EventArgs e)
        {
            var f = (Form)sender;
            f.Shown -= Child_Shown;
            if (f.WindowState != FormWindowState.Maximized) f.WindowState = FormWindowState.Maximized;
        }

        private void Client_ControlRemoved(object sender, ControlEventArgs e)
        {
            if (e.Control is Form f) f.TextChanged -= Child_Changed;
            PostRebuild();
        }

        private void Child_Changed(object sender, EventArgs e) => PostRebuild();
        private void Parent_MdiChildActivate(object sender, EventArgs e)
        {
            var active = mdiParent?.ActiveMdiChild;
            if (active != null && active.WindowState != FormWindowState.Maximized) active.WindowState = FormWindowState.Maximized;
            PostRebuild();
        }

        private void PostRebuild()
        {
            if (tabs == null || rebuildPosted || mdiParent == null || !mdiParent.IsHandleCreated || mdiParent.IsDisposed) { if (!rebuildPosted) Rebuild(); return; }
            rebuildPosted = true;
            mdiParent.BeginInvoke(new Action(() => { rebuildPosted = false; Rebuild(); }));
        }

        private void Rebuild()
        {
            if (tabs == null || tabs.IsDisposed) return;
            var old = tabs.Items.Cast<ToolStripItem>().ToList();
            tabs.Items.Clear();
            foreach (var i in old) i.Dispose();
            var children = mdiParent.MdiChildren.Where(c => !c.IsDisposed && c.Visible).ToList();
            var active = mdiParent.ActiveMdiChild;
            foreach (var child in children)
            {
                var tab = new ToolStripButton(BarStrip.Text(string.IsNullOrWhiteSpace(child.Text) ? child.Name : child.Text))
                {
                    Checked = child == active,
                    Tag = child,
                    Font = child == active ? new Font(tabs.Font, FontStyle.Bold) : tabs.Font,
                };
                var target = child;
                // Each tab is a plain tool-strip button that activates its form when clicked; the
                // DevExpress tab headers can also be dragged to reorder or float documents, which
                // this stub does not support.
                tab.Click += (s, e) => target.Activate();
                tabs.Items.Add(tab);
            }
            if (active != null && children.Contains(active))
            {
                var close = new ToolStripButton("×") { Alignment = ToolStripItemAlignment.Right, ToolTipText = active.Text };
                var target = active;
                close.Click += (s, e) => target.Close();
                tabs.Items.Add(close);
            }
            tabs.Visible = children.Count > 0;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Detach();
            base.Dispose(disposing);
        }
    }
}

namespace DevExpress.XtraBars.Docking2010.Views
{
    public abstract class BaseView : Component { }

    public class BaseViewCollection : IEnumerable<BaseView>
    {
        private readonly List<BaseView> list = new List<BaseView>();
        public void Add(BaseView view) { if (view != null && !list.Contains(view)) list.Add(view); }
        public void AddRange(BaseView[] views) { foreach (var v in views ?? new BaseView[0]) Add(v); }
        public bool Contains(BaseView view) => list.Contains(view);
        public IEnumerator<BaseView> GetEnumerator() => list.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => list.GetEnumerator();
    }
}

namespace DevExpress.XtraBars.Docking2010.Views.Tabbed
{
    /// <summary>Shows the MDI children as tabs.</summary>
    public class TabbedView : DevExpress.XtraBars.Docking2010.Views.BaseView
    {
        public TabbedView() { }
    }
}
