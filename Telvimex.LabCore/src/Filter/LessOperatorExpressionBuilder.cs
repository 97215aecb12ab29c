/*
 * Turns a less-than filter operation into a LINQ expression node through the shared
 * ExpressionBuilder. The steps run in this order: argument guards, a constant false for
 * null-versus-non-nullable operands, a date-only branch, and otherwise a LessThan wrapped by
 * ExpressionBuilder.AddPrecondition.
 */
using System;
using System.Globalization;
using System.Linq.Expressions;

namespace Telvimex.LabCore.Filter
{
    /// <summary>
    /// Builds <see cref="BinaryExpression"/> expressions for Less operations.
    /// </summary>
    public class LessOperatorExpressionBuilder : IOperatorExpressionBuilder
    {
        /// <summary>
        /// Builds a new less expression.
        /// </summary>
        /// <param name="expressionBuilder">The <see cref="ExpressionBuilder"/> to use to build operands.</param>
        /// <param name="operation">The operation to evaluate against the resulting expression.</param>
        /// <returns>A new <see cref="BinaryExpression"/> expression instance.</returns>
        public Expression Build(IExpressionBuilder expressionBuilder, Operation operation)
        {
            Guard.ArgumentIsNotNull(expressionBuilder, "expressionBuilder");
            // Both guards run before the cast below, so an operation that is not binary is
            // rejected by Guard rather than failing at the cast.
            Guard.ArgumentIsAssignable(typeof(BinaryOperation), operation, "operation");
            
            var binaryOperation = (BinaryOperation)operation;
            if (ExpressionBuilder.NullValueTypeMismatch(binaryOperation.LeftOperand, binaryOperation.RightOperand))
            {
                // if attempting to build a comparison between a non-nullable constant and a null value, just bail out and return false
                return Expression.Equal(Expression.Constant(true), Expression.Constant(false));
            }
            if (typeof(FieldMetadata).IsAssignableFrom(binaryOperation.LeftOperand.GetType()))
            {
                var lefthandOperand = binaryOperation.LeftOperand as FieldMetadata;
                if (lefthandOperand.IsDateOnly && typeof(ValueOperand).IsAssignableFrom(binaryOperation.RightOperand.GetType()))
                {
                    var righthandOperand = binaryOperation.RightOperand as ValueOperand;
                    // A null comparison value skips the date-only rewrite and is compared as is by
                    // the general path.
                    if (null != righthandOperand.Value)
                    {
                        return BuildDateOnlyExpression(expressionBuilder, binaryOperation);
                    }
                }
            }
            var invokeExpression =
                Expression.LessThan(
                    expressionBuilder.Build(binaryOperation.LeftOperand),
                    expressionBuilder.Build(binaryOperation.RightOperand));

            return ExpressionBuilder.AddPrecondition(expressionBuilder.ParameterExpression, invokeExpression, binaryOperation);
        }

        private static Expression BuildDateOnlyExpression(IExpressionBuilder expressionBuilder, BinaryOperation operation)
        {
            Guard.ArgumentIsNotNull(expressionBuilder, "expressionBuilder");

            // The time of day is dropped: a value on day D at any hour becomes midnight of D, and
            // "field < that midnight" matches only earlier days, so nothing on day D itself
            // qualifies. Unlike the greater-than rewrite, no day is added.
            var expectedDateTime = Convert.ToDateTime(((ValueOperand)operation.RightOperand).Value, CultureInfo.InvariantCulture);
            var updatedOperation = new BinaryOperation((FieldMetadata)operation.LeftOperand,
                                          new DateTime(expectedDateTime.Year,
                                                       expectedDateTime.Month,
                                                       expectedDateTime.Day, 0, 0, 0, 0),
                                          BinaryOperator.Less);

            // This result is returned directly and is not passed through AddPrecondition, unlike
            // the result of the general branch.
            return Expression.LessThan(expressionBuilder.Build(updatedOperation.LeftOperand),
                expressionBuilder.Build(updatedOperation.RightOperand));
        }
    }
}
