using System.Linq.Expressions;
using System.Reflection;
using Telvimex.LabCore.Expressions;

namespace Telvimex.LabCore.Filter
{
    /// <summary>
    /// Builds <see cref="MethodCallExpression"/> expressions for StartsWith operations.
    /// </summary>
    public class StartsWithOperatorExpressionBuilder : IOperatorExpressionBuilder
    {
        /// <summary>
        /// Builds a new starts with expression.
        /// </summary>
        /// <param name="expressionBuilder">The <see cref="ExpressionBuilder"/> to build operands.</param>
        /// <param name="operation">The operation to evaluate against the resulting expression.</param>
        /// <returns>A new <see cref="MethodCallExpression"/> expression instance.</returns>
        public Expression Build(IExpressionBuilder expressionBuilder, Operation operation)
        {
            Guard.ArgumentIsNotNull(expressionBuilder, "expressionBuilder");
            Guard.ArgumentIsAssignable(typeof(BinaryOperation), operation, "operation");

            // The lambda built here is never run; it only hands string.StartsWith(string) to
            // Reflector as an expression.
            var parameterInstance = Expression.Parameter(typeof(string), "instance");
            var parameterArg1 = Expression.Parameter(typeof(string), "arg1");
            Expression expression = Expression.Call(parameterInstance, typeof(string).GetMethod("StartsWith", new[] { typeof(string) }), parameterArg1);
            MethodInfo result = Reflector<string>.GetMethod<string>(Expression.Lambda<System.Action<string, string>>(expression, parameterInstance, parameterArg1));
            
            var binaryOperation = (BinaryOperation)operation;
            // The left operand must build to a string, or Expression.Call throws. Unlike the
            // comparison builders, no null mismatch check is made here.
            var methodCallExpression = 
                Expression.Call(
                    expressionBuilder.Build(binaryOperation.LeftOperand), 
                    result,
                    expressionBuilder.Build(binaryOperation.RightOperand));

            return ExpressionBuilder.AddPrecondition(expressionBuilder.ParameterExpression, methodCallExpression, binaryOperation);
        }
    }
}
