/*
 * Names the overview columns shared by every processor: the fixed index fields that are always
 * selected, the columns hidden from reports, and DataView sort expressions on the event time
 * column.
 */
namespace Telvimex.LabCore.ArchiveViewer.DataProcessor
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using Telvimex.LabCore.ArchiveViewer.Contracts.DataProcessor;
    using Telvimex.LabCore.ArchiveViewer.DataProcessor.Resources;

    public static class ArchiveOverviewColumns
    {
        public const string FileNameColumn = "FileName";
        public const string PartNumberColumn = "PartNumber";
        public const string LookColumn = "LookUpId";
        public const string CreationDateColumn = "CreationDate";
        /// <summary>
        /// DataView sort syntax: the column name followed by desc or asc.
        /// </summary>
        public static readonly string SortCreationDateColumnDescending = ColumnNames.EventTimeColumn + " desc";
        public static readonly string SortCreationDateColumnAscending = ColumnNames.EventTimeColumn + " asc";

        /// <summary>
        /// Each read builds a new collection, so a caller that changes it affects no other caller.
        /// </summary>
        public static Collection<string> HideColumns =>
            new Collection<string>
            {
                ColumnNames.FileNameColumn,
                ColumnNames.PartNumberColumn,
                ColumnNames.LookUpIdColumn,
                ColumnNames.LocationFolderColumn,
                ColumnNames.ArchiveNameColumn
            };

        /// <summary>
        /// Rebuilt on every read; each entry holds an index name, which ArchiveIndexSearcher quotes
        /// into its SELECT, and a display name, which ColumnManager compares.
        /// </summary>
        public static IEnumerable<ColumnInformation> FixedFields =>
            new List<ColumnInformation>
            {
                new ColumnInformation(FileNameColumn, ColumnNames.FileNameColumn),
                new ColumnInformation(PartNumberColumn, ColumnNames.PartNumberColumn),
                new ColumnInformation(LookColumn, ColumnNames.LookUpIdColumn),
                new ColumnInformation(CreationDateColumn, ColumnNames.CreationDateColumn)
            };
    }
}
