namespace Telvimex.LabCore.UI.Controls.Controls.VirtualKeyboard.Models
{
    /// <summary>
    ///     Stores information about the the label of a given key.
    /// </summary>
    public sealed class LabelState
    {
        /// <summary>
        ///     Creates a new instance of the <see cref="LabelState" /> class.
        /// </summary>
        public LabelState(bool isActive, bool isDown)
        {
            // Both values are fixed at construction. The instance is immutable, so a state change
            // needs a new LabelState.
            IsActive = isActive;
            IsDown = isDown;
        }
        
        /// <summary>
        ///     States whether all preconditions on the label are met.
        /// </summary>
        public bool IsActive { get; private set; }
        
        /// <summary>
        ///     States whether the physical key or button, associated with the label,
        ///     is currently pressed down.
        /// </summary>
        public bool IsDown { get; private set; }
    }
}
