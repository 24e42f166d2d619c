// Stand-in for DevExpress (not served here): ReportPrintTool (preview, print) and ReportDesignTool (opens the designer window) of DevExpress.XtraReports.UI. Written from the calls in src/, built on WinForms.
using System;
using System.Drawing.Printing;
using System.Windows.Forms;
using DevExpress.XtraPrinting.Native;
using DevExpress.XtraReports.UserDesigner;

namespace DevExpress.XtraReports.UI
{
    /// <summary>Previews or prints a report as its plain page (see ReportRenderer).</summary>
    public class ReportPrintTool : IDisposable
    {
        private readonly XtraReport _report;
        private PrinterSettings _printerSettings;

        public ReportPrintTool(XtraReport report, bool showProgress)
        {
            _report = report ?? throw new ArgumentNullException(nameof(report));
        }

        /// <summary>Printer name and copy count used by Print.</summary>
        public PrinterSettings PrinterSettings => _printerSettings ?? (_printerSettings = new PrinterSettings());

        /// <summary>Prints to the printer in PrinterSettings (the default printer unless set). Throws when no usable printer is found.</summary>
        public void Print()
        {
            PlainPrinter.Print(ReportRenderer.Render(_report), PrinterSettings);
        }

        /// <summary>Prints to the named printer; an empty name means the printer in PrinterSettings.</summary>
        public void Print(string printerName)
        {
            PlainPrinter.Print(ReportRenderer.Render(_report), PrinterSettings, printerName);
        }

        public void ShowRibbonPreviewDialog()
        {
            PlainPreviewForm.Show(ReportRenderer.Render(_report), PrinterSettings, true);
        }

        public void Dispose()
        {
        }
    }

    /// <summary>Opens the report designer window (XRDesignRibbonForm) for one report.</summary>
    public class ReportDesignTool : IDisposable
    {
        private readonly XRDesignRibbonForm _form;

        public ReportDesignTool(XtraReport report)
        {
            if (report == null) throw new ArgumentNullException(nameof(report));
            _form = new XRDesignRibbonForm(report);
        }

        public Form DesignRibbonForm => _form;

        public void ShowRibbonDesignerDialog()
        {
            _form.ShowDialog();
        }

        public void Dispose()
        {
            _form.Dispose();
        }
    }
}
