/*
 * Two abstract bases of the filter operators are defined here: BinaryOperator for those comparing
 * a field with a value, and GroupOperator for those joining two operations. Each offers one static
 * property per concrete operator as its factory. The KnownType lists let a DataContract serializer
 * read or write any of these subclasses where only the base type is declared, so a new operator
 * class needs an entry here as well as its own property.
 */
using System.Runtime.Serialization;

namespace Telvimex.LabCore.Filter
{
    /// <summary>
    /// Base of the operators that compare a field with a value.
    /// </summary>
    [DataContract(Namespace = Contracts.Namespace, Name = "BinaryOperator")]
    [KnownType(typeof(EqualOperator))]
    [KnownType(typeof(NotEqualOperator))]
    [KnownType(typeof(LessOperator))]
    [KnownType(typeof(LessOrEqualOperator))]
    [KnownType(typeof(GreaterOperator))]
    [KnownType(typeof(GreaterOrEqualOperator))]
    [KnownType(typeof(ContainsOperator))]
    [KnownType(typeof(DoesNotContainOperator))]
    [KnownType(typeof(StartsWithOperator))]
    [KnownType(typeof(DoesNotStartWithOperator))]
    [KnownType(typeof(EndsWithOperator))]
    [KnownType(typeof(DoesNotEndWithOperator))]
    public abstract class BinaryOperator : Operator
    {
        /// <summary>
        /// Each read builds a new object, so reading Equal twice yields two distinct instances, and
        /// setting DisplayText on one leaves the other unchanged.
        /// </summary>
        public static BinaryOperator Equal
        {
            get { return new EqualOperator(); }
        }

        public static BinaryOperator NotEqual
        {
            get { return new NotEqualOperator(); }
        }

        public static BinaryOperator Less
        {
            get { return new LessOperator(); }
        }

        public static BinaryOperator LessOrEqual
        {
            get { return new LessOrEqualOperator(); }
        }

        public static BinaryOperator Greater
        {
            get { return new GreaterOperator(); }
        }

        public static BinaryOperator GreaterOrEqual
        {
            get { return new GreaterOrEqualOperator(); }
        }

        /// <summary>
        /// Contains and the five properties after it yield the string data operators, each new per
        /// read like the comparisons above.
        /// </summary>
        public static BinaryOperator Contains
        {
            get { return new ContainsOperator(); }
        }

        public static BinaryOperator DoesNotContain
        {
            get { return new DoesNotContainOperator(); }
        }

        public static BinaryOperator StartsWith
        {
            get { return new StartsWithOperator(); }
        }

        public static BinaryOperator DoesNotStartWith
        {
            get { return new DoesNotStartWithOperator(); }
        }

        public static BinaryOperator EndsWith
        {
            get { return new EndsWithOperator(); }
        }

        public static BinaryOperator DoesNotEndWith
        {
            get { return new DoesNotEndWithOperator(); }
        }
    }

    /// <summary>
    /// Base of the operators that join two operations.
    /// </summary>
    [DataContract(Namespace = Contracts.Namespace, Name = "GroupOperator")]
    [KnownType(typeof(AndOperator))]
    [KnownType(typeof(OrOperator))]
    public abstract class GroupOperator : Operator
    {
        /// <summary>
        /// A new AndOperator per read, typed as GroupOperator, the base whose KnownType list admits
        /// it.
        /// </summary>
        public static GroupOperator And
        {
            get { return new AndOperator(); }
        }

        public static GroupOperator Or
        {
            get { return new OrOperator(); }
        }
    }
}
