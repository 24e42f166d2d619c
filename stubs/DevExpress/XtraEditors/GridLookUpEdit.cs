// Stand-in for DevExpress (not served here): SearchLookUpEdit and GridLookUpEdit. The editor shows the DisplayMember of
// the row whose ValueMember equals EditValue; its popup is a small window holding a grid with the Properties' view (and,
// for the search look-up, a search box that filters it). Picking a row (click, double click, Enter) sets EditValue.
// SearchControl filters the grid it is bound to as the user types. Written from the calls in src/, built on WinForms.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraEditors
{
    public enum PopupCloseMode { Normal, Cancel, Immediate, CloseUpKey, ButtonClick }

    public class ClosedEventArgs : EventArgs
    {
        public ClosedEventArgs(PopupCloseMode closeMode) { CloseMode = closeMode; }
        public PopupCloseMode CloseMode { get; }
    }

    public delegate void ClosedEventHandler(object sender, ClosedEventArgs e);

    public class GridLookUpEditBase : ButtonEdit
    {
        private LookUpPopupForm popup;

        public GridLookUpEditBase()
        {
            if (Box != null)
            {
                Box.ReadOnly = true;
                Box.BackColor = SystemColors.Window;
                Box.Click += (s, e) => { if (!Properties.ReadOnly) ShowPopup(); };
                Box.KeyDown += (s, e) =>
                {
                    if (Properties.ReadOnly) return;
                    if (e.KeyCode == Keys.F4 || (e.Alt && e.KeyCode == Keys.Down)) { ShowPopup(); e.Handled = true; }
                    else if (e.KeyCode == Keys.Delete && e.Control) { EditValue = null; e.Handled = true; }
                };
                Box.KeyPress += (s, e) =>
                {
                    if (Properties.ReadOnly || char.IsControl(e.KeyChar)) return;
                    e.Handled = true;
                    ShowPopup(e.KeyChar.ToString());
                };
            }
        }

        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemGridLookUpEditBase();

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemGridLookUpEditBase Properties => (RepositoryItemGridLookUpEditBase)base.Properties;

        public event EventHandler Popup;
        public event ClosedEventHandler Closed;

        /// <summary>True for the search look-up, whose popup has a search box.</summary>
        protected virtual bool ShowsSearchBox => false;

        private bool IsPopupOpen => popup != null && popup.Visible;

        protected override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            if (Box != null) { Box.ReadOnly = true; Box.BackColor = SystemColors.Window; }
        }

        protected override void ShowValue(object value)
        {
            if (Box == null) return;
            string text = EditValueHelper.IsNull(value) ? "" : Properties.GetDisplayText(value);
            if (Box.Text != text) Box.Text = text;
        }

        protected override void OnInnerTextChanged() { }

        protected override string PromptText => string.IsNullOrEmpty(Properties.NullValuePrompt) ? Properties.NullText : Properties.NullValuePrompt;

        protected override string GetDisplayedText() => EditValueHelper.IsNull(EditValue) ? "" : Properties.GetDisplayText(EditValue);

        protected override void SetTextFromCode(string text)
        {
            var key = Properties.GetKeyValueByDisplayText(text);
            if (key != null || string.IsNullOrEmpty(text)) EditValue = key;
        }

        protected override void OnEditorButtonClick(EditorButton button)
        {
            if (button.Kind == ButtonPredefines.Combo || button.Kind == ButtonPredefines.DropDown)
            {
                if (!Properties.ReadOnly) ShowPopup();
                return;
            }
            base.OnEditorButtonClick(button);
        }

        protected override bool ShowsButton(EditorButton b) => b.Visible;

        /// <summary>The data source row of the current value, or null.</summary>
        public object GetSelectedDataRow() => Properties.GetRowByKeyValue(EditValue);

        public void ShowPopup() => ShowPopup(null);

        private void ShowPopup(string searchText)
        {
            if (IsPopupOpen || !IsHandleCreated) return;
            if (popup == null || popup.IsDisposed) popup = new LookUpPopupForm(this, ShowsSearchBox);
            popup.Open(searchText);
            Popup?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Called by the popup when it closes: sets the picked row's value (when one was picked).</summary>
        internal void OnPopupClosed(PopupCloseMode mode, object pickedRow, bool picked)
        {
            if (picked)
            {
                IsModified = true;
                EditValue = Properties.GetValueOf(pickedRow);
            }
            Closed?.Invoke(this, new ClosedEventArgs(mode));
            if (CanFocus) Focus();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && popup != null) { popup.DetachView(); popup.Dispose(); popup = null; }
            base.Dispose(disposing);
        }

        /// <summary>The popup window: an optional search box above a grid that shows the Properties' view.</summary>
        private sealed class LookUpPopupForm : Form
        {
            private readonly GridLookUpEditBase owner;
            private readonly TextBox search;
            private readonly GridControl grid;
            private bool closing;

            public LookUpPopupForm(GridLookUpEditBase owner, bool withSearch)
            {
                this.owner = owner;
                FormBorderStyle = FormBorderStyle.SizableToolWindow;
                ControlBox = false;
                Text = "";
                ShowInTaskbar = false;
                StartPosition = FormStartPosition.Manual;
                KeyPreview = true;

                grid = new GridControl { Dock = DockStyle.Fill };
                Controls.Add(grid);
                if (withSearch)
                {
                    search = new TextBox { Dock = DockStyle.Top };
                    search.TextChanged += (s, e) => (grid.MainView as ColumnView)?.ApplyFindFilter(search.Text);
                    search.KeyDown += (s, e) =>
                    {
                        if (e.KeyCode == Keys.Down) { grid.Focus(); e.Handled = true; }
                    };
                    Controls.Add(search);
                }
                Deactivate += (s, e) => { if (!closing) CloseWith(PopupCloseMode.Immediate, null, false); };
                KeyDown += (s, e) =>
                {
                    if (e.KeyCode == Keys.Escape) { CloseWith(PopupCloseMode.Cancel, null, false); e.Handled = true; }
                    else if (e.KeyCode == Keys.Enter) { PickFocused(PopupCloseMode.CloseUpKey); e.Handled = true; }
                };
            }

            private ColumnView View => grid.MainView as ColumnView;

            public void Open(string searchText)
            {
                var p = owner.Properties;
                var view = p.PopupView;
                if (grid.MainView != view)
                {
                    if (grid.MainView is ColumnView oldView) { oldView.RowCountChanged -= NoOp; }
                    grid.MainView = view;
                    if (view is DevExpress.XtraGrid.Views.Grid.GridView gv) { gv.RowClick += (s, e) => PickFocused(PopupCloseMode.Normal); }
                    view.DoubleClick += (s, e) => PickFocused(PopupCloseMode.Normal);
                }
                grid.DataSource = p.DataSource;
                if (view.Columns.Count == 0 && p.DataSource != null) view.PopulateColumns(p.DataSource);
                if (search != null) { search.Text = searchText ?? ""; view.ApplyFindFilter(search.Text); }


                var size = p.PopupFormSize;
                if (size.IsEmpty) size = new Size(Math.Max(owner.Width, p.PopupWidth > 0 ? p.PopupWidth : 480), 300);
                if (!p.PopupFormMinSize.IsEmpty) size = new Size(Math.Max(size.Width, p.PopupFormMinSize.Width), Math.Max(size.Height, p.PopupFormMinSize.Height));
                var screenPos = owner.PointToScreen(new Point(0, owner.Height));
                var area = Screen.FromControl(owner).WorkingArea;
                if (screenPos.Y + size.Height > area.Bottom) screenPos.Y = Math.Max(area.Top, owner.PointToScreen(Point.Empty).Y - size.Height);
                if (screenPos.X + size.Width > area.Right) screenPos.X = Math.Max(area.Left, area.Right - size.Width);
                Bounds = new Rectangle(screenPos, size);
                closing = false;
                Show(owner.FindForm());
                Activate();

                // Focus the current value's row.
                if (!EditValueHelper.IsNull(owner.EditValue))
                    for (int i = 0; i < view.RowCount; i++)
                        if (EditValueHelper.ValuesEqual(p.GetValueOf(view.GetRow(i)), owner.EditValue)) { view.FocusedRowHandle = i; break; }
                if (search != null) { search.Focus(); search.SelectionStart = search.Text.Length; }
                else grid.Focus();
            }

            private static void NoOp(object s, EventArgs e) { }

            private void PickFocused(PopupCloseMode mode)
            {
                var view = View;
                if (view == null || !Visible) return;
                var row = view.GetFocusedRow();
                CloseWith(mode, row, row != null);
            }

            public void CloseWith(PopupCloseMode mode, object row, bool picked)
            {
                if (closing || !Visible) return;
                closing = true;
                Hide();
                owner.OnPopupClosed(mode, row, picked);
            }

            public void DetachView()
            {
                try { grid.MainView = null; } catch (Exception) { }
            }
        }
    }

    public class SearchLookUpEdit : GridLookUpEditBase
    {
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemSearchLookUpEdit();

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemSearchLookUpEdit Properties => (RepositoryItemSearchLookUpEdit)base.Properties;

        protected override bool ShowsSearchBox => true;
    }

    public class GridLookUpEdit : GridLookUpEditBase
    {
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemGridLookUpEdit();

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemGridLookUpEdit Properties => (RepositoryItemGridLookUpEdit)base.Properties;
    }

    public class SearchControl : ButtonEdit
    {
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemSearchControl();

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemSearchControl Properties => (RepositoryItemSearchControl)base.Properties;

        /// <summary>The grid (or tree list) whose rows the typed text filters.</summary>
        public Control Client { get => Properties.Client; set => Properties.Client = value; }

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            ApplyFilter();
        }

        protected override void OnEditorButtonClick(EditorButton button)
        {
            if (button.Kind == ButtonPredefines.Clear) Text = "";
            else if (button.Kind == ButtonPredefines.Search) ApplyFilter();
            base.OnEditorButtonClick(button);
        }

        /// <summary>Filters the client by the current text (an empty text shows every row).</summary>
        private void ApplyFilter()
        {
            string text = Convert.ToString(EditValue) ?? "";
            var client = Properties.Client;
            if (client is GridControl g)
            {
                if (g.MainView is ColumnView v)
                {
                    if (Properties.FilterCondition != DevExpress.Data.Filtering.FilterCondition.Default) v.OptionsFind.Condition = Properties.FilterCondition;
                    v.ApplyFindFilter(text);
                }
            }
            else if (client != null)
            {
                // A client that is not a GridControl is reached only through a public
                // ApplyFindFilter(string) method found by reflection, and nothing happens if it
                // has none; DevExpress's SearchControl works with its client through the
                // ISearchControlClient interface instead.
                client.GetType().GetMethod("ApplyFindFilter", BindingFlags.Public | BindingFlags.Instance, null, new[] { typeof(string) }, null)
                    ?.Invoke(client, new object[] { text });
            }
        }
    }
}
