// Stand-in for DevExpress (not served here): DevExpress.Data enums and the custom-summary event args used by the grid. Written from the calls in src/, built on WinForms.
using System;

namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending, Descending }

    public enum CustomSummaryProcess { Start, Calculate, Finalize }

    public enum SummaryItemType { Sum, Min, Max, Count, Average, Custom, None }

    public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }

    /// <summary>Raised once with Start, once per row with Calculate and once with Finalize.</summary>
    public class CustomSummaryEventArgs : EventArgs
    {
        public CustomSummaryProcess SummaryProcess { get; set; }
        public int RowHandle { get; set; }
        public object TotalValue { get; set; }
        public bool IsTotalSummary { get; set; } = true;
        public object Item { get; set; }
        public object FieldValue { get; set; }
    }

    public delegate void CustomSummaryEventHandler(object sender, CustomSummaryEventArgs e);
}

namespace DevExpress.Data.Filtering
{
    public enum FilterCondition { Default, Contains, StartsWith, Like, Equals }
}
