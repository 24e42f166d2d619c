// Stand-in for DevExpress (not served here): DevExpress.XtraReports.UI bands (report header/footer, margins, detail, detail report, group header) and the band collection. Written from the calls in src/, built on WinForms.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace DevExpress.XtraReports.UI
{
    public enum BandKind
    {
        TopMargin,
        ReportHeader,
        GroupHeader,
        Detail,
        DetailReport,
        ReportFooter,
        BottomMargin
    }

    /// <summary>A horizontal strip of the report that holds controls; only its height matters here.</summary>
    public abstract class Band : XRControl
    {
        [Browsable(false)]
        public abstract BandKind BandKind { get; }
    }

    public class TopMarginBand : Band
    {
        public override BandKind BandKind => BandKind.TopMargin;
    }

    public class BottomMarginBand : Band
    {
        public override BandKind BandKind => BandKind.BottomMargin;
    }

    public class ReportHeaderBand : Band
    {
        public override BandKind BandKind => BandKind.ReportHeader;
    }

    public class ReportFooterBand : Band
    {
        public override BandKind BandKind => BandKind.ReportFooter;

        /// <summary>Kept and saved; the plain page has no page bottom to move the footer to.</summary>
        public bool PrintAtBottom { get; set; }
    }

    /// <summary>Printed once above the detail rows of its report (no grouping fields are kept).</summary>
    public class GroupHeaderBand : Band
    {
        public override BandKind BandKind => BandKind.GroupHeader;

        /// <summary>Kept and saved; the plain page prints the header once.</summary>
        public bool RepeatEveryPage { get; set; }
    }

    /// <summary>Printed once for every record of its report's data.</summary>
    public class DetailBand : Band
    {
        public override BandKind BandKind => BandKind.Detail;
    }

    /// <summary>A report with bands and data: the main report and nested detail reports.</summary>
    public abstract class XtraReportBase : Band
    {
        protected XtraReportBase()
        {
            Bands = new BandCollection(this);
        }

        [Browsable(false)]
        public BandCollection Bands { get; }

        [Browsable(false)]
        public object DataSource { get; set; }

        public string DataMember { get; set; } = "";
    }

    /// <summary>A nested report printed for every record of DataMember (a list under the current record of the parent report).</summary>
    public class DetailReportBand : XtraReportBase
    {
        public override BandKind BandKind => BandKind.DetailReport;
    }

    public class BandCollection : Collection<Band>
    {
        private readonly XtraReportBase _owner;

        internal BandCollection(XtraReportBase owner)
        {
            _owner = owner;
        }

        /// <summary>The first band of that kind, or null.</summary>
        public Band this[BandKind kind] => this.FirstOrDefault(b => b.BandKind == kind);

        public void AddRange(Band[] bands)
        {
            if (bands == null) return;
            foreach (var b in bands) Add(b);
        }

        protected override void InsertItem(int index, Band item)
        {
            if (item == null) throw new ArgumentNullException(nameof(item));
            item.Parent = _owner;
            base.InsertItem(index, item);
        }
    }
}
