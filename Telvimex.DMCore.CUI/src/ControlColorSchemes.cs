namespace Telvimex.DMCore.CUI
{
    /// <summary>
    /// Defines a set of identifier for the kinds of controls.
    /// </summary>
    public static class ControlColorSchemes
    {
        #region Identifiers

        ///<summary>
        /// Identifier for backgrounds of forms, panels and related items.
        /// </summary>
        public const string Backgrounds = "Control.Backgrounds";

        ///<summary>
        /// Identifier for elements in a disabled state (fields that allow no input).
        /// </summary>
        public const string DisabledColor = "Control.DisabledColor";

        ///<summary>
        /// Identifier for the color of a tab that is active and enabled.
        /// </summary>
        public const string ActiveTab = "Control.ActiveTab";

        ///<summary>
        /// Identifier for coloring the first level of background groups (DarkBlue).
        /// </summary>
        public const string GroupLevel1 = "Control.GroupLevel1";

        ///<summary>
        /// Identifier for coloring the second level of background groups (MidBlue).
        /// </summary>
        public const string GroupLevel2 = "Control.GroupLevel2";

        ///<summary>
        /// Identifier for coloring the third level of background groups (Gray (D4D0C8)).
        /// </summary>
        public const string GroupLevel3 = "Control.GroupLevel3";

        ///<summary>
        /// Identifier for coloring activatable elements of controls (CBD1E0).
        /// </summary>
        public const string ActivatableElement = "Control.ActivatableElement";

        ///<summary>
        /// Identifier for coloring selected elements of controls in panels (CBD1E0).
        /// </summary>
        public const string SelectionColor = "Control.SelectionColor";

        ///<summary>
        /// Identifier for coloring fonts (BLACK).
        /// </summary>
        public const string StatusFontColor = "Control.StatusFontColor";

        ///<summary>
        /// Identifier for coloring the color of tabs currently inactive (DarkBlue, ColorButton).
        /// </summary>
        public const string UnselectedTab = "Control.UnselectedTab";

        ///<summary>
        /// Border grey for controls (B0B0B0).
        /// </summary>
        public const string BorderGray = "Control.BorderGray";

        #endregion
    }
}
