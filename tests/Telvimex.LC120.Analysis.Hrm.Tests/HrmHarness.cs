using System;
using Telvimex.LC120.Analysis.ModuleTests;

namespace Telvimex.LC120.Analysis.Hrm.Tests
{
    /// <summary>The shell with the program's modules, for tests of the HRM analysis.</summary>
    internal sealed class HrmHarness : AnalysisModuleHarness<HrmHarness, HrmView>
    {
        private HrmHarness()
            : base("HRM")
        {
        }

        public static void Run(Action<HrmHarness> body)
        {
            Run(new HrmHarness(), body);
        }

        /// <summary>The HRM analyses of the experiment, in tab order.</summary>
        public HrmView[] HrmViews(string experimentId)
        {
            return this.Views(experimentId);
        }
    }
}
