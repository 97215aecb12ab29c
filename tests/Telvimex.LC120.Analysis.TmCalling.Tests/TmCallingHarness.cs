using System;
using Telvimex.LC120.Analysis.ModuleTests;

namespace Telvimex.LC120.Analysis.TmCalling.Tests
{
    /// <summary>The shell with the program's modules, for tests of the Tm Calling analysis.</summary>
    internal sealed class TmCallingHarness : AnalysisModuleHarness<TmCallingHarness, TmCallingView>
    {
        private TmCallingHarness()
            : base("Tm Calling")
        {
        }

        public static void Run(Action<TmCallingHarness> body)
        {
            Run(new TmCallingHarness(), body);
        }

        /// <summary>The Tm Calling analyses of the experiment, in tab order.</summary>
        public TmCallingView[] TmCallingViews(string experimentId)
        {
            return this.Views(experimentId);
        }
    }
}
