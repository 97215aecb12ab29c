using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Telvimex.LabCore.UI.Renderer.Favorites
{
    /// <summary>
    /// Represents a model to the application user's <see cref="Favorite"/>.
    /// </summary>
    public class UserFavoritesModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UserFavoritesModel"/> class.
        /// </summary>
        /// <param name="favorites">The user's favorites.</param>
        public UserFavoritesModel(ICollection<FavoriteModel> favorites)
        {
            // The given collection is stored as is, not copied; null is accepted.
            this.Favorites = favorites;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UserFavoritesModel"/> class.
        /// </summary>
        public UserFavoritesModel()
        {
            this.Favorites = new Collection<FavoriteModel>();
        }

        /// <summary>
        /// Gets a collection of all available favorites of the user.
        /// </summary>
        public ICollection<FavoriteModel> Favorites { get; private set; }
    }
}
