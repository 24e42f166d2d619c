// Stand-in for DevExpress (not served here): the plain page that reports and printable links turn into (rows of text cells), written as text, CSV or HTML. Written from the calls in src/, built on WinForms.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace DevExpress.XtraPrinting.Native
{
    internal enum PlainRowKind
    {
        Text,
        Header,
        Separator
    }

    /// <summary>One printed row: one or more cells side by side. Values keep the raw value of each cell when known (used by the xlsx writer).</summary>
    internal sealed class PlainRow
    {
        public PlainRow(PlainRowKind kind, IEnumerable<string> cells, IEnumerable<object> values = null)
        {
            Kind = kind;
            Cells = (cells ?? Enumerable.Empty<string>()).Select(c => c ?? "").ToList();
            Values = values?.ToList();
        }

        public PlainRowKind Kind { get; }
        public List<string> Cells { get; }
        public List<object> Values { get; }
        /// <summary>Rows of one table share this id, so their columns are padded to the same widths.</summary>
        public int Block { get; set; }
    }

    /// <summary>A report or grid turned into plain rows; no layout, just the values in order.</summary>
    internal sealed class PlainDocument
    {
        public string Title { get; set; } = "";
        public bool Landscape { get; set; }
        public List<string> HeaderLines { get; } = new List<string>();
        public List<string> FooterLines { get; } = new List<string>();
        public List<PlainRow> Rows { get; } = new List<PlainRow>();

        private int _nextBlock = 1;

        public int NewBlock() => _nextBlock++;

        public void AddText(params string[] cells) => Rows.Add(new PlainRow(PlainRowKind.Text, cells));

        public void AddSeparator() => Rows.Add(new PlainRow(PlainRowKind.Separator, null));

        /// <summary>Footer text with the page placeholders filled in.</summary>
        public static string FillPlaceholders(string text, int page, int pages)
        {
            if (string.IsNullOrEmpty(text)) return text ?? "";
            return text.Replace("[Page # of Pages #]", page + " / " + pages)
                       .Replace("[Page #]", page.ToString(CultureInfo.CurrentCulture))
                       .Replace("[Pages #]", pages.ToString(CultureInfo.CurrentCulture))
                       .Replace("[Date Printed]", DateTime.Now.ToString("d", CultureInfo.CurrentCulture))
                       .Replace("[Time Printed]", DateTime.Now.ToString("t", CultureInfo.CurrentCulture));
        }

        /// <summary>The document as text lines: table columns padded, separators drawn with dashes.</summary>
        public List<string> ToLines()
        {
            // Consecutive table rows with the same number of cells (a header table followed by its
            // detail rows) are padded together so their columns line up.
            var group = new Dictionary<PlainRow, int>();
            PlainRow prev = null;
            int g = 0;
            foreach (var r in Rows)
            {
                if (r.Block == 0 || r.Kind == PlainRowKind.Separator) { prev = null; continue; }
                if (prev == null || prev.Cells.Count != r.Cells.Count) g++;
                group[r] = g;
                prev = r;
            }

            var widths = new Dictionary<int, int[]>();
            foreach (var grp in group.GroupBy(kv => kv.Value, kv => kv.Key))
            {
                int n = grp.Max(r => r.Cells.Count);
                var w = new int[n];
                foreach (var r in grp)
                    for (int i = 0; i < r.Cells.Count; i++)
                        w[i] = Math.Max(w[i], Flat(r.Cells[i]).Length);
                widths[grp.Key] = w;
            }

            var lines = new List<string>();
            var rowLines = new List<string>();
            foreach (var r in Rows)
            {
                if (r.Kind == PlainRowKind.Separator) { rowLines.Add(null); continue; }
                if (group.TryGetValue(r, out int gi) && widths.TryGetValue(gi, out var w))
                {
                    var sb = new StringBuilder();
                    for (int i = 0; i < r.Cells.Count; i++)
                    {
                        // The cells of a table row are padded and joined with " | ", while the
                        // DevExpress text export separates cells with a tab by default.
                        if (i > 0) sb.Append(" | ");
                        string c = Flat(r.Cells[i]);
                        sb.Append(i == r.Cells.Count - 1 ? c : c.PadRight(w[i]));
                    }
                    rowLines.Add(sb.ToString().TrimEnd());
                }
                else
                {
                    // Free text keeps its own line breaks (multiline labels).
                    string joined = string.Join("   ", r.Cells.Where(c => c.Length > 0));
                    foreach (var part in joined.Replace("\r\n", "\n").Split('\n'))
                        rowLines.Add(part.TrimEnd());
                }
            }

            int width = Math.Max(40, Math.Min(120, rowLines.Where(l => l != null).Select(l => l.Length).DefaultIfEmpty(40).Max()));
            foreach (var l in rowLines)
                lines.Add(l ?? new string('-', width));
            return lines;
        }

        private static string Flat(string s) => (s ?? "").Replace("\r\n", " ").Replace('\n', ' ').Replace('\r', ' ');

        public string ToText()
        {
            var sb = new StringBuilder();
            foreach (var h in HeaderLines) sb.AppendLine(FillPlaceholders(h, 1, 1));
            if (HeaderLines.Count > 0) sb.AppendLine();
            foreach (var l in ToLines()) sb.AppendLine(l);
            if (FooterLines.Count > 0)
            {
                sb.AppendLine();
                sb.AppendLine(string.Join("   ", FooterLines.Select(f => FillPlaceholders(f, 1, 1)).Where(f => f.Length > 0)));
            }
            return sb.ToString();
        }

        public void WriteText(string path)
        {
            File.WriteAllText(path, ToText(), new UTF8Encoding(true));
        }

        /// <summary>CSV: one line per row, cells separated by the culture's list separator (as Excel expects it).</summary>
        public void WriteCsv(string path)
        {
            string sep = CultureInfo.CurrentCulture.TextInfo.ListSeparator;
            if (string.IsNullOrEmpty(sep)) sep = ",";
            var sb = new StringBuilder();
            foreach (var r in Rows)
            {
                if (r.Kind == PlainRowKind.Separator) continue;
                sb.AppendLine(string.Join(sep, r.Cells.Select(c => CsvCell(c, sep))));
            }
            File.WriteAllText(path, sb.ToString(), new UTF8Encoding(true));
        }

        private static string CsvCell(string c, string sep)
        {
            c = c ?? "";
            if (c.Contains(sep) || c.Contains("\"") || c.Contains("\n") || c.Contains("\r"))
                return "\"" + c.Replace("\"", "\"\"") + "\"";
            return c;
        }

        public void WriteHtml(string path)
        {
            var sb = new StringBuilder();
            sb.AppendLine("<!DOCTYPE html>");
            sb.AppendLine("<html><head><meta charset=\"utf-8\"><title>" + WebUtility.HtmlEncode(Title) + "</title>");
            sb.AppendLine("<style>body{font-family:'Segoe UI',Arial,sans-serif;font-size:10pt} table{border-collapse:collapse;margin:4px 0} td,th{border:1px solid #ccc;padding:2px 6px} p{margin:2px 0} hr{border:0;border-top:1px dashed #888}</style>");
            sb.AppendLine("</head><body>");
            foreach (var h in HeaderLines) sb.AppendLine("<h2>" + WebUtility.HtmlEncode(FillPlaceholders(h, 1, 1)) + "</h2>");
            int openBlock = 0;
            foreach (var r in Rows)
            {
                if (openBlock != 0 && r.Block != openBlock) { sb.AppendLine("</table>"); openBlock = 0; }
                if (r.Kind == PlainRowKind.Separator) { sb.AppendLine("<hr>"); continue; }
                if (r.Block != 0)
                {
                    if (openBlock == 0) { sb.AppendLine("<table>"); openBlock = r.Block; }
                    string tag = r.Kind == PlainRowKind.Header ? "th" : "td";
                    sb.Append("<tr>");
                    foreach (var c in r.Cells) sb.Append("<" + tag + ">" + Html(c) + "</" + tag + ">");
                    sb.AppendLine("</tr>");
                }
                else
                {
                    sb.AppendLine("<p>" + string.Join("&nbsp;&nbsp;&nbsp;", r.Cells.Where(c => c.Length > 0).Select(Html)) + "</p>");
                }
            }
            if (openBlock != 0) sb.AppendLine("</table>");
            foreach (var f in FooterLines.Where(f => !string.IsNullOrEmpty(f)))
                sb.AppendLine("<p><small>" + WebUtility.HtmlEncode(FillPlaceholders(f, 1, 1)) + "</small></p>");
            sb.AppendLine("</body></html>");
            File.WriteAllText(path, sb.ToString(), new UTF8Encoding(false));
        }

        private static string Html(string s)
        {
            return WebUtility.HtmlEncode(s ?? "").Replace("\r\n", "<br>").Replace("\n", "<br>");
        }

        public void WritePdf(string path) => PlainPdfWriter.Write(this, path);

        public void WriteXlsx(string path) => PlainXlsxWriter.Write(this, path);
    }
}
