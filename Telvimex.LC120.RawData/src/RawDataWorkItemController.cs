/*
 * Controls the Raw Data work item. Run creates or reuses the view, registers it as a tab titled
 * "Raw Data", hooks the work item's activation and disposal, and registers a dirty-state service
 * tied to the parent experiment controller. Activation shows the view in the workspace, and
 * reports are delegated to the view's presenter. An experiment commit marks the module dirty when
 * the layout settings differ from those stored in the data model. Run must come before the other
 * members, because they use the view and workspace it stores.
 */
using System;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;
using Telvimex.LC120.Infrastructure.Common.Services;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Reports.Interface;
using CABDevExpress.SmartPartInfos;
using Microsoft.Practices.CompositeUI.EventBroker;
using System.Diagnostics.CodeAnalysis;

namespace Telvimex.LC120.RawData
{
    internal class RawDataWorkItemController : AnalyticalViewsControllerBase, IReportProvider
    {
        private RawDataView rawDataView;
        private global::Microsoft.Practices.CompositeUI.SmartParts.IWorkspace workspace;

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "Disposable item assigned to other object.")]
        public void Run(global::Microsoft.Practices.CompositeUI.SmartParts.IWorkspace rawDataWorkspace)
        {
            WorkItem.Activated += WorkItem_Activated;
            WorkItem.Disposed += WorkItem_Disposed;

            workspace = rawDataWorkspace;
            // Reuses an existing, undisposed view if Run is called again, instead of adding a
            // second smart part.
            rawDataView = (rawDataView != null && !rawDataView.IsDisposed) ? rawDataView : WorkItem.SmartParts.AddNew<RawDataView>();
            rawDataView.AutoScroll = true;

            var sPInfo = new XtraTabSmartPartInfo();
            sPInfo.Title = "Raw Data";

            // The parent must be a ControlledWorkItem of ExperimentWorkItemController. Otherwise
            // the as-cast yields null and the next line throws a NullReferenceException.
            var controlledWorkItem = this.WorkItem.Parent as ControlledWorkItem<ExperimentWorkItemController>;
            ExperimentWorkItemController experimentWorkItemController = controlledWorkItem.Controller;
            WorkItem.RegisterSmartPartInfo(rawDataView, sPInfo);

            // The service is registered here so that ExperimentCommitHandler can fetch it from the
            // same work item.
            WorkItem.Services.Add<IDirtyStateManager>(new ModuleDirtyStateManager(
                                                          experimentWorkItemController,
                                                          WorkItem.ID));
        }

        public void CleanUp()
        {
            // Only Activated is unhooked here. The Disposed subscription remains, so
            // WorkItem_Disposed still runs when the work item is disposed.
            WorkItem.Activated -= WorkItem_Activated;
            rawDataView.Dispose();
            WorkItem.Items.Remove(rawDataView);
        }

        public INavigationItem ReportAsHtml(string path, string name)
        {
            // The view builds its data model when it is first shown: a report asked for before
            // the Raw Data tab was ever opened shows the view first.
            if (rawDataView.Presenter.DataModel == null)
            {
                workspace.Show(rawDataView);
            }
            return rawDataView.Presenter.HtmlReport(path, name);
        }

        /// <summary>
        /// ThreadOption.Publisher runs the handler on the publishing thread, during the publish
        /// call.
        /// </summary>
        [EventSubscription("topic://ExperimentCommit", ThreadOption = ThreadOption.Publisher)]
        public void ExperimentCommitHandler(object sender, EventArgs<string> e)
        {
            RawDataModel dataModel = this.rawDataView.Presenter.DataModel;
            // Runs only once the presenter has built and initialized a model, because the
            // comparison needs the model's stored layout settings.
            if (dataModel != null && dataModel.IsInitialized)
            {
                UserConfigurationContainer snapshotConfiguration = this.rawDataView.LayoutViewManager.GetUserSettings();
                // Only sets the dirty flag. This handler never clears it.
                if (snapshotConfiguration.HasChanged(dataModel.LayoutManagerUserSettings))
                {
                    var dirtyManager = this.WorkItem.Services.Get<IDirtyStateManager>();
                    dirtyManager.IsDirty = true;
                }
            }
        }

        private void WorkItem_Activated(object sender, EventArgs e)
        {
            workspace.Show(rawDataView);
        }

        private void WorkItem_Disposed(object sender, EventArgs e)
        {
            this.WorkItem.Activated -= WorkItem_Activated;
            this.WorkItem.Disposed -= WorkItem_Disposed;
            // The subscription is removed by the method name as a string, so renaming
            // ExperimentCommitHandler must update this text too.
            this.WorkItem.EventTopics["topic://ExperimentCommit"].RemoveSubscription(this, "ExperimentCommitHandler");

            // With the view reference cleared, a later Run creates a new view instead of reusing
            // the old one.
            rawDataView = null;
            workspace = null;
        }
    }
}
