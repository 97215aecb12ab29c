using System.Diagnostics.CodeAnalysis;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using Telvimex.LC120.Analysis.Interface.Services;
using Telvimex.LC120.Infrastructure.Interface;

namespace Telvimex.LC120.Analysis.EndpointGenotyping
{
    /// <summary>
    /// Endpoint Genotyping analysis module: starts the module controller and registers it with the
    /// analysis host.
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

            // The analysis host's work item (Interface of Module Analysis); without it the module adds nothing.
            WorkItem analysisWorkItem = this.rootWorkItem.WorkItems.Get("0B5D4600-F075-42C3-9E50-AE3DA3196744");
            if (analysisWorkItem != null)
            {
                ControlledWorkItem<ModuleController> moduleWorkItem = analysisWorkItem.WorkItems.AddNew<ControlledWorkItem<ModuleController>>();
                moduleWorkItem.Controller.Run();
                analysisWorkItem.Services.Get<IAnalysisModuleRegistration>().RegisterAnalysisModule(moduleWorkItem.Controller);
            }
        }
    }
}
