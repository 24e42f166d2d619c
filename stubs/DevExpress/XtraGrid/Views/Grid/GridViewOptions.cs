// Stand-in for DevExpress (not served here): the option and appearance groups of GridView (OptionsView, OptionsBehavior,
// OptionsSelection, OptionsPrint, Appearance...). Written from the calls in src/, built on WinForms.
using System;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Grid
{
    /// <summary>Base of the option groups: a change asks the view to apply its settings again.</summary>
    public abstract class GridOptionsBase
    {
        internal GridView Owner;
        protected void Changed() => Owner?.OnOptionsChanged();
    }

    public class GridOptionsView : GridOptionsBase
    {
        private bool showGroupPanel = true, showFooter, showIndicator = true, columnAutoWidth = true, showColumnHeaders = true;
        private bool enableAppearanceEvenRow, enableAppearanceOddRow, showAutoFilterRow, rowAutoHeight, showHorzLines = true, showVertLines = true;
        private NewItemRowPosition newItemRowPosition = NewItemRowPosition.None;
        private ShowFilterPanelMode showFilterPanelMode = ShowFilterPanelMode.Default;

        public bool ShowGroupPanel { get => showGroupPanel; set { showGroupPanel = value; Changed(); } }
        public bool ShowFooter { get => showFooter; set { showFooter = value; Changed(); } }
        public bool ShowIndicator { get => showIndicator; set { showIndicator = value; Changed(); } }
        public bool ColumnAutoWidth { get => columnAutoWidth; set { columnAutoWidth = value; Changed(); } }
        public bool ShowColumnHeaders { get => showColumnHeaders; set { showColumnHeaders = value; Changed(); } }
        public bool EnableAppearanceEvenRow { get => enableAppearanceEvenRow; set { enableAppearanceEvenRow = value; Changed(); } }
        public bool EnableAppearanceOddRow { get => enableAppearanceOddRow; set { enableAppearanceOddRow = value; Changed(); } }
        public bool ShowAutoFilterRow { get => showAutoFilterRow; set { showAutoFilterRow = value; Changed(); } }
        public bool RowAutoHeight { get => rowAutoHeight; set { rowAutoHeight = value; Changed(); } }
        public bool ShowHorizontalLines { get => showHorzLines; set { showHorzLines = value; Changed(); } }
        public bool ShowVerticalLines { get => showVertLines; set { showVertLines = value; Changed(); } }
        public NewItemRowPosition NewItemRowPosition { get => newItemRowPosition; set { newItemRowPosition = value; Changed(); } }
        public ShowFilterPanelMode ShowFilterPanelMode { get => showFilterPanelMode; set { showFilterPanelMode = value; Changed(); } }
        public bool ShowViewCaption { get; set; }
        public bool ShowDetailButtons { get; set; } = true;
        public bool ShowButtonMode { get; set; }
        public bool ShowPreview { get; set; }
        public bool AllowCellMerge { get; set; }
        public bool ShowErrorPanel { get; set; }
        public bool BestFitMaxRowCount { get; set; }
        public int ColumnHeaderAutoHeight { get; set; }
    }

    public class GridOptionsBehavior : GridOptionsBase
    {
        private bool editable = true, readOnly;
        private DefaultBoolean allowAddRows = DefaultBoolean.Default, allowDeleteRows = DefaultBoolean.Default;
        private EditorShowMode editorShowMode = EditorShowMode.Default;

        public bool Editable { get => editable; set { editable = value; Changed(); } }
        public bool ReadOnly { get => readOnly; set { readOnly = value; Changed(); } }
        public DefaultBoolean AllowAddRows { get => allowAddRows; set { allowAddRows = value; Changed(); } }
        public DefaultBoolean AllowDeleteRows { get => allowDeleteRows; set { allowDeleteRows = value; Changed(); } }
        public EditorShowMode EditorShowMode { get => editorShowMode; set { editorShowMode = value; Changed(); } }
        public DefaultBoolean AllowPixelScrolling { get; set; } = DefaultBoolean.Default;
        public bool AutoPopulateColumns { get; set; } = true;
        public bool AllowIncrementalSearch { get; set; }
        public bool ImmediateUpdateRowPosition { get; set; } = true;
        public bool AutoExpandAllGroups { get; set; }
        public bool AllowFixedGroups { get; set; }
        public bool KeepFocusedRowOnUpdate { get; set; } = true;
        public bool FocusLeaveOnTab { get; set; }
    }

    public class GridOptionsSelection : GridOptionsBase
    {
        private bool multiSelect, enableAppearanceFocusedCell = true, enableAppearanceFocusedRow = true, enableAppearanceHideSelection = true;
        private GridMultiSelectMode multiSelectMode = GridMultiSelectMode.RowSelect;
        private int checkBoxSelectorColumnWidth = 30;

        public bool MultiSelect { get => multiSelect; set { multiSelect = value; Changed(); } }
        public GridMultiSelectMode MultiSelectMode { get => multiSelectMode; set { multiSelectMode = value; Changed(); } }
        public bool EnableAppearanceFocusedCell { get => enableAppearanceFocusedCell; set { enableAppearanceFocusedCell = value; Changed(); } }
        public bool EnableAppearanceFocusedRow { get => enableAppearanceFocusedRow; set { enableAppearanceFocusedRow = value; Changed(); } }
        public bool EnableAppearanceHideSelection { get => enableAppearanceHideSelection; set { enableAppearanceHideSelection = value; Changed(); } }
        public int CheckBoxSelectorColumnWidth { get => checkBoxSelectorColumnWidth; set { checkBoxSelectorColumnWidth = value; Changed(); } }
        public bool ShowCheckBoxSelectorInColumnHeader { get; set; } = true;
        public bool UseIndicatorForSelection { get; set; } = true;
        public bool ResetSelectionClickOutsideCheckboxSelector { get; set; }
    }

    public class GridOptionsPrint : GridOptionsBase
    {
        public bool AutoWidth { get; set; } = true;
        public bool UsePrintStyles { get; set; } = true;
        public bool PrintHorzLines { get; set; } = true;
        public bool PrintVertLines { get; set; } = true;
        public bool PrintHeader { get; set; } = true;
        public bool PrintFooter { get; set; } = true;
        public bool PrintGroupFooter { get; set; } = true;
        public bool EnableAppearanceEvenRow { get; set; }
        public bool EnableAppearanceOddRow { get; set; }
        public bool ExpandAllDetails { get; set; }
        public bool PrintDetails { get; set; }
        public bool PrintSelectedRowsOnly { get; set; }
    }

    public class GridOptionsCustomization : GridOptionsBase
    {
        private bool allowSort = true, allowColumnMoving = true, allowColumnResizing = true;

        public bool AllowSort { get => allowSort; set { allowSort = value; Changed(); } }
        public bool AllowColumnMoving { get => allowColumnMoving; set { allowColumnMoving = value; Changed(); } }
        public bool AllowColumnResizing { get => allowColumnResizing; set { allowColumnResizing = value; Changed(); } }
        public bool AllowFilter { get; set; } = true;
        public bool AllowGroup { get; set; } = true;
        public bool AllowQuickHideColumns { get; set; } = true;
        public bool AllowRowSizing { get; set; }
        public bool AllowChangeColumnParent { get; set; }
    }

    public class GridOptionsEditForm : GridOptionsBase
    {
        public int PopupEditFormWidth { get; set; } = 600;
        public int FormCaptionFormat { get; set; }
        public bool ShowOnDoubleClick { get; set; }
        public bool ShowOnEnterKey { get; set; }
        public bool ShowOnF2Key { get; set; }
    }

    public class GridOptionsNavigation : GridOptionsBase
    {
        public bool EnterMoveNextColumn { get; set; }
        public bool AutoMoveRowFocus { get; set; } = true;
        public bool AutoFocusNewRow { get; set; }
        public bool UseTabKey { get; set; } = true;
        public bool UseOfficePageNavigation { get; set; } = true;
    }

    public class GridOptionsMenu : GridOptionsBase
    {
        public bool EnableColumnMenu { get; set; } = true;
        public bool EnableFooterMenu { get; set; } = true;
        public bool EnableGroupPanelMenu { get; set; } = true;
        public bool ShowAutoFilterRowItem { get; set; } = true;
        public bool ShowGroupSortSummaryItems { get; set; } = true;
    }

    public class GridOptionsDetail : GridOptionsBase
    {
        public bool EnableMasterViewMode { get; set; } = true;
        public bool ShowDetailTabs { get; set; } = true;
        public bool AllowExpandEmptyDetails { get; set; }
    }

    public class GridOptionsFilter : GridOptionsBase
    {
        public bool AllowFilterEditor { get; set; } = true;
        public bool AllowColumnMRUFilterList { get; set; } = true;
        public bool AllowMRUFilterList { get; set; } = true;
        public bool AllowFilterIncrementalSearch { get; set; } = true;
    }

    public class GridOptionsLayout : GridOptionsBase
    {
        public bool StoreAllOptions { get; set; }
        public bool StoreAppearance { get; set; }
        public bool StoreDataSettings { get; set; } = true;
        public bool StoreVisualOptions { get; set; } = true;
    }

    public class GridOptionsClipboard : GridOptionsBase
    {
        public DefaultBoolean CopyColumnHeaders { get; set; }
        public DefaultBoolean AllowCopy { get; set; }
    }

    /// <summary>The screen appearances of a grid view.</summary>
    public class GridViewAppearances
    {
        internal GridViewAppearances(Action changed)
        {
            foreach (AppearanceObject a in All) a.Changed += (s, e) => changed?.Invoke();
        }

        public AppearanceObject Row { get; } = new AppearanceObject();
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
        public AppearanceObject EvenRow { get; } = new AppearanceObject();
        public AppearanceObject OddRow { get; } = new AppearanceObject();
        public AppearanceObject FocusedRow { get; } = new AppearanceObject();
        public AppearanceObject FocusedCell { get; } = new AppearanceObject();
        public AppearanceObject SelectedRow { get; } = new AppearanceObject();
        public AppearanceObject HideSelectionRow { get; } = new AppearanceObject();
        public AppearanceObject FooterPanel { get; } = new AppearanceObject();
        public AppearanceObject GroupPanel { get; } = new AppearanceObject();
        public AppearanceObject GroupRow { get; } = new AppearanceObject();
        public AppearanceObject GroupFooter { get; } = new AppearanceObject();
        public AppearanceObject Empty { get; } = new AppearanceObject();
        public AppearanceObject ViewCaption { get; } = new AppearanceObject();
        public AppearanceObject Preview { get; } = new AppearanceObject();
        public AppearanceObject TopNewRow { get; } = new AppearanceObject();
        public AppearanceObject HorzLine { get; } = new AppearanceObject();
        public AppearanceObject VertLine { get; } = new AppearanceObject();
        public AppearanceObject FilterPanel { get; } = new AppearanceObject();
        public AppearanceObject FixedLine { get; } = new AppearanceObject();

        private AppearanceObject[] All => new[] { Row, HeaderPanel, EvenRow, OddRow, FocusedRow, FocusedCell, SelectedRow, HideSelectionRow, FooterPanel, GroupPanel, GroupRow, GroupFooter, Empty, ViewCaption, Preview, TopNewRow, HorzLine, VertLine, FilterPanel, FixedLine };
    }

    /// <summary>The appearances used when the grid is printed or exported.</summary>
    public class GridViewPrintAppearances
    {
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
        public AppearanceObject Row { get; } = new AppearanceObject();
        public AppearanceObject EvenRow { get; } = new AppearanceObject();
        public AppearanceObject OddRow { get; } = new AppearanceObject();
        public AppearanceObject FooterPanel { get; } = new AppearanceObject();
        public AppearanceObject GroupRow { get; } = new AppearanceObject();
        public AppearanceObject GroupFooter { get; } = new AppearanceObject();
        public AppearanceObject Lines { get; } = new AppearanceObject();
    }
}
