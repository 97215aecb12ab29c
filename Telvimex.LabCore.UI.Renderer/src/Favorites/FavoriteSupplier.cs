/*
 * Adapts a settings supplier of UserFavoritesData into asynchronous, callback-based reading and
 * writing of favorites. Writing converts each favorite model with ToData before BeginSave, and
 * reading converts the stored items back with ToModel. In both directions a supplier failure is
 * wrapped in a FavoritePersistenceException that keeps the supplier's error as its inner
 * exception. Read-only state mirrors the supplier's CanWrite, and IsReadOnlyChanged stays
 * subscribed to the supplier's CanWriteChanged only while it has at least one handler.
 */
namespace Telvimex.LabCore.UI.Renderer.Favorites
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Telvimex.LabCore.Collections;

    public class FavoriteSupplier : IFavoriteSupplier {

        private readonly ISettingsSupplier<UserFavoritesData> provider;

        public FavoriteSupplier(ISettingsSupplier<UserFavoritesData> provider) {
            Guard.ArgumentIsNotNull(provider, () => provider);

            this.provider = provider;
        }

        public void BeginWriteFavorites(UserFavoritesModel favoriteModel, AsyncOperationCallback callback) {
            Guard.ArgumentIsNotNull(favoriteModel, () => favoriteModel);
            // Items are checked here so that no null favorite reaches the ToData conversion below.
            Guard.ArgumentItemsAreNotNull(favoriteModel.Favorites, "favoriteModel.Favorites");
            Guard.ArgumentIsNotNull(callback, () => callback);

            this.provider.BeginSave(new UserFavoritesData { Favorites = favoriteModel.Favorites.Select(s => s.ToData()).ToCollection() }, result => {
                if (result.HasFailed) {
                    callback(new AsyncOperationResult(new FavoritePersistenceException("Favorites could not be saved because the underlying settings supplier returned an unexpected error.", result.Error)));
                    return;
                }
                // On success the callback receives a result built without an error.
                callback(new AsyncOperationResult());
            });
        }

        public void BeginReadFavorites(AsyncQueryCallback<UserFavoritesModel> callback) {
            Guard.ArgumentIsNotNull(callback, () => callback);

            this.provider.BeginLoad(result => {
                if (result.HasSucceeded) {
                    // If the stored data has no Favorites collection, the list stays null and the
                    // model is built from null rather than from an empty list.
                    ICollection<FavoriteModel> list = null;
                    if (result.Data.Favorites != null) {
                        list = result.Data.Favorites.Select(s => s.ToModel()).ToList();
                    }
                    callback(new AsyncQueryResult<UserFavoritesModel>(new UserFavoritesModel(list)));
                    return;
                }
                // On failure the query result carries null data together with the wrapped error.
                callback(new AsyncQueryResult<UserFavoritesModel>(null, new FavoritePersistenceException("Favorites could not be loaded because the underlying settings supplier returned an unexpected error.", result.Error)));
            });
        }

        public bool IsReadOnly {
            get { return !this.provider.CanWrite; }
        }

        private EventHandler isReadOnlyChanged;
        public event EventHandler IsReadOnlyChanged {
            add {
                // The supplier subscription is added only for the first handler, so the supplier
                // references this object only while someone listens.
                if (this.isReadOnlyChanged == null) {
                    this.provider.CanWriteChanged += this.ProviderCanWriteChanged;
                }
                this.isReadOnlyChanged += value;
            }
            remove {
                this.isReadOnlyChanged -= value;
                // Once the last handler is removed, the delegate becomes null and the supplier
                // subscription is dropped again.
                if (this.isReadOnlyChanged == null) {
                    this.provider.CanWriteChanged -= this.ProviderCanWriteChanged;
                }
            }
        }

        private void ProviderCanWriteChanged(object sender, SettingsSupplierEventArgs e) {
            this.OnIsReadOnlyChanged();
        }

        private void OnIsReadOnlyChanged() {
            // The delegate is copied to a local so that a handler removed between the null check
            // and the call cannot leave it null.
            var eventHandler = this.isReadOnlyChanged;

            if (eventHandler != null) {
                eventHandler(this, EventArgs.Empty);
            }
        }
    }
}
