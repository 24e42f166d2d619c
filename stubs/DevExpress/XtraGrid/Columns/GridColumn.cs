// Stand-in for DevExpress (not served here): GridColumn, its options and the view's column collection. Written from the calls in src/, built on WinForms.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Columns
{
    public partial class GridColumn : Component
    {
        private string fieldName = "", caption, name = "";
        private bool visible;
        private int pendingVisibleIndex = -1;
        private int width = 75, minWidth = 20;
        private ColumnSortOrder sortOrder = ColumnSortOrder.None;
        private int groupIndex = -1;
        private RepositoryItem columnEdit;
        private UnboundColumnType unboundType = UnboundColumnType.Bound;
        private Type unboundDataType;

        public GridColumn()
        {
            OptionsColumn = new OptionsColumn(this);
            Summary = new GridColumnSummaryItemCollection();
            Summary.Changed += (s, e) => View?.OnSummaryChanged();
            AppearanceCell.Changed += (s, e) => View?.OnColumnAppearanceChanged();
            AppearanceHeader.Changed += (s, e) => View?.OnColumnAppearanceChanged();
        }

        /// <summary>The view whose Columns hold this column (null until added).</summary>
        public ColumnView View { get; internal set; }

        public string Name { get => name; set => name = value ?? ""; }
        public string ToolTip { get; set; } = "";

        public string FieldName
        {
            get => fieldName;
            set { fieldName = value ?? ""; View?.OnColumnLayoutChanged(this, true); }
        }

        /// <summary>The caption shown in the header; empty means a caption made from the field name.</summary>
        public string Caption
        {
            get => caption ?? "";
            set { caption = value; View?.OnColumnLayoutChanged(this, false); }
        }

        internal string GetCaption() => string.IsNullOrEmpty(caption) ? SplitFieldName(fieldName) : caption;

        public bool Visible
        {
            get => View != null ? View.IsColumnVisible(this) : visible;
            set
            {
                // a hidden column keeps its last visible index and comes back there when shown again
                if (View != null)
                {
                    if (!value && Visible) pendingVisibleIndex = VisibleIndex;
                    View.SetColumnVisible(this, value, value && !Visible ? pendingVisibleIndex : -1);
                }
                else
                {
                    visible = value;
                    if (!value) pendingVisibleIndex = -1;
                }
            }
        }

        /// <summary>Position among the visible columns, -1 when hidden. Setting a value &gt;= 0 shows the column there.</summary>
        public int VisibleIndex
        {
            get => View != null ? View.GetColumnVisibleIndex(this) : (visible ? pendingVisibleIndex : -1);
            set
            {
                if (View != null) View.SetColumnVisible(this, value >= 0, value);
                else
                {
                    visible = value >= 0;
                    pendingVisibleIndex = value;
                }
            }
        }

        internal bool PendingVisible => visible;
        internal int PendingVisibleIndex => pendingVisibleIndex;

        public int Width
        {
            get => width;
            set
            {
                int w = Math.Max(value, minWidth > 0 ? minWidth : 1);
                if (w == width) return;
                width = w;
                View?.OnColumnWidthChanged(this);
            }
        }

        public int MinWidth { get => minWidth; set { minWidth = Math.Max(0, value); if (width < minWidth) Width = minWidth; } }


        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public OptionsColumn OptionsColumn { get; }
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();

        public RepositoryItem ColumnEdit
        {
            get => columnEdit;
            set { columnEdit = value; View?.OnColumnLayoutChanged(this, false); }
        }


        public ShowButtonModeEnum ShowButtonMode { get; set; } = ShowButtonModeEnum.Default;

        public GridColumnSummaryItemCollection Summary { get; }

        /// <summary>The first summary of the column; made (with type None) on first use.</summary>
        public GridSummaryItem SummaryItem
        {
            get
            {
                if (Summary.Count == 0) Summary.Add(new GridColumnSummaryItem(SummaryItemType.None, fieldName, ""));
                return Summary[0];
            }
        }

        public ColumnSortOrder SortOrder
        {
            get => sortOrder;
            set
            {
                if (sortOrder == value) return;
                sortOrder = value;
                if (value == ColumnSortOrder.None) SortIndex = -1;
                else if (SortIndex < 0) SortIndex = View != null ? View.NextSortIndex() : 0;
                View?.OnSortChanged();
            }
        }

        internal int SortIndex { get; set; } = -1;

        public int GroupIndex
        {
            get => groupIndex;
            set { groupIndex = value; View?.OnSortChanged(); }
        }

        public UnboundColumnType UnboundType
        {
            get => unboundType;
            set { unboundType = value; View?.OnColumnLayoutChanged(this, true); }
        }

        public Type UnboundDataType
        {
            get => unboundDataType ?? TypeOfUnbound(unboundType);
            set { unboundDataType = value; View?.OnColumnLayoutChanged(this, true); }
        }


        /// <summary>True when no field of the data source carries this column's values.</summary>
        internal bool IsUnbound => unboundType != UnboundColumnType.Bound || unboundDataType != null;

        /// <summary>The type of the column's values: the data field's type, the unbound type, or object.</summary>
        public Type ColumnType
        {
            get
            {
                if (IsUnbound) return UnboundDataType ?? typeof(object);
                Type t = View?.GetFieldType(fieldName);
                return t ?? typeof(object);
            }
        }


        public override string ToString() => GetCaption();

        internal void RaiseSortChanged() => View?.OnSortChanged();

        private static Type TypeOfUnbound(UnboundColumnType t)
        {
            switch (t)
            {
                case UnboundColumnType.Integer: return typeof(int);
                case UnboundColumnType.Decimal: return typeof(decimal);
                case UnboundColumnType.DateTime: return typeof(DateTime);
                case UnboundColumnType.String: return typeof(string);
                case UnboundColumnType.Boolean: return typeof(bool);
                case UnboundColumnType.Object: return typeof(object);
                default: return null;
            }
        }

        /// <summary>"StokAdi" -> "Stok Adi", the caption used when none is set.</summary>
        internal static string SplitFieldName(string field)
        {
            if (string.IsNullOrEmpty(field)) return "";
            var sb = new System.Text.StringBuilder();
            for (int i = 0; i < field.Length; i++)
            {
                char c = field[i];
                if (c == '_') { sb.Append(' '); continue; }
                bool boundary = i > 0 && char.IsUpper(c) && (char.IsLower(field[i - 1])
                    || (char.IsUpper(field[i - 1]) && i + 1 < field.Length && char.IsLower(field[i + 1])));
                if (boundary && sb.Length > 0 && sb[sb.Length - 1] != ' ') sb.Append(' ');
                sb.Append(c);
            }
            return sb.ToString();
        }
    }

    public class OptionsColumn
    {
        private readonly GridColumn owner;
        private bool allowEdit = true, readOnly;

        public OptionsColumn() { }
        internal OptionsColumn(GridColumn owner) { this.owner = owner; }

        public bool AllowEdit { get => allowEdit; set { allowEdit = value; Changed(); } }
        public bool ReadOnly { get => readOnly; set { readOnly = value; Changed(); } }
        public bool FixedWidth { get; set; }
        public bool AllowSort { get; set; } = true;
        public bool ShowInCustomizationForm { get; set; } = true;
        public bool TabStop { get; set; } = true;

        private void Changed() => owner?.View?.OnColumnLayoutChanged(owner, false);
    }

    /// <summary>The columns of a view: indexed by position or by field name.</summary>
    public class GridColumnCollection : Collection<GridColumn>
    {
        private readonly ColumnView view;

        public GridColumnCollection(ColumnView view) { this.view = view; }

        public ColumnView View => view;

        /// <summary>The column with this field name (or, failing that, this name); null if none.</summary>
        public GridColumn this[string fieldName] => ColumnByFieldName(fieldName) ?? ColumnByName(fieldName);

        internal GridColumn ColumnByFieldName(string fieldName)
        {
            if (fieldName == null) return null;
            foreach (var c in this) if (string.Equals(c.FieldName, fieldName, StringComparison.Ordinal)) return c;
            foreach (var c in this) if (string.Equals(c.FieldName, fieldName, StringComparison.OrdinalIgnoreCase)) return c;
            return null;
        }

        internal GridColumn ColumnByName(string name)
        {
            if (name == null) return null;
            foreach (var c in this) if (c.Name == name) return c;
            return null;
        }

        public bool Contains(string fieldName) => this[fieldName] != null;

        public GridColumn AddField(string fieldName)
        {
            var col = new GridColumn { FieldName = fieldName, Name = "col" + fieldName };
            Add(col);
            return col;
        }

        public GridColumn AddVisible(string fieldName)
        {
            var col = AddField(fieldName);
            col.Visible = true;
            return col;
        }

        public GridColumn AddVisible(string fieldName, string caption)
        {
            var col = AddVisible(fieldName);
            col.Caption = caption;
            return col;
        }

        public void AddRange(GridColumn[] columns)
        {
            if (columns == null) return;
            view?.BeginUpdate();
            try { foreach (var c in columns) Add(c); }
            finally { view?.EndUpdate(); }
        }

        protected override void InsertItem(int index, GridColumn item)
        {
            if (item == null) throw new ArgumentNullException(nameof(item));
            if (item.View != null && item.View != view) item.View.Columns.Remove(item);
            if (Contains(item)) return;
            base.InsertItem(index, item);
            item.View = view;
            view?.OnColumnAdded(item);
        }

        protected override void RemoveItem(int index)
        {
            GridColumn item = this[index];
            view?.OnColumnRemoving(item);
            base.RemoveItem(index);
            item.View = null;
            view?.OnColumnsChanged();
        }

        protected override void SetItem(int index, GridColumn item)
        {
            RemoveItem(index);
            InsertItem(index, item);
        }

        protected override void ClearItems()
        {
            foreach (var c in this) { view?.OnColumnRemoving(c); }
            foreach (var c in this) c.View = null;
            base.ClearItems();
            view?.OnColumnsChanged();
        }
    }
}
