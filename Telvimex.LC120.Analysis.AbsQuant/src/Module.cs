/*
 * Hooks this module's controller into the analysis host at load time. The root work item is
 * injected through the constructor. Load looks up a child work item by a fixed key, creates a
 * controlled work item under it, runs its controller, and registers that controller with the
 * registration service found on that child. If the child is absent, nothing is created or
 * registered.
 */
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Practices.ObjectBuilder;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Services;
using Microsoft.Practices.CompositeUI.UIElements;

using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Analysis.Interface;

namespace Telvimex.LC120.Analysis.AbsQuant {
    [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Module", Justification = "SCSF naming standard.")]
    public class Module : ModuleInit {
        private WorkItem rootWorkItem;

        [InjectionConstructor]
        public Module([ServiceDependency] WorkItem rootWorkItem) {
            this.rootWorkItem = rootWorkItem;
        }

        public override void AddServices() {
            base.AddServices();
        }

        public override void Load() {
            base.Load();

			WorkItem wi = rootWorkItem.WorkItems.Get("0B5D4600-F075-42C3-9E50-AE3DA3196744");   // Interface of Module Analysis
			if (wi != null) {
				// AddNew builds the ModuleController together with its work item, contained in the
				// analysis work item.
				ControlledWorkItem<ModuleController> contr = wi.WorkItems.AddNew<ControlledWorkItem<ModuleController>>();
				// Run comes before registration, so the registry receives a controller that has
				// already started.
				contr.Controller.Run();
                // The registration service is taken from the analysis work item, not from the
                // root.
                var registry = wi.Services.Get<Telvimex.LC120.Analysis.Interface.Services.IAnalysisModuleRegistration>();
                registry.RegisterAnalysisModule(contr.Controller);

			}
		}
    }
}
