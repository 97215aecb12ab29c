/*
 * Hosts one analysis inside an experiment: Run must be called first, because it creates the view
 * and stores the workspace that every other member uses. It creates the view, passes it the
 * creation parameters and registers it as a titled tab. When the WorkItem is activated, the view
 * is shown in that workspace. On an experiment commit, a change in the view's layout settings
 * marks the module dirty. Disposal unhooks the handlers and drops the references.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using log4net;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Telvimex.LC120.Analysis.AbsQuant.Constants;
using Telvimex.LC120.Analysis.Interface;
using CABDevExpress.SmartPartInfos;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel.Quant;
using Telvimex.LC120.Infrastructure.Common.Services;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.Constants;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Reports.Interface;

namespace Telvimex.LC120.Analysis.AbsQuant
{
    public class AbsQuantWorkItemController : AnalyticalViewsControllerBase,
                                               IAnalysisInstance,  IReportProvider
    {
        private static readonly ILog log = LogManager.GetLogger(typeof (AbsQuantWorkItemController));
        private AbsQuantView absQuantView;
        private IWorkspace workspace;

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "Reference assigned to another object.")]
        public void Run(IWorkspace moduleWorkspace, QuantCreationParameters creationParameters)
        {
            // Handlers are removed before being added, so calling Run again still leaves exactly
            // one subscription each; removing a handler that was never added does nothing.
            WorkItem.Activated -= WorkItem_Activated;
            WorkItem.Deactivated -= WorkItem_Deactivated;
            WorkItem.Disposed -= WorkItem_Disposed;
            WorkItem.Activated += WorkItem_Activated;
            WorkItem.Deactivated += WorkItem_Deactivated;
            WorkItem.Disposed += WorkItem_Disposed;

            workspace = moduleWorkspace;

            // The view is created only on the first Run; later calls reuse it and only refresh its
            // parameters and tab title.
            absQuantView = absQuantView ?? WorkItem.SmartParts.AddNew<AbsQuantView>();
            
            absQuantView.Presenter.ModuleInstanceData = creationParameters.InstanceData;
            absQuantView.Presenter.MeltingStepNumber = creationParameters.MeltingStepNumber;

            ISmartPartInfo smartPartInfo = new XtraTabSmartPartInfo();
            smartPartInfo.Title = creationParameters.AnalysisName;
            Name = creationParameters.AnalysisName;
            WorkItem.RegisterSmartPartInfo(absQuantView, smartPartInfo);

            // Run expects the WorkItem's grandparent to be a
            // ControlledWorkItem<ExperimentWorkItemController>; otherwise parentWorkItem is null
            // and reading Controller throws.
            ControlledWorkItem<ExperimentWorkItemController> parentWorkItem = WorkItem.Parent.Parent as ControlledWorkItem<ExperimentWorkItemController>;
            // Any existing dirty-state manager is removed first, so a repeated Run replaces it
            // with one bound to the experiment controller and this WorkItem's ID.
            WorkItem.Services.Remove<IDirtyStateManager>();
            WorkItem.Services.Add<IDirtyStateManager>(new ModuleDirtyStateManager(parentWorkItem.Controller, WorkItem.ID));
        }

        /// <summary>
        /// With ThreadOption.Publisher, the handler runs on the publishing thread.
        /// </summary>
        [EventSubscription("topic://ExperimentCommit", ThreadOption.Publisher)]
        public void ExperimentCommitHandler(object sender, EventArgs<String> e)
        {
            var dataModel = absQuantView.Presenter.DataModel;
            // Nothing is checked until the data model exists and is initialized, so an early
            // commit leaves the dirty state untouched.
            if (dataModel != null)
            {
                if (dataModel.IsInitialized) {
                    var userSettings = absQuantView.LayoutViewManager.GetUserSettings();
                    // Compares the view's current layout settings with those stored in the data
                    // model; only a difference sets IsDirty, and a match never clears it.
                    if (userSettings.HasChanged(dataModel.LayoutManagerUserSettings))
                    {
                        // refresh the upper level dirty state with the new changes recognized here in Absq
                        IDirtyStateManager dirtyStateManager = WorkItem.Services.Get<IDirtyStateManager>();
                        dirtyStateManager.IsDirty = true;
                    }
                }
            }
        }
        private void WorkItem_Activated(object sender, EventArgs e)
        {
            // Run must have set workspace and absQuantView, or this call fails.
            workspace.Show(absQuantView);
        }
        private void WorkItem_Deactivated(object sender, EventArgs e)
        {
        }

        private void WorkItem_Disposed(object sender, EventArgs e)
        {
            WorkItem.Activated -= WorkItem_Activated;
            WorkItem.Deactivated -= WorkItem_Deactivated;
            WorkItem.Disposed -= WorkItem_Disposed;

            // The attribute-based event subscription is removed by method name so the topic stops
            // calling into this disposed controller.
            WorkItem.EventTopics["topic://ExperimentCommit"].RemoveSubscription(this, "ExperimentCommitHandler");

            // Cleanup all referenced infrastructure services in order to support finalization by GC.
            absQuantView = null;
            workspace = null;
        }

        public ModuleData GetSerializedData() {
            // The current layout settings are pushed into the presenter before serializing, so the
            // saved module data includes the latest layout.
            absQuantView.Presenter.UpdateUserSettings(absQuantView.LayoutViewManager.GetUserSettings());
            return absQuantView.Presenter.GetSerializedModuleData();
        }

        public INavigationItem ReportAsHtml(string path, string name) {
            return absQuantView.Presenter.HtmlReport(path, name);
        }

		public string Name
	    {
            get;
            set;
	    }
    }
}
