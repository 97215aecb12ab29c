/*
 * Turns a ValueOperand into a constant expression typed by the operand's qualified type name. The
 * raw value is converted to that type with invariant culture, strings are uppercased, and Guid
 * values get a captured-variable form.
 */
using System;
using System.Linq.Expressions;
using System.Globalization;

namespace Telvimex.LabCore.Filter
{
    /// <summary>
    /// Builds <see cref="ConstantExpression"/> expressions for <see cref="ValueOperand"/> operands.
    /// </summary>
    public class ValueOperandExpressionBuilder : IOperandExpressionBuilder
    {
        /// <summary>
        /// Builds a new constant expression.
        /// </summary>
        /// <param name="expressionBuilder">The expression builder to use to build operands.</param>
        /// <param name="operand">The operand to evaluate against the resulting expression.</param>
        /// <returns>A new <see cref="ConstantExpression"/> instance.</returns>
        public Expression Build(IExpressionBuilder expressionBuilder, Operand operand)
        {
            Guard.ArgumentIsAssignable(typeof(ValueOperand), operand, "operand");

            var valueOperand = (ValueOperand)operand;
            // Type.GetType returns null for a name it cannot resolve, and CheckAndConvertType then
            // leaves the value unconverted.
            var type = Type.GetType(valueOperand.FieldTypeQualifiedName);

            var value = CheckAndConvertType(ExpressionBuilder.GetGenericType(type), valueOperand.Value);

            // case-insensitive string compare
            var s = value as string;
            if (s != null)
            {
                value = s.ToUpperInvariant();
            }

            if (type != null && type.FullName.Equals("System.Guid"))
            {
                // The unbox assumes a non-null value; a null Guid value would throw here.
                var guidcontent = (Guid)value;

                // Capturing a local makes the lambda body a member access on the closure object
                // instead of a ConstantExpression.
                Expression<Func<Guid>> expr = () => guidcontent;
                return expr.Body;
            }

            return Expression.Constant(value, type);
        }

        private static object CheckAndConvertType(Type type, object value)
        {
            if (type != null && value != null)
            {
                try
                {
                    // Enums use Enum.ToObject, so an integral value such as 2 maps to the enum
                    // member with that number. Other types go through Convert.ChangeType, which
                    // turns the string "42" into the Int32 42.
                    if (type.IsEnum)
                    {
                        value = Enum.ToObject(type, value);
                    }
                    else
                    {
                        value = Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
                    }
                }
                catch (FormatException)
                {
                    // Only FormatException is rewrapped, with the value and target type in its
                    // message; InvalidCastException or OverflowException from the conversion
                    // propagate unchanged.
                    throw new FormatException(
                        string.Format(CultureInfo.InvariantCulture, "Value {0} does not match type {1}.", value, type)
                        );
                }
            }

            return value;
        }
    }
}
