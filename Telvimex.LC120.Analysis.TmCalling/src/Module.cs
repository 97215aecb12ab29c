using System.Diagnostics.CodeAnalysis;
using Microsoft.Practices.ObjectBuilder;
using Microsoft.Practices.CompositeUI;

using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Analysis.Interface.Services;

namespace Telvimex.LC120.Analysis.TmCalling
{
    /// <summary>
    /// Start of the Tm Calling module: runs its controller and registers it with the analysis host.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Module", Justification = "SCSF naming standard.")]
    public class Module : ModuleInit
    {
        private WorkItem rootWorkItem;

        [InjectionConstructor]
        public Module([ServiceDependency] WorkItem rootWorkItem)
        {
            this.rootWorkItem = rootWorkItem;
        }

        public override void Load()
        {
            base.Load();

            // The analysis host's work item; without it (host not loaded) the module adds nothing.
            WorkItem analysisWorkItem = rootWorkItem.WorkItems.Get("0B5D4600-F075-42C3-9E50-AE3DA3196744");
            if (analysisWorkItem != null)
            {
                // The controller runs (registers the services) before it is registered.
                ControlledWorkItem<ModuleController> moduleWorkItem = analysisWorkItem.WorkItems.AddNew<ControlledWorkItem<ModuleController>>();
                moduleWorkItem.Controller.Run();

                var registry = analysisWorkItem.Services.Get<IAnalysisModuleRegistration>();
                registry.RegisterAnalysisModule(moduleWorkItem.Controller);
            }
        }
    }
}
