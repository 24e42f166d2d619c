// Stand-in for DevExpress (not served here): PrintingSystem and PrintableComponentLink of DevExpress.XtraPrinting: turn a grid's rows into a plain page to preview or export. Written from the calls in src/, built on WinForms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraPrinting.Native;

namespace DevExpress.XtraPrinting
{
    /// <summary>Holds the documents built by links; nothing else is kept here.</summary>
    [ToolboxItem(false), DesignTimeVisible(false)]
    public class PrintingSystem : Component
    {
    }

    /// <summary>
    /// Prints or exports a component (a grid): its visible columns and rows, under the page header
    /// and footer. The rows are read from the grid's inner DataGridView when it has one, otherwise
    /// from its DataSource/DataMember.
    /// </summary>
    [ToolboxItem(false), DesignTimeVisible(false)]
    public class PrintableComponentLink : Component
    {
        private PlainDocument _document;

        public PrintableComponentLink(PrintingSystem printingSystem)
        {
        }

        public IComponent Component { get; set; }

        public bool Landscape { get; set; }

        public PageHeaderFooter PageHeaderFooter { get; set; }

        public void CreateDocument()
        {
            _document = Build();
        }

        private PlainDocument Document => _document ?? (_document = Build());

        public void ExportToXlsx(string filePath) => Document.WriteXlsx(filePath);

        public void ExportToCsv(string filePath) => Document.WriteCsv(filePath);

        public void ExportToText(string filePath) => Document.WriteText(filePath);

        public void ExportToHtml(string filePath) => Document.WriteHtml(filePath);

        public void ExportToPdf(string filePath) => Document.WritePdf(filePath);

        public void ShowRibbonPreviewDialog(DevExpress.LookAndFeel.UserLookAndFeel lookAndFeel)
        {
            PlainPreviewForm.Show(Document, null, true);
        }

        private PlainDocument Build()
        {
            var doc = new PlainDocument { Landscape = Landscape };
            var header = PageHeaderFooter?.Header;
            if (header != null)
                foreach (var line in header.Content.Where(c => !string.IsNullOrEmpty(c))) doc.HeaderLines.Add(line);
            var footer = PageHeaderFooter?.Footer;
            if (footer != null)
                foreach (var line in footer.Content) doc.FooterLines.Add(line ?? "");
            doc.Title = doc.HeaderLines.FirstOrDefault() ?? (Component as System.Windows.Forms.Control)?.Name ?? "";

            int block = doc.NewBlock();
            var grid = FindGrid(Component as System.Windows.Forms.Control);
            // A grid never shown may not have bound its columns yet; its data source is read then.
            if (grid != null && grid.Columns.Count > 0) ReadGrid(doc, grid, block);
            else ReadDataSource(doc, Component, block);
            return doc;
        }

        private static DataGridView FindGrid(System.Windows.Forms.Control c)
        {
            if (c == null) return null;
            if (c is DataGridView g) return g;
            foreach (System.Windows.Forms.Control child in c.Controls)
            {
                var f = FindGrid(child);
                if (f != null) return f;
            }
            return null;
        }

        private static void ReadGrid(PlainDocument doc, DataGridView grid, int block)
        {
            var cols = grid.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex).ToList();
            var rows = new List<List<string>>();
            foreach (DataGridViewRow row in grid.Rows)
            {
                if (row.IsNewRow || !row.Visible) continue;
                var texts = new List<string>();
                foreach (var c in cols)
                {
                    var cell = row.Cells[c.Index];
                    object formatted;
                    try { formatted = cell.FormattedValue; } catch { formatted = cell.Value; }
                    texts.Add(Convert.ToString(formatted, CultureInfo.CurrentCulture) ?? "");
                }
                if (texts.Any(t => t.Length > 0)) rows.Add(texts);
            }

            // Columns with neither a caption nor any text (a row selector) are left out.
            var keep = Enumerable.Range(0, cols.Count)
                .Where(i => !string.IsNullOrEmpty(cols[i].HeaderText) || rows.Any(r => r[i].Length > 0)).ToList();
            doc.Rows.Add(new PlainRow(PlainRowKind.Header, keep.Select(i => cols[i].HeaderText)) { Block = block });
            foreach (var r in rows)
            {
                var texts = keep.Select(i => r[i]).ToList();
                // Numeric grid columns give numbers (read back from their display text) so spreadsheets can sum them.
                var values = keep.Select(i => NumberOf(cols[i], r[i])).ToList();
                doc.Rows.Add(new PlainRow(PlainRowKind.Text, texts, values) { Block = block });
            }
        }

        private static object NumberOf(DataGridViewColumn column, string text)
        {
            Type t = (column.Tag as DevExpress.XtraGrid.Columns.GridColumn)?.ColumnType ?? column.ValueType;
            t = t == null ? null : (Nullable.GetUnderlyingType(t) ?? t);
            if (t != typeof(decimal) && t != typeof(double) && t != typeof(float) && t != typeof(int) && t != typeof(long) && t != typeof(short))
                return null;
            string s = (text ?? "").Replace("₺", "").Replace("TL", "").Trim();
            return decimal.TryParse(s, NumberStyles.Number, CultureInfo.CurrentCulture, out decimal d) ? (object)d : null;
        }

        private static void ReadDataSource(PlainDocument doc, object component, int block)
        {
            if (component == null) return;
            var t = component.GetType();
            object ds = t.GetProperty("DataSource")?.GetValue(component, null);
            string member = t.GetProperty("DataMember")?.GetValue(component, null) as string;
            if (ds == null) return;
            var props = PlainData.ItemProperties(ds, member).Cast<PropertyDescriptor>().ToList();
            doc.Rows.Add(new PlainRow(PlainRowKind.Header, props.Select(p => p.DisplayName)) { Block = block });
            foreach (var item in PlainData.Rows(ds, member))
            {
                var values = props.Select(p => { try { return p.GetValue(item); } catch { return null; } }).ToList();
                doc.Rows.Add(new PlainRow(PlainRowKind.Text, values.Select(v => Convert.ToString(v, CultureInfo.CurrentCulture) ?? ""), values) { Block = block });
            }
        }
    }
}
