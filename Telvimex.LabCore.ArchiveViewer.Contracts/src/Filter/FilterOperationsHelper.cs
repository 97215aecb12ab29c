namespace Telvimex.LabCore.ArchiveViewer.Contracts.Filter
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Linq;
    using Telvimex.LabCore.Filter;

    /// <summary>
    /// Helper for the filter operations.
    /// </summary>
    public static class FilterOperationsHelper
    {
        /// <summary>
        ///  The date format mask used in the storage.
        /// </summary>
        private static string dateMask = "yyyy-MM-dd HH:mm:ss";

        /// <summary>
        /// Gets the Dictionary of Operations.
        /// </summary>
        public static Dictionary<Type, string> Operations
        {
            get
            {
                // A new dictionary is built on every read, so callers that look it up inside loops
                // pay that cost each time. Placeholder {0} is the field and {1} is the value. In
                // the LIKE patterns, {1} is already inside quotes, so the value must not be quoted
                // again. InRange matches {1} as one item in a ';'-separated list: first, in the
                // middle, last, or the only item.
                return new Dictionary<Type, string>
                       {
                           { typeof(EqualOperator), "{0} = {1}" },
                           { typeof(NotEqualOperator), "{0} <> {1}" },
                           { typeof(ContainsOperator), "{0} LIKE '%{1}%'" },
                           { typeof(DoesNotContainOperator), "{0} NOT LIKE '%{1}%'" },
                           { typeof(StartsWithOperator), "{0} LIKE '{1}%'" },
                           { typeof(DoesNotStartWithOperator), "{0} NOT LIKE '{1}%'" },
                           { typeof(EndsWithOperator), "{0} LIKE '%{1}'" },
                           { typeof(DoesNotEndWithOperator), "{0} NOT LIKE '%{1}'" },
                           { typeof(LessOperator), "{0} < {1}" },
                           { typeof(GreaterOperator), "{0} > {1}" },
                           { typeof(LessOrEqualOperator), "{0} <= {1}" },
                           { typeof(GreaterOrEqualOperator), "{0} >= {1}" },
                           { typeof(InRangeOperator), "{0} LIKE '{1};%' OR {0} LIKE '%;{1};%' OR {0} LIKE '%;{1}' OR {0} LIKE '{1}'" }
                       };
            }
        }

        /// <summary>
        /// Gets a string with the sort operations in SQL ready to insert in the query to get the sorted data.
        /// </summary>
        /// <param name="filter">The filter.</param>
        /// <returns>String representation of the sort operations of the current filter criteria.</returns>
        public static string GetSortContent(this FilterCriteria filter)
        {
            Guard.ArgumentIsNotNull(filter, () => filter);

            string sortContent = null;
            var sortOperations = new List<string>();

            // Check if filter criteria has any sort field defined
            if (filter.SortCollection != null && filter.SortCollection.Any())
            {
                // Each field name is wrapped in double quotes, so names with spaces work. The
                // order of SortCollection becomes the sort order, the first field being the main
                // key.
                foreach (SortField sortField in filter.SortCollection)
                {
                    if (sortField.Ascending)
                    {
                        sortOperations.Add(string.Format(
                            CultureInfo.InvariantCulture,
                            "\"{0}\" ASC",
                            sortField.FieldMetadata.FieldName));
                    }
                    else
                    {
                        sortOperations.Add(string.Format(
                            CultureInfo.InvariantCulture,
                            "\"{0}\" DESC",
                            sortField.FieldMetadata.FieldName));
                    }
                }
            }

            if (sortOperations.Any())
            {
                // Returns null, not an empty string, when there is nothing to sort, so callers
                // must check for null before adding this to a query. Example: Name ascending then
                // Date descending gives ORDER BY "Name" ASC , "Date" DESC.
                sortContent = string.Format(CultureInfo.CurrentCulture, "ORDER BY {0}", string.Join(" , ", sortOperations));
            }

            return sortContent;
        }

        /// <summary>
        /// Gets a string with the "where clause" in SQL ready to insert in the query to get the filtered data.
        /// </summary>
        /// <param name="filter">The filter.</param>
        /// <returns>String with the "where clause" in SQL ready to insert in the query to get the filtered data.</returns>
        public static string GetWhereContent(this FilterCriteria filter)
        {
            Guard.ArgumentIsNotNull(filter, () => filter);

            string whereContent = null;

            // If it is an Xml-based filter criteria (archiving filter), obtain the whereContent from it.
            if (filter.Operation != null)
            {
                string whereRecursivelyObtained = GetWhereFromOperation(filter.Operation);

                // An empty result gives null rather than a bare "WHERE".
                if (!string.IsNullOrEmpty(whereRecursivelyObtained))
                {
                    whereContent = string.Format(CultureInfo.CurrentCulture, "WHERE {0}", whereRecursivelyObtained);
                }
            }

            return whereContent;
        }

        /// <summary>
        /// Method to get the complete "where clause" in SQL using a recursive approach and operator identity containing
        /// values and fields description.
        /// </summary>
        /// <param name="operation">Operation containing a filter definition.</param>
        /// <returns>A partial "where clause" without database specific logic or as a Rql query expression ready to be specialized.</returns>
        private static string GetWhereFromOperation(Operation operation)
        {
            string result;

            if (operation is GroupOperation)
            {
                GroupOperation groupOperation = operation as GroupOperation;
                string leftContent = GetWhereFromOperation(groupOperation.LeftOperation);
                string rigthContent = GetWhereFromOperation(groupOperation.RightOperation);

                // Every group is put in parentheses, so nesting keeps its precedence no matter
                // what the joining operator is. The operator's DisplayText is written straight
                // into the SQL, so it must be valid SQL, such as AND or OR.
                result = string.Format(CultureInfo.InvariantCulture, "({0} {1} {2})", leftContent, groupOperation.Operator.DisplayText, rigthContent);
            }
            else
            {
                // Anything that is not a group is cast to BinaryOperation. Any other Operation
                // type makes this null, and the next call then throws.
                var binaryOperation = operation as BinaryOperation;

                if (IsDateTimeEqualsOrNotEqualsOperation(binaryOperation))
                {
                    result = GetWhereWithinMinuteFromBinaryDateTimeOperation(binaryOperation);
                }
                else
                {
                    result = GetWhereFromBinaryOperation(binaryOperation);
                }
            }

            return result;
        }

        /// <summary>
        /// Checks if the binary operation refers to equals or not equals of date time values.
        /// </summary>
        /// <param name="binaryOperation">The binary operation to check on.</param>
        /// <returns>True if the operation is "DateTime =", "DateTime !=" </returns>
        private static bool IsDateTimeEqualsOrNotEqualsOperation(BinaryOperation binaryOperation)
        {
            // Only the right operand is checked for a DateTime value. The left operand is always
            // read as a field.
            return IsEqualsOrNotEqualsOperator(binaryOperation.Operator) && IsDateTimeValueOperand(binaryOperation.RightOperand);
        }

        /// <summary>
        /// Checks if the operand is a filter operand with a datetime instance as value.
        /// </summary>
        /// <param name="operand">The value operand.</param>
        /// <returns>True if the operand has value of type DateTime.</returns>
        private static bool IsDateTimeValueOperand(Operand operand)
        {
            var valueOperand = operand as ValueOperand;
            return valueOperand != null && valueOperand.Value is DateTime;
        }

        /// <summary>
        /// Checks if operator is an equalsOperator or a NotEqualOperator.
        /// </summary>
        /// <param name="operationOperator">The binary operation to check on.</param>
        /// <returns>True in case of EqualOperator or NotEqualOperator.</returns>
        private static bool IsEqualsOrNotEqualsOperator(Operator operationOperator)
        {
            return operationOperator is EqualOperator || operationOperator is NotEqualOperator;
        }

        /// <summary>
        /// Gets the recursive logic for obtaining the "where clause" in SQL from a binary operation that
        /// contains a filter on a dates.
        /// </summary>
        /// <param name="operation">A binary operation representing a filter on dates.</param>
        /// <returns>A partial "where clause" without database specific logic or as a Rql query expression ready to be specialized, but consisting on the filter on dates equals with a range of 1 minute.</returns>
        private static string GetWhereWithinMinuteFromBinaryDateTimeOperation(BinaryOperation operation)
        {
            DateTime valueToFind = (DateTime)((ValueOperand)operation.RightOperand).Value;
            // Cuts off seconds and milliseconds, so equality means anywhere within the same
            // minute. Example: 10:15:42.500 gives a range from 10:15:00 to 10:15:59.999.
            DateTime from = valueToFind.AddSeconds(-valueToFind.Second).AddMilliseconds(-valueToFind.Millisecond);
            string fromString = SurroundWithQuotes(FormatDateTime(from));
            // The format has no milliseconds, so the end prints as 10:15:59, and values between
            // 10:15:59 and 10:16:00 can fall outside the range.
            string toString = SurroundWithQuotes(FormatDateTime(from.AddMinutes(1).AddMilliseconds(-1)));
            string fieldName = GetFieldFromOperand(operation.LeftOperand);
            string startingPart = string.Format(CultureInfo.InvariantCulture, Operations[typeof(GreaterOrEqualOperator)], fieldName, fromString);
            string endingPart = string.Format(CultureInfo.InvariantCulture, Operations[typeof(LessOrEqualOperator)], fieldName, toString);
            string notPart = operation.Operator is NotEqualOperator ? "NOT" : string.Empty;

            // For equality, notPart is empty and leaves a leading space, which SQL ignores.
            return string.Format(CultureInfo.InvariantCulture, "{0} ({1} AND {2})", notPart, startingPart, endingPart);
        }

        /// <summary>
        /// Get the recursive logic for obtaining the "where clause" in SQL from a binary operation that
        /// contains a filter on a field.
        /// </summary>
        /// <param name="operation">A binary operation representing a filter on a field.</param>
        /// <returns>A partial "where clause" without database specific logic or as a Rql query expression ready to be specialized.</returns>
        private static string GetWhereFromBinaryOperation(BinaryOperation operation)
        {
            // Throws KeyNotFoundException for any operator type not listed in Operations.
            string format = Operations[operation.Operator.GetType()];
            ValueOperand valueOperand = null;

            if (operation.RightOperand as ValueOperand != null)
            {
                valueOperand = (ValueOperand)operation.RightOperand;
            }

            string fieldName = GetFieldFromOperand(operation.LeftOperand);
            string replacement = string.Empty;

            if (valueOperand != null && valueOperand.Value != null)
            {
                if (valueOperand.Value is DateTime)
                {
                    replacement = FormatDateTime((DateTime)valueOperand.Value);
                }
                else
                {
                    replacement = Convert.ToString(valueOperand.Value, CultureInfo.InvariantCulture);
                }

                // A value is left unquoted only for a comparison operator on an int or decimal
                // field whose text reads as a plain invariant number, such as -3.5. Everything
                // else is quoted with its quotes doubled. LIKE operators take the else branch,
                // because their format already supplies the quotes.
                if (IsNumericOperation(operation.Operator) && (!IsNumeric(valueOperand.FieldTypeQualifiedName) || !IsNumericLiteral(replacement)))
                {
                    replacement = SurroundWithQuotes(replacement);
                }
                else
                {
                    // This branch doubles single quotes but adds no quotes of its own. For LIKE
                    // the format supplies them, and a plain number has no quotes to double.
                    replacement = replacement.Replace("'", "''");
                }
            }
            else
            {
                // A missing or null value is compared against the empty string '' and not against
                // SQL NULL.
                replacement = SurroundWithQuotes(string.Empty);
            }

            return string.Format(CultureInfo.InvariantCulture, format, fieldName, replacement);
        }

        /// <summary>
        /// Called to surround a string with quotes.
        /// </summary>
        /// <param name="value"> The value.</param>
        /// <returns> The string. </returns>
        public static string SurroundWithQuotes(string value)
        {
            Guard.ArgumentIsNotNull(value, () => value);

            // Doubles embedded single quotes, so O'Brien becomes 'O''Brien'.
            return "'" + value.Replace("'", "''") + "'";
        }

        /// <summary>
        /// Called to get the field from operand.
        /// </summary>
        /// <param name="operand"> The operand.</param>
        /// <returns> The string. </returns>
        private static string GetFieldFromOperand(Operand operand)
        {
            // The left operand must be FieldMetadata, or the cast throws. Only names that contain
            // spaces get quoted.
            string fieldName = ((FieldMetadata)operand).FieldName;

            if (fieldName.Contains(" "))
            {
                fieldName = "\"" + fieldName + "\"";
            }

            return fieldName;
        }

        /// <summary>
        /// Helper to identify if a property is or not a numeric value.
        /// </summary>
        /// <param name="typeName"> the full type name.</param>
        /// <returns> True or false. </returns>
        public static bool IsNumeric(string typeName)
        {
            // Type.GetType returns null for names it cannot resolve, which then counts as not
            // numeric. Types such as long or double also count as not numeric, so their values get
            // quoted.
            Type type = Type.GetType(typeName);
            return type == typeof(int) || type == typeof(decimal);
        }

        /// <summary>
        /// Checks whether a text is a plain numeric literal that can be placed in a query without quotes.
        /// </summary>
        /// <param name="value">The text to check.</param>
        /// <returns>True if the text is a plain numeric literal.</returns>
        private static bool IsNumericLiteral(string value)
        {
            decimal parsed;
            // Allows only a sign and a decimal point, with no thousands separators or exponent, so
            // text such as 1e5 or 1,000 gets quoted.
            return decimal.TryParse(value, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out parsed);
        }

        /// <summary>
        /// Formats the date time to the storage format.
        /// </summary>
        /// <param name="dateTime">The date time.</param>
        /// <returns> The string. </returns>
        public static string FormatDateTime(DateTime dateTime)
        {
            // Uses the invariant culture and a 24-hour clock to match the storage format, and
            // drops milliseconds.
            return dateTime.ToString(dateMask, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Method to Check if we apply for a numeric operation.
        /// </summary>
        /// <param name="operatorValue">The value.</param>
        /// <returns> The bool. </returns>
        private static bool IsNumericOperation(Operator operatorValue)
        {
            // Exact type matches, so subclasses of these operators do not count.
            return operatorValue.GetType() == typeof(EqualOperator) || operatorValue.GetType() == typeof(NotEqualOperator)
                || operatorValue.GetType() == typeof(GreaterOperator) || operatorValue.GetType() == typeof(GreaterOrEqualOperator)
                || operatorValue.GetType() == typeof(LessOperator) || operatorValue.GetType() == typeof(LessOrEqualOperator);
        }

        /// <summary>
        /// Method to get list of common filter operations.
        /// </summary>
        /// <param name="filterCriteria">Current filter criteria.</param>
        /// <returns>List of text displaying filter operations.</returns>
        public static Collection<string> GetFilterOperationsTextList(this FilterCriteria filterCriteria)
        {
            var operationsText = new Collection<string>();

            if (filterCriteria != null)
            {
                // Loop through all the operations containing Filter criteria
                foreach (var operation in filterCriteria.GetBinaryOperations())
                {
                    // Every right operand is cast to ValueOperand, so an operation with any other
                    // right operand throws.
                    operationsText.Add(string.Format(
                        CultureInfo.CurrentCulture,
                        "{0}: {1} {2} {3}",
                        FilterResource.FilteredBy,
                        operation.LeftOperand,
                        operation.Operator.DisplayText,
                        ((ValueOperand)operation.RightOperand).Value));
                }

                // Loop through all the sort fields in FilterCriteria
                foreach (SortField sortField in filterCriteria.SortCollection)
                {
                    string direction = sortField.Ascending ? FilterResource.Ascending : FilterResource.Descending;

                    operationsText.Add(string.Format(
                        CultureInfo.InvariantCulture,
                        "{0}: {1} {2}",
                        FilterResource.SortedBy,
                        sortField.FieldMetadata.DisplayText,
                        direction));
                }
            }

            return operationsText;
        }

        /// <summary>
        /// Method to get list of all binary operations in the specified FilterCriteria.
        /// </summary>
        /// <param name="filter">The filter.</param>
        /// <returns>List of binary operation in the specified FilterCriteria.</returns>
        public static IEnumerable<BinaryOperation> GetBinaryOperations(this FilterCriteria filter)
        {
            Guard.ArgumentIsNotNull(filter, () => filter);

            var operations = new List<BinaryOperation>();

            if (filter.Operation != null)
            {
                operations = GetBinaryOperationsRecursive(filter.Operation, operations);
            }

            return operations;
        }

        /// <summary>
        /// Method to Get list of all binary operations in the Filter Operations by a recursive call.
        /// </summary>
        /// <param name="operation">Operator containing the filter definition.</param>
        /// <param name="operations">List of binary operations in the specified by the Operator.</param>
        /// <returns>List of all the binary operations in the specified by the Operator.</returns>
        private static List<BinaryOperation> GetBinaryOperationsRecursive(Operation operation, List<BinaryOperation> operations)
        {
            if (operation is GroupOperation)
            {
                var groupOperation = operation as GroupOperation;
                // Collects left before right, which gives the leaf order of the filter tree. The
                // shared list is changed in place, so the return value is the same list.
                GetBinaryOperationsRecursive(groupOperation.LeftOperation, operations);
                GetBinaryOperationsRecursive(groupOperation.RightOperation, operations);
            }
            else
            {
                var binaryOperation = operation as BinaryOperation;
                operations.Add(binaryOperation);
            }

            return operations;
        }
    }
}
