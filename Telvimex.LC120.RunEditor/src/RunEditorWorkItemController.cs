/*
 * Controls one run-editor view inside an experiment's work item. Run takes the parent experiment
 * work item and creates or reuses the view. It loads the view with the first experiment of the
 * first project, the available categories and the global configuration, then registers it as a tab
 * titled Run Editor. The view is shown whenever the work item is activated. CleanUp reverses this
 * and must follow Run, since it uses the stored workspace and view.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Microsoft.Practices.CompositeUI.Collections;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Reports.Interface;

namespace Telvimex.LC120.RunEditor
{
    /// <summary>
    /// The SmartPart controller for the run editor.
    /// </summary>
    public class RunEditorWorkItemController : WorkItemController, IReportProvider
    {
        #region Fields

        /// <summary>
        /// Null if the parent is not a ControlledWorkItem&lt;ExperimentWorkItemController&gt;, in
        /// which case Run throws when it reads the domain model.
        /// </summary>
        private ControlledWorkItem<ExperimentWorkItemController> experimentWorkItem;
        private RunEditorView runEditorView;
        private IWorkspace workspace;

        #endregion Fields

        #region Methods

        /// <summary>
        /// Gets called when cleanup is needed
        /// </summary>
        public void CleanUp()
        {
            // Unsubscribe the event handlers.
            WorkItem.Activated -= WorkItem_Activated;
            WorkItem.Deactivated -= WorkItem_Deactivated;

            // The handlers are removed before the view is closed, disposed and nulled, so a later
            // activation cannot call workspace.Show on it; the next Run creates a new view.
            workspace.Close(runEditorView);
            WorkItem.Items.Remove(runEditorView);
            
            runEditorView.Dispose();
            runEditorView = null;
        }

        /// <summary>
        /// Runs the run editor controller.
        /// </summary>
        /// <param name="runEditorWorkspace">The workspace.</param>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "Disposable item assigned to other object.")]
        public void Run(IWorkspace runEditorWorkspace)
        {
            experimentWorkItem = WorkItem.Parent as ControlledWorkItem<ExperimentWorkItemController>;
            WorkItem.Activated += WorkItem_Activated;
            WorkItem.Deactivated += WorkItem_Deactivated;

            workspace = runEditorWorkspace;

            // Reuses a view left from an earlier Run; after CleanUp the field is null and a new
            // view is added to this WorkItem's smart parts.
            runEditorView = runEditorView ?? WorkItem.SmartParts.AddNew<RunEditorView>();
            runEditorView.AutoScroll = true;

            DimStudy domainModel = experimentWorkItem.Controller.GetDomainModel();
            // First() throws if the domain model has no project or the first project has no
            // experiment.
            runEditorView.Presenter.SetExperiment(domainModel.DimProject.First().DimExperiment.First());
            runEditorView.Presenter.SetCategories(experimentWorkItem.Controller.GetAvailableCategories());
            
            IGlobalConfigurationService globalConfig = experimentWorkItem.Services.Get<IGlobalConfigurationService>();

            runEditorView.Presenter.SetGlobalConfig(globalConfig.GetGlobalConfiguration());

            ISmartPartInfo workspaceItem = new CABDevExpress.SmartPartInfos.XtraTabSmartPartInfo();
            workspaceItem.Title = "Run Editor";

            // Registering the info makes the workspace show the view as a tab titled Run Editor
            // when WorkItem_Activated calls Show.
            WorkItem.RegisterSmartPartInfo(runEditorView, workspaceItem);
        }

        #endregion Methods

        #region Callback handlers

        private void WorkItem_Activated(object sender, EventArgs e)
        {
            workspace.Show(runEditorView);
        }

        private void WorkItem_Deactivated(object sender, EventArgs e)
        {
            // Nothing to do in this case.
        }

        #endregion Callback handlers

        #region IReportProvider Members

        /// <summary>
        /// Reports the specified output dir.
        /// </summary>
        /// <param name="path">The output directory.</param>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        public INavigationItem ReportAsHtml(string path, string name)
        {
            // Works only between Run and CleanUp, since runEditorView is null outside that span.
            return runEditorView.Presenter.ReportInHTML(path, name);
        }

        #endregion
    }
}
