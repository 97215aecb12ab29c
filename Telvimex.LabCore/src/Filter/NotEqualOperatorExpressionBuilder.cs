using System;
using System.Globalization;
using System.Linq.Expressions;

namespace Telvimex.LabCore.Filter
{
    /// <summary>
    /// Builds <see cref="BinaryExpression"/> expressions for NotEqual operations.
    /// </summary>
    public class NotEqualOperatorExpressionBuilder : IOperatorExpressionBuilder
    {
        /// <summary>
        /// Builds a new not equal expression.
        /// </summary>
        /// <param name="expressionBuilder">The <see cref="ExpressionBuilder"/> to use to build operands.</param>
        /// <param name="operation">The operation to evaluate against the resulting expression.</param>
        /// <returns>A new <see cref="BinaryExpression"/> expression instance.</returns>
        public Expression Build(IExpressionBuilder expressionBuilder, Operation operation)
        {
            // Both arguments are checked before the cast below, so an operation that is not a
            // BinaryOperation fails here rather than with an invalid cast.
            Guard.ArgumentIsNotNull(expressionBuilder, "expressionBuilder");
            Guard.ArgumentIsAssignable(typeof(BinaryOperation), operation, "operation");

            var binaryOperation = (BinaryOperation)operation;
            // Here the mismatch yields constant true, the opposite of the ordering builders,
            // because a value of a non-nullable type can never equal null.
            if (ExpressionBuilder.NullValueTypeMismatch(binaryOperation.LeftOperand, binaryOperation.RightOperand))
            {
                // if attempting to build a not equal comparison between a non-nullable constant and a null value, just bail out and return true
                return Expression.Equal(Expression.Constant(true), Expression.Constant(true));
            }
            if (typeof(FieldMetadata).IsAssignableFrom(binaryOperation.LeftOperand.GetType()))
            {
                var lefthandOperand = binaryOperation.LeftOperand as FieldMetadata;
                // The whole-day path applies only when a date-only field is on the left and a
                // constant with a non-null value is on the right; every other shape falls through
                // to a plain comparison.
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
                Expression.NotEqual(
                    expressionBuilder.Build(binaryOperation.LeftOperand),
                    expressionBuilder.Build(binaryOperation.RightOperand));

            return ExpressionBuilder.AddPrecondition(expressionBuilder.ParameterExpression, invokeExpression, binaryOperation);
        }

        // when datetime value has no time specified it is interpreted as a date.
        // the field then differs from that date when it lies before the date,
        // on or after the next date, or is null.
        private static Expression BuildDateOnlyExpression(IExpressionBuilder expressionBuilder, BinaryOperation operation)
        {
            Guard.ArgumentIsNotNull(expressionBuilder, "expressionBuilder");

            // For day D the three tests are field < D 00:00, field >= D+1 00:00 and field == null.
            // A record at any time inside D fails all three.
            var expectedDateTime = Convert.ToDateTime(((ValueOperand)operation.RightOperand).Value, CultureInfo.InvariantCulture);
            var updatedOperation = new BinaryOperation((FieldMetadata)operation.LeftOperand,
                                          new DateTime(expectedDateTime.Year,
                                                       expectedDateTime.Month,
                                                       expectedDateTime.Day, 0, 0, 0, 0),
                                          BinaryOperator.Less);

            var lessThannExpression = Expression.LessThan(expressionBuilder.Build(updatedOperation.LeftOperand),
                expressionBuilder.Build(updatedOperation.RightOperand));
            
            // expectedDateTime is reused, so the first bound has to be built before it is shifted
            // by one day here.
            expectedDateTime = expectedDateTime.AddDays(1);
            updatedOperation = new BinaryOperation((FieldMetadata)operation.LeftOperand,
                                          new DateTime(expectedDateTime.Year,
                                                       expectedDateTime.Month,
                                                       expectedDateTime.Day, 0, 0, 0, 0),
                                          BinaryOperator.GreaterOrEqual);
            var greaterThanExpression = Expression.GreaterThanOrEqual(expressionBuilder.Build(updatedOperation.LeftOperand),
                expressionBuilder.Build(updatedOperation.RightOperand));
            
            // A BinaryOperation with a null right operand builds the null comparison, so records
            // without a date count as not equal.
            updatedOperation = new BinaryOperation((FieldMetadata)operation.LeftOperand,
                                          null,
                                          BinaryOperator.Equal);
            var minMaxDateTimeExpression = Expression.Equal(expressionBuilder.Build(updatedOperation.LeftOperand),
                expressionBuilder.Build(updatedOperation.RightOperand));

            // Expression.Or evaluates every branch. The three tests are independent, so no branch
            // relies on another to guard it.
            var expression = Expression.Or(lessThannExpression, greaterThanExpression);
            expression = Expression.Or(expression, minMaxDateTimeExpression);

            return expression;
        }
    }
}
