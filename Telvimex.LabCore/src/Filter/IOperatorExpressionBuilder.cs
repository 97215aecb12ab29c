using System.Linq.Expressions;

namespace Telvimex.LabCore.Filter
{
    /// <summary>
    /// OperatorExpressionBuilder interface that builds the query expression adding it to expression defined in <see cref="IExpressionBuilder"/>.
    /// Custom operators can implement this interface and perform required operation on the operands it is configured with,
    /// in order to construct the <see cref="Expression"/>.
    /// </summary>
    public interface IOperatorExpressionBuilder
    {
        /// <summary>
        /// Builds the query expression for the provided operand and operator using <see cref="Expression"/>
        /// and adds it to the specified <see cref="ExpressionBuilder"/> instance.
        /// </summary>
        /// <param name="expressionBuilder">The expression builder instance.</param>
        /// <param name="operation">The Operation</param>
        /// <returns>The built expression.</returns>
        Expression Build(IExpressionBuilder expressionBuilder, Operation operation);
    }
}
