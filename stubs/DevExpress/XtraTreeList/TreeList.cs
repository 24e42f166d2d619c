// Stand-in for DevExpress (not served here): TreeList, a tree of nodes with column values, shown through a WinForms
// TreeView (a node shows its first value), with focus, expand/collapse, hit test and node styles.
// Written from the calls in src/, built on WinForms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    /// <summary>
    /// A TreeList is a UserControl filled by a WinForms TreeView. Each TreeListNode owns a TreeNode
    /// whose Tag points back to it and whose text is its first value, and TreeListNodes keeps its
    /// own list in step with the TreeView's node collection. While the control itself changes the
    /// TreeView (focus, expand, collapse, filter), the syncing flag stops the TreeView's select and
    /// expand events from feeding back; user actions flow the other way, into FocusedNode and each
    /// node's expanded flag. Setting FocusedNode expands the node's ancestors, selects its TreeNode
    /// and raises FocusedNodeChanged. Removing the focused node, or one of its ancestors, clears
    /// focus. Node text is drawn by the control with the colours and font a NodeCellStyle handler
    /// sets, and mouse events are passed on in this control's coordinates.
    /// </summary>
    public enum HitInfoType { None, Empty, Cell, Button, Row, StateImage, SelectImage }

    public class FocusedNodeChangedEventArgs : EventArgs
    {
        public FocusedNodeChangedEventArgs(TreeListNode node) { Node = node; }
        public TreeListNode Node { get; }
    }
    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);

    /// <summary>Raised while a node is drawn; the appearance set here is used for its text.</summary>
    public class GetCustomNodeCellStyleEventArgs : EventArgs
    {
        public GetCustomNodeCellStyleEventArgs(TreeListNode node, AppearanceObject appearance)
        {
            Node = node;
            Appearance = appearance;
        }
        public TreeListNode Node { get; }
        public AppearanceObject Appearance { get; }
    }
    public delegate void GetCustomNodeCellStyleEventHandler(object sender, GetCustomNodeCellStyleEventArgs e);

    public class TreeListHitInfo
    {
        public TreeListNode Node { get; internal set; }
        public HitInfoType HitInfoType { get; internal set; } = HitInfoType.None;
    }

    public partial class TreeList : UserControl, ISupportInitialize
    {
        private readonly TreeView tree;
        private TreeListNode focusedNode;
        private int unboundLock;
        private bool syncing;

        public TreeList()
        {
            Nodes = new TreeListNodes(this, null);
            tree = new TreeView
            {
                Dock = DockStyle.Fill,
                BorderStyle = BorderStyle.None,
                HideSelection = false,
                FullRowSelect = true,
                DrawMode = TreeViewDrawMode.OwnerDrawText,
                ShowLines = true,
            };
            tree.AfterSelect += (s, e) => { if (!syncing) FocusedNode = e.Node?.Tag as TreeListNode; };
            tree.DrawNode += Tree_DrawNode;
            tree.AfterExpand += (s, e) => { if (!syncing && e.Node?.Tag is TreeListNode n) n.SetExpandedFromUI(true); };
            tree.AfterCollapse += (s, e) => { if (!syncing && e.Node?.Tag is TreeListNode n) n.SetExpandedFromUI(false); };
            tree.MouseClick += (s, e) => OnMouseClick(ToOwner(e));
            tree.MouseDoubleClick += (s, e) => { OnDoubleClick(ToOwner(e)); OnMouseDoubleClick(ToOwner(e)); };
            tree.MouseDown += (s, e) => OnMouseDown(ToOwner(e));
            tree.MouseUp += (s, e) => OnMouseUp(ToOwner(e));
            tree.KeyDown += (s, e) => OnKeyDown(e);
            tree.Click += (s, e) => OnClick(e);
            Controls.Add(tree);
        }

        private MouseEventArgs ToOwner(MouseEventArgs e)
        {
            Point p = PointToClient(tree.PointToScreen(e.Location));
            return new DXMouseEventArgs(e.Button, e.Clicks, p.X, p.Y, e.Delta);
        }

        internal TreeView InnerTree => tree;

        public TreeListNodes Nodes { get; }

        public event FocusedNodeChangedEventHandler FocusedNodeChanged;
        public event GetCustomNodeCellStyleEventHandler NodeCellStyle;

        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>Nodes added between these calls are drawn once at the end.</summary>
        public void BeginUnboundLoad() { unboundLock++; tree.BeginUpdate(); }

        public void EndUnboundLoad()
        {
            if (unboundLock > 0) unboundLock--;
            tree.EndUpdate();
        }

        /// <summary>Adds a node with these column values under the parent (null: at the top).</summary>
        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode)
        {
            var node = new TreeListNode(this, nodeData as object[] ?? (nodeData == null ? new object[0] : new[] { nodeData }));
            (parentNode?.Nodes ?? Nodes).AddNode(node);
            return node;
        }

        internal IEnumerable<TreeListNode> AllNodes()
        {
            var stack = new Stack<TreeListNode>(Nodes.Reverse());
            while (stack.Count > 0)
            {
                TreeListNode n = stack.Pop();
                yield return n;
                foreach (TreeListNode c in n.Nodes.Reverse()) stack.Push(c);
            }
        }

        public TreeListNode FocusedNode
        {
            get => focusedNode;
            set
            {
                if (focusedNode == value) return;
                focusedNode = value;
                syncing = true;
                try
                {
                    if (value != null) { value.EnsureParentsExpanded(); tree.SelectedNode = value.TreeNode; }
                    else tree.SelectedNode = null;
                }
                finally { syncing = false; }
                tree.Invalidate();
                FocusedNodeChanged?.Invoke(this, new FocusedNodeChangedEventArgs(value));
            }
        }

        /// <summary>Shows only the nodes whose text holds the given text, with the nodes above them (an empty text shows
        /// all), as a SearchControl whose Client is this tree asks.</summary>
        public void ApplyFindFilter(string text)
        {
            text = text ?? "";
            bool Show(TreeListNodes nodes, TreeNodeCollection shown)
            {
                shown.Clear();
                foreach (TreeListNode n in nodes)
                    if (Show(n.Nodes, n.TreeNode.Nodes) | CultureInfo.CurrentCulture.CompareInfo.IndexOf(n.TreeNode.Text, text, CompareOptions.IgnoreCase) >= 0)
                        shown.Add(n.TreeNode);
                return shown.Count > 0;
            }
            syncing = true;
            tree.BeginUpdate();
            try
            {
                Show(Nodes, tree.Nodes);
                if (focusedNode?.TreeNode.TreeView != null) tree.SelectedNode = focusedNode.TreeNode;
            }
            finally { tree.EndUpdate(); syncing = false; }
            ExpandAll();
        }

        public void ExpandAll()
        {
            syncing = true;
            try
            {
                foreach (TreeListNode n in AllNodes()) n.SetExpandedFromUI(true);
                tree.ExpandAll();
            }
            finally { syncing = false; }
        }

        public void CollapseAll()
        {
            syncing = true;
            try
            {
                foreach (TreeListNode n in AllNodes()) n.SetExpandedFromUI(false);
                tree.CollapseAll();
            }
            finally { syncing = false; }
        }

        internal void SetNodeExpanded(TreeListNode node, bool expanded)
        {
            syncing = true;
            try { if (expanded) node.TreeNode.Expand(); else node.TreeNode.Collapse(); }
            finally { syncing = false; }
        }

        /// <summary>What lies at a point given in this control's coordinates.</summary>
        public TreeListHitInfo CalcHitInfo(Point pt)
        {
            var hi = new TreeListHitInfo { HitInfoType = HitInfoType.Empty };
            Point p = tree.PointToClient(PointToScreen(pt));
            TreeViewHitTestInfo t;
            try { t = tree.HitTest(p); } catch (Exception) { return hi; }
            hi.Node = t.Node?.Tag as TreeListNode;
            if (hi.Node == null) return hi;
            switch (t.Location)
            {
                case TreeViewHitTestLocations.PlusMinus: hi.HitInfoType = HitInfoType.Button; break;
                case TreeViewHitTestLocations.Image: hi.HitInfoType = HitInfoType.SelectImage; break;
                case TreeViewHitTestLocations.StateImage: hi.HitInfoType = HitInfoType.StateImage; break;
                case TreeViewHitTestLocations.Label: hi.HitInfoType = HitInfoType.Cell; break;
                default: hi.HitInfoType = HitInfoType.Row; break;
            }
            // a click left of the text of a parent node, within one indent, is on its expand button
            if (hi.HitInfoType == HitInfoType.Row && t.Node.Nodes.Count > 0 && t.Node.Bounds.Left > p.X && p.X >= t.Node.Bounds.Left - tree.Indent)
                hi.HitInfoType = HitInfoType.Button;
            return hi;
        }

        private void Tree_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            if (!(e.Node?.Tag is TreeListNode node) || e.Bounds.IsEmpty) { e.DrawDefault = true; return; }
            var app = new AppearanceObject();
            try { NodeCellStyle?.Invoke(this, new GetCustomNodeCellStyleEventArgs(node, app)); } catch (Exception) { }
            Font font = app.Options.UseFont && app.FontOrNull != null ? app.FontOrNull : (e.Node.NodeFont ?? tree.Font);
            bool selected = (e.State & TreeNodeStates.Selected) != 0;
            Color back = selected ? Color.FromArgb(204, 228, 247) : app.Options.UseBackColor && !app.BackColor.IsEmpty ? app.BackColor : tree.BackColor;
            Color fore = app.Options.UseForeColor && !app.ForeColor.IsEmpty ? app.ForeColor : tree.ForeColor;
            string text = e.Node.Text ?? "";
            Size size = TextRenderer.MeasureText(e.Graphics, text, font);
            var r = new Rectangle(e.Bounds.X, e.Bounds.Y, Math.Max(e.Bounds.Width, Math.Min(size.Width + 6, tree.ClientSize.Width - e.Bounds.X)), e.Bounds.Height);
            using (var b = new SolidBrush(back)) e.Graphics.FillRectangle(b, r);
            TextRenderer.DrawText(e.Graphics, text, font, r, fore, TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix);
        }

        internal void OnNodeRemoved(TreeListNode node)
        {
            if (focusedNode != null && (focusedNode == node || focusedNode.IsDescendantOf(node))) FocusedNode = null;
        }
    }
}

namespace DevExpress.XtraTreeList.Columns
{
    public partial class TreeListColumn
    {
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    public partial class TreeListNode
    {
        private readonly TreeList treeList;
        private bool expanded;

        internal TreeListNode(TreeList treeList, object[] values)
        {
            this.treeList = treeList;
            Nodes = new TreeListNodes(treeList, this);
            TreeNode = new TreeNode(values.Length > 0 ? Convert.ToString(values[0], CultureInfo.CurrentCulture) ?? "" : "") { Tag = this };
        }

        internal TreeNode TreeNode { get; }

        public object Tag { get; set; }
        public TreeListNodes Nodes { get; }
        internal TreeListNode ParentNode { get; set; }
        public bool HasChildren => Nodes.Count > 0;
        public bool Focused => treeList != null && treeList.FocusedNode == this;

        public bool Expanded
        {
            get => expanded;
            set
            {
                expanded = value;
                treeList?.SetNodeExpanded(this, value);
            }
        }

        internal void SetExpandedFromUI(bool value) => expanded = value;

        internal void EnsureParentsExpanded()
        {
            for (TreeListNode p = ParentNode; p != null; p = p.ParentNode) if (!p.Expanded) p.Expanded = true;
        }

        internal bool IsDescendantOf(TreeListNode node)
        {
            for (TreeListNode p = ParentNode; p != null; p = p.ParentNode) if (p == node) return true;
            return false;
        }

        public override string ToString() => TreeNode.Text;
    }

    /// <summary>The child nodes of a node (or the top nodes of a TreeList).</summary>
    public class TreeListNodes : IEnumerable<TreeListNode>
    {
        private readonly List<TreeListNode> list = new List<TreeListNode>();
        private readonly TreeList treeList;
        private readonly TreeListNode parent;

        internal TreeListNodes(TreeList treeList, TreeListNode parent)
        {
            this.treeList = treeList;
            this.parent = parent;
        }

        public int Count => list.Count;

        internal void AddNode(TreeListNode node)
        {
            node.ParentNode = parent;
            list.Add(node);
            if (parent != null) parent.TreeNode.Nodes.Add(node.TreeNode);
            else treeList.InnerTree.Nodes.Add(node.TreeNode);
        }

        public void Remove(TreeListNode node)
        {
            if (!list.Remove(node)) return;
            treeList.OnNodeRemoved(node);
            node.TreeNode.Remove();
            node.ParentNode = null;
        }

        public void Clear()
        {
            foreach (TreeListNode n in list.ToList()) Remove(n);
        }

        public IEnumerator<TreeListNode> GetEnumerator() => list.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => list.GetEnumerator();
    }
}
