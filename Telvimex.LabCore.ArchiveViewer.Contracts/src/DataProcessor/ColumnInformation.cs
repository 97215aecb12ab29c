/*
 * Describes one column by its index name, display name and data type, all set once by the
 * constructor, and maps the data type to a CLR Type. With no type given, the column is Normal,
 * which is the same value as String.
 */
using System;

namespace Telvimex.LabCore.ArchiveViewer.Contracts.DataProcessor
{
    public class ColumnInformation
    {
        /// <summary>
        ///     The real column name in database
        /// </summary>
        public string IndexName { get; private set; }

        public string DisplayName { get; private set; }

        public ColumnType DataType { get; private set; }

        public ColumnInformation(string indexName, string displayName, ColumnType dataType = ColumnType.Normal)
        {
            this.IndexName = indexName;
            this.DisplayName = displayName;
            this.DataType = dataType;
        }

        /// <summary>
        /// Integer gives int, String (and its alias Normal) gives string, Decimal gives decimal and
        /// DateTime gives DateTime; any other enum value falls through to the int default, so a
        /// cast value such as (ColumnType)7 yields int.
        /// </summary>
        public Type GetColumnType()
        {
            var columnType = typeof(int);
            if (this.DataType == ColumnType.Integer)
            {
                columnType = typeof(int);
            }
            else if (this.DataType == ColumnType.String)
            {
                columnType = typeof(string);
            }
            else if (this.DataType == ColumnType.Decimal)
            {
                columnType = typeof(decimal);
            }
            else if (this.DataType == ColumnType.DateTime)
            {
                columnType = typeof(DateTime);
            }
            return columnType;
        }
    }
}
