using System.Collections.Generic;
namespace Telvimex.LC120.SampleEditor.Model
{
    /// <summary>
    /// Compares genes either with another IGene or, through the string overload, with a gene target
    /// id.
    /// </summary>
    public interface IGene : System.IEquatable<IGene>
    {
        IEnumerable<IReaction> AssociatedReactions { get; }

        bool IsDefined { get; }
        string Name { get; set; }
        /// <summary>
        /// Compares for equality with the gene target id
        /// </summary>
        bool Equals(string geneTargetId);
    }
}
