using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using Telvimex.LabCore.Collections;
using Telvimex.LabCore.Tracing;
using Telvimex.LabCore;
using Telvimex.LabCore.UI;
using Telvimex.LabCore.UI.ToolBarArea;

namespace Telvimex.LabCore.UI.Renderer.ToolBarArea
{
    /// <summary>
    /// Implementation of the <see cref="IToolBarModel"/> interface used by the Telvimex LabCore Framework.
    /// </summary>
    /// <remarks>
    /// To be discoverable with MEF, export this class as <see cref="IToolBarModel"/> with a
    /// PartCreationPolicy of NonShared. This allows multiple instances of the tool bar model to exist, that is,
    /// you can get one instance per tool bar in the application normally only one tool bar is needed.
    /// </remarks>
    public class ToolBarModel : IToolBarModel, IDisposable
    {
        private readonly ReadOnlyCollection<PortletListItem> portletConfiguration;
        private readonly ReadOnlyCollection<PortletListItem> disabledPortlets;
        private readonly IServiceLocator serviceLocator;
        private readonly IToolBarLockModel toolBarLockModel;
        private ReadOnlyCollection<IToolBarItem> items;
        private bool isInitialized;
        private IToolBarItem defaultToolBarItem;
        private bool disposed;
        private bool isToolBarExpanded;
        private IToolBarItem activeToolBarItem;
        private bool? wasExpandedBeforeLock;
        private IToolBarItem activeToolBarItemBeforeLock;
        private bool transitioningFromActiveToolBarItem;
        private bool transitioningToActiveToolBarItem;

        /// <summary>
        /// Initializes a new instance of the <see cref="ToolBarModel"/> class for the specified portlet configuration
        /// using the given service locator to retrieve the <see cref="IToolBarItem"/> instances.
        /// </summary>
        /// <param name="portletConfiguration">The list of portlets to choose from. Must not be <c>null</c>.</param>
        /// <param name="disabledPortlets">List of portlets disabled by configuration. This must be generated using the same <see cref="IPortletListConfiguration"/> object used in the portletConfiguration.</param>
        /// <param name="toolBarLockModel">Lock model used to lock or unlock the tool bar. Must not be <c>null</c>.</param>
        /// <param name="serviceLocator">The service locator used to instantiate the tool bar items. Must not be <c>null</c>.</param>
        public ToolBarModel(IEnumerable<PortletListItem> portletConfiguration, IEnumerable<PortletListItem> disabledPortlets, IToolBarLockModel toolBarLockModel, IServiceLocator serviceLocator)
        {
            Guard.ArgumentIsNotNull(portletConfiguration, () => portletConfiguration);
            Guard.ArgumentIsNotNull(disabledPortlets, () => disabledPortlets);
            Guard.ArgumentIsNotNull(toolBarLockModel, () => toolBarLockModel);
            Guard.ArgumentIsNotNull(serviceLocator, () => serviceLocator);

            this.portletConfiguration = new ReadOnlyCollection<PortletListItem>(portletConfiguration.ToList());
            this.disabledPortlets = new ReadOnlyCollection<PortletListItem>(disabledPortlets.ToList());
            this.toolBarLockModel = toolBarLockModel;
            this.serviceLocator = serviceLocator;

            this.isToolBarExpanded = this.portletConfiguration.Any(s => s.IsDefault);
            toolBarLockModel.IsLockedChanged += LockChanged;
        }

        /// <summary>
        /// Unlocking without a prior lock is harmless, because OnUnlock ignores an unlock that has
        /// no snapshot.
        /// </summary>
        private void LockChanged(object sender, IsLockedChangedEventArgs e)
        {
            if (e.IsLocked)
            {
                OnLock();
            }
            else
            {
                OnUnlock();
            }
        }

        private void OnLock()
        {
            // Snapshot before anything changes, so OnUnlock can restore the bar as the user left
            // it.
            this.wasExpandedBeforeLock = IsToolBarExpanded;
            this.activeToolBarItemBeforeLock = activeToolBarItem;

            // Only non-lockable items may open while locked, because SetExpanded refuses to expand
            // lockable items then. This call also builds the items if that has not happened yet.
            var itemToOpen = GetItemToOpenWhileLocked();
            if (itemToOpen != null && !IsExpanded(itemToOpen))
            {
                SetExpanded(itemToOpen, true);
            }
            else
            {
                // Expanding is allowed while locked; the lock only blocks collapsing.
                IsToolBarExpanded = true;
            }
        }

        private bool IsExpanded(IToolBarItem item)
        {
            // An item counts as expanded only when it is the active one and the bar itself is
            // open.
            return ReferenceEquals(activeToolBarItem, item) && IsToolBarExpanded;
        }

        private void OnUnlock()
        {
            // A null snapshot means no lock is pending, so a repeated unlock does nothing.
            if (!wasExpandedBeforeLock.HasValue)
            {
                return;
            }

            if (!wasExpandedBeforeLock.Value)
            {
                IsToolBarExpanded = false;

                // As this resets the active tool bar item we have to set back the active tool bar item
                // for future tool bar state switches.
                activeToolBarItem = activeToolBarItemBeforeLock;
                return;
            }
            else
            {
                // The item that was active before the lock wins over the default item.
                SetExpanded(activeToolBarItemBeforeLock ?? defaultToolBarItem, true);
            }

            // Clear the snapshot so the next unlock is a no-op until the bar is locked again.
            wasExpandedBeforeLock = null;
        }

        /// <summary>
        /// The order of preference is the default item, then the active item, then the first
        /// non-lockable item. This returns null when every item is lockable.
        /// </summary>
        private IToolBarItem GetItemToOpenWhileLocked()
        {
            EnsureInitialized();

            // Default item if not lockable
            if (defaultToolBarItem != null && !defaultToolBarItem.IsLockable)
            {
                return defaultToolBarItem;
            }

            // Active item if not lockable
            if (activeToolBarItem != null && !activeToolBarItem.IsLockable)
            {
                return activeToolBarItem;
            }

            // First not lockable item
            return Items.FirstOrDefault(item => !item.IsLockable);
        }

        /// <summary>
        /// Re-creates the tool bar item configuration. If the model is not initialized it will be initialized.
        /// </summary>
        public void RecreateToolBarItems()
        {
            // Except matches disabled portlets by Name, not by reference. It also yields distinct
            // results, so two entries with the same name produce a single item.
            var toolBarItems = portletConfiguration
                .Except(disabledPortlets, new PortletNameComparer())
                .Select(s => new { ToolBarItem = CreateToolBarItem(s), s.IsDefault })
                .ToList();

            this.items = toolBarItems.Select(s => s.ToolBarItem).ToReadOnlyCollection();
            // If several entries are marked as default, the first one wins.
            this.defaultToolBarItem = toolBarItems.Where(s => s.IsDefault).Select(s => s.ToolBarItem).FirstOrDefault();
            
            // Set the currently visible tool bar item to the default or first item of the tool bar.
            this.activeToolBarItem = defaultToolBarItem ?? items.FirstOrDefault();

            // Set before writing IsExpanded, so that a call back into this model from the item
            // does not re-enter RecreateToolBarItems.
            this.isInitialized = true;
            // The item is expanded directly, so no state events are raised during the build.
            if (isToolBarExpanded && this.activeToolBarItem != null)
            {
                this.activeToolBarItem.IsExpanded = true;
            }
        }

        private IToolBarItem CreateToolBarItem(PortletListItem item)
        {
            // A failed check throws before any field is assigned, so the previous items stay in
            // place.
            if (!typeof(IToolBarItem).IsAssignableFrom(item.PortletType))
            {
                string message = string.Format(CultureInfo.InvariantCulture, "The configured portlet {0} must implement {1} but does not.", item.PortletType.AssemblyQualifiedName ?? item.PortletType.Name, typeof(IToolBarItem).Name);
                Tracer.Create<ToolBarModel>().Error(message);
                throw new InvalidOperationException(message);
            }

            try
            {
                return (IToolBarItem)serviceLocator.Resolve(item.PortletType);
            }
            catch (Exception ex)
            {
                Tracer.Create<ToolBarModel>().Exception(ex, string.Format(CultureInfo.InvariantCulture, "Could not resolve or instantiate portlet of type {0}.", item.PortletType.AssemblyQualifiedName ?? item.PortletType.Name));
                // Rethrow after tracing; the whole rebuild is aborted.
                throw;
            }
        }

        private void EnsureInitialized()
        {
            if (!isInitialized)
            {
                RecreateToolBarItems();
            }
        }

        /// <summary>
        /// Gets whether the tool bar model is locked preventing switch between the 
        /// expanded/collapsed state or expanding while collapse or the other way around.
        /// </summary>
        public bool IsLocked
        {
            get { return toolBarLockModel.IsLocked; }
        }

        /// <summary>
        /// Gets an indication whether the tool bar is currently expanded, i.e. items are
        /// shown.
        /// </summary>
        /// <remarks>Returns true if any item is expanded, otherwise false.</remarks>
        public bool IsToolBarExpanded
        {
            get { return isToolBarExpanded; }
            set
            {
                // Collapsing while locked is ignored. Any change while the old item is being
                // collapsed is ignored, and so is a collapse while the new item is being expanded.
                if (IsLocked && !value || transitioningFromActiveToolBarItem || (transitioningToActiveToolBarItem && !value))
                {
                    return;
                }

                if (isToolBarExpanded != value)
                {
                    var oldState = new ToolBarState(isToolBarExpanded, activeToolBarItem);
                    var newState = new ToolBarState(value, activeToolBarItem);

                    // Handlers see the old state, because nothing has been changed yet. A cancel
                    // leaves the model untouched.
                    bool cancel = OnIsToolBarExpandedChanging(oldState, newState);
                    if (cancel)
                    {
                        return;
                    }

                    // The field is updated before the item, so a callback from the item reads the
                    // new value.
                    this.isToolBarExpanded = value;
                    if (activeToolBarItem != null)
                    {
                        activeToolBarItem.IsExpanded = value;
                    }

                    OnIsToolBarExpandedChanged(oldState, newState);
                }
            }
        }

        /// <summary>
        /// An event for the <see cref="ToolBarStateChanging"/> event.
        /// </summary>
        public event EventHandler<ToolBarStateChangingEventArgs> ToolBarStateChanging;

        private bool OnIsToolBarExpandedChanging(ToolBarState oldState, ToolBarState newState)
        {
            bool cancel = false;
            // Copy the handler to a local so an unsubscription between the check and the call
            // cannot null it.
            var handler = this.ToolBarStateChanging;
            if (handler != null)
            {
                var args = new ToolBarStateChangingEventArgs(oldState, newState);
                handler(this, args);
                // All handlers share one args object; the Cancel value after the last handler
                // decides.
                cancel = args.Cancel;
            }

            return cancel;
        }

        /// <summary>
        /// An event for the <see cref="ToolBarStateChanged"/> event.
        /// </summary>
        public event EventHandler<ToolBarStateChangedEventArgs> ToolBarStateChanged;

        private void OnIsToolBarExpandedChanged(ToolBarState oldState, ToolBarState newState)
        {
            var handler = this.ToolBarStateChanged;
            if (handler != null) 
            {
                handler(this, new ToolBarStateChangedEventArgs(oldState, newState));
            }
        }

        #region IToolBarModel Members

        /// <summary>
        /// Gets the tool bar items.
        /// </summary>
        /// <value>The tool bar items.</value>
        public ReadOnlyCollection<IToolBarItem> Items
        {
            get
            {
                // The first read builds the items lazily.
                EnsureInitialized();
                return items;
            }
        }

        private void EnsureToolBarItemValid(IToolBarItem toolBarItem)
        {
            Guard.ArgumentIsNotNull(toolBarItem, () => toolBarItem);
            // Membership is by reference; an equal but distinct instance is rejected.
            if (Items.All(item => item != toolBarItem))
            {
                throw new ArgumentException("The supplied tool bar item is not part of the current toolbar.");
            }
        }

        /// <summary>
        /// Toggles the expanded state of a specified tool bar item, or expands or collapses a tool bar item.
        /// </summary>
        /// <returns>True if the given tool bar item expanded state was successfully set to the value specified by the expand parameter, and false if it was not.</returns>
        /// <param name="toolBarItem">The tool bar item whose expanded state will be toggled, expanded, or collapsed.</param>
        /// <param name="expanded">True to expand the tool bar item; or false to collapse the tool bar item.</param>
        public bool SetExpanded(IToolBarItem toolBarItem, bool expanded)
        {
            Guard.ArgumentIsNotNull(toolBarItem, () => toolBarItem);
            EnsureToolBarItemValid(toolBarItem);

            // This is a call back from the old item while it is collapsing. Nothing changes; only
            // collapsing that same item reports success.
            if (transitioningFromActiveToolBarItem)
            {
                // Return true when collapsing /transitioning to the last active tool bar item
                return ReferenceEquals(activeToolBarItem, toolBarItem) && !expanded;
            }

            // This is a call back from the new item while it is expanding. The call reports the
            // requested value for that item and refuses all other items.
            if (transitioningToActiveToolBarItem)
            {
                if (ReferenceEquals(activeToolBarItem, toolBarItem))
                {
                    // While transitioning to the new tool bar item the expanded state must be kept.
                    return expanded;
                }

                return false;
            }

            // Collapse requests fall through here; only expanding a lockable item is refused.
            if (IsLocked && toolBarItem.IsLockable && expanded)
            {
                return false;
            }

            if (isToolBarExpanded == expanded && ReferenceEquals(toolBarItem, activeToolBarItem))
            {
                // Already set
                return true;
            }

            if (expanded)
            {
                // Change to expanded state
                var oldItem = activeToolBarItem;
                var oldState = new ToolBarState(isToolBarExpanded, oldItem);
                var newState = new ToolBarState(true, toolBarItem);

                // Changing names the new item before it is activated, so a cancel leaves the old
                // item active.
                bool cancel = OnIsToolBarExpandedChanging(oldState, newState);
                if (!cancel)
                {
                    ActivateToolBarItem(toolBarItem);

                    // The field is written directly, so the setter's lock check is skipped and
                    // only one Changing/Changed pair is raised.
                    if (!isToolBarExpanded)
                    {
                        this.isToolBarExpanded = true;
                    }

                    OnIsToolBarExpandedChanged(oldState, newState);
                }
            }
            else
            {
                // Change to collapsed state, we only collapse on requests from the navigation bar,
                // that means the selected tool bar item is always collapsed. If it is not, the toolbar is collapsed.
                if (ReferenceEquals(activeToolBarItem, toolBarItem))
                {
                    IsToolBarExpanded = false;
                }
            }

            // The result reflects the actual state, so a cancelled or ignored request returns
            // false.
            return isToolBarExpanded == expanded && ReferenceEquals(toolBarItem, activeToolBarItem);
        }

        /// <summary>
        /// Switches the active tool bar item to the given tool bar item and expands it. The previously active item will be collapsed.
        /// </summary>
        /// <param name="toolBarItem">The tool bar item which shall get active. Must not be <c>null</c>.</param>
        private void ActivateToolBarItem(IToolBarItem toolBarItem)
        {
            Guard.ArgumentIsNotNull(toolBarItem, () => toolBarItem);

            // SetExpanded checks this first, and OnLock picks only non-lockable items, so callers
            // do not normally reach the throw.
            if (IsLocked && toolBarItem.IsLockable)
            {
                throw new ArgumentException("The tool bar item cannot be expanded because it is lockable and the tool bar is locked.");
            }

            if (!ReferenceEquals(activeToolBarItem, toolBarItem))
            {
                if (activeToolBarItem != null)
                {
                    transitioningFromActiveToolBarItem = true;
                    try
                    {
                        // activeToolBarItem still names the old item here, which lets SetExpanded
                        // recognise this call back. The finally block clears the flag even if the
                        // setter throws.
                        activeToolBarItem.IsExpanded = false;
                    }
                    finally
                    {
                        transitioningFromActiveToolBarItem = false;
                    }
                }

                this.activeToolBarItem = toolBarItem;
            }

            // Expand even when the item was already active, so its own IsExpanded matches the bar.
            transitioningToActiveToolBarItem = true;
            try
            {
                toolBarItem.IsExpanded = true;
            }
            finally
            {
                transitioningToActiveToolBarItem = false;
            }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Disposes of resources associated with this object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Performs the actual resource disposal.
        /// </summary>
        /// <param name="disposing"><c>true</c> if the object is being disposed, <c>false</c> if it is being finalized.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls do nothing.
            if (!disposed)
            {
                if (disposing)
                {
                    // Free managed resources
                    toolBarLockModel.IsLockedChanged -= LockChanged;
                }

                disposed = true;
            }
        }

        #endregion

        /// <summary>
        /// Two portlets are equal when their Name strings are equal (ordinal, case-sensitive).
        /// Equal names give equal hashes. Null items are rejected.
        /// </summary>
        private class PortletNameComparer : IEqualityComparer<PortletListItem>
        {
            public bool Equals(PortletListItem x, PortletListItem y)
            {
                Guard.ArgumentIsNotNull(x, () => x);
                Guard.ArgumentIsNotNull(y, () => y);
                return x.Name == y.Name;
            }

            public int GetHashCode(PortletListItem obj)
            {
                Guard.ArgumentIsNotNull(obj, () => obj);
                return obj.Name.GetHashCode();
            }
        }
    }

}
