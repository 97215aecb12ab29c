using System.Runtime.Serialization;

namespace Telvimex.LabCore.Filter
{
    /// <summary>
    /// Base of every filter operator; the display text is what a user (and the archive's SQL
    /// builder for group operators) sees.
    /// </summary>
    [DataContract(Namespace = Contracts.Namespace, Name = "Operator")]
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
    [KnownType(typeof(AndOperator))]
    [KnownType(typeof(OrOperator))]
    public abstract class Operator
    {
        /// <summary>
        /// Gets or sets the display text of the operator.
        /// </summary>
        public string DisplayText { get; set; }
    }
}
