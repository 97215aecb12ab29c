using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Reports.Interface;
using Telvimex.LC120.SampleEditor.Constants;

namespace Telvimex.LC120.SampleEditor
{
    /// <summary>
    /// Module controller of the sample editor: one sample editor work item per open experiment.
    /// </summary>
    public class ModuleController : WorkItemController, IModuleController, IReportableModule
    {
        private IShellExtensionService shellExtensionService;

        /// <summary>
        /// Gets the name of the report page of the sample editor.
        /// </summary>
        public string ReportFileName
        {
            get { return "sample_editor.html"; }
        }

        /// <summary>
        /// Runs this instance: adds the sample editor to the workspace menu.
        /// </summary>
        public override void Run()
        {
            this.shellExtensionService = this.WorkItem.Services.Get<IShellExtensionService>();
            this.ExtendMenu();
        }

        /// <summary>
        /// Starts a sample editor for the opened experiment.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">Holds the id of the opened experiment.</param>
        [EventSubscription("topic://ExperimentOpening", ThreadOption.Publisher)]
        public void ExperimentOpeningHandler(object sender, EventArgs<string> e)
        {
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }

            string experimentId = e.Data;
            WorkItem experimentWorkItem = this.WorkItem.RootWorkItem.WorkItems.Get<ControlledWorkItem<ExperimentWorkItemController>>(experimentId);
            if (experimentWorkItem != null)
            {
                ControlledWorkItem<SampleEditorWorkItemController> sampleEditor = experimentWorkItem.WorkItems.AddNew<ControlledWorkItem<SampleEditorWorkItemController>>();
                sampleEditor.Controller.Run(this.shellExtensionService.GetMainWorkspaceForExperiment(experimentId));
                sampleEditor.Activate();
            }
        }

        /// <summary>
        /// Closes the sample editors of the closing experiment.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">Holds the id of the closing experiment.</param>
        [EventSubscription("topic://ExperimentClosing", ThreadOption.Publisher)]
        public void ExperimentClosingHandler(object sender, EventArgs<string> e)
        {
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }

            WorkItem experimentWorkItem = this.WorkItem.RootWorkItem.WorkItems.Get<ControlledWorkItem<ExperimentWorkItemController>>(e.Data);
            if (experimentWorkItem != null)
            {
                foreach (ControlledWorkItem<SampleEditorWorkItemController> sampleEditor in experimentWorkItem.WorkItems.FindByType<ControlledWorkItem<SampleEditorWorkItemController>>())
                {
                    sampleEditor.Controller.CleanUp();
                    sampleEditor.Terminate();
                    experimentWorkItem.WorkItems.Remove(sampleEditor);
                }
            }
        }

        /// <summary>
        /// Writes the sample editor's report page of an experiment.
        /// </summary>
        /// <param name="experimentId">Id of the experiment.</param>
        /// <param name="path">Folder of the report.</param>
        /// <param name="name">File name of the page.</param>
        /// <returns>The navigation entry of the page.</returns>
        public INavigationItem CreateReportHtml(string experimentId, string path, string name)
        {
            WorkItem experimentWorkItem = this.WorkItem.RootWorkItem.WorkItems.Get<ControlledWorkItem<ExperimentWorkItemController>>(experimentId);
            ICollection<ControlledWorkItem<SampleEditorWorkItemController>> sampleEditors = experimentWorkItem.WorkItems.FindByType<ControlledWorkItem<SampleEditorWorkItemController>>();

            INavigationItem reportPage = null;
            foreach (ControlledWorkItem<SampleEditorWorkItemController> sampleEditor in sampleEditors)
            {
                IReportProvider provider = sampleEditor.Controller;
                reportPage = provider.ReportAsHtml(path, name);
                // After the experiment (0) and run (1) pages.
                reportPage.Index = 2;
            }

            return reportPage;
        }

        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", Justification = "SampleEditorConstants is used as an enum.")]
        private void ExtendMenu()
        {
            this.shellExtensionService.AddShortcutToWorkspaceMenu(SampleEditorConstants.WorkspaceMenuCaption, SampleEditorConstants.SampleEditorTitle);
        }
    }
}
