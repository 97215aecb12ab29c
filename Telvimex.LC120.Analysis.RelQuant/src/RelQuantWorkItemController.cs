/*
 * Drives one relative quantification analysis instance inside its work item. Run hooks the work
 * item lifecycle events, creates or reuses a RelQuantView, passes it the creation parameters, sets
 * its tab title and adds a dirty-state manager. Activation shows the view in the stored workspace.
 * An experiment commit compares the current layout settings with the stored ones to mark the
 * module dirty, and disposal unhooks events and drops references. GetSerializedData and
 * ReportAsHtml delegate to the view's presenter, so they rely on Run having been called and
 * disposal not having happened yet.
 */
using System;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Telvimex.LC120.Analysis.Interface;
using Telvimex.LC120.Analysis.RelQuant.DataModel;
using Telvimex.LC120.Analysis.RelQuant.Properties;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel.Quant;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;
using Telvimex.LC120.Infrastructure.Common.DataModel;
using Telvimex.LC120.Infrastructure.Common.Services;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.Constants;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.DMCore.CUI;
using System.Diagnostics.CodeAnalysis;
using log4net;
using Telvimex.LC120.Reports.Interface;
using CABDevExpress.SmartPartInfos;

namespace Telvimex.LC120.Analysis.RelQuant
{
    public class RelQuantWorkItemController : AnalyticalViewsControllerBase, IAnalysisInstance, IReportProvider
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(RelQuantWorkItemController));
        private RelQuantView relQuantView;
        private IWorkspace workspace;

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "Reference assigned to another object.")]
        public void Run(IWorkspace moduleWorkspace, QuantCreationParameters creationParameters)
        {
            // Removing each handler before adding it means a second Run call still leaves exactly
            // one subscription per event. Removing a handler that is not subscribed does nothing.
            WorkItem.Activated -= new EventHandler(WorkItem_Activated);
            WorkItem.Deactivated -= new EventHandler(WorkItem_Deactivated);
            WorkItem.Disposed -= new EventHandler(WorkItem_Disposed);
            WorkItem.Activated += new EventHandler(WorkItem_Activated);
            WorkItem.Deactivated += new EventHandler(WorkItem_Deactivated);
            WorkItem.Disposed += new EventHandler(WorkItem_Disposed);

            workspace = moduleWorkspace;

            // A repeated Run keeps the existing view and only refreshes its presenter data,
            // melting step and tab info.
            relQuantView = relQuantView ?? WorkItem.SmartParts.AddNew<RelQuantView>();

            relQuantView.Presenter.ModuleInstanceData = creationParameters.InstanceData;
            relQuantView.Presenter.MeltingStepNumber = creationParameters.MeltingStepNumber;

            ISmartPartInfo info = new XtraTabSmartPartInfo();
            info.Title = creationParameters.AnalysisName;
            WorkItem.RegisterSmartPartInfo(relQuantView, info);

            // The experiment work item is taken two levels up. Its controller and this work item's
            // ID back the dirty-state manager.
            var expWorkItem = WorkItem.Parent.Parent as ControlledWorkItem<ExperimentWorkItemController>;
            // The local check makes sure the dirty-state manager is added only once per work item,
            // even across repeated Run calls.
            if (!WorkItem.Services.ContainsLocal(typeof(IDirtyStateManager)))
            {
                WorkItem.Services.Add<IDirtyStateManager>(new ModuleDirtyStateManager(expWorkItem.Controller, WorkItem.ID));
            }
        }

        /// <summary>
        /// The handler runs on the publisher's thread. It does nothing until the data model exists
        /// and is initialized.
        /// </summary>
        [EventSubscription("topic://ExperimentCommit", ThreadOption = ThreadOption.Publisher)]
        public void ExperimentCommitHandler(object sender, EventArgs<string> e)
        {
            var dataModel = relQuantView.Presenter.DataModel;
            if (null != dataModel && dataModel.IsInitialized)
            {
                // If the user has changed the layout since it was stored, HasChanged is true and
                // the module is marked dirty. This handler only ever sets the flag and never
                // clears it.
                var ucc = relQuantView.LayoutViewManager.GetUserSettings();
                if (ucc.HasChanged(dataModel.LayoutManagerUserSettings))
                {
                    var wdsm = WorkItem.Services.Get<IDirtyStateManager>();
                    wdsm.IsDirty = true;
                }
            }
        }

        private void WorkItem_Activated(object sender, EventArgs e)
        {
            workspace.Show(relQuantView);
        }

        private void WorkItem_Deactivated(object sender, EventArgs e)
        {
        }

        private void WorkItem_Disposed(object sender, EventArgs e)
        {
            WorkItem.Activated -= new EventHandler(WorkItem_Activated);
            WorkItem.Deactivated -= new EventHandler(WorkItem_Deactivated);
            WorkItem.Disposed -= new EventHandler(WorkItem_Disposed);
            // The attribute-based subscription is removed by instance and method name, so the
            // broker no longer calls into this disposed controller.
            WorkItem.EventTopics["topic://ExperimentCommit"].RemoveSubscription(this, "ExperimentCommitHandler");

            // release instances so that they can be garbage collected 
            relQuantView = null;
            workspace = null;
        }

        public string Name { get; set; }

        public Infrastructure.Interface.BusinessEntities.ModuleData GetSerializedData()
        {
            // The current layout is pushed into the presenter first, so the serialized module data
            // includes the latest layout settings.
            relQuantView.Presenter.UpdateUserSettings(relQuantView.LayoutViewManager.GetUserSettings());
            return relQuantView.Presenter.GetSerializedModuleData();
        }

        public INavigationItem ReportAsHtml(string path, string name)
        {
            return relQuantView.Presenter.HtmlReport(path, name);
        }
    }
}
