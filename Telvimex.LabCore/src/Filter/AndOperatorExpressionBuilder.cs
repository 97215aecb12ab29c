/*
 * Combines the expressions built for a group operation's left and right operations with
 * Expression.And, which for Boolean operands evaluates both sides rather than short-circuiting.
 */
using System.Linq.Expressions;

namespace Telvimex.LabCore.Filter
{
    public class AndOperatorExpressionBuilder : IOperatorExpressionBuilder
    {
        public Expression Build(IExpressionBuilder expressionBuilder, Operation operation)
        {
            Guard.ArgumentIsNotNull(expressionBuilder, "expressionBuilder");
            Guard.ArgumentIsAssignable(typeof(GroupOperation), operation, "operation");

            GroupOperation groupOperation = (GroupOperation)operation;

            return Expression.And(expressionBuilder.Build(groupOperation.LeftOperation), expressionBuilder.Build(groupOperation.RightOperation));
        }
    }
}
