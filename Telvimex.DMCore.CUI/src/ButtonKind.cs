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
        /// <summary>
        /// The names below are the ones the dialogs use for their ordinary buttons; they are drawn
        /// like <see cref="Default"/>.
        /// </summary>
        AcceptButton = Default,
        Action = Default,
        ApplicationButton = Default,
        ButtonNormal = Default,
        CancelOrOk = Default,
        ColoredButton = Default,
        Continue = Default,
        CustomButton = Default,
        DefaultButton = Default,
        Dialog = Default,
        Function = Default,
        Normal = Default,
        Ok = Default,
        OkButton = Default,
        Primary = Default,
        Secondary = Default,
        Standard = Default,
        labelButton = Default,
    }
}
