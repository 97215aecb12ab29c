/*
 * Tests that QuantCalculator.CalculateStandardCurve keeps a gene's efficiency when the user
 * defined and froze it, and sets the gene's slope from that efficiency. The three standards lie
 * exactly on an efficiency-2 curve, so a fitted value would differ from 1.9 and any override would
 * show.
 */
using System;
using System.Linq;
using Telvimex.LC120.Infrastructure.Common.Analysis.Quant;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel.Quant;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.Constants;
using Telvimex.LC120.Infrastructure.Library.Services;
using Xunit;

namespace Telvimex.LC120.Infrastructure.Common.Tests
{
    using DataSource = QuantDataSource<QuantGeneSettings, SampleSettings>;
    using Calculator = QuantCalculator<QuantStatisticalRow<QuantDataSource<QuantGeneSettings, SampleSettings>, QuantGeneSettings, SampleSettings>, QuantDataSource<QuantGeneSettings, SampleSettings>, QuantGeneSettings, SampleSettings>;

    public class StandardCurveTests
    {
        [Fact]
        public void AFrozenUserEfficiencyIsKeptWithThreeStandards()
        {
            var math = new MathService();
            var gene = new QuantGeneSettings { GeneName = "Gene A", IsEfficiencyUserDefined = true, IsEfficiencyFrozen = true, Efficiency = 1.9 };
            // Three dilutions on a curve of efficiency 2 (Cq = 38 - 3.32 * log10(quantity)).
            DataSource[] standards = new[] { 10.0, 100.0, 1000.0 }.Select((quantity, i) => new DataSource
            {
                Position = "A" + (i + 1),
                SampleType = SampleType.Standard.GetDescription(),
                Standard = quantity,
                Cq = 38 + Math.Log10(quantity) * math.GetSlopeFromEfficiency(2)
            }).ToArray();

            // Passing standards only; the gene object is changed in place and read back below.
            new Calculator(math).CalculateStandardCurve(gene, standards);

            Assert.Equal(1.9, gene.Efficiency);
            // Compared to 9 decimal places, so floating-point rounding in the slope calculation
            // does not fail the test.
            Assert.Equal(math.GetSlopeFromEfficiency(1.9), gene.Slope, 9);
        }
    }
}
