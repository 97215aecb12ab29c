namespace Telvimex.LabCore.Filter
{
    using System;
    using System.Linq.Expressions;
    using Telvimex.LabCore.Expressions;

    /// <summary>
    /// Builds expressions representing a 'does not end with' operation.
    /// </summary>
    public class DoesNotEndWithOperatorExpressionBuilder : IOperatorExpressionBuilder
    {
        /// <summary>
        /// Builds the the expression representing the specified operation.
        /// </summary>
        /// <param name="expressionBuilder">The expression builder.</param>
        /// <param name="operation">The operation.</param>
        /// <returns>An expression tree representing the specified operation.</returns>
        public Expression Build(IExpressionBuilder expressionBuilder, Operation operation)
        {
            // SUMMARY: This type converts an operation of the form
            // "property does not end with 'some value'" into the appropriate expression.
            Guard.ArgumentIsNotNull(expressionBuilder, "expressionBuilder");
            // The cast below depends on this check, so any other operation shape is rejected
            // before the string call is built.
            Guard.ArgumentIsAssignable(typeof(BinaryOperation), operation, "operation");
            BinaryOperation binaryOperation = (BinaryOperation)operation;

            // Get the method info for string.EndsWith
            var endsWithInstance = Expression.Parameter(typeof(string), "instance");
            // This throwaway lambda exists only so the reflector can pull the single-argument
            // EndsWith overload out of a compiled call site.
            var endsWithArg1 = Expression.Parameter(typeof(string), "arg1");

            // p => p.Name.EndsWith(
            var endsWithBody = Expression.Call(endsWithInstance, typeof(string).GetMethod("EndsWith", new[] { typeof(string) }), endsWithArg1);
            // The MethodInfo is rebuilt on every call to Build; nothing here caches it.
            var endsWithMethodInfo = Reflector<string>.GetMethod(Expression.Lambda<Action<string, string>>(endsWithBody, endsWithInstance, endsWithArg1));

            // Build the methodcall expression - p.Name.EndsWith("something")
            var methodCallExpression = Expression.Call(expressionBuilder.Build(binaryOperation.LeftOperand), endsWithMethodInfo, expressionBuilder.Build(binaryOperation.RightOperand));

            // Add preconditions
            var preconditionedExpression = ExpressionBuilder.AddPrecondition(expressionBuilder.ParameterExpression, methodCallExpression, binaryOperation);

            // Negate the result since we need "does not end with"
            return Expression.Not(preconditionedExpression);
        }
    }
}
