// Stand-in for DevExpress (not served here): TreeList, a tree of nodes with column values, shown through a WinForms
// TreeView (a node shows its visible columns' values), with focus, expand/collapse, hit test and node styles.
// Written from the calls in src/, built on WinForms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public enum HitInfoType
    {
        None, Empty, Cell, Button, Column, ColumnEdge, RowIndicator, Row, StateImage, SelectImage, HScrollBar, VScrollBar, NodeCheckBox
    }

    public class FocusedNodeChangedEventArgs : EventArgs
    {
        public FocusedNodeChangedEventArgs(TreeListNode oldNode, TreeListNode node)
        {
            OldNode = oldNode;
            Node = node;
        }
        public TreeListNode OldNode { get; }
        public TreeListNode Node { get; }
    }
    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);

    /// <summary>Raised while a node is drawn; the appearance set here is used for its text.</summary>
    public class GetCustomNodeCellStyleEventArgs : EventArgs
    {
        public GetCustomNodeCellStyleEventArgs(TreeListColumn column, TreeListNode node, AppearanceObject appearance)
        {
            Column = column;
            Node = node;
            Appearance = appearance;
        }
        public TreeListColumn Column { get; }
        public TreeListNode Node { get; }
        public AppearanceObject Appearance { get; }
    }
    public delegate void GetCustomNodeCellStyleEventHandler(object sender, GetCustomNodeCellStyleEventArgs e);

    public class TreeListHitInfo
    {
        public TreeListNode Node { get; internal set; }
        public TreeListColumn Column { get; internal set; }
        public HitInfoType HitInfoType { get; internal set; } = HitInfoType.None;
        public Point MousePoint { get; internal set; }
        public bool InRow => Node != null;
        public bool InRowCell => HitInfoType == HitInfoType.Cell;
    }

    public class TreeListOptionsView
    {
        internal TreeList Owner;
        private bool showColumns = true, showIndicator = true, showHorzLines = true, showVertLines = true, showRoot = true, showButtons = true;
        public bool ShowColumns { get => showColumns; set { showColumns = value; Owner?.ApplyOptions(); } }
        public bool ShowIndicator { get => showIndicator; set => showIndicator = value; }
        public bool ShowHorzLines { get => showHorzLines; set { showHorzLines = value; Owner?.ApplyOptions(); } }
        public bool ShowVertLines { get => showVertLines; set => showVertLines = value; }
        public bool ShowRoot { get => showRoot; set { showRoot = value; Owner?.ApplyOptions(); } }
        public bool ShowButtons { get => showButtons; set { showButtons = value; Owner?.ApplyOptions(); } }
        public bool ShowFocusedFrame { get; set; } = true;
        public bool ShowTreeLines { get; set; } = true;
        public bool AutoWidth { get; set; } = true;
        public bool EnableAppearanceEvenRow { get; set; }
        public bool EnableAppearanceOddRow { get; set; }
        public bool ShowCheckBoxes { get; set; }
    }

    public class TreeListOptionsBehavior
    {
        public bool Editable { get; set; } = true;
        public bool ReadOnly { get; set; }
        public bool AllowExpandOnDblClick { get; set; } = true;
        public bool AutoPopulateColumns { get; set; } = true;
        public bool EnableFiltering { get; set; }
    }

    public class TreeListOptionsSelection
    {
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool EnableAppearanceFocusedRow { get; set; } = true;
        public bool MultiSelect { get; set; }
    }

    public class TreeListAppearanceCollection
    {
        public AppearanceObject Row { get; } = new AppearanceObject();
        public AppearanceObject FocusedRow { get; } = new AppearanceObject();
        public AppearanceObject FocusedCell { get; } = new AppearanceObject();
        public AppearanceObject SelectedRow { get; } = new AppearanceObject();
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
        public AppearanceObject Empty { get; } = new AppearanceObject();
        public AppearanceObject EvenRow { get; } = new AppearanceObject();
        public AppearanceObject OddRow { get; } = new AppearanceObject();
        public AppearanceObject HideSelectionRow { get; } = new AppearanceObject();
    }

    public partial class TreeList : UserControl, ISupportInitialize
    {
        private readonly TreeView tree;
        private TreeListNode focusedNode;
        private int unboundLock, nextId;
        private bool syncing;

        public TreeList()
        {
            Columns = new TreeListColumnCollection(this);
            Nodes = new TreeListNodes(this, null);
            OptionsView = new TreeListOptionsView { Owner = this };
            tree = new TreeView
            {
                Dock = DockStyle.Fill,
                BorderStyle = BorderStyle.None,
                HideSelection = false,
                FullRowSelect = true,
                DrawMode = TreeViewDrawMode.OwnerDrawText,
                ShowLines = true,
            };
            tree.AfterSelect += Tree_AfterSelect;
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

        public TreeListColumnCollection Columns { get; }
        public TreeListNodes Nodes { get; }
        public TreeListOptionsView OptionsView { get; }
        public TreeListOptionsBehavior OptionsBehavior { get; } = new TreeListOptionsBehavior();
        public TreeListOptionsSelection OptionsSelection { get; } = new TreeListOptionsSelection();
        public TreeListAppearanceCollection Appearance { get; } = new TreeListAppearanceCollection();
        public string KeyFieldName { get; set; } = "";
        public string ParentFieldName { get; set; } = "";
        public object DataSource { get; set; }
        public int RowHeight { get; set; } = -1;
        public int TreeLevelWidth { get; set; } = 18;

        public event FocusedNodeChangedEventHandler FocusedNodeChanged;
        public event GetCustomNodeCellStyleEventHandler NodeCellStyle;

        public void BeginInit() { }
        public void EndInit() { ApplyOptions(); }

        public void BeginUpdate() { tree.BeginUpdate(); }
        public void EndUpdate() { tree.EndUpdate(); RefreshTexts(); }

        /// <summary>Nodes added between these calls are shown once at the end.</summary>
        public void BeginUnboundLoad() { unboundLock++; tree.BeginUpdate(); }

        public void EndUnboundLoad()
        {
            if (unboundLock > 0) unboundLock--;
            tree.EndUpdate();
            if (unboundLock == 0) RefreshTexts();
        }

        internal bool IsLoading => unboundLock > 0;
        internal int NextId() => nextId++;

        internal void ApplyOptions()
        {
            tree.ShowRootLines = OptionsView.ShowRoot;
            tree.ShowPlusMinus = OptionsView.ShowButtons;
            if (RowHeight > 0) tree.ItemHeight = RowHeight;
            if (Appearance.Row.Options.UseFont && Appearance.Row.FontOrNull != null) tree.Font = Appearance.Row.FontOrNull;
        }

        /// <summary>Adds a node with these column values under the parent (null: at the top).</summary>
        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode) => AppendNode(nodeData, parentNode, null);

        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode, object tag)
        {
            var node = new TreeListNode(this, NextId(), nodeData as object[] ?? (nodeData == null ? new object[0] : new[] { nodeData }));
            node.Tag = tag;
            (parentNode?.Nodes ?? Nodes).AddNode(node);
            return node;
        }

        public TreeListNode AppendNode(object nodeData, int parentNodeId) => AppendNode(nodeData, FindNodeByID(parentNodeId));

        public TreeListNode FindNodeByID(int id) => AllNodes().FirstOrDefault(n => n.Id == id);

        public TreeListNode FindNodeByFieldValue(string fieldName, object value)
        {
            TreeListColumn col = Columns[fieldName];
            return AllNodes().FirstOrDefault(n => Equals(Convert.ToString(n.GetValue(col != null ? (object)col : fieldName), CultureInfo.InvariantCulture),
                Convert.ToString(value, CultureInfo.InvariantCulture)));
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

        public void ClearNodes() => Nodes.Clear();

        public TreeListNode FocusedNode
        {
            get => focusedNode;
            set
            {
                if (focusedNode == value) return;
                TreeListNode old = focusedNode;
                focusedNode = value;
                syncing = true;
                try
                {
                    if (value?.TreeNode != null) { value.EnsureParentsExpanded(); tree.SelectedNode = value.TreeNode; }
                    else tree.SelectedNode = null;
                }
                finally { syncing = false; }
                tree.Invalidate();
                FocusedNodeChanged?.Invoke(this, new FocusedNodeChangedEventArgs(old, value));
            }
        }

        public TreeListColumn FocusedColumn { get; set; }

        private void Tree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (syncing) return;
            FocusedNode = e.Node?.Tag as TreeListNode;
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
            if (node.TreeNode == null) return;
            syncing = true;
            try { if (expanded) node.TreeNode.Expand(); else node.TreeNode.Collapse(); }
            finally { syncing = false; }
        }

        /// <summary>What lies at a point given in this control's coordinates.</summary>
        public TreeListHitInfo CalcHitInfo(Point pt)
        {
            var hi = new TreeListHitInfo { MousePoint = pt, HitInfoType = HitInfoType.Empty };
            Point p = tree.PointToClient(PointToScreen(pt));
            TreeViewHitTestInfo t;
            try { t = tree.HitTest(p); } catch (Exception) { return hi; }
            hi.Node = t.Node?.Tag as TreeListNode;
            if (hi.Node == null) return hi;
            hi.Column = Columns.FirstVisible;
            switch (t.Location)
            {
                case TreeViewHitTestLocations.PlusMinus: hi.HitInfoType = HitInfoType.Button; break;
                case TreeViewHitTestLocations.Image: hi.HitInfoType = HitInfoType.SelectImage; break;
                case TreeViewHitTestLocations.StateImage: hi.HitInfoType = HitInfoType.StateImage; break;
                case TreeViewHitTestLocations.Label: hi.HitInfoType = HitInfoType.Cell; break;
                default: hi.HitInfoType = HitInfoType.Row; break;
            }
            // a click left of the text on a parent node, in the indent of its level, is on its expand button
            if (hi.HitInfoType == HitInfoType.Row && t.Node.Nodes.Count > 0 && t.Node.Bounds.Left > p.X && p.X >= t.Node.Bounds.Left - tree.Indent)
                hi.HitInfoType = HitInfoType.Button;
            return hi;
        }

        public TreeListHitInfo CalcHitInfo(int x, int y) => CalcHitInfo(new Point(x, y));

        /// <summary>The text a node shows: its visible column values (or its first value).</summary>
        internal string NodeText(TreeListNode node)
        {
            var cols = Columns.VisibleColumns.ToList();
            if (cols.Count == 0) return Convert.ToString(node.GetValue(0), CultureInfo.CurrentCulture) ?? "";
            return string.Join("   ", cols.Select(c => node.GetDisplayText(c)).Where(s => !string.IsNullOrEmpty(s)));
        }

        internal void RefreshTexts()
        {
            if (IsLoading) return;
            foreach (TreeListNode n in AllNodes()) if (n.TreeNode != null) n.TreeNode.Text = NodeText(n);
            tree.Invalidate();
        }

        private void Tree_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            if (!(e.Node?.Tag is TreeListNode node) || e.Bounds.IsEmpty) { e.DrawDefault = true; return; }
            var app = new AppearanceObject();
            try { NodeCellStyle?.Invoke(this, new GetCustomNodeCellStyleEventArgs(Columns.FirstVisible, node, app)); } catch (Exception) { }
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

        internal void OnNodeValueChanged(TreeListNode node)
        {
            if (node.TreeNode != null && !IsLoading) node.TreeNode.Text = NodeText(node);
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
        private bool visible;
        private int visibleIndex = -1;
        private string caption;

        public string Name { get; set; } = "";
        public string FieldName { get; set; } = "";
        public string Caption { get => caption ?? FieldName; set { caption = value; TreeList?.RefreshTexts(); } }
        public int Width { get; set; } = 100;
        public int MinWidth { get; set; } = 20;
        public object Tag { get; set; }
        public FormatInfo Format { get; } = new FormatInfo();
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
        public TreeListOptionsColumn OptionsColumn { get; } = new TreeListOptionsColumn();
        public TreeList TreeList { get; internal set; }
        public int AbsoluteIndex => TreeList?.Columns.IndexOf(this) ?? -1;

        public bool Visible
        {
            get => visible;
            set
            {
                visible = value;
                if (value && visibleIndex < 0) visibleIndex = TreeList?.Columns.VisibleColumns.Count() ?? 0;
                if (!value) visibleIndex = -1;
                TreeList?.RefreshTexts();
            }
        }

        public int VisibleIndex
        {
            get => visible ? visibleIndex : -1;
            set
            {
                visibleIndex = value;
                visible = value >= 0;
                TreeList?.RefreshTexts();
            }
        }

        public override string ToString() => Caption;
    }

    public class TreeListOptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool AllowFocus { get; set; } = true;
        public bool AllowSort { get; set; } = true;
        public bool ReadOnly { get; set; }
        public bool FixedWidth { get; set; }
        public bool ShowInCustomizationForm { get; set; } = true;
    }

    public class TreeListColumnCollection : Collection<TreeListColumn>
    {
        private readonly TreeList owner;
        internal TreeListColumnCollection(TreeList owner) { this.owner = owner; }

        public TreeListColumn this[string fieldName] => this.FirstOrDefault(c => c.FieldName == fieldName) ?? this.FirstOrDefault(c => c.Name == fieldName);

        public TreeListColumn ColumnByFieldName(string fieldName) => this.FirstOrDefault(c => c.FieldName == fieldName);
        public TreeListColumn ColumnByName(string name) => this.FirstOrDefault(c => c.Name == name);

        internal IEnumerable<TreeListColumn> VisibleColumns => this.Where(c => c.Visible).OrderBy(c => c.VisibleIndex);
        internal TreeListColumn FirstVisible => VisibleColumns.FirstOrDefault() ?? this.FirstOrDefault();

        public TreeListColumn Add()
        {
            var c = new TreeListColumn();
            Add(c);
            return c;
        }

        public TreeListColumn AddField(string fieldName)
        {
            var c = new TreeListColumn { FieldName = fieldName, Name = "col" + fieldName };
            Add(c);
            return c;
        }

        public TreeListColumn AddVisible(string fieldName)
        {
            TreeListColumn c = AddField(fieldName);
            c.Visible = true;
            return c;
        }

        public void AddRange(TreeListColumn[] columns)
        {
            if (columns == null) return;
            foreach (var c in columns) Add(c);
        }

        protected override void InsertItem(int index, TreeListColumn item)
        {
            base.InsertItem(index, item);
            item.TreeList = owner;
            owner?.RefreshTexts();
        }

        protected override void RemoveItem(int index)
        {
            this[index].TreeList = null;
            base.RemoveItem(index);
            owner?.RefreshTexts();
        }

        protected override void ClearItems()
        {
            foreach (var c in this) c.TreeList = null;
            base.ClearItems();
            owner?.RefreshTexts();
        }
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    public partial class TreeListNode
    {
        private readonly TreeList treeList;
        private object[] values;
        private bool expanded;

        internal TreeListNode(TreeList treeList, int id, object[] values)
        {
            this.treeList = treeList;
            Id = id;
            this.values = values ?? new object[0];
            Nodes = new TreeListNodes(treeList, this);
            TreeNode = new TreeNode { Tag = this };
        }

        internal TreeNode TreeNode { get; }

        public int Id { get; }
        public object Tag { get; set; }
        public TreeList TreeList => treeList;
        public TreeListNodes Nodes { get; }
        public TreeListNode ParentNode { get; internal set; }
        public TreeListNodes Owner => ParentNode?.Nodes ?? treeList?.Nodes;
        public bool HasChildren => Nodes.Count > 0;
        public int Level => ParentNode == null ? 0 : ParentNode.Level + 1;
        public bool Focused => treeList != null && treeList.FocusedNode == this;
        public bool Visible { get; set; } = true;
        public bool Checked { get; set; }
        public bool Selected => Focused;
        public int ImageIndex { get => TreeNode.ImageIndex; set => TreeNode.ImageIndex = value; }
        public int SelectImageIndex { get => TreeNode.SelectedImageIndex; set => TreeNode.SelectedImageIndex = value; }
        public int StateImageIndex { get; set; } = -1;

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

        public TreeListNode FirstNode => Nodes.Count > 0 ? Nodes[0] : null;
        public TreeListNode LastNode => Nodes.Count > 0 ? Nodes[Nodes.Count - 1] : null;
        public TreeListNode NextNode { get { var o = Owner; int i = o?.IndexOf(this) ?? -1; return i >= 0 && i + 1 < o.Count ? o[i + 1] : null; } }
        public TreeListNode PrevNode { get { var o = Owner; int i = o?.IndexOf(this) ?? -1; return i > 0 ? o[i - 1] : null; } }

        private int IndexOfColumn(object column)
        {
            switch (column)
            {
                case int i: return i;
                case TreeListColumn c: return c.AbsoluteIndex >= 0 ? c.AbsoluteIndex : 0;
                case string s:
                    if (treeList == null) return -1;
                    TreeListColumn col = treeList.Columns[s];
                    return col?.AbsoluteIndex ?? -1;
            }
            return -1;
        }

        public object GetValue(object column)
        {
            int i = IndexOfColumn(column);
            return i >= 0 && i < values.Length ? values[i] : null;
        }

        public void SetValue(object column, object value)
        {
            int i = IndexOfColumn(column);
            if (i < 0) return;
            if (i >= values.Length) Array.Resize(ref values, i + 1);
            values[i] = value;
            treeList?.OnNodeValueChanged(this);
        }

        public object this[object column]
        {
            get => GetValue(column);
            set => SetValue(column, value);
        }

        public string GetDisplayText(object column)
        {
            object v = GetValue(column);
            if (v == null || v is DBNull) return "";
            if (column is TreeListColumn c && !string.IsNullOrEmpty(c.Format.FormatString)) return c.Format.GetDisplayText(v);
            return Convert.ToString(v, CultureInfo.CurrentCulture);
        }

        public void ExpandAll()
        {
            Expanded = true;
            foreach (TreeListNode n in Nodes) n.ExpandAll();
        }

        public void CollapseAll()
        {
            foreach (TreeListNode n in Nodes) n.CollapseAll();
            Expanded = false;
        }

        public override string ToString() => treeList?.NodeText(this) ?? base.ToString();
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
        public TreeListNode this[int index] => list[index];
        public TreeListNode FirstNode => list.Count > 0 ? list[0] : null;
        public TreeListNode LastNode => list.Count > 0 ? list[list.Count - 1] : null;
        public TreeListNode ParentNode => parent;
        public TreeList TreeList => treeList;

        public int IndexOf(TreeListNode node) => list.IndexOf(node);

        public TreeListNode Add(object nodeData)
        {
            var node = new TreeListNode(treeList, treeList.NextId(), nodeData as object[] ?? new[] { nodeData });
            AddNode(node);
            return node;
        }

        internal void AddNode(TreeListNode node)
        {
            node.ParentNode = parent;
            list.Add(node);
            node.TreeNode.Text = treeList.NodeText(node);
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
