/*
 * Builds and shows the analysis tab for a work item. Run keeps the module list and workspace,
 * hooks the work item's activation events, adds the view once, and gives it a tab title. It then
 * fills the view with the modules and creates its control. Each activation shows the view in the
 * stored workspace. CleanUp reverses Run and needs the view that Run created.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Telvimex.LC120.Analysis.Interface;
using Telvimex.LC120.Infrastructure.Interface;
using AnalysisConstantsModule = Telvimex.LC120.Analysis.Constants.AnalysisConstants;
using CABDevExpress.SmartPartInfos;

namespace Telvimex.LC120.Analysis
{
    internal class AnalysisWorkItemController : WorkItemController
    {
        private AnalysisView analysisView;
        /// <summary>
        /// Set by Run and passed only to the view's Initialize.
        /// </summary>
        private IAnalysisModule[] aviableAnalysisModules;
        /// <summary>
        /// Read by the Activated handler, so Run must store it before the work item is first
        /// activated.
        /// </summary>
        private IWorkspace workspace;
        /// <summary>
        /// Detaches the handlers before disposing the view, so a later activation can't show a
        /// disposed control. The view is nulled, so a later Run adds a fresh one.
        /// </summary>
        public void CleanUp()
        {
            base.WorkItem.Activated -= new EventHandler(WorkItem_Activated);
            base.WorkItem.Deactivated -= new EventHandler(WorkItem_Deactivated);
            analysisView.Dispose();
            base.WorkItem.Items.Remove(analysisView);
            analysisView = null;
        }
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification="Reference assigned to another object.")]
        public void Run(IWorkspace moduleWorkspace, IAnalysisModule[] aviableModules)
        {
            aviableAnalysisModules = aviableModules;
            workspace = moduleWorkspace;
            base.WorkItem.Activated += new EventHandler(WorkItem_Activated);
            base.WorkItem.Deactivated += new EventHandler(WorkItem_Deactivated);
            // The null check keeps a repeated Run from adding a second view to the work item.
            if (analysisView == null)
            {
                analysisView = base.WorkItem.SmartParts.AddNew<AnalysisView>();
            }
            ISmartPartInfo info = new XtraTabSmartPartInfo();
            info.Title = AnalysisConstantsModule.AnalysisTitle;
            // The registered info puts the constant title on the view's tab when the workspace
            // shows it.
            base.WorkItem.RegisterSmartPartInfo(analysisView, info);
            analysisView.Initialize(aviableAnalysisModules);
            // The view is loaded now, not when its tab is first shown, so its presenter restores the
            // saved analyses with the experiment: they follow the editors' changes and are written
            // back on saving (an unshown view wrote an empty list).
            analysisView.CreateControl();
        }
        private void WorkItem_Activated(object sender, EventArgs e)
        {
            workspace.Show(analysisView);
        }
        private void WorkItem_Deactivated(object sender, EventArgs e)
        {
        }
    }
}
