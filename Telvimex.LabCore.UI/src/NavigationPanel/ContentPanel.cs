namespace Telvimex.LabCore.UI.NavigationPanel
{
    /// <summary>
    /// The layout of the panels of the work area: the width a panel takes, how many panels stand
    /// side by side at most, and whether the user may move the splitters between them.
    /// </summary>
    public static class ContentPanel
    {
        static ContentPanel()
        {
            Width = 400;
            MaxCount = 3;
        }

        /// <summary>The width of one panel in device independent pixels.</summary>
        public static double Width { get; set; }

        /// <summary>The largest number of panels shown side by side.</summary>
        public static int MaxCount { get; set; }

        /// <summary>Whether the splitters between the panels stay where they are.</summary>
        public static bool IsGridSplitterDisabled { get; set; }
    }
}
