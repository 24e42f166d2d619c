// Stand-in for DevExpress (not served here): GridView, the table view of a GridControl. It shows the rows of its
// ColumnView in the grid's inner DataGridView (one on-screen row per row handle, cell text and style asked from the
// view while painting), edits cells with the column's repository editor laid over the cell, and raises the view's
// events when the user acts. Written from the calls in src/, built on WinForms.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridView : ColumnView
    {
        private int rowHeight = -1, columnPanelRowHeight = -1;
        private DrawFocusRectStyle focusRectStyle = DrawFocusRectStyle.CellFocus;
        private ScrollVisibility horzScrollVisibility = ScrollVisibility.Auto, vertScrollVisibility = ScrollVisibility.Auto;

        public GridView()
        {
            OptionsView = new GridOptionsView { Owner = this };
            OptionsBehavior = new GridOptionsBehavior { Owner = this };
            OptionsSelection = new GridOptionsSelection { Owner = this };
            OptionsPrint = new GridOptionsPrint { Owner = this };
            OptionsCustomization = new GridOptionsCustomization { Owner = this };
            OptionsEditForm = new GridOptionsEditForm { Owner = this };
            OptionsNavigation = new GridOptionsNavigation { Owner = this };
            Appearance = new GridViewAppearances(OnOptionsChanged);
        }

        public GridView(GridControl ownerGrid) : this()
        {
            GridControl = ownerGrid;
        }

        public GridOptionsView OptionsView { get; }
        public GridOptionsBehavior OptionsBehavior { get; }
        public GridOptionsSelection OptionsSelection { get; }
        public GridOptionsPrint OptionsPrint { get; }
        public GridOptionsCustomization OptionsCustomization { get; }
        public GridOptionsEditForm OptionsEditForm { get; }
        public GridOptionsNavigation OptionsNavigation { get; }
        public GridViewAppearances Appearance { get; }
        public GridViewPrintAppearances AppearancePrint { get; } = new GridViewPrintAppearances();

        /// <summary>Height of data rows in pixels; -1 means the default height.</summary>
        public int RowHeight { get => rowHeight; set { rowHeight = value; OnOptionsChanged(); } }
        public int ColumnPanelRowHeight { get => columnPanelRowHeight; set { columnPanelRowHeight = value; OnOptionsChanged(); } }
        /// <summary>
        /// DetailHeight is only stored; this stub shows no detail views, while in DevExpress it
        /// sets the height of a master row's detail area.
        /// </summary>
        public int DetailHeight { get; set; } = 350;
        /// <summary>
        /// GroupPanelText is only stored; no group panel is drawn here, while DevExpress shows this
        /// text in the group panel.
        /// </summary>
        public string GroupPanelText { get; set; } = "";
        /// <summary>
        /// Only CellFocus draws anything here, a frame around the focused cell; RowFocus and
        /// RowFullFocus add no frame, while DevExpress frames the focused row for them.
        /// </summary>
        public DrawFocusRectStyle FocusRectStyle { get => focusRectStyle; set { focusRectStyle = value; OnOptionsChanged(); } }
        public ScrollVisibility HorzScrollVisibility { get => horzScrollVisibility; set { horzScrollVisibility = value; OnOptionsChanged(); } }

        // ----- events -----
        public event PopupMenuShowingEventHandler PopupMenuShowing;
        public event RowCellStyleEventHandler RowCellStyle;
        public event RowStyleEventHandler RowStyle;
        public event RowCellCustomDrawEventHandler CustomDrawCell;
        public event CustomDrawEventHandler CustomDrawEmptyForeground;
        public event RowClickEventHandler RowClick;
        public event RowCellClickEventHandler RowCellClick;
        public event InitNewRowEventHandler InitNewRow;
        public event CustomRowCellEditEventHandler CustomRowCellEdit;
        public event EventHandler ColumnWidthChanged;
        public event EventHandler ColumnPositionChanged;
        public event EventHandler EndGrouping;
        public event InvalidValueExceptionEventHandler InvalidValueException;

        internal override bool IsMultiSelectInternal => OptionsSelection.MultiSelect;
        private bool CheckBoxSelector => OptionsSelection.MultiSelect && OptionsSelection.MultiSelectMode == GridMultiSelectMode.CheckBoxRowSelect;
        private bool CanAddByNewItemRow => OptionsView.NewItemRowPosition != NewItemRowPosition.None && OptionsBehavior.Editable && !OptionsBehavior.ReadOnly && OptionsBehavior.AllowAddRows != DefaultBoolean.False;

        // ===================== on-screen grid =====================

        private GridControl attached;
        private DataGridView dgv;
        private bool uiColumnsDirty = true, uiRowsDirty = true, uiOptionsDirty = true, uiPending, syncing;
        private bool summaryDirty = true;
        private readonly Dictionary<GridSummaryItem, object> summaryValues = new Dictionary<GridSummaryItem, object>();
        private GridColumn selectorColumnMarker;

        internal DataGridView InnerGrid => dgv;

        internal override void Attach(GridControl grid)
        {
            if (attached == grid) return;
            Detach();
            attached = grid;
            dgv = grid.InnerGrid;
            dgv.CellFormatting += Dgv_CellFormatting;
            dgv.CellPainting += Dgv_CellPainting;
            dgv.CurrentCellChanged += Dgv_CurrentCellChanged;
            dgv.SelectionChanged += Dgv_SelectionChanged;
            dgv.CellMouseDown += Dgv_CellMouseDown;
            dgv.CellMouseClick += Dgv_CellMouseClick;
            dgv.CellMouseDoubleClick += Dgv_CellMouseDoubleClick;
            dgv.MouseDown += Dgv_MouseDown;
            dgv.MouseUp += Dgv_MouseUp;
            dgv.MouseClick += Dgv_MouseClick;
            dgv.MouseDoubleClick += Dgv_MouseDoubleClick;
            dgv.KeyDown += Dgv_KeyDown;
            dgv.KeyUp += Dgv_KeyUp;
            dgv.KeyPress += Dgv_KeyPress;
            dgv.ColumnHeaderMouseClick += Dgv_ColumnHeaderMouseClick;
            dgv.ColumnWidthChanged += Dgv_ColumnWidthChanged;
            dgv.ColumnDisplayIndexChanged += Dgv_ColumnDisplayIndexChanged;
            dgv.Scroll += Dgv_Scroll;
            dgv.Paint += Dgv_Paint;
            dgv.GotFocus += Dgv_GotFocus;
            dgv.LostFocus += Dgv_LostFocus;
            dgv.Resize += Dgv_Resize;
            uiColumnsDirty = uiRowsDirty = uiOptionsDirty = true;
            SyncUI();
        }

        internal override void Detach()
        {
            if (dgv == null) { attached = null; return; }
            CloseEditorCore(false);
            dgv.CellFormatting -= Dgv_CellFormatting;
            dgv.CellPainting -= Dgv_CellPainting;
            dgv.CurrentCellChanged -= Dgv_CurrentCellChanged;
            dgv.SelectionChanged -= Dgv_SelectionChanged;
            dgv.CellMouseDown -= Dgv_CellMouseDown;
            dgv.CellMouseClick -= Dgv_CellMouseClick;
            dgv.CellMouseDoubleClick -= Dgv_CellMouseDoubleClick;
            dgv.MouseDown -= Dgv_MouseDown;
            dgv.MouseUp -= Dgv_MouseUp;
            dgv.MouseClick -= Dgv_MouseClick;
            dgv.MouseDoubleClick -= Dgv_MouseDoubleClick;
            dgv.KeyDown -= Dgv_KeyDown;
            dgv.KeyUp -= Dgv_KeyUp;
            dgv.KeyPress -= Dgv_KeyPress;
            dgv.ColumnHeaderMouseClick -= Dgv_ColumnHeaderMouseClick;
            dgv.ColumnWidthChanged -= Dgv_ColumnWidthChanged;
            dgv.ColumnDisplayIndexChanged -= Dgv_ColumnDisplayIndexChanged;
            dgv.Scroll -= Dgv_Scroll;
            dgv.Paint -= Dgv_Paint;
            dgv.GotFocus -= Dgv_GotFocus;
            dgv.LostFocus -= Dgv_LostFocus;
            dgv.Resize -= Dgv_Resize;
            RemoveFilterBoxes();
            syncing = true;
            try { dgv.Rows.Clear(); dgv.Columns.Clear(); } catch (Exception) { }
            syncing = false;
            dgv = null;
            attached = null;
        }

        internal void OnOptionsChanged()
        {
            uiOptionsDirty = true;
            uiColumnsDirty = true;
            ScheduleUI();
        }

        internal override void OnDataChanged(bool columnsToo)
        {
            uiRowsDirty = true;
            summaryDirty = true;
            if (columnsToo) uiColumnsDirty = true;
            ScheduleUI();
        }

        internal override void OnColumnLayoutChanged(GridColumn c, bool dataChanged)
        {
            base.OnColumnLayoutChanged(c, dataChanged);
            uiColumnsDirty = true;
            summaryDirty = true;
            if (dataChanged) uiRowsDirty = true;
            ScheduleUI();
        }

        internal override void OnColumnWidthChanged(GridColumn c)
        {
            if (dgv != null)
            {
                DataGridViewColumn dc = FindDgvColumn(c);
                if (OptionsView.ColumnAutoWidth) ApplyAutoWidth();
                else if (dc != null && dc.Width != c.Width && !syncing)
                {
                    syncing = true;
                    try { dc.Width = Math.Max(dc.MinimumWidth, c.Width); } finally { syncing = false; }
                }
            }
            ColumnWidthChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>With ColumnAutoWidth the columns share the grid's width in proportion to their Width.</summary>
        private void ApplyAutoWidth()
        {
            if (dgv == null || !OptionsView.ColumnAutoWidth || dgv.Columns.Count == 0) return;
            int avail = dgv.ClientSize.Width - (dgv.RowHeadersVisible ? dgv.RowHeadersWidth : 0) - 2;
            int contentHeight = (dgv.ColumnHeadersVisible ? dgv.ColumnHeadersHeight : 0) + dgv.RowCount * dgv.RowTemplate.Height;
            if (contentHeight > dgv.ClientSize.Height && dgv.ScrollBars != ScrollBars.None && dgv.ScrollBars != ScrollBars.Horizontal)
                avail -= SystemInformation.VerticalScrollBarWidth;
            if (avail <= 20) return;
            var cols = dgv.Columns.Cast<DataGridViewColumn>().Where(o => o.Visible).ToList();
            var fixedCols = cols.Where(o => !(o.Tag is GridColumn g) || g == SelectorMarker || g.OptionsColumn.FixedWidth).ToList();
            var flexCols = cols.Except(fixedCols).ToList();
            if (flexCols.Count == 0) return;
            int fixedWidth = fixedCols.Sum(o => o.Width);
            int rest = avail - fixedWidth;
            int weight = flexCols.Sum(o => Math.Max(1, ((GridColumn)o.Tag).Width));
            bool was = syncing;
            syncing = true;
            try
            {
                int used = 0;
                for (int i = 0; i < flexCols.Count; i++)
                {
                    DataGridViewColumn o = flexCols[i];
                    int w = i == flexCols.Count - 1 ? rest - used : (int)Math.Floor(rest * (double)Math.Max(1, ((GridColumn)o.Tag).Width) / weight);
                    w = Math.Max(o.MinimumWidth, w);
                    if (o.Width != w) o.Width = w;
                    used += w;
                }
            }
            finally { syncing = was; }
        }

        internal override void OnColumnPositionChanged(GridColumn c)
        {
            if (!IsLockUpdate) ColumnPositionChanged?.Invoke(this, EventArgs.Empty);
        }

        internal override void OnColumnAppearanceChanged() { uiColumnsDirty = true; ScheduleUI(); }

        internal override void OnSummaryChanged()
        {
            summaryDirty = true;
            attached?.InvalidateFooter();
        }

        internal override void OnRowInvalidated(int rowHandle)
        {
            summaryDirty = true;
            if (dgv != null && rowHandle >= 0 && rowHandle < dgv.RowCount) dgv.InvalidateRow(rowHandle);
            attached?.InvalidateFooter();
        }

        internal override void OnCellValueSet(int rowHandle, GridColumn column)
        {
            MarkRowModified(rowHandle);
            OnRowInvalidated(rowHandle);
            // a value code sets into the cell being edited is what its editor then shows and keeps
            if (activeEditor == null || postingEditor || column != editColumn || rowHandle != editRowHandle) return;
            editOriginalValue = GetRowCellValue(rowHandle, column);
            try { activeEditor.EditValue = editOriginalValue is DBNull ? null : editOriginalValue; } catch (Exception) { }
            activeEditor.IsModified = false;
        }

        private int paintedFocusedRow = -1;

        internal override void OnFocusedRowChangedUI()
        {
            SyncFocusToGrid();
            if (dgv == null) return;
            int h = FocusedRowHandle;
            if (paintedFocusedRow >= 0 && paintedFocusedRow < dgv.RowCount) dgv.InvalidateRow(paintedFocusedRow);
            if (h >= 0 && h < dgv.RowCount) dgv.InvalidateRow(h);
            paintedFocusedRow = h;
        }
        internal override void OnFocusedColumnChangedUI() => SyncFocusToGrid();

        /// <summary>The open editor is closed (its value written) before the focus moves.</summary>
        internal override bool BeforeFocusChange() => CloseEditorCore(true);
        internal override void OnSelectionChangedUI()
        {
            if (dgv == null || syncing) return;
            dgv.Invalidate();
            if (CheckBoxSelector) return;
            if (!OptionsSelection.MultiSelect) return;
            syncing = true;
            try
            {
                int[] sel = GetSelectedRows();
                var set = new HashSet<int>(sel);
                foreach (DataGridViewRow r in dgv.SelectedRows) if (!set.Contains(r.Index)) r.Selected = false;
                foreach (int h in sel) if (h < dgv.RowCount && !dgv.Rows[h].Selected) dgv.Rows[h].Selected = true;
            }
            catch (Exception) { }
            finally { syncing = false; }
        }

        internal override void OnFindTextChangedUI() => attached?.SyncFindPanel(this);

        protected override void OnEndInit()
        {
            base.OnEndInit();
            OnDataChanged(true);
        }

        /// <summary>Queues one refresh of the on-screen grid (runs at once when nothing can be queued).</summary>
        private void ScheduleUI()
        {
            if (dgv == null || uiPending || IsLockUpdate) return;
            if (attached == null || attached.IsDisposed) return;
            if (!attached.IsHandleCreated) return;
            uiPending = true;
            try
            {
                attached.BeginInvoke((MethodInvoker)delegate
                {
                    uiPending = false;
                    SyncUI();
                });
            }
            catch (Exception) { uiPending = false; }
        }

        /// <summary>Brings the on-screen grid in line with the view now.</summary>
        internal void SyncUI()
        {
            if (dgv == null || attached == null || attached.IsDisposed) return;
            if (IsLockUpdate) return;
            if (activeEditor != null)
            {
                // the grid is rebuilt once the editor closes; now only the model and the painted rows follow
                ApplyDataChange();
                // an editor whose row moved away from it or is gone is dropped unposted, and the grid rebuilt now
                if (dgv.CurrentCell?.RowIndex == editRowHandle)
                {
                    dgv.Invalidate();
                    attached.InvalidateFooter();
                    return;
                }
                CloseEditorCore(false);
            }
            ApplyDataChange();
            if (dgv == null) return;
            bool keepScroll = !uiColumnsDirty;
            int firstRow = -1, hOffset = 0;
            try { if (dgv.RowCount > 0) firstRow = dgv.FirstDisplayedScrollingRowIndex; hOffset = dgv.HorizontalScrollingOffset; } catch (Exception) { }
            syncing = true;
            try
            {
                if (uiOptionsDirty) ApplyOptions();
                if (uiColumnsDirty) BuildColumns();
                if (uiRowsDirty || uiColumnsDirty) FillRows();
                ApplyAutoWidth();
                uiOptionsDirty = uiColumnsDirty = uiRowsDirty = false;
            }
            finally { syncing = false; }
            SyncFocusToGrid(firstRow);
            if (keepScroll && hOffset > 0) { try { dgv.HorizontalScrollingOffset = hOffset; } catch (Exception) { } }
            OnSelectionChangedUI();
            dgv.Invalidate();
            LayoutFilterBoxes();
            attached.SyncFindPanel(this);
            attached.UpdateFooter(OptionsView.ShowFooter);
            attached.InvalidateFooter();
        }

        private void ApplyOptions()
        {
            bool editable = OptionsBehavior.Editable && !OptionsBehavior.ReadOnly;
            dgv.ReadOnly = true;
            dgv.AllowUserToAddRows = false;
            dgv.AllowUserToDeleteRows = false;
            dgv.AllowUserToResizeRows = false;
            dgv.AllowUserToOrderColumns = OptionsCustomization.AllowColumnMoving;
            dgv.AllowUserToResizeColumns = true;
            dgv.RowHeadersVisible = OptionsView.ShowIndicator;
            dgv.RowHeadersWidth = 24;
            dgv.ColumnHeadersVisible = OptionsView.ShowColumnHeaders;
            dgv.MultiSelect = OptionsSelection.MultiSelect && !CheckBoxSelector;
            // Rows are always selected whole, so GridMultiSelectMode.CellSelect makes no
            // difference here, while in DevExpress it selects single cells.
            dgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgv.EnableHeadersVisualStyles = false;
            if (columnPanelRowHeight > 0 || OptionsView.ShowAutoFilterRow)
            {
                dgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
                dgv.ColumnHeadersHeight = HeaderCaptionHeight + (OptionsView.ShowAutoFilterRow ? FilterBandHeight : 0);
            }
            int rh = rowHeight > 0 ? rowHeight : Math.Max(22, (Appearance.Row.Options.UseFont ? Appearance.Row.Font.Height : Control.DefaultFont.Height) + 8);
            dgv.RowTemplate.Height = rh;
            dgv.DefaultCellStyle.Font = Appearance.Row.Options.UseFont ? Appearance.Row.Font : attached.Font;
            if (Appearance.Row.Options.UseForeColor && !Appearance.Row.ForeColor.IsEmpty) dgv.DefaultCellStyle.ForeColor = Appearance.Row.ForeColor;
            if (Appearance.Row.Options.UseBackColor && !Appearance.Row.BackColor.IsEmpty) dgv.DefaultCellStyle.BackColor = Appearance.Row.BackColor;
            dgv.ColumnHeadersDefaultCellStyle.Font = Appearance.HeaderPanel.Options.UseFont ? Appearance.HeaderPanel.Font : dgv.DefaultCellStyle.Font;
            if (Appearance.HeaderPanel.Options.UseForeColor && !Appearance.HeaderPanel.ForeColor.IsEmpty) dgv.ColumnHeadersDefaultCellStyle.ForeColor = Appearance.HeaderPanel.ForeColor;
            if (Appearance.HeaderPanel.Options.UseBackColor && !Appearance.HeaderPanel.BackColor.IsEmpty) dgv.ColumnHeadersDefaultCellStyle.BackColor = Appearance.HeaderPanel.BackColor;
            Color evenColor = Appearance.EvenRow.Options.UseBackColor && !Appearance.EvenRow.BackColor.IsEmpty ? Appearance.EvenRow.BackColor : Color.FromArgb(245, 247, 250);
            Color oddColor = Appearance.OddRow.Options.UseBackColor && !Appearance.OddRow.BackColor.IsEmpty ? Appearance.OddRow.BackColor : Color.Empty;
            dgv.AlternatingRowsDefaultCellStyle.BackColor = OptionsView.EnableAppearanceEvenRow ? evenColor : Color.Empty;
            dgv.RowsDefaultCellStyle.BackColor = OptionsView.EnableAppearanceOddRow ? oddColor : Color.Empty;
            ScrollBars sb = ScrollBars.Both;
            if (horzScrollVisibility == ScrollVisibility.Never) sb &= ~ScrollBars.Horizontal;
            if (vertScrollVisibility == ScrollVisibility.Never) sb &= ~ScrollBars.Vertical;
            dgv.ScrollBars = sb;
        }

        private void BuildColumns()
        {
            CloseEditorCore(false);
            dgv.Rows.Clear();
            dgv.Columns.Clear();
            if (CheckBoxSelector)
            {
                var sc = new DataGridViewTextBoxColumn
                {
                    Name = "__selector",
                    HeaderText = "",
                    Width = Math.Max(OptionsSelection.CheckBoxSelectorColumnWidth, 20),
                    ReadOnly = true,
                    SortMode = DataGridViewColumnSortMode.NotSortable,
                    Resizable = DataGridViewTriState.False,
                    Frozen = false,
                    Tag = SelectorMarker,
                };
                dgv.Columns.Add(sc);
            }
            foreach (GridColumn c in VisibleColumns)
            {
                var dc = new DataGridViewTextBoxColumn
                {
                    Name = string.IsNullOrEmpty(c.Name) ? "col" + c.FieldName : c.Name,
                    HeaderText = c.GetCaption(),
                    MinimumWidth = Math.Max(2, c.MinWidth),
                    ReadOnly = true,
                    SortMode = DataGridViewColumnSortMode.Programmatic,
                    Tag = c,
                };
                dc.Width = Math.Max(dc.MinimumWidth, c.Width);
                if (c.OptionsColumn.FixedWidth) dc.Resizable = DataGridViewTriState.False;
                dc.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                AppearanceObject ac = c.AppearanceCell;
                if (ac.Options.UseFont && ac.FontOrNull != null) dc.DefaultCellStyle.Font = ac.FontOrNull;
                if (ac.Options.UseForeColor && !ac.ForeColor.IsEmpty) dc.DefaultCellStyle.ForeColor = ac.ForeColor;
                if (ac.Options.UseBackColor && !ac.BackColor.IsEmpty) dc.DefaultCellStyle.BackColor = ac.BackColor;
                dc.DefaultCellStyle.Alignment = CellAlignment(c);
                dc.DefaultCellStyle.WrapMode = ac.TextOptions.WordWrap == WordWrap.Wrap ? DataGridViewTriState.True : DataGridViewTriState.False;
                if (!string.IsNullOrEmpty(c.ToolTip)) dc.ToolTipText = c.ToolTip;
                AppearanceObject ah = c.AppearanceHeader;
                if (ah.Options.UseFont && ah.FontOrNull != null) dc.HeaderCell.Style.Font = ah.FontOrNull;
                if (ah.Options.UseForeColor && !ah.ForeColor.IsEmpty) dc.HeaderCell.Style.ForeColor = ah.ForeColor;
                if (ah.Options.UseBackColor && !ah.BackColor.IsEmpty) dc.HeaderCell.Style.BackColor = ah.BackColor;
                if (ah.TextOptions.HAlignment != HorzAlignment.Default) dc.HeaderCell.Style.Alignment = ToAlignment(ah.TextOptions.HAlignment);
                dgv.Columns.Add(dc);
                dc.HeaderCell.SortGlyphDirection = c.SortOrder == ColumnSortOrder.Ascending ? SortOrder.Ascending
                    : c.SortOrder == ColumnSortOrder.Descending ? SortOrder.Descending : SortOrder.None;
            }
            BuildFilterBoxes();
        }

        // ----- auto filter row: a text box under each column caption -----

        private const int FilterBandHeight = 24;
        private readonly Dictionary<GridColumn, TextBox> filterBoxes = new Dictionary<GridColumn, TextBox>();
        private Timer filterTimer;
        private bool settingFilterBoxes;

        private int HeaderCaptionHeight => columnPanelRowHeight > 0 ? Math.Max(columnPanelRowHeight, 18) : 24;

        private void RemoveFilterBoxes()
        {
            foreach (TextBox box in filterBoxes.Values)
            {
                box.Parent?.Controls.Remove(box);
                box.Dispose();
            }
            filterBoxes.Clear();
        }

        private void BuildFilterBoxes()
        {
            RemoveFilterBoxes();
            if (!OptionsView.ShowAutoFilterRow || dgv == null) return;
            if (filterTimer == null)
            {
                filterTimer = new Timer { Interval = 400 };
                filterTimer.Tick += (s, e) =>
                {
                    filterTimer.Stop();
                    foreach (var kv in filterBoxes.ToList()) SetAutoFilterText(kv.Key, kv.Value.Text);
                };
            }
            foreach (GridColumn c in VisibleColumns)
            {
                if (IsButtonCell(c, c.ColumnEdit)) continue;
                var box = new TextBox { BorderStyle = BorderStyle.FixedSingle, Text = GetAutoFilterText(c), Visible = false, Font = dgv.Font };
                box.TextChanged += (s, e) =>
                {
                    if (settingFilterBoxes) return;
                    filterTimer.Stop();
                    filterTimer.Start();
                };
                box.KeyDown += (s, e) =>
                {
                    if (e.KeyCode == Keys.Enter) { filterTimer.Stop(); SetAutoFilterText(c, box.Text); e.Handled = true; e.SuppressKeyPress = true; }
                    else if (e.KeyCode == Keys.Down) { dgv.Focus(); e.Handled = true; }
                };
                filterBoxes[c] = box;
                dgv.Controls.Add(box);
            }
            LayoutFilterBoxes();
        }

        private void LayoutFilterBoxes()
        {
            if (dgv == null || filterBoxes.Count == 0) return;
            int left = dgv.RowHeadersVisible ? dgv.RowHeadersWidth : 0;
            int x = left - dgv.HorizontalScrollingOffset;
            int top = HeaderCaptionHeight + 1;
            int width = dgv.ClientSize.Width - (dgv.Controls.OfType<VScrollBar>().FirstOrDefault(v => v.Visible)?.Width ?? 0);
            foreach (DataGridViewColumn dc in dgv.Columns.Cast<DataGridViewColumn>().Where(o => o.Visible).OrderBy(o => o.DisplayIndex))
            {
                if (dc.Tag is GridColumn c && filterBoxes.TryGetValue(c, out TextBox box))
                {
                    int bx = Math.Max(x + 1, left), right = Math.Min(x + dc.Width - 1, width);
                    bool show = right - bx > 8;
                    if (show) box.SetBounds(bx, top, right - bx, FilterBandHeight - 3);
                    if (box.Visible != show) box.Visible = show;
                }
                x += dc.Width;
            }
        }

        internal override void OnAutoFilterClearedUI()
        {
            settingFilterBoxes = true;
            try { foreach (TextBox box in filterBoxes.Values) box.Text = ""; }
            finally { settingFilterBoxes = false; }
        }

        private GridColumn SelectorMarker => selectorColumnMarker ?? (selectorColumnMarker = new GridColumn { FieldName = "__selector" });

        private DataGridViewContentAlignment CellAlignment(GridColumn c)
        {
            HorzAlignment h = c.AppearanceCell.TextOptions.HAlignment;
            if (h == HorzAlignment.Default)
            {
                Type t = c.ColumnType;
                if (IsCheckColumn(c)) h = HorzAlignment.Center;
                else h = t != null && (t == typeof(decimal) || t == typeof(double) || t == typeof(float) || t == typeof(int) || t == typeof(long) || t == typeof(short))
                    ? HorzAlignment.Far : HorzAlignment.Near;
            }
            return ToAlignment(h);
        }

        private static DataGridViewContentAlignment ToAlignment(HorzAlignment h) =>
            h == HorzAlignment.Far ? DataGridViewContentAlignment.MiddleRight
            : h == HorzAlignment.Center ? DataGridViewContentAlignment.MiddleCenter : DataGridViewContentAlignment.MiddleLeft;

        private int DgvRowCountWanted => RowCount + (CanAddByNewItemRow ? 1 : 0);
        /// <summary>
        /// The new item row is always placed after the last data row, so NewItemRowPosition.Top
        /// acts like Bottom here, whereas DevExpress shows that row above the first data row.
        /// </summary>
        private int NewItemRowIndex => CanAddByNewItemRow ? RowCount : -1;

        private void FillRows()
        {
            int want = DgvRowCountWanted;
            if (dgv.Columns.Count == 0) { if (dgv.RowCount > 0) dgv.Rows.Clear(); return; }
            if (dgv.RowCount == want) return;
            if (dgv.RowCount > want)
            {
                if (dgv.RowCount - want <= 20) while (dgv.RowCount > want) dgv.Rows.RemoveAt(dgv.RowCount - 1);
                else
                {
                    dgv.Rows.Clear();
                    if (want > 0) dgv.Rows.Add(want);
                }
            }
            else dgv.Rows.Add(want - dgv.RowCount);
        }

        private int RowHandleOfIndex(int rowIndex)
        {
            if (rowIndex < 0) return GridControl.InvalidRowHandle;
            if (rowIndex == NewItemRowIndex) return GridControl.NewItemRowHandle;
            return rowIndex < RowCount ? rowIndex : GridControl.InvalidRowHandle;
        }

        private GridColumn ColumnOfIndex(int columnIndex)
        {
            if (dgv == null || columnIndex < 0 || columnIndex >= dgv.Columns.Count) return null;
            return dgv.Columns[columnIndex].Tag as GridColumn;
        }

        private DataGridViewColumn FindDgvColumn(GridColumn c)
        {
            if (dgv == null || c == null) return null;
            foreach (DataGridViewColumn dc in dgv.Columns) if (dc.Tag == c) return dc;
            return null;
        }

        /// <summary>Moves the on-screen current cell to the focused row/column.</summary>
        private void SyncFocusToGrid(int firstRow = -1)
        {
            if (dgv == null || syncing || dgv.Columns.Count == 0) return;
            if (uiRowsDirty || uiColumnsDirty) { if (activeEditor == null) ScheduleUI(); return; }
            int h = FocusedRowHandle;
            syncing = true;
            try
            {
                if (firstRow >= 0 && firstRow < dgv.RowCount) dgv.FirstDisplayedScrollingRowIndex = firstRow;
                if (h >= 0 && h < dgv.RowCount)
                {
                    DataGridViewColumn dc = FindDgvColumn(FocusedColumn) ?? FirstVisibleDgvColumn();
                    if (dc != null && (dgv.CurrentCell == null || dgv.CurrentCell.RowIndex != h || dgv.CurrentCell.ColumnIndex != dc.Index))
                        dgv.CurrentCell = dgv.Rows[h].Cells[dc.Index];
                    if (!OptionsSelection.MultiSelect)
                    {
                        if (dgv.SelectionMode == DataGridViewSelectionMode.FullRowSelect && !dgv.Rows[h].Selected) dgv.Rows[h].Selected = true;
                    }
                }
                else if (h == GridControl.InvalidRowHandle && dgv.CurrentCell != null && dgv.RowCount == 0)
                {
                    dgv.CurrentCell = null;
                }
            }
            catch (Exception) { }
            finally { syncing = false; }
        }

        private DataGridViewColumn FirstVisibleDgvColumn()
        {
            foreach (DataGridViewColumn dc in dgv.Columns) if (dc.Visible && dc.Tag != SelectorMarker) return dc;
            return dgv.Columns.Count > 0 ? dgv.Columns[0] : null;
        }

        // ----- cell text and style -----

        private void Dgv_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
            GridColumn col = ColumnOfIndex(e.ColumnIndex);
            int handle = RowHandleOfIndex(e.RowIndex);
            if (col == null || col == SelectorMarker) { e.Value = ""; e.FormattingApplied = true; return; }
            if (handle == GridControl.NewItemRowHandle)
            {
                e.Value = "";
                e.FormattingApplied = true;
                e.CellStyle.BackColor = Color.FromArgb(250, 250, 240);
                e.CellStyle.SelectionBackColor = e.CellStyle.BackColor;
                e.CellStyle.SelectionForeColor = e.CellStyle.ForeColor;
                return;
            }
            if (handle < 0) { e.Value = ""; e.FormattingApplied = true; return; }
            object value;
            try { value = GetRowCellValue(handle, col); } catch (Exception) { value = null; }
            RepositoryItem item = GetCellRepositoryItem(handle, col, value);
            string text;
            if (exporting && IsCheckCell(col, item)) text = ToBool(value) ? "True" : "False";
            else if (IsCheckCell(col, item) || IsButtonCell(col, item)) text = "";
            else
            {
                text = CellText(col, item, value);
                try { text = RaiseCustomDisplayText(handle, col, value, text); } catch (Exception) { }
            }
            e.Value = text;
            e.FormattingApplied = true;
            ApplyCellStyle(e.CellStyle, handle, col, value, text);
        }

        private static string SafeDisplayText(RepositoryItem item, object value)
        {
            try { return item.GetDisplayText(value) ?? ""; }
            catch (Exception) { return FormatValue(null, value); }
        }

        /// <summary>The cell text before CustomColumnDisplayText: the column's format, else the editor's text.</summary>
        private static string CellText(GridColumn col, RepositoryItem item, object value)
        {
            if (item == null || !string.IsNullOrEmpty(col.DisplayFormat.FormatString)) return FormatValue(col, value);
            if (item is RepositoryItemTextEdit && string.IsNullOrEmpty(item.DisplayFormat.FormatString) && item.GetType() == typeof(RepositoryItemTextEdit))
                return FormatValue(col, value);
            return SafeDisplayText(item, value);
        }

        internal override string GetCellBaseText(int rowHandle, GridColumn column, object value) =>
            CellText(column, GetCellRepositoryItem(rowHandle, column, value), value);

        /// <summary>
        /// The cell's colours: focused/selected rows drawn from the view's state (not from the on-screen selection),
        /// then RowStyle, RowCellStyle and CustomDrawCell (their colours win over the selection only with HighPriority).
        /// </summary>
        private void ApplyCellStyle(DataGridViewCellStyle style, int handle, GridColumn col, object value, string text)
        {
            bool focusedRow = handle == FocusedRowHandle;
            bool selected = focusedRow ? OptionsSelection.EnableAppearanceFocusedRow : IsMultiSelectInternal && IsRowSelected(handle);
            Color back = style.BackColor, fore = style.ForeColor;
            // The focused and selected row colours are fixed values here; DevExpress takes them
            // from Appearance.FocusedRow, Appearance.SelectedRow and the skin.
            if (selected) back = focusedRow ? Color.FromArgb(204, 228, 247) : Color.FromArgb(225, 236, 250);
            if (RowStyle != null || RowCellStyle != null || CustomDrawCell != null)
            {
                var app = new AppearanceObject();
                bool high = false;
                try
                {
                    if (RowStyle != null)
                    {
                        var re = new RowStyleEventArgs(handle, app);
                        RowStyle(this, re);
                        high = re.HighPriority;
                    }
                    if (RowCellStyle != null) RowCellStyle(this, new RowCellStyleEventArgs(handle, col, value, app));
                    // CustomDrawCell handlers get a null Graphics and an empty rectangle, and
                    // their Handled flag is never read, so only the appearance they change takes
                    // effect; in DevExpress this event lets handlers paint the cell themselves.
                    if (CustomDrawCell != null) CustomDrawCell(this, new RowCellCustomDrawEventArgs(handle, col, value, text, app, null, Rectangle.Empty));
                }
                catch (Exception) { }
                if (app.Options.UseFont && app.FontOrNull != null) style.Font = app.FontOrNull;
                if (app.Options.UseForeColor && !app.ForeColor.IsEmpty) fore = app.ForeColor;
                if (app.Options.UseBackColor && !app.BackColor.IsEmpty && (!selected || high)) back = app.BackColor;
                if (app.Options.UseTextOptions && app.TextOptions.HAlignment != HorzAlignment.Default)
                    style.Alignment = ToAlignment(app.TextOptions.HAlignment);
            }
            if (!back.IsEmpty) style.BackColor = back;
            if (!fore.IsEmpty) style.ForeColor = fore;
            style.SelectionBackColor = style.BackColor.IsEmpty ? SystemColors.Window : style.BackColor;
            style.SelectionForeColor = style.ForeColor.IsEmpty ? SystemColors.ControlText : style.ForeColor;
        }

        /// <summary>The editor of a cell: the column's, or the one a CustomRowCellEdit handler gives.</summary>
        internal RepositoryItem GetCellRepositoryItem(int handle, GridColumn col, object value)
        {
            RepositoryItem item = col.ColumnEdit;
            if (CustomRowCellEdit != null && handle >= 0)
            {
                var e = new CustomRowCellEditEventArgs(handle, col, item, value);
                try { CustomRowCellEdit(this, e); } catch (Exception) { }
                item = e.RepositoryItem;
            }
            return item;
        }

        private bool IsCheckColumn(GridColumn c) => c.ColumnEdit is RepositoryItemCheckEdit || (c.ColumnEdit == null && c.ColumnType == typeof(bool));
        private bool IsCheckCell(GridColumn c, RepositoryItem item) => item is RepositoryItemCheckEdit || (item == null && c.ColumnType == typeof(bool));

        /// <summary>A cell drawn as push buttons: a button editor on an unbound column or one that hides its text.</summary>
        private bool IsButtonCell(GridColumn c, RepositoryItem item) =>
            item is RepositoryItemButtonEdit b && !(item is RepositoryItemSpinEdit) && !(item is RepositoryItemDateEdit)
            && !(item is RepositoryItemLookUpEdit) && !(item is RepositoryItemComboBox) && !(item is RepositoryItemSearchLookUpEdit)
            && (c.IsUnbound || b.TextEditStyle == TextEditStyles.HideTextEditor || c.ShowButtonMode == ShowButtonModeEnum.ShowAlways);

        private void Dgv_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.ColumnIndex < 0) return;
            GridColumn col = ColumnOfIndex(e.ColumnIndex);
            if (col == null) return;
            if (col == SelectorMarker)
            {
                e.PaintBackground(e.CellBounds, e.RowIndex >= 0 && (e.State & DataGridViewElementStates.Selected) != 0);
                bool check = e.RowIndex < 0 ? RowCount > 0 && SelectedRowsCount == RowCount : RowHandleOfIndex(e.RowIndex) >= 0 && IsRowSelected(e.RowIndex);
                if (e.RowIndex >= 0 && RowHandleOfIndex(e.RowIndex) < 0) { e.Handled = true; return; }
                DrawCheck(e.Graphics, e.CellBounds, check);
                e.Handled = true;
                return;
            }
            if (e.RowIndex < 0)
            {
                if (OptionsView.ShowAutoFilterRow) PaintHeaderWithFilterBand(e, col);
                return;
            }
            int handle = RowHandleOfIndex(e.RowIndex);
            if (handle < 0) return;
            object value = GetRowCellValue(handle, col);
            RepositoryItem item = GetCellRepositoryItem(handle, col, value);
            bool focusedCell = FocusRectStyle == DrawFocusRectStyle.CellFocus && OptionsSelection.EnableAppearanceFocusedCell
                && handle == FocusedRowHandle && col == FocusedColumn && dgv.Focused;
            if (IsCheckCell(col, item))
            {
                e.PaintBackground(e.CellBounds, (e.State & DataGridViewElementStates.Selected) != 0);
                DrawCheck(e.Graphics, e.CellBounds, ToBool(value));
                e.Handled = true;
            }
            else if (focusedCell && !IsButtonCell(col, item))
            {
                e.Paint(e.ClipBounds, e.PaintParts & ~DataGridViewPaintParts.Focus);
                var r = new Rectangle(e.CellBounds.X + 1, e.CellBounds.Y + 1, e.CellBounds.Width - 3, e.CellBounds.Height - 3);
                using (var pen = new Pen(Color.FromArgb(80, 120, 200))) e.Graphics.DrawRectangle(pen, r);
                e.Handled = true;
            }
            else if (IsButtonCell(col, item))
            {
                e.PaintBackground(e.CellBounds, (e.State & DataGridViewElementStates.Selected) != 0);
                foreach (var (button, rect) in ButtonRects((RepositoryItemButtonEdit)item, e.CellBounds, e.Graphics))
                {
                    ButtonRenderer.DrawButton(e.Graphics, rect, System.Windows.Forms.VisualStyles.PushButtonState.Normal);
                    string caption = ButtonCaption(button);
                    TextRenderer.DrawText(e.Graphics, caption, e.CellStyle.Font ?? dgv.Font, rect, button.Enabled ? SystemColors.ControlText : SystemColors.GrayText,
                        TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                }
                e.Handled = true;
            }
        }

        /// <summary>The caption in the top part of the header cell; the lower part holds the filter box.</summary>
        private void PaintHeaderWithFilterBand(DataGridViewCellPaintingEventArgs e, GridColumn col)
        {
            e.PaintBackground(e.CellBounds, false);
            var r = new Rectangle(e.CellBounds.X + 4, e.CellBounds.Y, e.CellBounds.Width - 8, HeaderCaptionHeight);
            string glyph = col.SortOrder == ColumnSortOrder.Ascending ? " ▲" : col.SortOrder == ColumnSortOrder.Descending ? " ▼" : "";
            TextFormatFlags align = e.CellStyle.Alignment == DataGridViewContentAlignment.MiddleRight ? TextFormatFlags.Right
                : e.CellStyle.Alignment == DataGridViewContentAlignment.MiddleCenter ? TextFormatFlags.HorizontalCenter : TextFormatFlags.Left;
            TextRenderer.DrawText(e.Graphics, (dgv.Columns[e.ColumnIndex].HeaderText ?? "") + glyph, e.CellStyle.Font ?? dgv.Font, r,
                e.CellStyle.ForeColor.IsEmpty ? SystemColors.ControlText : e.CellStyle.ForeColor,
                align | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
            e.Handled = true;
        }

        private static void DrawCheck(Graphics g, Rectangle cell, bool check)
        {
            int size = Math.Min(14, Math.Min(cell.Width, cell.Height) - 4);
            if (size <= 4) return;
            var r = new Rectangle(cell.X + (cell.Width - size) / 2, cell.Y + (cell.Height - size) / 2, size, size);
            ControlPaint.DrawCheckBox(g, r, (check ? ButtonState.Checked : ButtonState.Normal) | ButtonState.Flat);
        }

        private static string ButtonCaption(EditorButton b)
        {
            if (!string.IsNullOrEmpty(b.Caption)) return b.Caption;
            switch (b.Kind)
            {
                case ButtonPredefines.Delete: return "✕";
                case ButtonPredefines.Close: return "✕";
                case ButtonPredefines.Plus: return "+";
                case ButtonPredefines.Minus: return "−";
                case ButtonPredefines.OK: return "✓";
                case ButtonPredefines.Search: return "🔍";
                case ButtonPredefines.Clear: return "⌫";
                case ButtonPredefines.Down: case ButtonPredefines.Combo: case ButtonPredefines.DropDown: return "▼";
                case ButtonPredefines.Up: return "▲";
                case ButtonPredefines.Right: return "►";
                case ButtonPredefines.Left: return "◄";
                default: return "…";
            }
        }

        /// <summary>The visible buttons of a button cell laid out from the right edge of the cell.</summary>
        private List<(EditorButton, Rectangle)> ButtonRects(RepositoryItemButtonEdit item, Rectangle cell, Graphics g)
        {
            var result = new List<(EditorButton, Rectangle)>();
            var buttons = item.Buttons.Cast<EditorButton>().Where(b => b.Visible).ToList();
            if (buttons.Count == 0) return result;
            Font font = dgv?.Font ?? Control.DefaultFont;
            var widths = buttons.Select(b => b.Width > 0 ? b.Width : Math.Max(22, TextRenderer.MeasureText(ButtonCaption(b), font).Width + 12)).ToList();
            int total = widths.Sum() + 2 * (buttons.Count - 1);
            bool hideText = item.TextEditStyle == TextEditStyles.HideTextEditor;
            int x = hideText || total >= cell.Width - 4 ? cell.X + Math.Max(1, (cell.Width - total) / 2) : cell.Right - total - 2;
            if (total > cell.Width - 2)
            {
                double k = (cell.Width - 2 - 2 * (buttons.Count - 1)) / (double)widths.Sum();
                widths = widths.Select(w => Math.Max(8, (int)(w * k))).ToList();
                x = cell.X + 1;
            }
            for (int i = 0; i < buttons.Count; i++)
            {
                result.Add((buttons[i], new Rectangle(x, cell.Y + 2, widths[i], Math.Max(4, cell.Height - 4))));
                x += widths[i] + 2;
            }
            return result;
        }

        private static bool ToBool(object v)
        {
            if (v is bool b) return b;
            if (v == null || v is DBNull) return false;
            if (IsNumeric(v)) return Convert.ToDecimal(v) != 0;
            return bool.TryParse(Convert.ToString(v, CultureInfo.InvariantCulture), out bool r) && r;
        }

        private void Dgv_Paint(object sender, PaintEventArgs e)
        {
            if (CustomDrawEmptyForeground == null || RowCount > 0) return;
            Rectangle r = dgv.DisplayRectangle;
            int top = dgv.ColumnHeadersVisible ? dgv.ColumnHeadersHeight : 0;
            var bounds = new Rectangle(r.X, r.Y + top, r.Width, Math.Max(0, r.Height - top));
            try { CustomDrawEmptyForeground(this, new CustomDrawEventArgs(e.Graphics, bounds)); } catch (Exception) { }
        }

        // ----- focus and selection from the on-screen grid -----

        private void Dgv_CurrentCellChanged(object sender, EventArgs e)
        {
            if (syncing || dgv.CurrentCell == null) return;
            int idx = dgv.CurrentCell.RowIndex;
            GridColumn col = ColumnOfIndex(dgv.CurrentCell.ColumnIndex);
            if (activeEditor != null && (editRowHandle != RowHandleOfIndex(idx) || editColumn != col)) CloseEditorCore(true);
            int handle = RowHandleOfIndex(idx);
            if (handle >= 0)
            {
                SetFocusedRowFromUI(handle);
                if (FocusedRowHandle != handle) { SyncFocusToGrid(); return; }
            }
            if (col != null && col != SelectorMarker) SetFocusedColumnFromUI(col);
        }

        private void Dgv_SelectionChanged(object sender, EventArgs e)
        {
            if (syncing || !OptionsSelection.MultiSelect || CheckBoxSelector) return;
            var handles = new List<int>();
            foreach (DataGridViewRow r in dgv.SelectedRows) handles.Add(RowHandleOfIndex(r.Index));
            syncing = true;
            try { SetSelectionFromUI(handles.Distinct()); }
            finally { syncing = false; }
        }

        private void Dgv_GotFocus(object sender, EventArgs e) => dgv.Invalidate();
        private void Dgv_LostFocus(object sender, EventArgs e) => dgv.Invalidate();

        private void Dgv_Scroll(object sender, ScrollEventArgs e)
        {
            if (activeEditor != null) CloseEditorCore(true);
            if (e.ScrollOrientation == ScrollOrientation.HorizontalScroll) LayoutFilterBoxes();
            attached?.InvalidateFooter();
        }

        private void Dgv_Resize(object sender, EventArgs e)
        {
            ApplyAutoWidth();
            LayoutFilterBoxes();
            attached?.InvalidateFooter();
        }

        // ----- mouse -----

        private Point ToGridPoint(Point dgvPoint) => attached == null ? dgvPoint : attached.PointToClient(dgv.PointToScreen(dgvPoint));
        private DXMouseEventArgs ToGridArgs(MouseEventArgs e)
        {
            Point p = ToGridPoint(e.Location);
            return new DXMouseEventArgs(e.Button, e.Clicks, p.X, p.Y, e.Delta);
        }

        private bool mouseDownOnFocusedCell;
        private Point lastMouseDown;

        private void Dgv_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || e.RowIndex < 0 || e.ColumnIndex < 0) { mouseDownOnFocusedCell = false; return; }
            int handle = RowHandleOfIndex(e.RowIndex);
            GridColumn col = ColumnOfIndex(e.ColumnIndex);
            mouseDownOnFocusedCell = handle >= 0 && handle == FocusedRowHandle && col == FocusedColumn;
        }

        private void Dgv_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
            int handle = RowHandleOfIndex(e.RowIndex);
            GridColumn col = ColumnOfIndex(e.ColumnIndex);
            if (col == null) return;
            if (handle == GridControl.NewItemRowHandle)
            {
                if (e.Button == MouseButtons.Left)
                {
                    AddNewRow();
                    if (col != SelectorMarker) { FocusedColumn = col; ShowEditor(); }
                }
                return;
            }
            if (handle < 0) return;
            Rectangle cellRect = dgv.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);
            Point p = lastMouseDown;
            if (col == SelectorMarker)
            {
                if (e.Button == MouseButtons.Left) InvertRowSelection(handle);
                return;
            }
            object value = GetRowCellValue(handle, col);
            var args = new DXMouseEventArgs(e.Button, e.Clicks, ToGridPoint(p).X, ToGridPoint(p).Y, 0);
            var rce = new RowCellClickEventArgs(args, handle, col, value);
            RowCellClick?.Invoke(this, rce);
            if (rce.Handled) return;
            if (e.Button != MouseButtons.Left) return;
            RepositoryItem item = GetCellRepositoryItem(handle, col, value);
            if (IsButtonCell(col, item))
            {
                foreach (var (button, rect) in ButtonRects((RepositoryItemButtonEdit)item, cellRect, null))
                {
                    if (rect.Contains(p) && button.Enabled)
                    {
                        FocusedRowHandle = handle;
                        if (FocusedRowHandle == handle && CanEditColumn(col, false))
                            ((RepositoryItemButtonEdit)item).RaiseButtonClick(this, button);
                        return;
                    }
                }
                return;
            }
            if (IsCheckCell(col, item))
            {
                if (CanEditColumn(col, true) && RaiseShowingEditor())
                {
                    SetRowCellValue(handle, col, ConvertCheck(col, !ToBool(value)));
                    RaiseHiddenEditor();
                }
                return;
            }
            // EditorShowMode.Default opens the editor here only when the mouse went down on the
            // cell that was already focused, like MouseDownFocused, and MouseDown and MouseUp both
            // act on the click; in DevExpress Default opens it on mouse down, or on mouse up with
            // multiple selection.
            EditorShowMode mode = OptionsBehavior.EditorShowMode;
            if (mode == EditorShowMode.MouseDown || mode == EditorShowMode.MouseUp || mode == EditorShowMode.Click
                || ((mode == EditorShowMode.Default || mode == EditorShowMode.MouseDownFocused) && mouseDownOnFocusedCell))
                ShowEditor();
        }

        private object ConvertCheck(GridColumn col, bool value)
        {
            Type t = col.ColumnType;
            if (t == typeof(int)) return value ? 1 : 0;
            if (t == typeof(long)) return value ? 1L : 0L;
            if (t == typeof(short)) return (short)(value ? 1 : 0);
            if (t == typeof(byte)) return (byte)(value ? 1 : 0);
            if (t == typeof(decimal)) return value ? 1m : 0m;
            if (t == typeof(string)) return value ? "True" : "False";
            return value;
        }

        private void Dgv_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || e.RowIndex < 0 || e.ColumnIndex < 0) return;
            int handle = RowHandleOfIndex(e.RowIndex);
            GridColumn col = ColumnOfIndex(e.ColumnIndex);
            if (handle < 0 || col == null || col == SelectorMarker) return;
            if (OptionsBehavior.EditorShowMode == EditorShowMode.DoubleClick) ShowEditor();
        }

        private void Dgv_MouseDown(object sender, MouseEventArgs e)
        {
            lastMouseDown = e.Location;
            DXMouseEventArgs a = ToGridArgs(e);
            attached?.RaiseMouseDownFromView(a);
            if (a.Handled) return;
            if (e.Button == MouseButtons.Right) ShowContextMenu(e.Location);
        }

        private void Dgv_MouseUp(object sender, MouseEventArgs e)
        {
            attached?.RaiseMouseUpFromView(ToGridArgs(e));
        }


        /// <summary>Raises MouseWheel on the view and the grid; true when a handler marked it handled (no scrolling then).</summary>
        internal bool HandleMouseWheel(MouseEventArgs e)
        {
            DXMouseEventArgs a = ToGridArgs(e);
            RaiseMouseWheel(a);
            if (!a.Handled) attached?.RaiseMouseWheelFromView(a);
            return a.Handled;
        }

        private void Dgv_MouseClick(object sender, MouseEventArgs e)
        {
            DXMouseEventArgs a = ToGridArgs(e);
            GridHitInfo hi = CalcHitInfoDgv(e.Location);
            if (hi.InRow && RowClick != null && hi.RowHandle >= 0)
            {
                var re = new RowClickEventArgs(a, hi);
                RowClick(this, re);
                if (re.Handled) return;
            }
            attached?.RaiseClickFromView(a);
        }

        private void Dgv_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            DXMouseEventArgs a = ToGridArgs(e);
            GridHitInfo hi = CalcHitInfoDgv(e.Location);
            if (hi.InRow && RowClick != null && hi.RowHandle >= 0)
            {
                var re = new RowClickEventArgs(a, hi);
                RowClick(this, re);
                if (re.Handled) return;
            }
            RaiseDoubleClick(a);
            attached?.RaiseDoubleClickFromView(a);
        }

        private void Dgv_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            GridColumn col = ColumnOfIndex(e.ColumnIndex);
            if (col == SelectorMarker)
            {
                if (SelectedRowsCount == RowCount) ClearSelection(); else SelectAll();
                dgv.Invalidate();
                return;
            }
            if (col == null || !OptionsCustomization.AllowSort || !col.OptionsColumn.AllowSort) return;
            CloseEditorCore(true);
            ColumnSortOrder next = col.SortOrder == ColumnSortOrder.Ascending ? ColumnSortOrder.Descending : ColumnSortOrder.Ascending;
            BeginUpdate();
            try
            {
                if ((Control.ModifierKeys & Keys.Control) != 0) next = ColumnSortOrder.None;
                if ((Control.ModifierKeys & Keys.Shift) == 0)
                    foreach (GridColumn c in Columns) if (c != col && c.SortOrder != ColumnSortOrder.None) c.SortOrder = ColumnSortOrder.None;
                col.SortOrder = next;
            }
            finally { EndUpdate(); }
            OnSortChanged();
        }

        private void Dgv_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            if (syncing) return;
            GridColumn col = e.Column.Tag as GridColumn;
            if (col == null || col == SelectorMarker) return;
            // a column the user widened keeps its new width (with auto width the others share the rest)
            col.Width = e.Column.Width;
            LayoutFilterBoxes();
            attached?.InvalidateFooter();
        }

        private void Dgv_ColumnDisplayIndexChanged(object sender, DataGridViewColumnEventArgs e)
        {
            if (syncing || dgv == null) return;
            if (!(e.Column.Tag is GridColumn col) || col == SelectorMarker) return;
            // the order shown on screen becomes the visible order of the columns
            var ordered = dgv.Columns.Cast<DataGridViewColumn>().OrderBy(c => c.DisplayIndex)
                .Select(c => c.Tag as GridColumn).Where(c => c != null && c != SelectorMarker).ToList();
            syncing = true;
            try
            {
                BeginUpdate();
                for (int i = 0; i < ordered.Count; i++) ordered[i].VisibleIndex = i;
            }
            finally { EndUpdateNoRefresh(); syncing = false; }
            ColumnPositionChanged?.Invoke(this, EventArgs.Empty);
            LayoutFilterBoxes();
            attached?.InvalidateFooter();
        }

        private void EndUpdateNoRefresh()
        {
            base.EndUpdate();
            uiColumnsDirty = false;
        }

        // ----- context menu -----

        private void ShowContextMenu(Point dgvPoint)
        {
            GridHitInfo hi = CalcHitInfoDgv(dgvPoint);
            Point gridPoint = ToGridPoint(dgvPoint);
            GridMenuType type;
            DXPopupMenu menu = null;
            if (hi.InColumn)
            {
                type = GridMenuType.Column;
                menu = BuildColumnMenu(hi.Column);
            }
            else if (hi.InRow) type = GridMenuType.Row;
            else if (hi.InFooter) type = GridMenuType.Summary;
            else type = GridMenuType.User;
            var e = new PopupMenuShowingEventArgs(type, menu, hi, gridPoint);
            PopupMenuShowing?.Invoke(this, e);
            if (!e.Allow || e.Menu == null || e.Menu.Items.Count == 0) return;
            try { MenuManagerHelper.ShowMenu(e.Menu, attached?.LookAndFeel, null, attached, gridPoint); }
            catch (Exception) { }
        }

        /// <summary>
        /// The column menu holds only sort, hide and best-fit items; the DevExpress column menu
        /// also offers grouping, the column chooser and filter commands.
        /// </summary>
        private DXPopupMenu BuildColumnMenu(GridColumn col)
        {
            var menu = new DXPopupMenu();
            if (col != null && OptionsCustomization.AllowSort && col.OptionsColumn.AllowSort)
            {
                menu.Items.Add(new DXMenuItem("Artan Sırala", (s, e) => SortBy(col, ColumnSortOrder.Ascending)));
                menu.Items.Add(new DXMenuItem("Azalan Sırala", (s, e) => SortBy(col, ColumnSortOrder.Descending)));
                if (col.SortOrder != ColumnSortOrder.None)
                    menu.Items.Add(new DXMenuItem("Sıralamayı Kaldır", (s, e) => SortBy(col, ColumnSortOrder.None)));
            }
            if (col != null)
                menu.Items.Add(new DXMenuItem("Bu Sütunu Gizle", (s, e) => col.Visible = false) { BeginGroup = true });
            if (col != null) menu.Items.Add(new DXMenuItem("En Uygun Genişlik", (s, e) => BestFitColumn(col)));
            menu.Items.Add(new DXMenuItem("Tüm Sütunlara En Uygun Genişlik", (s, e) => BestFitColumns()));
            return menu;
        }

        private void SortBy(GridColumn col, ColumnSortOrder order)
        {
            BeginUpdate();
            try
            {
                foreach (GridColumn c in Columns) if (c != col) c.SortOrder = ColumnSortOrder.None;
                col.SortOrder = order;
            }
            finally { EndUpdate(); }
            OnSortChanged();
        }

        // ----- keyboard -----

        private bool enterHandled;

        /// <summary>Enter from the grid (the grid consumes it so the row does not move by itself).</summary>
        internal bool HandleEnterKey(Keys keyData)
        {
            var e = new KeyEventArgs(keyData);
            enterHandled = true;
            RaiseKeyDown(e);
            if (!e.Handled) attached?.RaiseKeyDownFromView(e);
            if (e.Handled) return true;
            if (activeEditor == null && CanEditColumn(FocusedColumn, true) && OptionsBehavior.EditorShowMode != EditorShowMode.MouseDownFocused)
            {
                if (OptionsNavigation.EnterMoveNextColumn) MoveToNextColumn();
                else ShowEditor();
            }
            return true;
        }

        private void Dgv_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                if (!enterHandled) HandleEnterKey(e.KeyData);
                e.Handled = true;
                return;
            }
            RaiseKeyDown(e);
            if (!e.Handled) attached?.RaiseKeyDownFromView(e);
            if (e.Handled) return;
            if (e.KeyCode == Keys.F2 && CanEditColumn(FocusedColumn, true)) { ShowEditor(); e.Handled = true; }
            else if (e.KeyCode == Keys.A && e.Control && OptionsSelection.MultiSelect) { SelectAll(); e.Handled = true; }
            else if (e.KeyCode == Keys.Space && CheckBoxSelector && FocusedRowHandle >= 0) { InvertRowSelection(FocusedRowHandle); e.Handled = true; }
            else if (e.KeyCode == Keys.Space && FocusedColumn != null && FocusedRowHandle >= 0)
            {
                object v = GetRowCellValue(FocusedRowHandle, FocusedColumn);
                if (IsCheckCell(FocusedColumn, GetCellRepositoryItem(FocusedRowHandle, FocusedColumn, v)) && CanEditColumn(FocusedColumn, true) && RaiseShowingEditor())
                {
                    SetRowCellValue(FocusedRowHandle, FocusedColumn, ConvertCheck(FocusedColumn, !ToBool(v)));
                    e.Handled = true;
                }
            }
        }

        private void Dgv_KeyUp(object sender, KeyEventArgs e) => enterHandled = false;

        private void Dgv_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.Handled || char.IsControl(e.KeyChar) || activeEditor != null) return;
            if (!CanEditColumn(FocusedColumn, true)) return;
            object v = FocusedRowHandle >= 0 ? GetRowCellValue(FocusedRowHandle, FocusedColumn) : null;
            RepositoryItem item = FocusedRowHandle >= 0 ? GetCellRepositoryItem(FocusedRowHandle, FocusedColumn, v) : FocusedColumn?.ColumnEdit;
            if (FocusedColumn == null || IsCheckCell(FocusedColumn, item) || IsButtonCell(FocusedColumn, item)) return;
            if (FocusedRowHandle < 0 && CanAddByNewItemRow) AddNewRow();
            if (ShowEditorCore(e.KeyChar.ToString())) e.Handled = true;
        }

        private void MoveToNextColumn()
        {
            var cols = VisibleColumns;
            int i = cols.IndexOf(FocusedColumn);
            if (i >= 0 && i < cols.Count - 1) FocusedColumn = cols[i + 1];
            else if (FocusedRowHandle < RowCount - 1) { MoveNext(); if (cols.Count > 0) FocusedColumn = cols[0]; }
        }

        // ===================== editing =====================

        private BaseEdit activeEditor;
        private object editItem;
        private int editRowHandle => editItem == null ? GridControl.InvalidRowHandle : GetHandleOfItem(editItem);
        private GridColumn editColumn;
        private object editOriginalValue;
        private RepositoryItemTextEdit defaultTextItem;
        private bool closingEditor, postingEditor;

        /// <summary>The editor open in a cell, or null.</summary>
        public BaseEdit ActiveEditor => activeEditor;
        public override bool IsEditing => activeEditor != null;
        public object EditingValue
        {
            get => activeEditor?.EditValue;
            set { if (activeEditor != null) activeEditor.EditValue = value; }
        }

        private bool CanEditColumn(GridColumn col, bool needValue)
        {
            if (col == null || col == SelectorMarker) return false;
            if (!OptionsBehavior.Editable || OptionsBehavior.ReadOnly) return false;
            if (!col.OptionsColumn.AllowEdit || col.OptionsColumn.ReadOnly) return false;
            return true;
        }

        public override void ShowEditor() => ShowEditorCore(null);

        private bool ShowEditorCore(string typedText)
        {
            if (dgv == null || activeEditor != null) return activeEditor != null;
            if (FocusedColumn == null) FocusedColumn = VisibleColumns.FirstOrDefault(c => CanEditColumn(c, true));
            GridColumn col = FocusedColumn;
            int handle = FocusedRowHandle;
            if (handle < 0 || !CanEditColumn(col, true)) return false;
            object value = GetRowCellValue(handle, col);
            RepositoryItem item = GetCellRepositoryItem(handle, col, value);
            if (IsCheckCell(col, item) || IsButtonCell(col, item)) return false;
            if (!RaiseShowingEditor()) return false;
            if (uiRowsDirty || uiColumnsDirty) SyncUI();
            DataGridViewColumn dc = FindDgvColumn(col);
            if (dc == null || handle >= dgv.RowCount) return false;
            try { dgv.CurrentCell = dgv.Rows[handle].Cells[dc.Index]; } catch (Exception) { }
            Rectangle r = dgv.GetCellDisplayRectangle(dc.Index, handle, false);
            if (r.Width <= 0 || r.Height <= 0)
            {
                try { dgv.FirstDisplayedScrollingRowIndex = handle; } catch (Exception) { }
                r = dgv.GetCellDisplayRectangle(dc.Index, handle, false);
            }
            BaseEdit editor;
            try
            {
                if (item == null)
                {
                    if (defaultTextItem == null) defaultTextItem = new RepositoryItemTextEdit();
                    item = defaultTextItem;
                }
                editor = item.CreateEditor();
            }
            catch (Exception) { return false; }
            editItem = GetItem(handle);
            editColumn = col;
            editOriginalValue = value;
            editor.Bounds = r;
            if (dc.DefaultCellStyle.Font != null) editor.Font = dc.DefaultCellStyle.Font;
            try { editor.EditValue = value is DBNull ? null : value; } catch (Exception) { }
            editor.IsModified = false;
            activeEditor = editor;
            dgv.Controls.Add(editor);
            editor.BringToFront();
            editorItem = item;
            item.KeyDown += Editor_KeyDown;
            editor.PreviewKeyDown += Editor_PreviewKeyDown;
            editor.Leave += Editor_Leave;
            editor.Focus();
            if (typedText != null)
            {
                try
                {
                    editor.EditValue = typedText;
                    editor.IsModified = true;
                    if (editor is TextEdit te) { te.SelectionStart = typedText.Length; te.SelectionLength = 0; }
                }
                catch (Exception) { }
            }
            else editor.SelectAll();
            RaiseShownEditor();
            return true;
        }

        private RepositoryItem editorItem;

        /// <summary>Enter, Tab and Esc reach the editor's KeyDown (as in a grid editor) instead of the form's buttons.</summary>
        private static void Editor_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Tab || e.KeyCode == Keys.Escape) e.IsInputKey = true;
        }

        /// <summary>The grid's own keys in the editor; runs after the handlers the program hooked to the editor.</summary>
        private void Editor_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Handled || sender != activeEditor) return;
            if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                CloseEditorCore(false);
                dgv?.Focus();
            }
            else if (e.KeyCode == Keys.Enter)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                if (!CloseEditorCore(true)) return;
                dgv?.Focus();
                if (OptionsNavigation.EnterMoveNextColumn) MoveToNextColumn();
            }
            else if (e.KeyCode == Keys.Tab)
            {
                e.Handled = true;
                if (!CloseEditorCore(true)) return;
                dgv?.Focus();
                MoveToNextColumn();
            }
            else if ((e.KeyCode == Keys.Up || e.KeyCode == Keys.Down) && !(activeEditor is MemoEdit) && !e.Alt)
            {
                e.Handled = true;
                if (!CloseEditorCore(true)) return;
                dgv?.Focus();
                if (e.KeyCode == Keys.Up) MovePrev(); else MoveNext();
            }
        }

        private void Editor_Leave(object sender, EventArgs e)
        {
            if (closingEditor || activeEditor == null) return;
            // a popup of the editor (drop-down list, calendar) takes the focus for a moment; close only when the focus really left
            attached?.BeginInvoke((MethodInvoker)delegate
            {
                if (activeEditor != null && !activeEditor.ContainsFocus && !closingEditor) CloseEditorCore(true);
            });
        }

        /// <summary>Writes the editor's value into the cell; false (editor stays open) when the value is not valid.</summary>
        public override bool PostEditor()
        {
            // No ValidatingEditor event is raised before the value is written here, whereas in
            // DevExpress its handlers can reject the value and keep the editor open.
            if (activeEditor == null) return true;
            object value;
            try { value = activeEditor.EditValue; }
            catch (Exception ex) { return ReportInvalidValue(ex.Message, ex, null); }
            if (ColumnView.ValuesEqual(value, editOriginalValue is DBNull ? null : editOriginalValue) && !activeEditor.IsModified) return true;
            object converted;
            try
            {
                Type t = editColumn.ColumnType;
                converted = t == null || t == typeof(object) || editColumn.IsUnbound ? value : ConvertTo(value is string s && s.Length == 0 ? null : value, t);
            }
            catch (Exception ex)
            {
                return ReportInvalidValue("Geçersiz değer: " + Convert.ToString(value, CultureInfo.CurrentCulture), ex, value);
            }
            if (ColumnView.ValuesEqual(converted, editOriginalValue)) return true;
            try
            {
                int h = editRowHandle;
                if (h < 0) return true;
                editOriginalValue = converted;
                activeEditor.IsModified = false;
                postingEditor = true;
                SetRowCellValue(h, editColumn, converted);
            }
            catch (Exception ex)
            {
                return ReportInvalidValue(ex.Message, ex, value);
            }
            finally { postingEditor = false; }
            return true;
        }

        private bool ReportInvalidValue(string text, Exception ex, object value)
        {
            var e = new InvalidValueExceptionEventArgs(text, ex, value);
            InvalidValueException?.Invoke(this, e);
            if (e.ExceptionMode == ExceptionMode.DisplayError)
                MessageBox.Show(e.ErrorText, string.IsNullOrEmpty(e.WindowCaption) ? "Hata" : e.WindowCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            else if (e.ExceptionMode == ExceptionMode.ThrowException) throw ex ?? new InvalidOperationException(e.ErrorText);
            else if (e.ExceptionMode == ExceptionMode.Ignore) { CloseEditorCore(false); return true; }
            return false;
        }

        public override void CloseEditor() => CloseEditorCore(true);
        internal override void HideEditor() => CloseEditorCore(false);

        private bool CloseEditorCore(bool post)
        {
            if (activeEditor == null || closingEditor) return true;
            if (post && !PostEditor()) return false;
            if (activeEditor == null || closingEditor) return true; // closed meanwhile by a handler of the posted value
            closingEditor = true;
            BaseEdit ed = activeEditor;
            activeEditor = null;
            try
            {
                if (editorItem != null) editorItem.KeyDown -= Editor_KeyDown;
                editorItem = null;
                ed.PreviewKeyDown -= Editor_PreviewKeyDown;
                ed.Leave -= Editor_Leave;
                bool hadFocus = ed.ContainsFocus;
                ed.Parent?.Controls.Remove(ed);
                ed.Dispose();
                if (hadFocus) dgv?.Focus();
            }
            catch (Exception) { }
            finally { closingEditor = false; }
            editItem = null;
            editColumn = null;
            RaiseHiddenEditor();
            dgv?.Invalidate();
            if (uiRowsDirty || uiColumnsDirty || uiOptionsDirty) ScheduleUI();
            return true;
        }

        internal override void OnNewRowAdded(int rowHandle)
        {
            InitNewRow?.Invoke(this, new InitNewRowEventArgs(rowHandle));
        }

        public override void DeleteRow(int rowHandle)
        {
            if (activeEditor != null && rowHandle == editRowHandle) CloseEditorCore(false);
            base.DeleteRow(rowHandle);
        }

        // ===================== hit test, scrolling, sizes =====================

        /// <summary>What lies at a point given in grid control coordinates.</summary>
        public GridHitInfo CalcHitInfo(Point pt)
        {
            if (dgv == null || attached == null) return new GridHitInfo { HitPoint = pt, View = this };
            Point p = dgv.PointToClient(attached.PointToScreen(pt));
            GridHitInfo hi = CalcHitInfoDgv(p);
            hi.HitPoint = pt;
            return hi;
        }

        public GridHitInfo CalcHitInfo(int x, int y) => CalcHitInfo(new Point(x, y));

        private GridHitInfo CalcHitInfoDgv(Point p)
        {
            var hi = new GridHitInfo { HitPoint = p, View = this };
            if (dgv == null) return hi;
            if (!dgv.ClientRectangle.Contains(p))
            {
                if (attached != null && attached.IsInFooter(dgv.PointToScreen(p))) hi.HitTest = GridHitTest.Footer;
                return hi;
            }
            DataGridView.HitTestInfo t;
            try { t = dgv.HitTest(p.X, p.Y); } catch (Exception) { return hi; }
            GridColumn col = ColumnOfIndex(t.ColumnIndex);
            if (col == SelectorMarker) col = null;
            switch (t.Type)
            {
                case DataGridViewHitTestType.Cell:
                    hi.RowHandle = RowHandleOfIndex(t.RowIndex);
                    hi.Column = col;
                    hi.HitTest = ColumnOfIndex(t.ColumnIndex) == SelectorMarker ? GridHitTest.CheckBoxSelector : GridHitTest.RowCell;
                    break;
                case DataGridViewHitTestType.RowHeader:
                    hi.RowHandle = RowHandleOfIndex(t.RowIndex);
                    hi.HitTest = GridHitTest.RowIndicator;
                    break;
                case DataGridViewHitTestType.ColumnHeader:
                    hi.Column = col;
                    hi.HitTest = col != null ? GridHitTest.Column : GridHitTest.ColumnPanel;
                    break;
                case DataGridViewHitTestType.TopLeftHeader:
                    hi.HitTest = GridHitTest.ColumnPanel;
                    break;
                case DataGridViewHitTestType.HorizontalScrollBar:
                    hi.HitTest = GridHitTest.HScrollBar;
                    break;
                case DataGridViewHitTestType.VerticalScrollBar:
                    hi.HitTest = GridHitTest.VScrollBar;
                    break;
                default:
                    int headerBottom = dgv.ColumnHeadersVisible ? dgv.ColumnHeadersHeight : 0;
                    hi.HitTest = p.Y < headerBottom ? GridHitTest.ColumnPanel : GridHitTest.EmptyRow;
                    break;
            }
            if (hi.RowHandle == GridControl.InvalidRowHandle && (hi.HitTest == GridHitTest.RowCell || hi.HitTest == GridHitTest.RowIndicator))
                hi.HitTest = GridHitTest.EmptyRow;
            return hi;
        }

        /// <summary>Index of the first row shown at the top of the grid.</summary>
        public int TopRowIndex
        {
            get
            {
                if (dgv == null || dgv.RowCount == 0) return 0;
                try { return Math.Max(0, dgv.FirstDisplayedScrollingRowIndex); } catch (Exception) { return 0; }
            }
            set
            {
                if (dgv == null) return;
                if (uiRowsDirty) SyncUI();
                if (dgv.RowCount == 0) return;
                int v = Math.Max(0, Math.Min(value, dgv.RowCount - 1));
                try { dgv.FirstDisplayedScrollingRowIndex = v; } catch (Exception) { }
            }
        }

        /// <summary>Scrolls so that the row is shown.</summary>
        public void MakeRowVisible(int rowHandle) => MakeRowVisible(rowHandle, false);

        /// <summary>
        /// The invalidate argument is ignored here; in DevExpress it chooses whether the view is
        /// redrawn.
        /// </summary>
        public void MakeRowVisible(int rowHandle, bool invalidate)
        {
            if (dgv == null || rowHandle < 0) return;
            if (uiRowsDirty || uiColumnsDirty) SyncUI();
            if (dgv == null || rowHandle >= dgv.RowCount) return;
            try
            {
                int first = dgv.FirstDisplayedScrollingRowIndex;
                int shown = dgv.DisplayedRowCount(false);
                if (rowHandle < first || rowHandle >= first + Math.Max(1, shown))
                    dgv.FirstDisplayedScrollingRowIndex = Math.Max(0, rowHandle - Math.Max(0, shown / 2));
            }
            catch (Exception) { }
        }

        public void BestFitColumns() => BestFitColumns(false);

        /// <summary>
        /// fitVisibleRowsOnly is ignored: each visible column is measured over its caption and the
        /// display text of up to the first 500 rows, while DevExpress measures only the rows on
        /// screen when the argument is true.
        /// </summary>
        public void BestFitColumns(bool fitVisibleRowsOnly)
        {
            BeginUpdate();
            try { foreach (GridColumn c in VisibleColumns.ToList()) BestFitColumn(c); }
            finally { EndUpdate(); }
        }

        internal override void BestFitColumn(GridColumn c)
        {
            Font cellFont = c.AppearanceCell.FontOrNull ?? (Appearance.Row.Options.UseFont ? Appearance.Row.Font : attached?.Font ?? Control.DefaultFont);
            Font headFont = Appearance.HeaderPanel.Options.UseFont ? Appearance.HeaderPanel.Font : cellFont;
            int w = TextRenderer.MeasureText(c.GetCaption(), headFont).Width + 24;
            int n = Math.Min(RowCount, 500);
            for (int i = 0; i < n; i++)
            {
                string t = GetRowCellDisplayText(i, c);
                if (!string.IsNullOrEmpty(t)) w = Math.Max(w, TextRenderer.MeasureText(t, cellFont).Width + 12);
            }
            c.Width = Math.Max(w, c.MinWidth);
        }

        /// <summary>
        /// Nothing is expanded, since this stub has no group rows; the method only raises
        /// EndGrouping, while DevExpress expands every group row.
        /// </summary>
        public void ExpandAllGroups() => EndGrouping?.Invoke(this, EventArgs.Empty);


        /// <summary>Recomputes the footer totals.</summary>
        public void UpdateTotalSummary()
        {
            summaryDirty = true;
            attached?.InvalidateFooter();
        }


        internal override void LayoutChanged()
        {
            uiOptionsDirty = uiColumnsDirty = true;
            ScheduleUI();
        }

        public override void Invalidate() => dgv?.Invalidate();

        public override void Focus()
        {
            if (dgv != null) dgv.Focus(); else base.Focus();
        }

        protected override void OnGridControlChanged()
        {
            base.OnGridControlChanged();
        }

        /// <summary>The footer texts of the visible columns (column, text), computed when the data changed.</summary>
        internal List<(GridColumn Column, string Text)> GetFooterTexts()
        {
            var list = new List<(GridColumn, string)>();
            if (summaryDirty)
            {
                summaryValues.Clear();
                foreach (GridColumn c in VisibleColumns)
                    foreach (GridSummaryItem item in c.Summary)
                    {
                        if (item.SummaryType == SummaryItemType.None) continue;
                        object v;
                        try { v = CalcSummary(item, c); } catch (Exception) { v = null; }
                        summaryValues[item] = v;
                    }
                summaryDirty = false;
            }
            foreach (GridColumn c in VisibleColumns)
            {
                var parts = new List<string>();
                foreach (GridSummaryItem item in c.Summary)
                {
                    if (item.SummaryType == SummaryItemType.None) continue;
                    summaryValues.TryGetValue(item, out object v);
                    if (v == null && item.SummaryType != SummaryItemType.Count) { parts.Add(""); continue; }
                    parts.Add(item.GetDisplayText(v ?? 0));
                }
                string text = string.Join("  ", parts.Where(p => p.Length > 0));
                if (text.Length > 0) list.Add((c, text));
            }
            return list;
        }

        /// <summary>The x range of a column on screen, in grid control coordinates.</summary>
        internal Rectangle GetColumnScreenBounds(GridColumn c)
        {
            if (dgv == null) return Rectangle.Empty;
            DataGridViewColumn dc = FindDgvColumn(c);
            if (dc == null) return Rectangle.Empty;
            int x = dgv.RowHeadersVisible ? dgv.RowHeadersWidth : 0;
            foreach (DataGridViewColumn o in dgv.Columns.Cast<DataGridViewColumn>().Where(o => o.Visible).OrderBy(o => o.DisplayIndex))
            {
                if (o == dc) break;
                x += o.Width;
            }
            x -= dgv.HorizontalScrollingOffset;
            Point p = attached.PointToClient(dgv.PointToScreen(new Point(x, 0)));
            return new Rectangle(p.X, 0, dc.Width, 0);
        }

        // ===================== layout =====================

        public void SaveLayoutToXml(string xmlFile) => SaveLayoutToXml(xmlFile, null);

        /// <summary>
        /// The options argument is ignored and the file holds only each column's visibility, order,
        /// width, sort and group index plus the filter, in a format of its own; DevExpress writes
        /// its own XML format and uses the options to choose which parts of the layout to save.
        /// </summary>
        public void SaveLayoutToXml(string xmlFile, OptionsLayoutGrid options)
        {
            using (var fs = new FileStream(xmlFile, FileMode.Create, FileAccess.Write))
                SaveLayoutToStream(fs, options);
        }

        /// <summary>Writes the columns' visibility, order, width and sort (and the filter) as XML.</summary>
        private void SaveLayoutToStream(Stream stream, OptionsLayoutGrid options)
        {
            var root = new XElement("GridLayout", new XAttribute("View", Name ?? ""));
            foreach (GridColumn c in Columns)
            {
                root.Add(new XElement("Column",
                    new XAttribute("Name", c.Name ?? ""),
                    new XAttribute("FieldName", c.FieldName ?? ""),
                    new XAttribute("Visible", c.Visible),
                    new XAttribute("VisibleIndex", c.VisibleIndex),
                    new XAttribute("Width", c.Width),
                    new XAttribute("SortOrder", c.SortOrder),
                    new XAttribute("SortIndex", c.SortIndex),
                    new XAttribute("GroupIndex", c.GroupIndex)));
            }
            if (!string.IsNullOrEmpty(ActiveFilterString)) root.Add(new XElement("ActiveFilterString", ActiveFilterString));
            new XDocument(root).Save(stream);
        }

        public void RestoreLayoutFromXml(string xmlFile) => RestoreLayoutFromXml(xmlFile, null);

        public void RestoreLayoutFromXml(string xmlFile, OptionsLayoutGrid options)
        {
            using (var fs = new FileStream(xmlFile, FileMode.Open, FileAccess.Read))
                RestoreLayoutFromStream(fs, options);
        }

        /// <summary>Applies a layout written by SaveLayoutToStream. Columns the file does not know keep their state.</summary>
        private void RestoreLayoutFromStream(Stream stream, OptionsLayoutGrid options)
        {
            XDocument doc = XDocument.Load(stream);
            XElement root = doc.Root;
            // A root not named GridLayout is skipped without error, so a layout file saved by
            // DevExpress itself loads nothing here; of the options only Columns.RemoveOldColumns
            // is read.
            if (root == null || root.Name.LocalName != "GridLayout") return;
            bool removeOld = options?.Columns.RemoveOldColumns ?? false;
            BeginUpdate();
            try
            {
                var entries = new List<(GridColumn col, bool visible, int index)>();
                var known = new HashSet<GridColumn>();
                foreach (XElement e in root.Elements("Column"))
                {
                    string name = (string)e.Attribute("Name") ?? "";
                    string field = (string)e.Attribute("FieldName") ?? "";
                    GridColumn c = (name.Length > 0 ? Columns.ColumnByName(name) : null) ?? Columns.ColumnByFieldName(field);
                    if (c == null || !known.Add(c)) continue;
                    if (int.TryParse((string)e.Attribute("Width"), out int w) && w > 0) c.Width = w;
                    bool vis = string.Equals((string)e.Attribute("Visible"), "true", StringComparison.OrdinalIgnoreCase);
                    int.TryParse((string)e.Attribute("VisibleIndex"), out int vi);
                    entries.Add((c, vis, vi));
                    if (Enum.TryParse((string)e.Attribute("SortOrder"), out ColumnSortOrder so))
                    {
                        if (int.TryParse((string)e.Attribute("SortIndex"), out int si)) c.SortIndex = si;
                        c.SortOrder = so;
                    }
                    if (int.TryParse((string)e.Attribute("GroupIndex"), out int gi)) c.GroupIndex = gi;
                }
                foreach (var entry in entries.Where(x => !x.visible)) entry.col.Visible = false;
                foreach (var entry in entries.Where(x => x.visible).OrderBy(x => x.index)) entry.col.VisibleIndex = entry.index;
                if (removeOld)
                    foreach (GridColumn c in Columns.Where(c => !known.Contains(c)).ToList()) Columns.Remove(c);
                string filter = (string)root.Element("ActiveFilterString");
                if (filter != null) { try { ActiveFilterString = filter; } catch (FormatException) { } }
            }
            finally { EndUpdate(); }
        }

        // ===================== export and print =====================

        public void ExportToXlsx(string filePath) => attached?.ExportThroughLink(link => link.ExportToXlsx(filePath), this);
        public void ExportToCsv(string filePath) => attached?.ExportThroughLink(link => link.ExportToCsv(filePath), this);
        public void ExportToText(string filePath) => attached?.ExportThroughLink(link => link.ExportToText(filePath), this);
        public void ExportToHtml(string filePath) => attached?.ExportThroughLink(link => link.ExportToHtml(filePath), this);
        public void ExportToPdf(string filePath) => attached?.ExportThroughLink(link => link.ExportToPdf(filePath), this);

        public void Print() => attached?.Print();
        public void ShowRibbonPrintPreview() => attached?.ShowRibbonPrintPreview();

        /// <summary>Prepares the on-screen grid for an export: filled now, without the selector column.</summary>
        private bool exporting;

        internal IDisposable PrepareForExport()
        {
            SyncUI();
            exporting = true;
            DataGridViewColumn sel = dgv?.Columns.Cast<DataGridViewColumn>().FirstOrDefault(c => c.Tag == SelectorMarker);
            if (sel != null) sel.Visible = false;
            DataGridViewRow newRow = null;
            int ni = NewItemRowIndex;
            if (dgv != null && ni >= 0 && ni < dgv.RowCount && (dgv.CurrentCell == null || dgv.CurrentCell.RowIndex != ni))
            {
                newRow = dgv.Rows[ni];
                newRow.Visible = false;
            }
            return new Restore(() =>
            {
                exporting = false;
                if (sel != null && dgv != null && dgv.Columns.Contains(sel)) sel.Visible = true;
                if (newRow != null && newRow.DataGridView != null) newRow.Visible = true;
            });
        }

        private sealed class Restore : IDisposable
        {
            private Action action;
            public Restore(Action action) { this.action = action; }
            public void Dispose() { action?.Invoke(); action = null; }
        }
    }
}
