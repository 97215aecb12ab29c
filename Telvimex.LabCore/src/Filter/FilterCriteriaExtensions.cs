/*
 * Walks the operation tree held by a FilterCriteria and replaces each DateTime value on the right
 * of a binary operation with its ConvertToUtc result. The ValueOperand objects are changed in
 * place, so the caller's criteria holds the converted values afterwards. Group operations are
 * followed into both sides. Other operations and non-date values are left unchanged.
 */
namespace Telvimex.LabCore.Filter
{
    using System;

    /// <summary>
    /// Extensions used to perform operations on <see cref="FilterCriteria"/> instances.
    /// </summary>
    public static class FilterCriteriaExtensions
    {
        /// <summary>
        /// Converts query DateTime to UTC Date Time.
        /// </summary>
        /// <param name="filterCriteria">The filter criteria.</param>
        public static void ConvertDateTimesToUtc(this FilterCriteria filterCriteria)
        {
            Guard.ArgumentIsNotNull(filterCriteria, "filterCriteria");
            // Criteria without an operation need no conversion.
            if (filterCriteria.Operation != null)
            {
                ConvertDateTimesToUtc(filterCriteria.Operation);
            }
        }

        private static void ConvertDateTimesToUtc(Operation operation)
        {
            if (operation == null)
            {
                return;
            }

            // The group and binary checks are separate, so an operation of neither kind passes
            // through untouched.
            GroupOperation groupOperation = operation as GroupOperation;
            if (groupOperation != null)
            {
                ConvertDateTimesToUtc(groupOperation.LeftOperation);
                ConvertDateTimesToUtc(groupOperation.RightOperation);
            }

            BinaryOperation binaryOperation = operation as BinaryOperation;
            if (binaryOperation != null)
            {
                var valueOperand = binaryOperation.RightOperand as ValueOperand;
                if (valueOperand != null)
                {
                    // Only right operands are looked at, since the left side of a comparison is
                    // the field.
                    if (valueOperand.Value is DateTime?)
                    {
                        var value = (DateTime?)valueOperand.Value;
                        valueOperand.Value = value.ConvertToUtc();
                    }
                    else if (valueOperand.Value is DateTime)
                    {
                        var value = (DateTime)valueOperand.Value;
                        valueOperand.Value = value.ConvertToUtc();
                    }
                }
            }
        }
    }
}
