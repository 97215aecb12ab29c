namespace Telvimex.LabCore.Filter
{
    using System;
    using System.Linq.Expressions;
    using Telvimex.LabCore.Expressions;

    /// <summary>
    /// Builds expressions representing a 'ends with' operation.
    /// </summary>
    public class EndsWithOperatorExpressionBuilder : IOperatorExpressionBuilder
    {
        /// <summary>
        /// Builds the the expression representing the specified operation.
        /// </summary>
        /// <param name="expressionBuilder">The expression builder.</param>
        /// <param name="operation">The operation.</param>
        /// <returns>An expression tree representing the specified operation.</returns>
        public Expression Build(IExpressionBuilder expressionBuilder, Operation operation)
        {
            // SUMMARY: This type converts an operation of the form "property ends with 'some value'" into the appropriate expression.
            Guard.ArgumentIsNotNull(expressionBuilder, "expressionBuilder");
            // The cast below depends on this check, so only binary operations reach the EndsWith
            // call.
            Guard.ArgumentIsAssignable(typeof(BinaryOperation), operation, "operation");
            BinaryOperation binaryOperation = (BinaryOperation)operation;

            // Get the method info for string.EndsWith
            var endsWithInstance = Expression.Parameter(typeof(string), "instance");
            // This throwaway lambda exists only so the reflector can pull the single-argument
            // EndsWith overload out of a compiled call site.
            var endsWithArg1 = Expression.Parameter(typeof(string), "arg1");

            // p => p.Name.EndsWith(
            var endsWithBody = Expression.Call(endsWithInstance, typeof(string).GetMethod("EndsWith", new[] { typeof(string) }), endsWithArg1);
            // Unlike the negated builders, the preconditioned call below is returned as is.
            var endsWithMethodInfo = Reflector<string>.GetMethod(Expression.Lambda<Action<string, string>>(endsWithBody, endsWithInstance, endsWithArg1));

            // Build the methodcall expression - p.Name.EndsWith("something")
            var methodCallExpression = Expression.Call(expressionBuilder.Build(binaryOperation.LeftOperand), endsWithMethodInfo, expressionBuilder.Build(binaryOperation.RightOperand));

            // Add preconditions
            return ExpressionBuilder.AddPrecondition(expressionBuilder.ParameterExpression, methodCallExpression, binaryOperation);
        }
    }
}
