/*
 * Controller for the editor work item that sits under one experiment work item. Run registers a
 * dirty state manager built from the parent experiment's controller, so the parent must be set
 * first. The properties dialog and the HTML report each use a short-lived properties view that
 * lives in this work item only for that call.
 */
using System.Diagnostics.CodeAnalysis;
using Telvimex.LC120.Infrastructure.Common.Services;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Reports.Interface;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;

namespace Telvimex.LC120.ExperimentEditor
{
    internal class ExperimentEditorWorkItemController : AnalyticalViewsControllerBase, IReportProvider
    {
        /// <summary>
        /// Parent experiment work item, captured in Run.
        /// </summary>
        private ControlledWorkItem<ExperimentWorkItemController> experimentWorkItem;

        public void OpenExperimentProperties()
        {
            // The view is added to the work item, and only removed in the finally block, so its
            // presenter can be built with this work item's services.
            var propertiesView = WorkItem.SmartParts.AddNew<ExperimentPropertiesView>();
            try
            {
                using(propertiesView)
                    propertiesView.ShowDialog();
            }
            finally
            {
                // Removal runs even if ShowDialog throws, so repeated openings do not pile up
                // views in SmartParts.
                WorkItem.SmartParts.Remove(propertiesView);
            }
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification="Disposable item assigned to other object.")]
        public void Run()
        {
            // The as-cast yields null when the parent is another work item type, and reading
            // Controller on the next line would then throw.
            this.experimentWorkItem = WorkItem.Parent as ControlledWorkItem<ExperimentWorkItemController>;
            // The manager is tied to the experiment controller and keyed by this work item's ID,
            // and is exposed to the work item as its IDirtyStateManager.
            ModuleDirtyStateManager dirtyStateManager = new ModuleDirtyStateManager(this.experimentWorkItem.Controller, WorkItem.ID);
            WorkItem.Services.Add<IDirtyStateManager>(dirtyStateManager);
        }

        public Telvimex.LC120.Reports.Interface.INavigationItem ReportAsHtml(string path, string name)
       {
            // Uses the same add, dispose and remove cycle as OpenExperimentProperties, but asks
            // the presenter for a report instead of showing the dialog.
            var propertiesView = WorkItem.SmartParts.AddNew<ExperimentPropertiesView>();
            INavigationItem retval = null;
            try
            {
                using(propertiesView)
                    retval = propertiesView.Presenter.HtmlReport(path, name);
            }
            finally
            {
                WorkItem.SmartParts.Remove(propertiesView);
            }
            // The navigation item is returned after the view that built it has been disposed and
            // removed.
            return retval;
        }
    }
}
