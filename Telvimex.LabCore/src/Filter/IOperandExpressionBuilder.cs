using System.Linq.Expressions;

namespace Telvimex.LabCore.Filter
{
    /// <summary>
    /// OperandExpressionBuilder interface that builds the query expression adding it to expression defined in <see cref="IExpressionBuilder"/>.
    /// Custom classes that want to define query using the <see cref="Operand"/> and <see cref="Operator"/> can implement
    /// this interface and perform required extraction/processing of
    /// Property, value and operator in order to construct the <see cref="Expression"/>.
    /// </summary>
    public interface IOperandExpressionBuilder
    {
        /// <summary>
        /// Builds the query expression for the provided operand and operator using <see cref="Expression"/>
        /// and adds it to the specified <see cref="ExpressionBuilder"/> instance.
        /// </summary>
        /// <param name="expressionBuilder">The expression builder instance.</param>
        /// <param name="operand">The operand.</param>
        /// <returns>The built expression.</returns>
        Expression Build(IExpressionBuilder expressionBuilder, Operand operand);
    }
}
