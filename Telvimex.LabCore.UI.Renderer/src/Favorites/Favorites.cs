using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using Telvimex.LabCore.Activities;
using Telvimex.LabCore.UI.Navigation;
using Telvimex.LabCore.UI.Renderer.NavigationBar;

namespace Telvimex.LabCore.UI.Renderer.Favorites
{
    /// <summary>What the current content offers for favorites: the target a favorite would point at and whether one may be made.</summary>
    public interface IFavoriteContext
    {
        bool AllowCreatingFavorite { get; }

        /// <summary>The target a favorite of the current content points at; null while there is none.</summary>
        FavoriteTarget Target { get; }

        event EventHandler TargetChanged;

        IActivity OnCreatingFavoriteActivity(IFavoriteTogglingContext favoriteTogglingContext);

        IActivity OnDeletingFavoriteActivity(IFavoriteTogglingContext favoriteTogglingContext);
    }

    /// <summary>A view model (or peer) that tells the favorite context of its content.</summary>
    public interface IViewModelWithFavoriteSupport
    {
        IFavoriteContext FavoriteContext { get; }
    }

    /// <summary>Marks a view model whose content can be kept as a favorite; the shell gives it a favorite peer.</summary>
    public interface IFavoriteEnabledViewModel
    {
    }

    /// <summary>Makes the navigation request that opens a favorite target.</summary>
    public interface IFavoriteNavigationRequestFactory
    {
        RequestData CreateRequest(FavoriteTarget target);
    }

    /// <summary>Gives the text a favorite target is shown with.</summary>
    public interface IFavoriteLocalizationService
    {
        string GetDisplayText(FavoriteTarget target);
    }

    /// <summary>Makes favorite view models.</summary>
    public interface IFavoriteViewModelFactory
    {
        FavoriteViewModel Create();

        FavoriteViewModel Create(FavoriteModel model);
    }

    /// <summary>Reads and writes the favorites of the user.</summary>
    public interface IFavoriteSupplier
    {
        bool IsReadOnly { get; }

        event EventHandler IsReadOnlyChanged;

        void BeginWriteFavorites(UserFavoritesModel favoriteModel, AsyncOperationCallback callback);

        void BeginReadFavorites(AsyncQueryCallback<UserFavoritesModel> callback);
    }

    /// <summary>The favorites of the user as the shell shows and edits them.</summary>
    public interface IUserFavoritesViewModel : INotifyPropertyChanged
    {
        bool IsFaulted { get; }

        ObservableCollection<FavoriteViewModel> Favorites { get; }

        bool IsConfigured { get; }

        bool IsProcessing { get; }

        bool IsInitialized { get; }

        bool IsRestricted { get; }

        string RestrictedMessage { get; }

        bool IsReadOnly { get; }

        void BeginSave(AsyncOperationCallback callback);

        void BeginSave(IEnumerable<FavoriteViewModel> viewModels, AsyncOperationCallback callback);

        void BeginLoad(AsyncOperationCallback callback);
    }

    /// <summary>The editing of the favorites list (order, removal) in the personal workplace.</summary>
    public interface IMyWorkplacePersonalizationViewModel : INotifyPropertyChanged, IDisposable
    {
        FavoriteViewModel SelectedItem { get; set; }

        ObservableCollection<FavoriteViewModel> FavoriteItems { get; }

        IDisposable EditingContext { get; set; }

        bool HasChanges { get; }

        bool IsEditing { get; }

        IUserFavoritesViewModel UserFavoritesViewModel { get; }

        ICommand MoveUpCommand { get; }

        ICommand MoveDownCommand { get; }

        ICommand RemoveCommand { get; }

        ICommand SaveCommand { get; }

        ICommand DiscardCommand { get; }

        IEnumerable<IActivity> OnDiscardActivities();

        IEnumerable<IActivity> OnSaveActivities();
    }
}

namespace Telvimex.LabCore.UI.Renderer.NavigationBar
{
    /// <summary>Where a favorite is toggled (the star of the navigation bar): shows the callouts the favorite activities ask for.</summary>
    public interface IFavoriteTogglingContext
    {
        string HotspotId { get; }

        bool IsClosed { get; }

        event EventHandler Closed;

        IActivity ShowCalloutActivity(object content);

        IActivity ShowErrorCalloutActivity(string title, object content);

        void Close();
    }
}
