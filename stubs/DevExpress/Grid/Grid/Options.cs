// Stand-in for the DevExpress.XtraGrid view and column options, written for this project.
using DevExpress.Utils;

namespace DevExpress.XtraGrid.Views.Base
{
    public class ViewBaseOptions
    {
    }

    public class ColumnViewOptionsBehavior : ViewBaseOptions
    {
        public ColumnViewOptionsBehavior() { Editable = true; AutoPopulateColumns = true; AllowDeleteRows = DefaultBoolean.Default; AllowAddRows = DefaultBoolean.Default; }
        public bool Editable { get; set; }
        public bool ReadOnly { get; set; }
        public EditorShowMode EditorShowMode { get; set; }
        public bool AutoPopulateColumns { get; set; }
        public bool AutoSelectAllInEditor { get; set; }
        public bool AutoUpdateTotalSummary { get; set; }
        public DefaultBoolean AllowDeleteRows { get; set; }
        public DefaultBoolean AllowAddRows { get; set; }
    }

    public class ColumnViewOptionsSelection : ViewBaseOptions
    {
        public ColumnViewOptionsSelection() { EnableAppearanceFocusedRow = true; EnableAppearanceFocusedCell = true; }
        public bool MultiSelect { get; set; }
        public bool EnableAppearanceFocusedRow { get; set; }
        public bool EnableAppearanceFocusedCell { get; set; }
        public bool EnableAppearanceHideSelection { get; set; }
    }

    public class ColumnViewOptionsView : ViewBaseOptions
    {
    }

    public class ColumnViewOptionsFilter : ViewBaseOptions
    {
        public ColumnViewOptionsFilter() { AllowFilterEditor = true; AllowMRUFilterList = true; AllowColumnMRUFilterList = true; }
        public bool AllowFilterEditor { get; set; }
        public bool AllowMRUFilterList { get; set; }
        public bool AllowColumnMRUFilterList { get; set; }
    }

    public class OptionsLayoutGrid
    {
        public OptionsLayoutGrid() { StoreAllOptions = false; StoreAppearance = false; }
        public bool StoreAllOptions { get; set; }
        public bool StoreAppearance { get; set; }
        public OptionsColumnLayout Columns { get; } = new OptionsColumnLayout();
    }

    public class OptionsColumnLayout
    {
        public bool StoreAppearance { get; set; }
        public bool StoreAllOptions { get; set; }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    using DevExpress.XtraGrid.Views.Base;

    public enum GridMultiSelectMode { RowSelect, CellSelect }


    [System.Flags]
    public enum ScrollStyleFlags { None = 0, LiveVertScroll = 1, LiveHorzScroll = 2, Default = 3 }

    public enum GridState { Normal, Editing, ColumnDragging, ColumnSizing, ColumnFilterDownPressed, RowSizing, Selection, Scrolling, IncrementalSearch, ColumnButtonPressed, RowDetailSizing, ColumnDown, Disposed }

    public enum DrawFocusRectStyle { None, CellFocus, RowFocus, RowFullFocus }

    public class GridOptionsBehavior : ColumnViewOptionsBehavior
    {
        public bool CopyToClipboardWithColumnHeaders { get; set; } = true;
    }

    public class GridOptionsSelection : ColumnViewOptionsSelection
    {
        public GridMultiSelectMode MultiSelectMode { get; set; }
        public bool UseIndicatorForSelection { get; set; } = true;
    }

    public class GridOptionsView : ColumnViewOptionsView
    {
        public GridOptionsView()
        {
            ShowGroupPanel = true; ShowIndicator = true; ColumnAutoWidth = true; ShowColumnHeaders = true;
            ShowHorzLines = true; ShowVertLines = true; ShowGroupExpandCollapseButtons = true; ShowDetailButtons = true;
        }

        public bool ShowGroupPanel { get; set; }
        public bool ShowIndicator { get; set; }
        public bool ColumnAutoWidth { get; set; }
        public bool ShowColumnHeaders { get; set; }
        public bool EnableAppearanceEvenRow { get; set; }
        public bool EnableAppearanceOddRow { get; set; }
        public bool RowAutoHeight { get; set; }
        public bool ShowHorzLines { get; set; }
        public bool ShowVertLines { get; set; }
        public bool ShowFooter { get; set; }
        public bool ShowGroupExpandCollapseButtons { get; set; }
        public bool ShowDetailButtons { get; set; }
        public bool ShowPreview { get; set; }
        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }
        public DrawFocusRectStyle FocusRectStyle { get; set; } = DrawFocusRectStyle.CellFocus;
    }

    public class GridOptionsCustomization : ViewBaseOptions
    {
        public GridOptionsCustomization()
        {
            AllowColumnMoving = AllowSort = AllowFilter = AllowGroup = AllowColumnResizing = AllowQuickHideColumns = true;
        }

        public bool AllowColumnMoving { get; set; }
        public bool AllowSort { get; set; }
        public bool AllowFilter { get; set; }
        public bool AllowGroup { get; set; }
        public bool AllowColumnResizing { get; set; }
        public bool AllowQuickHideColumns { get; set; }
    }

    public class GridOptionsMenu : ViewBaseOptions
    {
        public GridOptionsMenu() { EnableColumnMenu = true; EnableGroupPanelMenu = true; EnableFooterMenu = true; ShowGroupSortSummaryItems = true; }
        public bool EnableColumnMenu { get; set; }
        public bool EnableGroupPanelMenu { get; set; }
        public bool EnableFooterMenu { get; set; }
        public bool ShowGroupSortSummaryItems { get; set; }
    }

    public class GridOptionsPrint : ViewBaseOptions
    {
        public GridOptionsPrint() { PrintHeader = true; AutoWidth = true; }
        public bool PrintHeader { get; set; }
        public bool PrintSelectedRowsOnly { get; set; }
        public bool AutoWidth { get; set; }
        public bool EnableAppearanceEvenRow { get; set; }
    }

    public class GridOptionsFilter : ColumnViewOptionsFilter
    {
    }

    public class GridOptionsDetail : ViewBaseOptions
    {
        public GridOptionsDetail() { EnableMasterViewMode = true; ShowDetailTabs = true; }
        public bool EnableMasterViewMode { get; set; }
        public bool ShowDetailTabs { get; set; }
        public bool SmartDetailExpand { get; set; }
    }

    public class GridOptionsNavigation : ViewBaseOptions
    {
                public bool UseTabKey { get; set; } = true;
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn
    {
        public OptionsColumn()
        {
            AllowEdit = AllowFocus = AllowMove = AllowSize = ShowInCustomizationForm = ShowCaption = AllowShowHide = true;
            AllowSort = AllowGroup = AllowMerge = DefaultBoolean.Default;
        }

        public bool AllowEdit { get; set; }
        public bool AllowFocus { get; set; }
        public bool ReadOnly { get; set; }
        public bool FixedWidth { get; set; }
        public bool AllowMove { get; set; }
        public bool AllowSize { get; set; }
        public bool ShowInCustomizationForm { get; set; }
        public bool ShowCaption { get; set; }
        public bool AllowShowHide { get; set; }
        public bool TabStop { get; set; } = true;
        public DefaultBoolean AllowSort { get; set; }
        public DefaultBoolean AllowGroup { get; set; }
        public DefaultBoolean AllowMerge { get; set; }
    }

    public class OptionsColumnFilter
    {
        public OptionsColumnFilter() { AllowFilter = true; AllowAutoFilter = true; }
        public bool AllowFilter { get; set; }
        public bool AllowAutoFilter { get; set; }
    }
}
