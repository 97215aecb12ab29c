using System;

namespace Telvimex.LabCore.Filter
{
    /// <summary>
    /// Specifies the builder type of the expression builder for filter operators in query expressions.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class OperatorExpressionBuilderAttribute : Attribute, IExpressionBuilderType
    {
        /// <summary>
        /// Creates the specified operator expression builder type.
        /// </summary>
        /// <param name="builderType">Type of the operator expression builder.</param>
        public OperatorExpressionBuilderAttribute(Type builderType)
        {
            // Runs when the attribute is read through reflection, so a builder type that is not an
            // IOperatorExpressionBuilder fails at that point.
            Guard.ArgumentTypeIsAssignable(typeof(IOperatorExpressionBuilder), builderType, "builderType");

            // Inherited is true, so derived classes report this builder unless they declare their
            // own.
            BuilderType = builderType;
        }

        /// <summary>
        /// Gets the type of the builder.
        /// </summary>
        /// <value>
        /// The type of the builder.
        /// </value>
        public Type BuilderType { get; private set; }
    }
}
