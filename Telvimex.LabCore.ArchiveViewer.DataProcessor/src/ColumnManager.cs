/*
 * Removes the columns a processor should not show from an overview table before the table is
 * exported.
 */
namespace Telvimex.LabCore.ArchiveViewer.DataProcessor
{
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using Telvimex.LabCore.ArchiveViewer.Contracts.DataProcessor;

    internal static class ColumnManager
    {
        /// <summary>
        /// Columns missing from the table are skipped, so one hide list works for tables that lack
        /// some of them.
        /// </summary>
        public static void RemoveSpecialColumns(DataTable dataTable, DataProcessorCharacteristics dataProcessorCharacteristics)
        {
            var columnNames = GetHideColumnNames(dataProcessorCharacteristics);
            foreach (var columnName in columnNames)
            {
                HideColumnIfExists(dataTable, columnName);
            }
        }

        private static void HideColumnIfExists(DataTable dataTable, string columnToHide)
        {
            if (dataTable.Columns.Contains(columnToHide))
            {
                dataTable.Columns.Remove(columnToHide);
            }
        }

        /// <summary>
        /// The hidden set is the fixed fields' display names, HideColumns and the column filter's
        /// display names, each name once, minus every display name in ColumnInformation; e.g. a
        /// fixed column that is also listed there stays visible. The result is evaluated lazily,
        /// but ColumnInformation is read into an array at call time.
        /// </summary>
        public static IEnumerable<string> GetHideColumnNames(DataProcessorCharacteristics dataProcessorCharacteristics)
        {
            var itemColumns = (from column in dataProcessorCharacteristics.ColumnInformation
                let showItemColumn = column.DisplayName
                select showItemColumn).ToArray();

            return
                (from column in
                        ArchiveOverviewColumns.FixedFields.Select(column => column.DisplayName)
                            .Union(ArchiveOverviewColumns.HideColumns)
                            .Union(from column in dataProcessorCharacteristics.ColumnFilter
                                select (column.DisplayName))
                    where !itemColumns.Contains(column)
                    select column);
        }
    }
}
