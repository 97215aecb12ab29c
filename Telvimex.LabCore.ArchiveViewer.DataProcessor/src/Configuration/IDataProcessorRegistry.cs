/*
 * Contract for getting an archive data processor by its registered name and for registering a
 * processor for an entity type.
 */
namespace Telvimex.LabCore.ArchiveViewer.DataProcessor.Configuration
{
    using Contracts.DataProcessor;
    using EntityProvider;
    using Reporting;

    public interface IDataProcessorRegistry
    {
        IArchiveDataProcessor GetDataProcessor(string name);

        void RegisterDataProcessor<T>(DataProcessorCharacteristics dataProcessorCharacteristics);
    }
}
