using System;
using Telvimex.LC120.Analysis.ModuleTests;

namespace Telvimex.LC120.Analysis.QualDetection.Tests
{
    /// <summary>The shell with the program's modules, for tests of the Qual Detection analysis.</summary>
    internal sealed class QualDetectionHarness : AnalysisModuleHarness<QualDetectionHarness, QualDetectionView>
    {
        private QualDetectionHarness()
            : base("Qual Detection")
        {
        }

        public static void Run(Action<QualDetectionHarness> body)
        {
            Run(new QualDetectionHarness(), body);
        }

        /// <summary>The Qual Detection analyses of the experiment, in tab order.</summary>
        public QualDetectionView[] QualDetectionViews(string experimentId)
        {
            return this.Views(experimentId);
        }
    }
}
