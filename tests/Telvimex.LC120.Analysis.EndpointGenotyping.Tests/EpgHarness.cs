using System;
using Telvimex.LC120.Analysis.ModuleTests;

namespace Telvimex.LC120.Analysis.EndpointGenotyping.Tests
{
    /// <summary>The shell with the program's modules, for tests of the Endpoint Genotyping analysis.</summary>
    internal sealed class EpgHarness : AnalysisModuleHarness<EpgHarness, EndpointGenotypingView>
    {
        private EpgHarness()
            : base("Endpoint Genotyping")
        {
        }

        public static void Run(Action<EpgHarness> body)
        {
            Run(new EpgHarness(), body);
        }

        /// <summary>The Endpoint Genotyping analyses of the experiment, in tab order.</summary>
        public EndpointGenotypingView[] EpgViews(string experimentId)
        {
            return this.Views(experimentId);
        }
    }
}
