using System.Collections.Generic;

namespace Telvimex.DP.CalcPack.AdfConfiguration.Interfaces
{
    /// <summary>
    /// A process level: the algorithms (by ADF id) that may run at this step.
    /// </summary>
    public interface ILevel
    {
        int Id { get; }

        string Name { get; }

        int ProcessStep { get; }

        IEnumerable<int> AlgorithmIds { get; }
    }
}
