using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Telvimex.LabCore.UI.Navigation;
using Telvimex.LabCore.UI.Services;

namespace Telvimex.LabCore.UI
{
    /// <summary>
    /// The root view of the shell: shows the view named "MainPanelControl" with its view model,
    /// both found through the <see cref="IMvvmLookupService"/>. <see cref="ViewId"/> and
    /// <see cref="ViewVersion"/> name the view the user works in.
    /// </summary>
    public class MainView : ContentControl
    {
        public const string MainPanelViewName = "MainPanelControl";

        public static readonly DependencyProperty ViewIdProperty =
            DependencyProperty.Register("ViewId", typeof(string), typeof(MainView), new PropertyMetadata(null));

        public static readonly DependencyProperty ViewVersionProperty =
            DependencyProperty.Register("ViewVersion", typeof(string), typeof(MainView), new PropertyMetadata(null));

        public MainView()
        {
            var locator = ServiceLocator.Current;
            var lookupService = locator == null ? null : locator.TryResolve<IMvvmLookupService>();
            object view;
            object viewModel;
            if (lookupService != null && lookupService.TryResolveViewAndViewModel(MainPanelViewName, GetType(), out view, out viewModel))
            {
                ViewHelper.WireViewAndModel(view, viewModel, false);
                Content = view;
            }
        }

        public string ViewId
        {
            get { return (string)GetValue(ViewIdProperty); }
            set { SetValue(ViewIdProperty, value); }
        }

        public string ViewVersion
        {
            get { return (string)GetValue(ViewVersionProperty); }
            set { SetValue(ViewVersionProperty, value); }
        }
    }

    /// <summary>
    /// Keeps the view ids (<see cref="ViewId.UniqueIdProperty"/>) given to views, so that each id
    /// names one view; the shell clears them when it restarts.
    /// </summary>
    public sealed class ViewIdManager
    {
        private static readonly ViewIdManager instance = new ViewIdManager();
        private readonly Dictionary<string, System.WeakReference> views = new Dictionary<string, System.WeakReference>();

        private ViewIdManager()
        {
        }

        public static ViewIdManager Instance
        {
            get { return instance; }
        }

        /// <summary>Gives the id to the view; false when a living view holds it already.</summary>
        public bool Register(string viewId, DependencyObject view)
        {
            Guard.ArgumentIsNotNull(viewId, () => viewId);
            Guard.ArgumentIsNotNull(view, () => view);
            lock (views)
            {
                System.WeakReference holder;
                if (views.TryGetValue(viewId, out holder) && holder.IsAlive && !ReferenceEquals(holder.Target, view))
                {
                    return false;
                }
                views[viewId] = new System.WeakReference(view);
                return true;
            }
        }

        public bool IsRegistered(string viewId)
        {
            lock (views)
            {
                System.WeakReference holder;
                return viewId != null && views.TryGetValue(viewId, out holder) && holder.IsAlive;
            }
        }

        public void Unregister(string viewId)
        {
            lock (views)
            {
                views.Remove(viewId);
            }
        }

        public void UnregisterAll()
        {
            lock (views)
            {
                views.Clear();
            }
        }
    }
}
