namespace Telvimex.LabCore.UI.Renderer.ViewModelPeers
{
    using System.ComponentModel;

    using Telvimex.LabCore.Tracing;
    using Telvimex.LabCore.UI.Navigation;
    using Telvimex.LabCore.UI.Renderer.Favorites;
    using Telvimex.LabCore.UI.Renderer.PanelManagement;
    using Telvimex.LabCore.UI.Renderer.ViewModels;
    using Telvimex.LabCore.UI.ViewModelInteraction;

    /// <summary>
    /// A view model peer that is binding to a panel and provides
    /// the functionality of the IViewModelWithFavoriteSupport 
    /// interface.
    /// </summary>
    public class FavoriteViewModelPeer : ObservableViewModelBehaviorPeerBase, IViewModelWithFavoriteSupport, IPanelHosted, IPresentationDataAware
    {
        #region Fields

        /// <summary>
        /// The view model of the filter presentation.
        /// </summary>
        private INotifyPropertyChanged filterViewModel;

        #endregion

        #region Implementation of IViewModelWithFavoriteSupport
        
        /// <summary>
        /// Gets an object that defines how the view model instances
        /// of this class can be saved as a favorite. 
        /// </summary>
        public IFavoriteContext FavoriteContext 
        { 
            get
            {
                // The filter view model is looked up again on every read, so the returned context
                // follows the current presentation data.
                EnsureFilterViewModel();

                // A filter takes priority, so a favourite stores the chosen filter when one exists
                // and otherwise falls back to the view model's own change notifications.
                if (this.filterViewModel != null)
                {
                    return new FilterFavoriteContext(this, this.filterViewModel)
                    {
                        AllowCreatingFavorite = true,
                    };
                }

                var notifyPropertyChanged = ViewModel as INotifyPropertyChanged;
                if (notifyPropertyChanged != null)
                {
                    return new FavoriteContext(this, notifyPropertyChanged)
                    {
                        AllowCreatingFavorite = true,
                    };
                }

                // Even a view model without change notification can still be saved as a favourite,
                // just without anything being observed.
                return new FavoriteContext(this) 
                { 
                    AllowCreatingFavorite = true
                };
            }
        }

        private void EnsureFilterViewModel()
        {
            // Without presentation data any earlier filter is forgotten, so a stale filter is
            // never used for a favourite.
            if (this.PresentationData != null)
            {
                this.filterViewModel = null;
                this.PresentationData.Invoke<IFilterViewModel>(ExtractFilterViewModel);
            }
            else
            {
                this.filterViewModel = null;
            }
        }

        #endregion

        #region Implementation of IPanelHosted

        /// <summary>
        /// Gets or sets the environment of the panel.
        /// </summary>
        /// <value>The panel.</value>
        public IPanelEnvironment Panel { get; set; }
        
        #endregion
        
        #region Implementation of IPresentationDataAware

        public IPresentationData PresentationData { get; set; }

        #endregion

        private void ExtractFilterViewModel(IFilterViewModel candidateViewModel)
        {
            // Only the first component is kept; later ones are reported with a warning and
            // ignored.
            if (this.filterViewModel == null)
            {
                // A filter view model that does not raise property changes ends up as null here,
                // and the plain favourite context is used instead.
                this.filterViewModel = candidateViewModel as INotifyPropertyChanged;
                return;
            }

            Tracer.Create<FavoriteViewModelPeer>().Warning("More than one component is implementing IFilterViewModel.");
        }
    }
}
