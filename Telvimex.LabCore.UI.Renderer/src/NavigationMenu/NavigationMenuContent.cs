/*
 * Presents the sub targets of a forwarding navigation target as root menu items and tracks which
 * one is selected. The constructor builds one root item per sub target from its base route,
 * selects the item that matches the active sub target, and subscribes to the target's
 * PropertyChanged. When ActiveSubTarget changes, the selection is recomputed and announced, and
 * Dispose removes the subscription.
 */
namespace Telvimex.LabCore.UI.Renderer.NavigationMenu
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;

    using Telvimex.LabCore.Collections;
    using Telvimex.LabCore.ComponentModel;
    using Telvimex.LabCore.UI.Navigation.Routing;
    using Telvimex.LabCore.UI.Renderer.ContentTargetArea;

    public class NavigationMenuContent : ObservableObject, INavigationMenuContent, IDisposable
    {
        private readonly IForwardingNavigationTarget forwardingNavigationTarget;

        /// <summary>
        /// Compared with PropertyChangedEventArgs.PropertyName so that only ActiveSubTarget changes
        /// refresh the selection.
        /// </summary>
        private readonly string activeSubTargetPropertyName;

        public NavigationMenuContent(IForwardingNavigationTarget forwardingNavigationTarget)
        {
            Guard.ArgumentIsNotNull(() => forwardingNavigationTarget);

            this.forwardingNavigationTarget = forwardingNavigationTarget;
            this.forwardingNavigationTarget.PropertyChanged += this.ForwardingNavigationTargetPropertyChanged;

            this.activeSubTargetPropertyName =
                UI.Controls.Tools.ReflectionTools.GetPropertyName<IForwardingNavigationTarget, ITabNavigationTarget>(
                    target => target.ActiveSubTarget);

            // Items keep the order of SubTargets; CreateRootMenuItem is virtual and is called
            // inside this constructor, so an override runs before a derived class's constructor
            // body.
            this.MenuItems =
                this.forwardingNavigationTarget.SubTargets.Select(t => this.CreateRootMenuItem(t.BaseRoute))
                    .ToCollection();

            // Set without a change notification because no listener exists yet; this is null when
            // no sub target is active.
            this.SelectedMenuItem = this.ActiveWorkplaceMenuItem;
        }

        private void ForwardingNavigationTargetPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // react only on subtarget changes
            if (e.PropertyName != this.activeSubTargetPropertyName)
            {
                return;
            }

            this.SelectedMenuItem = this.ActiveWorkplaceMenuItem;
            // SelectedMenuItem is a plain auto-property, so the change notification has to be
            // raised here explicitly.
            this.OnPropertyChanged(() => this.SelectedMenuItem);
        }

        /// <summary>
        /// Gets the workplace menu entry that is associated with the currently active forwarding target
        /// </summary>
        private NavigationMenuItem ActiveWorkplaceMenuItem
        {
            get
            {
                // Compares each item's request URI with the segment URI built from the active sub
                // target's base route, and yields null when no sub target is active or no item
                // matches.
                return this.MenuItems.FirstOrDefault(
                    m =>
                        this.forwardingNavigationTarget.ActiveSubTarget != null
                        && m.NavigationRequest.RequestUri
                        == RouteBuilder.GetSegmentUri(this.forwardingNavigationTarget.ActiveSubTarget.BaseRoute));
            }
        }

        public NavigationMenuItem SelectedMenuItem { get; private set; }

        public Collection<NavigationMenuRootItem> MenuItems { get; private set; }

        protected virtual NavigationMenuRootItem CreateRootMenuItem(IRoute workplaceRoute)
        {
            return new NavigationMenuRootItem(UI.Navigation.Request.For(workplaceRoute));
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.forwardingNavigationTarget.PropertyChanged -= this.ForwardingNavigationTargetPropertyChanged;
            }
        }
    }
}
