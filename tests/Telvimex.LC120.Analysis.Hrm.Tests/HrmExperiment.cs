/*
 * Turns the default model into a high-resolution-melting experiment with synthetic data. It sets
 * the detection dye and moves the final cooling step behind a new melting program with a
 * continuous-acquisition step. It then adds one target and 96 reactions, each with 45
 * amplification cycles and a melt curve tagged with that step's ID. A single noise state is
 * threaded through every well in position order, so the same arguments always produce the same
 * data.
 */
using System;
using System.Globalization;
using System.Linq;
using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Interface.Constants;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Infrastructure.Library.Services;

namespace Telvimex.LC120.Analysis.Hrm.Tests
{
    /// <summary>
    /// An HRM experiment built from the program's default model: one target ("SNP") measured with
    /// the HRM dye ResoLight on a 96-well plate, amplified and melted from 70 to 90 °C in steps of
    /// 0.2 °C (or the step given). Wells A1..H10 hold two genotypes of that target, told apart only
    /// by their melting temperature (columns of odd number: genotype 1 melting at 80.0 °C, even:
    /// genotype 2 at 81.5 °C); the wells of columns 11 and 12 are no-template controls (no product,
    /// flat curves).
    /// </summary>
    internal static class HrmExperiment
    {
        public const string Gene = "SNP";
        public const double Genotype1Tm = 80.0;
        public const double Genotype2Tm = 81.5;

        /// <summary>
        /// The dye must name a Dye category of the model; step sets the spacing of the melt points.
        /// </summary>
        public static DomainModelContainer Create(IDefaultModelFactoryService factory, string dye = "ResoLight", double step = 0.2)
        {
            DomainModelContainer container = factory.CreateDefaultModel();
            DimCategory[] categories = container.AvailableCategories.ToArray();
            DimExperiment experiment = container.Experiment;
            DimRun run = experiment.DimRun.First();
            // First throws if no Dye category has the given name.
            Func<string, DimCategory> dyeCategory = name => categories.First(c => c.QualifierKey == (int)CategoryQualifier.Dye && c.Name == name);
            // Single requires the default model to have exactly one detection format.
            experiment.FactDetectionFormat.Single().DimCategory = dyeCategory(dye);

            // Melting after the amplification, before the cooling.
            ThermalProfile profile = run.ThermalProfile;
            // The step with the highest number is taken as the cooling step. It is detached from
            // the profile and from its program, and a new Cooling program is added again after the
            // melting.
            Step cooling = profile.Step.OrderBy(s => s.Number).Last();
            ThermalProgram coolingProgram = cooling.ThermalProgram;
            cooling.ThermalProfile = null;
            coolingProgram.Step.Remove(cooling);
            DefaultModelFactoryService.AddProgram(profile, categories, "High Resolution Melting", 1, new[]
            {
                DefaultModelFactoryService.NewStep(categories, 95, 60, 4.4, AcquisitionMode.None),
                DefaultModelFactoryService.NewStep(categories, 40, 60, 2.2, AcquisitionMode.None),
                DefaultModelFactoryService.NewStep(categories, 65, 1, 1.0, AcquisitionMode.None),
                DefaultModelFactoryService.NewStep(categories, 95, 1, 0.02, AcquisitionMode.Continuous),
            });
            // The last HRM step is the only continuous acquisition step, and its ID tags every
            // melting value; Single throws if the default model already has another one.
            Step melting = profile.Step.Single(s => s.DataAcquisitionFromCategory == AcquisitionMode.Continuous.ToString());
            DefaultModelFactoryService.AddProgram(profile, categories, "Cooling", 1, new[] { DefaultModelFactoryService.NewStep(categories, 37, 30, 2.2, AcquisitionMode.None) });

            DimGene gene = new DimGene { TargetId = Gene, IsDefined = true, DimCategory = dyeCategory(dye) };
            experiment.DimProject.DimGene.Add(gene);

            // The noise state starts at 17 and advances across all wells in order, so every well
            // gets different but repeatable noise.
            uint noise = 17;
            for (int position = 1; position <= 96; position++)
            {
                // Positions run across the rows: position 13 is column 1 and position 24 is column
                // 12.
                int column = (position - 1) % 12 + 1;
                bool control = column > 10;
                double tm = column % 2 == 1 ? Genotype1Tm : Genotype2Tm;
                DimReaction reaction = new DimReaction
                {
                    SampleDescription = control ? "NTC" : "Sample " + position.ToString(CultureInfo.InvariantCulture),
                    DimCategory = categories.First(c => c.QualifierKey == (int)CategoryQualifier.SampleType && c.BusinessKey == (int)(control ? SampleType.NegativeControl : SampleType.Unknown)),
                    DimPosition = new DimPosition { Name = position.ToString(CultureInfo.InvariantCulture) },
                    DimPlate = experiment.DimPlate,
                    DimCondition = new DimCondition { Name = string.Empty },
                };
                experiment.DimReaction.Add(reaction);

                string color = DefaultColorProvider.GetDefaultColorForPosition(reaction.DimPosition.Name).ToArgb().ToString(CultureInfo.InvariantCulture);
                FactGraph graph = new FactGraph { DimReaction = reaction, DimRun = run, DimGene = gene, Color = color, TemplateColor = color };
                // The product varies slightly by position, for example position 5 gives 8000 +
                // 40·5 = 8200, and no-template controls get 0.
                double product = control ? 0 : 8000 + 40 * (position % 7);
                for (int cycle = 1; cycle <= 45; cycle++)
                {
                    // Logistic amplification with its midpoint at cycle 24, rising from a baseline
                    // of about 1000 + 2·cycle to about 2·product above it.
                    double signal = product > 0 ? 2 * product / (1 + Math.Exp(-(cycle - 24.0) / 1.6)) : 0;
                    graph.FactAmplificationValue.Add(new FactAmplificationValue { Cycle = cycle, Temperature = 72, Fluorescence = Math.Round(1000 + 2 * cycle + signal + Noise(ref noise, 10), 2) });
                }
                // Math.Round turns 20 / step into a whole point count; for step 0.2 that is 100,
                // giving 101 points from 70 to 90 °C.
                for (int point = 0; point <= Math.Round(20 / step); point++)
                {
                    double temperature = 70 + step * point;
                    // Melted fraction, a logistic curve that is 0.5 at the genotype's Tm and has a
                    // width of 0.35 °C.
                    double melted = 1 / (1 + Math.Exp(-(temperature - tm) / 0.35));
                    // Fluorescence is the unmelted product on a background declining by 1/60 of
                    // the product per °C, plus 600 and noise of ±3.
                    graph.FactMeltingValue.Add(new FactMeltingValue
                    {
                        Temperature = temperature,
                        Fluorescence = Math.Round(600 + product * (1 - melted) * (1 - (temperature - 70) / 60) + Noise(ref noise, 3), 2),
                        StepID = melting.ID,
                    });
                }
            }
            return container;
        }

        /// <summary>Deterministic noise (a linear congruential generator), symmetric around 0.</summary>
        private static double Noise(ref uint state, double amplitude)
        {
            // Linear congruential step; unchecked lets the product wrap modulo 2^32.
            state = unchecked(state * 1664525u + 1013904223u);
            // The top 24 bits of the state are scaled to [0, 1), then shifted and stretched to
            // [-amplitude, amplitude).
            return ((state >> 8) / (double)(1 << 24) - 0.5) * 2 * amplitude;
        }
    }
}
