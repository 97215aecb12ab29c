/*
 * Picks the filter comparison operators a field offers. A non-empty operator list on the field
 * takes priority. Otherwise the operators follow from the .NET type named by the field's type
 * name. The parameterless overload returns one fixed list of all twelve operators, whatever the
 * field.
 */
namespace Telvimex.LabCore.UI.Controls.ViewModels
{
    using Telvimex.LabCore.Filter;
    using System.Collections.Generic;

    /// <summary>
    /// Provides the filter operators.
    /// </summary>
    public static class OperatorProvider
    {
        /// <summary>
        /// Gets the allowed operators.
        /// </summary>
        /// <param name="field">The field.</param>
        /// <returns>Allowed operators.</returns>
        public static IEnumerable<BinaryOperator> GetOperators(FieldMetadata field)
        {
            Guard.ArgumentIsNotNull(field, nameof(field));

            List<BinaryOperator> list = new List<BinaryOperator>();
            // Type.GetType returns null when the name cannot be resolved, which sends the field to
            // the Equal/NotEqual branch below.
            System.Type type = System.Type.GetType(field.FieldTypeQualifiedName);

            // A non-empty operator list on the field overrides every type-based rule; an empty
            // list counts as none.
            if (field.Operators != null && field.Operators.Count > 0)
            {
                // Copied into a new list, so the caller receives its own list rather than the
                // field's collection.
                list = new List<BinaryOperator>(field.Operators);
            }
            else if (type == null || type.IsEnum)
            {
                // Unresolved types and enums only get equality tests.
                list.Add(BinaryOperator.Equal);
                list.Add(BinaryOperator.NotEqual);
            }
            else
            {
                // IsAssignableFrom asks whether a value of the tested type fits the field type, so
                // these checks are not exclusive: a field type of object passes the string,
                // numeric, bool and DateTime tests alike, and each passing check appends its
                // operators in turn.
                if (type.IsAssignableFrom(typeof(string)))
                {
                    list.Add(BinaryOperator.Equal);
                    list.Add(BinaryOperator.NotEqual);
                    list.Add(BinaryOperator.Contains);
                    list.Add(BinaryOperator.DoesNotContain);
                    list.Add(BinaryOperator.StartsWith);
                    list.Add(BinaryOperator.DoesNotStartWith);
                    list.Add(BinaryOperator.EndsWith);
                    list.Add(BinaryOperator.DoesNotEndWith);
                }

                // Only int, byte, short, long, float, double and decimal are checked; other numeric
                // types get no operators.
                if (type.IsAssignableFrom(typeof(int)) || type.IsAssignableFrom(typeof(byte)) || type.IsAssignableFrom(typeof(double))
                    || type.IsAssignableFrom(typeof(long)) || type.IsAssignableFrom(typeof(decimal))
                    || type.IsAssignableFrom(typeof(float)) || type.IsAssignableFrom(typeof(short)))
                {
                    list.Add(BinaryOperator.Equal);
                    list.Add(BinaryOperator.NotEqual);
                    list.Add(BinaryOperator.Greater);
                    list.Add(BinaryOperator.GreaterOrEqual);
                    list.Add(BinaryOperator.Less);
                    list.Add(BinaryOperator.LessOrEqual);
                }

                // Booleans only get Equal; NotEqual is not offered.
                if (type.IsAssignableFrom(typeof(bool)))
                {
                    list.Add(BinaryOperator.Equal);
                }

                // Dates get the same ordering operators as numbers.
                if (type.IsAssignableFrom(typeof(System.DateTime)))
                {
                    list.Add(BinaryOperator.Equal);
                    list.Add(BinaryOperator.NotEqual);
                    list.Add(BinaryOperator.Greater);
                    list.Add(BinaryOperator.GreaterOrEqual);
                    list.Add(BinaryOperator.Less);
                    list.Add(BinaryOperator.LessOrEqual);
                }
            }

            // If no check matched, for example for a Guid field, the list is empty.
            return list;
        }

        /// <summary>
        /// Gets the allowed operators.
        /// </summary>
        /// <returns>Allowed operators.</returns>
        public static IEnumerable<BinaryOperator> GetOperators()
        {
            // A new list in a fixed order is built on each call, independent of any field
            // metadata.
            return new List<BinaryOperator>
            {
                BinaryOperator.Equal,
                BinaryOperator.NotEqual,
                BinaryOperator.Contains,
                BinaryOperator.StartsWith,
                BinaryOperator.EndsWith,
                BinaryOperator.Greater,
                BinaryOperator.Less,
                BinaryOperator.GreaterOrEqual,
                BinaryOperator.LessOrEqual,
                BinaryOperator.DoesNotContain,
                BinaryOperator.DoesNotStartWith,
                BinaryOperator.DoesNotEndWith
            };
        }
    }
}
