/*
 * Assembles the starting data of a new experiment from fixed tables and the global configuration.
 * CreateDefaultModel first builds the category list. It then links study, project, experiment,
 * plate and run, and adds the default programmes and detection format. The steps and the dye look
 * their categories up in that same list, so the categories must exist before any step is made. The
 * static helpers AddProgram, NewStep and AcquisitionCategory work on any profile and category
 * list. NewStep leaves a step unnumbered and unlinked until AddProgram gives it its number,
 * profile and programme.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using Microsoft.Practices.CompositeUI;
using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.Constants;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Infrastructure.Library.Properties;

namespace Telvimex.LC120.Infrastructure.Library.Services
{
    /// <summary>
    /// Builds what a new experiment starts with: the categories of the program (sample types,
    /// dyes with their channel and wave lengths, acquisition modes, run event categories), a
    /// plate of the configured size, one run with the default programme (pre-incubation,
    /// 45 cycles of amplification, cooling) and the default detection format (FAM).
    /// Acquisition modes and step types are named as the parts compare them (the enum names).
    /// </summary>
    public class DefaultModelFactoryService : IDefaultModelFactoryService
    {
        /// <summary>Dye of the default detection format.</summary>
        public const string DefaultDyeName = "FAM";

        /// <summary>Dyes: name, channel, wave lengths (excitation-emission), colour.</summary>
        private static readonly object[][] Dyes =
        {
            new object[] { "FAM", "1", "465-510", Color.Green },
            new object[] { "SYBR Green I", "1", "465-510", Color.LimeGreen },
            new object[] { "ResoLight", "1", "465-510", Color.SeaGreen },
            new object[] { "VIC", "2", "533-580", Color.Goldenrod },
            new object[] { "HEX", "2", "533-580", Color.Gold },
            new object[] { "Texas Red", "3", "533-610", Color.OrangeRed },
            new object[] { "Cy5", "4", "618-660", Color.DarkRed },
            new object[] { "HRM Run Calibrator", "4", "618-660", Color.Maroon },
        };

        /// <summary>Colours of the sample types, by their BusinessKey (the SampleType value).</summary>
        private static readonly Color[] SampleTypeColors = { Color.Gray, Color.RoyalBlue, Color.Red, Color.Green, Color.Orange, Color.White };

        /// <summary>
        /// Read only in CreateDefaultModel, for the plate size and the default sample volume.
        /// </summary>
        private readonly IGlobalConfigurationService globalConfigurationService;

        public DefaultModelFactoryService([ServiceDependency] IGlobalConfigurationService globalConfigurationService)
        {
            this.globalConfigurationService = globalConfigurationService;
        }

        /// <summary>
        /// Makes 19 new categories in a fixed order: six sample types, the eight rows of Dyes,
        /// three acquisition modes and two run event categories. Each call makes new instances, so
        /// categories from two calls are never the same objects.
        /// </summary>
        public IEnumerable<DimCategory> CreateDefaultCategories()
        {
            List<DimCategory> categories = new List<DimCategory>();
            // One timestamp for the whole list, so every category gets equal creation and edit
            // dates.
            DateTime now = DateTime.Now;
            foreach (SampleType sampleType in new[] { SampleType.Unknown, SampleType.Standard, SampleType.PositiveControl, SampleType.NegativeControl, SampleType.NonReverseTranscription, SampleType.NoTargetPresent })
            {
                // The sample type's number is both the BusinessKey and the index into
                // SampleTypeColors, so each listed value must lie in 0 to 5; a larger one throws
                // IndexOutOfRangeException.
                categories.Add(NewCategory(CategoryQualifier.SampleType, (int)sampleType, sampleType.GetDescription(), null, null, SampleTypeColors[(int)sampleType], now));
            }
            for (int i = 0; i < Dyes.Length; i++)
            {
                // A dye's BusinessKey is its row in Dyes (FAM 0, Cy5 6), so reordering the table
                // changes the keys. The channel lands in Qualifier and the wave lengths in
                // Description.
                categories.Add(NewCategory(CategoryQualifier.Dye, i, (string)Dyes[i][0], (string)Dyes[i][1], (string)Dyes[i][2], (Color)Dyes[i][3], now));
            }
            foreach (AcquisitionMode mode in new[] { AcquisitionMode.None, AcquisitionMode.Single, AcquisitionMode.Continuous })
            {
                // The name is the enum member's text, which AcquisitionCategory matches later; the
                // BusinessKey is the member's number.
                categories.Add(NewCategory(CategoryQualifier.AcquisitionMode, (int)mode, mode.ToString(), null, null, Color.Black, now));
            }
            foreach (RunEventCategory runEvent in new[] { RunEventCategory.TransferError, RunEventCategory.Saturation })
            {
                categories.Add(NewCategory(CategoryQualifier.RunEventCategory, (int)runEvent, runEvent.ToString(), null, null, Color.Black, now));
            }
            return categories;
        }

        /// <summary>The default dye with its quantification and melting factors and integration time.</summary>
        public FactDetectionFormat CreateDefaultDetectionFormat(IEnumerable<DimCategory> availableCategories)
        {
            if (availableCategories == null)
            {
                throw new ArgumentNullException("availableCategories");
            }
            // First throws InvalidOperationException when the list holds no dye category named
            // FAM.
            return new FactDetectionFormat
            {
                DimCategory = availableCategories.First(c => c.QualifierKey == (int)CategoryQualifier.Dye && c.Name == DefaultDyeName),
                QuantFactor = 10,
                MeltFactor = 1,
                IntegrationTime = 1,
                IsDynamicIntegrationTime = true,
            };
        }

        public DimPlate CreateDefaultPlate()
        {
            // Only the dates are set; the row and column counts are kept on the run.
            return new DimPlate { CreationDate = DateTime.Now, LastEditDate = DateTime.Now };
        }

        public DomainModelContainer CreateDefaultModel()
        {
            // Made first because NewStep, AddProgram and CreateDefaultDetectionFormat look up
            // these instances, and the returned container holds this same array.
            DimCategory[] categories = this.CreateDefaultCategories().ToArray();
            GlobalConfigurationContainer configuration = this.globalConfigurationService.GetGlobalConfiguration();
            DateTime now = DateTime.Now;

            // The model's objects share this timestamp, except the categories, the plate, the
            // steps and the programmes, which read the clock themselves.
            DimStudy study = new DimStudy { CreationDate = now, LastEditDate = now };
            // ProjectId and, below, ExperimentId are fresh GUID strings, so two default models
            // never share them.
            DimProject project = new DimProject
            {
                ProjectId = Guid.NewGuid().ToString(),
                Publisher = Settings.Default.Publisher,
                CreationDate = now,
                LastEditDate = now,
            };
            study.DimProject.Add(project);
            DimExperiment experiment = new DimExperiment
            {
                ExperimentId = Guid.NewGuid().ToString(),
                SampleVolume = (double)configuration.RunEditorConstraintConfiguration.DefaultSampleVolume,
                CreationDate = now,
                LastEditDate = now,
                DimPlate = this.CreateDefaultPlate(),
            };
            project.DimExperiment.Add(experiment);
            // Rows come from the configured plate height and columns from its width.
            DimRun run = new DimRun
            {
                PlateRowsCount = configuration.PlateSize.Height,
                PlateColumnsCount = configuration.PlateSize.Width,
                ShowMeasurementEventsWarning = true,
                CreationDate = now,
                ThermalProfile = new ThermalProfile { Name = "Default", CreationDate = now, LastEditDate = now },
            };
            experiment.DimRun.Add(run);
            // Programmes go in order because AddProgram numbers on from the steps already in the
            // profile's Step collection. With each step reaching that collection through its
            // ThermalProfile link, preincubation gets step 1. Amplification gets steps 2 to 4 and
            // a Goto step 5 back to 2 with Repeat 44, and cooling gets step 6. The programme ids
            // run 1, 2, 3.
            AddProgram(run.ThermalProfile, categories, "Preincubation", 1, new[] { NewStep(categories, 95, 600, 4.4, AcquisitionMode.None) });
            AddProgram(run.ThermalProfile, categories, "Amplification", 45, new[]
            {
                NewStep(categories, 95, 10, 4.4, AcquisitionMode.None),
                NewStep(categories, 60, 10, 2.2, AcquisitionMode.None),
                NewStep(categories, 72, 10, 4.4, AcquisitionMode.Single),
            });
            AddProgram(run.ThermalProfile, categories, "Cooling", 1, new[] { NewStep(categories, 37, 30, 2.2, AcquisitionMode.None) });
            // The detection format takes its FAM category from the same array the steps use.
            experiment.FactDetectionFormat.Add(this.CreateDefaultDetectionFormat(categories));

            return new DomainModelContainer(categories) { DimStudy = study };
        }

        /// <summary>
        /// Adds a programme to the profile: its steps numbered on from the profile's last step
        /// and, for more than one cycle, a closing Goto step back to its first step.
        /// </summary>
        public static ThermalProgram AddProgram(ThermalProfile profile, IEnumerable<DimCategory> categories, string name, int cycles, IEnumerable<Step> steps)
        {
            // A null Number counts as 0 and DefaultIfEmpty turns an empty profile into 0, so the
            // first step of an empty profile is numbered 1.
            int number = profile.Step.Select(s => s.Number ?? 0).DefaultIfEmpty(0).Max() + 1;
            // The programme id is one more than the number of distinct programmes the profile's
            // steps already belong to, written in invariant culture: "3" after two programmes.
            int programNumber = profile.Step.Select(s => s.ThermalProgram).Where(p => p != null).Distinct().Count() + 1;
            ThermalProgram program = new ThermalProgram
            {
                Name = name,
                ThermalProgramId = programNumber.ToString(CultureInfo.InvariantCulture),
                CreationDate = DateTime.Now,
            };
            // The first step's number is kept as the target of the Goto step.
            int first = number;
            foreach (Step step in steps)
            {
                // Each step is renumbered, whatever number it had, and linked to this profile and
                // programme.
                step.Number = number++;
                step.ThermalProfile = profile;
                program.Step.Add(step);
            }
            // One cycle, or zero or a negative count, adds no jump back. For n cycles the Goto
            // repeats n - 1 times, the first pass not counted.
            if (cycles > 1)
            {
                // The Goto takes the next free number and the None acquisition category, so
                // categories must hold that mode.
                program.Step.Add(new Step
                {
                    Number = number,
                    Type = StepType.Goto.ToString(),
                    GotoCycleNumber = first,
                    Repeat = cycles - 1,
                    ThermalProfile = profile,
                    DimCategory = AcquisitionCategory(categories, AcquisitionMode.None),
                    TouchDown = null,
                });
            }
            return program;
        }

        /// <summary>A temperature step (numbered by AddProgram).</summary>
        public static Step NewStep(IEnumerable<DimCategory> categories, double temperature, double duration, double ramp, AcquisitionMode acquisition)
        {
            // Number, profile and programme stay unset until AddProgram; the acquisition lookup
            // throws if categories lacks the mode.
            return new Step
            {
                Type = StepType.Standard.ToString(),
                DimCategory = AcquisitionCategory(categories, acquisition),
                Temperature = temperature,
                Duration = duration,
                Ramp = ramp,
                CreationDate = DateTime.Now,
                TouchDown = null,
            };
        }

        /// <summary>The category of an acquisition mode (named as the enum value prints).</summary>
        public static DimCategory AcquisitionCategory(IEnumerable<DimCategory> categories, AcquisitionMode mode)
        {
            // First throws InvalidOperationException when no acquisition mode category carries
            // that name.
            return categories.First(c => c.QualifierKey == (int)CategoryQualifier.AcquisitionMode && c.Name == mode.ToString());
        }

        /// <summary>
        /// Shared by all category kinds: the channel goes to Qualifier, the description argument to
        /// Description, and the colour is stored as the text ColorToStringConverter makes.
        /// </summary>
        private static DimCategory NewCategory(CategoryQualifier qualifier, int businessKey, string name, string channel, string description, Color color, DateTime now)
        {
            return new DimCategory
            {
                QualifierKey = (int)qualifier,
                BusinessKey = businessKey,
                Name = name,
                Qualifier = channel,
                Description = description,
                Color = ColorToStringConverter.Convert(color),
                CreationDate = now,
                LastEditDate = now,
            };
        }
    }
}
