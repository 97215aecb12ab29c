/*
 * Hooks the raw data module into the shell. Run fetches the shell extension service and adds a
 * "Raw Data" entry to the workspace menu. When an experiment opens, the controller adds a
 * RawDataWorkItemController child under that experiment's work item and runs it in the
 * experiment's main workspace. When an experiment closes, each such child is cleaned up,
 * terminated and removed. Reports are produced through those child controllers, and file
 * conversion passes the old module XML through unchanged as general data. Run must happen before
 * any opening event, because the opening handler uses the service it sets.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.EventBroker;
using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.RawData.Constants;
using Telvimex.LC120.Reports.Interface;
using Telvimex.LC120.Infrastructure.Interface;
using System.Xml;
using Telvimex.LC120.Infrastructure.Interface.FileConversion;

namespace Telvimex.LC120.RawData
{
    using EventArgs = Infrastructure.Interface.EventArgs<string>;

    /// <summary>
    /// Module controller for RawData Module.
    /// </summary>
    public class ModuleController : WorkItemController, IModuleController, IReportableModule, IFileConvertableModule
    {
        #region --- fields ---

        /// <summary>
        /// Assigned in Run and null until then; the opening handler depends on it.
        /// </summary>
        private IShellExtensionService shellExtensionService;

        #endregion

        #region --- events ---

        /// <summary>
        /// Event Handler for the experiment closing topic.
        /// Contains clean-up operations:
        /// All child workitems are terminated.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">Has to contain experiment id</param>
        [EventSubscription("topic://ExperimentClosing", ThreadOption.Publisher)]
        public void ExperimentClosingHandler(object sender, EventArgs e)
        {
            // Event parameter validation
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }

            // The event data is the experiment id, which is also the key of the experiment's work
            // item under the root work item.
            string experimentId = e.Data;

            ControlledWorkItem<ExperimentWorkItemController> experimentWorkItem = this.WorkItem.RootWorkItem.WorkItems.Get<ControlledWorkItem<ExperimentWorkItemController>>(experimentId);
            // If no experiment work item is found under that id, there is nothing to clean up.
            if (experimentWorkItem != null)
            {
                ICollection<ControlledWorkItem<RawDataWorkItemController>> rawDataControllerWorkItems = experimentWorkItem.WorkItems.FindByType<ControlledWorkItem<RawDataWorkItemController>>();
                foreach (ControlledWorkItem<RawDataWorkItemController> rawDataControllerWorkItem in rawDataControllerWorkItems)
                {
                    // Each child is cleaned up before it is terminated, and removed from its
                    // parent only after that.
                    rawDataControllerWorkItem.Controller.CleanUp();
                    rawDataControllerWorkItem.Terminate();
                    experimentWorkItem.WorkItems.Remove(rawDataControllerWorkItem);
                }
            }
        }

        /// <summary>
        /// Event Handler for the experiment opening topic.
        /// Starts the raw data work item.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">Experiment id of the opened Experiment.</param>
        [EventSubscription("topic://ExperimentOpening", ThreadOption.Publisher)]
        public void ExperimentOpeningHandler(object sender, EventArgs e)
        {
            // Event parameter validation
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }
            string experimentId = e.Data;

            ControlledWorkItem<ExperimentWorkItemController> experimentWorkItem = this.WorkItem.RootWorkItem.WorkItems.Get<ControlledWorkItem<ExperimentWorkItemController>>(experimentId);
            if (experimentWorkItem != null)
            {
                // create and run additional RawDataWorkItemController instance.
                ControlledWorkItem<RawDataWorkItemController> rawDataControllerWorkItem = experimentWorkItem.WorkItems.AddNew<ControlledWorkItem<RawDataWorkItemController>>();
                // The child is run in the experiment's main workspace, which the shell extension
                // service looks up by experiment id.
                rawDataControllerWorkItem.Controller.Run(shellExtensionService.GetMainWorkspaceForExperiment(experimentId));
                // The child is activated only after its controller has run.
                rawDataControllerWorkItem.Activate();
            }
        }

        #endregion --- events ---

        #region --- methods ---

        /// <summary>
        /// Custom init code, the DI Framework and z.B. UIExtension will be wired up after this call.
        /// </summary>
        public override void Run()
        {
            // The service is fetched before the menu is extended, because ExtendMenu uses it.
            shellExtensionService = this.WorkItem.Services.Get<IShellExtensionService>();

            ExtendMenu();
        }

        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "Telvimex.LC120.Infrastructure.Interface.Services.IShellExtensionService.AddShortcutToWorkspaceMenu(System.String,System.String)", Justification = "RunEditorConstants is used as an enum.")]
        private void ExtendMenu()
        {
            // add this module's workspace to the workspace menu
            shellExtensionService.AddShortcutToWorkspaceMenu("Raw Data", "Raw Data");
        }

        /// <summary>
        /// Visual Reporting by the module itself.
        /// </summary>
        /// <param name="experimentId"></param>
        /// <param name="path"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public INavigationItem CreateReportHtml(string experimentId, string path, string name)
        {
            WorkItem experimentWorkItem = this.WorkItem.RootWorkItem.WorkItems.Get<ControlledWorkItem<ExperimentWorkItemController>>(experimentId);
            ICollection<ControlledWorkItem<RawDataWorkItemController>> rawWorkItems = experimentWorkItem.WorkItems.FindByType<ControlledWorkItem<RawDataWorkItemController>>();

            // Stays null when the experiment has no raw data work item. If there are several, the
            // last one's report is returned.
            INavigationItem rawDataNavigationItem = null;
            foreach (ControlledWorkItem<RawDataWorkItemController> rawWorkItem in rawWorkItems)
            {
                IReportProvider reportProvider = rawWorkItem.Controller;
                if (reportProvider != null)
                {
                    rawDataNavigationItem = reportProvider.ReportAsHtml(path, name);
                    // Tags the report item with the RawData slot of NavigationItemIndex.
                    rawDataNavigationItem.Index = (int)NavigationItemIndex.RawData;
                }
            }

            return rawDataNavigationItem;
        }

        #endregion --- methods ---

        public string ReportFileName
        {
            get { return "raw_data.html"; }
        }

        public string ModuleDataIdentifier
        {
            get { return "RawData"; }
        }

        /// <summary>
        /// No conversion takes place: the old elements become the GeneralData of a new ModuleData.
        /// </summary>
        public ModuleData Convert(XmlElement[] oldModuleData)
        {
            return new ModuleData() { GeneralData = oldModuleData };
        }
    }
}
