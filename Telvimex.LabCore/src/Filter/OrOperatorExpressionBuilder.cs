using System.Linq.Expressions;

namespace Telvimex.LabCore.Filter
{
    /// <summary>
    /// Builds <see cref="BinaryExpression"/> expressions for Or operations.
    /// </summary>
    public class OrOperatorExpressionBuilder : IOperatorExpressionBuilder
    {
        /// <summary>
        /// Builds a new OR expression.
        /// </summary>
        /// <param name="expressionBuilder">The <see cref="ExpressionBuilder"/> to use to build operands.</param>
        /// <param name="operation">The operation to evaluate against the resulting expression.</param>
        /// <returns>A new <see cref="BinaryExpression"/> expression instance.</returns>
        public Expression Build(IExpressionBuilder expressionBuilder, Operation operation)
        {
            Guard.ArgumentIsNotNull(expressionBuilder, "expressionBuilder");
            // Only a GroupOperation is accepted. Each side is built recursively, so nested groups
            // give nested OR nodes.
            Guard.ArgumentIsAssignable(typeof(GroupOperation), operation, "operation");

            var groupOperation = (GroupOperation)operation;
            // Expression.Or evaluates both sides, unlike OrElse, so neither side may count on the
            // other to guard it.
            return Expression.Or(
                expressionBuilder.Build(groupOperation.LeftOperation), 
                expressionBuilder.Build(groupOperation.RightOperation));
        }
    }
}
