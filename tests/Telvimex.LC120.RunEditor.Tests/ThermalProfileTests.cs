/*
 * Tests the run editor's thermal profile timing. Each test builds a one-program definition from
 * the given steps and then checks one of three things. The first is the chart points from
 * ThermalProfileChartCalculator, using the global configuration of a running test application. The
 * second is the per-cycle temperatures of a touchdown step from TimingCalculator. The third is a
 * melting ramp rate derived without any configuration. Expected times are computed in the test
 * from the timing rules its comments state.
 */
using System.Linq;
using Telvimex.LC120.Infrastructure.Interface.Configuration;
using Telvimex.LC120.Infrastructure.Interface.Constants;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.RunEditor.Charting;
using Telvimex.LC120.RunEditor.Interface.ExperimentDefinition;
using Telvimex.LC120.RunEditor.Interface.RunEditorConfiguration;
using Xunit;

namespace Telvimex.LC120.RunEditor.Tests
{
    public class ThermalProfileTests
    {
        private static ExperimentDef Definition(int cycles, params Step[] steps)
        {
            // The 20 µl volume feeds the settle and undershoot terms of the expected times, and
            // the empty channel list makes each acquisition one time unit.
            var definition = new ExperimentDef { Volume = 20, DetectionFormat = new ChannelDefinition { Channels = new Channel[0], MeasuringModeEnum = ChannelDefinition.MeasuringMod.Dynamic } };
            // The program sits at index 0, which is the first argument of the TimingCalculator
            // calls below.
            definition.AddProgram(0, new Program { Name = "P", NumberOfCycles = cycles, Steps = steps });
            return definition;
        }

        [Fact]
        public void ChartRunsFromStartThroughRampHoldAndCoolDownToTheEnd()
        {
            TestApplication.Run((root, shell) =>
            {
                RunEditorConstraintConfiguration config = root.Services.Get<IGlobalConfigurationService>().GetGlobalConfiguration().RunEditorConstraintConfiguration;
                ExperimentDef definition = Definition(1, new Step { TargetTemperature = 95, Duration = 10, RampRate = 4.4m, AcquisitionMode = AcquisitionMode.None });

                ThermalProfileChartCalculatorResult result = ThermalProfileChartCalculator.Calculate(definition, config);

                // 37 °C held 16 s; 0.1 s of commands and the heating ramp of 58 °C at 4.4 °C/s for
                // 20 µl (overshoot 7 °C, 1.33 s to settle); 10 s at 95 °C; cooling back to 37 °C at
                // 2.2 °C/s (undershoot 4.71 °C); 16 s at the end
                double ramp = (95 + 7 - 37) / 4.4 + 20 / 15.0 + 0.1 + 7 / 2.2;
                // 20 / 18 + 3.6 is about 4.71 °C, the undershoot below 37 °C.
                double undershoot = 20 / 18.0 + 3.6;
                // Cooling runs from 95 °C down to about 32.29 °C and then back up to 37 °C, both
                // legs at 2.2 °C/s.
                double coolDown = (95 - (37 - undershoot)) / 2.2 + undershoot / 2.2;
                // Each point adds the preceding hold: 26.1 is 16.1 plus 10 s at 95 °C, and 42.1 is
                // 26.1 plus the final 16 s.
                double[] times = { 0, 16, 16.1 + ramp, 26.1 + ramp, 26.1 + ramp + coolDown, 42.1 + ramp + coolDown };
                Assert.Equal(times, result.ChartData.Select(p => p.X).ToArray(), new Tolerance());
                // Overshoot and undershoot change only the times; no point reaches their
                // temperatures.
                Assert.Equal(new double[] { 37, 37, 95, 95, 37, 37 }, result.ChartData.Select(p => p.Y).ToArray());
                // With no gradient step, the gradient curve must have the same temperatures.
                Assert.Equal(result.ChartData.Select(p => p.Y), result.ChartDataGradient.Select(p => p.Y));
            });
        }

        [Fact]
        public void TouchdownStepMovesTowardsTheLandingTemperatureAfterItsDelay()
        {
            // The target of 65 °C falls by 1 °C per cycle toward 63 °C, starting after one delayed
            // cycle.
            var touchdown = new Step { StepMode = StepMode.TouchDown, TargetTemperature = 65, LandingTemperature = 63, TemperatureChange = 1, Delay = 1, Duration = 10, RampRate = 2.2m };
            var timing = new TimingCalculator(Definition(5, new Step { TargetTemperature = 95, Duration = 10, RampRate = 4.4m }, touchdown));

            // The trace is: cycle 0 at the target of 65, cycle 1 still 65 because of the delay,
            // cycle 2 at 64, cycle 3 at 63, and cycle 4 held at the landing temperature of 63.
            Assert.Equal(new double[] { 65, 65, 64, 63, 63 }, Enumerable.Range(0, 5).Select(cycle => timing.GetTemperature(0, 1, cycle)).ToArray());
            // At cycle 2 the step sits at 64 °C, and the previous step is at 95 °C.
            Assert.Equal(64 - 95, timing.GetTemperatureDifference(0, 1, 2));
        }

        [Fact]
        public void MeltingRampRateWithoutConfigurationFollowsItsAcquisitions()
        {
            // An acquisition interval of 5 gives 5 acquisitions per °C, so the rate is 1 / 5 =
            // 0.2, compared to 3 decimals.
            var melting = new Step { TargetTemperature = 95, Duration = 1, AcquisitionMode = AcquisitionMode.Continuous, AcquisitionInterval = 5 };

            // no channels: one time unit per acquisition, 5 acquisitions per °C
            Assert.Equal(0.2, new TimingCalculator(Definition(1, melting)).CalculateRampRate(melting), 3);
        }

        private sealed class Tolerance : System.Collections.Generic.IEqualityComparer<double>
        {
            public bool Equals(double x, double y)
            {
                return System.Math.Abs(x - y) < 0.001; // the chart keeps times in whole milliseconds
            }

            public int GetHashCode(double obj)
            {
                // A constant hash leaves the decision to Equals alone. A tolerance is not
                // transitive, so a hash based on the value could disagree with it.
                return 0;
            }
        }
    }
}
