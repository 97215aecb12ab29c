/*
 * Result of an entity query, read-only from outside: it holds the entity table, the entity count
 * as a separate value, and the column information for filter metadata, all set once by the
 * constructor.
 */
using System.Collections.Generic;
using System.Data;

namespace Telvimex.LabCore.ArchiveViewer.Contracts.DataProcessor
{
    public class OverviewInfo
    {
        public DataTable Entities { get; private set; }

        public int NumberOfEntities { get; private set; }

        public IEnumerable<ColumnInformation> ColumnInformationForFilterMetadata { get; private set; }

        public OverviewInfo(DataTable entities, int numberOfEntities, IEnumerable<ColumnInformation> columnInformationForFilterMetadata)
        {
            this.Entities = entities;
            this.NumberOfEntities = numberOfEntities;
            this.ColumnInformationForFilterMetadata = columnInformationForFilterMetadata;
        }
    }
}
