using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Threading;
using Telvimex.LabCore.Reporting.UI;
using Telvimex.LabCore.UI.Controls.Tools;
using Telvimex.LabCore.UI.Navigation;
using Telvimex.LabCore.UI.Controls.ServiceProviders;

namespace Telvimex.LabCore.UI.Controls.Navigation
{
    /// <summary>
    /// Provides access to the request defined in the view using the <see cref="RequestExtensionProxy"/> instance.
    /// </summary>
    [ContentProperty("Parameters")]
    public class NavigationRequestExtension : MarkupExtension
    {
        #region Fields

        /// <summary>
        /// The properties instance.
        /// </summary>
        private static readonly Properties PropertiesInstance = new Properties();

        /// <summary>
        /// The target.
        /// </summary>
        private FrameworkElement target;

        /// <summary>
        /// The request proxy.
        /// </summary>
        private readonly RequestExtensionProxy proxy = new RequestExtensionProxy();

        /// <summary>
        /// The listeners.
        /// </summary>
        private readonly List<DependencyPropertyListener> listeners = new List<DependencyPropertyListener>();

        /// <summary>
        /// The state invalidated.
        /// </summary>
        private bool stateInvalidated;

        /// <summary>
        /// The target resource.
        /// </summary>
        private string targetResource;

        /// <summary>
        /// The parameters.
        /// </summary>
        private RequestParameterCollection parameters;

        /// <summary>
        /// The navigation kind.
        /// </summary>
        private NavigationKind navigationKind;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="NavigationRequestExtension"/> class.
        /// </summary>
        public NavigationRequestExtension()
        {
            this.Parameters = new RequestParameterCollection();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NavigationRequestExtension"/> class.
        /// </summary>
        /// <param name="targetResource">
        /// The target resource.
        /// </param>
        public NavigationRequestExtension(string targetResource)
            : this()
        {
            this.targetResource = targetResource;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the target resource.
        /// </summary>
        public string TargetResource
        {
            get
            {
                return this.targetResource;
            }

            set
            {
                this.targetResource = value;
                this.PropertyChangedCallback();
            }
        }

        /// <summary>
        /// Gets or sets the parameters of the request.
        /// </summary>
        public RequestParameterCollection Parameters
        {
            get
            {
                return this.parameters;
            }

            set
            {
                var oldValue = this.Parameters;
                this.parameters = value;
                this.ParametersCollectionChangedCallback(oldValue, value);
            }
        }

        /// <summary>
        /// Gets or sets the content area action.
        /// </summary>
        public NavigationKind NavigationKind
        {
            get
            {
                return this.navigationKind;
            }

            set
            {
                this.navigationKind = value;
                this.PropertyChangedCallback();
            }
        }

        #endregion

        #region methods

        /// <inheritdoc />
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Design mode skips binding and listeners; with a target resource it returns a plain
            // request built from that resource alone, and without one it returns null.
            Guard.ArgumentIsNotNull(serviceProvider, () => serviceProvider);
            object returnValue;

            if (Designer.IsDesignMode)
            {
                returnValue = null;

                if (!string.IsNullOrEmpty(this.TargetResource))
                {
                    returnValue = Request.For(this.TargetResource);
                }

                return returnValue;
            }

            BindingBase valueBinding = null;
            var provideValueTarget = serviceProvider.GetService(typeof(IProvideValueTarget)) as IProvideValueTarget;

            if (provideValueTarget != null)
            {
                // When the extension sits inside a template or style setter, the target is a
                // shared placeholder rather than a real element, so the extension returns itself
                // and WPF calls ProvideValue again for each element it builds.
                if (provideValueTarget.TargetObject.GetType().FullName == "System.Windows.SharedDp")
                {
                    return this;
                }

                var frameworkElement = provideValueTarget.TargetObject as FrameworkElement;
                if (frameworkElement != null && this.target != null && this.target != frameworkElement)
                {
                    var copy = new NavigationRequestExtension(this.targetResource) { NavigationKind = this.navigationKind, Parameters = this.parameters };
                    return copy.ProvideValue(serviceProvider);
                }

                if (frameworkElement != null)
                {
                    this.target = frameworkElement;
                    // Storing the extension on its target as an attached value keeps a reference
                    // from the element to the extension for as long as the element lives.
                    this.target.SetValue(NavigationRequestExtension.Properties.RequestExtensionProperty, this);

                    // Removing the handler before adding it keeps one subscription even when
                    // ProvideValue runs more than once for the same element.
                    this.target.DataContextChanged -= this.TargetDataContextChanged;
                    this.target.DataContextChanged += this.TargetDataContextChanged;
                    this.InvalidateRequestData();

                    // The element binds to the proxy's Request property, so later rebuilds reach
                    // the element through change notification instead of another ProvideValue
                    // call.
                    valueBinding = new Binding("Request") { Source = this.proxy };
                }
            }

            // If the target is not a FrameworkElement, or no IProvideValueTarget service is
            // offered, valueBinding stays null here.
            return valueBinding?.ProvideValue(serviceProvider);
        }

        /// <summary>
        /// The property changed callback.
        /// </summary>
        private void PropertyChangedCallback()
        {
            this.InvalidateRequestData();
        }

        /// <summary>
        /// The parameters property changed callback.
        /// </summary>
        /// <param name="oldValue">
        /// The old value.
        /// </param>
        /// <param name="newValue">
        /// The new value.
        /// </param>
        private void ParametersCollectionChangedCallback(INotifyCollectionChanged oldValue, INotifyCollectionChanged newValue)
        {
            // Listeners are always rebuilt from the current collection, so an old collection's
            // parameters stop invalidating the request once it is replaced.
            this.UnsubscribeFromParameters();

            if (oldValue != null)
            {
                oldValue.CollectionChanged -= this.CollectionChanged;
            }

            if (newValue != null)
            {
                newValue.CollectionChanged += this.CollectionChanged;
            }

            this.SubscribeToParameters();
            this.InvalidateRequestData();
        }

        private void CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Any add, remove or replace in the collection rebuilds every listener and anchor,
            // because the shown code does not track which parameters changed.
            this.UnsubscribeFromParameters();
            this.SubscribeToParameters();
            this.InvalidateRequestData();
        }

        /// <summary>
        /// The unsubscribe from parameters.
        /// </summary>
        private void UnsubscribeFromParameters()
        {
            for (int i = 0; i < this.listeners.Count; i++)
            {
                // Anchors are shared static slots indexed by position, so clearing slot i here
                // drops the hold on the parameter that SubscribeToParameters placed there.
                PropertiesInstance.ClearValue(PropertiesInstance.GetAnchorProperty(i));
                this.listeners[i].Unsubscribe();
            }

            this.listeners.Clear();
        }

        /// <summary>
        /// The subscribe to parameters.
        /// </summary>
        private void SubscribeToParameters()
        {
            // Anchor properties are registered lazily and never removed. For example, if three
            // parameters have been seen once, Anchor0 to Anchor2 exist and are reused by every
            // later instance.
            var index = 0;
            foreach (var param in this.Parameters.OfType<RequestParameter>())
            {
                this.SubscribeToParameter(param);

                // An attached property name can be registered only once per owner type, so a new
                // one is created only when the index goes past the slots that already exist.
                if (PropertiesInstance.AnchorPropertiesCount <= index)
                {
                    PropertiesInstance.AddAnchorProperty(
                         DependencyProperty.RegisterAttached(
                             "Anchor" + index,
                             typeof(RequestParameter),
                            typeof(Properties),
                            null));
                }

                PropertiesInstance.SetValue(PropertiesInstance.GetAnchorProperty(index), param);
                index++;
            }
        }

        /// <summary>
        /// The subscribe to parameter.
        /// </summary>
        /// <param name="param">
        /// The param.
        /// </param>
        private void SubscribeToParameter(RequestParameter param)
        {
            var listener = DependencyPropertyListener.Attach(
               param, 
               RequestParameter.ValueProperty, 
               (d, e) =>
               {
                   this.InvalidateRequestData();
               });

            this.listeners.Add(listener);
        }

        /// <summary>
        /// The target data context changed.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The event arguments.
        /// </param>
        private void TargetDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            this.stateInvalidated = true;
            this.UpdateProxyInternal();
        }

        /// <summary>
        /// The invalidate request data.
        /// </summary>
        private void InvalidateRequestData()
        {
            // Many changes in one dispatcher turn, such as a target resource, a kind and several
            // parameter values, collapse into a single queued rebuild.
            if (!this.stateInvalidated)
            {
                this.stateInvalidated = true;
                // CurrentDispatcher is the dispatcher of the calling thread, so invalidation is
                // expected to happen on the UI thread that owns the target.
                Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Normal, (Action)this.UpdateProxyInternal);
            }
        }

        /// <summary>
        /// The update proxy internal.
        /// </summary>
        private void UpdateProxyInternal()
        {
            // It does nothing unless an invalidation is pending, and then it consumes that flag. A
            // data context change marks one pending and calls this directly.
            if (!this.stateInvalidated)
            {
                return;
            }

            this.stateInvalidated = false;

            // Without a target or a target resource there is nothing to build. The flag is already
            // cleared, so only a later change can queue a new rebuild.
            if (target == null || TargetResource == null)
            {
                return;
            }

            // The nearest ancestor that can act as a navigation source decides where drill-down
            // requests come from.
            var view = this.target.GetFirstParentOfType<FrameworkElement>(IsContentAreaView);
            if (view != null)
            {
                var navigationSource = TryExtractNavigationSource(view);
                if (this.CanConstructRequest(navigationSource))
                {
                    this.proxy.Request = this.ConstructNavigationRequest(navigationSource);
                }
            }
            else if (this.CanConstructRequest(null))
            {
                this.proxy.Request = this.ConstructNavigationRequest(null);
            }
        }

        private static INavigationSource TryExtractNavigationSource(FrameworkElement view)
        {
            // The lookup order sets precedence: the view itself, then its data context, then
            // navigation data from a navigation-aware view, and last the nearest service provider.
            return (view as INavigationSource)
                   ?? view.DataContext as INavigationSource
                   ?? TryExtractNavigationSourceFromNavigationAware(view)
                   ?? TryGetNavigationSourceFromServiceProvider(view);
        }

        private static INavigationSource TryExtractNavigationSourceFromNavigationAware(FrameworkElement view)
        {
            var navigationAware = (view as INavigationAware) ?? view.DataContext as INavigationAware;
            return navigationAware?.NavigationData;
        }

        private static INavigationSource TryGetNavigationSourceFromServiceProvider(FrameworkElement view)
        {
            // This searches the ancestors of the view, not the view itself, for an element that
            // carries a service provider.
            var providerNode = view.GetFirstParentOfType<FrameworkElement>(c => ControlServiceProvider.GetServiceProvider(c) != null);
            if (providerNode != null)
            {
                var serviceProvider = ControlServiceProvider.GetServiceProvider(providerNode);
                return serviceProvider.GetService(typeof(INavigationSource)) as INavigationSource;
            }

            return null;
        }

        /// <summary>
        /// Checks for valid request creation with the given <see cref="INavigationSource"/>
        /// </summary>
        /// <param name="navigationSource">The <see cref="INavigationSource"/> object to check for.</param>
        /// <returns>True when the navigation type is jump to or the given <see cref="INavigationSource"/> object is not null</returns>
        private bool CanConstructRequest(INavigationSource navigationSource)
        {
            // Drill-down kinds need a source to append to. JumpTo replaces content, so it is
            // allowed without one.
            return NavigationKind == NavigationKind.JumpTo || navigationSource != null;
        }

        /// <summary>
        /// The content area view.
        /// </summary>
        /// <param name="element">
        /// The view.
        /// </param>
        /// <returns>
        /// True when this is a content area view
        /// </returns>
        private static bool IsContentAreaView(FrameworkElement element)
        {
            if (element is INavigationSource || element is INavigationAware
                || element.DataContext is INavigationSource || element.DataContext is INavigationAware)
            {
                return true;
            }

            var serviceProvider = ControlServiceProvider.GetServiceProvider(element);
            return serviceProvider != null && serviceProvider.GetService(typeof(INavigationSource)) != null;
        }

        private RequestData ConstructNavigationRequest(INavigationSource sourceView)
        {
            RequestData request;
            switch (this.NavigationKind)
            {
                case NavigationKind.Drilldown:
                    request = Request.WhichAppendsResourceToExistingContent(Request.From(sourceView).To(this.TargetResource));
                    break;
                case NavigationKind.DrilldownExclusive:
                    request = Request.WhichAppendsResourceToExistingContentExclusively(Request.From(sourceView).To(this.TargetResource));
                    break;
                case NavigationKind.JumpTo:
                    request = Request.WhichReplacesExistingContent(Request.For(this.TargetResource));
                    break;
                default:
                    // Any NavigationKind other than the three handled here throws, so adding a new
                    // kind also needs a case in this switch.
                    throw new NotSupportedException();
            }

            if (this.Parameters != null)
            {
                Request.WithParameters(request, this.Parameters);
            }

            return request;
        }

        #endregion

        /// <summary>
        /// Protected class just to make static members on <see cref="NavigationRequestExtension"/> dependency-aware.
        /// </summary>
        protected class Properties : DependencyObject
        {
            #region Dependency Properties

            /// <summary>
            /// The request extension property.
            /// </summary>
            public static readonly DependencyProperty RequestExtensionProperty =
                DependencyProperty.RegisterAttached("RequestExtension", typeof(object), typeof(NavigationRequestExtension), new PropertyMetadata(null));
            #endregion
            #region Designer stuff

            /// <summary>
            /// The anchor properties.
            /// </summary>
            private readonly IList<DependencyProperty> anchorProperties = new List<DependencyProperty>();

            /// <summary>
            /// The add anchor property.
            /// </summary>
            /// <param name="property">
            /// The property.
            /// </param>
            public void AddAnchorProperty(DependencyProperty property)
            {
                this.anchorProperties.Add(property);
            }

            /// <summary>
            /// Gets the anchor properties count.
            /// </summary>
            public int AnchorPropertiesCount
            {
                get
                {
                    return this.anchorProperties.Count;
                }
            }

            /// <summary>
            /// The get anchor property.
            /// </summary>
            /// <param name="index">
            /// The index.
            /// </param>
            /// <returns>
            /// The property.
            /// </returns>
            public DependencyProperty GetAnchorProperty(int index)
            {
                return this.anchorProperties[index];
            }

            #endregion
        }
    }
}
