/*
 * Carries the result of parsing one ADF document: identifier, sequence name, algorithm and
 * reporter libraries to load, levels, global parameters and the root condition group. The
 * constructor only creates empty Levels and GlobalParameters collections, and
 * ConditionalSequenceBuilder fills them and sets ConditionalGroup afterwards.
 */
using System.Collections.Generic;
using Telvimex.DP.CalcPack.AdfConfiguration.Interfaces;
using Telvimex.DP.CalcPack.AdfConfiguration.Parser;

namespace Telvimex.DP.CalcPack.AdfConfiguration.Conditions
{
    public class ConditionalSequence : IConditionalSequence
    {
        public ConditionalSequence(string adfIdentifier, string sequenceName, IEnumerable<LibraryDefinition> neededAlgos, IEnumerable<LibraryDefinition> neededReports)
        {
            GlobalParameters = new List<ILibraryConfiguration>();
            AdfIdentifier = adfIdentifier;
            SequenceName = sequenceName;
            NeededAlgorithms = neededAlgos;
            NeededReports = neededReports;
            Levels = new List<ILevel>();
        }

        /// <summary>
        /// Null until the builder assigns it.
        /// </summary>
        public IConditionGroup ConditionalGroup { get; set; }

        public ICollection<ILevel> Levels { get; private set; }

        public ICollection<ILibraryConfiguration> GlobalParameters { get; private set; }

        public string SequenceName { get; private set; }

        public string AdfIdentifier { get; private set; }

        public IEnumerable<LibraryDefinition> NeededAlgorithms { get; private set; }
        public IEnumerable<LibraryDefinition> NeededReports { get; private set; }
    }
}
