/*
 * Builds the contains filter expression. The operands of a binary operation become a call to
 * string.Contains(string) on the left value, and that call is passed with the operation to
 * ExpressionBuilder.AddPrecondition, whose result is returned.
 */
using System;
using System.Linq.Expressions;

using Telvimex.LabCore.Expressions;

namespace Telvimex.LabCore.Filter
{
    public class ContainsOperatorExpressionBuilder : IOperatorExpressionBuilder
    {
        public Expression Build(IExpressionBuilder expressionBuilder, Operation operation)
        {
            Guard.ArgumentIsNotNull(expressionBuilder, "expressionBuilder");
            Guard.ArgumentIsAssignable(typeof(BinaryOperation), operation, "operation");

            BinaryOperation binaryOperation = (BinaryOperation)operation;
            var parameter0 = Expression.Parameter(typeof(string), "instance");
            var parameter1 = Expression.Parameter(typeof(string), "arg1");
            var contains = Expression.Call(parameter0, typeof(string).GetMethod("Contains", new[] { typeof(string) }), parameter1);
            // The lambda is only handed to Reflector so it can extract the Contains method from
            // it.
            var method = Reflector<string>.GetMethod(Expression.Lambda<Action<string, string>>(contains, parameter0, parameter1));
            // The left operand is the instance and the right operand is the argument, so "abc"
            // contains "b" is true while the reverse is false.
            var body = Expression.Call(expressionBuilder.Build(binaryOperation.LeftOperand), method, expressionBuilder.Build(binaryOperation.RightOperand));

            return ExpressionBuilder.AddPrecondition(expressionBuilder.ParameterExpression, body, binaryOperation);
        }
    }
}
