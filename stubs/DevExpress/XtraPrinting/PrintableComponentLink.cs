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
            if (grid != null) ReadGrid(doc, grid, block);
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
            doc.Rows.Add(new PlainRow(PlainRowKind.Header, cols.Select(c => c.HeaderText)) { Block = block });
            foreach (DataGridViewRow row in grid.Rows)
            {
                if (row.IsNewRow || !row.Visible) continue;
                var texts = new List<string>();
                var values = new List<object>();
                foreach (var c in cols)
                {
                    var cell = row.Cells[c.Index];
                    object formatted;
                    try { formatted = cell.FormattedValue; } catch { formatted = cell.Value; }
                    texts.Add(Convert.ToString(formatted, CultureInfo.CurrentCulture) ?? "");
                    values.Add(cell.Value);
                }
                doc.Rows.Add(new PlainRow(PlainRowKind.Text, texts, values) { Block = block });
            }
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
