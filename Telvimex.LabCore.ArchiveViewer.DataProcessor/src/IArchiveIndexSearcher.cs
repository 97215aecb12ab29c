/*
 * Contract for querying an index table inside an archive package: fetching chosen columns with a
 * where filter, an order and an entity limit, checking for matches, and counting them.
 */
using Telvimex.LabCore.ArchiveViewer.Contracts;

namespace Telvimex.LabCore.ArchiveViewer.DataProcessor
{
    using System.Collections.Generic;
    using System.Data;

    public interface IArchiveIndexSearcher
    {
        DataTable GetIndexEntities(ArchivePackage archivePackage, string tableName, IEnumerable<string> columnsList, int limitedEntities, string @where, string orders);

        bool ContainsEntities(ArchivePackage archivePackage, string tableName, string @where);

        int CountIndexEntities(ArchivePackage archivePackage, string tableName, string @where);
    }
}
