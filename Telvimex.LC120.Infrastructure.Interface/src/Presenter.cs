using System;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Telvimex.LC120.Infrastructure.Interface.Services;

namespace Telvimex.LC120.Infrastructure.Interface
{
    /// <summary>
    /// Base class of the presenters (model-view-presenter). The view creates its presenter
    /// through the work item, sets itself as <see cref="View"/>, calls <see cref="OnViewReady"/>
    /// once it is loaded and disposes the presenter when it is disposed itself; disposing runs
    /// <see cref="OnCloseView"/>, where presenters let go of what they hold.
    /// </summary>
    /// <typeparam name="TView">The view's interface.</typeparam>
    public abstract class Presenter<TView> : IDisposable
    {
        private WorkItem workItem;

        private TView view;

        private bool disposed;

        /// <summary>
        /// Gets or sets the work item the presenter lives in (injected by the builder).
        /// </summary>
        [ServiceDependency]
        public WorkItem WorkItem
        {
            get { return this.workItem; }
            set { this.workItem = value; }
        }

        /// <summary>
        /// Gets or sets the view of this presenter.
        /// </summary>
        public TView View
        {
            get { return this.view; }
            set { this.view = value; }
        }

        /// <summary>
        /// Called by the view once it is loaded.
        /// </summary>
        public virtual void OnViewReady()
        {
        }

        /// <summary>
        /// Called when the view is closed (the presenter is disposed with its view).
        /// </summary>
        public virtual void OnCloseView()
        {
        }

        /// <summary>
        /// Closes the view in the workspace that shows it.
        /// </summary>
        protected virtual void CloseView()
        {
            if (this.workItem == null || this.view == null)
            {
                return;
            }

            IWorkspaceLocatorService locator = this.workItem.Services.Get<IWorkspaceLocatorService>();
            IWorkspace workspace = locator != null ? locator.FindContainingWorkspace(this.workItem, this.view) : null;
            if (workspace != null)
            {
                workspace.Close(this.view);
            }
        }

        /// <summary>
        /// Runs <see cref="OnCloseView"/> once.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Runs <see cref="OnCloseView"/> once when disposing.
        /// </summary>
        /// <param name="disposing">true when called from <see cref="Dispose()"/>.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing && !this.disposed)
            {
                this.disposed = true;
                this.OnCloseView();
            }
        }
    }
}
