namespace Telvimex.DMCore.CUI
{
    /// <summary>
    /// The color coding of the buttons.
    /// </summary>
    public enum ButtonKind
    {
        /// <summary>
        /// Default color (white).
        /// </summary>
        Default = 0,
        /// <summary>
        /// Red (usally for close buttons).
        /// </summary>
        Close = 1,
        /// <summary>
        /// Green (usally for open buttons).
        /// </summary>
        Open = 2,
        /// <summary>
        /// Yellow (to jump to a page in the centralized menu)
        /// </summary>
        Jump = 3,
    }
}
