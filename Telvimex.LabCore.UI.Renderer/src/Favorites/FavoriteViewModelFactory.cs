/*
 * Builds FavoriteViewModel instances that share the localization service and request factory it
 * was given, either over a new empty model or over a supplied one.
 */
using Telvimex.LabCore.UI.Renderer.Favorites;

namespace Telvimex.LabCore.UI.Renderer.Favorites
{
    public class FavoriteViewModelFactory : IFavoriteViewModelFactory
    {
        private readonly IFavoriteLocalizationService localizationService;
        private readonly IFavoriteNavigationRequestFactory requestFactory;

        /// <summary>
        /// Constructor
        /// </summary>
        public FavoriteViewModelFactory(IFavoriteLocalizationService localizationService, IFavoriteNavigationRequestFactory requestFactory)
        {
            Guard.ArgumentIsNotNull(localizationService, () => localizationService);
            Guard.ArgumentIsNotNull(requestFactory, () => requestFactory);

            this.localizationService = localizationService;
            this.requestFactory = requestFactory;
        }

        /// <summary>
        /// Creates favorite viewmodel instance
        /// </summary>
        public FavoriteViewModel Create()
        {
            // Uses the view model constructor that creates a new FavoriteModel.
            return new FavoriteViewModel(localizationService, requestFactory);
        }

        /// <summary>
        /// Creates favorite viewmodel instance from existing model
        /// </summary>
        public FavoriteViewModel Create(FavoriteModel model)
        {
            // The model is not checked here; the view model constructor guards it against null and
            // wraps this same instance.
            return new FavoriteViewModel(localizationService, requestFactory, model);
        }
    }
}
