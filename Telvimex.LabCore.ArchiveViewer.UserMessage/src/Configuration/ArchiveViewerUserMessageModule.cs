/*
 * Adds user-message log events to the archive viewer. Configure maps IArchiveEntityProvider of
 * ArchiveUserMessageLogEvent to UserMessageProvider in the Unity container, then registers that
 * event type with the data-processor registry, together with its
 * UserMessageDataProcessorCharacteristics.
 */
using Microsoft.Practices.Unity;
using Telvimex.LabCore.ArchiveViewer.DataProcessor.Configuration;
using Telvimex.LabCore.ArchiveViewer.DataProcessor.EntityProvider;
using Telvimex.LabCore.Modularity;
using Telvimex.LabCore.ArchiveViewer.UserMessage.EntityProvider;

namespace Telvimex.LabCore.ArchiveViewer.UserMessage.Configuration
{
    [ModuleName(ModuleName)]
    [RequiredInterface(typeof(IDataProcessorRegistry))]
    public class ArchiveViewerUserMessageModule : ModuleBase
    {
        private const string ModuleName = "COMIT Archive Viewer UserMessage";

        public ArchiveViewerUserMessageModule(IUnityContainer container) : base(container) { }

        /// <summary>
        /// Configure UserMessage Module components
        /// </summary>
        public override void Configure()
        {
            Container.RegisterType<IArchiveEntityProvider<ArchiveUserMessageLogEvent>, UserMessageProvider>();
            
            // The registry comes from the container, so Resolve fails if no IDataProcessorRegistry
            // is registered there; the RequiredInterface attribute declares this dependency.
            Container.Resolve<IDataProcessorRegistry>().RegisterDataProcessor<ArchiveUserMessageLogEvent>(new UserMessageDataProcessorCharacteristics());            
        }      
    }
}
