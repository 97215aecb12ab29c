/*
 * Hooks the run editor into the shell and into the experiment life cycle. Run fetches the shell
 * extension service and adds a workspace-menu shortcut; the stored service is later used to find
 * each experiment's main workspace. When an experiment opens, a run-editor child work item is
 * created under the experiment's work item and started in that workspace. When the experiment
 * closes, each such child is cleaned up, terminated and removed. Report creation looks up the same
 * children and asks their controllers for an HTML page.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Reports.Interface;

namespace Telvimex.LC120.RunEditor
{
    /// <summary>
    /// The module controller for the run editor module.
    /// </summary>
    public class ModuleController : WorkItemController, IModuleController, IReportableModule
    {
        #region Methods

        private IShellExtensionService shellExtensionService;

        /// <summary>
        /// Runs this instance.
        /// </summary>
        public override void Run()
        {
            // Fetched first because ExtendMenu and ExperimentOpeningHandler both use it, so an
            // opening event handled before Run would find the field null.
            shellExtensionService = WorkItem.Services.Get<IShellExtensionService>();
            AddServices();
            ExtendMenu();
            ExtendToolStrip();
            AddViews();
        }

        private void AddServices()
        {
        }

        private void AddViews()
        {
        }

        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "Telvimex.LC120.Infrastructure.Interface.Services.IShellExtensionService.AddShortcutToWorkspaceMenu(System.String,System.String)", Justification = "RunEditorConstants is used as an enum.")]
        private void ExtendMenu()
        {
            shellExtensionService.AddShortcutToWorkspaceMenu("Run Editor", "Run Editor");
        }

        private void ExtendToolStrip()
        {
        }

        /// <summary>
        /// Reacts to Experiment closing.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        /// <exception cref="ArgumentNullException">is thrown if e is null</exception>
        [EventSubscription("topic://ExperimentClosing", ThreadOption.Publisher)]
        public void ExperimentClosingHandler(object sender, EventArgs<string> e)
        {
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }

            // The event data is the experiment id, used as the key of the experiment's work item
            // among the root's children; the null check below skips ids with no open work item.
            string experimentId = e.Data;
            WorkItem experimentWorkItem = WorkItem.RootWorkItem.WorkItems.Get<ControlledWorkItem<ExperimentWorkItemController>>(experimentId);
            if (experimentWorkItem != null)
            {
                ICollection<ControlledWorkItem<RunEditorWorkItemController>> runEditorWorkItems = experimentWorkItem.WorkItems.FindByType<ControlledWorkItem<RunEditorWorkItemController>>();
                foreach (ControlledWorkItem<RunEditorWorkItemController> runEditorWorkItem in runEditorWorkItems)
                {
                    // CleanUp closes and disposes the view through this child's own WorkItem and
                    // workspace, so it runs before Terminate and removal.
                    runEditorWorkItem.Controller.CleanUp();
                    runEditorWorkItem.Terminate();
                    experimentWorkItem.WorkItems.Remove(runEditorWorkItem);
                }
            }
        }

        /// <summary>
        /// Reacts to Experiment opening.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        /// <exception cref="ArgumentNullException">is thrown if e is null</exception>
        [EventSubscription("topic://ExperimentOpening", ThreadOption.Publisher)]
        public void ExperimentOpeningHandler(object sender, EventArgs<string> e)
        {
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }

            string experimentId = e.Data;
            WorkItem experimentWorkItem = WorkItem.RootWorkItem.WorkItems.Get<ControlledWorkItem<ExperimentWorkItemController>>(experimentId);
            if (experimentWorkItem != null)
            {
                // The child must sit under the experiment's work item, because
                // RunEditorWorkItemController.Run reads its WorkItem.Parent as that experiment
                // work item.
                ControlledWorkItem<RunEditorWorkItemController> runEditor = experimentWorkItem.WorkItems.AddNew<ControlledWorkItem<RunEditorWorkItemController>>();
                runEditor.Controller.Run(shellExtensionService.GetMainWorkspaceForExperiment(experimentId));
                // Activate comes after Run because Run subscribes the handler that shows the view
                // when the work item is activated.
                runEditor.Activate();
            }
        }

        #endregion Methods

        #region IReportableModule Members

        /// <summary>
        /// name of the Report File
        /// </summary>
        public string ReportFileName
        {
            get { return "run_editor.html"; }
        }

        /// <summary>
        /// Create a HTML Report File
        /// </summary>
        /// <param name="experimentId">Guid of the experiment</param>
        /// <param name="path">Path to export the report</param>
        /// <param name="name">Name of the experiment report</param>
        /// <returns>navigation element</returns>
        public INavigationItem CreateReportHtml(string experimentId, string path, string name)
        {
            // Not null-checked, so the experiment must have an open work item when a report is
            // requested.
            WorkItem experimentWorkItem = WorkItem.RootWorkItem.WorkItems.Get<ControlledWorkItem<ExperimentWorkItemController>>(experimentId);
            ICollection<ControlledWorkItem<RunEditorWorkItemController>> runEditorItems = experimentWorkItem.WorkItems.FindByType<ControlledWorkItem<RunEditorWorkItemController>>();

            INavigationItem reportPage = null;

            // If several run editors exist, each renders its report and the last page is returned
            // with Index set to 1; with none, null is returned.
            foreach (ControlledWorkItem<RunEditorWorkItemController> runEditorController in runEditorItems)
            {
                IReportProvider provider = runEditorController.Controller;
                if (provider != null)
                {
                    reportPage = provider.ReportAsHtml(path, name);
                    reportPage.Index = 1;
                }
            }
            return reportPage;
        }

        #endregion IReportableModule Members
    }
}
