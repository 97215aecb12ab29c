using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Telvimex.LabCore.UI.Navigation
{
    /// <summary>
    /// What a request produced: the view model (<see cref="Model"/>), the view (<see cref="Content"/>,
    /// made when first used) and the behavior peers attached to the view model.
    /// </summary>
    public interface IPresentationData
    {
        /// <summary>The view model.</summary>
        object Model { get; }

        /// <summary>The view; made on first use.</summary>
        Lazy<object> Content { get; }

        /// <summary>Type of the view to show; null where the view is named by <see cref="ViewName"/>.</summary>
        Type ViewType { get; }

        /// <summary>Name of the view to show (looked up by name); null where <see cref="ViewType"/> is given.</summary>
        string ViewName { get; }

        /// <summary>The behavior peers attached to the view model.</summary>
        IList<object> Peers { get; }

        /// <summary>Whether the view and view model are kept for reuse when the content is left.</summary>
        bool IsCached { get; set; }

        /// <summary>Whether the view gets the view model as data context when it is made.</summary>
        bool AutoWiring { get; set; }

        /// <summary>Releases view and view model when the content is disposed; null where they are disposed one by one.</summary>
        IDisposable LifetimeContext { get; set; }

        void AddPeer(object peer);
    }

    /// <summary>The view and view model a request produced.</summary>
    public class PresentationData : IPresentationData
    {
        private readonly List<object> peers = new List<object>();

        public PresentationData(Type viewType, string viewName, object model)
            : this(viewType, viewName, model, null)
        {
        }

        /// <param name="viewFactory">Makes the view; null gives a view made from the view type by its default constructor.</param>
        public PresentationData(Type viewType, string viewName, object model, Func<object> viewFactory)
        {
            ViewType = viewType;
            ViewName = viewName;
            Model = model;
            AutoWiring = true;
            var factory = viewFactory ?? (() => viewType == null || viewType == typeof(object) ? null : Activator.CreateInstance(viewType));
            Content = new Lazy<object>(() =>
            {
                var view = factory();
                if (AutoWiring)
                {
                    ViewHelper.WireViewAndModel(view, Model, false);
                }
                return view;
            });
        }

        public object Model { get; private set; }

        public Lazy<object> Content { get; private set; }

        public Type ViewType { get; private set; }

        public string ViewName { get; private set; }

        public IList<object> Peers
        {
            get { return peers; }
        }

        public bool IsCached { get; set; }

        public bool AutoWiring { get; set; }

        public IDisposable LifetimeContext { get; set; }

        public void AddPeer(object peer)
        {
            Guard.ArgumentIsNotNull(peer, () => peer);
            if (!peers.Contains(peer))
            {
                peers.Add(peer);
            }
        }
    }

    /// <summary>Calls the parts of presentation data that implement a given interface.</summary>
    public static class PresentationDataExtensions
    {
        /// <summary>
        /// Calls the action on the view model, on the view (when it has been made) and on each peer
        /// that implements <typeparamref name="T"/>; each object is called once.
        /// </summary>
        public static void Invoke<T>(this IPresentationData presentationData, Action<T> action) where T : class
        {
            Guard.ArgumentIsNotNull(presentationData, () => presentationData);
            Guard.ArgumentIsNotNull(action, () => action);
            foreach (var target in Parts(presentationData).OfType<T>().Distinct().ToList())
            {
                action(target);
            }
        }

        private static IEnumerable<object> Parts(IPresentationData presentationData)
        {
            if (presentationData.Model != null)
            {
                yield return presentationData.Model;
            }
            if (presentationData.Content != null && presentationData.Content.IsValueCreated && presentationData.Content.Value != null)
            {
                yield return presentationData.Content.Value;
            }
            if (presentationData.Peers != null)
            {
                foreach (var peer in presentationData.Peers.ToList())
                {
                    yield return peer;
                }
            }
        }
    }

    /// <summary>Connects a view with its view model.</summary>
    public static class ViewHelper
    {
        /// <summary>
        /// Whether the view (container) is the active master: the panel whose selection the panel
        /// beside it shows. Inherited by the elements inside it, so their styles can follow it.
        /// </summary>
        public static readonly DependencyProperty IsActiveMasterProperty =
            DependencyProperty.RegisterAttached("IsActiveMaster", typeof(bool), typeof(ViewHelper), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.Inherits));

        public static bool GetIsActiveMaster(DependencyObject element)
        {
            Guard.ArgumentIsNotNull(element, () => element);
            return (bool)element.GetValue(IsActiveMasterProperty);
        }

        public static void SetIsActiveMaster(DependencyObject element, bool value)
        {
            Guard.ArgumentIsNotNull(element, () => element);
            element.SetValue(IsActiveMasterProperty, value);
        }

        /// <summary>
        /// Makes the view model the data context of the view (a framework element). With
        /// <paramref name="overwrite"/> false a data context the view already has is kept.
        /// </summary>
        public static void WireViewAndModel(object view, object model, bool overwrite)
        {
            var element = view as FrameworkElement;
            if (element == null || model == null)
            {
                return;
            }
            if (overwrite || element.DataContext == null)
            {
                element.DataContext = model;
            }
        }
    }
}
