/*
 * Contract for building overview info for one data processor over several archive packages with a
 * filter and an element limit, and for counting filtered index entities in one package.
 */
namespace Telvimex.LabCore.ArchiveViewer.DataProcessor
{
    using System.Collections.Generic;
    using Contracts;
    using Contracts.DataProcessor;
    using Contracts.Filter;

    public interface IOverviewInfoCreator
    {
        OverviewInfo GetOverviewInfo(DataProcessorCharacteristics dataProcessorCharacteristics, IEnumerable<ArchivePackage> archivePackages, ArchiveViewerFilter filter, int limitedElements);

        int CountIndexEntities(DataProcessorCharacteristics dataProcessorCharacteristics, ArchivePackage archivePackages, ArchiveViewerFilter filter);
    }
}
