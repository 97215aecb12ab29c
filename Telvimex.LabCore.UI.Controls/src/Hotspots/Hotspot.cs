using System;
using System.Windows;
using Telvimex.LabCore.UI.Controls.Hotspots;

namespace Telvimex.LabCore.UI.Controls.Hotspots
{
    /// <summary>
    /// Defines the hot spot attached properties.
    /// </summary>
    public static class Hotspot
    {
        /// <summary>
        /// Identifies <see cref="Id"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IdProperty = DependencyProperty.RegisterAttached(
            "Id",
            typeof (string),
            typeof (Hotspot),
            new PropertyMetadata(IdChanged));
        
        /// <summary>
        /// Registers an element with the hotspot manager under its hotspot id while it is loaded.
        /// </summary>
        private class HotspotHandler
        {
            private readonly FrameworkElement element;
            private string registeredId;
            /// <summary>
            /// registeredId is what the manager currently holds; hotspotId is the wanted id, so a
            /// change can unregister the old one first.
            /// </summary>
            private string hotspotId;
            private bool isLoaded;
            
            /// <summary>
            /// Identifies the <see cref="HotspotHandler.Handler"/> dependency property.
            /// </summary>
            public static readonly DependencyProperty HandlerProperty = 
                DependencyProperty.RegisterAttached(
                    "Handler", 
                    typeof(HotspotHandler), 
                    typeof(HotspotHandler), 
                    new PropertyMetadata(null));


            /// <summary>
            /// Initializes a new instance of the <see cref="HotspotHandler"/> class.
            /// </summary>
            /// <param name="element">The element.</param>
            public HotspotHandler(FrameworkElement element)
            {
                Guard.ArgumentIsNotNull(element, "element");
                this.element = element;
                this.element.Loaded += new RoutedEventHandler(Loaded);
                this.element.Unloaded += new RoutedEventHandler(Unloaded);
                // An element already laid out will not raise Loaded again, so non-zero size is
                // taken as already loaded.
                isLoaded = this.element.ActualWidth > 0 && this.element.ActualHeight > 0;
            }

            /// <summary>
            /// Sets the handler.
            /// </summary>
            /// <param name="element">The element.</param>
            /// <param name="value">The hotspot handler value.</param>
            public static void SetHandler(DependencyObject element, HotspotHandler value)
            {
                Guard.ArgumentIsNotNull(element, () => element);
                element.SetValue(HandlerProperty, value);
            }

            /// <summary>
            /// Gets the handler.
            /// </summary>
            /// <param name="element">The element.</param>
            /// <returns></returns>
            public static HotspotHandler GetHandler(DependencyObject element)
            {
                Guard.ArgumentIsNotNull(element, () => element);
                return (HotspotHandler)element.GetValue(HandlerProperty);
            }

            private void UpdateRegistration()
            {
                // Always unregisters before re-registering, so an id change or unload never leaves
                // the element under a stale id.
                if (IsRegistered)
                {
                    // The field is cleared before calling the manager so the handler is not left
                    // marked registered with that id.
                    string registeredId = this.registeredId;
                    if (!String.IsNullOrEmpty(registeredId))
                    {
                        this.registeredId = null;
                        HotspotManager.Unregister(registeredId, element);
                    }
                }

                // Registers only while loaded and only for a non-empty id; null or empty id leaves
                // the element unregistered.
                if (isLoaded)
                {
                    string hotspotId = HotspotId;
                    if (!String.IsNullOrEmpty(hotspotId))
                    {
                        registeredId = hotspotId;
                        HotspotManager.Register(hotspotId, element);
                    }
                }
            }

            /// <summary>
            /// Gets a value indicating whether this instance is registered.
            /// </summary>
            /// <value>
            /// <c>true</c> if this instance is registered; otherwise, <c>false</c>.
            /// </value>
            private bool IsRegistered
            {
                get { return !String.IsNullOrEmpty(registeredId); }
            }

            /// <summary>
            /// Gets or sets the hotspot id.
            /// </summary>
            /// <value>
            /// The hotspot id.
            /// </value>
            public string HotspotId
            {
                private get { return hotspotId; }
                set
                {
                    if (hotspotId != value)
                    {
                        hotspotId = value;
                        UpdateRegistration();
                    }
                }
            }

            private void Loaded(object sender, RoutedEventArgs e)
            {
                isLoaded = true;
                UpdateRegistration();
            }

            private void Unloaded(object sender, RoutedEventArgs e)
            {
                isLoaded = false;
                UpdateRegistration();
            }
        }

        /// <summary>
        /// One handler per element is stored in an attached property, so later id changes reuse it
        /// instead of adding more Loaded and Unloaded subscriptions.
        /// </summary>
        private static void IdChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            var targets = obj as FrameworkElement;
            if (targets == null)
            {
                // Thrown for any non-FrameworkElement, since registration depends on Loaded and
                // Unloaded events.
                throw new InvalidOperationException(
                    "UI Target can only be applied to a framework element.");
            }

            var id = (string)args.NewValue;

            var handler = HotspotHandler.GetHandler(targets);
            if (handler != null)
            {
                handler.HotspotId = id;
            }
            else
            {
                // Setting HotspotId in the initializer registers at once when the element is
                // already sized.
                var existingHandler = new HotspotHandler(targets)
                    {
                        HotspotId = id
                    };

                HotspotHandler.SetHandler(targets, existingHandler);
            }
        }

        /// <summary>
        /// Gets the unique id of the hotspot.
        /// </summary>
        /// <param name="obj">The dependecy object.</param>
        /// <returns></returns>
        public static string GetId(DependencyObject obj)
        {
            Guard.ArgumentIsNotNull(obj, () => obj);
            return (string)obj.GetValue(IdProperty);
        }

        /// <summary>
        /// Sets the unique id of the hotspot.
        /// </summary>
        /// <param name="obj">The dependecy object.</param>
        /// <param name="value">The value.</param>
        public static void SetId(DependencyObject obj, string value)
        {
            Guard.ArgumentIsNotNull(obj, () => obj);
            obj.SetValue(IdProperty, value);
        }
    }
}
