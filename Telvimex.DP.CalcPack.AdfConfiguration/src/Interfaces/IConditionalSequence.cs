using System.Collections.Generic;
using Telvimex.DP.CalcPack.AdfConfiguration.Parser;

namespace Telvimex.DP.CalcPack.AdfConfiguration.Interfaces
{
    /// <summary>
    /// One sequence of an ADF: its process levels, the tree of conditions that assigns curves to
    /// algorithms, the global algorithm parameters and the libraries it needs.
    /// </summary>
    public interface IConditionalSequence
    {
        IConditionGroup ConditionalGroup { get; }

        ICollection<ILevel> Levels { get; }

        ICollection<ILibraryConfiguration> GlobalParameters { get; }

        string SequenceName { get; }

        /// <summary>
        /// The session parameter value of the ADF the sequence comes from.
        /// </summary>
        string AdfIdentifier { get; }

        IEnumerable<LibraryDefinition> NeededAlgorithms { get; }

        IEnumerable<LibraryDefinition> NeededReports { get; }
    }
}
