/*
 * Builds 15 synthetic melt curves once per test instance: 7 of the first genotype, 6 broader ones
 * of the second and 2 negatives, from a fixed random seed. The tests pass them to
 * HrmInteropService and check what the library writes back. One test follows the display chain,
 * where each result feeds the next call: normalization, then derivatives, temperature shifts,
 * shifted curves and the difference plot. Another excludes the negatives and then groups the rest
 * automatically, and a third checks the temperature-range validation. The helpers read the results
 * off the 0.1 °C temperature grid.
 */
namespace Telvimex.LC120.Analysis.Hrm.Interop.Tests
{
    using System;
    using System.Linq;
    using Xunit;


    /// <summary>
    /// Drives the real interop service and the native hrm library (libhrm.so under Mono) with
    /// synthetic melt curves of two genotypes: 7 wells melting at 79.0 degrees, 6 broader ones
    /// melting at 80.3 degrees, and 2 negative wells without a melt signal.
    /// </summary>
    public class HrmInteropServiceTests
    {
        /// <summary>
        /// Plate size passed to the library's exclusion, normalization-parameter and grouping
        /// calls; the curves themselves are not laid out on it.
        /// </summary>
        private const int Columns = 12;
        private const int Rows = 8;
        private const int FirstGenotypeCount = 7;
        private const int SecondGenotypeCount = 6;
        private const int NegativeCount = 2;

        private readonly HrmInteropService service = new HrmInteropService();
        /// <summary>
        /// 201 points from 70.0 to 90.0 °C in steps of 0.1, so index i holds 70 + 0.1·i (index 30
        /// is 73.0 °C).
        /// </summary>
        private readonly double[] temperatures = Enumerable.Range(0, 201).Select(i => 70 + i * 0.1).ToArray();
        private readonly double[][] fluorescences;
        /// <summary>
        /// The true Tm of each curve, with its jitter, kept so results can be checked against it.
        /// </summary>
        private readonly double[] meltingTemperatures;
        /// <summary>
        /// Well positions 0..14, one per curve, in curve order.
        /// </summary>
        private readonly int[] positions;

        public HrmInteropServiceTests()
        {
            // A fixed seed makes every run produce the same curves, so the tolerance windows below
            // always hold for the same data.
            var random = new Random(7);
            int count = FirstGenotypeCount + SecondGenotypeCount + NegativeCount;
            this.fluorescences = new double[count][];
            this.meltingTemperatures = new double[count];
            this.positions = Enumerable.Range(0, count).ToArray();

            for (int i = 0; i < count; i++)
            {
                bool first = i < FirstGenotypeCount;
                bool negative = i >= FirstGenotypeCount + SecondGenotypeCount;
                // Melt height between 900 and 1100.
                double height = 1000 * (0.9 + 0.2 * random.NextDouble());
                // Each Tm is jittered by at most ±0.03 °C around its genotype's value.
                double tm = (first ? 79.0 : 80.3) + 0.06 * (random.NextDouble() - 0.5);
                // The larger width makes the second genotype's transition broader, which is the
                // shape difference the difference plot has to show.
                double width = first ? 0.40 : 0.65;
                this.meltingTemperatures[i] = tm;

                // Sloping background above and below the melt, plus noise; negatives have no melt.
                this.fluorescences[i] = this.temperatures
                    .Select(t => (negative ? 0 : (height - 15 * (t - 70)) / (1 + Math.Exp((t - tm) / width))) + 60 - (t - 70) + 2 * (random.NextDouble() - 0.5))
                    .ToArray();
            }
        }

        [Fact]
        public void NormalizedCurves_Derivatives_ShiftAndDifferencePlot()
        {
            // Every curve starts as Auto; only the first 13 curves are used here, so the two
            // negatives are left out.
            int[] groups = Enumerable.Repeat((int)GroupingEnum.Auto, 13).ToArray();
            double[][] curves = this.fluorescences.Take(13).ToArray();
            // Output buffers of the same shape as the input, for the service to fill; cloning
            // keeps the input curves unchanged.
            double[][] normalized = Clone(curves);

            // Pre-melt region 72–74 °C and post-melt region 85–87 °C, which bracket both Tm values
            // with about 5 °C to spare.
            this.service.CalculateNormalizedData(this.temperatures, curves, this.positions, groups, normalized, 72, 74, 85, 87, (int)NormalizationMode.Linear);

            // Sloping backgrounds are taken out: 1 before melting, 0 after, 0.5 at the Tm.
            for (int i = 0; i < 13; i++)
            {
                // At(73) is index 30 and At(86) is index 160, points inside the pre- and post-melt
                // regions.
                Assert.InRange(normalized[i][At(73)], 0.98, 1.02);
                Assert.InRange(normalized[i][At(86)], -0.02, 0.02);
                Assert.InRange(Interpolate(this.temperatures, normalized[i], this.meltingTemperatures[i]), 0.46, 0.54);
            }

            double[][] derivatives = Clone(normalized);
            this.service.CalculateDerivativeArrays(this.temperatures, normalized, derivatives, 5, (int)FirstDerivativeModeEnum.MeltingCurveFunctionFirstDerivative);
            for (int i = 0; i < 13; i++)
            {
                // The first index of the largest derivative value is taken as the melt peak; it
                // must lie within 0.15 °C of the curve's true Tm.
                int peak = Array.IndexOf(derivatives[i], derivatives[i].Max());
                Assert.InRange(this.temperatures[peak], this.meltingTemperatures[i] - 0.15, this.meltingTemperatures[i] + 0.15);
            }

            // A 5 % manual shift moves every curve onto one temperature at that signal level.
            double[] shifts = new double[13];
            // The lower-melting genotype 1 gets positive shifts and genotype 2 negative ones, each
            // larger than 0.5 °C in size, as the asserts require.
            this.service.CalculateTemperatureShifts(this.temperatures, normalized, groups, shifts, 0.05, (int)SignalShiftCalculationModeEnum.Input);
            Assert.True(shifts.Take(FirstGenotypeCount).All(s => s > 0.5));
            Assert.True(shifts.Skip(FirstGenotypeCount).All(s => s < -0.5));

            double[][] shifted = Clone(normalized);
            this.service.CalculateTemperatureShiftedDisplayData(this.temperatures, normalized, groups, shifts, 72, 74, 85, 87, 0.05, shifted);
            // Temperature at which each shifted curve falls through the 0.05 level; after
            // shifting, all 13 must agree within 0.05 °C.
            double[] crossings = shifted.Select(c => Crossing(this.temperatures, c, 0.05)).ToArray();
            Assert.True(crossings.Max() - crossings.Min() < 0.05);

            // The library takes the largest group (genotype 1) as reference: its differences stay
            // near zero, the broader genotype 2 curves stand apart.
            int[] groupTypes = Enumerable.Range(0, 13).Select(i => (int)(i < FirstGenotypeCount ? GroupingEnum.Group1 : GroupingEnum.Group2)).ToArray();
            // Filled by the library with a per-well reference flag.
            int[] references = new int[13];
            double[][] differences = Clone(shifted);
            this.service.CalculateDisplayDifferenceData(this.temperatures, shifted, groupTypes, references, differences, (int)ReferenceSampleModeEnum.LargestGroup);

            // Flag 1 marks the genotype 1 wells as the reference and 0 marks the rest.
            Assert.Equal(Enumerable.Range(0, 13).Select(i => i < FirstGenotypeCount ? 1 : 0), references);
            Assert.True(differences.Take(FirstGenotypeCount).All(d => d.Max(Math.Abs) < 0.03));
            Assert.True(differences.Skip(FirstGenotypeCount).All(d => d.Max(Math.Abs) > 0.08));
        }

        [Fact]
        public void NegativesExcluded_AndAutomaticGroupingSeparatesTheGenotypes()
        {
            // All 15 curves, negatives included, since their exclusion is what is tested.
            int count = this.fluorescences.Length;
            int[] groups = Enumerable.Repeat((int)GroupingEnum.Auto, count).ToArray();

            // Returns the threshold it used and sets the groups of excluded wells to Invalid in
            // place.
            double threshold = this.service.ExcludeNegativeSamples(
                this.temperatures, this.fluorescences, this.positions, groups, 0, Columns, Rows, (int)NegativeSampleThresholdMethodEnum.IdentifyMinValue);

            Assert.InRange(threshold, 3, 80);
            Assert.Equal(
                Enumerable.Range(0, count).Select(i => (int)(i < count - NegativeCount ? GroupingEnum.Auto : GroupingEnum.Invalid)),
                groups);

            int[] ids;
            string[] names;
            double[] values;
            // Parallel arrays of parameter ids, names and default values; entries are looked up
            // through Array.IndexOf on the ids, so their order does not matter.
            this.service.GetAvailableGroupInputParameterList(out ids, out names, out values);
            Assert.Contains("SensitivityTm", names);

            double t1, t2, t3, t4;
            // Four region boundaries t1 < t2 < t3 < t4 come back as out values and bound the
            // pre-melt region (t1–t2) and the post-melt region (t3–t4).
            this.service.CalculateNormalizationParameters(
                this.temperatures, this.fluorescences, this.positions, groups, out t1, out t2, out t3, out t4,
                values[Array.IndexOf(ids, (int)GroupInputParameterEnum.DistanceFactor)],
                values[Array.IndexOf(ids, (int)GroupInputParameterEnum.CurveJumpWidth)],
                Columns, Rows);

            // The active region holds both melting transitions, with room for the other two.
            Assert.True(70 <= t1 && t1 < t2 && t2 < 78 && 81.5 < t3 && t3 < t4 && t4 <= 90);

            double[][] normalized = Clone(this.fluorescences);
            this.service.CalculateNormalizedData(this.temperatures, this.fluorescences, this.positions, groups, normalized, t1, t2, t3, t4, (int)NormalizationMode.Proportional);

            // The computed regions overwrite the defaults, so grouping works on the same regions
            // as the normalization just done.
            values[Array.IndexOf(ids, (int)GroupInputParameterEnum.PreMeltRegionStart)] = t1;
            values[Array.IndexOf(ids, (int)GroupInputParameterEnum.ActiveMeltRegionStart)] = t2;
            values[Array.IndexOf(ids, (int)GroupInputParameterEnum.ActiveMeltRegionEnd)] = t3;
            values[Array.IndexOf(ids, (int)GroupInputParameterEnum.PostMeltRegionEnd)] = t4;

            int[] outputIds;
            string[] outputNames;
            this.service.GetAvailableGroupOutputValueList(out outputIds, out outputNames);
            // One output row per well, with one column per output id, in the order of outputIds.
            double[][] outputs = Enumerable.Range(0, count).Select(i => new double[outputIds.Length]).ToArray();

            // Returns the number of groups found and writes each well's group into groups; Invalid
            // wells stay Invalid.
            int found = this.service.CalculateGroupingData(
                this.temperatures, normalized, this.positions, groups, (int)GroupInputMethodEnum.AdvancedGrouping,
                values, ids, outputs, outputIds, Columns, Rows);

            Assert.Equal(2, found);
            Assert.Equal(
                Enumerable.Range(0, count).Select(i =>
                    (int)(i < FirstGenotypeCount ? GroupingEnum.Group1 : i < count - NegativeCount ? GroupingEnum.Group2 : GroupingEnum.Invalid)),
                groups);

            // The Tm column is found by name in the output list, in the same order as the columns
            // of outputs.
            int tm = Array.IndexOf(outputNames, "Tm");
            // The two negative wells at the end are skipped, since no Tm is expected for them.
            for (int i = 0; i < count - NegativeCount; i++)
            {
                Assert.InRange(outputs[i][tm], this.meltingTemperatures[i] - 0.15, this.meltingTemperatures[i] + 0.15);
            }
        }

        [Fact]
        public void TemperatureRange_IsCheckedAndBadRangesRefused()
        {
            bool changed;
            // A valid, ordered tuple inside the data comes back unchanged, with changed false.
            var valid = this.service.CheckTemperatureRangeSanity(this.temperatures, 72, 74, 85, 87, out changed);
            Assert.False(changed);
            Assert.Equal(Tuple.Create(72.0, 74.0, 85.0, 87.0), valid);

            // Out of order and past the data: the nearest valid tuple comes back.
            var corrected = this.service.CheckTemperatureRangeSanity(this.temperatures, 85, 74, 95, 72, out changed);
            // The inputs come back in order as 72, 74 and 85, and 95 is clamped to 90, the last
            // temperature.
            Assert.True(changed);
            Assert.Equal(72, corrected.Item1, 6);
            Assert.Equal(74, corrected.Item2, 6);
            Assert.Equal(85, corrected.Item3, 6);
            Assert.Equal(90, corrected.Item4, 6);

            // Temperatures too narrow for three regions, and calculations on regions outside the
            // data, are refused.
            double[] narrow = this.temperatures.Take(12).ToArray();
            Assert.Throws<HrmCalculationException>(() => this.service.CheckTemperatureRangeSanity(narrow, 70, 70.3, 70.6, 70.9, out changed));

            double[][] normalized = Clone(this.fluorescences);
            int[] groups = Enumerable.Repeat((int)GroupingEnum.Auto, this.fluorescences.Length).ToArray();
            // All four boundaries lie past 90 °C, the end of the data.
            var exception = Assert.Throws<HrmCalculationException>(() => this.service.CalculateNormalizedData(
                this.temperatures, this.fluorescences, this.positions, groups, normalized, 91, 92, 93, 94, (int)NormalizationMode.Linear));
            // The message names the failing method.
            Assert.Contains("CalculateNormalizedData", exception.Message);
            // The output buffer keeps its cloned input values after the failed call.
            Assert.Equal(this.fluorescences[0], normalized[0]);
        }

        /// <summary>
        /// Index of a temperature on the 0.1 °C grid, rounded to the nearest point; for example
        /// At(86) = round(160) = 160.
        /// </summary>
        private int At(double temperature)
        {
            return (int)Math.Round((temperature - 70) / 0.1);
        }

        /// <summary>
        /// Copies each inner array so that library writes to the copy leave the source curves
        /// unchanged.
        /// </summary>
        private static double[][] Clone(double[][] values)
        {
            return values.Select(v => (double[])v.Clone()).ToArray();
        }

        /// <summary>
        /// Linear interpolation between the last grid point at or below x and the next one; x must
        /// lie below the last temperature, or k + 1 is out of range.
        /// </summary>
        private static double Interpolate(double[] t, double[] y, double x)
        {
            int k = Array.FindLastIndex(t, v => v <= x);
            return y[k] + (y[k + 1] - y[k]) * (x - t[k]) / (t[k + 1] - t[k]);
        }

        /// <summary>
        /// Finds the last point still at or above level and interpolates toward the next, lower
        /// point; this assumes the curve falls through the level before its final point.
        /// </summary>
        private static double Crossing(double[] t, double[] y, double level)
        {
            int k = Array.FindLastIndex(y, v => v >= level);
            return t[k] + (level - y[k]) * (t[k + 1] - t[k]) / (y[k + 1] - y[k]);
        }
    }
}
