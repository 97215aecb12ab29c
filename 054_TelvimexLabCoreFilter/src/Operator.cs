using System.Runtime.Serialization;

namespace Telvimex.LabCore.Filter
{
    /// <summary>
    /// Base of every filter operator; the display text is what a user (and the archive's SQL
    /// builder for group operators) sees.
    /// </summary>
    [DataContract(Namespace = Contracts.Namespace, Name = "Operator")]
    public abstract class Operator
    {
        /// <summary>
        /// Gets or sets the display text of the operator.
        /// </summary>
        public string DisplayText { get; set; }
    }
}
