/*
 * Runs one qualitative detection analysis instance. Run subscribes to the work item's lifecycle
 * events, creates the view (or reuses it), and passes the instance data and internal control dye
 * to its presenter. It also registers the tab title and adds a dirty-state manager tied to the
 * experiment controller. Activation shows the view in the stored workspace, and disposal unhooks
 * the handlers and clears both references. Every member except Run and Name uses the view, so Run
 * must come first.
 */
using System;
using CABDevExpress.SmartPartInfos;
using log4net;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Collections;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Telvimex.LC120.Analysis.Interface;
using Telvimex.LC120.Analysis.QualDetection.DataModel;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;
using Telvimex.LC120.Infrastructure.Common.Services;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Reports.Interface;

namespace Telvimex.LC120.Analysis.QualDetection
{
    public class QualDetectionWorkItemController : AnalyticalViewsControllerBase, IAnalysisInstance, IReportProvider
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(QualDetectionWorkItemController));

        #region Fields
        private QualDetectionView qualDetectionView;

        private IWorkspace workspace;
        #endregion Fields

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "Reference assigned to another object.")]
        public void Run(IWorkspace moduleWorkspace, QualDetectionCreationParameters creationParameters)
        {
            if (creationParameters == null)
                throw new ArgumentNullException("creationParameters");

            // Registering to WorkItem events.
            WorkItem.Activated += new EventHandler(WorkItem_Activated);
            WorkItem.Deactivated += new EventHandler(WorkItem_Deactivated);
            WorkItem.Disposed += new EventHandler(WorkItem_Disposed);

            workspace = moduleWorkspace;

            // Show view
            qualDetectionView = qualDetectionView ?? WorkItem.SmartParts.AddNew<QualDetectionView>();
            qualDetectionView.Presenter.ModuleInstanceData = creationParameters.InstanceData;
            qualDetectionView.Presenter.InternalControlDye = creationParameters.InternalControlDye;

            // Show the view on the workspace
            ISmartPartInfo smartPartInfo = new XtraTabSmartPartInfo();
            smartPartInfo.Title = creationParameters.AnalysisName;
            // Name carries the same text as the tab title.
            Name = creationParameters.AnalysisName;
            WorkItem.RegisterSmartPartInfo(qualDetectionView, smartPartInfo);

            // The work item two levels up must be the experiment's controlled work item, because
            // its controller is dereferenced on the next line.
            var experimentWorkItem = WorkItem.Parent.Parent as ControlledWorkItem<ExperimentWorkItemController>;
            // The manager gets this work item's ID together with the experiment controller.
            WorkItem.Services.Add<IDirtyStateManager>(new ModuleDirtyStateManager(experimentWorkItem.Controller, WorkItem.ID));
        }

        /// <summary>
        /// ThreadOption.Caller runs the handler on the thread that publishes the commit topic.
        /// </summary>
        [EventSubscription("topic://ExperimentCommit", ThreadOption.Caller)]
        public void ExperimentCommitHandler(object sender, EventArgs<string> e)
        {
            var model = qualDetectionView.Presenter.DataModel;
            // A null or uninitialized model is skipped, so committing before data loads leaves the
            // dirty flag untouched.
            if (model != null && model.IsInitialized)
            {
                var settings = qualDetectionView.LayoutViewManager.GetUserSettings();
                // Flags dirty only when the grid's current layout differs from the settings stored
                // in the model.
                if (settings.HasChanged(model.LayoutManagerUserSettings))
                {
                    IDirtyStateManager dirtyState = WorkItem.Services.Get<IDirtyStateManager>();
                    dirtyState.IsDirty = true;
                }
            }
        }

        #region Event Handlers

        private void WorkItem_Activated(object sender, EventArgs e)
        {
            // Each activation shows the same view instance in the workspace passed to Run.
            workspace.Show(qualDetectionView);
        }

        private void WorkItem_Deactivated(object sender, EventArgs e)
        {
        }

        private void WorkItem_Disposed(object sender, EventArgs e)
        {
            // Unregister events.
            WorkItem.Activated -= new EventHandler(WorkItem_Activated);
            WorkItem.Deactivated -= new EventHandler(WorkItem_Deactivated);
            WorkItem.Disposed -= new EventHandler(WorkItem_Disposed);
            // The attribute-declared topic subscription is removed by name, because it is not one
            // of the three handlers unhooked above.
            WorkItem.EventTopics["topic://ExperimentCommit"].RemoveSubscription(this, "ExperimentCommitHandler");

            // Dispose view.
            qualDetectionView = null;
            workspace = null;
        }
        #endregion Event Handlers

        #region Public methods

        public ModuleData GetSerializedData()
        {
            // Pushes the current layout settings into the presenter first, so the serialized
            // module data includes them.
            qualDetectionView.Presenter.UpdateUserSettings(qualDetectionView.LayoutViewManager.GetUserSettings());
            return qualDetectionView.Presenter.GetSerializedModuleData();
        }

        public INavigationItem ReportAsHtml(string path, string name)
        {
            return qualDetectionView.Presenter.HtmlReport(path, name);
        }

        public string Name { get; set; }

        #endregion Public methods
    }
}
