// Stand-in for DevExpress (not served here): turns a report and its data into a plain page (no layout engine): bands in print order, controls row by row, bound values evaluated per record. Written from the calls in src/, built on WinForms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraPrinting.BarCode;
using DevExpress.XtraPrinting.Native;

namespace DevExpress.XtraReports.UI
{
    internal static class ReportRenderer
    {
        /// <summary>
        /// Report header once, then for every record of the data: its detail band and the nested
        /// detail reports (their group header once, then one detail per child record), then the
        /// report footer. With no data source the bands print once with no record.
        /// </summary>
        public static PlainDocument Render(XtraReport report)
        {
            var doc = new PlainDocument { Title = report.Title, Landscape = report.Landscape };
            var records = Records(report.DataSource, report.DataMember);
            bool noData = report.DataSource == null;
            var first = new DataScope(records.FirstOrDefault(), null);
            var last = new DataScope(records.LastOrDefault(), null);

            // Only the bands of kinds named in this method and in RenderRecord are printed. Group
            // headers print once, before all records, instead of at each change of a group field
            // as in DevExpress. Bands of any other kind never print, and the output has no pages
            // or page breaks.
            RenderBands(doc, report, BandKind.TopMargin, first);
            RenderBands(doc, report, BandKind.ReportHeader, first);
            RenderBands(doc, report, BandKind.GroupHeader, first);
            if (noData) records = new List<object> { null };
            foreach (var rec in records)
                RenderRecord(doc, report, new DataScope(rec, null));
            RenderBands(doc, report, BandKind.ReportFooter, last);
            RenderBands(doc, report, BandKind.BottomMargin, last);
            return doc;
        }

        private static void RenderRecord(PlainDocument doc, XtraReportBase rep, DataScope scope)
        {
            foreach (var band in rep.Bands)
            {
                if (band is DetailBand) RenderBand(doc, band, scope);
                else if (band is DetailReportBand sub && sub.Visible) RenderDetailReport(doc, sub, scope);
            }
        }

        private static void RenderDetailReport(PlainDocument doc, DetailReportBand sub, DataScope parent)
        {
            List<object> records;
            var root = RootReport(sub);
            if (sub.DataSource != null && !ReferenceEquals(sub.DataSource, root?.DataSource))
                records = Records(sub.DataSource, sub.DataMember);
            else if (!string.IsNullOrEmpty(sub.DataMember))
                records = AsList(ExpressionEvaluator.Lookup(parent, sub.DataMember));
            else
                records = parent.Record != null ? new List<object> { parent.Record } : new List<object>();

            var first = new DataScope(records.FirstOrDefault(), parent);
            RenderBands(doc, sub, BandKind.ReportHeader, first);
            RenderBands(doc, sub, BandKind.GroupHeader, first);
            foreach (var rec in records)
                RenderRecord(doc, sub, new DataScope(rec, parent));
            RenderBands(doc, sub, BandKind.ReportFooter, new DataScope(records.LastOrDefault(), parent));
        }

        private static XtraReport RootReport(XRControl c)
        {
            while (c != null && !(c is XtraReport)) c = c.Parent;
            return c as XtraReport;
        }

        private static void RenderBands(PlainDocument doc, XtraReportBase rep, BandKind kind, DataScope scope)
        {
            foreach (var band in rep.Bands.Where(b => b.BandKind == kind))
                RenderBand(doc, band, scope);
        }

        // ---- one band ----

        private sealed class Item
        {
            public float X, Y, H;
            public XRControl Control;
            public bool IsLine;
            public bool IsTableRow;
            public int Block;
        }

        private static void RenderBand(PlainDocument doc, Band band, DataScope scope)
        {
            if (!band.Visible) return;
            var items = new List<Item>();
            Collect(doc, band.HasControls ? band.Controls : Enumerable.Empty<XRControl>(), 0, 0, items);
            // Controls are read top to bottom; those starting within the upper half of the first
            // one of a row share that row, left to right.
            items = items.OrderBy(i => i.Y).ThenBy(i => i.X).ToList();
            int k = 0;
            while (k < items.Count)
            {
                var head = items[k];
                if (head.IsLine || head.IsTableRow)
                {
                    if (head.IsLine) doc.AddSeparator();
                    else EmitTableRow(doc, (XRTableRow)head.Control, head.Block, scope);
                    k++;
                    continue;
                }
                float limit = head.Y + Math.Max(1f, head.H) / 2f;
                var row = new List<Item> { head };
                int j = k + 1;
                while (j < items.Count && items[j].Y < limit && !items[j].IsLine && !items[j].IsTableRow) row.Add(items[j++]);
                var cells = row.OrderBy(i => i.X).Select(i => ControlText(i.Control, scope)).Where(t => !string.IsNullOrWhiteSpace(t)).ToList();
                if (cells.Count > 0) doc.Rows.Add(new PlainRow(PlainRowKind.Text, cells));
                k = j;
            }
        }

        private static void Collect(PlainDocument doc, IEnumerable<XRControl> controls, float dx, float dy, List<Item> items)
        {
            foreach (var c in controls)
            {
                if (!c.Visible) continue;
                float x = dx + c.LocationF.X, y = dy + c.LocationF.Y;
                if (c is XRPanel)
                {
                    if (c.HasControls) Collect(doc, c.Controls, x, y, items);
                }
                else if (c is XRLine)
                {
                    items.Add(new Item { X = x, Y = y, H = c.SizeF.Height, Control = c, IsLine = true });
                }
                else if (c is XRTable t)
                {
                    int block = doc.NewBlock();
                    float ry = y;
                    float each = t.Rows.Count > 0 ? t.SizeF.Height / t.Rows.Count : 0;
                    foreach (var r in t.Rows)
                    {
                        float h = r.SizeF.Height > 0 ? r.SizeF.Height : each;
                        if (r.Visible) items.Add(new Item { X = x, Y = ry, H = h, Control = r, IsTableRow = true, Block = block });
                        ry += h;
                    }
                }
                else
                {
                    items.Add(new Item { X = x, Y = y, H = c.SizeF.Height, Control = c });
                }
            }
        }

        private static void EmitTableRow(PlainDocument doc, XRTableRow row, int block, DataScope scope)
        {
            var cells = new List<string>();
            var values = new List<object>();
            foreach (var cell in row.Cells)
            {
                if (!cell.Visible) continue;
                cells.Add(ControlText(cell, scope, out object raw));
                values.Add(raw);
            }
            if (cells.All(string.IsNullOrWhiteSpace)) return;
            bool header = row.Cells.All(c => c.ExpressionBindings.Count == 0);
            doc.Rows.Add(new PlainRow(header ? PlainRowKind.Header : PlainRowKind.Text, cells, values) { Block = block });
        }

        private static string ControlText(XRControl c, DataScope scope) => ControlText(c, scope, out _);

        /// <summary>The control's text: its Text binding evaluated for the record (then TextFormatString applied), else its own Text.</summary>
        internal static string ControlText(XRControl c, DataScope scope, out object raw)
        {
            raw = null;
            string text = c.Text ?? "";
            var binding = c.ExpressionBindings.FirstOrDefault(b => string.Equals(b.PropertyName, "Text", StringComparison.OrdinalIgnoreCase));
            if (binding != null)
            {
                try
                {
                    raw = ExpressionEvaluator.Evaluate(binding.Expression, scope);
                }
                catch (Exception ex)
                {
                    raw = "#Hata: " + ex.Message;
                }
                text = Format(c.TextFormatString, raw);
            }
            // A bar code comes out as bracketed text naming its kind (QR or other) around the
            // bound value; DevExpress draws the bar code itself.
            if (c is XRBarCode bc)
            {
                string kind = bc.Symbology is QRCodeGenerator ? "Karekod" : "Barkod";
                return string.IsNullOrEmpty(text) ? "" : "[" + kind + ": " + text + "]";
            }
            return text;
        }

        internal static string Format(string format, object value)
        {
            if (value == null || value == DBNull.Value) return "";
            if (!string.IsNullOrEmpty(format))
            {
                try { return string.Format(CultureInfo.CurrentCulture, format, value); }
                catch (FormatException) { }
            }
            return Convert.ToString(value, CultureInfo.CurrentCulture) ?? "";
        }

        // ---- data ----

        internal static List<object> Records(object dataSource, string dataMember) => PlainData.Rows(dataSource, dataMember);

        internal static List<object> AsList(object value) => PlainData.AsList(value);
    }

    /// <summary>The record being printed and the records of the reports around it (for fields of the master record).</summary>
    internal sealed class DataScope
    {
        public DataScope(object record, DataScope parent)
        {
            Record = record;
            Parent = parent;
        }

        public object Record { get; }
        public DataScope Parent { get; }
    }
}
