/*
 * Wires purification results into the archive viewer container. Configure registers the version
 * provider, report generator and result provider types, then hands a new DataProcessor for Result
 * to the data processor registry. The RequiredInterface attribute names IDataProcessorRegistry,
 * which Configure resolves from the container.
 */
namespace Telvimex.MP24.ArchiveViewer.Configuration
{
    using Microsoft.Practices.Unity;
    using Telvimex.LabCore.ArchiveViewer.DataProcessor.Configuration;
    using Telvimex.LabCore.ArchiveViewer.DataProcessor.EntityProvider;
    using Telvimex.LabCore.ArchiveViewer.DataProcessor.Mapper;
    using Telvimex.LabCore.Modularity;
    using Telvimex.MP24.ArchiveViewer.Purification;
    using Telvimex.MP24.ArchiveViewer.Report;
    using Telvimex.MP24.ArchiveViewer.SystemVersion;

    /// <summary>
    /// Registers the purification data processor, its result provider and report generator.
    /// </summary>
    [ModuleName(ModuleName)]
    [RequiredInterface(typeof(IDataProcessorRegistry))]
    public class PurificationModule : ModuleBase
    {
        private const string ModuleName = "MP24 Archive Viewer Purification";

        public PurificationModule(IUnityContainer container)
            : base(container)
        {
        }

        public override void Configure()
        {
            Container.RegisterType<ISystemVersionProvider, SystemVersionProvider>();
            Container.RegisterType<IGenerateReport, ReportGenerator>();
            Container.RegisterType<IArchiveEntityProvider<Result>, ResultProvider>();

            // Resolve throws if no IDataProcessorRegistry can be built. This processor is a fresh
            // instance, separate from the one ResultProvider creates for its own characteristics.
            Container.Resolve<IDataProcessorRegistry>().RegisterDataProcessor<Result>(new DataProcessor());
        }
    }
}
