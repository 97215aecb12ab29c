using System.Collections.Generic;
using Telvimex.LabCore.Activities;
using Telvimex.LabCore.ComponentModel;
using Telvimex.LabCore.Dispatching;
using Telvimex.LabCore.UI.Navigation;
using Telvimex.LabCore.UI.Renderer.Favorites;
using Telvimex.LabCore.UI.Renderer.PanelConduction;
using Telvimex.LabCore.UI.Renderer.PanelManagement;
using Telvimex.LabCore.UI.Renderer.ViewModelPeers;

namespace Telvimex.LabCore.UI.Renderer.ViewModels
{
    /// <summary>
    /// Base of the view models shown in the panels of the shell. The shell tells it about
    /// navigation (<see cref="INavigationListener"/>), gives it its navigation data and its panel
    /// (<see cref="Panel"/>), through which it reaches the channels of the neighbouring panels.
    /// Its favorite context allows favorites where the class carries <see cref="AllowCreatingFavoriteAttribute"/>.
    /// </summary>
    public abstract class ViewModelBase : ObservableObject, INavigationListener, INavigationDataAware, IPanelHosted, IViewModelWithFavoriteSupport, IEditAware
    {
        /// <summary>The navigation data of the content (its parameters); null until the shell gives it.</summary>
        public NavigationData NavigationData { get; set; }

        /// <summary>The panel the view model is shown in; null until the shell gives it.</summary>
        public IPanelEnvironment Panel { get; set; }

        private INavigationService navigationService;
        private IDispatcher dispatcher;

        /// <summary>The navigation service of the application (from the service locator unless given).</summary>
        public INavigationService NavigationService
        {
            get { return navigationService ?? (navigationService = ServiceLocator.Current.Resolve<INavigationService>()); }
            set { navigationService = value; }
        }

        /// <summary>The dispatcher of the UI (from the service locator unless given).</summary>
        public IDispatcher Dispatcher
        {
            get { return dispatcher ?? (dispatcher = ServiceLocator.Current.Resolve<IDispatcher>()); }
            set { dispatcher = value; }
        }

        /// <summary>The favorite context of the content.</summary>
        public virtual IFavoriteContext FavoriteContext
        {
            get { return new FavoriteContext(this); }
        }

        public virtual void OnNavigatedTo()
        {
        }

        public virtual void OnNavigatedFrom()
        {
        }

        public virtual void OnNavigatingTo()
        {
        }

        public virtual void OnSurroundingChanged()
        {
        }

        /// <summary>The activity run before the view model is left (e.g. asking to save); by default none.</summary>
        public virtual IActivity GetOnNavigatingFromActivity()
        {
            return Activity.DoNothing();
        }

        /// <summary>Told the editing states of the panels (this one at <paramref name="index"/>) when one changed; by default nothing is done.</summary>
        public virtual void OnEditingChanged(int index, IEnumerable<EditingState> editingStates)
        {
        }

        /// <summary>Runs the navigation request in the background; the listener gets the response on the UI thread.</summary>
        public void BeginSend(RequestData requestData, ResponseListener listener = null)
        {
            var peer = new NavigationViewModelPeer(Dispatcher, NavigationService) { NavigationData = NavigationData, Panel = Panel };
            peer.BeginSend(requestData, listener);
        }

        /// <summary>Writes the value into the channel of the child panel; false without a panel or a child.</summary>
        public bool TryWriteChildChannel<T>(T value, string channelKey = "")
        {
            return Panel != null && Panel.TryWriteChildChannel(value, channelKey);
        }

        public bool TryReadChildChannel<T>(out T value, string channelKey = "")
        {
            value = default(T);
            return Panel != null && Panel.TryReadChildChannel(out value, channelKey);
        }

        public bool TryWriteParentChannel<T>(T value, string channelKey = "")
        {
            return Panel != null && Panel.TryWriteParentChannel(value, channelKey);
        }

        public bool TryReadParentChannel<T>(out T value, string channelKey = "")
        {
            value = default(T);
            return Panel != null && Panel.TryReadParentChannel(out value, channelKey);
        }
    }
}
