using System;
using Microsoft.Practices.CompositeUI.Commands;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Reports.Interface.Constants;
using Telvimex.LC120.Reports.Properties;
using Telvimex.LC120.Reports.Views.ReportsView;

namespace Telvimex.LC120.Reports
{
    /// <summary>
    /// Module controller of the reports module: the experiment's menu entry that opens the report
    /// dialog for the active experiment.
    /// </summary>
    public class ModuleController : WorkItemController, IModuleController
    {
        private IShellExtensionService shellExtensionService;

        public override void Run()
        {
            this.shellExtensionService = this.WorkItem.Services.Get<IShellExtensionService>();

            Command createReportCommand = this.WorkItem.Commands[CommandNames.CreateReportCommand];
            this.shellExtensionService.AddExperimentContextMenuItem(Resources.ReportMenuItemCaption, createReportCommand);
        }

        /// <summary>
        /// Shows the report dialog; the view is removed from the work item when it is closed.
        /// </summary>
        [CommandHandler(CommandNames.CreateReportCommand)]
        public void CreateReportHandler(object sender, EventArgs e)
        {
            ReportsView reportsView = this.WorkItem.SmartParts.AddNew<ReportsView>();
            try
            {
                using (reportsView)
                {
                    reportsView.ShowDialog();
                }
            }
            finally
            {
                this.WorkItem.SmartParts.Remove(reportsView);
            }
        }
    }
}
