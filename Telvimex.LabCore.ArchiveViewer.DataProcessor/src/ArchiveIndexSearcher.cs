/*
 * Reads overview rows and entity counts from the index database inside an archive package. Each
 * query names its table through the @TableName placeholder, which the database manager fills in.
 * RunQuery opens the package's database, runs one query and closes it again, so every call uses a
 * fresh connection and calls must not overlap on one manager. An empty table name skips the
 * database entirely and yields an empty table or a count of 0.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;

using Telvimex.LabCore.ArchiveViewer.Contracts;
using Telvimex.LabCore.ArchiveViewer.Contracts.DataProcessor;
using Telvimex.LabCore.ArchiveViewer.DataProcessor.Resources;

namespace Telvimex.LabCore.ArchiveViewer.DataProcessor
{
    public class ArchiveIndexSearcher : IArchiveIndexSearcher
    {
        private readonly IDatabaseManager databaseManager;

        public ArchiveIndexSearcher(IDatabaseManager databaseManager)
        {
            Guard.ArgumentIsNotNull(databaseManager, () => databaseManager);

            this.databaseManager = databaseManager;
        }

        public bool ContainsEntities(ArchivePackage archivePackage, string tableName, string @where)
        {
            return this.CountIndexEntities(archivePackage, tableName, @where) > 0;
        }

        public DataTable GetIndexEntities(ArchivePackage archivePackage, string tableName, IEnumerable<string> columnsList, int limitedEntities, string @where, string orders)
        {
            var entities = new DataTable { Locale = CultureInfo.InvariantCulture };
            // Without a table name, no query runs and the empty table below is returned.
            if (!string.IsNullOrEmpty(tableName))
            {
                var indexPath = GetDatabaseFullPath(archivePackage);

                // Every column name is wrapped in double quotes as an SQL identifier; the fixed
                // fields' index names are always added, and Union keeps each quoted name once.
                var selectableColumns = columnsList.Select(selectedField => string.Format(CultureInfo.InvariantCulture, "\"{0}\"", selectedField));

                var fixedColumns = ArchiveOverviewColumns.FixedFields.Select(field => string.Format(CultureInfo.InvariantCulture, "\"{0}\"", field.IndexName));
                IEnumerable<string> columns = selectableColumns.Union(fixedColumns).Distinct();

                var columnsAsString = string.Join(",", columns);

                // Trim drops the trailing spaces left when the where and order parts are empty;
                // e.g. columns "A" and "B" with no clauses give SELECT "A","B" FROM @TableName.
                string query = string.Format(CultureInfo.InvariantCulture, "SELECT {0} FROM @TableName {1} {2}", columnsAsString, @where, orders).Trim();

                // A limit of 0 or below adds no LIMIT clause; 50 appends LIMIT 50.
                if (limitedEntities > 0)
                {
                    query = string.Format(CultureInfo.InvariantCulture, "{0} LIMIT {1}", query, limitedEntities);
                }

                entities = RunQuery(indexPath, query, tableName);
            }

            // Result columns whose names begin and end with a double quote are collected first and
            // removed afterwards, because the column collection can't be changed while it is
            // enumerated.
            var columnsToRemove = new List<DataColumn>();
            foreach (DataColumn column in entities.Columns)
            {
                var isInQuery = column.ColumnName.StartsWith("\"", StringComparison.Ordinal) && column.ColumnName.EndsWith("\"", StringComparison.Ordinal);
                if (isInQuery)
                {
                    columnsToRemove.Add(column);
                }
            }

            columnsToRemove.ForEach(c => { entities.Columns.Remove(c); });

            return entities;
        }

        public int CountIndexEntities(ArchivePackage archivePackage, string tableName, string @where)
        {
            Guard.ArgumentIsNotNull(archivePackage, () => archivePackage);
            int numberOfEntities = 0;
            if (!string.IsNullOrEmpty(tableName))
            {
                var query = string.Format(CultureInfo.InvariantCulture, "SELECT COUNT(*) FROM @TableName {0}", @where).Trim();
                var indexPath = GetDatabaseFullPath(archivePackage);

                DataTable tableResult = this.RunQuery(indexPath, query, tableName);

                // With no rows, as when DatabaseManager caught a query error and returned an empty
                // table, the count stays 0; otherwise the first cell is parsed with invariant
                // culture.
                if (tableResult.Rows.Count > 0)
                {
                    numberOfEntities = int.Parse(tableResult.Rows[0][0].ToString(), CultureInfo.InvariantCulture);
                }
            }

            return numberOfEntities;
        }

        /// <summary>
        /// Open, execute and close run in this order because the manager holds a single connection
        /// field that each open replaces.
        /// </summary>
        private DataTable RunQuery(string indexPath, string query, string tableName)
        {
            this.databaseManager.OpenDatabase(indexPath);
            var entities = this.databaseManager.ExecuteQuery(query, tableName);
            this.databaseManager.CloseDatabase();

            return entities;
        }

        private static string GetDatabaseFullPath(ArchivePackage archivePackage)
        {
            // The index database is the metadata's index file name inside the package's location
            // folder.
            return System.IO.Path.Combine(archivePackage.LocationFolder, archivePackage.Metadata.IndexFileName);
        }
    }
}
