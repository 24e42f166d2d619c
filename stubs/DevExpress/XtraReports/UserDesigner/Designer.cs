// Stand-in for DevExpress (not served here): DevExpress.XtraReports.UserDesigner (command handlers, design panel, MDI controller and a simple designer window showing the report definition). Written from the calls in src/, built on WinForms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraPrinting.Native;
using DevExpress.XtraReports.UI;

namespace DevExpress.XtraReports.UserDesigner
{
    /// <summary>
    /// Only the two save commands exist here, while the DevExpress ReportCommand enumeration lists
    /// many more designer commands.
    /// </summary>
    public enum ReportCommand
    {
        SaveFile,
        SaveFileAs
    }

    public enum ReportState
    {
        None,
        Changed,
        Saved
    }

    /// <summary>Takes over designer commands: CanHandleCommand says whether HandleCommand runs and whether the default handling still follows.</summary>
    public interface ICommandHandler
    {
        bool CanHandleCommand(ReportCommand command, ref bool useNextHandler);
        void HandleCommand(ReportCommand command, object[] args);
    }

    /// <summary>The report being designed and whether it has unsaved changes.</summary>
    public class XRDesignPanel
    {
        private ReportState _state = ReportState.None;

        /// <summary>
        /// In this stub the panel is a plain object that only holds the report and its state, not a
        /// control on the form as in DevExpress. Its constructor is internal, so only the designer
        /// window creates one.
        /// </summary>
        internal XRDesignPanel(XtraReport report)
        {
            Report = report;
        }

        public XtraReport Report { get; }

        public ReportState ReportState
        {
            get => _state;
            set
            {
                if (_state == value) return;
                _state = value;
                StateChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        internal event EventHandler StateChanged;
    }

    /// <summary>Runs designer commands through the added handlers before the default handling.</summary>
    public class XRDesignMdiController
    {
        private readonly List<ICommandHandler> _handlers = new List<ICommandHandler>();

        internal XRDesignMdiController(XRDesignPanel panel)
        {
            ActiveDesignPanel = panel;
        }

        /// <summary>
        /// The panel is fixed to the one given to the constructor, whereas the DevExpress MDI
        /// controller changes it as designer documents become active.
        /// </summary>
        public XRDesignPanel ActiveDesignPanel { get; }

        public void AddCommandHandler(ICommandHandler handler)
        {
            if (handler != null && !_handlers.Contains(handler)) _handlers.Add(handler);
        }

        /// <summary>Offers the command to the handlers, last added first; returns true when the default handling should still run.</summary>
        internal bool Execute(ReportCommand command, object[] args)
        {
            for (int i = _handlers.Count - 1; i >= 0; i--)
            {
                bool next = true;
                if (_handlers[i].CanHandleCommand(command, ref next))
                    _handlers[i].HandleCommand(command, args ?? new object[0]);
                if (!next) return false;
            }
            return true;
        }
    }

    /// <summary>
    /// The designer window: the report's bands and controls as a tree, the selected item's
    /// properties, its Text expression, the data fields, and Save / Save As / Preview.
    /// </summary>
    public class XRDesignRibbonForm : Form
    {
        private readonly XtraReport _report;
        private readonly XRDesignPanel _panel;
        private readonly TreeView _tree = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
        private readonly TreeView _fields = new TreeView { Dock = DockStyle.Fill };
        private readonly PropertyGrid _grid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false, HelpVisible = false };
        private readonly TextBox _expression = new TextBox { Dock = DockStyle.Fill };

        /// <summary>
        /// The report is passed to an internal constructor, so the window is created only through
        /// ReportDesignTool. The DevExpress form is created empty and is given a report through
        /// OpenReport.
        /// </summary>
        internal XRDesignRibbonForm(XtraReport report)
        {
            _report = report;
            _panel = new XRDesignPanel(report);
            DesignMdiController = new XRDesignMdiController(_panel);
            _panel.StateChanged += (s, e) => UpdateTitle();

            // The window is a tree, a property grid and an expression box instead of the
            // DevExpress ribbon and design surface. Labels can be added and items removed, but
            // nothing can be moved or resized with the mouse.
            Text = "Rapor Tasarımcısı";
            Size = new Size(1100, 720);
            StartPosition = FormStartPosition.CenterScreen;
            KeyPreview = true;

            var bar = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden };
            bar.Items.Add(new ToolStripButton("Kaydet", null, (s, e) => RunCommand(ReportCommand.SaveFile)) { ToolTipText = "Kaydet (Ctrl+S)" });
            bar.Items.Add(new ToolStripButton("Farklı Kaydet...", null, (s, e) => RunCommand(ReportCommand.SaveFileAs)));
            bar.Items.Add(new ToolStripSeparator());
            bar.Items.Add(new ToolStripButton("Etiket Ekle", null, (s, e) => EtiketEkle()));
            bar.Items.Add(new ToolStripButton("Sil", null, (s, e) => SeciliyiSil()));
            bar.Items.Add(new ToolStripSeparator());
            bar.Items.Add(new ToolStripButton("Önizleme", null, (s, e) => Onizle()));
            bar.Items.Add(new ToolStripButton("Kapat", null, (s, e) => Close()));

            var exprPanel = new TableLayoutPanel { Dock = DockStyle.Bottom, Height = 34, ColumnCount = 3 };
            exprPanel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            exprPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            exprPanel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            exprPanel.Controls.Add(new Label { Text = "Metin ifadesi:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
            exprPanel.Controls.Add(_expression, 1, 0);
            var apply = new Button { Text = "Uygula", AutoSize = true };
            apply.Click += (s, e) => IfadeUygula();
            exprPanel.Controls.Add(apply, 2, 0);

            var left = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
            left.Panel1.Controls.Add(_tree);
            left.Panel1.Controls.Add(new Label { Text = "Rapor yapısı", Dock = DockStyle.Top, Height = 18 });
            left.Panel2.Controls.Add(_fields);
            left.Panel2.Controls.Add(new Label { Text = "Alan listesi (çift tık: seçili denetime bağla)", Dock = DockStyle.Top, Height = 18 });

            var right = new Panel { Dock = DockStyle.Fill };
            right.Controls.Add(_grid);
            right.Controls.Add(exprPanel);

            var split = new SplitContainer { Dock = DockStyle.Fill };
            split.Panel1.Controls.Add(left);
            split.Panel2.Controls.Add(right);

            Controls.Add(split);
            Controls.Add(bar);

            _tree.AfterSelect += (s, e) => SecimDegisti();
            _fields.NodeMouseDoubleClick += (s, e) => { if (e.Node?.Tag is string path) AlanBagla(path); };
            _grid.PropertyValueChanged += (s, e) => { _panel.ReportState = ReportState.Changed; AgaciYenile(); };
            KeyDown += (s, e) =>
            {
                if (e.Control && e.KeyCode == Keys.S) { RunCommand(ReportCommand.SaveFile); e.Handled = true; }
            };
            Load += (s, e) =>
            {
                split.SplitterDistance = Math.Max(100, ClientSize.Width / 3);
                AgaciYenile();
                AlanlariDoldur();
            };
        }

        public XRDesignMdiController DesignMdiController { get; }

        private void UpdateTitle()
        {
            bool dirty = _panel.ReportState == ReportState.Changed;
            if (dirty && !Text.EndsWith(" *", StringComparison.Ordinal)) Text += " *";
            else if (!dirty && Text.EndsWith(" *", StringComparison.Ordinal)) Text = Text.Substring(0, Text.Length - 2);
        }

        private void RunCommand(ReportCommand command)
        {
            if (!DesignMdiController.Execute(command, new object[] { _report })) return;
            if (command == ReportCommand.SaveFile && !string.IsNullOrEmpty(_report.SourcePath))
                KaydetDosyaya(_report.SourcePath);
            else
                FarkliKaydet();
        }

        private void FarkliKaydet()
        {
            using (var sfd = new SaveFileDialog { Filter = "Rapor Şablonu (*.repx)|*.repx", FileName = (_report.DisplayName ?? "Rapor") + ".repx" })
            {
                if (!string.IsNullOrEmpty(_report.SourcePath)) sfd.InitialDirectory = Path.GetDirectoryName(_report.SourcePath);
                if (sfd.ShowDialog(this) == DialogResult.OK) KaydetDosyaya(sfd.FileName);
            }
        }

        private void KaydetDosyaya(string path)
        {
            try
            {
                // The file holds this stub's own XML even under a .repx name, not a layout written
                // by DevExpress.
                _report.SaveLayoutToXml(path);
                _report.SourcePath = Path.GetFullPath(path);
                _panel.ReportState = ReportState.Saved;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Şablon kaydedilirken hata: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (_panel.ReportState == ReportState.Changed && e.CloseReason == CloseReason.UserClosing)
            {
                var r = MessageBox.Show(this, "Şablonda kaydedilmemiş değişiklikler var. Kaydedilsin mi?", "Rapor Tasarımcısı",
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (r == DialogResult.Cancel) { e.Cancel = true; return; }
                if (r == DialogResult.Yes)
                {
                    RunCommand(ReportCommand.SaveFile);
                    if (_panel.ReportState == ReportState.Changed) { e.Cancel = true; return; }
                }
            }
            base.OnFormClosing(e);
        }

        // ---- tree of bands and controls ----

        private void AgaciYenile()
        {
            object selected = _tree.SelectedNode?.Tag;
            _tree.BeginUpdate();
            _tree.Nodes.Clear();
            var root = Dugum(_report);
            _tree.Nodes.Add(root);
            root.ExpandAll();
            _tree.EndUpdate();
            var again = Bul(_tree.Nodes, selected ?? _report);
            _tree.SelectedNode = again ?? root;
        }

        private static TreeNode Dugum(XRControl c)
        {
            string label = c is XtraReport r ? "Rapor: " + r.Title : c.ToString();
            var text = c.ExpressionBindings.FirstOrDefault(b => b.PropertyName == "Text");
            if (text != null) label += "  =  " + text.Expression;
            else if (!string.IsNullOrEmpty(c.Text) && !(c is XtraReport)) label += "  \"" + c.Text + "\"";
            if (c is DetailReportBand d && !string.IsNullOrEmpty(d.DataMember)) label += "  [" + d.DataMember + "]";
            var node = new TreeNode(label) { Tag = c };
            IEnumerable children = null;
            if (c is XtraReportBase rb) children = rb.Bands;
            else if (c is XRTable t) children = t.Rows;
            else if (c is XRTableRow row) children = row.Cells;
            if (children != null)
                foreach (XRControl ch in children) node.Nodes.Add(Dugum(ch));
            if (c.HasControls)
                foreach (XRControl ch in c.Controls) node.Nodes.Add(Dugum(ch));
            node.Text = node.Text.Replace("\r", "").Replace("\n", "\\n");
            return node;
        }

        private static TreeNode Bul(TreeNodeCollection nodes, object tag)
        {
            foreach (TreeNode n in nodes)
            {
                if (ReferenceEquals(n.Tag, tag)) return n;
                var f = Bul(n.Nodes, tag);
                if (f != null) return f;
            }
            return null;
        }

        private XRControl Secili => _tree.SelectedNode?.Tag as XRControl;

        private void SecimDegisti()
        {
            var c = Secili;
            _grid.SelectedObject = c;
            _expression.Text = c?.ExpressionBindings.FirstOrDefault(b => b.PropertyName == "Text")?.Expression ?? "";
        }

        private void IfadeUygula()
        {
            var c = Secili;
            if (c == null || c is XtraReportBase || c is Band) return;
            var b = c.ExpressionBindings.FirstOrDefault(x => x.PropertyName == "Text");
            string expr = _expression.Text.Trim();
            if (expr.Length > 0)
            {
                // The expression is checked against an empty record. Only a FormatException
                // rejects it, so an expression that parses but names a missing field can still be
                // applied.
                try { ExpressionEvaluator.Evaluate(expr, new DataScope(null, null)); }
                catch (FormatException ex)
                {
                    MessageBox.Show(this, "İfade hatalı: " + ex.Message, "Rapor Tasarımcısı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            if (expr.Length == 0) { if (b != null) c.ExpressionBindings.Remove(b); }
            else if (b == null) c.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", expr));
            else b.Expression = expr;
            _panel.ReportState = ReportState.Changed;
            AgaciYenile();
        }

        private void AlanBagla(string path)
        {
            _expression.Text = "[" + path + "]";
            IfadeUygula();
        }

        private void EtiketEkle()
        {
            var c = Secili;
            while (c != null && !(c is Band)) c = c.Parent;
            var band = c as Band;
            if (band == null || band is XtraReportBase)
            {
                MessageBox.Show(this, "Önce etiketin ekleneceği bandı seçin.", "Rapor Tasarımcısı", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            float y = band.HasControls ? band.Controls.Max(x => x.Bottom) : 0f;
            float unit = _report.Dpi / 96f;
            var label = new XRLabel { Dpi = _report.Dpi, Text = "Yeni Etiket", LocationF = new PointF(0, y), SizeF = new SizeF(200 * unit, 25 * unit) };
            band.Controls.Add(label);
            if (band.HeightF < label.Bottom) band.HeightF = label.Bottom;
            _panel.ReportState = ReportState.Changed;
            _tree.SelectedNode = null;
            AgaciYenile();
            _tree.SelectedNode = Bul(_tree.Nodes, label);
        }

        private void SeciliyiSil()
        {
            var c = Secili;
            if (c == null || c is XtraReport) return;
            bool removed = false;
            if (c.Parent is XtraReportBase rb && c is Band band) removed = rb.Bands.Remove(band);
            else if (c.Parent is XRTable t && c is XRTableRow row) removed = t.Rows.Remove(row);
            else if (c.Parent is XRTableRow r && c is XRTableCell cell) removed = r.Cells.Remove(cell);
            else if (c.Parent != null) removed = c.Parent.Controls.Remove(c);
            if (!removed) return;
            _panel.ReportState = ReportState.Changed;
            _tree.SelectedNode = null;
            AgaciYenile();
        }

        private void Onizle()
        {
            try
            {
                PlainPreviewForm.Show(ReportRenderer.Render(_report), null, true, this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Önizleme açılamadı: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // ---- field list ----

        private void AlanlariDoldur()
        {
            _fields.Nodes.Clear();
            PropertyDescriptorCollection props = null;
            try
            {
                if (_report.DataSource != null)
                    props = PlainData.ItemProperties(_report.DataSource, _report.DataMember);
            }
            catch { props = null; }
            if (props == null || props.Count == 0)
            {
                // With no data source the list shows just the saved type name (or a placeholder)
                // and offers no fields to bind, unlike the DevExpress field list.
                _fields.Nodes.Add(new TreeNode(string.IsNullOrEmpty(_report.DataSourceTypeName) ? "(veri kaynağı yok)" : _report.DataSourceTypeName));
                return;
            }
            foreach (PropertyDescriptor p in props)
                _fields.Nodes.Add(AlanDugumu(p, p.Name, 0));
        }

        private static TreeNode AlanDugumu(PropertyDescriptor p, string path, int depth)
        {
            var node = new TreeNode(p.Name) { Tag = path };
            Type t = p.PropertyType;
            if (depth >= 2 || t == typeof(string) || t.IsPrimitive || t.IsEnum || t == typeof(decimal) || t == typeof(DateTime) || Nullable.GetUnderlyingType(t) != null)
                return node;
            Type item = t;
            bool list = false;
            if (typeof(IEnumerable).IsAssignableFrom(t))
            {
                item = PlainData.ItemType(t);
                list = true;
                if (item == null) return node;
            }
            foreach (PropertyDescriptor child in TypeDescriptor.GetProperties(item, new Attribute[] { BrowsableAttribute.Yes }))
                node.Nodes.Add(AlanDugumu(child, list ? child.Name : path + "." + child.Name, depth + 1));
            if (list) node.Tag = null;
            return node;
        }
    }
}
