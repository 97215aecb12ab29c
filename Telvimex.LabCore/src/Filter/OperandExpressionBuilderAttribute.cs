using System;

namespace Telvimex.LabCore.Filter
{
    /// <summary>
    /// An attribute used to identify the <see cref="IOperandExpressionBuilder"/> used to build operands in a filter expression.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class OperandExpressionBuilderAttribute : Attribute, IExpressionBuilderType
    {
        /// <summary>
        /// Creates a new instance of the <see cref="OperandExpressionBuilderAttribute"/>.
        /// </summary>
        /// <param name="builderType"></param>
        public OperandExpressionBuilderAttribute(Type builderType)
        {
            // Any type that does not implement IOperandExpressionBuilder is rejected at
            // construction, so BuilderType always names such a type. Because the attribute is
            // inherited, it also applies to subclasses of the marked class.
            Guard.ArgumentTypeIsAssignable(typeof(IOperandExpressionBuilder), builderType, "builderType");

            BuilderType = builderType;
        }

        /// <summary>
        /// Gets the type of the <see cref="IOperandExpressionBuilder" /> instance to create on demand to build a corresponding expression.
        /// </summary>
        public Type BuilderType { get; private set; }
    }
}
