/*
 * Holds one condition parsed from an ADF sequence, with its comparison data, the library
 * configurations that apply to it and an optional nested condition group. GetLibrary picks the one
 * configuration that belongs to a given level.
 */
using System.Collections.Generic;
using System.Linq;
using Telvimex.DP.CalcPack.AdfConfiguration.Interfaces;
using Telvimex.DP.CalcPack.Common.Keywords;

namespace Telvimex.DP.CalcPack.AdfConfiguration.Conditions
{
    public class Condition: ICondition
    {
        public Condition(int id, string name, string conType, Operation oper, string value)
        {
            LibraryConfigurations = new List<ILibraryConfiguration>();
            Id = id;
            Name = name;
            ConditionType= conType;
            Operation = oper;
            Value = value;
        }

        public IConditionGroup ConditionGroup { get; set; }

        public IEnumerable<ILibraryConfiguration> LibraryConfigurations { get; private set; }

        public int Id { get; private set; }

        public string Name { get; private set; }

        public string ConditionType { get; private set; }

        public Operation Operation{get; private set;}

        public string Value{get; private set;}

        public ILibraryConfiguration GetLibrary(ILevel level)
        {
            // SingleOrDefault returns null when no configuration id is among the level's algorithm
            // ids, and throws when two are. The builder's CheckConditionIntegrity rejects that
            // second case for top-level conditions.
            return LibraryConfigurations.SingleOrDefault(r => level.AlgorithmIds.Contains(r.Id));
        }
    }
}
