/*
 * Builds the does-not-contain filter expression. It makes the same string.Contains call as the
 * contains builder, passes it through ExpressionBuilder.AddPrecondition, and negates the result.
 */
using System;
using System.Linq.Expressions;

using Telvimex.LabCore.Expressions;

namespace Telvimex.LabCore.Filter
{
    public class DoesNotContainOperatorExpressionBuilder : IOperatorExpressionBuilder
    {
        public Expression Build(IExpressionBuilder expressionBuilder, Operation operation)
        {
            Guard.ArgumentIsNotNull(expressionBuilder, "expressionBuilder");
            Guard.ArgumentIsAssignable(typeof(BinaryOperation), operation, "operation");

            BinaryOperation binaryOperation = (BinaryOperation)operation;
            var parameter0 = Expression.Parameter(typeof(string), "instance");
            var parameter1 = Expression.Parameter(typeof(string), "arg1");
            var contains = Expression.Call(parameter0, typeof(string).GetMethod("Contains", new[] { typeof(string) }), parameter1);
            // As in the contains builder, the lambda only supplies the Contains method to
            // Reflector.
            var method = Reflector<string>.GetMethod(Expression.Lambda<Action<string, string>>(contains, parameter0, parameter1));
            var methodCallExpression = Expression.Call(expressionBuilder.Build(binaryOperation.LeftOperand), method, expressionBuilder.Build(binaryOperation.RightOperand));
            var body = ExpressionBuilder.AddPrecondition(expressionBuilder.ParameterExpression, methodCallExpression, binaryOperation);

            // Not wraps the whole expression returned by AddPrecondition, not just the Contains
            // call, so any condition that call adds is negated along with it.
            return Expression.Not(body);
        }
    }
}
