// Stand-in for DevExpress (not served here): the settings of SearchLookUpEdit and GridLookUpEdit (a look-up whose popup
// is a grid view) and of SearchControl. Written from the calls in src/, built on WinForms.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemGridLookUpEditBase : RepositoryItemLookUpEditBase
    {
        private ColumnView view;

        /// <summary>The grid view the popup shows (a new GridView until one is set).</summary>
        public GridView View
        {
            get => (view ?? (view = new GridView())) as GridView;
            set => view = value;
        }

        public ColumnView PopupView
        {
            get => view ?? (view = new GridView());
            set => view = value;
        }

        /// <summary>Makes the popup view's columns from the data source's fields.</summary>
        public void PopulateViewColumns()
        {
            if (PopupView is ColumnView v && DataSource != null) v.PopulateColumns(DataSource);
        }
    }

    public class RepositoryItemSearchLookUpEdit : RepositoryItemGridLookUpEditBase
    {
        protected override BaseEdit CreateEditorCore() => new SearchLookUpEdit();
    }

    public class RepositoryItemGridLookUpEdit : RepositoryItemGridLookUpEditBase
    {
        protected override BaseEdit CreateEditorCore() => new GridLookUpEdit();
    }

    public class RepositoryItemSearchControl : RepositoryItemButtonEdit
    {
        private Control client;

        protected override EditorButton CreateDefaultButton() => new SearchButton();
        protected override BaseEdit CreateEditorCore() => new SearchControl();

        /// <summary>The grid (or tree list) whose rows the typed text filters.</summary>
        public Control Client { get => client; set { client = value; OnPropertiesChanged(); } }

        public DevExpress.Data.Filtering.FilterCondition FilterCondition { get; set; } = DevExpress.Data.Filtering.FilterCondition.Default;
    }
}
