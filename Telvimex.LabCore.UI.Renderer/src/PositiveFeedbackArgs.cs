namespace Telvimex.LabCore.UI.Renderer
{
    /// <summary>
    /// Class representing a positive feedback.
    /// </summary>
    public class PositiveFeedbackArgs
    {
        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        /// <value>
        /// The text.
        /// </value>
        public string Text { get; set; }

        /// <summary>
        /// Gets or sets the additional text.
        /// </summary>
        /// <value>
        /// The additional text.
        /// </value>
        public string AdditionalText { get; set; }

        /// <summary>
        /// Gets or sets the message identifier.
        /// </summary>
        /// <value>The message identifier.</value>
        public string MessageIdentifier { get; set; }
    }

    /// <summary>
    /// Class representing an IsLocked Event Args
    /// </summary>
    public class IsLockedChangedEventArgs : System.EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="IsLockedChangedEventArgs" /> class.
        /// </summary>
        /// <param name="isLocked">if set to <c>true</c> locked.</param>
        public IsLockedChangedEventArgs(bool isLocked)
        {
            // The lock state is fixed at construction and cannot be changed by handlers.
            this.IsLocked = isLocked;
        }

        /// <summary>
        /// Gets a value indicating whether this instance is locked.
        /// </summary>
        public bool IsLocked { get; private set; }
    }
}
