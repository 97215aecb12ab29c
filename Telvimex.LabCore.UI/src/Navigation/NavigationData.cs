using System.Collections.Generic;
using System.Collections.ObjectModel;
using Telvimex.LabCore.Activities;
using Telvimex.LabCore.UI.Navigation;
using Telvimex.LabCore.UI.Navigation.Routing;

namespace Telvimex.LabCore.UI.Navigation
{
    /// <summary>A view model or peer that is told how the navigation of its content goes.</summary>
    public interface INavigationListener
    {
        /// <summary>The contents around (parent, children) changed.</summary>
        void OnSurroundingChanged();

        /// <summary>The activity to run before the content is left (e.g. asking to save).</summary>
        IActivity GetOnNavigatingFromActivity();

        void OnNavigatedFrom();

        void OnNavigatingTo();

        void OnNavigatedTo();
    }

    /// <summary>The navigation listeners of a content; tells each of them in turn.</summary>
    public class NavigationListenerProxy : Collection<INavigationListener>, INavigationListener
    {
        public void OnSurroundingChanged()
        {
            foreach (var listener in Snapshot())
            {
                listener.OnSurroundingChanged();
            }
        }

        /// <summary>The activities of all listeners, one after the other.</summary>
        public IActivity GetOnNavigatingFromActivity()
        {
            var activities = new List<IActivity>();
            foreach (var listener in Snapshot())
            {
                var activity = listener.GetOnNavigatingFromActivity();
                if (activity != null)
                {
                    activities.Add(activity);
                }
            }
            return activities.Count == 1 ? activities[0] : new CompositeActivity(activities);
        }

        public void OnNavigatedFrom()
        {
            foreach (var listener in Snapshot())
            {
                listener.OnNavigatedFrom();
            }
        }

        public void OnNavigatingTo()
        {
            foreach (var listener in Snapshot())
            {
                listener.OnNavigatingTo();
            }
        }

        public void OnNavigatedTo()
        {
            foreach (var listener in Snapshot())
            {
                listener.OnNavigatedTo();
            }
        }

        private INavigationListener[] Snapshot()
        {
            var array = new INavigationListener[Count];
            CopyTo(array, 0);
            return array;
        }
    }

    /// <summary>An element or view model that knows the navigation data of its content.</summary>
    public interface INavigationAware
    {
        NavigationData NavigationData { get; }
    }
}

namespace Telvimex.LabCore.UI
{
    /// <summary>
    /// The navigation data of a shown content: the route of its node, its parameters, the
    /// navigation service and the listeners told about its navigation. Requests made from the
    /// content start at its route.
    /// </summary>
    public class NavigationData : INavigationSource
    {
        public NavigationData()
        {
            Parameters = new ParameterCollection();
            NavigationListeners = new NavigationListenerProxy();
        }

        public ParameterCollection Parameters { get; set; }

        public INavigationService NavigationService { get; set; }

        public IRoute NodeRoute { get; set; }

        public NavigationListenerProxy NavigationListeners { get; set; }

        public IRoute SourceRoute
        {
            get { return NodeRoute; }
        }
    }
}
