namespace Telvimex.LabCore.UI.Renderer.PanelManagement
{
    using System.Windows;

    /// <summary>
    /// Represents the settings that we can store per panel slot.
    /// </summary>
    public class PanelSlotSettings
    {
        /// <summary>
        /// Gets the visibility.
        /// </summary>
        public PanelSlotVisibility Visibility
        {
            get;
            // Only this assembly may change visibility. Outside callers can read it but not set
            // it.
            internal set;
        }

        /// <summary>
        /// Gets or sets the suggested width of this panel slot.
        /// </summary>
        public GridLength? SuggestedWidth
        {
            // Null means no width is suggested for this slot.
            get;
            set;
        }
    }
}
