/*
 * Favorite context for filter panels that blocks creating a favorite while the filter is the
 * built-in custom one. The filter view model comes either from the hosted panel itself or from a
 * separate source object, and the creation check reads its FilterViewId.
 */
using System.Collections.Generic;
using Telvimex.LabCore.Activities;

namespace Telvimex.LabCore.UI.Renderer.Favorites
{
    using PanelManagement;
    using ViewModels;

    public class FilterFavoriteContext : FavoriteContextBase
    {
        private readonly IFilterViewModel filterViewModel;

        public FilterFavoriteContext(IPanelHosted panelHosted) : base(panelHosted)
        {
            // This constructor requires the hosted panel itself to implement IFilterViewModel.
            Guard.ArgumentIsAssignable<IPanelHosted>(typeof(IFilterViewModel), panelHosted, "panelHosted");
            filterViewModel = panelHosted as IFilterViewModel;
        }

        public FilterFavoriteContext(IPanelHosted panelHosted, System.ComponentModel.INotifyPropertyChanged sourceObject)
            : base(panelHosted, sourceObject)
        {
            // Here the source object is checked, and the filter view model is taken from it.
            Guard.ArgumentIsAssignable<System.ComponentModel.INotifyPropertyChanged>(typeof(IFilterViewModel), sourceObject, "sourceObject");
            filterViewModel = sourceObject as IFilterViewModel;
        }

        public override IActivity OnCreatingFavoriteActivity(NavigationBar.IFavoriteTogglingContext favoriteTogglingContext)
        {
            return CreatingFavoriteActivities(favoriteTogglingContext).AsCompositeActivity();
        }

        private IEnumerable<IActivity> CreatingFavoriteActivities(NavigationBar. IFavoriteTogglingContext favoriteTogglingContext)
        {
            // Because this is an iterator, the id is compared when the sequence is enumerated; for
            // any other id the sequence is empty.
            if (filterViewModel.FilterViewId == "cui:filter:builtin:custom")
            {
                yield return favoriteTogglingContext.ShowErrorCalloutActivity(Messages.FilterIsPendingFavoriteCannotBeCreatedCalloutTitle, Messages.FilterIsPendingFavoriteCannotBeCreatedCalloutMessage);
                // Cancel follows the callout so creation stops after the error is shown.
                yield return Activity.Cancel();
            }
        }
    }
}
