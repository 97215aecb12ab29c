/*
 * Produces the text shown for a favorite: the target is turned into a navigation request, the
 * navigation service is asked for display info, and that info's full display text is returned.
 */
using System.Linq.Expressions;

namespace Telvimex.LabCore.UI.Renderer.Favorites
{
    using UI.Navigation;

    public class FavoriteLocalizationService : IFavoriteLocalizationService
    {
        private readonly INavigationService navigationService;
        private readonly IFavoriteNavigationRequestFactory favoriteNavigationRequestFactory;

        public FavoriteLocalizationService(INavigationService navigationService, IFavoriteNavigationRequestFactory favoriteNavigationRequestFactory)
        {
            Guard.ArgumentIsNotNull(navigationService, () => navigationService);
            Guard.ArgumentIsNotNull(favoriteNavigationRequestFactory, () => favoriteNavigationRequestFactory);

            this.navigationService = navigationService;
            this.favoriteNavigationRequestFactory = favoriteNavigationRequestFactory;
        }

        public string GetDisplayText(FavoriteTarget target)
        {
            Guard.ArgumentIsNotNull(target, () => target);

            // When the navigation service returns null for the request, a fallback info object is
            // built with the page-not-available resource text, so the method still returns text
            // instead of failing.
            INavigationDisplayInfo navigationDisplayInfo = (navigationService.GetNavigationDisplayInfo(favoriteNavigationRequestFactory.CreateRequest(target)) ?? new NavigationDisplayInfo() { ResourceDisplayText = UI.Controls.Resources.PageNotAvailable });
            return navigationDisplayInfo.FullDisplayText;
        }
    }
}
