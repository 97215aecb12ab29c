/*
 * Declares a store of archive packages that can be cleared, added to singly or in bulk, removed
 * from, listed, and queried for entity information.
 */
using System.Collections.Generic;
using Telvimex.LabCore.ArchiveViewer.Contracts;

namespace Telvimex.LabCore.ArchiveViewer.Loading
{
    public interface IArchivePackageRepository
    {
        void ClearArchives();

        void AddArchive(ArchivePackage archivePackage);

        void AddArchives(IEnumerable<ArchivePackage> archivePackages);

        void RemoveArchive(ArchivePackage archivePackage);

        IEnumerable<ArchivePackage> GetArchives();

        IEnumerable<EntityInformation> GetAmountOfEntities();
    }
}
