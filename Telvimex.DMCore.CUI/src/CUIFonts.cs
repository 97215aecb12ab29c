namespace Telvimex.DMCore.CUI
{
    /// <summary>
    /// Defines a set of identifier for the fonts of applications.
    /// </summary>
    public static class CUIFonts
    {
        /// <summary>
        /// By Default: Arial, 9.
        /// </summary>
        public const string Default = "Default";
        /// <summary>
        /// Working area: Arial, 9pt.
        /// </summary>
        public const string WorkingArea = "WorkingArea";
        /// <summary>
        /// Edit fields (e.g. <see cref="CUITextEdit"/>, <see cref="CUIComboBoxEdit"/>, ...): Arial, 10pt.
        /// </summary>
        public const string Edit = "Edit";
        /// <summary>
        /// Header in tabs: Arial, 10pt.
        /// </summary>
        public const string TabHeader = "TabHeader";
        /// <summary>
        /// Sub headers in tabs (for navigation buttons): Arial, 9pt.
        /// </summary>
        public const string SubTabHeader = "SubTabHeader";
        /// <summary>
        /// Buttons: Arial, 12pt.
        /// </summary>
        public const string Button = "Button";
        /// <summary>
        /// GlobalButton: Arial, 12pt.
        /// </summary>
        public const string GlobalButton = "GlobalButton";

        /// <summary>
        /// Internal, so only this assembly sees this key. It has the same string as
        /// CUIButtonSizes.None and CUIImages.None, but each class defines its own.
        /// </summary>
        internal const string None = "None";
    }
}
