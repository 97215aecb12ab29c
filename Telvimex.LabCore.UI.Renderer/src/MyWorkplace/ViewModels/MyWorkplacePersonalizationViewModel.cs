/*
 * Lets the user reorder and remove favorites on cloned copies, leaving the user's own favorites
 * untouched until a save. Loading splits the clones into visible items, which are exposed in
 * FavoriteItems, and collapsed items that navigation reports as hidden. Item edits and collection
 * changes set HasChanges. Saving writes the visible items in their current order followed by the
 * collapsed ones through an asynchronous callback activity, then disposes on success or shows an
 * error callout on failure. Discarding disposes at once, and disposal unhooks handlers, clears the
 * list and disposes EditingContext.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Telvimex.LabCore.Collections;
using Telvimex.LabCore.ComponentModel;
using Telvimex.LabCore.UI.Renderer.Favorites;

namespace Telvimex.LabCore.UI.Renderer.MyWorkplace.ViewModels
{
    using Telvimex.LabCore.Activities;
    using Telvimex.LabCore.UI.Controls.CalloutService;
    using Telvimex.LabCore.UI.Navigation;
    using Tracing;

    /// <summary>
    /// Provides the view model for the my workplace personalization dialog.
    /// </summary>
    public class MyWorkplacePersonalizationViewModel : ObservableObject, IMyWorkplacePersonalizationViewModel, IDisposable
    {
        #region Fields

        /// <summary>
        /// Target id passed to the callout service so the save-failure callout is anchored to the
        /// save button.
        /// </summary>
        internal const string SaveButtonHotspotId = "SaveButtonHotspotId";

        private readonly IUserFavoritesViewModel userFavoritesViewModel;

        private readonly ICalloutService calloutService;

        private readonly INavigationService navigationService;

        /// <summary>
        /// Favorites hidden from the dialog; kept so that a save writes them back after the visible
        /// items instead of dropping them.
        /// </summary>
        private IEnumerable<FavoriteViewModel> collapsedFavoriteItems;

        private bool disposed;

        private bool hasChanges;

        /// <summary>
        /// Backing field for SelectedItem; the setter compares it by reference, not by equality.
        /// </summary>
        private FavoriteViewModel selectedItem;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="MyWorkplacePersonalizationViewModel" />.
        /// </summary>
        /// <param name="userFavoritesViewModel">The view model representing the favorites of the current user.</param>
        /// <param name="calloutService">The service used for showing the error callout displayed to the user.</param>
        /// <param name="navigationService">The <see cref="INavigationService"/>.</param>
        public MyWorkplacePersonalizationViewModel(IUserFavoritesViewModel userFavoritesViewModel, ICalloutService calloutService, INavigationService navigationService)
        {
            Guard.ArgumentIsNotNull(() => userFavoritesViewModel);
            Guard.ArgumentIsNotNull(() => calloutService);
            Guard.ArgumentIsNotNull(() => navigationService);

            this.userFavoritesViewModel = userFavoritesViewModel;
            this.calloutService = calloutService;
            this.navigationService = navigationService;

            // Runs before any binding exists, so FavoriteItems is already populated when the view
            // first reads it.
            this.LoadUserFavorites();
        }

        private void LoadUserFavorites()
        {
            // Clones so that moves and removals do not touch the source favorites until saved.
            // ToList fixes one set of clone instances, so the visible and collapsed partitions
            // below hold the same objects.
            var allfavorites = userFavoritesViewModel.Favorites.Select(fav => fav.Clone()).ToList();

            FavoriteItems = new ObservableCollection<FavoriteViewModel>(allfavorites.Where(this.IsFavoriteVisible));
            // Only visible items are watched; a property change on any of them marks the dialog
            // dirty.
            this.FavoriteItems.ForEach(i => i.PropertyChanged += this.OnFavoriteItemChanged);

            // Subscribed after the collection is built, so the initial load does not set
            // HasChanges.
            this.FavoriteItems.CollectionChanged += this.OnFavoriteItemsOnCollectionChanged;

            // Except returns distinct elements, so clones that compare equal appear only once
            // among the collapsed items.
            this.collapsedFavoriteItems = allfavorites.Except(FavoriteItems).ToList();
        }

        private bool IsFavoriteVisible(FavoriteViewModel fav)
        {
            var info = this.navigationService.GetNavigationDisplayInfo(fav.Request);
            // A favorite with no display info counts as visible; it is hidden only when info
            // exists and reports IsVisible false.
            return info == null || info.IsVisible;
        }

        #endregion

        #region Public Properties

        /// <inheritdoc/>
        public FavoriteViewModel SelectedItem
        {
            get { return this.selectedItem; }

            set
            {
                // Reassigning the same instance raises no notifications.
                if (!ReferenceEquals(this.selectedItem, value))
                {
                    this.selectedItem = value;

                    // The command getters build a new DelegateCommand on each read, so these
                    // notifications make bindings fetch fresh commands whose CanExecute reflects
                    // the new selection.
                    this.OnPropertyChanged(() => this.MoveUpCommand);
                    this.OnPropertyChanged(() => this.MoveDownCommand);
                    this.OnPropertyChanged(() => this.RemoveCommand);
                    this.OnPropertyChanged(() => this.SelectedItem);
                }
            }
        }

        /// <inheritdoc/>
        public ObservableCollection<FavoriteViewModel> FavoriteItems { get; private set; }

        /// <inheritdoc/>
        public IDisposable EditingContext { get; set; }

        /// <inheritdoc/>
        public bool HasChanges
        {
            get
            {
                return this.hasChanges;
            }

            private set
            {
                if (this.hasChanges != value)
                {
                    this.hasChanges = value;

                    OnPropertyChanged(() => this.HasChanges);
                }
            }
        }

        /// <inheritdoc/>
        public bool IsEditing => true;

        /// <inheritdoc/>
        public IUserFavoritesViewModel UserFavoritesViewModel => this.userFavoritesViewModel;

        /// <inheritdoc/>
        public ICommand MoveUpCommand => new DelegateCommand(() => this.MoveActiveFavorite(-1), () => this.CanMoveUpFavorite);

        /// <inheritdoc/>
        public ICommand MoveDownCommand => new DelegateCommand(() => this.MoveActiveFavorite(1), () => this.CanMoveDownFavorite);

        /// <inheritdoc/>
        public bool CanMoveUpFavorite => this.SelectedItem != null && !ReferenceEquals(this.SelectedItem, this.FavoriteItems.FirstOrDefault());

        /// <inheritdoc/>
        public bool CanMoveDownFavorite => this.SelectedItem != null && !ReferenceEquals(this.SelectedItem, this.FavoriteItems.LastOrDefault());

        /// <inheritdoc/>
        public ICommand RemoveCommand => new DelegateCommand(this.RemoveFavorite, () => this.CanRemoveFavorite);

        /// <inheritdoc/>
        public bool CanRemoveFavorite => this.SelectedItem != null;

        /// <inheritdoc/>
        public ICommand SaveCommand
            => new ActivityCommand(
                () => OnSaveActivities(),
                CompleteAction);

        /// <inheritdoc/>
        public ICommand DiscardCommand
             => new ActivityCommand(
                () => OnDiscardActivities(),
                CompleteAction);

        #endregion

        #region Public Methods


        /// <summary>
        /// Called when executing <see cref="DiscardCommand"/>.
        /// </summary>
        /// <returns>The collection of activities to run.</returns>
        public IEnumerable<IActivity> OnDiscardActivities()
        {
            // Discarding just disposes; no activities are produced and nothing is written back.
            this.ExitEditMode();

            // Required so that this method is an iterator returning IEnumerable.
            yield break;
        }

        /// <summary>
        /// Called when executing <see cref="SaveCommand"/>.
        /// </summary>
        /// <returns>The collection of activities to run.</returns>
        public IEnumerable<IActivity> OnSaveActivities()
        {
            // Visible items keep their edited order and collapsed items are appended, e.g. visible
            // [B, A] after a move plus collapsed [C] saves as [B, A, C].
            var allfavorites = new List<FavoriteViewModel>(FavoriteItems);
            allfavorites.AddRange(this.collapsedFavoriteItems);

            // The check after the yield reads HasSucceeded and Error from this activity, so it
            // relies on the outcome being set by the time the iterator is resumed.
            var callbackActivity = new AsyncOperationCallbackActivity(callback => userFavoritesViewModel.BeginSave(allfavorites, callback), false);
            yield return callbackActivity;

            if (callbackActivity.HasSucceeded)
            {
                this.ExitEditMode();
            }
            else
            {
                // On failure the instance is not disposed, so the edited list stays available and
                // the user can try saving again.
                this.HandleError(callbackActivity.Error, Resources.SaveFavoritesErrorMessage, SaveButtonHotspotId);
            }
        }

        #endregion

        #region Private Methods

        private void OnFavoriteItemChanged(object sender, PropertyChangedEventArgs e)
        {
            // HasChanges is only ever set to true here and in the collection handler; only Dispose
            // resets it.
            this.HasChanges = true;
        }

        private void OnFavoriteItemsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            this.HasChanges = true;
        }

        /// <summary>
        /// Relies on CanMoveUpFavorite and CanMoveDownFavorite to keep the destination in range.
        /// For example, with [A, B, C], B selected and offset -1: source 1, destination 0, and
        /// after the remove [A, C] becomes [B, A, C].
        /// </summary>
        private void MoveActiveFavorite(int offset)
        {
            if (this.SelectedItem != null && offset != 0)
            {
                FavoriteViewModel model = this.SelectedItem;
                int sourceIndex = this.FavoriteItems.IndexOf(this.SelectedItem);
                int destinationIndex = sourceIndex + offset;

                // Removing first means the destination index refers to the shortened list, which
                // for a step of one gives the expected neighbouring slot.
                this.FavoriteItems.Remove(this.SelectedItem);
                this.FavoriteItems.Insert(destinationIndex, model);

                this.SelectedItem = model;
            }
        }

        private void RemoveFavorite()
        {
            // Unhooked so that later edits to the removed item no longer mark the dialog dirty;
            // the Remove below still sets HasChanges through CollectionChanged.
            this.SelectedItem.PropertyChanged -= this.OnFavoriteItemChanged;
            int index = this.FavoriteItems.IndexOf(this.SelectedItem);
            FavoriteViewModel model = this.SelectedItem;

            // Selection moves to the following item, or clears if the last item is removed. For
            // [A, B, C], removing A selects B, while removing C (index 2, count 3) sets null.
            if (this.FavoriteItems.Count > index + 1)
            {
                this.SelectedItem = this.FavoriteItems.ElementAt(index + 1);
            }
            else
            {
                this.SelectedItem = null;
            }

            // Uses the captured instance, because SelectedItem has already been reassigned above.
            this.FavoriteItems.Remove(model);
        }

        /// <summary>
        /// Ends editing for both save and discard; because it disposes, the instance cannot be used
        /// for further editing afterwards.
        /// </summary>
        private void ExitEditMode()
        {
            this.Dispose();
        }

        private void HandleError(Exception exception, string localizedMessage, string annotatedTargetId)
        {
            Tracer.Create<MyWorkplacePersonalizationViewModel>().Exception(exception, "An unexpected error occurred.");
            // The error is traced before the user-facing callout is shown.
            this.calloutService.ShowErrorCallout(annotatedTargetId, Resources.PersonalizationErrorTitle, localizedMessage);
        }

        /// <summary>
        /// Runs when a command's activities finish and only traces failures; user feedback for a
        /// failed save comes from HandleError.
        /// </summary>
        private static void CompleteAction(ActivityContext context)
        {
            if (context.HasFailed)
            {
                Tracer.Create<MyWorkplacePersonalizationViewModel>().Exception(context.Error, "An error occurred while executing the activity.");
            }
        }

        #endregion

        #region Dispose Pattern

        /// <inheritdoc />
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Performs tasks associated with freeing, releasing, or resetting resources.
        /// </summary>
        /// <param name="disposing">Determines whether the function is called by user code (dispose) or runtime.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls are no-ops once the flag is set.
            if (!this.disposed)
            {
                if (disposing)
                {
                    // Resets the dirty flag so bound views see no pending changes after editing
                    // ends.
                    this.HasChanges = false;
                    this.FavoriteItems.ForEach(i => i.PropertyChanged -= this.OnFavoriteItemChanged);
                    this.FavoriteItems.CollectionChanged -= this.OnFavoriteItemsOnCollectionChanged;
                    // Cleared after both handlers are detached, so clearing does not set
                    // HasChanges again.
                    this.FavoriteItems.Clear();

                    // EditingContext is optional; when set, it is disposed together with this
                    // instance.
                    if (this.EditingContext != null)
                    {
                        this.EditingContext.Dispose();
                    }
                }

                this.disposed = true;
            }
        }

        #endregion
    }
}
