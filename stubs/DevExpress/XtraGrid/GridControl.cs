// Stand-in for DevExpress (not served here): GridControl, a WinForms control that keeps a DataSource and shows it
// through its MainView (a GridView) in an inner DataGridView, with a find panel and a summary footer.
// Written from the calls in src/, built on WinForms.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraGrid
{
    public partial class GridControl : UserControl, ISupportInitialize
    {
        /// <summary>The handle of "no row".</summary>
        public const int InvalidRowHandle = int.MinValue;
        /// <summary>The handle of the new item row.</summary>
        public const int NewItemRowHandle = int.MinValue + 1;
        public const int AutoFilterRowHandle = int.MinValue + 2;

        private readonly GridDataView grid;
        private readonly Panel findPanel;
        private readonly TextBox findBox;
        private readonly Timer findTimer;
        private readonly FooterPanel footer;
        private object dataSource;
        private string dataMember = "";
        private BaseView mainView;
        private bool initializing, syncingFind;

        public GridControl()
        {
            ViewCollection = new ViewRepositoryCollection(this);
            RepositoryItems = new RepositoryItemCollection();
            LookAndFeel = new UserLookAndFeel(this);

            grid = new GridDataView(this)
            {
                Dock = DockStyle.Fill,
                BorderStyle = BorderStyle.None,
                BackgroundColor = SystemColors.Window,
                AutoGenerateColumns = false,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AllowUserToResizeRows = false,
                RowHeadersWidth = 24,
                StandardTab = true,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                ShowCellToolTips = true,
            };
            grid.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            grid.GridColor = Color.FromArgb(225, 225, 225);

            findBox = new TextBox { Dock = DockStyle.Fill };
            var findLabel = new Label { Text = "Ara:", Dock = DockStyle.Left, Width = 36, TextAlign = ContentAlignment.MiddleLeft };
            var clearButton = new Button { Text = "Temizle", Dock = DockStyle.Right, Width = 70 };
            findPanel = new Panel { Dock = DockStyle.Top, Height = 28, Padding = new Padding(4, 3, 4, 3), Visible = false };
            findPanel.Controls.Add(findBox);
            findPanel.Controls.Add(clearButton);
            findPanel.Controls.Add(findLabel);
            // Search-as-you-type waits a fixed 400 ms after the last keystroke here and reads no
            // delay setting from the view's OptionsFind, unlike DevExpress, where the find panel's
            // delay comes from OptionsFind.FindDelay.
            findTimer = new Timer { Interval = 400 };
            findTimer.Tick += (s, e) =>
            {
                findTimer.Stop();
                (mainView as ColumnView)?.ApplyFindFilter(findBox.Text);
            };
            findBox.TextChanged += (s, e) =>
            {
                if (syncingFind) return;
                findTimer.Stop();
                findTimer.Start();
            };
            clearButton.Click += (s, e) => { findBox.Text = ""; (mainView as ColumnView)?.ApplyFindFilter(""); };

            footer = new FooterPanel(this) { Dock = DockStyle.Bottom, Height = 24, Visible = false };

            Controls.Add(grid);
            Controls.Add(footer);
            Controls.Add(findPanel);
            Size = new Size(400, 200);
        }

        /// <summary>The DataGridView that shows the main view's rows.</summary>
        internal DataGridView InnerGrid => grid;

        public ViewRepositoryCollection ViewCollection { get; }
        public RepositoryItemCollection RepositoryItems { get; }
        public UserLookAndFeel LookAndFeel { get; }

        /// <summary>The rows shown: a DataTable, DataView, DataSet (with DataMember), BindingList or any list.</summary>
        [DefaultValue(null)]
        public object DataSource
        {
            get => dataSource;
            set
            {
                if (ReferenceEquals(dataSource, value)) { (mainView as ColumnView)?.RefreshData(); return; }
                dataSource = value;
                OnDataSourceChanged();
            }
        }

        public string DataMember
        {
            get => dataMember;
            set
            {
                if (dataMember == (value ?? "")) return;
                dataMember = value ?? "";
                OnDataSourceChanged();
            }
        }

        private void OnDataSourceChanged()
        {
            EnsureMainView();
            mainView?.OnDataSourceChanged();
        }

        /// <summary>The view that shows the rows; a GridView is made when none was set.</summary>
        public BaseView MainView
        {
            get { EnsureMainView(); return mainView; }
            set
            {
                if (mainView == value) return;
                mainView?.Detach();
                if (mainView != null && mainView.GridControl == this && value != null && isDefaultView) ViewCollection.Remove(mainView);
                isDefaultView = false;
                mainView = value;
                if (value == null) return;
                if (value.GridControl != this) value.GridControl = this;
                if (!ViewCollection.Contains(value)) ViewCollection.Add(value);
                value.Attach(this);
                // a view set on a grid not shown yet gets the fields as columns only if it has none when shown
                if (dataSource != null) value.OnDataSourceChanged(IsHandleCreated);
            }
        }

        private bool isDefaultView;

        private void EnsureMainView()
        {
            if (mainView != null) return;
            var gv = new GridView();
            MainView = gv;
            isDefaultView = true;
        }

        internal BaseView FocusedView => MainView;
        public BaseView DefaultView => MainView;
        public void BeginInit() { initializing = true; }

        public void EndInit()
        {
            initializing = false;
            if (mainView is GridView gv) gv.LayoutChanged();
        }

        public void BeginUpdate() => mainView?.BeginUpdate();
        public void EndUpdate() => mainView?.EndUpdate();

        /// <summary>Makes sure the main view exists and its columns are known.</summary>
        public void ForceInitialize()
        {
            EnsureMainView();
            if (mainView is ColumnView cv)
            {
                if (cv.Columns.Count == 0 && dataSource != null) cv.PopulateColumns();
                cv.EnsureRows();
            }
        }

        /// <summary>Reads the data source again.</summary>
        public void RefreshDataSource() => (mainView as ColumnView)?.RefreshData();

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (mainView is ColumnView cv && cv.Columns.Count == 0 && dataSource != null) cv.PopulateColumns();
            (mainView as GridView)?.SyncUI();
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            (mainView as GridView)?.HideEditor();
            base.OnHandleDestroyed(e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            if (!grid.Focused) grid.Focus();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            (mainView as GridView)?.LayoutChanged();
        }

        // ----- find panel and footer -----

        internal void SyncFindPanel(ColumnView view)
        {
            if (view != mainView) return;
            bool show = view.OptionsFind.AlwaysVisible;
            if (findPanel.Visible != show) findPanel.Visible = show;
            if (findBox.Text != view.FindFilterText && !findBox.Focused)
            {
                syncingFind = true;
                try { findBox.Text = view.FindFilterText; }
                finally { syncingFind = false; }
            }
        }

        internal void UpdateFooter(bool show)
        {
            if (footer.Visible != show) footer.Visible = show;
        }

        internal void InvalidateFooter()
        {
            if (footer.Visible) footer.Invalidate();
        }

        internal bool IsInFooter(Point screenPoint) => footer.Visible && footer.RectangleToScreen(footer.ClientRectangle).Contains(screenPoint);

        private sealed class FooterPanel : Panel
        {
            private readonly GridControl owner;

            public FooterPanel(GridControl owner)
            {
                this.owner = owner;
                DoubleBuffered = true;
                BackColor = Color.FromArgb(240, 240, 240);
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);
                e.Graphics.DrawLine(SystemPens.ControlDark, 0, 0, Width, 0);
                if (!(owner.mainView is GridView gv)) return;
                Font font = owner.Font;
                Color fore = SystemColors.ControlText;
                foreach (var (column, text) in gv.GetFooterTexts())
                {
                    Rectangle b = gv.GetColumnScreenBounds(column);
                    if (b.Width <= 0) continue;
                    var r = new Rectangle(b.X + 2, 2, b.Width - 4, Height - 4);
                    if (r.Right < 0 || r.X > Width) continue;
                    e.Graphics.DrawRectangle(SystemPens.ControlLight, r);
                    TextFormatFlags align = column.AppearanceCell.TextOptions.HAlignment == HorzAlignment.Center ? TextFormatFlags.HorizontalCenter
                        : column.AppearanceCell.TextOptions.HAlignment == HorzAlignment.Near ? TextFormatFlags.Left : TextFormatFlags.Right;
                    TextRenderer.DrawText(e.Graphics, text, font, r, fore, align | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                }
            }
        }

        // ----- events raised from the inner grid -----

        internal void RaiseMouseWheelFromView(MouseEventArgs e) => OnMouseWheel(e);
        internal void RaiseMouseDownFromView(MouseEventArgs e) => OnMouseDown(e);
        internal void RaiseMouseUpFromView(MouseEventArgs e) => OnMouseUp(e);
        internal void RaiseClickFromView(MouseEventArgs e) { OnClick(e); OnMouseClick(e); }
        internal void RaiseDoubleClickFromView(MouseEventArgs e) { OnDoubleClick(e); OnMouseDoubleClick(e); }
        internal void RaiseKeyDownFromView(KeyEventArgs e) => OnKeyDown(e);

        // ----- export and print (through a printable link over the shown rows) -----

        internal void ExportThroughLink(Action<PrintableComponentLink> export, GridView view)
        {
            using (view.PrepareForExport())
            using (var ps = new PrintingSystem())
            using (var link = new PrintableComponentLink(ps))
            {
                link.Component = this;
                link.Landscape = true;
                link.CreateDocument();
                export(link);
            }
        }

        public void ExportToXlsx(string filePath) => (MainView as GridView)?.ExportToXlsx(filePath);
        public void ExportToCsv(string filePath) => (MainView as GridView)?.ExportToCsv(filePath);
        public void ExportToText(string filePath) => (MainView as GridView)?.ExportToText(filePath);
        public void ExportToHtml(string filePath) => (MainView as GridView)?.ExportToHtml(filePath);
        public void ExportToPdf(string filePath) => (MainView as GridView)?.ExportToPdf(filePath);

        /// <summary>Shows the rows in a print preview (from which they can be printed).</summary>
        public void ShowRibbonPrintPreview()
        {
            if (!(MainView is GridView gv)) return;
            using (gv.PrepareForExport())
            using (var ps = new PrintingSystem())
            using (var link = new PrintableComponentLink(ps))
            {
                link.Component = this;
                link.Landscape = true;
                link.CreateDocument();
                link.ShowRibbonPreviewDialog(LookAndFeel);
            }
        }

        /// <summary>
        /// Print opens the ribbon print preview here instead of printing straight away, unlike
        /// DevExpress, where GridControl.Print sends the grid to the default printer without
        /// showing a preview.
        /// </summary>
        public void Print() => ShowRibbonPrintPreview();

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                findTimer.Dispose();
                mainView?.Detach();
            }
            base.Dispose(disposing);
        }

        /// <summary>The inner DataGridView: Enter goes to the view instead of moving the row.</summary>
        private sealed class GridDataView : DataGridView
        {
            private readonly GridControl owner;

            public GridDataView(GridControl owner)
            {
                this.owner = owner;
                DoubleBuffered = true;
            }

            protected override void OnMouseWheel(MouseEventArgs e)
            {
                if (owner.mainView is GridView gv && gv.HandleMouseWheel(e)) return;
                base.OnMouseWheel(e);
            }

            protected override bool ProcessDialogKey(Keys keyData)
            {
                // Enter in an open cell editor reaches the editor's KeyDown (the view's keys), not the grid's or the form's
                if ((keyData & Keys.KeyCode) == Keys.Enter && owner.mainView is GridView gv)
                    return !gv.IsEditing && gv.HandleEnterKey(keyData);
                return base.ProcessDialogKey(keyData);
            }

            protected override bool ProcessDataGridViewKey(KeyEventArgs e)
            {
                if (e.KeyCode == Keys.Enter && owner.mainView is GridView gv && !gv.IsEditing)
                    return gv.HandleEnterKey(e.KeyData);
                return base.ProcessDataGridViewKey(e);
            }
        }
    }

    /// <summary>The views of a grid (ViewCollection).</summary>
    public class ViewRepositoryCollection : Collection<BaseView>
    {
        private readonly GridControl owner;
        internal ViewRepositoryCollection(GridControl owner) { this.owner = owner; }

        public void AddRange(BaseView[] views)
        {
            if (views == null) return;
            foreach (BaseView v in views) if (v != null && !Contains(v)) Add(v);
        }

        protected override void InsertItem(int index, BaseView item)
        {
            if (item == null || Contains(item)) return;
            base.InsertItem(index, item);
            if (item.GridControl != owner) item.GridControl = owner;
        }
    }
}
