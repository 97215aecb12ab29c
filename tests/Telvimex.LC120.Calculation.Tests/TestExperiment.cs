/*
 * Builds an experiment as the program's default model does, then adds what the calculation tests
 * need. It adds a VIC detection format and one melting programme per requested melting step, and
 * exposes each programme's continuous-acquisition step. It also adds a target gene on FAM and a
 * reference gene on VIC. Tests then add wells with AddWell and attach graphs of synthetic raw
 * readings from Amplification and Melting with AddGraph. Melting readings are left without steps
 * until a test or the calculation assigns them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Telvimex.LC120.Infrastructure.Interface.Constants;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Infrastructure.Library.Services;

namespace Telvimex.LC120.Calculation.Tests
{
    /// <summary>
    /// An experiment as the program builds it (the default model) with melting programmes after
    /// the amplification and wells of raw data: amplification curves rising around a given cycle
    /// over a slowly drifting baseline (flat where no product forms), melting curves falling around
    /// a given melting temperature, recorded as they come from the instrument.
    /// </summary>
    internal sealed class TestExperiment
    {
        /// <summary>
        /// Every amplification curve has one reading per cycle, 1 to 40.
        /// </summary>
        public const int Cycles = 40;

        private readonly DimCategory[] categories;

        public TestExperiment(IDefaultModelFactoryService factory, int meltingSteps)
        {
            this.Container = factory.CreateDefaultModel();
            // The categories are taken once, so the dye, sample type and step lookups all use the
            // model's own category objects.
            this.categories = this.Container.AvailableCategories.ToArray();
            this.Run = this.Experiment.DimRun.Single();
            FactDetectionFormat vic = factory.CreateDefaultDetectionFormat(this.categories);
            vic.DimCategory = this.Dye("VIC");
            this.Experiment.FactDetectionFormat.Add(vic);
            // Each programme, named "Melting 1", "Melting 2" and so on, has three steps. Only the
            // last one acquires continuously, and MeltingSteps keeps exactly that step of each, in
            // order.
            this.MeltingSteps = Enumerable.Range(1, meltingSteps)
                .Select(i => DefaultModelFactoryService.AddProgram(this.Run.ThermalProfile, this.categories, "Melting " + i, 1, new[]
                {
                    DefaultModelFactoryService.NewStep(this.categories, 95, 10, 4.4, AcquisitionMode.None),
                    DefaultModelFactoryService.NewStep(this.categories, 65, 60, 2.2, AcquisitionMode.None),
                    DefaultModelFactoryService.NewStep(this.categories, 95, 1, 0.1, AcquisitionMode.Continuous),
                }).Step.Single(s => s.DataAcquisitionFromCategory == AcquisitionMode.Continuous.ToString()))
                .ToArray();
            this.Fam = this.Gene("Target", "FAM");
            this.Vic = this.Gene("Reference", "VIC");
        }

        public DomainModelContainer Container { get; private set; }

        public DimExperiment Experiment
        {
            get { return this.Container.Experiment; }
        }

        public DimRun Run { get; private set; }

        public Step[] MeltingSteps { get; private set; }

        public DimGene Fam { get; private set; }

        public DimGene Vic { get; private set; }

        /// <summary>Amplification rising around the midpoint cycle (none for null).</summary>
        public static double[] Amplification(double? midpoint, double height)
        {
            // The baseline is 1000 + 0.5·cycle, plus a logistic rise of the given height with
            // steepness 0.7. At the midpoint it adds half the height: midpoint 20 and height 900
            // give 1000 + 10 + 450 = 1460 at cycle 20.
            return Enumerable.Range(1, Cycles)
                .Select(x => 1000 + 0.5 * x + (midpoint.HasValue ? height / (1 + Math.Exp(-0.7 * (x - midpoint.Value))) : 0))
                .ToArray();
        }

        /// <summary>Melting curve 65-95 °C in 0.5 °C steps, falling by the product around tm.</summary>
        public static IEnumerable<Tuple<double, double>> Melting(double tm, double product)
        {
            // 61 temperatures from 65 to 95 °C. Fluorescence falls from about 500 + product to 500
            // around tm with width 0.6, and is 500 + product/2 at tm. With product 0 the curve is
            // a constant 500.
            return Enumerable.Range(0, 61)
                .Select(i => 65 + 0.5 * i)
                .Select(t => Tuple.Create(t, 500 + product * (1 - 1 / (1 + Math.Exp(-(t - tm) / 0.6)))));
        }

        public DimReaction AddWell(int position)
        {
            // Each well is an Unknown sample whose position name is the given number, on the
            // experiment's plate, with an empty condition.
            DimReaction reaction = new DimReaction
            {
                SampleDescription = "Sample " + position.ToString(CultureInfo.InvariantCulture),
                DimCategory = this.categories.First(c => c.QualifierKey == (int)CategoryQualifier.SampleType && c.BusinessKey == (int)SampleType.Unknown),
                DimPosition = new DimPosition { Name = position.ToString(CultureInfo.InvariantCulture) },
                DimPlate = this.Experiment.DimPlate,
                DimCondition = new DimCondition { Name = string.Empty },
            };
            this.Experiment.DimReaction.Add(reaction);
            return reaction;
        }

        /// <summary>A graph of the gene in the well with its readings; melting values keep no step.</summary>
        public FactGraph AddGraph(DimReaction reaction, DimGene gene, double[] amplification, IEnumerable<Tuple<double, double>> melting)
        {
            FactGraph graph = new FactGraph { DimReaction = reaction, DimRun = this.Run, DimGene = gene, Color = "0", TemplateColor = "0" };
            for (int i = 0; i < amplification.Length; i++)
            {
                // Cycles are numbered from 1, and every amplification reading is at 72 °C.
                graph.FactAmplificationValue.Add(new FactAmplificationValue { Cycle = i + 1, Temperature = 72, Fluorescence = amplification[i] });
            }
            foreach (Tuple<double, double> point in melting)
            {
                // No StepID is set here. Tests assign it themselves or leave it to the
                // calculation.
                graph.FactMeltingValue.Add(new FactMeltingValue { Temperature = point.Item1, Fluorescence = point.Item2 });
            }
            return graph;
        }

        private DimCategory Dye(string name)
        {
            // First throws if the default model has no dye category of that name.
            return this.categories.First(c => c.QualifierKey == (int)CategoryQualifier.Dye && c.Name == name);
        }

        private DimGene Gene(string target, string dye)
        {
            DimGene gene = new DimGene { TargetId = target, IsDefined = true, DimCategory = this.Dye(dye) };
            // The gene joins the experiment's project so the calculation and the thresholds can
            // find its dye.
            this.Experiment.DimProject.DimGene.Add(gene);
            return gene;
        }
    }
}
