/*
 * Argument and state checks that throw when a condition fails and otherwise return without effect.
 * Many overloads reuse the simpler ones: the empty-string, assignability and item checks run a
 * null check first, so a null argument raises ArgumentNullException rather than a later
 * NullReferenceException. Overloads that take a lambda turn it into a name through NameOf, which
 * reads the member that the lambda's body accesses.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq.Expressions;

namespace Telvimex.LabCore
{
    /// <summary>
    /// Checks of arguments and operations. Each check throws the exception that fits what it
    /// checks (<see cref="ArgumentNullException"/>, <see cref="ArgumentException"/>,
    /// <see cref="ArgumentOutOfRangeException"/>, <see cref="InvalidOperationException"/>); the
    /// argument's name is given as a string or as a lambda that reads the argument
    /// (<c>() => argument</c>).
    /// </summary>
    public static class Guard
    {
        public static void ArgumentIsNotNull(object argumentValue, string argumentName)
        {
            if (argumentValue == null)
            {
                throw new ArgumentNullException(argumentName);
            }
        }

        /// <summary>
        /// For a non-nullable value type, the comparison with null is always false, so this
        /// overload never throws for such a T.
        /// </summary>
        public static void ArgumentIsNotNull<T>(T argumentValue, Expression<Func<T>> argument)
        {
            if (argumentValue == null)
            {
                throw new ArgumentNullException(NameOf(argument));
            }
        }

        /// <summary>Checks the argument the lambda reads (<c>() => argument</c>).</summary>
        public static void ArgumentIsNotNull<T>(Expression<Func<T>> argument)
        {
            // Checks the expression itself through the generic overload (reported as "argument"),
            // and only then compiles and invokes it to read the value it refers to.
            ArgumentIsNotNull(argument, () => argument);
            if (argument.Compile()() == null)
            {
                throw new ArgumentNullException(NameOf(argument));
            }
        }

        /// <summary>
        /// The null check comes first so that reading Length cannot fail: null raises
        /// ArgumentNullException and "" raises ArgumentException.
        /// </summary>
        public static void ArgumentIsNotNullOrEmpty(string argumentValue, string argumentName)
        {
            ArgumentIsNotNull(argumentValue, argumentName);

            if (argumentValue.Length == 0)
            {
                throw new ArgumentException("The string must not be empty.", argumentName);
            }
        }

        public static void ArgumentIsNotNullOrEmpty(string argumentValue, Expression<Func<string>> argument)
        {
            ArgumentIsNotNullOrEmpty(argumentValue, NameOf(argument));
        }

        /// <summary>
        /// Only the first MoveNext is tried, so an empty collection fails and the rest of a
        /// non-empty one is never read.
        /// </summary>
        public static void ArgumentIsNotNullOrEmpty(IEnumerable argumentValue, string argumentName)
        {
            ArgumentIsNotNull(argumentValue, argumentName);

            if (!argumentValue.GetEnumerator().MoveNext())
            {
                throw new ArgumentException("The collection must not be empty.", argumentName);
            }
        }

        /// <summary>
        /// A null target type is reported under its own name, while a null value type is reported
        /// under the caller's argument name. For example, target Stream and value MemoryStream
        /// passes, but the reverse throws.
        /// </summary>
        public static void ArgumentTypeIsAssignable(Type assignmentTargetType, Type assignmentValueType, string argumentName)
        {
            ArgumentIsNotNull(assignmentTargetType, "assignmentTargetType");
            ArgumentIsNotNull(assignmentValueType, argumentName);

            if (!assignmentTargetType.IsAssignableFrom(assignmentValueType))
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture,
                    "The type {0} cannot be assigned to variables of type {1}.", assignmentValueType, assignmentTargetType), argumentName);
            }
        }

        /// <summary>
        /// The check uses the value's runtime type, not its declared type, and a null value fails
        /// before any type check.
        /// </summary>
        public static void ArgumentIsAssignable(Type assignmentTargetType, object assignmentValue, string argumentName)
        {
            ArgumentIsNotNull(assignmentValue, argumentName);
            ArgumentTypeIsAssignable(assignmentTargetType, assignmentValue.GetType(), argumentName);
        }

        public static void ArgumentIsAssignable<T>(Type assignmentTargetType, T assignmentValue, string argumentName)
        {
            ArgumentIsNotNull(assignmentValue, argumentName);
            ArgumentTypeIsAssignable(assignmentTargetType, assignmentValue.GetType(), argumentName);
        }

        /// <summary>
        /// A true condition passes. The exception carries only the argument's name, with no value
        /// or message.
        /// </summary>
        public static void ArgumentIsInRange(bool condition, string argumentName)
        {
            if (!condition)
            {
                throw new ArgumentOutOfRangeException(argumentName);
            }
        }

        public static void ArgumentIsInRange(bool condition, object actualValue, string argumentName, string message)
        {
            if (!condition)
            {
                throw new ArgumentOutOfRangeException(argumentName, actualValue, message);
            }
        }

        /// <summary>
        /// Zero passes; only values below zero throw.
        /// </summary>
        public static void ArgumentIsNotNegative(int argumentValue, string argumentName)
        {
            if (argumentValue < 0)
            {
                throw new ArgumentOutOfRangeException(argumentName, argumentValue, "The value must not be negative.");
            }
        }

        /// <summary>
        /// The exception carries no parameter name.
        /// </summary>
        public static void ArgumentIsMatching(bool condition, string message)
        {
            if (!condition)
            {
                throw new ArgumentException(message);
            }
        }

        /// <summary>
        /// The argument's value is inserted into messageFormat as {0}, formatted with the invariant
        /// culture.
        /// </summary>
        public static void ArgumentIsMatching(bool condition, object argumentValue, string argumentName, string messageFormat)
        {
            if (!condition)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, messageFormat, argumentValue), argumentName);
            }
        }

        /// <summary>
        /// The whole sequence is enumerated, and the check throws at the first null item it meets.
        /// </summary>
        public static void ArgumentItemsAreNotNull(IEnumerable argumentValue, string argumentName)
        {
            ArgumentIsNotNull(argumentValue, argumentName);

            foreach (object item in argumentValue)
            {
                if (item == null)
                {
                    throw new ArgumentException("The collection must not contain null.", argumentName);
                }
            }
        }

        public static void ArgumentEntriesNotNull(IEnumerable argumentValue, string argumentName)
        {
            ArgumentItemsAreNotNull(argumentValue, argumentName);
        }

        /// <summary>
        /// The message is formatted only when the condition fails, with args filling
        /// messageFormat's placeholders.
        /// </summary>
        public static void OperationIsValid(bool condition, string messageFormat, params object[] args)
        {
            if (!condition)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, messageFormat, args));
            }
        }

        /// <summary>
        /// A null lambda yields a null name. A body that is not a member access, such as () =&gt; a
        /// + b, yields the body's text instead.
        /// </summary>
        private static string NameOf<T>(Expression<Func<T>> argument)
        {
            if (argument == null)
            {
                return null;
            }

            // For () => x, where x is a captured parameter or local, the body is a member access
            // whose member name is x.
            var member = argument.Body as MemberExpression;
            return member != null ? member.Member.Name : argument.Body.ToString();
        }
    }
}
