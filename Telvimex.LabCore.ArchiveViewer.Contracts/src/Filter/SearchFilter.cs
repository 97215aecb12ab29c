/*
 * Builds the text of a WHERE clause from a free-text search over chosen columns and an optional
 * creation-date range. WhereContent asks GetFieldsContent for the column conditions, joined by OR,
 * and GetDatesContent for the date conditions, joined by AND, then combines the two. The operator
 * templates come from FilterOperationsHelper.Operations and are filled with the column name as {0}
 * and the value as {1}. When neither part is present, the result is an empty string.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Telvimex.LabCore.Filter;

namespace Telvimex.LabCore.ArchiveViewer.Contracts.Filter
{
    public class SearchFilter
    {
        /// <summary>
        /// All date conditions compare against this column name.
        /// </summary>
        private static string creationDateColumn = "CreationDate";

        public IEnumerable<string> Columns { get; set; }

        public string SearchText { get; set; }

        public DateTime? DateFrom { get; set; }

        public DateTime? DateTo { get; set; }

        public string WhereContent(IEnumerable<string> knownColumns, IEnumerable<FieldMetadata> metadata)
        {
            Guard.ArgumentIsNotNull(knownColumns, () => knownColumns);
            Guard.ArgumentIsNotNull(metadata, () => metadata);

            var conditionFields = this.GetFieldsContent(knownColumns, metadata);
            var conditionDates = this.GetDatesContent();

            // Field conditions are wrapped in parentheses when dates are also present, since AND
            // binds tighter than OR and the date limits must apply to every field match; with both
            // parts empty, where stays empty.
            var where = string.Empty;
            if (!string.IsNullOrEmpty(conditionFields) && !string.IsNullOrEmpty(conditionDates))
            {
                where = string.Format(CultureInfo.InvariantCulture, "WHERE ({0}) AND {1}", conditionFields, conditionDates);
            }
            else if (string.IsNullOrEmpty(conditionFields) && !string.IsNullOrEmpty(conditionDates))
            {
                where = string.Format(CultureInfo.InvariantCulture, "WHERE {0}", conditionDates);
            }
            else if (!string.IsNullOrEmpty(conditionFields) && string.IsNullOrEmpty(conditionDates))
            {
                where = string.Format(CultureInfo.InvariantCulture, "WHERE {0}", conditionFields);
            }

            return where;
        }

        private string GetDatesContent()
        {
            var conditionList = new List<string>();

            if (this.DateFrom.HasValue)
            {
                conditionList.Add(string.Format(CultureInfo.InvariantCulture, FilterOperationsHelper.Operations[typeof(GreaterOrEqualOperator)], SearchFilter.creationDateColumn, FilterOperationsHelper.SurroundWithQuotes(FilterOperationsHelper.FormatDateTime(this.DateFrom.Value))));
            }

            if (this.DateTo.HasValue)
            {
                // DateTo is taken as a whole day: a midnight value becomes 23:59:59 of the same
                // day, so entities created during that day still match.
                var datetimeTo = this.DateTo.Value.AddHours(23).AddMinutes(59).AddSeconds(59);
                conditionList.Add(string.Format(CultureInfo.InvariantCulture, FilterOperationsHelper.Operations[typeof(LessOrEqualOperator)], SearchFilter.creationDateColumn, FilterOperationsHelper.SurroundWithQuotes(FilterOperationsHelper.FormatDateTime(datetimeTo))));
            }

            var conditionDates = string.Empty;
            if (conditionList.Any())
            {
                conditionDates = string.Join(" AND ", conditionList);
            }

            return conditionDates;
        }

        private string GetFieldsContent(IEnumerable<string> knownColumns, IEnumerable<FieldMetadata> metadata)
        {
            var conditionList = new List<string>();
            string conditionFields;

            // Field conditions need at least one column and a non-empty SearchText; Columns itself
            // must not be null.
            if (this.Columns.Any() && !string.IsNullOrEmpty(this.SearchText))
            {
                // Duplicate entries in knownColumns, or duplicate FieldName values in metadata,
                // make ToDictionary throw.
                var columnsAvailable = knownColumns.ToDictionary(x => x, x => x);
                var metadataAvailable = metadata.ToDictionary(x => x.FieldName, x => x);
                foreach (var column in this.Columns)
                {
                    // Columns not found in knownColumns are skipped and add no condition.
                    if (columnsAvailable.ContainsKey(column))
                    {
                        var columnName = column;
                        // Names containing a space are wrapped in double quotes so they read as
                        // one identifier, e.g. Lot Id becomes "Lot Id".
                        if (columnName.Contains(" "))
                        {
                            columnName = "\"" + columnName + "\"";
                        }

                        var operatorType = typeof(EqualOperator);
                        FieldMetadata metadataForColumn = null;
                        if (metadataAvailable.ContainsKey(column))
                        {
                            metadataForColumn = metadataAvailable[column];
                        }

                        var searchValue = this.SearchText;
                        decimal numericValue;
                        if (metadataForColumn != null)
                        {
                            // A field offering InRangeOperator uses it, with single quotes doubled
                            // but no surrounding quotes added. Otherwise the value stays raw only
                            // when the field type is numeric and the text parses as an invariant
                            // decimal, so 12.5 on a numeric field stays 12.5 while abc is quoted.
                            if (metadataForColumn.Operators != null && metadataForColumn.Operators.Any(x => x.GetType() == typeof(InRangeOperator)))
                            {
                                operatorType = typeof(InRangeOperator);
                                searchValue = searchValue.Replace("'", "''");
                            }
                            else if (!FilterOperationsHelper.IsNumeric(metadataForColumn.FieldTypeQualifiedName) || !decimal.TryParse(searchValue, NumberStyles.Float, CultureInfo.InvariantCulture, out numericValue))
                            {
                                searchValue = FilterOperationsHelper.SurroundWithQuotes(searchValue);
                            }
                        }
                        else
                        {
                            // Without metadata the value is always quoted and compared with
                            // EqualOperator.
                            searchValue = FilterOperationsHelper.SurroundWithQuotes(searchValue);
                        }

                        conditionList.Add(string.Format(CultureInfo.InvariantCulture, FilterOperationsHelper.Operations[operatorType], columnName, searchValue));
                    }
                }
            }

            conditionFields = string.Empty;

            if (conditionList.Any())
            {
                conditionFields = string.Join(" OR ", conditionList);
            }

            return conditionFields;
        }
    }
}
