/*
 * Acts as the composite UI module entry point and receives the root work item by injection. On
 * Load it looks up the analysis setup definitions work item by its fixed id and creates a
 * controlled work item whose ModuleController it runs. It then registers that controller with the
 * analysis module registration service. If the lookup finds nothing, Load registers nothing.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using Telvimex.LC120.Analysis.Interface.Services;

namespace Telvimex.LC120.Analysis.RelQuant
{
    [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Module", Justification = "SCSF naming standard.")]
    public class Module : ModuleInit
    {
        private WorkItem rootWorkItem;

        [InjectionConstructor]
        public Module([ServiceDependency] WorkItem rootWorkItem)
        {
            this.rootWorkItem = rootWorkItem;
        }

        public override void AddServices()
        {
            base.AddServices();
        }

        public override void Load()
        {
            base.Load();

            // The lookup uses a fixed work item id. The null check below skips all setup when no
            // such child exists.
            WorkItem analysisSetupDefinitionsWorkItem = rootWorkItem.WorkItems.Get<WorkItem>("0B5D4600-F075-42C3-9E50-AE3DA3196744");

            if (null != analysisSetupDefinitionsWorkItem)
            {
                var analyticalViews = analysisSetupDefinitionsWorkItem.WorkItems.AddNew<Infrastructure.Interface.ControlledWorkItem<ModuleController>>();
                // Run is called before registration, so the controller is already started when it
                // is handed to the registration service.
                analyticalViews.Controller.Run();

				// register module in the analysis system
                var moduleRegistration = analysisSetupDefinitionsWorkItem.Services.Get<IAnalysisModuleRegistration>();
                moduleRegistration.RegisterAnalysisModule(analyticalViews.Controller);
            }
        }
    }
}
