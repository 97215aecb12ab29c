using System.Collections.Generic;

namespace Telvimex.DP.CalcPack.AdfConfiguration.Interfaces
{
    /// <summary>
    /// A group of conditions on one level of the condition tree.
    /// </summary>
    public interface IConditionGroup
    {
        int Id { get; }

        IEnumerable<ICondition> Conditions { get; }
    }
}
