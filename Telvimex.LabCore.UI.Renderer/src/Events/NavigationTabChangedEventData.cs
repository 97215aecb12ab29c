namespace Telvimex.LabCore.UI.Renderer.Events
{
    /// <summary>
    /// Provides the selected tab.
    /// </summary>
    public class NavigationTabChangedEventData
    {
        /// <summary>
        /// Gets or sets the selected tab.
        /// </summary>
        public object SelectedTab
        {
            // Untyped, so any tab object or null can be carried, and readers must cast.
            get; set;
        }
    }
}
