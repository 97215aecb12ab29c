using System;
using Telvimex.LC120.Analysis.ModuleTests;

namespace Telvimex.LC120.Analysis.RelQuant.Tests
{
    /// <summary>The shell with the program's modules, for tests of the Rel Quant analysis.</summary>
    internal sealed class RelQuantHarness : AnalysisModuleHarness<RelQuantHarness, RelQuantView>
    {
        private RelQuantHarness()
            : base("Rel Quant")
        {
        }

        public static void Run(Action<RelQuantHarness> body)
        {
            Run(new RelQuantHarness(), body);
        }

        /// <summary>The Rel Quant analyses of the experiment, in tab order.</summary>
        public RelQuantView[] RelQuantViews(string experimentId)
        {
            return this.Views(experimentId);
        }
    }
}
