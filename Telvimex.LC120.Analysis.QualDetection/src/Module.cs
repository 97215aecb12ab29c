namespace Telvimex.LC120.Analysis.QualDetection
{
    #region Using

    using System.Diagnostics.CodeAnalysis;
    using Microsoft.Practices.CompositeUI;
    using Microsoft.Practices.ObjectBuilder;
    using Telvimex.LC120.Infrastructure.Interface;
    using Telvimex.LC120.Analysis.Interface.Services;
    #endregion Using

    /// <summary>
    /// Qualitative detection analysis module.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Module", Justification = "SCSF naming standard.")]
    public class Module : ModuleInit
    {
        #region Fields

        /// <summary>
        /// The root work item.
        /// </summary>
        private WorkItem rootWorkItem;

        /// <summary>
        /// Initializes a new instance of the <see cref="Module"/> class.
        /// </summary>
        /// <param name="rootWorkItem">The root work item.</param>
        [InjectionConstructor]
        public Module([ServiceDependency]WorkItem rootWorkItem)
        {
            this.rootWorkItem = rootWorkItem;
        }
        #endregion Fields

        /// <summary>
        /// When overridden in a derived class, gives the module a chance to add services to the root workitem.
        /// </summary>
        public override void AddServices()
        {
            base.AddServices();
        }

        /// <summary>
        /// This method uses to do initialization. You can put your initialization code here. <br/>
        /// You shouldn't refer another module.
        /// </summary>
        public override void Load()
        {
            base.Load();

            // Module loading depends on the container WorkItem registered under this ID. If it is
            // absent, the module silently does nothing.
            WorkItem itemWorkItem = this.rootWorkItem.WorkItems.Get("0B5D4600-F075-42C3-9E50-AE3DA3196744");

            if (itemWorkItem != null)
            {
                // create a new work item for use by the module
                ControlledWorkItem<ModuleController> moduleWI = itemWorkItem.WorkItems.AddNew<ControlledWorkItem<ModuleController>>();
                // run the module
                moduleWI.Controller.Run();

                // Registration takes place after Run, so the registered controller is already
                // initialized.
                IAnalysisModuleRegistration analysisModuleRegistration = itemWorkItem.Services.Get<IAnalysisModuleRegistration>();
                analysisModuleRegistration.RegisterAnalysisModule(moduleWI.Controller);
            }
        }
    }
}
