/*
 * Turns a greater-than filter operation into a LINQ expression node through the shared
 * ExpressionBuilder. Build checks its inputs and returns a constant false for
 * null-versus-non-nullable operands. It sends a date-only field compared with a non-null value to
 * BuildDateOnlyExpression. Otherwise it wraps a plain GreaterThan of the built operands with
 * ExpressionBuilder.AddPrecondition.
 */
using System;
using System.Globalization;
using System.Linq.Expressions;

namespace Telvimex.LabCore.Filter
{
    /// <summary>
    /// Builds <see cref="BinaryExpression"/> expressions for Greater operations.
    /// </summary>
    public class GreaterOperatorExpressionBuilder : IOperatorExpressionBuilder
    {
        /// <summary>
        /// Builds a new greater expression.
        /// </summary>
        /// <param name="expressionBuilder">The <see cref="ExpressionBuilder"/> to use to build operands.</param>
        /// <param name="operation">The operation to evaluate against the resulting expression.</param>
        /// <returns>A new <see cref="BinaryExpression"/> expression instance.</returns>
        public Expression Build(IExpressionBuilder expressionBuilder, Operation operation)
        {
            Guard.ArgumentIsNotNull(expressionBuilder, "expressionBuilder");
            Guard.ArgumentIsAssignable(typeof(BinaryOperation), operation, "operation");

            var binaryOperation = (BinaryOperation)operation;
            // Comparing true with false gives an expression that always evaluates to false, so no
            // row matches and no GreaterThan is built over operand types that do not fit together.
            if (ExpressionBuilder.NullValueTypeMismatch(binaryOperation.LeftOperand, binaryOperation.RightOperand))
            {
                // if attempting to build a comparison between a non-nullable constant and a null value, just bail out and return false
                return Expression.Equal(Expression.Constant(true), Expression.Constant(false));
            }
            if (typeof(FieldMetadata).IsAssignableFrom(binaryOperation.LeftOperand.GetType()))
            {
                var lefthandOperand = binaryOperation.LeftOperand as FieldMetadata;
                // The date-only path applies only when the left side is field metadata and the
                // right side is a ValueOperand holding a value; a null value falls through to the
                // general comparison.
                if (lefthandOperand.IsDateOnly && typeof(ValueOperand).IsAssignableFrom(binaryOperation.RightOperand.GetType()))
                {
                    var righthandOperand = binaryOperation.RightOperand as ValueOperand;
                    if (null != righthandOperand.Value)
                    {
                        return BuildDateOnlyExpression(expressionBuilder, binaryOperation);
                    }
                }
            }
            var invokeExpression =
                Expression.GreaterThan(
                    expressionBuilder.Build(binaryOperation.LeftOperand),
                    expressionBuilder.Build(binaryOperation.RightOperand));

            return ExpressionBuilder.AddPrecondition(expressionBuilder.ParameterExpression, invokeExpression, binaryOperation);
        }

        private static Expression BuildDateOnlyExpression(IExpressionBuilder expressionBuilder, BinaryOperation operation)
        {
            Guard.ArgumentIsNotNull(expressionBuilder, "expressionBuilder");

            // A value on day D at any time of day becomes midnight of D+1, so the test "field >=
            // that midnight" matches only later days and excludes all of day D, even if the value
            // carried a time. A value that cannot be read as a date makes Convert.ToDateTime
            // throw.
            var expectedDateTime = Convert.ToDateTime(((ValueOperand)operation.RightOperand).Value, CultureInfo.InvariantCulture)
                                    .AddDays(1);
            var updatedOperation = new BinaryOperation((FieldMetadata)operation.LeftOperand,
                                          new DateTime(expectedDateTime.Year,
                                                       expectedDateTime.Month,
                                                       expectedDateTime.Day, 0, 0, 0, 0),
                                          BinaryOperator.GreaterOrEqual);

            // Only the operands of the rebuilt operation are built; the operator stored in it is
            // not read here, and the comparison is fixed by this call.
            return Expression.GreaterThanOrEqual(expressionBuilder.Build(updatedOperation.LeftOperand),
                expressionBuilder.Build(updatedOperation.RightOperand));
        }                       
    }
}
