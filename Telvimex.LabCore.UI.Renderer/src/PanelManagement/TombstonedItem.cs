namespace Telvimex.LabCore.UI.Renderer.PanelManagement
{
    using Telvimex.LabCore.UI.Navigation;

    /// <summary>
    /// Represents an item that we have tombstoned in this navigation service.
    /// </summary>
    internal class TombstonedItem
    {
        /// <summary>
        /// Inialise a new instance of the <see cref="TombstonedItem"/> class.
        /// </summary>
        /// <param name="presentationData">The presentation data.</param>
        /// <param name="navigationData">The navigation data.</param>
        public TombstonedItem(IPresentationData presentationData, NavigationData navigationData)
        {
            // Both values are required, so a tombstoned item always holds presentation and
            // navigation data together for later restore.
            Guard.ArgumentIsNotNull(presentationData, () => presentationData);
            Guard.ArgumentIsNotNull(navigationData, () => navigationData);

            // The setters are private, so these references are fixed after construction and the
            // item does not change.
            this.PresentationData = presentationData;
            this.NavigationData = navigationData;
        }

        /// <summary>
        /// Gets the presenation data for the item.
        /// </summary>
        public IPresentationData PresentationData
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the navigation data for the item.
        /// </summary>
        public NavigationData NavigationData
        {
            get;
            private set;
        }
    }
}
