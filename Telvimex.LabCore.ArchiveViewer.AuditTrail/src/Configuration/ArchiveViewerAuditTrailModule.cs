/*
 * Wires the audit trail into the archive viewer when the module is configured. It maps the archive
 * entity provider for ArchiveLogEvent to AuditTrailProvider, then adds ArchiveLogEvent processing
 * characteristics to the shared data processor registry.
 */
using Microsoft.Practices.Unity;
using Telvimex.LabCore.ArchiveViewer.DataProcessor.Configuration;
using Telvimex.LabCore.ArchiveViewer.DataProcessor.EntityProvider;
using Telvimex.LabCore.Modularity;

namespace Telvimex.LabCore.ArchiveViewer.AuditTrail.Configuration
{
  /// <summary>
  /// Archive Viewer module configuration class (for Dependency Injection).
  /// </summary>
  [ModuleName(ModuleName)]
  [RequiredInterface(typeof(IDataProcessorRegistry))]
  public class ArchiveViewerAuditTrailModule : ModuleBase
  {
    private const string ModuleName = "COMIT Archive Viewer AuditTrail";

    #region Constructor
    public ArchiveViewerAuditTrailModule(IUnityContainer container)
        : base(container)
    {

    }

    public override void Configure()
    {
      this.Container.RegisterType<IArchiveEntityProvider<ArchiveLogEvent>, AuditTrailProvider>();

      // IDataProcessorRegistry must already be registered in the container, which the
      // RequiredInterface attribute declares; Unity cannot build an unregistered interface, so
      // this call would fail.
      this.Container.Resolve<IDataProcessorRegistry>().RegisterDataProcessor<ArchiveLogEvent>(new AuditTrailDataProcessorCharacteristics());

    }
    #endregion Constructors
  }
}
