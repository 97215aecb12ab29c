/*
 * Contract for reading entities of type T by archive index, one at a time or in bulk, and
 * exporting them to a path.
 */
namespace Telvimex.LabCore.ArchiveViewer.DataProcessor.EntityProvider
{
    using System.Collections.Generic;
    using Contracts;

    public interface IArchiveEntityProvider<T>
    {
        T GetEntity(ArchiveIndex index);

        IEnumerable<T> GetEntities(IEnumerable<ArchiveIndex> indexes);

        void ExportReport(IEnumerable<T> entities, string exportPath);
    }
}
