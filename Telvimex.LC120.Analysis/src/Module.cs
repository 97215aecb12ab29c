using System.Diagnostics.CodeAnalysis;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.Services;



namespace Telvimex.LC120.Analysis
{
    /// <summary>
    /// Contains the module initialization logic.
    /// </summary>
    /// <pattern name="Service Locator"/>
    [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Module", Justification = "SCSF naming.")]
    public class Module : ModuleInit
    {
        private WorkItem rootWorkItem;

        /// <summary>
        /// ObjectBuilder builds the module through this constructor and supplies the root work item
        /// from the services.
        /// </summary>
        [InjectionConstructor]
        public Module([ServiceDependency] WorkItem rootWorkItem)
        {
            this.rootWorkItem = rootWorkItem;
        }

        /// <summary>
        /// The module's Load method; registers with the central register to announce presence.
        /// </summary>
        /// <pattern name="Service Locator"/>
        public override void Load()
        {
            base.Load();
            // This is used without a null check below, so the provider must be available before
            // this module loads.
            IModuleInformationProvider moduleInformationProvider = rootWorkItem.Services.Get<IModuleInformationProvider>();

            //Add workitem for moduleController.
            ControlledWorkItem<ModuleController> workItem = rootWorkItem.WorkItems.AddNew<ControlledWorkItem<ModuleController>>("0B5D4600-F075-42C3-9E50-AE3DA3196744");
            // The controller is handed to the provider only after Run returns without throwing.
            workItem.Controller.Run();
            moduleInformationProvider.RegisterModule(workItem.Controller);
        }
    }
}
