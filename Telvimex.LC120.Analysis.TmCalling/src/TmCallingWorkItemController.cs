/*
 * Controls one Tm calling analysis inside its CAB WorkItem. Run hooks the WorkItem lifecycle
 * events, creates or reuses the TmCallingView, passes instance data and melting step number to its
 * presenter, and registers a tab title and a dirty state manager. Activation shows the view in the
 * stored workspace; an experiment commit marks the work dirty when layout settings have changed;
 * disposal unhooks events and drops references. Serialization and HTML reporting forward to the
 * view's presenter.
 */
using System;
using log4net;

using CABDevExpress.SmartPartInfos;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Telvimex.LC120.Analysis.Interface;
using Telvimex.LC120.Analysis.TmCalling.DataModel;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel;
using Telvimex.LC120.Infrastructure.Common.Controls;
using Telvimex.LC120.Infrastructure.Common.Controls.HeatMap;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;
using Telvimex.LC120.Infrastructure.Common.Services;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Reports.Interface;

namespace Telvimex.LC120.Analysis.TmCalling
{
    internal class TmCallingWorkItemController : AnalyticalViewsControllerBase, IAnalysisInstance, IReportProvider
    {

        private static readonly ILog log = LogManager.GetLogger(typeof(TmCallingWorkItemController));
        private TmCallingView tmCallingView;
        private IWorkspace workspace;

        public void Run(IWorkspace moduleWorkspace, TmCallingCreationParameters creationParameters)
        {
            if (creationParameters == null)
            {
                throw new ArgumentNullException("creationParameters");
            }

            // Removing before adding keeps exactly one subscription per event if Run is called
            // again; removing a handler that was never added does nothing.
            WorkItem.Activated -= WorkItem_Activated;
            WorkItem.Deactivated -= WorkItem_Deactivated;
            WorkItem.Disposed -= WorkItem_Disposed;
            WorkItem.Activated += WorkItem_Activated;
            WorkItem.Deactivated += WorkItem_Deactivated;
            WorkItem.Disposed += WorkItem_Disposed;

            this.workspace = moduleWorkspace;
            // The existing view is reused on repeat calls; a new one is created only when none is
            // held, such as on the first run or after disposal.
            tmCallingView = tmCallingView ?? WorkItem.SmartParts.AddNew<TmCallingView>();
            tmCallingView.Presenter.ModuleInstanceData = creationParameters.InstanceData;
            tmCallingView.Presenter.MeltingStepNumber = creationParameters.MeltingStepNumber;

            // The analysis name serves both as the report Name and as the tab title below.
            Name = creationParameters.AnalysisName;

            ISmartPartInfo info = new XtraTabSmartPartInfo();
            info.Title = creationParameters.AnalysisName;
            WorkItem.RegisterSmartPartInfo(tmCallingView, info);

            // Register dirty state manager
            ControlledWorkItem<ExperimentWorkItemController> ewic = WorkItem.Parent.Parent as ControlledWorkItem<ExperimentWorkItemController>;
            // ContainsLocal looks only at this WorkItem's own services, so one manager is added
            // per WorkItem even if a parent has one.
            if (!WorkItem.Services.ContainsLocal(typeof(IDirtyStateManager)))
            {
                WorkItem.Services.Add(typeof(IDirtyStateManager), new ModuleDirtyStateManager(ewic.Controller, WorkItem.ID));
            }
        }

        /// <summary>
        /// ThreadOption.Publisher runs the handler on the thread that publishes the topic.
        /// </summary>
        [EventSubscription("topic://ExperimentCommit", ThreadOption.Publisher)]
        public void ExperimentCommitHandler(object sender, EventArgs<string> e)
        {
            TmCallingDataModel model = tmCallingView.Presenter.DataModel;

            // Does nothing until the presenter has an initialized model.
            if (model != null && model.IsInitialized)
            {
                UserConfigurationContainer layoutManagerUserSettings = tmCallingView.LayoutViewManager.GetUserSettings();

                // set dirty state manager
                if (layoutManagerUserSettings.HasChanged(model.LayoutManagerUserSettings))
                {
                    IDirtyStateManager dirtyStateManager = WorkItem.Services.Get<IDirtyStateManager>();
                    dirtyStateManager.IsDirty = true;
                }
            }
        }

        private void WorkItem_Activated(object sender, EventArgs e)
        {
            workspace.Show(tmCallingView);
        }

        private void WorkItem_Deactivated(object sender, EventArgs e)
        {
        }

        private void WorkItem_Disposed(object sender, EventArgs e)
        {
            WorkItem.Activated -= WorkItem_Activated;
            WorkItem.Deactivated -= WorkItem_Deactivated;
            WorkItem.Disposed -= WorkItem_Disposed;

            // The attribute-based subscription is removed explicitly so the topic no longer calls
            // this controller.
            WorkItem.EventTopics["topic://ExperimentCommit"].RemoveSubscription(this, "ExperimentCommitHandler");

            // With the view reference dropped, a later Run builds a new view.
            tmCallingView = null;
            workspace = null;
        }

        public ModuleData GetSerializedData()
        {
            tmCallingView.SaveUserSettings();

            return tmCallingView.Presenter.GetSerializedModuleData();
        }

        #region IReportProvider Members

        public string Name { get; set; }

        public INavigationItem ReportAsHtml(string path, string name)
        {
            return tmCallingView.Presenter.HtmlReport(path, name);
        }

        #endregion IReportProvider Members
    }
}
