/*
 * Controls one HRM analysis inside an experiment's work item tree. Run must be called first. It
 * hooks the work item's events, creates or reuses the HRM view, hands the creation parameters to
 * the view's presenter and registers a dirty-state service for the experiment. Showing the view on
 * activation, the commit handler, serialization and the HTML report all go through the view and
 * presenter stored by Run. Disposal unhooks those handlers and drops the view and workspace
 * references, so these calls need a Run that has not yet been followed by disposal.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Telvimex.LC120.Analysis.Hrm.DataModel;
using Telvimex.LC120.Analysis.Hrm.Interop;
using Telvimex.LC120.Analysis.Interface;
using Telvimex.LC120.Analysis.Interface.Services;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;
using Telvimex.LC120.Infrastructure.Common.DataModel;
using Telvimex.LC120.Infrastructure.Common.Services;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Reports.Interface;

namespace Telvimex.LC120.Analysis.Hrm
{
    public class HrmWorkItemController : AnalyticalViewsControllerBase, IAnalysisInstance, IReportProvider 
    {
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification="Reference assigned to another object.")]
        public void Run(
            IWorkspace moduleWorkspace,
            HrmCreationParameters creationParameters)
        {
            if (creationParameters == null)
            {
                throw new ArgumentNullException("creationParameters");
            }

            // Each handler added here is removed in WorkItem_Disposed. The removal works because
            // delegates with the same target and method compare equal.
            WorkItem.Activated += new EventHandler(this.WorkItem_Activated);
            WorkItem.Deactivated += new EventHandler(this.WorkItem_Deactivated);
            WorkItem.Disposed += new EventHandler(this.WorkItem_Disposed);

            this.workspace = moduleWorkspace;
            // An existing view is kept, so a repeated Run only refreshes the presenter's input.
            this.hrmView = this.hrmView ?? WorkItem.SmartParts.AddNew<HrmView>();

            this.hrmView.Presenter.ModuleInstanceData = creationParameters.InstanceData;
            this.hrmView.Presenter.GeneToAnalyze = creationParameters.GeneToAnalyze;
            this.hrmView.Presenter.MeltingStepNumber = creationParameters.MeltingStepNumber;

            ISmartPartInfo smartPartInfo = new CABDevExpress.SmartPartInfos.XtraTabSmartPartInfo();
            smartPartInfo.Title = creationParameters.AnalysisName;
            WorkItem.RegisterSmartPartInfo(this.hrmView, smartPartInfo);

            // Provide the IDirtyStateManager service to modify the experiments dirty status
            ControlledWorkItem<ExperimentWorkItemController> experimentWorkItems = WorkItem.Parent.Parent as ControlledWorkItem<ExperimentWorkItemController>;
            // The work item two levels up must be a
            // ControlledWorkItem<ExperimentWorkItemController>. The manager gets that controller
            // and this work item's ID.
            WorkItem.Services.Add<IDirtyStateManager>(new ModuleDirtyStateManager(experimentWorkItems.Controller, WorkItem.ID));
        }

        /// <summary>
        /// Runs on the publisher's thread when the experiment commits, and does nothing until the
        /// data model is initialized. It sets the dirty flag when the view's current layout
        /// settings differ from those held by the data model, and never clears it. It depends on
        /// the IDirtyStateManager registered in Run.
        /// </summary>
        [EventSubscription("topic://ExperimentCommit", ThreadOption.Publisher)]
        public void ExperimentCommitHandler(object sender, EventArgs<string> e)
        {
            HrmDataModel dataModel = this.hrmView.Presenter.DataModel;

            if (dataModel != null && dataModel.IsInitialized)
            {
                UserConfigurationContainer userSettings = this.hrmView.LayoutViewManager.GetUserSettings();
                bool dataModelChanged = userSettings.HasChanged(dataModel.LayoutManagerUserSettings);

                if (dataModelChanged)
                {
                    IDirtyStateManager dirtyStateManager = base.WorkItem.Services.Get<IDirtyStateManager>();
                    dirtyStateManager.IsDirty = true;
                }
            }
        }

        #region Private Event Handler Methods

        private void WorkItem_Activated(object sender, EventArgs e)
        {
            // Uses the workspace stored in Run.
            this.workspace.Show(this.hrmView);
        }

        private void WorkItem_Deactivated(object sender, EventArgs e)
        {
        }

        private void WorkItem_Disposed(object sender, EventArgs e)
        {
            WorkItem.Activated -= new EventHandler(this.WorkItem_Activated);
            WorkItem.Deactivated -= new EventHandler(this.WorkItem_Deactivated);
            WorkItem.Disposed -= new EventHandler(this.WorkItem_Disposed);
            // The attribute-based subscription is removed by method name, so renaming
            // ExperimentCommitHandler means changing this string as well.
            WorkItem.EventTopics["topic://ExperimentCommit"].RemoveSubscription(this, "ExperimentCommitHandler");

            this.hrmView = null;
            this.workspace = null;
        }

        #endregion
         
        #region IAnalysisInstance Members
        
        /// <summary>
        /// Pushes the on-screen layout settings into the presenter before serializing, so the saved
        /// module data includes the current layout.
        /// </summary>
        public ModuleData GetSerializedData()
        {
            this.hrmView.Presenter.UpdateUserSettings(this.hrmView.LayoutViewManager.GetUserSettings());
            return this.hrmView.Presenter.GetSerializedModuleData();
        }
        
        public string Name { get; set; }
        
        #endregion

        #region IReportProvider Members

        public INavigationItem ReportAsHtml(string path, string name)
        {
            return this.hrmView.Presenter.HtmlReport(path, name);
        }

        #endregion

        public HrmWorkItemController()
        {
        }

        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(HrmWorkItemController));
        private HrmView hrmView;
        private IWorkspace workspace;
    }
}
