// Stand-in for DevExpress (not served here): grid summary items (footer totals of a column). Written from the calls in src/, built on WinForms.
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using DevExpress.Data;

namespace DevExpress.XtraGrid
{
    public partial class GridSummaryItem
    {
        private SummaryItemType summaryType = SummaryItemType.None;
        private string fieldName = "";
        private string displayFormat = "";

        public GridSummaryItem() { }

        public GridSummaryItem(SummaryItemType summaryType, string fieldName, string displayFormat)
        {
            this.summaryType = summaryType;
            this.fieldName = fieldName ?? "";
            this.displayFormat = displayFormat ?? "";
        }

        /// <summary>Raised when the type, field or format changes so the grid redraws its footer.</summary>
        internal event EventHandler Changed;

        public SummaryItemType SummaryType { get => summaryType; set { summaryType = value; OnChanged(); } }
        public string FieldName { get => fieldName; set { fieldName = value ?? ""; OnChanged(); } }
        public string DisplayFormat { get => displayFormat; set { displayFormat = value ?? ""; OnChanged(); } }
        public object Tag { get; set; }

        internal string GetDisplayText(object value)
        {
            if (value == null || value is DBNull) return "";
            string fmt = string.IsNullOrEmpty(displayFormat) ? "{0}" : displayFormat;
            if (!fmt.Contains("{0")) fmt = "{0:" + fmt + "}";
            try { return string.Format(CultureInfo.CurrentCulture, fmt, value); }
            catch (FormatException) { return Convert.ToString(value, CultureInfo.CurrentCulture); }
        }

        private void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);
    }

    public partial class GridColumnSummaryItem : GridSummaryItem
    {
        public GridColumnSummaryItem() { }
        public GridColumnSummaryItem(SummaryItemType summaryType, string fieldName, string displayFormat)
            : base(summaryType, fieldName, displayFormat) { }
    }

    /// <summary>The summaries of one column (GridColumn.Summary).</summary>
    public class GridColumnSummaryItemCollection : Collection<GridSummaryItem>
    {
        internal event EventHandler Changed;

        public GridSummaryItem Add(SummaryItemType summaryType, string fieldName, string displayFormat)
        {
            var item = new GridColumnSummaryItem(summaryType, fieldName, displayFormat);
            Add(item);
            return item;
        }

        public GridSummaryItem Add(SummaryItemType summaryType) => Add(summaryType, "", "");

        public void AddRange(GridSummaryItem[] items)
        {
            if (items == null) return;
            foreach (var item in items) Add(item);
        }

        protected override void InsertItem(int index, GridSummaryItem item)
        {
            base.InsertItem(index, item);
            if (item != null) item.Changed += ItemChanged;
            OnChanged();
        }

        protected override void SetItem(int index, GridSummaryItem item)
        {
            base.SetItem(index, item);
            if (item != null) item.Changed += ItemChanged;
            OnChanged();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Changed -= ItemChanged;
            base.RemoveItem(index);
            OnChanged();
        }

        protected override void ClearItems()
        {
            foreach (var item in this) if (item != null) item.Changed -= ItemChanged;
            base.ClearItems();
            OnChanged();
        }

        private void ItemChanged(object sender, EventArgs e) => OnChanged();
        private void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);
    }
}
