using System;

namespace Telvimex.LabCore.Filter
{
    /// <summary>
    /// Interface that exposes a read only  type expression builder.
    /// </summary>
    public interface IExpressionBuilderType
    {
        /// <summary>
        /// Gets the type of the expression builder.
        /// </summary>
        /// <value>
        /// The type of the expression builder.
        /// </value>
        Type BuilderType { get; }
    }
}
