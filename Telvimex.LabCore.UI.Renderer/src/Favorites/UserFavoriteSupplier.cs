namespace Telvimex.LabCore.UI.Renderer.Favorites
{
    /// <summary>
    /// Represents a factory to create support <see cref="UserFavoritesModel"/>
    /// </summary>
    public class UserFavoriteSupplier : FavoriteSupplier
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UserFavoriteSupplier"/> class.
        /// </summary>
        /// <param name="provider">The provider.</param>
        public UserFavoriteSupplier(IUserSpecificSettingsSupplier<UserFavoritesData> provider)
            : base(provider)
        {
        }
    }
}
