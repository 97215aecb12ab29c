/*
 * Keeps one editor work item under each open experiment work item, which is found in the root work
 * item by experiment ID. The opening event adds and runs that child, and the closing event
 * terminates and removes it. The properties command and report creation both reach the
 * experiment's child controller through that lookup. Run must execute before the properties
 * command, because the command reads the information service that Run fetches.
 */
#region using

using System;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.ObjectBuilder;
using Telvimex.LC120.ControlKit;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Reports.Interface;
using System.Windows.Forms;
using System.Linq;
using Telvimex.LC120.ExperimentEditor.Constants;

#endregion

namespace Telvimex.LC120.ExperimentEditor
{
    /// <summary>
    /// Module controller that attaches the experiment editor to opened experiments.
    /// </summary>
    public class ModuleController : WorkItemController, IModuleController, IReportableModule
    {
        #region Services

        /// <summary>
        /// Both services are fetched in Run and are null until then.
        /// </summary>
        private IShellExtensionService shellExtensionService;
        private IShellInformationProviderService shellInformationProviderService;

        #endregion

        /// <summary>
        /// Fixed file name under which this module's report is written.
        /// </summary>
        public string ReportFileName { get { return "basic_info.html"; } }
        
        [EventSubscription("topic://ExperimentClosing")]
		public void ExperimentClosingHandler(object sender, Infrastructure.Interface.EventArgs<string> e)
		{
			// Null event arguments are rejected, because the experiment ID is carried in Data.
			if (e == null)
			{
				throw new ArgumentNullException("e");
			}

			string experimentId = e.Data;
			ControlledWorkItem<ExperimentWorkItemController> experimentWorkItem = base.WorkItem.RootWorkItem.WorkItems.Get<ControlledWorkItem<ExperimentWorkItemController>>(experimentId);
			// Closing an ID that has no experiment work item does nothing.
			if (experimentWorkItem != null)
			{
                var notesWorkItems = experimentWorkItem.WorkItems.FindByType<ControlledWorkItem<ExperimentEditorWorkItemController>>();
                foreach (var notesWorkItem in notesWorkItems)
                {
                    // Each child is terminated before it is detached, and every editor child found
                    // is cleared, not just one.
                    notesWorkItem.Terminate();
                    experimentWorkItem.WorkItems.Remove(notesWorkItem);
                }
			}
		}

        [EventSubscription("topic://ExperimentOpening")]
		public void ExperimentOpeningHandler(object sender, Infrastructure.Interface.EventArgs<string> e)
		{
			if (e == null)
			{
				throw new ArgumentNullException("e");
			}

			string experimentId = e.Data;
			ControlledWorkItem<ExperimentWorkItemController> experimentWorkItem = base.WorkItem.RootWorkItem.WorkItems.Get<ControlledWorkItem<ExperimentWorkItemController>>(experimentId);
			// An unknown experiment ID adds no child. A known one gets a fresh child each time the
			// event fires.
			if (experimentWorkItem != null)
            {
                var notesWorkItem = experimentWorkItem.WorkItems.AddNew<ControlledWorkItem<ExperimentEditorWorkItemController>>();
                // The child is created under the experiment work item first, because its Run reads
                // that parent.
                notesWorkItem.Controller.Run();
            }
		}

        #region ModuleController Members

        /// <summary>
        /// Run the controller.
        /// </summary>
        public override void Run()
        {
            // Obtain reference to generic services.
            this.shellExtensionService = base.WorkItem.Services.Get<IShellExtensionService>();
            this.shellInformationProviderService = base.WorkItem.Services.Get<IShellInformationProviderService>();
        }

        #endregion

        #region Command Handler

        [CommandHandler("ExperimentPropertiesCommand")]
        public void ExperimentPropertiesHandler(object sender, EventArgs e)
        {
            string activeExperiment = this.shellInformationProviderService.ActiveExperimentId;
            // Without an active experiment ID, the command is a no-op.
            if (!String.IsNullOrEmpty(activeExperiment))
            {
                var experimentWorkItem = base.WorkItem.RootWorkItem.WorkItems.Get<ControlledWorkItem<ExperimentWorkItemController>>(activeExperiment);
                var propertiesWorkItems = experimentWorkItem.WorkItems.FindByType<ControlledWorkItem<ExperimentEditorWorkItemController>>();
                // Single throws unless exactly one editor child exists, for example if the opening
                // event has fired twice for the same experiment.
                propertiesWorkItems.Single().Controller.OpenExperimentProperties();
            }

        }

        #endregion

        #region IReportableModule Members

        public INavigationItem CreateReportHtml(string experimentId, string path, string name)
        {
            ControlledWorkItem<ExperimentWorkItemController> experimentWorkItem = WorkItem.RootWorkItem.WorkItems.Get<ControlledWorkItem<ExperimentWorkItemController>>(experimentId);
            var notesWorkItems = experimentWorkItem.WorkItems.FindByType<ControlledWorkItem<ExperimentEditorWorkItemController>>();

            INavigationItem retval = null;

            // Each child controller overwrites retval, so the last child's report is returned, and
            // null is returned when there are none.
            foreach (var notesWorkItem in notesWorkItems)
            {
                IReportProvider provider = notesWorkItem.Controller;
                if(provider != null)
                {
                    retval = provider.ReportAsHtml(path, name);
                    // The returned item's Index is forced to 0, whatever value the provider gave
                    // it.
                    retval.Index = 0;
                }
            }

            return retval;
        }

        #endregion
    }
}
