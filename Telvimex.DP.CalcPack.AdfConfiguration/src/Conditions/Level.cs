/*
 * Describes one process level with its id, name, step number and the algorithm ids it runs.
 * AlgorithmIds starts empty and is replaced by the builder with ids parsed from the element text.
 */
using System.Collections.Generic;
using Telvimex.DP.CalcPack.AdfConfiguration.Interfaces;

namespace Telvimex.DP.CalcPack.AdfConfiguration.Conditions
{
    public class Level:ILevel
    {
        public Level(int id, string name, int processStep) 
        {
            Id = id;
            Name = name;
            ProcessStep = processStep;
            AlgorithmIds = new List<int>();
        }

        public int Id { get; private set; }

        public string Name { get; private set; }

        public int ProcessStep { get; private set; }

        public IEnumerable<int> AlgorithmIds { get; set; }
    }
}
