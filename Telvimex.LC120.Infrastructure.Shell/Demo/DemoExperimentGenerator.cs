// Generator of the demo experiments that ship with the program ("Demo Experiments" folder).
// Run by make-demo-experiments.sh; the shell tests compile it too and check its output.
// Deterministic: the same files (models) come out on every run.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Interface.Constants;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Infrastructure.Library.Services;

namespace Telvimex.LC120.Infrastructure.Shell.Demo
{
    /// <summary>
    /// Builds demo experiments from the default model: two dyes (FAM and VIC), a melting
    /// programme after the amplification, a full 96-well plate and raw data from a small model:
    /// amplification curves are logistic with the Cq of the well's quantity (100 % efficiency),
    /// melting curves fall around the target's Tm; a little noise from a fixed-seed generator.
    /// </summary>
    public static class DemoExperimentGenerator
    {
        public const string QuantificationDemo = "Demo Quantification and Melting.lc96p";

        public const string GenotypingDemo = "Demo Genotyping.lc96p";

        public const string QuantificationTemplate = "Quantification with standards.lc96u";

        private const int Cycles = 45;

        /// <summary>
        /// Writes both demo experiments, calculated as on opening them, into the demo folder, the
        /// template into the templates folder.
        /// </summary>
        public static void WriteAll(IDefaultModelFactoryService factory, ILc96FileHandlerService fileHandler, ICalculationService calculationService, string demoFolder, string templatesFolder)
        {
            Directory.CreateDirectory(demoFolder);
            DomainModelContainer quantification = CreateQuantification(factory);
            calculationService.PerformCalculations(quantification, false);
            fileHandler.SaveFile(Path.Combine(demoFolder, QuantificationDemo), quantification);
            DomainModelContainer genotyping = CreateGenotyping(factory);
            calculationService.PerformCalculations(genotyping, false);
            fileHandler.SaveFile(Path.Combine(demoFolder, GenotypingDemo), genotyping);
            Directory.CreateDirectory(templatesFolder);
            fileHandler.SaveFile(Path.Combine(templatesFolder, QuantificationTemplate), CreateQuantificationTemplate(factory));
        }

        /// <summary>The quantification plate and programmes without a run: a template.</summary>
        public static DomainModelContainer CreateQuantificationTemplate(IDefaultModelFactoryService factory)
        {
            DomainModelContainer container = CreateQuantification(factory);
            DimRun run = container.Experiment.DimRun.First();
            run.RunDate = null;
            run.RunEndDate = null;
            run.Instrument = null;
            foreach (FactGraph graph in run.FactGraph)
            {
                graph.FactAmplificationValue.Clear();
                graph.FactMeltingValue.Clear();
            }
            foreach (FactRealIntegrationTime integrationTime in container.Experiment.FactDetectionFormat.SelectMany(f => f.FactRealIntegrationTime).ToArray())
            {
                integrationTime.ThermalProgram = null;
                integrationTime.FactDetectionFormat = null;
            }
            return container;
        }

        /// <summary>
        /// Gene A (FAM) with a standard series 10^7..10^1 copies in triplicates, unknowns and
        /// no-template controls; Gene B (VIC), the reference gene, at a constant quantity in the
        /// unknowns and with the same standard series.
        /// </summary>
        public static DomainModelContainer CreateQuantification(IDefaultModelFactoryService factory)
        {
            Noise noise = new Noise(7);
            DemoPlate plate = new DemoPlate(factory, "Gene A", 84.5, "Gene B", 80.0);
            for (int position = 1; position <= 96; position++)
            {
                int index = position - 1;
                if (index < 21)
                {
                    double quantity = Math.Pow(10, 7 - index / 3);
                    plate.AddSample(position, "Std " + quantity.ToString("0E+0", CultureInfo.InvariantCulture), SampleType.Standard, quantity, quantity, 20000, 5000, quantity, noise);
                }
                else if (index >= 93)
                {
                    plate.AddSample(position, "NTC", SampleType.NegativeControl, null, 0, 0, 0, null, noise);
                }
                else
                {
                    double quantity = Math.Pow(10, 2 + 4.5 * ((index * 37) % 72) / 72.0);
                    plate.AddSample(position, "Unknown " + (index - 20).ToString(CultureInfo.InvariantCulture), SampleType.Unknown, null, quantity, 20000, 5000, null, noise);
                }
            }
            return plate.Container;
        }

        /// <summary>
        /// One SNP assay (target "SNP 1") with the allele 1 probe on FAM and the allele 2 probe on
        /// VIC: homozygous 1, heterozygous and homozygous 2
        /// samples (end points in three clusters), no-template controls; the melting curves of the
        /// two alleles differ by their Tm.
        /// </summary>
        public static DomainModelContainer CreateGenotyping(IDefaultModelFactoryService factory)
        {
            Noise noise = new Noise(11);
            DemoPlate plate = new DemoPlate(factory, "SNP 1", 82.0, "SNP 1", 79.5);
            for (int position = 1; position <= 96; position++)
            {
                int index = position - 1;
                if (index >= 92)
                {
                    plate.AddSample(position, "NTC", SampleType.NegativeControl, null, 0, 0, 0, null, noise);
                    continue;
                }
                int genotype = (index * 7) % 3;
                double quantity = Math.Pow(10, 4 + (index % 5) * 0.2);
                double allele1 = genotype == 2 ? 0 : genotype == 1 ? 10000 : 20000;
                double allele2 = genotype == 0 ? 0 : genotype == 1 ? 10000 : 20000;
                plate.AddSample(position, "Sample " + (index + 1).ToString(CultureInfo.InvariantCulture), SampleType.Unknown, null, quantity, allele1, allele2, null, noise);
            }
            return plate.Container;
        }

        /// <summary>The default model with the demo's dyes, targets and programmes.</summary>
        private sealed class DemoPlate
        {
            private readonly DimCategory[] categories;
            private readonly DimExperiment experiment;
            private readonly DimRun run;
            private readonly DimGene first;
            private readonly DimGene second;
            private readonly double firstTm;
            private readonly double secondTm;
            private readonly Step meltingStep;

            public DemoPlate(IDefaultModelFactoryService factory, string firstTarget, double firstTm, string secondTarget, double secondTm)
            {
                this.Container = factory.CreateDefaultModel();
                this.categories = this.Container.AvailableCategories.ToArray();
                this.experiment = this.Container.Experiment;
                this.run = this.experiment.DimRun.First();
                DateTime made = new DateTime(2014, 5, 12, 10, 0, 0, DateTimeKind.Local);
                this.experiment.DimProject.DateMade = made;
                this.run.RunDate = made.AddHours(1);
                this.run.RunEndDate = made.AddHours(2.5);
                this.run.Instrument = "Demo instrument";

                FactDetectionFormat vic = factory.CreateDefaultDetectionFormat(this.categories);
                vic.DimCategory = this.Dye("VIC");
                this.experiment.FactDetectionFormat.Add(vic);

                // Melting after the amplification, before the cooling.
                ThermalProfile profile = this.run.ThermalProfile;
                Step cooling = profile.Step.OrderBy(s => s.Number).Last();
                ThermalProgram coolingProgram = cooling.ThermalProgram;
                cooling.ThermalProfile = null;
                coolingProgram.Step.Remove(cooling);
                DefaultModelFactoryService.AddProgram(profile, this.categories, "Melting", 1, new[]
                {
                    DefaultModelFactoryService.NewStep(this.categories, 95, 10, 4.4, AcquisitionMode.None),
                    DefaultModelFactoryService.NewStep(this.categories, 65, 60, 2.2, AcquisitionMode.None),
                    DefaultModelFactoryService.NewStep(this.categories, 97, 1, 0.1, AcquisitionMode.Continuous),
                });
                this.meltingStep = profile.Step.Single(s => s.DataAcquisitionFromCategory == AcquisitionMode.Continuous.ToString());
                DefaultModelFactoryService.AddProgram(profile, this.categories, "Cooling", 1, new[] { DefaultModelFactoryService.NewStep(this.categories, 37, 30, 2.2, AcquisitionMode.None) });

                // The exposure the instrument used for each dye in the amplification.
                ThermalProgram amplification = profile.Step.Select(s => s.ThermalProgram).First(p => p.Name == "Amplification");
                double exposure = 250.4;
                foreach (FactDetectionFormat format in this.experiment.FactDetectionFormat)
                {
                    format.FactRealIntegrationTime.Add(new FactRealIntegrationTime { ExposureTime = exposure, ThermalProgram = amplification });
                    exposure += 100;
                }

                this.first = this.Gene(firstTarget, "FAM");
                this.second = this.Gene(secondTarget, "VIC");
                this.firstTm = firstTm;
                this.secondTm = secondTm;
            }

            public DomainModelContainer Container { get; private set; }

            /// <summary>
            /// One well: a reaction of the sample type with one graph per dye; plateau heights
            /// of 0 give flat curves (no product).
            /// </summary>
            public void AddSample(int position, string name, SampleType type, double? standardQuantity, double quantity, double firstPlateau, double secondPlateau, double? secondStandardQuantity, Noise noise)
            {
                string positionName = position.ToString(CultureInfo.InvariantCulture);
                DimReaction reaction = new DimReaction
                {
                    SampleDescription = name,
                    DimCategory = this.categories.First(c => c.QualifierKey == (int)CategoryQualifier.SampleType && c.BusinessKey == (int)type),
                    DimPosition = new DimPosition { Name = positionName },
                    DimPlate = this.experiment.DimPlate,
                    DimCondition = new DimCondition { Name = string.Empty },
                };
                this.experiment.DimReaction.Add(reaction);
                this.AddGraph(reaction, this.first, standardQuantity, quantity, firstPlateau, this.firstTm, noise);
                this.AddGraph(reaction, this.second, secondStandardQuantity, secondStandardQuantity ?? (quantity > 0 ? 1e5 : 0), secondPlateau, this.secondTm, noise);
            }

            private void AddGraph(DimReaction reaction, DimGene gene, double? standardQuantity, double quantity, double plateau, double tm, Noise noise)
            {
                string color = DefaultColorProvider.GetDefaultColorForPosition(reaction.DimPosition.Name).ToArgb().ToString(CultureInfo.InvariantCulture);
                FactGraph graph = new FactGraph
                {
                    DimReaction = reaction,
                    DimRun = this.run,
                    DimGene = gene,
                    GeneConcentration = standardQuantity,
                    Color = color,
                    TemplateColor = color,
                };
                double cq = quantity > 0 ? 40.0 - Math.Log10(quantity) / Math.Log10(2.0) : double.NaN;
                for (int cycle = 1; cycle <= Cycles; cycle++)
                {
                    double signal = quantity > 0 && plateau > 0 ? plateau / (1 + Math.Exp(-(cycle - cq - 2.0) / 1.6)) : 0;
                    graph.FactAmplificationValue.Add(new FactAmplificationValue
                    {
                        Cycle = cycle,
                        Time = 700 + 40 * cycle,
                        Temperature = 72,
                        Fluorescence = Math.Round(1000 + 2 * cycle + signal + noise.Next(15), 2),
                    });
                }
                double product = quantity > 0 && plateau > 0 ? plateau / 2 : 0;
                int reading = 0;
                for (double temperature = 65; temperature <= 95.01; temperature += 0.5)
                {
                    double melted = 1 / (1 + Math.Exp(-(temperature - tm) / 0.6));
                    graph.FactMeltingValue.Add(new FactMeltingValue
                    {
                        Temperature = temperature,
                        Time = 2700 + 6 * reading++,
                        Fluorescence = Math.Round(800 + product * (1 - melted) * (1 - (temperature - 65) / 100) + noise.Next(5), 2),
                        StepID = this.meltingStep.ID,
                    });
                }
            }

            private DimCategory Dye(string name)
            {
                return this.categories.First(c => c.QualifierKey == (int)CategoryQualifier.Dye && c.Name == name);
            }

            private DimGene Gene(string target, string dye)
            {
                DimGene gene = new DimGene { TargetId = target, IsDefined = true, DimCategory = this.Dye(dye) };
                this.experiment.DimProject.DimGene.Add(gene);
                return gene;
            }
        }

        /// <summary>Deterministic noise (a linear congruential generator), symmetric around 0.</summary>
        private sealed class Noise
        {
            private uint state;

            public Noise(uint seed)
            {
                this.state = seed;
            }

            public double Next(double amplitude)
            {
                this.state = unchecked(this.state * 1664525u + 1013904223u);
                return ((this.state >> 8) / (double)(1 << 24) - 0.5) * 2 * amplitude;
            }
        }
    }
}
