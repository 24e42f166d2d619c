// Stand-in for DevExpress (not served here): the settings of ComboBoxEdit and of the look-up editors (LookUpEdit,
// SearchLookUpEdit, GridLookUpEdit): items, data source, display/value members, columns, popup view. Written from the
// calls in src/, built on WinForms.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemComboBox : RepositoryItemButtonEdit
    {
        public RepositoryItemComboBox()
        {
            Items = new ComboBoxItemCollection();
            Items.CollectionChanged += (s, e) => OnPropertiesChanged();
        }

        protected override EditorButton CreateDefaultButton() => new EditorButton(ButtonPredefines.Combo);
        protected override BaseEdit CreateEditorCore() => new ComboBoxEdit();

        public ComboBoxItemCollection Items { get; }

        public override string GetDisplayText(object editValue) =>
            EditValueHelper.IsNull(editValue) ? NullText : base.GetDisplayText(editValue);
    }

    /// <summary>What the look-up editors share: a data source whose DisplayMember is shown and whose ValueMember is the
    /// edit value.</summary>
    public class RepositoryItemLookUpEditBase : RepositoryItemButtonEdit
    {
        private object dataSource;
        private string displayMember = "", valueMember = "";
        private IList rows = new object[0];

        public RepositoryItemLookUpEditBase()
        {
            NullText = "";
        }

        protected override EditorButton CreateDefaultButton() => new EditorButton(ButtonPredefines.Combo);

        private IBindingList watchedList;

        public object DataSource
        {
            get => dataSource;
            set
            {
                dataSource = value;
                ReloadRows();
                // Rows added to or removed from the source later are shown too.
                if (watchedList != null) watchedList.ListChanged -= SourceListChanged;
                watchedList = rows as IBindingList;
                if (watchedList != null) watchedList.ListChanged += SourceListChanged;
                OnPropertiesChanged();
            }
        }

        private bool reloadPending;

        /// <summary>Shows the source's new rows once the current batch of changes is over.</summary>
        private void SourceListChanged(object sender, ListChangedEventArgs e)
        {
            var edit = OwnerEdit;
            if (reloadPending || edit == null || !edit.IsHandleCreated) return;
            reloadPending = true;
            edit.BeginInvoke((System.Action)(() => { reloadPending = false; OnPropertiesChanged(); }));
        }

        public string DisplayMember { get => displayMember; set { displayMember = value ?? ""; OnPropertiesChanged(); } }
        public string ValueMember { get => valueMember; set { valueMember = value ?? ""; OnPropertiesChanged(); } }
        public int PopupWidth { get; set; }
        public Size PopupFormMinSize { get; set; }
        public Size PopupFormSize { get; set; }
        public bool ShowFooter { get; set; } = true;
        public bool ShowHeader { get; set; } = true;

        /// <summary>The rows of the data source as they are now (read again when the source is a live list).</summary>
        internal IList Rows
        {
            get
            {
                if (dataSource is IListSource || dataSource is IList) ReloadRows();
                return rows;
            }
        }

        private void ReloadRows() => rows = EditValueHelper.GetList(dataSource);

        internal object GetValueOf(object row) => EditValueHelper.GetMemberValue(row, valueMember);

        internal string GetTextOf(object row)
        {
            var v = EditValueHelper.GetMemberValue(row, string.IsNullOrEmpty(displayMember) ? valueMember : displayMember);
            return EditValueHelper.IsNull(v) ? "" : Convert.ToString(v);
        }

        /// <summary>The data source row whose ValueMember equals the key, or null.</summary>
        public object GetRowByKeyValue(object keyValue)
        {
            if (EditValueHelper.IsNull(keyValue)) return null;
            foreach (var row in Rows)
                if (EditValueHelper.ValuesEqual(GetValueOf(row), keyValue)) return row;
            return null;
        }

        internal object GetKeyValueByDisplayText(string displayText)
        {
            foreach (var row in Rows)
                if (string.Equals(GetTextOf(row), displayText, StringComparison.CurrentCultureIgnoreCase)) return GetValueOf(row);
            return null;
        }

        public override string GetDisplayText(object editValue)
        {
            if (EditValueHelper.IsNull(editValue)) return NullText;
            var row = GetRowByKeyValue(editValue);
            if (row == null) return dataSource == null ? Convert.ToString(editValue) : NullText;
            var v = EditValueHelper.GetMemberValue(row, string.IsNullOrEmpty(displayMember) ? valueMember : displayMember);
            return EditValueHelper.Format(v, DisplayFormat, null);
        }
    }

    public class RepositoryItemLookUpEdit : RepositoryItemLookUpEditBase
    {
        public RepositoryItemLookUpEdit()
        {
            Columns = new LookUpColumnInfoCollection();
            Columns.CollectionChanged += (s, e) => OnPropertiesChanged();
        }

        protected override BaseEdit CreateEditorCore() => new LookUpEdit();

        public LookUpColumnInfoCollection Columns { get; }

        /// <summary>Makes one column for each field of the data source.</summary>
        public void PopulateColumns()
        {
            Columns.BeginUpdate();
            try
            {
                Columns.Clear();
                foreach (var name in EditValueHelper.GetMemberNames(DataSource)) Columns.Add(new LookUpColumnInfo(name, name));
            }
            finally { Columns.EndUpdate(); }
        }
    }
}
