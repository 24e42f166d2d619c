// Stand-in for DevExpress (not served here): ColumnView, the data side of a grid view: columns, rows and row handles,
// focus, selection, filter (ActiveFilterString, find text), sorting, cell values and summaries. Written from the
// calls in src/, built on WinForms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
    public partial class ColumnView : BaseView
    {
        private IList sourceList;
        private IBindingList boundList;
        private PropertyDescriptorCollection properties;
        private List<object> rows = new List<object>();
        private bool rowsDirty = true;
        private readonly List<GridColumn> visibleColumns = new List<GridColumn>();
        /// <summary>
        /// Unbound column values come only from what SetRowCellValue stores in this dictionary,
        /// keyed by row object and cleared when the data source changes; a value never stored reads
        /// as null. In DevExpress they can also come from the CustomUnboundColumnData event or an
        /// unbound expression.
        /// </summary>
        private readonly Dictionary<object, Dictionary<GridColumn, object>> unboundValues =
            new Dictionary<object, Dictionary<GridColumn, object>>(ItemComparer.Instance);
        private readonly HashSet<object> selectedItems = new HashSet<object>(ItemComparer.Instance);
        private int focusedRowHandle = GridControl.InvalidRowHandle;
        private object focusedItem;
        private GridColumn focusedColumn;
        private string activeFilterString = "";
        private GridCriteria activeCriteria;
        private string findFilterText = "";
        private int selectionLock;
        private bool selectionChangedPending;
        private int lastRowCount;

        public ColumnView()
        {
            Columns = new GridColumnCollection(this);
            ActiveFilter = new ViewFilter(this);
            OptionsFind = new ColumnViewOptionsFind(this);
        }

        public GridColumnCollection Columns { get; }
        public ViewFilter ActiveFilter { get; }
        public ColumnViewOptionsFind OptionsFind { get; }

        // ----- events -----
        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event CellValueChangedEventHandler CellValueChanged;
        public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText;
        public event ValidateRowEventHandler ValidateRow;
        public event InvalidRowExceptionEventHandler InvalidRowException;
        public event RowFilterEventHandler CustomRowFilter;
        public event EventHandler ColumnFilterChanged;
        public event CancelEventHandler ShowingEditor;
        public event EventHandler ShownEditor;
        public event EventHandler HiddenEditor;
        public event SelectionChangedEventHandler SelectionChanged;
        public event EventHandler EndSorting;
        public event EventHandler RowCountChanged;
        public event CustomSummaryEventHandler CustomSummaryCalculate;

        // ----- data source -----

        /// <summary>The list the rows come from (DataView for tables), or null.</summary>
        internal IList SourceList { get { EnsureSource(); return sourceList; } }
        private bool sourceDirty = true;

        public object DataSource => GridControl?.DataSource;

        internal override void OnDataSourceChanged(bool populate = true)
        {
            UnhookList();
            sourceDirty = true;
            rowsDirty = true;
            unboundValues.Clear();
            selectedItems.Clear();
            modifiedItem = null;
            EnsureSource();
            if (populate && Columns.Count == 0 && properties != null && properties.Count > 0) PopulateColumns();
            EnsureRows();
            int prev = focusedRowHandle;
            focusedRowHandle = rows.Count > 0 ? 0 : GridControl.InvalidRowHandle;
            focusedItem = rows.Count > 0 ? rows[0] : null;
            OnDataChanged(true);
            if (prev != focusedRowHandle) RaiseFocusedRowChanged(prev, focusedRowHandle);
            CheckRowCountChanged();
        }

        private void EnsureSource()
        {
            if (!sourceDirty) return;
            sourceDirty = false;
            UnhookList();
            sourceList = ResolveList(GridControl?.DataSource, GridControl?.DataMember);
            boundList = sourceList as IBindingList;
            if (boundList != null) boundList.ListChanged += OnListChanged;
            properties = GetProperties(sourceList);
        }

        private void UnhookList()
        {
            if (boundList != null) boundList.ListChanged -= OnListChanged;
            boundList = null;
        }

        internal static IList ResolveList(object source, string member)
        {
            switch (source)
            {
                case null: return null;
                case DataTable dt: return dt.DefaultView;
                case DataSet ds:
                    if (ds.Tables.Count == 0) return null;
                    DataTable t = !string.IsNullOrEmpty(member) && ds.Tables.Contains(member) ? ds.Tables[member] : ds.Tables[0];
                    return t.DefaultView;
                case DataView dv: return dv;
                case IList list: return list;
                case IListSource ls: return ResolveList(ls.GetList(), member);
                case string _: return null;
                case IEnumerable en: return new ArrayList(en.Cast<object>().ToList());
                default: return new ArrayList { source };
            }
        }

        private static PropertyDescriptorCollection GetProperties(IList list)
        {
            if (list == null) return null;
            if (list is ITypedList typed) return typed.GetItemProperties(null);
            Type elem = null;
            foreach (Type i in list.GetType().GetInterfaces())
                if (i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IList<>)) { elem = i.GetGenericArguments()[0]; break; }
            if (elem != null && elem != typeof(object)) return TypeDescriptor.GetProperties(elem);
            if (list.Count > 0 && list[0] != null) return TypeDescriptor.GetProperties(list[0]);
            return null;
        }

        private void OnListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.PropertyDescriptorAdded ||
                e.ListChangedType == ListChangedType.PropertyDescriptorDeleted ||
                e.ListChangedType == ListChangedType.PropertyDescriptorChanged)
                properties = GetProperties(sourceList);
            // a changed value of a row that stays where it is: only that row is drawn again
            if (e.ListChangedType == ListChangedType.ItemChanged && !rowsDirty && activeCriteria == null && CustomRowFilter == null
                && string.IsNullOrWhiteSpace(findFilterText) && GetSortColumns().Count == 0 && sourceList != null
                && e.NewIndex >= 0 && e.NewIndex < sourceList.Count && rows.Count == sourceList.Count)
            {
                object item = sourceList[e.NewIndex];
                int h = e.NewIndex < rows.Count && ItemComparer.Instance.Equals(rows[e.NewIndex], item) ? e.NewIndex : IndexOfItem(item);
                if (h >= 0) { OnRowInvalidated(h); return; }
            }
            rowsDirty = true;
            OnDataChanged(false);
        }

        /// <summary>Field names of the data source.</summary>
        internal IEnumerable<string> GetFieldNames()
        {
            EnsureSource();
            if (properties == null) yield break;
            foreach (PropertyDescriptor p in properties) yield return p.Name;
        }

        internal Type GetFieldType(string field)
        {
            EnsureSource();
            PropertyDescriptor p = FindProperty(field);
            if (p == null) return null;
            Type t = p.PropertyType;
            return Nullable.GetUnderlyingType(t) ?? t;
        }

        private PropertyDescriptor FindProperty(string field)
        {
            if (properties == null || string.IsNullOrEmpty(field)) return null;
            return properties.Find(field, false) ?? properties.Find(field, true);
        }

        // ----- rows -----

        /// <summary>Recomputes the visible rows (filter and sort) when the data changed.</summary>
        internal void EnsureRows()
        {
            EnsureSource();
            if (!rowsDirty) return;
            rowsDirty = false;
            var result = new List<object>();
            if (sourceList != null)
            {
                int n = sourceList.Count;
                string[] words = SplitFindText();
                for (int i = 0; i < n; i++)
                {
                    object item = sourceList[i];
                    if (item == null) continue;
                    bool visible = true;
                    try
                    {
                        if (activeCriteria != null && !activeCriteria.Matches(f => GetItemValue(item, f))) visible = false;
                        if (visible && words != null && !MatchesFind(item, words)) visible = false;
                        if (visible && autoFilter.Count > 0 && !MatchesAutoFilter(item)) visible = false;
                    }
                    catch (Exception) { visible = true; }
                    if (CustomRowFilter != null)
                    {
                        var e = new RowFilterEventArgs(i, visible);
                        CustomRowFilter(this, e);
                        if (e.Handled) visible = e.Visible;
                    }
                    if (visible) result.Add(item);
                }
            }
            List<GridColumn> sortCols = GetSortColumns();
            if (sortCols.Count > 0 && result.Count > 1)
            {
                var keyed = result.Select((item, idx) => new { item, idx }).ToList();
                keyed.Sort((a, b) =>
                {
                    foreach (GridColumn c in sortCols)
                    {
                        int r = CompareValues(GetItemValue(a.item, c), GetItemValue(b.item, c));
                        if (r != 0) return c.SortOrder == ColumnSortOrder.Descending ? -r : r;
                    }
                    return a.idx.CompareTo(b.idx);
                });
                result = keyed.Select(k => k.item).ToList();
            }
            rows = result;
            // keep the focus on the same row object when it is still shown
            if (focusedItem != null)
            {
                int idx = IndexOfItem(focusedItem);
                if (idx >= 0) focusedRowHandle = idx;
                else if (rows.Count == 0) focusedRowHandle = GridControl.InvalidRowHandle;
                else focusedRowHandle = Math.Min(Math.Max(focusedRowHandle, 0), rows.Count - 1);
            }
            else if (focusedRowHandle >= rows.Count) focusedRowHandle = rows.Count > 0 ? rows.Count - 1 : GridControl.InvalidRowHandle;
            // rows shown again after none (a filter that matched nothing) focus the first one, as on binding
            else if (focusedRowHandle < 0 && rows.Count > 0) focusedRowHandle = 0;
            focusedItem = focusedRowHandle >= 0 && focusedRowHandle < rows.Count ? rows[focusedRowHandle] : null;
            if (selectedItems.Count > 0)
            {
                var shown = new HashSet<object>(rows, ItemComparer.Instance);
                selectedItems.RemoveWhere(o => !shown.Contains(o));
            }
        }

        /// <summary>Handles after a data change: recompute rows and raise focus/row count events.</summary>
        internal void ApplyDataChange()
        {
            int prev = focusedRowHandle;
            EnsureRows();
            if (prev != focusedRowHandle) RaiseFocusedRowChanged(prev, focusedRowHandle);
            else OnFocusedRowChangedUI();
            CheckRowCountChanged();
        }

        private void CheckRowCountChanged()
        {
            if (rows.Count == lastRowCount) return;
            lastRowCount = rows.Count;
            RowCountChanged?.Invoke(this, EventArgs.Empty);
        }

        private List<GridColumn> GetSortColumns()
        {
            // Grouped columns only decide the sort order here. Unlike DevExpress, this stub builds
            // no group rows, so every handle from 0 to RowCount-1 is a data row.
            var grouped = Columns.Where(c => c.GroupIndex >= 0).OrderBy(c => c.GroupIndex);
            var sorted = Columns.Where(c => c.GroupIndex < 0 && c.SortOrder != ColumnSortOrder.None).OrderBy(c => c.SortIndex < 0 ? int.MaxValue : c.SortIndex);
            return grouped.Concat(sorted).ToList();
        }

        internal int NextSortIndex() => Columns.Count(c => c.SortOrder != ColumnSortOrder.None && c.SortIndex >= 0);

        internal static int CompareValues(object a, object b)
        {
            bool an = a == null || a is DBNull, bn = b == null || b is DBNull;
            if (an || bn) return an == bn ? 0 : an ? -1 : 1;
            if (a is string sa && b is string sb) return string.Compare(sa, sb, CultureInfo.CurrentCulture, CompareOptions.IgnoreCase);
            try
            {
                if (IsNumeric(a) && IsNumeric(b)) return Convert.ToDecimal(a).CompareTo(Convert.ToDecimal(b));
                if (a.GetType() == b.GetType() && a is IComparable ca) return ca.CompareTo(b);
            }
            catch (Exception) { }
            return string.Compare(Convert.ToString(a, CultureInfo.CurrentCulture), Convert.ToString(b, CultureInfo.CurrentCulture), StringComparison.CurrentCultureIgnoreCase);
        }

        internal static bool IsNumeric(object v) =>
            v is int || v is long || v is short || v is byte || v is decimal || v is double || v is float || v is uint || v is ulong || v is ushort || v is sbyte;

        /// <summary>Row handles 0..RowCount-1 are the visible data rows.</summary>
        public int RowCount { get { EnsureRows(); return rows.Count; } }
        /// <summary>
        /// Because there are no group rows, DataRowCount always equals RowCount here, while in
        /// DevExpress RowCount also counts group rows.
        /// </summary>
        public int DataRowCount => RowCount;

        /// <summary>True for the new item row and for a row added by AddNewRow that is not ended yet.</summary>
        public bool IsNewItemRow(int rowHandle) =>
            rowHandle == GridControl.NewItemRowHandle || (rowHandle >= 0 && GetItem(rowHandle) is DataRowView drv && drv.IsNew);

        internal object GetItem(int rowHandle)
        {
            EnsureRows();
            return rowHandle >= 0 && rowHandle < rows.Count ? rows[rowHandle] : null;
        }

        internal int GetHandleOfItem(object item)
        {
            EnsureRows();
            return item == null ? GridControl.InvalidRowHandle : IndexOrInvalid(IndexOfItem(item));
        }

        private int IndexOfItem(object item)
        {
            for (int i = 0; i < rows.Count; i++) if (ItemComparer.Instance.Equals(rows[i], item)) return i;
            return -1;
        }

        private static int IndexOrInvalid(int i) => i >= 0 ? i : GridControl.InvalidRowHandle;

        /// <summary>The row object (DataRowView for tables, the list item otherwise).</summary>
        public object GetRow(int rowHandle) => GetItem(rowHandle);

        public DataRow GetDataRow(int rowHandle) => (GetItem(rowHandle) as DataRowView)?.Row ?? GetItem(rowHandle) as DataRow;

        public object GetFocusedRow() => GetItem(FocusedRowHandle);
        public DataRow GetFocusedDataRow() => GetDataRow(FocusedRowHandle);

        /// <summary>Index of the row in the data source list.</summary>
        public int GetDataSourceRowIndex(int rowHandle)
        {
            object item = GetItem(rowHandle);
            if (item == null || sourceList == null) return -1;
            if (item is DataRowView drv && sourceList is DataView)
            {
                for (int i = 0; i < sourceList.Count; i++) if (((DataRowView)sourceList[i]).Row == drv.Row) return i;
                return -1;
            }
            return sourceList.IndexOf(item);
        }

        /// <summary>The handle of the row at this data source index, or InvalidRowHandle when it is filtered out.</summary>
        public int GetRowHandle(int dataSourceIndex)
        {
            EnsureRows();
            if (sourceList == null || dataSourceIndex < 0 || dataSourceIndex >= sourceList.Count) return GridControl.InvalidRowHandle;
            return IndexOrInvalid(IndexOfItem(sourceList[dataSourceIndex]));
        }

        /// <summary>
        /// The visible index is returned as the handle itself, which holds only because this stub
        /// has no group rows. In DevExpress, visible indexes and row handles differ once rows are
        /// grouped.
        /// </summary>
        public int GetVisibleRowHandle(int rowVisibleIndex) { EnsureRows(); return rowVisibleIndex >= 0 && rowVisibleIndex < rows.Count ? rowVisibleIndex : GridControl.InvalidRowHandle; }

        public object GetListSourceRowCellValue(int listSourceRowIndex, string fieldName)
        {
            EnsureSource();
            if (sourceList == null || listSourceRowIndex < 0 || listSourceRowIndex >= sourceList.Count) return null;
            return GetItemValue(sourceList[listSourceRowIndex], fieldName);
        }

        public object GetListSourceRowCellValue(int listSourceRowIndex, GridColumn column)
        {
            EnsureSource();
            if (column == null || sourceList == null || listSourceRowIndex < 0 || listSourceRowIndex >= sourceList.Count) return null;
            return GetItemValue(sourceList[listSourceRowIndex], column);
        }

        // ----- cell values -----

        public object GetRowCellValue(int rowHandle, string fieldName)
        {
            object item = GetItem(rowHandle);
            if (item == null) return null;
            GridColumn col = Columns.ColumnByFieldName(fieldName);
            if (col != null && col.IsUnbound) return GetItemValue(item, col);
            return GetItemValue(item, fieldName);
        }

        public object GetRowCellValue(int rowHandle, GridColumn column)
        {
            if (column == null) return null;
            object item = GetItem(rowHandle);
            return item == null ? null : GetItemValue(item, column);
        }

        internal string GetRowCellDisplayText(int rowHandle, GridColumn column)
        {
            object value = GetRowCellValue(rowHandle, column);
            return GetDisplayText(rowHandle, column, value);
        }


        /// <summary>The text a cell shows: the column's display format (or its editor's text), then CustomColumnDisplayText.</summary>
        internal string GetDisplayText(int rowHandle, GridColumn column, object value)
        {
            string text = GetCellBaseText(rowHandle, column, value);
            return RaiseCustomDisplayText(rowHandle, column, value, text);
        }

        internal virtual string GetCellBaseText(int rowHandle, GridColumn column, object value) => FormatValue(column, value);

        internal string RaiseCustomDisplayText(int rowHandle, GridColumn column, object value, string text)
        {
            if (CustomColumnDisplayText != null && column != null)
            {
                var e = new CustomColumnDisplayTextEventArgs(column, value, text, GetDataSourceRowIndex(rowHandle), rowHandle);
                CustomColumnDisplayText(this, e);
                text = e.DisplayText ?? "";
            }
            return text;
        }

        internal static string FormatValue(GridColumn column, object value)
        {
            if (value == null || value is DBNull) return "";
            if (column != null && !string.IsNullOrEmpty(column.DisplayFormat.FormatString))
                return column.DisplayFormat.GetDisplayText(value);
            if (value is DateTime dt) return dt.TimeOfDay == TimeSpan.Zero ? dt.ToString("d", CultureInfo.CurrentCulture) : dt.ToString("g", CultureInfo.CurrentCulture);
            if (value is bool b) return b ? "True" : "False";
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        internal object GetItemValue(object item, GridColumn column)
        {
            if (column.IsUnbound || FindPropertyFor(item, column.FieldName) == false)
            {
                if (item != null && unboundValues.TryGetValue(item, out var cells) && cells.TryGetValue(column, out object v)) return v;
                return column.IsUnbound ? null : GetItemValue(item, column.FieldName);
            }
            return GetItemValue(item, column.FieldName);
        }

        private bool FindPropertyFor(object item, string field)
        {
            if (item is DataRowView drv) return drv.Row.Table.Columns.Contains(field);
            return FindProperty(field) != null;
        }

        internal object GetItemValue(object item, string field)
        {
            if (item == null || string.IsNullOrEmpty(field)) return null;
            if (item is DataRowView drv)
            {
                DataRow r = drv.Row;
                if (r.RowState == DataRowState.Deleted) return null;
                if (r.Table.Columns.Contains(field))
                {
                    try { return drv[field]; }
                    catch (Exception) { return null; }
                }
                GridColumn col = Columns.ColumnByFieldName(field);
                return col != null && unboundValues.TryGetValue(item, out var cells) && cells.TryGetValue(col, out object v) ? v : null;
            }
            if (item is DataRow row) return row.Table.Columns.Contains(field) ? row[field] : null;
            PropertyDescriptor p = FindProperty(field) ?? TypeDescriptor.GetProperties(item).Find(field, true);
            if (p != null)
            {
                try { return p.GetValue(item); } catch (Exception) { return null; }
            }
            GridColumn c = Columns.ColumnByFieldName(field);
            return c != null && unboundValues.TryGetValue(item, out var cs) && cs.TryGetValue(c, out object uv) ? uv : null;
        }

        public void SetRowCellValue(int rowHandle, string fieldName, object value)
        {
            GridColumn col = Columns.ColumnByFieldName(fieldName);
            if (col != null) { SetRowCellValue(rowHandle, col, value); return; }
            object item = GetItem(rowHandle);
            if (item == null) return;
            SetItemValue(item, fieldName, null, value);
        }

        public void SetRowCellValue(int rowHandle, GridColumn column, object value)
        {
            if (column == null) return;
            object item = GetItem(rowHandle);
            if (item == null) return;
            if (SetItemValue(item, column.FieldName, column, value))
            {
                int handle = GetHandleOfItem(item);
                OnCellValueSet(handle, column);
                CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(handle, column, GetItemValue(item, column)));
            }
        }

        /// <summary>Writes a value into the row (converted to the field's type); false when it could not be written.</summary>
        private bool SetItemValue(object item, string field, GridColumn column, object value)
        {
            if (item is DataRowView drv && drv.Row.Table.Columns.Contains(field))
            {
                DataColumn dc = drv.Row.Table.Columns[field];
                object v = ConvertTo(value, dc.DataType) ?? DBNull.Value;
                if (drv.IsNew || drv.IsEdit) drv[dc.ColumnName] = v;
                else drv.Row[dc] = v;
                return true;
            }
            if (!(item is DataRowView))
            {
                PropertyDescriptor p = FindProperty(field) ?? TypeDescriptor.GetProperties(item).Find(field, true);
                if (p != null && !p.IsReadOnly)
                {
                    p.SetValue(item, ConvertTo(value, p.PropertyType));
                    if (!(sourceList is IBindingList)) { rowsDirty = true; OnDataChanged(false); }
                    return true;
                }
                if (p != null) return false;
            }
            if (column == null) column = Columns.ColumnByFieldName(field);
            if (column == null) return false;
            if (!unboundValues.TryGetValue(item, out var cells)) unboundValues[item] = cells = new Dictionary<GridColumn, object>();
            cells[column] = value;
            OnDataChanged(false);
            return true;
        }

        internal static object ConvertTo(object value, Type type)
        {
            if (value == null || value is DBNull) return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? (object)DBNull.Value : null;
            Type t = Nullable.GetUnderlyingType(type) ?? type;
            if (t.IsInstanceOfType(value) || t == typeof(object)) return value;
            if (value is string s)
            {
                if (s.Length == 0 && t != typeof(string)) return DBNull.Value;
                if (t == typeof(decimal)) return decimal.Parse(s, NumberStyles.Any, CultureInfo.CurrentCulture);
                if (t == typeof(double)) return double.Parse(s, NumberStyles.Any, CultureInfo.CurrentCulture);
                if (t == typeof(DateTime)) return DateTime.Parse(s, CultureInfo.CurrentCulture);
                if (t == typeof(bool)) return s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase);
            }
            if (t.IsEnum) return Enum.ToObject(t, value);
            return Convert.ChangeType(value, t, CultureInfo.CurrentCulture);
        }

        // ----- focus -----

        public virtual int FocusedRowHandle
        {
            get { EnsureRows(); return focusedRowHandle; }
            set
            {
                EnsureRows();
                int v = value;
                if (v != GridControl.InvalidRowHandle && v != GridControl.NewItemRowHandle)
                {
                    if (rows.Count == 0) v = GridControl.InvalidRowHandle;
                    else if (v < 0) v = 0;
                    else if (v >= rows.Count) v = rows.Count - 1;
                }
                if (v == focusedRowHandle) return;
                if (!BeforeFocusChange()) { OnFocusedRowChangedUI(); return; }
                if (!ValidateFocusedRowBeforeLeave()) { OnFocusedRowChangedUI(); return; }
                EnsureRows();
                if (v >= rows.Count) v = rows.Count > 0 ? rows.Count - 1 : GridControl.InvalidRowHandle;
                int prev = focusedRowHandle;
                if (v == prev) return;
                focusedRowHandle = v;
                focusedItem = v >= 0 && v < rows.Count ? rows[v] : null;
                RaiseFocusedRowChanged(prev, v);
            }
        }

        internal void SetFocusedRowFromUI(int handle)
        {
            if (handle == focusedRowHandle) return;
            FocusedRowHandle = handle;
        }

        protected void RaiseFocusedRowChanged(int prev, int current)
        {
            if (!IsMultiSelectInternal)
            {
                selectedItems.Clear();
                if (focusedItem != null) selectedItems.Add(focusedItem);
            }
            OnFocusedRowChangedUI();
            FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(prev, current));
        }

        public GridColumn FocusedColumn
        {
            get => focusedColumn;
            set
            {
                if (focusedColumn == value) return;
                if (!BeforeFocusChange()) return;
                focusedColumn = value;
                OnFocusedColumnChangedUI();
            }
        }

        internal void SetFocusedColumnFromUI(GridColumn column) { if (column != null) FocusedColumn = column; }

        public void MoveLast() => FocusedRowHandle = RowCount - 1;
        public void MoveNext() { if (FocusedRowHandle < RowCount - 1) FocusedRowHandle = FocusedRowHandle + 1; }
        public void MovePrev() { if (FocusedRowHandle > 0) FocusedRowHandle = FocusedRowHandle - 1; }

        /// <summary>Finds the first row whose field equals the value; InvalidRowHandle when none.</summary>
        public int LocateByValue(string fieldName, object value)
        {
            EnsureRows();
            for (int i = 0; i < rows.Count; i++)
                if (ValuesEqual(GetItemValue(rows[i], fieldName), value)) return i;
            return GridControl.InvalidRowHandle;
        }

        internal static bool ValuesEqual(object a, object b)
        {
            bool an = a == null || a is DBNull, bn = b == null || b is DBNull;
            if (an || bn) return an && bn;
            if (a.Equals(b)) return true;
            if (IsNumeric(a) && IsNumeric(b)) return Convert.ToDecimal(a) == Convert.ToDecimal(b);
            return string.Equals(Convert.ToString(a, CultureInfo.InvariantCulture), Convert.ToString(b, CultureInfo.InvariantCulture), StringComparison.Ordinal);
        }

        // ----- selection -----

        internal virtual bool IsMultiSelectInternal => false;

        public int[] GetSelectedRows()
        {
            EnsureRows();
            if (!IsMultiSelectInternal)
                return focusedRowHandle >= 0 && focusedRowHandle < rows.Count ? new[] { focusedRowHandle } : new int[0];
            var list = new List<int>();
            for (int i = 0; i < rows.Count; i++) if (selectedItems.Contains(rows[i])) list.Add(i);
            return list.ToArray();
        }

        public int SelectedRowsCount => GetSelectedRows().Length;

        public bool IsRowSelected(int rowHandle)
        {
            object item = GetItem(rowHandle);
            if (item == null) return false;
            return IsMultiSelectInternal ? selectedItems.Contains(item) : rowHandle == focusedRowHandle;
        }

        public void SelectRow(int rowHandle)
        {
            object item = GetItem(rowHandle);
            if (item == null) return;
            if (!IsMultiSelectInternal) { FocusedRowHandle = rowHandle; return; }
            if (selectedItems.Add(item)) OnSelectionChanged(CollectionChangeAction.Add, rowHandle);
        }

        internal void UnselectRow(int rowHandle)
        {
            object item = GetItem(rowHandle);
            if (item != null && selectedItems.Remove(item)) OnSelectionChanged(CollectionChangeAction.Remove, rowHandle);
        }

        public void SelectAll()
        {
            EnsureRows();
            if (!IsMultiSelectInternal) return;
            bool changed = false;
            foreach (object o in rows) changed |= selectedItems.Add(o);
            if (changed) OnSelectionChanged(CollectionChangeAction.Refresh, GridControl.InvalidRowHandle);
        }

        public void ClearSelection()
        {
            if (!IsMultiSelectInternal || selectedItems.Count == 0) return;
            selectedItems.Clear();
            OnSelectionChanged(CollectionChangeAction.Refresh, GridControl.InvalidRowHandle);
        }

        internal void InvertRowSelection(int rowHandle)
        {
            if (IsRowSelected(rowHandle)) UnselectRow(rowHandle); else SelectRow(rowHandle);
        }

        public void BeginSelection() { selectionLock++; }

        public void EndSelection()
        {
            if (selectionLock > 0) selectionLock--;
            if (selectionLock == 0 && selectionChangedPending)
            {
                selectionChangedPending = false;
                OnSelectionChanged(CollectionChangeAction.Refresh, GridControl.InvalidRowHandle);
            }
        }

        /// <summary>Replaces the selection with these handles (from the on-screen grid).</summary>
        internal void SetSelectionFromUI(IEnumerable<int> handles)
        {
            EnsureRows();
            var items = new HashSet<object>(handles.Where(h => h >= 0 && h < rows.Count).Select(h => rows[h]));
            if (items.SetEquals(selectedItems)) return;
            selectedItems.Clear();
            selectedItems.UnionWith(items);
            OnSelectionChanged(CollectionChangeAction.Refresh, GridControl.InvalidRowHandle);
        }

        protected virtual void OnSelectionChanged(CollectionChangeAction action, int rowHandle)
        {
            if (selectionLock > 0) { selectionChangedPending = true; return; }
            OnSelectionChangedUI();
            SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(action, rowHandle));
        }

        // ----- filter -----

        /// <summary>Filter in the grid's criteria syntax: [Field] = 'x' AND Contains([F], 'y') OR ...</summary>
        public string ActiveFilterString
        {
            get => activeFilterString;
            set
            {
                string v = value ?? "";
                if (v.Length == 0 && autoFilter.Count > 0) { ClearFilters(); return; }
                if (v == activeFilterString) return;
                activeFilterString = v;
                activeCriteria = string.IsNullOrWhiteSpace(v) ? null : GridCriteria.Parse(v);
                FilterChanged();
            }
        }


        public string FindFilterText
        {
            get => findFilterText;
            set => ApplyFindFilter(value);
        }

        /// <summary>Shows only rows where every word of the text is found in some visible column.</summary>
        public void ApplyFindFilter(string text)
        {
            string v = text ?? "";
            if (v == findFilterText) return;
            findFilterText = v;
            OnFindTextChangedUI();
            FilterChanged();
        }



        // ----- auto filter row: a text per column that the cell text must contain -----

        private readonly Dictionary<GridColumn, string> autoFilter = new Dictionary<GridColumn, string>();

        internal string GetAutoFilterText(GridColumn c) => c != null && autoFilter.TryGetValue(c, out string t) ? t : "";

        /// <summary>
        /// Auto filter row texts are kept apart from ActiveFilterString and never appear in it,
        /// unlike DevExpress, where the auto filter row writes column filters that become part of
        /// the active filter string.
        /// </summary>
        internal void SetAutoFilterText(GridColumn c, string text)
        {
            if (c == null) return;
            text = text ?? "";
            if (GetAutoFilterText(c) == text) return;
            if (text.Trim().Length == 0) autoFilter.Remove(c); else autoFilter[c] = text;
            FilterChanged();
        }

        /// <summary>Removes the filter string and the auto filter texts.</summary>
        internal void ClearFilters()
        {
            bool changed = activeFilterString.Length > 0 || autoFilter.Count > 0;
            activeFilterString = "";
            activeCriteria = null;
            autoFilter.Clear();
            OnAutoFilterClearedUI();
            if (changed) FilterChanged();
        }

        internal virtual void OnAutoFilterClearedUI() { }

        private bool MatchesAutoFilter(object item)
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            foreach (var kv in autoFilter)
            {
                if (kv.Key.View != this) continue;
                string text = FormatValue(kv.Key, GetItemValue(item, kv.Key)).ToLower(culture);
                if (text.IndexOf(kv.Value.Trim().ToLower(culture), StringComparison.Ordinal) < 0) return false;
            }
            return true;
        }

        internal void FilterChanged()
        {
            rowsDirty = true;
            ApplyDataChange();
            OnDataChanged(false);
            ColumnFilterChanged?.Invoke(this, EventArgs.Empty);
        }

        private string[] SplitFindText()
        {
            if (string.IsNullOrWhiteSpace(findFilterText)) return null;
            if (OptionsFind.Condition == FilterCondition.Equals) return new[] { findFilterText.Trim() };
            // The find text is split only on spaces and tabs. Unlike the DevExpress find panel,
            // quoted phrases and field-name prefixes are not parsed, so they are searched as plain
            // words.
            return findFilterText.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        }

        private bool MatchesFind(object item, string[] words)
        {
            var cols = visibleColumns.Count > 0 ? visibleColumns : Columns.ToList();
            CultureInfo culture = CultureInfo.CurrentCulture;
            var texts = new string[cols.Count];
            for (int i = 0; i < cols.Count; i++) texts[i] = FormatValue(cols[i], GetItemValue(item, cols[i])).ToLower(culture);
            foreach (string w in words)
            {
                string lw = w.ToLower(culture);
                bool found = false;
                foreach (string t in texts)
                {
                    if (MatchText(t, lw)) { found = true; break; }
                }
                if (!found) return false;
            }
            return true;
        }

        /// <summary>Both texts are already lower-cased with the current culture.</summary>
        private bool MatchText(string text, string word)
        {
            if (string.IsNullOrEmpty(text)) return false;
            switch (OptionsFind.Condition)
            {
                case FilterCondition.StartsWith: return text.StartsWith(word, StringComparison.Ordinal);
                case FilterCondition.Equals: return text == word;
                default: return text.IndexOf(word, StringComparison.Ordinal) >= 0;
            }
        }

        // ----- sorting -----

        internal void OnSortChanged()
        {
            rowsDirty = true;
            if (IsLockUpdate) return;
            ApplyDataChange();
            OnDataChanged(false);
            EndSorting?.Invoke(this, EventArgs.Empty);
        }


        // ----- columns -----

        /// <summary>Replaces the columns by one visible column per field of the data source.</summary>
        public void PopulateColumns()
        {
            EnsureSource();
            BeginUpdate();
            try
            {
                Columns.Clear();
                if (properties == null) return;
                foreach (PropertyDescriptor p in properties)
                {
                    if (typeof(IList).IsAssignableFrom(p.PropertyType) && p.PropertyType != typeof(byte[])) continue;
                    var col = new GridColumn { FieldName = p.Name, Name = "col" + p.Name };
                    if (p.DisplayName != p.Name) col.Caption = p.DisplayName;
                    Columns.Add(col);
                    col.Visible = p.IsBrowsable;
                }
            }
            finally { EndUpdate(); }
        }

        public void PopulateColumns(object dataSource)
        {
            PopulateColumnsFrom(ResolveList(dataSource, null));
        }

        private void PopulateColumnsFrom(IList list)
        {
            PropertyDescriptorCollection props = GetProperties(list);
            BeginUpdate();
            try
            {
                Columns.Clear();
                if (props == null) return;
                foreach (PropertyDescriptor p in props)
                {
                    var col = new GridColumn { FieldName = p.Name, Name = "col" + p.Name };
                    Columns.Add(col);
                    col.Visible = true;
                }
            }
            finally { EndUpdate(); }
        }

        internal IList<GridColumn> VisibleColumns => visibleColumns.AsReadOnly();

        internal bool IsColumnVisible(GridColumn c) => visibleColumns.Contains(c);
        internal int GetColumnVisibleIndex(GridColumn c) => visibleColumns.IndexOf(c);

        internal void SetColumnVisible(GridColumn c, bool visible, int index)
        {
            int cur = visibleColumns.IndexOf(c);
            if (!visible)
            {
                if (cur < 0) return;
                visibleColumns.RemoveAt(cur);
            }
            else if (index < 0)
            {
                if (cur >= 0) return;
                visibleColumns.Add(c);
            }
            else
            {
                if (cur == index) return;
                if (cur >= 0) visibleColumns.RemoveAt(cur);
                visibleColumns.Insert(Math.Min(index, visibleColumns.Count), c);
            }
            OnColumnLayoutChanged(c, false);
            OnColumnPositionChanged(c);
        }

        internal void OnColumnAdded(GridColumn c)
        {
            if (c.PendingVisible)
            {
                int idx = c.PendingVisibleIndex;
                if (idx < 0 || idx >= visibleColumns.Count) visibleColumns.Add(c);
                else visibleColumns.Insert(idx, c);
            }
            OnColumnsChanged();
        }

        internal void OnColumnRemoving(GridColumn c)
        {
            visibleColumns.Remove(c);
            autoFilter.Remove(c);
            if (focusedColumn == c) focusedColumn = null;
            foreach (var cells in unboundValues.Values) cells.Remove(c);
        }

        internal void OnColumnsChanged() => OnColumnLayoutChanged(null, true);

        internal virtual void OnColumnLayoutChanged(GridColumn c, bool dataChanged)
        {
            if (dataChanged) rowsDirty = true;
        }

        internal virtual void OnColumnPositionChanged(GridColumn c) { }
        internal virtual void OnColumnWidthChanged(GridColumn c) { }
        internal virtual void OnColumnAppearanceChanged() { }
        internal virtual void OnSummaryChanged() { }
        internal virtual void BestFitColumn(GridColumn c) { }

        // ----- summaries -----

        /// <summary>Computes a summary item over the visible rows.</summary>
        internal object CalcSummary(GridSummaryItem item, GridColumn column)
        {
            EnsureRows();
            string field = string.IsNullOrEmpty(item.FieldName) ? column?.FieldName : item.FieldName;
            GridColumn fieldCol = Columns.ColumnByFieldName(field) ?? column;
            switch (item.SummaryType)
            {
                case SummaryItemType.None: return null;
                case SummaryItemType.Count: return rows.Count;
                case SummaryItemType.Custom:
                    if (CustomSummaryCalculate == null) return null;
                    var e = new CustomSummaryEventArgs { SummaryProcess = CustomSummaryProcess.Start, Item = item, IsTotalSummary = true, RowHandle = GridControl.InvalidRowHandle };
                    CustomSummaryCalculate(this, e);
                    for (int i = 0; i < rows.Count; i++)
                    {
                        e.SummaryProcess = CustomSummaryProcess.Calculate;
                        e.RowHandle = i;
                        e.FieldValue = GetRowCellValue(i, fieldCol);
                        CustomSummaryCalculate(this, e);
                    }
                    e.SummaryProcess = CustomSummaryProcess.Finalize;
                    e.RowHandle = GridControl.InvalidRowHandle;
                    CustomSummaryCalculate(this, e);
                    return e.TotalValue;
            }
            decimal sum = 0; int n = 0; object min = null, max = null;
            foreach (object r in rows)
            {
                object v = fieldCol != null ? GetItemValue(r, fieldCol) : GetItemValue(r, field);
                if (v == null || v is DBNull) continue;
                if (min == null || CompareValues(v, min) < 0) min = v;
                if (max == null || CompareValues(v, max) > 0) max = v;
                if (IsNumeric(v)) { sum += Convert.ToDecimal(v); n++; }
                else if (v is string s && decimal.TryParse(s, NumberStyles.Any, CultureInfo.CurrentCulture, out decimal d)) { sum += d; n++; }
            }
            switch (item.SummaryType)
            {
                case SummaryItemType.Sum: return sum;
                case SummaryItemType.Average: return n == 0 ? (object)null : sum / n;
                case SummaryItemType.Min: return min;
                case SummaryItemType.Max: return max;
            }
            return null;
        }

        // ----- validation / editing -----

        // The row being edited: values were written into the focused row (or it was added by AddNewRow). It is
        // validated (ValidateRow) when the focus leaves it or UpdateCurrentRow is called; a row added to a table
        // stays a pending new row (DataRowView.IsNew) until then.
        private object modifiedItem;

        internal void MarkRowModified(int rowHandle)
        {
            object item = GetItem(rowHandle);
            if (item != null && ItemComparer.Instance.Equals(item, focusedItem)) modifiedItem = item;
        }

        private bool FocusedRowModified => modifiedItem != null && focusedItem != null && ItemComparer.Instance.Equals(modifiedItem, focusedItem);

        /// <summary>Validates and ends the edit of the focused row; false (focus must stay) when it is invalid.</summary>
        internal bool ValidateFocusedRowBeforeLeave()
        {
            if (!FocusedRowModified) { modifiedItem = null; return true; }
            return ValidateRowAt(focusedRowHandle);
        }

        internal bool ValidateRowAt(int handle)
        {
            object item = GetItem(handle);
            string error = null;
            Exception exception = null;
            if (ValidateRow != null)
            {
                var e = new ValidateRowEventArgs(handle, item);
                ValidateRow(this, e);
                if (!e.Valid) error = string.IsNullOrEmpty(e.ErrorText) ? "Geçersiz satır." : e.ErrorText;
            }
            if (error == null)
            {
                try { EndRowEdit(item); modifiedItem = null; return true; }
                catch (Exception ex) { error = ex.Message; exception = ex; }
            }
            var ie = new InvalidRowExceptionEventArgs(handle, item, error, exception);
            InvalidRowException?.Invoke(this, ie);
            if (modifiedItem == null || !ItemComparer.Instance.Equals(modifiedItem, item)) return true; // the handler cancelled the edit
            switch (ie.ExceptionMode)
            {
                case DevExpress.XtraEditors.Controls.ExceptionMode.DisplayError:
                    System.Windows.Forms.MessageBox.Show((ie.ErrorText ?? error) + Environment.NewLine + "Değeri düzeltin ya da Esc ile vazgeçin.",
                        "Hata",
                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    return false;
                case DevExpress.XtraEditors.Controls.ExceptionMode.ThrowException:
                    throw exception ?? new InvalidOperationException(ie.ErrorText);
                default:
                    return false;
            }
        }

        private static void EndRowEdit(object item)
        {
            if (item is DataRowView drv && (drv.IsNew || drv.IsEdit)) drv.EndEdit();
            else if (item is IEditableObject eo && !(item is DataRowView)) eo.EndEdit();
        }

        /// <summary>Ends the pending edit of the focused row and validates it.</summary>
        public virtual bool UpdateCurrentRow()
        {
            if (!PostEditor()) return false;
            if (!FocusedRowModified)
            {
                if (GetItem(focusedRowHandle) is DataRowView drv && (drv.IsEdit || drv.IsNew)) drv.EndEdit();
                return true;
            }
            return ValidateRowAt(focusedRowHandle);
        }

        /// <summary>Drops the edit of the focused row (a pending new row is removed).</summary>
        public virtual void CancelUpdateCurrentRow()
        {
            HideEditor();
            object item = GetItem(focusedRowHandle);
            if (item is DataRowView drv && (drv.IsNew || drv.IsEdit))
            {
                drv.CancelEdit();
                rowsDirty = true;
                modifiedItem = null;
                ApplyDataChange();
                OnDataChanged(false);
            }
            modifiedItem = null;
        }

        public virtual bool PostEditor() => true;
        public virtual void CloseEditor() { }
        internal virtual void HideEditor() => CloseEditor();
        public virtual void ShowEditor() { }
        public virtual bool IsEditing => false;

        internal bool RaiseShowingEditor()
        {
            var e = new CancelEventArgs();
            ShowingEditor?.Invoke(this, e);
            return !e.Cancel;
        }

        internal void RaiseShownEditor() => ShownEditor?.Invoke(this, EventArgs.Empty);
        internal void RaiseHiddenEditor() => HiddenEditor?.Invoke(this, EventArgs.Empty);

        /// <summary>Removes the row from the data source.</summary>
        public virtual void DeleteRow(int rowHandle)
        {
            object item = GetItem(rowHandle);
            if (item == null) return;
            if (ItemComparer.Instance.Equals(item, modifiedItem)) modifiedItem = null;
            if (item is DataRowView drv)
            {
                if (drv.IsNew) drv.CancelEdit();
                else drv.Row.Delete();
            }
            else if (sourceList != null && !sourceList.IsReadOnly && !sourceList.IsFixedSize) sourceList.Remove(item);
            else return;
            unboundValues.Remove(item);
            selectedItems.Remove(item);
            rowsDirty = true;
            ApplyDataChange();
            OnDataChanged(false);
        }

        /// <summary>Adds a row to the data source, focuses it and raises InitNewRow.</summary>
        public virtual void AddNewRow()
        {
            EnsureSource();
            object item = null;
            if (!BeforeFocusChange() || !ValidateFocusedRowBeforeLeave()) return;
            if (sourceList is DataView dv)
            {
                item = dv.AddNew();
            }
            else if (sourceList is IBindingList bl && bl.AllowNew)
            {
                item = bl.AddNew();
                if (item is IEditableObject eo) eo.EndEdit();
            }
            else if (sourceList != null && !sourceList.IsReadOnly && !sourceList.IsFixedSize)
            {
                Type t = properties != null && sourceList.Count > 0 ? sourceList[0]?.GetType() : null;
                if (t == null)
                    foreach (Type i in sourceList.GetType().GetInterfaces())
                        if (i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IList<>)) t = i.GetGenericArguments()[0];
                if (t == null || t.GetConstructor(Type.EmptyTypes) == null) return;
                item = Activator.CreateInstance(t);
                sourceList.Add(item);
            }
            if (item == null) return;
            rowsDirty = true;
            EnsureRows();
            int handle = GetHandleOfItem(item);
            // The added row is focused at its ordinary data handle, unlike DevExpress, where the
            // row being added is focused as GridControl.NewItemRowHandle until it is ended.
            if (handle >= 0)
            {
                int prev = focusedRowHandle;
                focusedRowHandle = handle;
                focusedItem = item;
                modifiedItem = item;
                if (prev != handle) RaiseFocusedRowChanged(prev, handle); else OnFocusedRowChangedUI();
                OnNewRowAdded(handle);
            }
            OnDataChanged(false);
            CheckRowCountChanged();
        }

        internal virtual void OnNewRowAdded(int rowHandle) { }

        /// <summary>Called before the focused row or column changes; false keeps the focus where it is.</summary>
        internal virtual bool BeforeFocusChange() => true;

        public override void RefreshData()
        {
            sourceDirty = true;
            rowsDirty = true;
            EnsureSource();
            ApplyDataChange();
            OnDataChanged(true);
        }

        public void RefreshRow(int rowHandle) => OnRowInvalidated(rowHandle);
        /// <summary>
        /// The column is ignored and the whole row is redrawn, unlike DevExpress, where
        /// RefreshRowCell refreshes only the given cell.
        /// </summary>
        public void RefreshRowCell(int rowHandle, GridColumn column) => OnRowInvalidated(rowHandle);
        protected override void OnEndUpdate()
        {
            ApplyDataChange();
            OnDataChanged(true);
        }

        // ----- hooks for the on-screen view -----

        /// <summary>Data or layout changed: the on-screen grid must be refilled (now or soon).</summary>
        internal virtual void OnDataChanged(bool columnsToo) { }
        internal virtual void OnRowInvalidated(int rowHandle) { }
        internal virtual void OnCellValueSet(int rowHandle, GridColumn column) { }
        internal virtual void OnFocusedRowChangedUI() { }
        internal virtual void OnFocusedColumnChangedUI() { }
        internal virtual void OnSelectionChangedUI() { }
        internal virtual void OnFindTextChangedUI() { }
    }

    /// <summary>Row objects are the same row when they are the same object, or views of the same DataRow.</summary>
    internal sealed class ItemComparer : IEqualityComparer<object>
    {
        public static readonly ItemComparer Instance = new ItemComparer();
        public new bool Equals(object a, object b)
        {
            if (ReferenceEquals(a, b)) return true;
            return a is DataRowView x && b is DataRowView y && x.Row == y.Row;
        }
        public int GetHashCode(object o) => o is DataRowView v ? v.Row.GetHashCode() : System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o);
    }

    /// <summary>The view's active filter; Clear removes the filter and the find text.</summary>
    public class ViewFilter
    {
        private readonly ColumnView view;
        internal ViewFilter(ColumnView view) { this.view = view; }
        public void Clear() => view.ClearFilters();
        public override string ToString() => view.ActiveFilterString;
    }

    public class ColumnViewOptionsFind
    {
        private readonly ColumnView view;
        private bool alwaysVisible;
        internal ColumnViewOptionsFind(ColumnView view) { this.view = view; }

        public FilterCondition Condition { get; set; } = FilterCondition.Contains;
        public bool AlwaysVisible { get => alwaysVisible; set { alwaysVisible = value; view.OnFindTextChangedUI(); } }
    }

    public class SelectionChangedEventArgs : EventArgs
    {
        /// <summary>
        /// controllerRow is ignored in this stub, so no ControllerRow is exposed, unlike
        /// DevExpress, whose SelectionChangedEventArgs also gives the row whose selection changed.
        /// </summary>
        public SelectionChangedEventArgs(CollectionChangeAction action, int controllerRow) { Action = action; }
        public CollectionChangeAction Action { get; }
    }

    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);
}
