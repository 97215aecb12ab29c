using System.Linq.Expressions;

namespace Telvimex.LabCore.Filter
{
    /// <summary>
    /// Exposes methods used to build <seealso cref="Expression"/> using <seealso cref="ExpressionBuilder"/>.
    /// </summary>
    public interface IExpressionBuilder
    {
        /// <summary>
        /// Builds the expression for the Operation.
        /// </summary>
        /// <param name="operation">Collection of operands with the required Operator.</param>
        /// <returns> <seealso cref="Expression"/> . </returns>
        Expression Build(Operation operation);

        /// <summary>
        /// Builds the expression for the operand.
        /// </summary>
        /// <param name="operand">Operand used for crieteria resulting in a condition.</param>
        /// <returns> <seealso cref="Expression"/> . </returns>
        Expression Build(Operand operand);

        /// <summary>
        /// Gets the parameter expression.
        /// </summary>
        /// <value>
        /// The parameter expression.
        /// </value>
        ParameterExpression ParameterExpression { get; }
    }
}
