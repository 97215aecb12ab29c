/*
 * Declares a check of an archive package against a given sequence of entity information.
 */
using System.Collections.Generic;
using Telvimex.LabCore.ArchiveViewer.Contracts;

namespace Telvimex.LabCore.ArchiveViewer.Loading
{
    public interface IArchiveValidator
    {
        void VerifyArchive(ArchivePackage archivePackage, IEnumerable<EntityInformation> amountOfEntities);
    }
}
