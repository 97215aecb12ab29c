namespace Telvimex.DMCore.CUI
{
    /// <summary>
    /// Defines a set of identifier for the colors of <see cref="CUIGlobalButton"/> controls.
    /// </summary>
    public static class GlobalButtonColorSchemes
    {
        ///<summary>
        /// Color (Color: DarkGray (465046)).
        /// </summary>
        public const string Gray = "GlobalButton.Gray";

        ///<summary>
        /// Color (Color: DarkGreen (2A5B2D)).
        /// </summary>
        public const string Green = "GlobalButton.Green";

        ///<summary>
        /// Color (Color: DarkYellow (534F00)).
        /// </summary>
        public const string Yellow = "GlobalButton.Yellow";

        ///<summary>
        /// Color (Color: DarkRed (590000)).
        /// </summary>
        public const string Red = "GlobalButton.Red";
    }
}
