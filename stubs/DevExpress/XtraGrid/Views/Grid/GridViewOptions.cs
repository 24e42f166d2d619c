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
        private bool enableAppearanceEvenRow, enableAppearanceOddRow, showAutoFilterRow, rowAutoHeight;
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
        public NewItemRowPosition NewItemRowPosition { get => newItemRowPosition; set { newItemRowPosition = value; Changed(); } }
        public ShowFilterPanelMode ShowFilterPanelMode { get => showFilterPanelMode; set { showFilterPanelMode = value; Changed(); } }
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
        /// <summary>
        /// AllowPixelScrolling only stores its value and does not call Changed, so setting it does
        /// not make the view apply its settings again. In DevExpress, this option changes how the
        /// grid scrolls.
        /// </summary>
        public DefaultBoolean AllowPixelScrolling { get; set; } = DefaultBoolean.Default;
    }

    public class GridOptionsSelection : GridOptionsBase
    {
        private bool multiSelect, enableAppearanceFocusedCell = true, enableAppearanceFocusedRow = true;
        private GridMultiSelectMode multiSelectMode = GridMultiSelectMode.RowSelect;
        private int checkBoxSelectorColumnWidth = 30;

        public bool MultiSelect { get => multiSelect; set { multiSelect = value; Changed(); } }
        public GridMultiSelectMode MultiSelectMode { get => multiSelectMode; set { multiSelectMode = value; Changed(); } }
        public bool EnableAppearanceFocusedCell { get => enableAppearanceFocusedCell; set { enableAppearanceFocusedCell = value; Changed(); } }
        public bool EnableAppearanceFocusedRow { get => enableAppearanceFocusedRow; set { enableAppearanceFocusedRow = value; Changed(); } }
        public int CheckBoxSelectorColumnWidth { get => checkBoxSelectorColumnWidth; set { checkBoxSelectorColumnWidth = value; Changed(); } }
    }

    /// <summary>Print settings; the plain printout uses the grid as shown, so they are only kept.</summary>
    public class GridOptionsPrint : GridOptionsBase
    {
        public bool AutoWidth { get; set; } = true;
        public bool UsePrintStyles { get; set; } = true;
        public bool PrintHorzLines { get; set; } = true;
        public bool PrintVertLines { get; set; } = true;
    }

    public class GridOptionsCustomization : GridOptionsBase
    {
        private bool allowSort = true, allowColumnMoving = true;

        public bool AllowSort { get => allowSort; set { allowSort = value; Changed(); } }
        public bool AllowColumnMoving { get => allowColumnMoving; set { allowColumnMoving = value; Changed(); } }
        /// <summary>
        /// AllowFilter and AllowQuickHideColumns only store their values and do not call Changed,
        /// so setting them does not make the view apply its settings again. In DevExpress, turning
        /// AllowFilter off removes the filter buttons from the column headers.
        /// </summary>
        public bool AllowFilter { get; set; } = true;
        public bool AllowQuickHideColumns { get; set; } = true;
    }

    public class GridOptionsEditForm : GridOptionsBase
    {
        public int PopupEditFormWidth { get; set; } = 600;
    }

    public class GridOptionsNavigation : GridOptionsBase
    {
        public bool EnterMoveNextColumn { get; set; }
    }

    /// <summary>The screen appearances of a grid view.</summary>
    public class GridViewAppearances
    {
        internal GridViewAppearances(Action changed)
        {
            // Only these four appearances exist and report changes to the view. The DevExpress
            // GridView has many more, such as FocusedRow, GroupPanel and FooterPanel.
            foreach (AppearanceObject a in new[] { Row, HeaderPanel, EvenRow, OddRow }) a.Changed += (s, e) => changed?.Invoke();
        }

        public AppearanceObject Row { get; } = new AppearanceObject();
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
        public AppearanceObject EvenRow { get; } = new AppearanceObject();
        public AppearanceObject OddRow { get; } = new AppearanceObject();
    }

    /// <summary>The appearances used when the grid is printed or exported.</summary>
    public class GridViewPrintAppearances
    {
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
        public AppearanceObject Row { get; } = new AppearanceObject();
    }
}
