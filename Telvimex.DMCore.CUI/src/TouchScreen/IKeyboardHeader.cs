namespace Telvimex.DMCore.CUI.TouchScreen
{
    /// <summary>
    /// The header of a keyboard showing the name and the contents of the keybox.
    /// </summary>
    public interface IKeyboardHeader
    {
        /// <summary>
        /// Gets or sets the name of the keybox as displayed to the user.
        /// </summary>
        string Label { get; set; }

        /// <summary>
        /// Gets or sets the current contents of the keybox.
        /// </summary>
        string Text { get; set; }

        /// <summary>
        /// Gets or sets whether the keybox hides its contents.
        /// </summary>
        bool PasswordMode { get; set; }
    }
}
