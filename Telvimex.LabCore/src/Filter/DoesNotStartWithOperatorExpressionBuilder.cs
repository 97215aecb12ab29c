namespace Telvimex.LabCore.Filter
{
    using System;
    using System.Linq.Expressions;
    using Telvimex.LabCore.Expressions;

    /// <summary>
    /// Builds expressions representing a 'does not start with' operation.
    /// </summary>
    public class DoesNotStartWithOperatorExpressionBuilder : IOperatorExpressionBuilder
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
            // "property does not start with 'some value'" into the appropriate expression.
            Guard.ArgumentIsNotNull(expressionBuilder, "expressionBuilder");
            // The cast below depends on this check, so only binary operations reach the StartsWith
            // call.
            Guard.ArgumentIsAssignable(typeof(BinaryOperation), operation, "operation");
            BinaryOperation binaryOperation = (BinaryOperation)operation;

            // Get the method info for string.StartsWith
            var startsWithInstance = Expression.Parameter(typeof(string), "instance");
            // This throwaway lambda exists only so the reflector can pull the single-argument
            // StartsWith overload out of a compiled call site.
            var startsWithArg1 = Expression.Parameter(typeof(string), "arg1");

            // p => p.Name.StartsWith(
            var startsWithBody = Expression.Call(startsWithInstance, typeof(string).GetMethod("StartsWith", new[] { typeof(string) }), startsWithArg1);
            // The MethodInfo is rebuilt on every call to Build; nothing here caches it.
            var startsWithMethodInfo = Reflector<string>.GetMethod(Expression.Lambda<Action<string, string>>(startsWithBody, startsWithInstance, startsWithArg1));

            // Build the methodcall expression - p.Name.StartsWith("something")
            var methodCallExpression = Expression.Call(expressionBuilder.Build(binaryOperation.LeftOperand), startsWithMethodInfo, expressionBuilder.Build(binaryOperation.RightOperand));

            // Add preconditions
            var preconditionedExpression = ExpressionBuilder.AddPrecondition(expressionBuilder.ParameterExpression, methodCallExpression, binaryOperation);

            // Negate the result since we need "does not start with"
            return Expression.Not(preconditionedExpression);
        }
    }
}
