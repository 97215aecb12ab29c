/*
 * Registers the HRM analysis when the module loads. Load looks up a parent work item by a fixed id
 * under the root work item, adds a controlled work item for the module controller beneath it, runs
 * that controller, and passes the controller to the parent's analysis module registration service.
 * If the parent is not found, nothing is created or registered.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.ObjectBuilder;
using Telvimex.LC120.Analysis.Hrm.Interop;
using Telvimex.LC120.Analysis.Interface;
using Telvimex.LC120.Analysis.Interface.Services;
using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Common.Utils;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.Services;

namespace Telvimex.LC120.Analysis.Hrm
{
    [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Module", Justification = "SCSF naming standard.")]
    public class Module : ModuleInit
    {
        [InjectionConstructor]
        public Module([ServiceDependency]WorkItem rootWorkItem)
        {
            // Kept so that Load can search the root work item's children for the parent work item.
            this.rootWorkItem = rootWorkItem;
        }

        public override void AddServices()
        {
            base.AddServices();
        }

        public override void Load()
        {
            base.Load();

            // Register the module
            WorkItem moduleWorkItem = this.rootWorkItem.WorkItems.Get("0B5D4600-F075-42C3-9E50-AE3DA3196744");
            if (moduleWorkItem != null)
            {
                // The controller is run before registration, so the registered module is already
                // initialized.
                ControlledWorkItem<ModuleController> hrmWorkItem = moduleWorkItem.WorkItems.AddNew<ControlledWorkItem<ModuleController>>();
                hrmWorkItem.Controller.Run();

                IAnalysisModuleRegistration analysisModuleRegistration = moduleWorkItem.Services.Get<IAnalysisModuleRegistration>();
                // The controller itself is passed as the analysis module, which works because
                // ModuleController implements IAnalysisModule.
                analysisModuleRegistration.RegisterAnalysisModule(hrmWorkItem.Controller);
            }
        }

        private WorkItem rootWorkItem;
    }
}
