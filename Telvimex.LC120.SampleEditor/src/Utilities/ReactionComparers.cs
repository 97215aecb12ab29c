using System.Collections.Generic;
using Telvimex.LC120.SampleEditor.Model;

namespace Telvimex.LC120.SampleEditor.Utilities
{
    /// <summary>
    /// Reactions are equal when they name the same gene; a missing reaction equals only another
    /// missing one.
    /// </summary>
    public class ReactionComparerBasedOnGene : IEqualityComparer<IReaction>
    {
        public virtual bool Equals(IReaction x, IReaction y)
        {
            if (x == null || y == null)
            {
                return x == null && y == null;
            }

            return x.GeneName == y.GeneName;
        }

        public virtual int GetHashCode(IReaction obj)
        {
            return obj == null || obj.GeneName == null ? 0 : obj.GeneName.GetHashCode();
        }
    }

    /// <summary>
    /// Reactions are equal when they name the same gene at the same concentration.
    /// </summary>
    public class ReactionComparerBasedOnGeneAndConcentration : ReactionComparerBasedOnGene
    {
        public override bool Equals(IReaction x, IReaction y)
        {
            return base.Equals(x, y) && (x == null || x.Concentration == y.Concentration);
        }
    }
}
