namespace Telvimex.LC120.Infrastructure.Interface
{
    using Telvimex.LC120.Infrastructure.Interface.Services;

    using Microsoft.Practices.CompositeUI;
    using Microsoft.Practices.CompositeUI.Collections;

    /// <summary>
    /// Class of work item controller.
    /// </summary>
    public abstract class WorkItemController : IWorkItemController
    {
        /// <summary>
        /// The work item of the controller.
        /// </summary>
        private WorkItem _workItem;

        #region Service Accessors

        /// <summary>
        /// Gets ActionCatalogService.
        /// </summary>
        public IActionCatalogService ActionCatalogService
        {
            get
            {
                // Resolved from the work item on every read, so the value follows whatever service
                // is registered at that moment; this throws if WorkItem has not been injected yet.
                return this._workItem.Services.Get<IActionCatalogService>();
            }
        }

        #endregion

        /// <summary>
        /// Gets or sets WorkItem.
        /// </summary>
        [ServiceDependency]
        public WorkItem WorkItem
        {
            get { return this._workItem; }
            // Set by the Composite UI builder through the ServiceDependency attribute; members
            // that use WorkItem need it set first.
            set { this._workItem = value; }
        }

        /// <summary>
        /// Run the work item's logic.
        /// </summary>
        public virtual void Run()
        {
        }

        #region Protected methods

        /// <summary>
        /// The show view in workspace.
        /// </summary>
        /// <param name="workspaceName">
        /// The workspace name.
        /// </param>
        /// <typeparam name="TView">
        /// </typeparam>
        /// <returns>
        /// </returns>
        protected virtual TView ShowViewInWorkspace<TView>(string workspaceName)
        {
            // Add the page view to the work item
            TView view = this.WorkItem.SmartParts.AddNew<TView>();

            // Show it
            this.WorkItem.Workspaces[workspaceName].Show(view);

            // Each call adds a new smart part, so calling twice shows two separate views rather
            // than reusing one.
            return view;
        }

        /// <summary>
        /// Show view in workspace.
        /// </summary>
        /// <param name="viewId">viewId is parameter used for identifying view.</param>
        /// <param name="workspaceName">workspaceName is the parameter for workspace identification.</param>
        /// <typeparam name="TView">
        /// </typeparam>
        /// <returns>
        /// </returns>
        protected virtual TView ShowViewInWorkspace<TView>(string viewId, string workspaceName)
        {
            TView view = default(TView);
            // Reuses the view registered under viewId so repeated calls show the same instance
            // instead of adding a duplicate.
            if (this.WorkItem.SmartParts.Contains(viewId))
            {
                // Get does the lookup with TView, so a smart part with this id but another type
                // does not come back as that view.
                view = this.WorkItem.SmartParts.Get<TView>(viewId);
            }
            else
            {
                view = this.WorkItem.SmartParts.AddNew<TView>(viewId);
            }

            // Show it
            this.WorkItem.Workspaces[workspaceName].Show(view);

            // The returned view is owned by the work item's SmartParts collection, whether newly
            // added or reused.
            return view;
        }

        #endregion
    }
}
