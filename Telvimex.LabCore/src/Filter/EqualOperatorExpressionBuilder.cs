/*
 * Turns an "equal" binary operation into an expression tree. A null compared with a non-nullable
 * value-type field becomes a comparison that is always false. A date-only field compared with a
 * non-null value becomes a range covering that whole day. Any other pair becomes Expression.Equal
 * over both operand expressions, which ExpressionBuilder.AddPrecondition then wraps in null guards
 * for string and nested properties.
 */
namespace Telvimex.LabCore.Filter
{
    using System;
    using System.Globalization;
    using System.Linq.Expressions;

    /// <summary>
    /// Builds expressions representing an 'equal' operation.
    /// </summary>
    public class EqualOperatorExpressionBuilder : IOperatorExpressionBuilder
    {
        /// <summary>
        /// Builds the the expression representing the specified operation.
        /// </summary>
        /// <param name="expressionBuilder">The expression builder.</param>
        /// <param name="operation">The operation.</param>
        /// <returns>An expression tree representing the specified operation.</returns>
        public Expression Build(IExpressionBuilder expressionBuilder, Operation operation)
        {
            // SUMMARY: This type converts an operation of the form "property = 'some value'" into the appropriate expression.
            Guard.ArgumentIsNotNull(expressionBuilder, "expressionBuilder");
            Guard.ArgumentIsAssignable(typeof(BinaryOperation), operation, "operation");
            BinaryOperation binaryOperation = (BinaryOperation)operation;
            // A non-nullable value-type field can never hold null, so instead of comparing against
            // null the filter gets true == false and rejects every element.
            if (ExpressionBuilder.NullValueTypeMismatch(binaryOperation.LeftOperand, binaryOperation.RightOperand))
            {
                return Expression.Equal(Expression.Constant(true), Expression.Constant(false));
            }

            // Create an equal expression
            if (typeof(FieldMetadata).IsAssignableFrom(binaryOperation.LeftOperand.GetType()) &&
                ((FieldMetadata)binaryOperation.LeftOperand).IsDateOnly &&
                typeof(ValueOperand).IsAssignableFrom(binaryOperation.RightOperand.GetType()) &&
                ((ValueOperand)binaryOperation.RightOperand).Value != null)
            {
                // The date-only path returns its own range expression and never goes through
                // AddPrecondition.
                return BuildDateOnlyExpression(expressionBuilder, binaryOperation);
            }

            // Both sides are built through expressionBuilder, which picks the builder by operand
            // type; a string field on the left comes back upper-cased by
            // FieldMetadataExpressionBuilder.
            var expression = Expression.Equal(expressionBuilder.Build(binaryOperation.LeftOperand), expressionBuilder.Build(binaryOperation.RightOperand));

            // Add preconditions
            return ExpressionBuilder.AddPrecondition(expressionBuilder.ParameterExpression, expression, binaryOperation);
        }

        /// <summary>
        /// Matches any time within the day of the value. For example, day D at 14:30 gives field
        /// &gt;= D 00:00 and field &lt; (D+1) 00:00.
        /// </summary>
        private static Expression BuildDateOnlyExpression(IExpressionBuilder expressionBuilder, BinaryOperation operation)
        {
            Guard.ArgumentIsNotNull(expressionBuilder, "expressionBuilder");
            // The invariant culture keeps string values parsing the same on every machine.
            DateTime dateValue = Convert.ToDateTime(((ValueOperand)operation.RightOperand).Value, CultureInfo.InvariantCulture);

            // Test the range
            var greaterOperation = new BinaryOperation((FieldMetadata)operation.LeftOperand, new DateTime(dateValue.Year, dateValue.Month, dateValue.Day, 0, 0, 0, 0), BinaryOperator.GreaterOrEqual);
            var greaterExpression = Expression.GreaterThanOrEqual(expressionBuilder.Build(greaterOperation.LeftOperand), expressionBuilder.Build(greaterOperation.RightOperand));
            // AddDays rolls over month and year ends, so the last day of a month gives an upper
            // bound on the first of the next.
            dateValue = dateValue.AddDays(1);
            var lessOperation = new BinaryOperation((FieldMetadata)operation.LeftOperand, new DateTime(dateValue.Year, dateValue.Month, dateValue.Day, 0, 0, 0, 0), BinaryOperator.Less);
            var lessExpression = Expression.LessThan(expressionBuilder.Build(lessOperation.LeftOperand), expressionBuilder.Build(lessOperation.RightOperand));

            // Expression.And on two booleans is a logical AND that evaluates both comparisons,
            // unlike AndAlso.
            return Expression.And(greaterExpression, lessExpression);
        }
    }
}
