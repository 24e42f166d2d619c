// Stand-in for DevExpress (not served here): the stand-in's own plain XML layout format for reports (bands, controls with name/text/bounds/bindings/fonts, page settings). Written from the calls in src/, built on WinForms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using DevExpress.Drawing;
using DevExpress.Drawing.Printing;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.BarCode;

namespace DevExpress.XtraReports.UI
{
    internal static class ReportLayoutXml
    {
        /// <summary>
        /// Load refuses any file whose root element has a different name, so a layout saved by
        /// DevExpress itself (root element XtraReportsLayoutSerializer) can't be read by this stub,
        /// and files written here can't be read by DevExpress.
        /// </summary>
        private const string RootName = "XtraReportsLayout";
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public static void Save(XtraReport report, string path)
        {
            if (string.IsNullOrEmpty(path)) throw new ArgumentException("Dosya yolu boş.", nameof(path));
            AssignNames(report);

            var root = new XElement(RootName, new XAttribute("Version", "1"));
            WriteControl(root, report);
            Set(root, "DisplayName", report.DisplayName);
            Set(root, "ReportUnit", report.ReportUnit.ToString());
            Set(root, "PaperKind", report.PaperKind.ToString());
            Set(root, "PageWidth", report.PageWidth.ToString(Inv));
            Set(root, "PageHeight", report.PageHeight.ToString(Inv));
            Set(root, "Landscape", report.Landscape ? "true" : "false");
            if (report.RollPaper) Set(root, "RollPaper", "true");
            Set(root, "Margins", report.Margins?.ToString() ?? "");
            Set(root, "ShowPrintMarginsWarning", report.ShowPrintMarginsWarning ? "true" : "false");
            string typeName = DataTypeName(report.DataSource) ?? report.DataSourceTypeName;
            if (!string.IsNullOrEmpty(typeName)) Set(root, "DataSourceType", typeName);

            var dir = Path.GetDirectoryName(Path.GetFullPath(path));
            if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir)) Directory.CreateDirectory(dir);
            new XDocument(new XDeclaration("1.0", "utf-8", null), root).Save(path);
        }

        public static void Load(XtraReport report, string path)
        {
            XElement root;
            try
            {
                root = XDocument.Load(path).Root;
            }
            catch (Exception ex) when (!(ex is IOException) && !(ex is UnauthorizedAccessException))
            {
                throw new InvalidDataException("Rapor şablonu okunamadı: " + Path.GetFileName(path) + " (" + ex.Message + ")", ex);
            }
            if (root == null || root.Name.LocalName != RootName)
                throw new InvalidDataException("Rapor şablonu bu programın biçiminde değil: " + Path.GetFileName(path));

            report.Bands.Clear();
            report.Controls.Clear();
            report.ExpressionBindings.Clear();
            ReadControl(root, report);
            report.DisplayName = Get(root, "DisplayName") ?? "";
            report.ReportUnit = Enum<ReportUnit>(root, "ReportUnit", ReportUnit.HundredthsOfAnInch);
            report.PaperKind = Enum<DXPaperKind>(root, "PaperKind", DXPaperKind.A4);
            report.Landscape = Get(root, "Landscape") == "true";
            report.RollPaper = Get(root, "RollPaper") == "true";
            if (int.TryParse(Get(root, "PageWidth"), NumberStyles.Integer, Inv, out int pw)) report.PageWidth = pw;
            if (int.TryParse(Get(root, "PageHeight"), NumberStyles.Integer, Inv, out int ph)) report.PageHeight = ph;
            var m = Floats(Get(root, "Margins"));
            if (m != null && m.Length == 4) report.Margins = new DXMargins(m[0], m[1], m[2], m[3]);
            report.ShowPrintMarginsWarning = Get(root, "ShowPrintMarginsWarning") != "false";
            report.DataSourceTypeName = Get(root, "DataSourceType");
            report.SourcePath = Path.GetFullPath(path);
        }

        // ---- writing ----

        private static void WriteControl(XElement e, XRControl c)
        {
            Set(e, "ControlType", TypeKey(c));
            Set(e, "Name", c.Name);
            if (!(c is XtraReport)) Set(e, "Dpi", F(c.Dpi));
            if (c is Band)
            {
                if (!(c is XtraReportBase) || c.HeightF != 0) Set(e, "HeightF", F(c.HeightF));
            }
            else
            {
                Set(e, "LocationF", F(c.LocationF.X) + "," + F(c.LocationF.Y));
                Set(e, "SizeF", F(c.SizeF.Width) + "," + F(c.SizeF.Height));
            }
            if (!string.IsNullOrEmpty(c.Text)) Set(e, "Text", c.Text);
            if (c.OwnFont != null) Set(e, "Font", c.OwnFont.Name + ";" + F(c.OwnFont.Size) + ";" + c.OwnFont.Style);
            if (!c.ForeColor.IsEmpty) Set(e, "ForeColor", ColorText(c.ForeColor));
            if (!c.BackColor.IsEmpty) Set(e, "BackColor", ColorText(c.BackColor));
            if (!c.BorderColor.IsEmpty) Set(e, "BorderColor", ColorText(c.BorderColor));
            if (c.BorderWidth != 1f) Set(e, "BorderWidth", F(c.BorderWidth));
            if (c.Borders != BorderSide.None) Set(e, "Borders", c.Borders.ToString());
            if (c.TextAlignment != TextAlignment.TopLeft) Set(e, "TextAlignment", c.TextAlignment.ToString());
            if (!c.Padding.IsEmpty) Set(e, "Padding", c.Padding.ToString());
            if (c.Multiline) Set(e, "Multiline", "true");
            if (!c.WordWrap) Set(e, "WordWrap", "false");
            if (!c.CanGrow) Set(e, "CanGrow", "false");
            if (!c.Visible) Set(e, "Visible", "false");
            if (!string.IsNullOrEmpty(c.TextFormatString)) Set(e, "TextFormatString", c.TextFormatString);

            if (c is XRLine line && line.LineStyle != DXDashStyle.Solid) Set(e, "LineStyle", line.LineStyle.ToString());
            if (c is XRLine line2 && line2.LineWidth != 1f) Set(e, "LineWidth", F(line2.LineWidth));
            if (c is XRBarCode bc)
            {
                if (bc.Symbology != null) Set(e, "Symbology", bc.Symbology.KindName);
                if (bc.Symbology is Code128Generator g128) Set(e, "CharacterSet", g128.CharacterSet.ToString());
                if (bc.AutoModule) Set(e, "AutoModule", "true");
                if (!bc.ShowText) Set(e, "ShowText", "false");
            }
            if (c is GroupHeaderBand gh && gh.RepeatEveryPage) Set(e, "RepeatEveryPage", "true");
            if (c is ReportFooterBand rf && rf.PrintAtBottom) Set(e, "PrintAtBottom", "true");
            if (c is XtraReportBase rb && !(c is XtraReport) && !string.IsNullOrEmpty(rb.DataMember)) Set(e, "DataMember", rb.DataMember);
            if (c is XtraReport r && !string.IsNullOrEmpty(r.DataMember)) Set(e, "DataMember", r.DataMember);

            if (c.ExpressionBindings.Count > 0)
                e.Add(new XElement("ExpressionBindings", c.ExpressionBindings.Select(b =>
                    new XElement("Item", new XAttribute("EventName", b.EventName ?? ""), new XAttribute("PropertyName", b.PropertyName ?? ""), new XAttribute("Expression", b.Expression ?? "")))));
            if (c is XtraReportBase rep && rep.Bands.Count > 0)
                e.Add(Children("Bands", rep.Bands));
            if (c is XRTable t && t.Rows.Count > 0)
                e.Add(Children("Rows", t.Rows));
            if (c is XRTableRow row && row.Cells.Count > 0)
                e.Add(Children("Cells", row.Cells));
            if (c.HasControls)
                e.Add(Children("Controls", c.Controls));
        }

        private static XElement Children(string name, IEnumerable items)
        {
            var list = new XElement(name);
            foreach (XRControl child in items)
            {
                var item = new XElement("Item");
                WriteControl(item, child);
                list.Add(item);
            }
            return list;
        }

        private static string TypeKey(XRControl c) => c.GetType().Name;

        private static string DataTypeName(object dataSource)
        {
            if (dataSource == null) return null;
            var t = dataSource.GetType();
            if (t.IsGenericType && typeof(IEnumerable).IsAssignableFrom(t)) t = t.GetGenericArguments()[0];
            else if (t.IsArray) t = t.GetElementType();
            return t.FullName;
        }

        /// <summary>Gives every unnamed control a unique name such as label3, the way a designer names new controls.</summary>
        private static void AssignNames(XtraReport report)
        {
            var all = All(report).ToList();
            var used = new HashSet<string>(all.Select(c => c.Name).Where(n => !string.IsNullOrEmpty(n)), StringComparer.OrdinalIgnoreCase);
            foreach (var c in all)
            {
                if (!string.IsNullOrEmpty(c.Name)) continue;
                string prefix = c.GetType().Name;
                if (prefix.StartsWith("XR", StringComparison.Ordinal) && prefix.Length > 2) prefix = prefix.Substring(2);
                if (prefix.EndsWith("Band", StringComparison.Ordinal) && prefix.Length > 4) prefix = prefix.Substring(0, prefix.Length - 4);
                prefix = char.ToLowerInvariant(prefix[0]) + prefix.Substring(1);
                int i = 1;
                while (used.Contains(prefix + i)) i++;
                c.Name = prefix + i;
                used.Add(c.Name);
            }
        }

        internal static IEnumerable<XRControl> All(XRControl c)
        {
            yield return c;
            IEnumerable children = null;
            if (c is XtraReportBase rb) children = rb.Bands;
            else if (c is XRTable t) children = t.Rows;
            else if (c is XRTableRow r) children = r.Cells;
            if (children != null)
                foreach (XRControl ch in children)
                    foreach (var x in All(ch)) yield return x;
            if (c.HasControls)
                foreach (XRControl ch in c.Controls)
                    foreach (var x in All(ch)) yield return x;
        }

        // ---- reading ----

        private static void ReadControl(XElement e, XRControl c)
        {
            c.Name = Get(e, "Name") ?? "";
            if (!(c is XtraReport) && float.TryParse(Get(e, "Dpi"), NumberStyles.Float, Inv, out float dpi)) c.Dpi = dpi;
            var loc = Floats(Get(e, "LocationF"));
            if (loc != null && loc.Length == 2) c.LocationF = new PointF(loc[0], loc[1]);
            var size = Floats(Get(e, "SizeF"));
            if (size != null && size.Length == 2) c.SizeF = new SizeF(size[0], size[1]);
            if (float.TryParse(Get(e, "HeightF"), NumberStyles.Float, Inv, out float h)) c.HeightF = h;
            c.Text = Get(e, "Text") ?? "";
            var font = Get(e, "Font");
            if (!string.IsNullOrEmpty(font))
            {
                var p = font.Split(';');
                float fs = p.Length > 1 && float.TryParse(p[1], NumberStyles.Float, Inv, out float v) ? v : 9f;
                DXFontStyle st = p.Length > 2 && System.Enum.TryParse(p[2], out DXFontStyle s) ? s : DXFontStyle.Regular;
                c.Font = new DXFont(p[0], fs, st);
            }
            c.ForeColor = ParseColor(Get(e, "ForeColor"));
            c.BackColor = ParseColor(Get(e, "BackColor"));
            c.BorderColor = ParseColor(Get(e, "BorderColor"));
            if (float.TryParse(Get(e, "BorderWidth"), NumberStyles.Float, Inv, out float bw)) c.BorderWidth = bw;
            c.Borders = Enum(e, "Borders", BorderSide.None);
            c.TextAlignment = Enum(e, "TextAlignment", TextAlignment.TopLeft);
            var pad = Floats(Get(e, "Padding"));
            if (pad != null && pad.Length >= 4)
                c.Padding = new PaddingInfo((int)pad[0], (int)pad[1], (int)pad[2], (int)pad[3], pad.Length > 4 ? pad[4] : c.Dpi);
            c.Multiline = Get(e, "Multiline") == "true";
            c.WordWrap = Get(e, "WordWrap") != "false";
            c.CanGrow = Get(e, "CanGrow") != "false";
            c.Visible = Get(e, "Visible") != "false";
            c.TextFormatString = Get(e, "TextFormatString") ?? "";

            if (c is XRLine line)
            {
                line.LineStyle = Enum(e, "LineStyle", DXDashStyle.Solid);
                if (float.TryParse(Get(e, "LineWidth"), NumberStyles.Float, Inv, out float lw)) line.LineWidth = lw;
            }
            if (c is XRBarCode bc)
            {
                // Only QRCode is restored by name; any other saved symbology loads as Code128 in
                // this stub, while DevExpress restores the symbology that was saved.
                if (Get(e, "Symbology") == "QRCode") bc.Symbology = new QRCodeGenerator();
                else bc.Symbology = new Code128Generator { CharacterSet = Enum(e, "CharacterSet", Code128Charset.CharsetAuto) };
                bc.AutoModule = Get(e, "AutoModule") == "true";
                bc.ShowText = Get(e, "ShowText") != "false";
            }
            if (c is GroupHeaderBand gh) gh.RepeatEveryPage = Get(e, "RepeatEveryPage") == "true";
            if (c is ReportFooterBand rf) rf.PrintAtBottom = Get(e, "PrintAtBottom") == "true";
            if (c is XtraReportBase rb) rb.DataMember = Get(e, "DataMember") ?? "";

            var eb = e.Element("ExpressionBindings");
            if (eb != null)
                foreach (var b in eb.Elements("Item"))
                    c.ExpressionBindings.Add(new ExpressionBinding(Get(b, "EventName") ?? "BeforePrint", Get(b, "PropertyName") ?? "Text", Get(b, "Expression") ?? ""));

            foreach (var item in Items(e, "Bands"))
                if (Create(item) is Band band && c is XtraReportBase rep) { rep.Bands.Add(band); ReadControl(item, band); }
            foreach (var item in Items(e, "Rows"))
                if (c is XRTable t) { var row = new XRTableRow(); t.Rows.Add(row); ReadControl(item, row); }
            foreach (var item in Items(e, "Cells"))
                if (c is XRTableRow r) { var cell = new XRTableCell(); r.Cells.Add(cell); ReadControl(item, cell); }
            foreach (var item in Items(e, "Controls"))
            {
                var child = Create(item);
                if (child == null || child is Band) continue;
                c.Controls.Add(child);
                ReadControl(item, child);
            }
        }

        private static IEnumerable<XElement> Items(XElement e, string list)
        {
            var l = e.Element(list);
            return l == null ? Enumerable.Empty<XElement>() : l.Elements("Item");
        }

        private static XRControl Create(XElement e)
        {
            switch (Get(e, "ControlType"))
            {
                case "TopMarginBand": return new TopMarginBand();
                case "BottomMarginBand": return new BottomMarginBand();
                case "ReportHeaderBand": return new ReportHeaderBand();
                case "ReportFooterBand": return new ReportFooterBand();
                case "GroupHeaderBand": return new GroupHeaderBand();
                case "DetailBand": return new DetailBand();
                case "DetailReportBand": return new DetailReportBand();
                case "XRLabel": return new XRLabel();
                case "XRPanel": return new XRPanel();
                case "XRLine": return new XRLine();
                case "XRBarCode": return new XRBarCode();
                case "XRTable": return new XRTable();
                case "XRTableRow": return new XRTableRow();
                case "XRTableCell": return new XRTableCell();
                // Control types not listed here, such as XRPictureBox, XRPageInfo or XRCheckBox,
                // give null and are dropped on load in this stub, while DevExpress restores every
                // control it serialized.
                default: return null;
            }
        }

        // ---- helpers ----

        private static void Set(XElement e, string name, string value)
        {
            if (value == null) return;
            e.SetAttributeValue(name, value);
        }

        private static string Get(XElement e, string name) => e.Attribute(name)?.Value;

        private static T Enum<T>(XElement e, string name, T fallback) where T : struct
        {
            var s = Get(e, name);
            return !string.IsNullOrEmpty(s) && System.Enum.TryParse(s, out T v) ? v : fallback;
        }

        private static string F(float v) => v.ToString("0.###", Inv);

        private static float[] Floats(string s)
        {
            if (string.IsNullOrEmpty(s)) return null;
            var parts = s.Split(',');
            var r = new float[parts.Length];
            for (int i = 0; i < parts.Length; i++)
                if (!float.TryParse(parts[i].Trim(), NumberStyles.Float, Inv, out r[i])) return null;
            return r;
        }

        private static string ColorText(Color c)
        {
            return c.A == 255 ? string.Format(Inv, "{0},{1},{2}", c.R, c.G, c.B) : string.Format(Inv, "{0},{1},{2},{3}", c.A, c.R, c.G, c.B);
        }

        private static Color ParseColor(string s)
        {
            if (string.IsNullOrEmpty(s)) return Color.Empty;
            var p = s.Split(',');
            try
            {
                if (p.Length == 3) return Color.FromArgb(int.Parse(p[0], Inv), int.Parse(p[1], Inv), int.Parse(p[2], Inv));
                if (p.Length == 4) return Color.FromArgb(int.Parse(p[0], Inv), int.Parse(p[1], Inv), int.Parse(p[2], Inv), int.Parse(p[3], Inv));
                return Color.FromName(s);
            }
            catch { return Color.Empty; }
        }
    }
}
