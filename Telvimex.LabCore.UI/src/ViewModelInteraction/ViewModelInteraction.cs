using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using Telvimex.LabCore.Activities;
using Telvimex.LabCore.ComponentModel;
using Telvimex.LabCore.UI.Navigation;

namespace Telvimex.LabCore.UI.ViewModelInteraction
{
    /// <summary>Marks an object that acts alongside a view model on behalf of the shell (a peer).</summary>
    public interface IViewModelPeer
    {
    }

    /// <summary>
    /// Base of behavior peers: objects attached to a view model (by the interfaces the view model
    /// implements, see <see cref="IViewModelBehaviorPeerTypeMappingRegistry"/>) that add shell
    /// behavior to it, e.g. telling it about navigation.
    /// </summary>
    public abstract class ViewModelBehaviorPeerBase : IViewModelPeer
    {
        /// <summary>The view model the peer acts for.</summary>
        public object ViewModel { get; set; }

        /// <summary>Calls the action on the view model when it implements <typeparamref name="T"/>.</summary>
        protected void Invoke<T>(Action<T> action) where T : class
        {
            Guard.ArgumentIsNotNull(action, () => action);
            var target = ViewModel as T;
            if (target != null)
            {
                action(target);
            }
        }
    }

    /// <summary>A behavior peer that reports the changes of its properties.</summary>
    public abstract class ObservableViewModelBehaviorPeerBase : ViewModelBehaviorPeerBase, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged<TProperty>(Expression<Func<TProperty>> propertyExpression)
        {
            Guard.ArgumentIsNotNull(propertyExpression, () => propertyExpression);
            var member = propertyExpression.Body as MemberExpression;
            OnPropertyChanged(member != null ? member.Member.Name : null);
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>Says which behavior peers a view model gets: one peer type per interface the view model implements.</summary>
    public interface IViewModelBehaviorPeerTypeMappingRegistry
    {
        void Register<TViewModelInterface, TPeer>() where TPeer : ViewModelBehaviorPeerBase;

        /// <summary>The peer types for a view model of the given type, each type once.</summary>
        IEnumerable<Type> GetPeerTypes(Type viewModelType);
    }

    public class ViewModelBehaviorPeerTypeMappingRegistry : IViewModelBehaviorPeerTypeMappingRegistry
    {
        private readonly List<KeyValuePair<Type, Type>> mappings = new List<KeyValuePair<Type, Type>>();

        public void Register<TViewModelInterface, TPeer>() where TPeer : ViewModelBehaviorPeerBase
        {
            lock (mappings)
            {
                if (!mappings.Any(m => m.Key == typeof(TViewModelInterface) && m.Value == typeof(TPeer)))
                {
                    mappings.Add(new KeyValuePair<Type, Type>(typeof(TViewModelInterface), typeof(TPeer)));
                }
            }
        }

        public IEnumerable<Type> GetPeerTypes(Type viewModelType)
        {
            if (viewModelType == null)
            {
                return Enumerable.Empty<Type>();
            }
            lock (mappings)
            {
                return mappings.Where(m => m.Key.IsAssignableFrom(viewModelType)).Select(m => m.Value).Distinct().ToList();
            }
        }
    }

    /// <summary>Attaches the behavior peers to presentation data.</summary>
    public static class ViewModelBehaviorPeers
    {
        /// <summary>Creates the peers the registry names for the view model (through the service locator) and adds them.</summary>
        public static void Attach(IPresentationData presentationData, IViewModelBehaviorPeerTypeMappingRegistry registry, IServiceLocator serviceLocator)
        {
            Guard.ArgumentIsNotNull(presentationData, () => presentationData);
            if (registry == null || presentationData.Model == null)
            {
                return;
            }
            foreach (var peerType in registry.GetPeerTypes(presentationData.Model.GetType()))
            {
                var peer = (ViewModelBehaviorPeerBase)(serviceLocator != null ? serviceLocator.Resolve(peerType) : Activator.CreateInstance(peerType));
                peer.ViewModel = presentationData.Model;
                var aware = peer as IPresentationDataAware;
                if (aware != null)
                {
                    aware.PresentationData = presentationData;
                }
                presentationData.AddPeer(peer);
            }
        }
    }

    /// <summary>A view model told when its content was shown.</summary>
    public interface INavigatedToListener
    {
        void OnNavigatedTo();
    }

    /// <summary>A view model told when its content was left.</summary>
    public interface INavigatedFromListener
    {
        void OnNavigatedFrom();
    }

    /// <summary>A view model told when its content is about to be shown.</summary>
    public interface INavigatingToListener
    {
        void OnNavigatingTo();
    }

    /// <summary>A view model told when its content is about to be left.</summary>
    public interface INavigatingFromListener
    {
        void OnNavigatingFrom();
    }

    /// <summary>A view model that runs an activity (e.g. asking to save) before its content is left.</summary>
    public interface INavigatingFromActivityListener
    {
        IActivity GetOnNavigatingFromActivity();
    }

    /// <summary>A view model told when the contents around its own changed.</summary>
    public interface ISurroundingChangedListener
    {
        void OnSurroundingChanged();
    }
}

namespace Telvimex.LabCore.UI.Modeling
{
    /// <summary>A view model whose data can be edited, saved and discarded.</summary>
    public interface IEditableViewModel
    {
        bool HasChanges { get; }

        IEnumerable<string> ChangeDescriptions { get; }

        IEnumerable<IActivity> OnSaveActivities();

        IEnumerable<IActivity> OnDiscardActivities();
    }
}

namespace Telvimex.LabCore.UI.Navigation
{
    /// <summary>An object that is given the navigation data of its content.</summary>
    public interface INavigationDataAware
    {
        NavigationData NavigationData { get; set; }
    }

    /// <summary>An object that is given the presentation data it belongs to.</summary>
    public interface IPresentationDataAware
    {
        IPresentationData PresentationData { get; set; }
    }

    /// <summary>A request for a resource as a navigation target receives it.</summary>
    public interface IResourceRequest
    {
        RequestData Request { get; }

        NavigationContext Context { get; }
    }
}
