/*
 * Tests the calculation services on experiments built by TestExperiment, inside TestApplication so
 * the services come from the program's root work item. They check that a calculation fills Cq,
 * calls, slopes, end points and melting derivatives for every well, and that recalculation follows
 * the stored algorithm signature. They also cover the split of unassigned melting readings into
 * their steps, a threshold for every dye, and the refusal of an edited algorithm definition file.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using Telvimex.DP.CalcPack.AdfConfiguration.Exception;
using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.Constants;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Xunit;

namespace Telvimex.LC120.Calculation.Tests
{
    public class CalculationServiceTests
    {
        /// <summary>
        /// The Algorithms folder next to the test binaries holds the algorithm definitions, among
        /// them Kinetic.adf.
        /// </summary>
        private static readonly string AlgorithmFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Algorithms");

        /// <summary>
        /// Temperature of the largest first-derivative value of a graph. Ties go to the earliest
        /// value, and an experiment with no derivatives throws.
        /// </summary>
        private static double PeakTemperature(FactGraph graph)
        {
            return graph.FactMeltingFirstDerivativeValue.OrderByDescending(d => d.YValue).First().Temperature.Value;
        }

        [Fact]
        public void CalculationFillsEveryWellFromItsRawData()
        {
            TestApplication.Run(root =>
            {
                // The experiment has one melting programme, so every melting reading belongs to
                // MeltingSteps[0].
                TestExperiment test = new TestExperiment(root.Services.Get<IDefaultModelFactoryService>(), 1);
                DimReaction first = test.AddWell(1);
                // The raw curves differ on purpose. The early and late FAM wells share height 900
                // but rise at cycles 18 and 24, and the VIC reference rises at 28 with height 500.
                // The flat well has no amplification and no melting product.
                FactGraph early = test.AddGraph(first, test.Fam, TestExperiment.Amplification(18, 900), TestExperiment.Melting(84, 400));
                FactGraph reference = test.AddGraph(first, test.Vic, TestExperiment.Amplification(28, 500), TestExperiment.Melting(78, 200));
                FactGraph late = test.AddGraph(test.AddWell(2), test.Fam, TestExperiment.Amplification(24, 900), TestExperiment.Melting(81, 400));
                FactGraph flat = test.AddGraph(test.AddWell(3), test.Fam, TestExperiment.Amplification(null, 0), TestExperiment.Melting(84, 0));
                // AddGraph leaves the melting readings without a step, so all of them are assigned
                // to the single step before calculating.
                foreach (FactMeltingValue value in test.Experiment.DimReaction.SelectMany(r => r.FactGraph).SelectMany(g => g.FactMeltingValue))
                {
                    value.StepID = test.MeltingSteps[0].ID;
                }
                ICalculationService calculation = root.Services.Get<ICalculationService>();

                calculation.PerformCalculations(test.Container, false);

                Assert.True(test.Container.CalculationPerformed);
                // The run stores the signature of the definition used for the FAM and VIC dyes.
                // NeedsRecalculation compares against it.
                Assert.Equal(calculation.GetAlgorithmDefinitionSignature("FAM", "VIC"), test.Run.CalculationAlgoSignature);
                foreach (FactGraph graph in new[] { early, reference, late, flat })
                {
                    Assert.NotNull(graph.Slope);
                    Assert.All(graph.FactAmplificationValue, v => Assert.NotNull(v.NormalizedFluorescence));
                    // The end point is the normalized fluorescence of the highest cycle, cycle 40.
                    Assert.Equal(graph.FactAmplificationValue.OrderBy(v => v.Cycle).Last().NormalizedFluorescence, graph.EndPointFluorescence);
                    // There is one derivative value for each melting reading, at the same
                    // temperatures in ascending order.
                    Assert.Equal(graph.FactMeltingValue.Select(v => v.Temperature).OrderBy(t => t), graph.FactMeltingFirstDerivativeValue.Select(d => d.Temperature));
                    Assert.All(graph.FactMeltingFirstDerivativeValue, d => Assert.Equal(test.MeltingSteps[0].ID, d.StepID));
                }
                foreach (FactGraph graph in new[] { early, reference, late })
                {
                    Assert.Equal("Positive", graph.CalculatedCall);
                    Assert.True(graph.Slope > 0.05);
                }
                // The Cq lies where the curve starts to rise, the same number of cycles before the
                // midpoint for curves of the same shape.
                Assert.InRange(early.QantificationCycle.Value, 12.0, 17.5);
                // Early and late have the same shape and midpoints 6 cycles apart (24 − 18), so
                // their Cq values differ by about 6. The reference is 10 cycles later but has a
                // different height, so its range is wider.
                Assert.InRange(late.QantificationCycle.Value - early.QantificationCycle.Value, 5.7, 6.3);
                Assert.InRange(reference.QantificationCycle.Value - early.QantificationCycle.Value, 9.0, 11.0);
                // At cycle 40 the raw early curve is 1000 + 0.5·40 + 900 / (1 + e^(−15.4)) ≈ 1920.
                // For the reference it is 1020 + 500 / (1 + e^(−8.4)) ≈ 1520.
                Assert.InRange(early.EndPointFluorescence.Value, 1900, 1950);
                Assert.InRange(reference.EndPointFluorescence.Value, 1500, 1550);
                // Each peak lies within half a degree, one grid step, of the tm given to Melting.
                Assert.InRange(PeakTemperature(early), 83.5, 84.5);
                Assert.InRange(PeakTemperature(reference), 77.5, 78.5);
                Assert.InRange(PeakTemperature(late), 80.5, 81.5);

                // The flat well stays at 1000 + 0.5·cycle, 1020 at cycle 40, and its melting curve
                // is a constant 500. So it has no Cq, a Negative call, a slope under 0.01 and
                // derivatives of zero to 6 decimals.
                Assert.Null(flat.QantificationCycle);
                Assert.Equal("Negative", flat.CalculatedCall);
                Assert.True(flat.Slope < 0.01);
                Assert.InRange(flat.EndPointFluorescence.Value, 1000, 1050);
                Assert.All(flat.FactMeltingFirstDerivativeValue, d => Assert.Equal(0.0, d.YValue.Value, 6));
            });
        }

        [Fact]
        public void RecalculationIsNeededUntilTheRunsCarryThePresentDefinition()
        {
            TestApplication.Run(root =>
            {
                ICalculationService calculation = root.Services.Get<ICalculationService>();
                TestExperiment test = new TestExperiment(root.Services.Get<IDefaultModelFactoryService>(), 1);
                // An experiment without graphs needs no calculation. Adding a graph makes one
                // needed, and calculating clears the need.
                Assert.False(calculation.NeedsRecalculation(test.Container));

                test.AddGraph(test.AddWell(1), test.Fam, TestExperiment.Amplification(20, 900), TestExperiment.Melting(84, 400));
                Assert.True(calculation.NeedsRecalculation(test.Container));

                calculation.PerformCalculations(test.Container, false);
                Assert.False(calculation.NeedsRecalculation(test.Container));

                // Any stored signature other than the present definition's makes the experiment
                // need recalculation again.
                test.Run.CalculationAlgoSignature = "signature of an earlier definition";
                Assert.True(calculation.NeedsRecalculation(test.Container));
            });
        }

        [Fact]
        public void MeltingStepsAreResolvedBeforeTheFirstDerivatives()
        {
            TestApplication.Run(root =>
            {
                // Two melting programmes, each with its own continuous-acquisition step.
                TestExperiment test = new TestExperiment(root.Services.Get<IDefaultModelFactoryService>(), 2);
                // Two melting curves recorded one after the other, without their steps.
                FactGraph graph = test.AddGraph(test.AddWell(1), test.Fam, TestExperiment.Amplification(20, 900),
                    TestExperiment.Melting(84, 400).Concat(TestExperiment.Melting(80, 300)));
                // The 122 readings are appended without steps, so the experiment starts with its
                // melting steps unassigned.
                Assert.False(test.Experiment.HasMeltingStepsAssigned);

                root.Services.Get<ICalculationService>().PerformCalculations(test.Container, true);

                FactMeltingValue[] values = graph.FactMeltingValue.ToArray();
                // Readings are assigned to steps in recorded order: the first 61 to the first
                // melting step, the next 61 to the second.
                Assert.All(values.Take(61), v => Assert.Equal(test.MeltingSteps[0].ID, v.StepID));
                Assert.All(values.Skip(61), v => Assert.Equal(test.MeltingSteps[1].ID, v.StepID));
                FactMeltingFirstDerivativeValue[] derivatives = graph.FactMeltingFirstDerivativeValue.ToArray();
                // Derivatives are computed per step, 61 each. Each peak lands at its own curve's
                // tm, 84 and 80, to one decimal.
                Assert.Equal(61, derivatives.Count(d => d.StepID == test.MeltingSteps[0].ID));
                Assert.Equal(61, derivatives.Count(d => d.StepID == test.MeltingSteps[1].ID));
                Assert.Equal(84.0, derivatives.Where(d => d.StepID == test.MeltingSteps[0].ID).OrderByDescending(d => d.YValue).First().Temperature.Value, 1);
                Assert.Equal(80.0, derivatives.Where(d => d.StepID == test.MeltingSteps[1].ID).OrderByDescending(d => d.YValue).First().Temperature.Value, 1);
            });
        }

        [Fact]
        public void EveryDyeOfTheExperimentGetsTheThresholdOfItsChannel()
        {
            TestApplication.Run(root =>
            {
                TestExperiment test = new TestExperiment(root.Services.Get<IDefaultModelFactoryService>(), 1);
                // An experiment work item holding the container in its state under the domain
                // model key lets its controller read the experiment's dyes.
                ControlledWorkItem<ExperimentWorkItemController> experimentWorkItem = new ControlledWorkItem<ExperimentWorkItemController>();
                root.WorkItems.Add(experimentWorkItem, Guid.NewGuid().ToString());
                experimentWorkItem.State[InfrastructureConstants.ExperimentDomainModelKey] = test.Container;

                var thresholds = experimentWorkItem.Controller.GetDyeThresholds("FAM", "VIC");

                // The keys are exactly the dye categories of the model, one threshold for each,
                // whatever dyes were asked for.
                Assert.Equal(test.Container.AvailableCategories.Where(c => c.QualifierKey == (int)CategoryQualifier.Dye).Select(c => c.Name).OrderBy(n => n), thresholds.Keys.OrderBy(n => n));
                // The shipped definition: Ct method 2 with the threshold 0.05 for all curves.
                Assert.All(thresholds.Values, t => Assert.Equal(0.05, t));
            });
        }

        [Fact]
        public void AnAlteredAlgorithmDefinitionIsRefused()
        {
            TestApplication.Run(root =>
            {
                XmlDocument altered = new XmlDocument();
                altered.Load(Path.Combine(AlgorithmFolder, "Kinetic.adf"));
                // One parameter of the loaded definition is changed in memory. The package detects
                // that the definition no longer matches its hash and throws instead of
                // calculating.
                altered.SelectSingleNode("//condition/algorithm/parameters/param[@id='6']").InnerText = "2;0.5";
                // One amplification curve with X as the cycle number, 1 to 40.
                GraphInput[] curves = { new GraphInput { ChannelId = 1, PositionId = "1", Fluoerscences = TestExperiment.Amplification(20, 900).Select((y, i) => new DoublePoint { X = i + 1, Y = y }).ToArray() } };

                Assert.Throws<AlgorithmDefinitionHashMismatchException>(
                    () => root.Services.Get<ICalculationPackageService>().Calculate(curves, altered.DocumentElement, AlgorithmFolder));
            });
        }
    }
}
