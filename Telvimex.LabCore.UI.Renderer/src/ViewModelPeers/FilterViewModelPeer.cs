namespace Telvimex.LabCore.UI.Renderer.ViewModelPeers
{
    using Telvimex.LabCore.Activities;
    using Telvimex.LabCore.UI.Modeling;
    using Telvimex.LabCore.UI.Navigation.Controllers;
    using Telvimex.LabCore.UI.Navigation;
    using Telvimex.LabCore.UI.Renderer.PanelManagement;
    using Telvimex.LabCore.UI.Renderer.ViewModels;
    using Telvimex.LabCore.UI.ViewModelInteraction;

    using System.Globalization;
    using System.Linq.Expressions;

    /// <summary>
    /// A view model peer that shares the functionality of the
    /// <see cref="IFilterContext"/> interface.
    /// </summary>
    public class FilterViewModelPeer : ObservableViewModelBehaviorPeerBase, IFilterViewModel, IPanelHosted, INavigationListener, IFilterContext
    {
        #region Fields
        
        /// <summary>
        /// The view id of the filter to use.
        /// </summary>
        private string filterViewId;

        #endregion

        #region Implementation of IFilterContext

        /// <summary>
        /// Gets a value identifying the view of the filter in the filter repository to show.
        /// </summary>
        [Parameter(IncludeInFavorite = true)]
        public string FilterViewId
        {
            get
            {
                return this.filterViewId;
            }

            set
            {
                this.filterViewId = value;
                OnPropertyChanged(() => FilterViewId);
                // Every change of the filter id refreshes the breadcrumb straight away, and a null
                // or empty id clears the extra text.
                UpdateAdditionalHeaderText(LocalizeFilterName(this.filterViewId));
            }
        }
        
        /// <summary>
        /// Updates the additional text in the view model's panel breadcrumb.
        /// </summary>
        /// <param name="text">The concrete text to apply.</param>
        /// <remarks>A custom filter presenter may override this method to implement a different resource access
        /// method.</remarks>
        public virtual void UpdateAdditionalHeaderText(string text)
        {
            // The breadcrumb is optional; without a panel or a breadcrumb the header simply stays
            // unchanged.
            if (this.Panel != null && this.Panel.Breadcrumb != null)
            {
                // The name is shown in parentheses after the header, for example " (Open
                // samples)", and null removes the suffix altogether.
                this.Panel.Breadcrumb.AdditionalHeaderText = !string.IsNullOrEmpty(text)
                    ? string.Format(
                        CultureInfo.InvariantCulture, 
                        " ({0})", 
                        text)
                    : null;
            }
        }

        /// <summary>
        /// Localizes a filter id into a filter name using the resource service.
        /// </summary>
        /// <param name="viewIdOfFilter">The view id of the filter.</param>
        /// <returns>A translated filter name.</returns>
        protected string LocalizeFilterName(string viewIdOfFilter)
        {
            if (this.ViewModel != null)
            {
                // Filter names predefined on the view model's type are taken into account when
                // translating the id.
                var attribute = this.ViewModel.GetType()
                    .GetCustomAttribute<PredefinedFilterViewNamesAttribute>();
                return FilterViewModelBaseHelper.LocalizeFilterName(viewIdOfFilter, attribute);
            }
            return FilterViewModelBaseHelper.LocalizeFilterName(viewIdOfFilter, null);
        }

        #endregion

        #region Implementation of IPanelHosted

        /// <summary>
        /// Gets or sets the environment of the panel.
        /// </summary>
        public IPanelEnvironment Panel { get; set; }

        #endregion

        #region Implementation of INavigationListener

        /// <summary>
        /// Called when this view model has been navigated to.
        /// </summary>
        public void OnNavigatedTo()
        {
            // The breadcrumb is set again on arrival because a filter id set while the panel was
            // not yet attached could not be shown.
            UpdateAdditionalHeaderText(LocalizeFilterName(this.filterViewId));
        }

        /// <summary>
        /// Called when this view model has been navigated away from.
        /// </summary>
        public void OnNavigatedFrom()
        {
        }

        /// <summary>
        /// Called when this view model is about to be navigated to.
        /// </summary>
        public void OnNavigatingTo()
        {
        }

        /// <summary>
        /// Called when this view model's surrounding context has changed.
        /// </summary>
        public void OnSurroundingChanged()
        {
        }

        /// <summary>
        /// Gets an activity that has to run before navigating away from this view model.
        /// </summary>
        /// <returns>An activity doing some work that is related to leaving this view model.</returns>
        public IActivity GetOnNavigatingFromActivity()
        {
            // Leaving this screen needs no work of its own, so an empty activity is returned.
            return Activity.DoNothing();
        }

        #endregion
    }
}
