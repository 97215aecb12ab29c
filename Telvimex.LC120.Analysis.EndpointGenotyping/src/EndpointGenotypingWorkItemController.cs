/*
 * Drives one endpoint genotyping analysis instance inside its own CAB work item. ModuleController
 * creates the work item, sets its ID and then calls Run. Run hooks the activation and disposal
 * handlers, creates or reuses the view, passes instance data and dyes to its presenter, registers
 * tab info and adds a dirty state manager. Activation shows the view in the workspace given to
 * Run, while disposal detaches the handlers and the commit subscription and drops the view and
 * workspace. Serialization, HTML reports and commit-time dirty checks all go through the view's
 * presenter and layout manager, so they need Run to have run and disposal not to have happened
 * yet.
 */
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Collections;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Telvimex.LC120.Analysis.EndpointGenotyping.DataModel;
using CABDevExpress.SmartPartInfos;
using log4net;
using Telvimex.LC120.Analysis.Interface;
using Telvimex.LC120.Infrastructure.Common.Services;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.Constants;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Reports.Interface;

namespace Telvimex.LC120.Analysis.EndpointGenotyping
{
    /// <summary>
    /// EndpointGenotypingWorkItemController
    /// </summary>
    public class EndpointGenotypingWorkItemController : AnalyticalViewsControllerBase, IAnalysisInstance, IReportProvider
    {
        #region Fields (2)
        /// <summary>
        /// Created on the first Run and reused by later ones; set to null on disposal.
        /// </summary>
        private EndpointGenotypingView endpointGenotypingView;
        /// <summary>
        /// Workspace in which activation shows the view; set by Run and cleared on disposal.
        /// </summary>
        private IWorkspace workspace;

        private static readonly ILog log = LogManager.GetLogger(typeof(EndpointGenotypingWorkItemController));
        #endregion Fields


        #region Methods (10)

        // Public Methods (3) 

        /// <summary>
        /// Gets the serialized data.
        /// </summary>
        /// <returns></returns>
        public ModuleData GetSerializedData()
        {
            // Copies the current layout settings into the presenter first, so the returned data
            // carries the layout as the user left it rather than as it was last loaded.
            endpointGenotypingView.Presenter.UpdateUserSettings(endpointGenotypingView.LayoutViewManager.GetUserSettings());

            return endpointGenotypingView.Presenter.GetSerializedModuleData();
        }

        /// <summary>
        /// This method fires when the controller runs.
        /// </summary>
        public void Run(IWorkspace moduleWorkspace, EndpointGenotypingCreationParameters creationParameters)
        {
            // These handlers are removed again in WorkItem_Disposed, and first here, so a second
            // Run does not attach them twice.
            WorkItem.Activated -= WorkItem_Activated;
            WorkItem.Deactivated -= WorkItem_Deactivated;
            WorkItem.Disposed -= WorkItem_Disposed;
            WorkItem.Activated += WorkItem_Activated;
            WorkItem.Deactivated += WorkItem_Deactivated;
            WorkItem.Disposed += WorkItem_Disposed;
            
            // assing workspace
            workspace = moduleWorkspace;

            // A second Run on the same controller keeps the existing view instead of adding
            // another smart part.
            endpointGenotypingView = endpointGenotypingView ?? WorkItem.SmartParts.AddNew<EndpointGenotypingView>();
            endpointGenotypingView.Presenter.ModuleInstanceData = creationParameters.InstanceData;
            endpointGenotypingView.Presenter.DyesToAnalyze = creationParameters.DyesToAnalyze;

            // register smart part information
            XtraTabSmartPartInfo spInfo = new XtraTabSmartPartInfo();
            spInfo.Title = creationParameters.AnalysisName;
            // Name mirrors the tab title, and both come from the analysis name.
            Name = creationParameters.AnalysisName;
            WorkItem.RegisterSmartPartInfo(endpointGenotypingView, spInfo);

            // register dirty state manager
            ControlledWorkItem<ExperimentWorkItemController> experimentItem = WorkItem.Parent.Parent as ControlledWorkItem<ExperimentWorkItemController>;
            // Added only once per work item. It is tied to WorkItem.ID, which AddAnalysis sets to
            // the caller's analysis id before calling Run.
            if (!WorkItem.Services.ContainsLocal(typeof(IDirtyStateManager)))
            {
                WorkItem.Services.Add<IDirtyStateManager>(new ModuleDirtyStateManager(experimentItem.Controller, WorkItem.ID));
            }
        }

        #region Event Handlers

        /// <summary>
        /// Experiment Commit Handler
        /// </summary>
        [EventSubscription("topic://ExperimentCommit", ThreadOption.Publisher)]
        public void ExperimentCommitHandler(object sender, Telvimex.LC120.Infrastructure.Interface.EventArgs<string> e)
        {
            // Runs on the publishing thread because of ThreadOption.Publisher. It marks the
            // instance dirty only when the model is initialized and the live layout differs from
            // the layout stored in the model; otherwise the dirty state is left as it was.
            var dataModel = endpointGenotypingView.Presenter.DataModel;

            if (dataModel != null && dataModel.IsInitialized)
            {
                var userSettings = endpointGenotypingView.LayoutViewManager.GetUserSettings();
                if (userSettings.HasChanged(dataModel.LayoutManagerUserSettings))
                {
                    // This is the manager registered in Run, so Run must have completed before a
                    // commit is published.
                    var service = WorkItem.Services.Get<IDirtyStateManager>();
                    service.IsDirty = true;
                }
            }
        }
        #endregion Event Handlers

        #region Activation and Deactivation
        /// <summary>
        /// This method activates the work item.
        /// </summary>
        void WorkItem_Activated(object sender, System.EventArgs e)
        {
            // Uses the workspace stored by Run. AddAnalysis calls Activate right after Run, so the
            // view appears as soon as the analysis is added.
            workspace.Show(endpointGenotypingView);
        }

        /// <summary>
        /// This method deactivates the work item.
        /// </summary>
        void WorkItem_Deactivated(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// This method is invoked when the work item is disposed.
        /// </summary>
        void WorkItem_Disposed(object sender, System.EventArgs e)
        {
            WorkItem.Activated -= WorkItem_Activated;
            WorkItem.Deactivated -= WorkItem_Deactivated;
            WorkItem.Disposed -= WorkItem_Disposed;
            // The commit handler was attached through its EventSubscription attribute, so it is
            // removed here by topic and method name.
            WorkItem.EventTopics["topic://ExperimentCommit"].RemoveSubscription(this, "ExperimentCommitHandler");
            
            // After this point GetSerializedData, ReportAsHtml and the commit handler can no
            // longer reach a presenter.
            endpointGenotypingView = null;
            workspace = null;
        }

        /// <summary>
        /// Gets or sets name of the instance.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }
        #endregion Activation and Deactivation        

        #endregion Methods

        #region IReportProvider Members

        public INavigationItem ReportAsHtml(string path, string name)
        {
            // Delegates report generation to the presenter and returns its navigation item
            // unchanged.
            return endpointGenotypingView.Presenter.HtmlReport(path, name);
        }
        #endregion
    }
}
