namespace Telvimex.LabCore.ArchiveViewer.DataProcessor.Configuration
{
    using Contracts.Configuration;
    using Reporting;
    using EntityProvider;
    using Microsoft.Practices.Unity;
    using Telvimex.LabCore.Modularity;
    using Telvimex.LabCore.Unity;
    using Wrappers;
    
    /// <summary>
    /// Each provided interface is registered in Configure below.
    /// </summary>
    [ModuleName(ModuleName)]
    [ProvidedInterface(typeof(IDatabaseManager))]
    [ProvidedInterface(typeof(IArchiveIndexSearcher))]
    [ProvidedInterface(typeof(IDataProcessorRegistry))]
    [ProvidedInterface(typeof(IReportNameCreator))]
    public class DataProcessorModule : ModuleBase
    {
        // ReSharper disable once InconsistentNaming
        private const string ModuleName = "COMIT Archive Viewer Data Processors";

        /// <summary>
        /// Initializes a new instance of the <see cref="DataProcessorModule"/> class.
        /// </summary>
        /// <param name="container">The unity container instance.</param>
        public DataProcessorModule(IUnityContainer container)
            : base(container)
        {
        }

        /// <summary>
        /// Configures the services of the module.
        /// Registers all services to the IoC container.
        /// </summary>
        public override void Configure()
        {
            // Types without a lifetime manager get a fresh instance on every resolve.
            Container.RegisterType<IReportNameCreator, ReportNameCreator>();
            Container.RegisterType<IDatabaseManager, DatabaseManager>();
            Container.RegisterType<IArchiveIndexSearcher, ArchiveIndexSearcher>();
            // Container controlled so every resolver shares one registry and the processors
            // registered in it.
            Container.RegisterType<IDataProcessorRegistry, DataProcessorRegistry>(LifetimeManagers.ContainerControlled);
            // Concrete type registered without an interface so it can be resolved directly.
            Container.RegisterType<ArchiveViewerSection>();
            Container.RegisterType<ISaveFileWrapper, SaveFileWrapper>();
            Container.RegisterType<IOverviewInfoCreator, OverviewInfoCreator>();
        }
    }
}
