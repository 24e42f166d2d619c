// Stand-in for DevExpress (not served here): ComboBoxEdit and LookUpEdit, both shown as a WinForms ComboBox. The look-up
// shows its DataSource's DisplayMember and keeps the ValueMember as EditValue. Written from the calls in src/, built on
// WinForms.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class ComboBoxEdit : ButtonEdit
    {
        private bool rebuilding;

        protected override Control CreateInnerControl()
        {
            var c = new ComboBox { DropDownStyle = ComboBoxStyle.DropDown, IntegralHeight = false, MaxDropDownItems = 12 };
            c.SelectedIndexChanged += (s, e) =>
            {
                if (rebuilding) return;
                if (!IsUpdatingDisplay && c.SelectedIndex >= 0) { IsModified = true; SetEditValue(c.SelectedItem, false); }
                OnSelectedIndexChanged(EventArgs.Empty);
            };
            return c;
        }
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemComboBox();

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemComboBox Properties => (RepositoryItemComboBox)base.Properties;

        private ComboBox Combo => (ComboBox)Inner;

        protected override bool ShowsButton(EditorButton b) => b.Visible && b.Kind != ButtonPredefines.Combo && b.Kind != ButtonPredefines.DropDown;

        public event EventHandler SelectedIndexChanged;

        protected virtual void OnSelectedIndexChanged(EventArgs e) => SelectedIndexChanged?.Invoke(this, e);

        public int SelectedIndex
        {
            get => IndexOfValue(EditValue);
            set => EditValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value] : null;
        }

        public object SelectedItem
        {
            get { int i = SelectedIndex; return i >= 0 ? Properties.Items[i] : null; }
            set => EditValue = value;
        }

        private int IndexOfValue(object value)
        {
            if (EditValueHelper.IsNull(value)) return -1;
            var items = Properties.Items;
            for (int i = 0; i < items.Count; i++) if (Equals(items[i], value)) return i;
            for (int i = 0; i < items.Count; i++) if (EditValueHelper.ValuesEqual(items[i], value)) return i;
            return -1;
        }

        protected override void OnPropertiesChanged()
        {
            var p = Properties;
            var c = Combo;
            var style = p.TextEditStyle == TextEditStyles.Standard ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
            rebuilding = true;
            try
            {
                if (c.DropDownStyle != style) c.DropDownStyle = style;
                // A read-only editor is disabled and greyed here, so its text cannot be selected
                // or copied; DevExpress keeps a read-only editor enabled and only blocks edits.
                c.Enabled = !p.ReadOnly;
                c.Sorted = false;
                c.BeginUpdate();
                c.Items.Clear();
                foreach (var item in p.Items) c.Items.Add(item ?? "");
                c.EndUpdate();
            }
            finally { rebuilding = false; }
            base.OnPropertiesChanged();
            if (Inner != null) Inner.Visible = true;
        }

        protected override void ShowValue(object value)
        {
            var c = Combo;
            int i = IndexOfValue(value);
            if (c.SelectedIndex != i) c.SelectedIndex = i;
            if (i < 0 && c.DropDownStyle == ComboBoxStyle.DropDown)
            {
                string t = EditValueHelper.IsNull(value) ? "" : Properties.GetDisplayText(value);
                if (c.Text != t) c.Text = t;
            }
        }

        protected override void OnInnerTextChanged()
        {
            if (IsUpdatingDisplay || rebuilding) return;
            var c = Combo;
            if (c.DropDownStyle != ComboBoxStyle.DropDown) return;
            if (c.SelectedIndex >= 0 && c.Text == c.GetItemText(c.SelectedItem)) return;
            IsModified = true;
            SetEditValue(c.Text, false);
        }

        protected override string GetDisplayedText() => Combo.Text;

        protected override void SetTextFromCode(string text)
        {
            int i = -1;
            var items = Properties.Items;
            for (int k = 0; k < items.Count; k++) if (Convert.ToString(items[k]) == text) { i = k; break; }
            EditValue = i >= 0 ? items[i] : (object)text;
        }

        public override void SelectAll() { if (Combo.DropDownStyle == ComboBoxStyle.DropDown) Combo.SelectAll(); }
    }

    public class LookUpEdit : ButtonEdit
    {
        private bool rebuilding;

        /// <summary>One row of the data source as the combo box shows it.</summary>
        private sealed class Entry
        {
            public Entry(object row, object value, string text) { Row = row; Value = value; Text = text; }
            public object Row { get; }
            public object Value { get; }
            public string Text { get; }
            public override string ToString() => Text;
        }

        protected override Control CreateInnerControl()
        {
            var c = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, IntegralHeight = false, MaxDropDownItems = 12, DrawMode = DrawMode.OwnerDrawFixed };
            // Mono's list leaves out an item whose text stands taller than the item (a character the font lacks, such as
            // the "🟢" of the column mapping's fields, makes it so), so the items are drawn here from their corner.
            c.DrawItem += (s, e) =>
            {
                e.DrawBackground();
                if (e.Index >= 0) using (var b = new SolidBrush(e.ForeColor)) e.Graphics.DrawString(c.GetItemText(c.Items[e.Index]), e.Font, b, e.Bounds.Location);
            };
            c.SelectedIndexChanged += (s, e) =>
            {
                if (rebuilding || IsUpdatingDisplay) return;
                if (c.SelectedItem is Entry en) { IsModified = true; SetEditValue(en.Value, false); }
            };
            return c;
        }
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemLookUpEdit();

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemLookUpEdit Properties => (RepositoryItemLookUpEdit)base.Properties;

        private ComboBox Combo => (ComboBox)Inner;

        protected override bool ShowsButton(EditorButton b) => b.Visible && b.Kind != ButtonPredefines.Combo && b.Kind != ButtonPredefines.DropDown;

        protected override void OnPropertiesChanged()
        {
            var p = Properties;
            var c = Combo;
            rebuilding = true;
            try
            {
                // As in the combo box above, ReadOnly disables the whole control here rather than
                // only blocking edits as DevExpress does.
                c.Enabled = !p.ReadOnly;
                c.BeginUpdate();
                c.Items.Clear();
                // Each row becomes one line of its display text; DevExpress shows the look-up's
                // popup as a grid of the data source's columns, with headers.
                foreach (var row in p.Rows) c.Items.Add(new Entry(row, p.GetValueOf(row), p.GetTextOf(row)));
                c.EndUpdate();
                if (p.PopupWidth > 0) c.DropDownWidth = Math.Max(c.Width, p.PopupWidth);
            }
            finally { rebuilding = false; }
            base.OnPropertiesChanged();
            if (Inner != null) Inner.Visible = true;
        }

        protected override void ShowValue(object value)
        {
            var c = Combo;
            int index = -1;
            if (!EditValueHelper.IsNull(value))
                for (int i = 0; i < c.Items.Count; i++)
                    if (EditValueHelper.ValuesEqual(((Entry)c.Items[i]).Value, value)) { index = i; break; }
            if (c.SelectedIndex != index) c.SelectedIndex = index;
        }

        /// <summary>The data source row of the current value (a DataRowView for a DataTable), or null.</summary>
        public object GetSelectedDataRow() => Properties.GetRowByKeyValue(EditValue);

        protected override string GetDisplayedText() => EditValueHelper.IsNull(EditValue) ? "" : Properties.GetDisplayText(EditValue);

        protected override void SetTextFromCode(string text)
        {
            var key = Properties.GetKeyValueByDisplayText(text);
            if (key != null || string.IsNullOrEmpty(text)) EditValue = key;
        }
    }
}
