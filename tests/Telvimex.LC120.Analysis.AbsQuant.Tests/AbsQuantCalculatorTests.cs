/*
 * Tests the concentrations AbsQuantCalculator gives replicate groups from a fixed standard curve
 * with slope -3.3 and intercept 38. Group builds a statistical row with one data source per Cq and
 * runs the Cq statistics before the concentrations. The test then changes exclusion and the shared
 * gene settings and runs CalculateConcentration again to see the results follow.
 */
using System;
using System.Linq;
using Microsoft.Practices.CompositeUI;
using Telvimex.LC120.Analysis.AbsQuant.DataModel;
using Telvimex.LC120.Analysis.AbsQuant.Services;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.Constants;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Infrastructure.Library.Services;
using Xunit;

namespace Telvimex.LC120.Analysis.AbsQuant.Tests
{
    /// <summary>
    /// The concentrations read off a gene's standard curve (Cq = slope * log10(quantity) + y
    /// intercept), by the calculator as the module registers it with the real math service.
    /// </summary>
    public class AbsQuantCalculatorTests
    {
        private readonly IAbsQuantCalculator calculator;
        /// <summary>
        /// One settings object is shared by every data source built here, so changing its Slope
        /// changes the curve even for groups already built.
        /// </summary>
        private readonly AbsQuantGeneSettings gene = new AbsQuantGeneSettings { GeneName = "Gene A", Slope = -3.3, YIntercept = 38 };

        public AbsQuantCalculatorTests()
        {
            var root = new WorkItem();
            root.Services.AddNew<MathService, IMathService>();
            // The math service is added to the work item first, so it is already there when AddNew
            // builds the calculator.
            this.calculator = root.Services.AddNew<AbsQuantCalculator, IAbsQuantCalculator>();
        }

        private AbsQuantStatisticalRow Group(SampleType type, params double?[] cqs)
        {
            var row = new AbsQuantStatisticalRow();
            row.FillByReplicates(cqs.Select((cq, i) => new AbsQuantDataSource
            {
                GraphId = Guid.NewGuid(),
                Position = "A" + (i + 1),
                Dye = "FAM",
                GeneName = this.gene.GeneName,
                SampleName = "Sample",
                SampleType = type.GetDescription(),
                GeneSettings = this.gene,
                Cq = cq
            }).ToArray());
            this.calculator.CalculateCqStatistic(row);
            this.calculator.CalculateConcentration(row);
            return row;
        }

        private static double Concentration(double cq)
        {
            // Inverts Cq = -3.3 * log10(q) + 38. For example, Cq 25 gives 10^(13 / 3.3) ≈ 10^3.94,
            // about 8690.
            return Math.Pow(10, (cq - 38) / -3.3);
        }

        [Fact]
        public void UnknownsGetTheirConcentrationsAndTheGroupTheMeanAndErrorOfTheIncludedOnes()
        {
            AbsQuantStatisticalRow group = this.Group(SampleType.Unknown, 25, 26, 20, null);
            group.DataSources[2].Excluded = true;
            // Recalculates after the exclusion so the group statistics leave well A3 out.
            this.calculator.CalculateConcentration(group);

            // The excluded well still gets its own concentration; the well without a Cq gets none.
            Assert.Equal(new double?[] { Concentration(25), Concentration(26), Concentration(20), null }, group.DataSources.Select(d => d.Concentration));
            double mean = (Concentration(25) + Concentration(26)) / 2;
            Assert.Equal(mean, group.ConcentrationMean.Value, 6);
            // With two values the deviations from the mean are equal and opposite, so the sample
            // standard deviation is sqrt(2 * d^2 / (2 - 1)).
            Assert.Equal(Math.Sqrt(2 * Math.Pow(Concentration(25) - mean, 2)), group.ConcentrationError.Value, 6);
            // Every well with a Cq, excluded or not, carries the group mean; the well without a Cq
            // carries none.
            Assert.All(group.DataSources.Take(3), d => Assert.Equal(group.ConcentrationMean, d.ConcentrationMean));
            Assert.Null(group.DataSources[3].ConcentrationMean);

            // One well has no spread; standards have their quantity, not a concentration.
            Assert.Null(this.Group(SampleType.Unknown, 25).ConcentrationError);
            AbsQuantStatisticalRow standards = this.Group(SampleType.Standard, 25, 26);
            Assert.All(standards.DataSources, d => Assert.Null(d.Concentration));
            Assert.Null(standards.ConcentrationMean);

            // Without a standard curve there is nothing to read a concentration off.
            this.gene.Slope = double.NaN;
            this.calculator.CalculateConcentration(group);
            Assert.All(group.DataSources, d => Assert.Null(d.Concentration));
            Assert.Null(group.ConcentrationMean);
            Assert.Null(group.ConcentrationError);
        }
    }
}
