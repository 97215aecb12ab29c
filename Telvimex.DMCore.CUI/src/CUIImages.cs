namespace Telvimex.DMCore.CUI
{
    /// <summary>
    /// Defines a set of identifier for the application images.
    /// </summary>
    public static class CUIImages
    {
        /// <summary>
        /// The black "Add" symbol.
        /// </summary>
        public const string Add = "Add";
        /// <summary>
        /// The white "Add" symbol.
        /// </summary>
        public const string AddWhite = "AddWhite";

        /// <summary>
        /// The black alarm symbol (bell icon).
        /// </summary>
        public const string Alarm = "Alarm";
        /// <summary>
        /// The white alarm symbol (bell icon).
        /// </summary>
        public const string AlarmWhite = "AlarmWhite";

        /// <summary>
        /// The black "Back" symbol.
        /// </summary>
        public const string Back = "Back";
        /// <summary>
        /// The white "Back" symbol.
        /// </summary>
        public const string BackWhite = "BackWhite";

        /// <summary>
        /// The black "Calcel" symbol (letter X).
        /// </summary>
        public const string Cancel = "Cancel";
        /// <summary>
        /// The white "Calcel" symbol (letter X).
        /// </summary>
        public const string CancelWhite = "CancelWhite";

        /// <summary>
        /// The black "ColumnLeft" symbol (left arrow with bar).
        /// </summary>
        public const string ColumnLeft = "ColumnLeft";
        /// <summary>
        /// The white "ColumnLeft" symbol (left arrow with bar).
        /// </summary>
        public const string ColumnLeftWhite = "ColumnLeftWhite";

        /// <summary>
        /// The black "ColumnRight" symbol (right arrow with bar).
        /// </summary>
        public const string ColumnRight = "ColumnRight";
        /// <summary>
        /// The white "ColumnRight" symbol (right arrow with bar).
        /// </summary>
        public const string ColumnRightWhite = "ColumnRightWhite";

        /// <summary>
        /// The black "Delete" symbol (bin).
        /// </summary>
        public const string Delete = "Delete";
        /// <summary>
        /// The white "Delete" symbol (bin).
        /// </summary>
        public const string DeleteWhite = "DeleteWhite";

        /// <summary>
        /// The black "Detail" symbol (closed window).
        /// </summary>
        public const string Detail = "Detail";
        /// <summary>
        /// The white "Detail" symbol (closed window).
        /// </summary>
        public const string DetailWhite = "DetailWhite";

        /// <summary>
        /// The black "Edit" symbol (paper and pencil).
        /// </summary>
        public const string Edit = "Edit";
        /// <summary>
        /// The white "Edit" symbol (paper and pencil).
        /// </summary>
        public const string EditWhite = "EditWhite";

        /// <summary>
        /// The black "Enter" symbol (Enter sign closing a box).
        /// </summary>
        public const string Enter = "Enter";
        /// <summary>
        /// The white "Enter" symbol (Enter sign closing a box).
        /// </summary>
        public const string EnterWhite = "EnterWhite";

        /// <summary>
        /// The black "Exit" symbol (pointified box with arrow).
        /// </summary>
        public const string Exit = "Exit";
        /// <summary>
        /// The white "Exit" symbol (pointified box with arrow).
        /// </summary>
        public const string ExitWhite = "ExitWhite";

        /// <summary>
        /// The black "Export" symbol (page with down arrow).
        /// </summary>
        public const string Export = "Export";
        /// <summary>
        /// The white "Export" symbol (page with down arrow).
        /// </summary>
        public const string ExportWhite = "ExportWhite";

        /// <summary>
        /// The black "Filter" symbol (funnel).
        /// </summary>
        public const string Filter = "Filter";
        /// <summary>
        /// The white "Filter" symbol (funnel).
        /// </summary>
        public const string FilterWhite = "FilterWhite";

        /// <summary>
        /// The black "Find" symbol (lens).
        /// </summary>
        public const string Find = "Find";
        /// <summary>
        /// The white "Find" symbol (lens).
        /// </summary>
        public const string FindWhite = "FindWhite";

        /// <summary>
        /// The black "Forward" symbol (>>).
        /// </summary>
        public const string Forward = "Forward";
        /// <summary>
        /// The white "Forward" symbol (>>).
        /// </summary>
        public const string ForwardWhite = "ForwardWhite";

        /// <summary>
        /// The black "Help" symbol.
        /// </summary>
        public const string Help = "Help";
        /// <summary>
        /// The white "Help" symbol.
        /// </summary>
        public const string HelpWhite = "HelpWhite";

        /// <summary>
        /// The black "Home" symbol.
        /// </summary>
        public const string Home = "Home";
        /// <summary>
        /// The white "Home" symbol.
        /// </summary>
        public const string HomeWhite = "HomeWhite";

        /// <summary>
        /// The black "Import" symbol (page with arrow down).
        /// </summary>
        public const string Import = "Import";
        /// <summary>
        /// The white "Import" symbol (page with arrow down).
        /// </summary>
        public const string ImportWhite = "ImportWhite";

        /// <summary>
        /// The black "Info" symbol.
        /// </summary>
        public const string Info = "Info";
        /// <summary>
        /// The white "Info" symbol.
        /// </summary>
        public const string InfoWhite = "InfoWhite";

        /// <summary>
        /// The black "LineDown" symbol (down arrow).
        /// </summary>
        public const string LineDown = "LineDown";
        /// <summary>
        /// The white "LineDown" symbol (down arrow).
        /// </summary>
        public const string LineDownWhite = "LineDownWhite";

        /// <summary>
        /// The black "LineUp" symbol (up arrow).
        /// </summary>
        public const string LineUp = "LineUp";
        /// <summary>
        /// The white "LineUp" symbol (up arrow).
        /// </summary>
        public const string LineUpWhite = "LineUpWhite";
        
        /// <summary>
        /// The black "Lock" symbol (closed lock).
        /// </summary>
        public const string Lock = "Lock";
        /// <summary>
        /// The white "Lock" symbol (closed lock).
        /// </summary>
        public const string LockWhite = "LockWhite";

        /// <summary>
        /// The black "Lock2" symbol (open lock).
        /// </summary>
        public const string Lock2 = "Lock2";
        /// <summary>
        /// The white "Lock2" symbol (open lock).
        /// </summary>
        public const string Lock2White = "Lock2White";

        /// <summary>
        /// The black "Maintenance" symbol (wrench).
        /// </summary>
        public const string Maintenance = "Maintenance";
        /// <summary>
        /// The white "Maintenance" symbol (wrench).
        /// </summary>
        public const string MaintenanceWhite = "MaintenanceWhite";
        
        /// <summary>
        /// The black "Memopad" symbol (page with pen).
        /// </summary>
        public const string Memopad = "Memopad";
        /// <summary>
        /// The white "Memopad" symbol (page with pen).
        /// </summary>
        public const string MemopadWhite = "MemopadWhite";

        /// <summary>
        /// The black "New" symbol (page with star).
        /// </summary>
        public const string New = "New";
        /// <summary>
        /// The white "New" symbol (page with star).
        /// </summary>
        public const string NewWhite = "NewWhite";

        /// <summary>
        /// The black "No" symbol (letter X in crcle).
        /// </summary>
        public const string No = "No";
        /// <summary>
        /// The white "No" symbol (letter X in crcle).
        /// </summary>
        public const string NoWhite = "NoWhite";

        /// <summary>
        /// The black "Ok" symbol (check sign).
        /// </summary>
        public const string Ok = "Ok";
        /// <summary>
        /// The white "Ok" symbol (check sign).
        /// </summary>
        public const string OkWhite = "OkWhite";

        /// <summary>
        /// The black "OnOff" symbol (close Nr. Eight).
        /// </summary>
        public const string OnOff = "OnOff";
        /// <summary>
        /// The white "OnOff" symbol (close Nr. Eight).
        /// </summary>
        public const string OnOffWhite = "OnOffWhite";

        /// <summary>
        /// The black "Open" symbol (closed window with arrow).
        /// </summary>
        public const string Open = "Open";
        /// <summary>
        /// The white "Open" symbol (closed window with arrow).
        /// </summary>
        public const string OpenWhite = "OpenWhite";

        /// <summary>
        /// The black "OperationEnd" symbol (stop sign triggering infinite item).
        /// </summary>
        public const string OperationEnd = "OperationEnd";
        /// <summary>
        /// The white "OperationEnd" symbol (stop sign triggering infinite item).
        /// </summary>
        public const string OperationEndWhite = "OperationEndWhite";

        /// <summary>
        /// The black "OperationPause" symbol (two bars).
        /// </summary>
        public const string OperationPause = "OperationPause";
        /// <summary>
        /// The white "OperationPause" symbol (two bars).
        /// </summary>
        public const string OperationPauseWhite = "OperationPauseWhite";
        
        /// <summary>
        /// The black "OperationStart" symbol ("forware" sign trggering infinite item).
        /// </summary>
        public const string OperationStart = "OperationStart";
        /// <summary>
        /// The white "OperationStart" symbol ("forware" sign trggering infinite item).
        /// </summary>
        public const string OperationStartWhite = "OperationStartWhite";

        /// <summary>
        /// The black "Overview" symbol.
        /// </summary>
        public const string Overview = "Overview";
        /// <summary>
        /// The white "Overview" symbol.
        /// </summary>
        public const string OverviewWhite = "OverviewWhite";

        /// <summary>
        /// The black "PageDown" symbol (down arrow, triple line).
        /// </summary>
        public const string PageDown = "PageDown";
        /// <summary>
        /// The white "PageDown" symbol (down arrow, triple line).
        /// </summary>
        public const string PageDownWhite = "PageDownWhite";

        /// <summary>
        /// The black "PageUp" symbol (up arrow, triple line).
        /// </summary>
        public const string PageUp = "PageUp";
        /// <summary>
        /// The white "PageUp" symbol (up arrow, triple line).
        /// </summary>
        public const string PageUpWhite = "PageUpWhite";

        /// <summary>
        /// The black "Print" symbol (deceseased memmory phone).
        /// </summary>
        public const string Print = "Print";
        /// <summary>
        /// The white "Print" symbol (deceseased memmory phone).
        /// </summary>
        public const string PrintWhite = "PrintWhite";

        /// <summary>
        /// The black "Refresh" symbol (two arrows in loop).
        /// </summary>
        public const string Refresh = "Refresh";
        /// <summary>
        /// The white "Refresh" symbol (two arrows in loop).
        /// </summary>
        public const string RefreshWhite = "RefreshWhite";

        /// <summary>
        /// The black "Reopen" symbol (two arrows in loop: counter clock wise).
        /// </summary>
        public const string Reopen = "Reopen";
        /// <summary>
        /// The white "Reopen" symbol (two arrows in loop: counter clock wise).
        /// </summary>
        public const string ReopenWhite = "ReopenWhite";

        /// <summary>
        /// The black "Save" symbol (deceseased memmory phone x4).
        /// </summary>
        public const string Save = "Save";
        /// <summary>
        /// The white "Save" symbol (deceseased memmory phone x4).
        /// </summary>
        public const string SaveWhite = "SaveWhite";

        /// <summary>
        /// The black "Standby" symbol (single bar in a circle).
        /// </summary>
        public const string Standby = "Standby";
        /// <summary>
        /// The white "Standby" symbol (single bar in a circle).
        /// </summary>
        public const string StandbyWhite = "StandbyWhite";
        
        /// <summary>
        /// The black "Start" symbol ("forward" sign triggering a single event, no looping).
        /// </summary>
        public const string Start = "Start";
        /// <summary>
        /// The white "Start" symbol ("forward" sign triggering a single event, no looping).
        /// </summary>
        public const string StartWhite = "StartWhite";
        
        /// <summary>
        /// The black "Stop" symbol (black box determining stoping a single event).
        /// </summary>
        public const string Stop = "Stop";
        /// <summary>
        /// The white "Stop" symbol (black box determining stoping a single event).
        /// </summary>
        public const string StopWhite = "StopWhite";

        /// <summary>
        /// The black "ToBottom" symbol (down arrow with bar).
        /// </summary>
        public const string ToBottom = "ToBottom";
        /// <summary>
        /// The white "ToBottom" symbol (down arrow with bar).
        /// </summary>
        public const string ToBottomWhite = "ToBottomWhite";

        /// <summary>
        /// The black "ToLeft" symbol (left arrow with bar).
        /// </summary>
        public const string ToLeft = "ToLeft";
        /// <summary>
        /// The white "ToLeft" symbol (left arrow with bar).
        /// </summary>
        public const string ToLeftWhite = "ToLeftWhite";

        /// <summary>
        /// The black "ToRight" symbol (right arrow with bar).
        /// </summary>
        public const string ToRight = "ToRight";
        /// <summary>
        /// The white "ToRight" symbol (right arrow with bar).
        /// </summary>
        public const string ToRightWhite = "ToRightWhite";

        /// <summary>
        /// The black "ToTop" symbol (up arrow with bar).
        /// </summary>
        public const string ToTop = "ToTop";
        /// <summary>
        /// The white "ToTop" symbol (up arrow with bar).
        /// </summary>
        public const string ToTopWhite = "ToTopWhite";
        
        /// <summary>
        /// The black "Undo" symbol (turned back arrow).
        /// </summary>
        public const string Undo = "Undo";
        /// <summary>
        /// The white "Undo" symbol (turned back arrow).
        /// </summary>
        public const string UndoWhite = "UndoWhite";

        /// <summary>
        /// The black "WebSupport" symbol (web ball with hand).
        /// </summary>
        public const string WebSupport = "WebSupport";
        /// <summary>
        /// The white "WebSupport" symbol (web ball with hand).
        /// </summary>
        public const string WebSupportWhite = "WebSupportWhite";

        /// <summary>
        /// The black "Yes" symbol.
        /// </summary>
        public const string Yes = "Yes";
        /// <summary>
        /// The white "Yes" symbol.
        /// </summary>
        public const string YesWhite = "YesWhite";

        /// <summary>
        /// Internal, so only this assembly sees this key, and it is not among the public image
        /// pairs. Each public image comes as a black key and a key with the suffix "White". The
        /// public keys are compile-time constants copied into callers, so changing a value needs
        /// those assemblies rebuilt.
        /// </summary>
        internal const string None = "None";
    }
}
