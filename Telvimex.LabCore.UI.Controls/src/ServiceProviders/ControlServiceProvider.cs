using System;
using System.Windows;
using System.Windows.Media;

namespace Telvimex.LabCore.UI.Controls.ServiceProviders
{
    /// <summary>
    /// Attaches a service provider to an element; an element without one of its own uses that of its
    /// nearest ancestor that has one.
    /// </summary>
    public static class ControlServiceProvider
    {
        public static readonly DependencyProperty ServiceProviderProperty = DependencyProperty.RegisterAttached(
            "ServiceProvider", typeof(IServiceProvider), typeof(ControlServiceProvider), new PropertyMetadata(null));

        public static void SetServiceProvider(DependencyObject element, IServiceProvider value)
        {
            Guard.ArgumentIsNotNull(element, () => element);
            element.SetValue(ServiceProviderProperty, value);
        }

        /// <summary>The service provider of the element or of its nearest ancestor, or null.</summary>
        public static IServiceProvider GetServiceProvider(DependencyObject element)
        {
            for (var current = element; current != null; current = Parent(current))
            {
                var provider = (IServiceProvider)current.GetValue(ServiceProviderProperty);
                if (provider != null)
                {
                    return provider;
                }
            }
            return null;
        }

        private static DependencyObject Parent(DependencyObject element)
        {
            var frameworkElement = element as FrameworkElement;
            if (frameworkElement != null && frameworkElement.Parent != null)
            {
                return frameworkElement.Parent;
            }
            return element is Visual ? VisualTreeHelper.GetParent(element) : null;
        }
    }
}
