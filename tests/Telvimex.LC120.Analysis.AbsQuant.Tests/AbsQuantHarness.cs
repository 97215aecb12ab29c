using System;
using Telvimex.LC120.Analysis.ModuleTests;

namespace Telvimex.LC120.Analysis.AbsQuant.Tests
{
    /// <summary>The shell with the program's modules, for tests of the Abs Quant analysis.</summary>
    internal sealed class AbsQuantHarness : AnalysisModuleHarness<AbsQuantHarness, AbsQuantView>
    {
        private AbsQuantHarness()
            : base("Abs Quant")
        {
        }

        public static void Run(Action<AbsQuantHarness> body)
        {
            Run(new AbsQuantHarness(), body);
        }

        /// <summary>The Abs Quant analyses of the experiment, in tab order.</summary>
        public AbsQuantView[] AbsQuantViews(string experimentId)
        {
            return this.Views(experimentId);
        }
    }
}
