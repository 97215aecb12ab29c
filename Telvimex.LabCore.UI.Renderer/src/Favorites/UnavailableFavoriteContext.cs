/*
 * Favorite context that never allows creation, has no target, and answers both create and delete
 * with a do-nothing activity; its change event fires only through the internal trigger.
 */
using Telvimex.LabCore.Activities;
using Telvimex.LabCore.UI.Renderer.NavigationBar;

namespace Telvimex.LabCore.UI.Renderer.Favorites
{
    public sealed class UnavailableFavoriteContext : IFavoriteContext
    {
        public bool AllowCreatingFavorite
        {
            get { return false; }
        }

        public FavoriteTarget Target
        {
            get { return null; }
        }

        public event System.EventHandler TargetChanged;

        internal void OnTargetChanged()
        {
            // Copying the handler to a local keeps a concurrent unsubscribe from nulling it
            // between the check and the call.
            System.EventHandler handler = TargetChanged;
            if (handler != null)
                handler(this, System.EventArgs.Empty);
        }

        public IActivity OnCreatingFavoriteActivity(IFavoriteTogglingContext favoriteTogglingContext)
        {
            return Activity.DoNothing();
        }

        public IActivity OnDeletingFavoriteActivity(IFavoriteTogglingContext favoriteTogglingContext)
        {
            return Activity.DoNothing();
        }
    }
}
