using System.Collections.Generic;
using Telvimex.DP.CalcPack.Common.Keywords;

namespace Telvimex.DP.CalcPack.AdfConfiguration.Interfaces
{
    /// <summary>
    /// A test of one curve parameter (ConditionType) against a value, with the library
    /// configurations that apply to the curves passing it and an optional group of sub-conditions.
    /// </summary>
    public interface ICondition
    {
        IConditionGroup ConditionGroup { get; }

        IEnumerable<ILibraryConfiguration> LibraryConfigurations { get; }

        int Id { get; }

        string Name { get; }

        string ConditionType { get; }

        Operation Operation { get; }

        string Value { get; }

        /// <summary>
        /// Returns the configuration of the library that runs on the level, or null.
        /// </summary>
        ILibraryConfiguration GetLibrary(ILevel level);
    }
}
