// Stand-in for DevExpress (not served here): DevExpress.XtraReports.UI.XtraReport (page settings, layout save/load, export, preview) and ReportUnit. Written from the calls in src/, built on WinForms.
using System;
using System.ComponentModel;
using DevExpress.Drawing;
using DevExpress.Drawing.Printing;
using DevExpress.XtraPrinting.Native;

namespace DevExpress.XtraReports.UI
{
    public enum ReportUnit
    {
        HundredthsOfAnInch,
        TenthsOfAMillimeter,
        Pixels
    }

    /// <summary>
    /// A report: bands with controls, data (DataSource/DataMember) and page settings. There is no
    /// layout engine: preview, print and export produce a plain page of the bound values
    /// (see ReportRenderer), and layouts are saved as the stand-in's own XML.
    /// </summary>
    [ToolboxItem(false), DesignTimeVisible(false)]
    public class XtraReport : XtraReportBase
    {
        private int? _pageWidth;
        private int? _pageHeight;

        public override BandKind BandKind => BandKind.DetailReport;

        public ReportUnit ReportUnit { get; set; } = ReportUnit.HundredthsOfAnInch;

        /// <summary>Report units per inch, following ReportUnit.</summary>
        public override float Dpi
        {
            get
            {
                switch (ReportUnit)
                {
                    case ReportUnit.Pixels: return 96f;
                    case ReportUnit.TenthsOfAMillimeter: return 254f;
                    default: return 100f;
                }
            }
            set { }
        }

        public DXPaperKind PaperKind { get; set; } = DXPaperKind.A4;

        public bool Landscape { get; set; }

        /// <summary>Page width in report units; taken from the paper kind until set.</summary>
        public int PageWidth
        {
            get => _pageWidth ?? PaperSize(Landscape ? 1 : 0);
            set => _pageWidth = value;
        }

        public int PageHeight
        {
            get => _pageHeight ?? PaperSize(Landscape ? 0 : 1);
            set => _pageHeight = value;
        }

        public DXMargins Margins { get; set; } = new DXMargins(100, 100, 100, 100);

        public bool RollPaper { get; set; }

        public bool ShowPrintMarginsWarning { get; set; } = true;

        public string DisplayName { get; set; } = "";

        /// <summary>The file the layout was loaded from (the designer saves back to it by default).</summary>
        internal string SourcePath { get; set; }

        /// <summary>Type name of the data the layout was designed with (kept in the saved layout).</summary>
        internal string DataSourceTypeName { get; set; }

        internal string Title => !string.IsNullOrEmpty(DisplayName) ? DisplayName : (!string.IsNullOrEmpty(Name) ? Name : "Rapor");

        private int PaperSize(int which)
        {
            float wMm, hMm;
            switch (PaperKind)
            {
                case DXPaperKind.A3: wMm = 297; hMm = 420; break;
                case DXPaperKind.A5: wMm = 148; hMm = 210; break;
                case DXPaperKind.B5: wMm = 182; hMm = 257; break;
                case DXPaperKind.Letter: wMm = 215.9f; hMm = 279.4f; break;
                case DXPaperKind.Legal: wMm = 215.9f; hMm = 355.6f; break;
                default: wMm = 210; hMm = 297; break;
            }
            return (int)Math.Round((which == 0 ? wMm : hMm) / 25.4f * Dpi);
        }

        /// <summary>Writes the report definition (bands, controls, bindings, fonts, page settings) to an XML file.</summary>
        public void SaveLayoutToXml(string fileName)
        {
            ReportLayoutXml.Save(this, fileName);
        }

        /// <summary>Replaces this report's definition with the one in the file.</summary>
        public void LoadLayoutFromXml(string fileName)
        {
            ReportLayoutXml.Load(this, fileName);
        }

        /// <summary>Creates a report from a layout file written by SaveLayoutToXml.</summary>
        public static XtraReport FromFile(string path, bool loadState)
        {
            var report = new XtraReport();
            ReportLayoutXml.Load(report, path);
            return report;
        }

        public void ExportToPdf(string path)
        {
            ReportRenderer.Render(this).WritePdf(path);
        }

        public void ShowRibbonPreview()
        {
            PlainPreviewForm.Show(ReportRenderer.Render(this), null, false);
        }

        public void ShowRibbonPreviewDialog()
        {
            PlainPreviewForm.Show(ReportRenderer.Render(this), null, true);
        }
    }
}
