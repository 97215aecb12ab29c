using System;
using System.ComponentModel.Composition;
using Telvimex.LabCore.Events;
using Telvimex.LabCore;
using Telvimex.LabCore.UI.Renderer.Events;

namespace Telvimex.LabCore.UI.Renderer.ToolBarArea
{
    /// <summary>
    /// Updates the tool bar model according to the navigation tab changed events.
    /// </summary>
    [Export("Telvimex.LabCore.UI.Renderer.Internal")]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class ToolBarModelUpdater : IDisposable
    {
        private readonly NavigationTabChangedEvent navigationTabChangedEvent;
        private readonly IToolBarModel toolBarModel;
        private readonly SubscriptionToken navigationTabChangedEventToken;
        private bool disposed;

        /// <summary>
        /// Initializes a new instance of the <see cref="ToolBarModelUpdater" /> class.
        /// </summary>
        /// <param name="toolBarModel">The tool bar model. Must not be <c>null</c>.</param>
        /// <param name="eventAggregator">The event aggregator. Must not be <c>null</c>.</param>
        [ImportingConstructor]
        public ToolBarModelUpdater(IToolBarModel toolBarModel, IEventAggregator eventAggregator)
        {
            Guard.ArgumentIsNotNull(toolBarModel, () => toolBarModel);
            Guard.ArgumentIsNotNull(eventAggregator, () => eventAggregator);

            this.navigationTabChangedEvent = eventAggregator.GetEvent<NavigationTabChangedEvent>();
            // The handler runs on the UI thread because it changes tool bar state. The token is
            // kept so Dispose can unsubscribe.
            this.navigationTabChangedEventToken = navigationTabChangedEvent.Subscribe(NavigationTabChanged, ThreadOption.UIThread, true);
            this.toolBarModel = toolBarModel;
        }

        internal void NavigationTabChanged(NavigationTabChangedEventData payload)
        {
            Guard.ArgumentIsNotNull(payload, () => payload);

            // A payload with no selected tab leaves the bar as it is. For ToolBarModel, this
            // collapse is ignored while the bar is locked.
            if (payload.SelectedTab != null)
            {
                toolBarModel.IsToolBarExpanded = false;
            }
        }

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
            // Repeated calls do nothing; the event is unsubscribed only once.
            if (!disposed)
            {
                if (disposing)
                {
                    // Free managed resources
                    navigationTabChangedEvent.Unsubscribe(navigationTabChangedEventToken);
                }

                disposed = true;
            }
        }

        #endregion
    }
}
