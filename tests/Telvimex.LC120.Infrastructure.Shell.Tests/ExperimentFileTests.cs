/*
 * Tests of the file handler service, each run inside TestApplication with the registered services:
 * saving models, loading them back, and refusing broken files. Describe renders the user-visible
 * model as text, so two models compare as equal strings. Each instance works in its own temp
 * folder, which the constructor creates and Dispose removes after clearing read-only attributes.
 * Rewrite builds damaged copies by swapping experiment.xml inside a saved zip and either keeping
 * the old hash entry or computing a new one. MappingResolver stands in for the user when an RDML
 * file names an unknown dye.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using Ionic.Zip;
using Microsoft.Practices.CompositeUI;
using Telvimex.LC120.Infrastructure.Common;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.Constants;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Infrastructure.Interface.Exceptions;
using Telvimex.LC120.Infrastructure.Interface.FileConversion;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Infrastructure.Shell.Demo;
using Xunit;

namespace Telvimex.LC120.Infrastructure.Shell.Tests
{
    public class ExperimentFileTests : IDisposable
    {
        /// <summary>
        /// xUnit creates one instance per test, and the "N" Guid format gives 32 hex digits, so
        /// parallel tests never share a folder.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "lc120-files-" + Guid.NewGuid().ToString("N"));

        public ExperimentFileTests()
        {
            Directory.CreateDirectory(this.folder);
        }

        public void Dispose()
        {
            foreach (string file in Directory.GetFiles(this.folder))
            {
                // Two tests mark files read-only, and Directory.Delete refuses those, so every
                // attribute is reset before the folder is removed.
                File.SetAttributes(file, FileAttributes.Normal);
            }
            Directory.Delete(this.folder, true);
        }

        [Fact]
        public void SavedExperimentOpensAsEqualModel()
        {
            TestApplication.Run(root =>
            {
                IFileHandlerService files = root.Services.Get<IFileHandlerService>();
                DomainModelContainer saved = DemoExperimentGenerator.CreateQuantification(root.Services.Get<IDefaultModelFactoryService>());
                string experimentId = saved.Experiment.ExperimentId;
                // Adds module XML so the round trip also covers module data; the attribute is
                // written with single quotes here and compared later with double quotes.
                saved.WriteModuleData(experimentId, "Analysis", new ModuleData { GeneralData = Elements("<analysisData><instance name='Abs Quant' /></analysisData>"), CalculatedData = new XmlElement[0] });
                // Puts touch-down settings on the first step without a Repeat, so Describe's
                // touch-down part (0.5/55/3) must survive the save.
                saved.Experiment.DimRun.Single().ThermalProfile.Step.First(s => s.Repeat == null).TouchDown = new TouchDownProperties { TemperatureChange = 0.5, SecondaryTargetTemperature = 55, Delay = 3 };
                string path = Path.Combine(this.folder, "run 1.lc96p");

                files.SaveFile(path, saved);
                DomainModelContainer loaded = files.LoadFile(path, null, false);

                // A .lc96p file that can be written loads as a writable-file experiment; compare
                // the read-only case below.
                Assert.Equal(ExperimentOriginOption.FromWritableFile, loaded.ExperimentOrigin);
                Assert.Equal(Describe(saved), Describe(loaded));
                Assert.Equal(saved.AvailableCategories.Select(c => c.Name), loaded.AvailableCategories.Select(c => c.Name));
                ModuleData module = loaded.GetModuleData(experimentId, "Analysis");
                // The XML comes back as serialized text, with the single quotes turned into double
                // quotes.
                Assert.Equal("<analysisData><instance name=\"Abs Quant\" /></analysisData>", module.GeneralData.Single().OuterXml);
                Assert.Empty(module.CalculatedData);
                // The melting step is the one step whose acquisition is Continuous; Single fails
                // if a load produces none or several.
                Step melting = loaded.Experiment.DimRun.Single().ThermalProfile.Step.Single(s => s.DataAcquisitionFromCategory == AcquisitionMode.Continuous.ToString());
                // After loading, every melting value must point at that step's ID.
                Assert.All(loaded.Experiment.DimReaction.SelectMany(r => r.FactGraph).SelectMany(g => g.FactMeltingValue), v => Assert.Equal(melting.ID, v.StepID));
            });
        }

        [Fact]
        public void ReadOnlyFileOpensAsReadOnlyExperiment()
        {
            TestApplication.Run(root =>
            {
                IFileHandlerService files = root.Services.Get<IFileHandlerService>();
                string path = Path.Combine(this.folder, "locked.lc96u");
                files.SaveFile(path, root.Services.Get<IDefaultModelFactoryService>().CreateDefaultModel());
                // Read-only is set after saving, so only the load sees it; Dispose clears it
                // again.
                File.SetAttributes(path, FileAttributes.ReadOnly);

                Assert.Equal(ExperimentOriginOption.FromReadOnlyFile, files.LoadFile(path, null, false).ExperimentOrigin);
            });
        }

        [Fact]
        public void DamagedOrForeignFilesAreRefused()
        {
            TestApplication.Run(root =>
            {
                IFileHandlerService files = root.Services.Get<IFileHandlerService>();
                string path = Path.Combine(this.folder, "good.lc96u");
                files.SaveFile(path, root.Services.Get<IDefaultModelFactoryService>().CreateDefaultModel());
                // The saved experiment XML is the base text for each altered copy below.
                string experiment = ReadEntry(path, "experiment.xml");

                string foreign = Path.Combine(this.folder, "foreign.lc96p");
                // Plain text, not a zip: the load fails at the hash check.
                File.WriteAllText(foreign, "no experiment");
                Assert.Throws<InvalidHashKeyException>(() => files.LoadFile(foreign, null, false));

                // The content changes while the old hash entry stays, so the hash no longer
                // matches.
                string tampered = Rewrite(path, "tampered.lc96u", experiment.Replace("Amplification", "Amplificatio"), false);
                Assert.Throws<InvalidHashKeyException>(() => files.LoadFile(tampered, null, false));

                // A fresh hash passes the hash check, so the renamed element only fails schema
                // validation, which arrives wrapped in an InvalidOperationException.
                string invalid = Rewrite(path, "invalid.lc96u", experiment.Replace("<study ", "<studies "), true);
                InvalidOperationException schemaError = Assert.Throws<InvalidOperationException>(() => files.LoadFile(invalid, null, false));
                Assert.IsType<XmlSchemaValidationException>(schemaError.InnerException);

                // A newer format version is refused, and the exception message carries the version
                // "2.0".
                string newer = Rewrite(path, "newer.lc96u", experiment.Replace("<experiment version=\"1.0\"", "<experiment version=\"2.0\""), true);
                Assert.Equal("2.0", Assert.Throws<NotSupportedException>(() => files.LoadFile(newer, null, false)).Message);

                string notRdml = Path.Combine(this.folder, "foreign.rdml");
                // An .rdml path goes through the RDML converter, which rejects non-RDML content
                // with a FileConversionException.
                File.WriteAllText(notRdml, "<html />");
                Assert.Throws<FileConversionException>(() => files.LoadFile(notRdml, null, false));
            });
        }

        [Fact]
        public void NewFromExistingKeepsTheDefinitionWithoutResults()
        {
            TestApplication.Run(root =>
            {
                IFileHandlerService files = root.Services.Get<IFileHandlerService>();
                DomainModelContainer source = DemoExperimentGenerator.CreateQuantification(root.Services.Get<IDefaultModelFactoryService>());
                string oldId = source.Experiment.ExperimentId;
                // Gives the source results (a Cq value, the calculated flag and calculated module
                // data) so the test can check the copy drops them.
                source.Experiment.DimReaction.First().FactGraph.First().QantificationCycle = 17.5;
                source.CalculationPerformed = true;
                source.WriteModuleData(oldId, "Analysis", new ModuleData { GeneralData = Elements("<settings />"), CalculatedData = Elements("<results />") });
                string path = Path.Combine(this.folder, "source.lc96p");
                files.SaveFile(path, source);

                // The copy keeps the definition (wells, samples, module settings) but none of the
                // results.
                DomainModelContainer copy = files.LoadDefinitionFromFile(path, null);

                Assert.False(copy.HasRawData);
                Assert.False(copy.CalculatedDataAvailable);
                Assert.True(copy.CreatedFromExisting);
                Assert.Equal(96, copy.Experiment.DimReaction.Count);
                // Sample names are compared sorted, so only the set of names must match, not their
                // order.
                Assert.Equal(source.Experiment.DimReaction.Select(r => r.SampleDescription).OrderBy(n => n), copy.Experiment.DimReaction.Select(r => r.SampleDescription).OrderBy(n => n));
                // The copy gets a new experiment id, so its module data is looked up under that
                // id.
                Assert.NotEqual(oldId, copy.Experiment.ExperimentId);
                ModuleData module = copy.GetModuleData(copy.Experiment.ExperimentId, "Analysis");
                Assert.Equal("<settings />", module.GeneralData.Single().OuterXml);
                // Calculated module data comes back as null, not as an empty array.
                Assert.Null(module.CalculatedData);
            });
        }

        [Fact]
        public void RdmlExportImportsBackWithDyesMappedByTheResolver()
        {
            TestApplication.Run(root =>
            {
                IFileHandlerService files = root.Services.Get<IFileHandlerService>();
                DomainModelContainer saved = DemoExperimentGenerator.CreateQuantification(root.Services.Get<IDefaultModelFactoryService>());
                // A Cq of 15.25 on the first reaction's FAM graph; it is checked after loading at
                // well position "1".
                saved.Experiment.DimReaction.First().FactGraph.First(g => g.DimGene.DimCategory.Name == "FAM").QantificationCycle = 15.25;
                string path = Path.Combine(this.folder, "export.rdml");
                files.SaveFile(path, saved);

                DomainModelContainer loaded = files.LoadFile(path, null, false);

                // RDML loads as a read-only experiment, even though the file was just written.
                Assert.Equal(ExperimentOriginOption.FromReadOnlyFile, loaded.ExperimentOrigin);
                Assert.Equal(Describe(saved), Describe(loaded));
                Assert.Equal(15.25, loaded.Experiment.DimReaction.Single(r => r.DimPosition.Name == "1").FactGraph.Single(g => g.DimGene.DimCategory.Name == "FAM").QantificationCycle);

                // One gene on two dyes keeps both.
                DomainModelContainer genotyping = DemoExperimentGenerator.CreateGenotyping(root.Services.Get<IDefaultModelFactoryService>());
                string genotypingPath = Path.Combine(this.folder, "genotyping.rdml");
                files.SaveFile(genotypingPath, genotyping);
                Assert.Equal(Describe(genotyping), Describe(files.LoadFile(genotypingPath, null, false)));

                // A dye the program does not know is handed to the mapping resolver.
                string foreignDye = Path.Combine(this.folder, "foreign dye.rdml");
                // Rebuilds the exported RDML with every quoted "VIC" value replaced by "JOE";
                // ReadEntry reads the original file separately while this zip is open.
                using (ZipFile zip = ZipFile.Read(path))
                {
                    string data = ReadEntry(path, "rdml_data.xml").Replace("\"VIC\"", "\"JOE\"");
                    zip.RemoveEntry("rdml_data.xml");
                    zip.AddEntry("rdml_data.xml", Encoding.UTF8.GetBytes(data));
                    zip.Save(foreignDye);
                }
                // This resolver answers HEX for any dye it is asked about.
                MappingResolver resolver = new MappingResolver("HEX");
                DomainModelContainer mapped = files.LoadFile(foreignDye, resolver, false);
                // The unknown dye id from the file is what the resolver receives.
                Assert.Equal("JOE", resolver.AskedFor);
                // FAM is known and stays; JOE is mapped to HEX by the resolver.
                Assert.Equal(new[] { "FAM", "HEX" }, mapped.Experiment.FactDetectionFormat.Select(f => f.DimCategory.Name).OrderBy(n => n));
                // With a null answer no dye matches, the resolver returns null, and the load
                // fails.
                Assert.Throws<FileConversionException>(() => files.LoadFile(foreignDye, new MappingResolver(null), false));
            });
        }

        [Fact]
        public void DemoExperimentsCarryRawDataForEveryAnalysis()
        {
            TestApplication.Run(root =>
            {
                IFileHandlerService files = root.Services.Get<IFileHandlerService>();
                // The demo files are read from "Demo Experiments" under the test run's base
                // directory.
                string demoFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Demo Experiments");
                foreach (string demo in new[] { DemoExperimentGenerator.QuantificationDemo, DemoExperimentGenerator.GenotypingDemo })
                {
                    DomainModelContainer container = files.LoadFile(Path.Combine(demoFolder, demo), null, true);
                    DimExperiment experiment = container.Experiment;

                    Assert.True(experiment.HasAmplificationData, demo);
                    Assert.True(experiment.HasMeltingData, demo);
                    Assert.True(experiment.HasMeltingStepsAssigned, demo);
                    Assert.NotEmpty(experiment.GetMeltingSteps()); // found by the acquisition's category name
                    Assert.Equal(new[] { "FAM", "VIC" }, experiment.FactDetectionFormat.Select(f => f.DimCategory.Name).OrderBy(n => n));
                    Assert.Equal(96, experiment.DimReaction.Count);
                    Assert.Contains(experiment.DimReaction, r => r.DimCategory.BusinessKey == (int)SampleType.Unknown);
                    Assert.Contains(experiment.DimReaction, r => r.DimCategory.BusinessKey == (int)SampleType.NegativeControl);
                    // The Raw Data page's time axis and integration times, as an instrument records them.
                    Assert.All(experiment.DimReaction.SelectMany(r => r.FactGraph), g => Assert.True(g.FactAmplificationValue.All(v => v.Time > 0) && g.FactMeltingValue.All(v => v.Time > 0), demo));
                    Assert.NotEmpty(experiment.FactDetectionFormat.SelectMany(f => f.FactRealIntegrationTime));
                    // Calculated: the shell opens it as saved, unchanged.
                    Assert.False(root.Services.Get<ICalculationService>().NeedsRecalculation(container), demo);
                }
                DomainModelContainer quantification = files.LoadFile(Path.Combine(demoFolder, DemoExperimentGenerator.QuantificationDemo), null, true);
                foreach (string dye in new[] { "FAM", "VIC" })
                {
                    // Standard wells for one dye, sorted by concentration from highest to lowest;
                    // 21 graphs are expected per dye.
                    FactGraph[] standards = quantification.Experiment.DimReaction.Where(r => r.DimCategory.BusinessKey == (int)SampleType.Standard)
                        .SelectMany(r => r.FactGraph).Where(g => g.DimGene.DimCategory.Name == dye).OrderByDescending(g => g.GeneConcentration).ToArray();
                    Assert.Equal(21, standards.Length);
                    double[] cqs = standards.Select(g => g.QantificationCycle.Value).ToArray();
                    // Each tenfold dilution (three wells further) comes later.
                    Assert.True(cqs.Zip(cqs.Skip(3), (higher, lower) => higher < lower).All(b => b), dye + ": " + string.Join(" ", cqs));
                }
                // Negative controls must have no Cq.
                Assert.All(quantification.Experiment.DimReaction.Where(r => r.DimCategory.BusinessKey == (int)SampleType.NegativeControl).SelectMany(r => r.FactGraph), g => Assert.Null(g.QantificationCycle));
            });
        }

        /// <summary>The parts of a model a user sees, as text (programmes, dyes, samples, raw data).</summary>
        private static string Describe(DomainModelContainer container)
        {
            // Runs, steps, wells and graphs are sorted before writing, so the text depends only on
            // content and not on load order.
            DimExperiment experiment = container.Experiment;
            StringBuilder text = new StringBuilder();
            // Steps from all runs are ordered by Number; touch-down becomes "-" or
            // change/target/delay.
            foreach (Step step in experiment.DimRun.SelectMany(r => r.ThermalProfile.Step).OrderBy(s => s.Number))
            {
                text.AppendLine(string.Join(" ", step.Type, step.Temperature, step.Duration, step.DataAcquisitionFromCategory, step.GotoCycleNumber, step.Repeat, step.TouchDown == null ? "-" : step.TouchDown.TemperatureChange + "/" + step.TouchDown.SecondaryTargetTemperature + "/" + step.TouchDown.Delay));
            }
            text.AppendLine(string.Join(",", experiment.FactDetectionFormat.Select(f => f.DimCategory.Name + "/" + f.DimCategory.Qualifier).OrderBy(n => n)));
            // Positions are sorted as numbers, so well 10 follows 9 and not 1; int.Parse needs
            // numeric position names.
            foreach (DimReaction reaction in experiment.DimReaction.OrderBy(r => int.Parse(r.DimPosition.Name)))
            {
                text.AppendLine(string.Join(" ", reaction.DimPosition.Name, reaction.SampleDescription, reaction.DimCategory.Name));
                foreach (FactGraph graph in reaction.FactGraph.OrderBy(g => g.DimGene.DimCategory.Name))
                {
                    // The last field prints True or False for whether the graph is linked to a
                    // run.
                    text.AppendLine(string.Join(" ", graph.DimGene.TargetId, graph.DimGene.DimCategory.Name, graph.GeneConcentration, graph.DimRun != null));
                    // Amplification values are sorted by cycle and melting values by temperature,
                    // each written as key:fluorescence.
                    text.AppendLine(string.Join(" ", graph.FactAmplificationValue.OrderBy(v => v.Cycle).Select(v => v.Cycle + ":" + v.Fluorescence)));
                    text.AppendLine(string.Join(" ", graph.FactMeltingValue.OrderBy(v => v.Temperature).Select(v => v.Temperature + ":" + v.Fluorescence)));
                }
            }
            return text.ToString();
        }

        /// <summary>
        /// Parses the XML and returns its root element as a one-element array, the shape ModuleData
        /// takes.
        /// </summary>
        private static XmlElement[] Elements(string xml)
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml(xml);
            return new[] { document.DocumentElement };
        }

        /// <summary>
        /// Extracts one zip entry into memory and decodes it as UTF-8 text.
        /// </summary>
        private static string ReadEntry(string path, string entry)
        {
            using (ZipFile zip = ZipFile.Read(path))
            using (MemoryStream content = new MemoryStream())
            {
                zip[entry].Extract(content);
                return Encoding.UTF8.GetString(content.ToArray());
            }
        }

        /// <summary>
        /// A copy of the file with other experiment XML; with a new hash (as the file format
        /// defines it) or with the old one.
        /// </summary>
        private string Rewrite(string path, string name, string experiment, bool newHash)
        {
            // The copy is written under the folder with the given name; the source file is left as
            // it is.
            string target = Path.Combine(this.folder, name);
            using (ZipFile zip = ZipFile.Read(path))
            {
                zip.RemoveEntry("experiment.xml");
                zip.AddEntry("experiment.xml", Encoding.UTF8.GetBytes(experiment));
                if (newHash)
                {
                    using (SHA256 sha = SHA256.Create())
                    using (MemoryStream all = new MemoryStream())
                    {
                        // The hash input is every entry except "hash", in ordinal name order, each
                        // written as its name, a NUL byte, then its content.
                        foreach (ZipEntry entry in zip.Entries.Where(e => e.FileName != "hash").OrderBy(e => e.FileName, StringComparer.Ordinal))
                        {
                            byte[] entryName = Encoding.UTF8.GetBytes(entry.FileName + "\0");
                            all.Write(entryName, 0, entryName.Length);
                            // The swapped entry uses the new text; any other entry is reread from
                            // the original file and re-encoded as UTF-8.
                            byte[] content = entry.FileName == "experiment.xml" ? Encoding.UTF8.GetBytes(experiment) : Encoding.UTF8.GetBytes(ReadEntry(path, entry.FileName));
                            all.Write(content, 0, content.Length);
                        }
                        zip.RemoveEntry("hash");
                        // The stored hash is the SHA-256 digest as 64 lowercase hex characters in
                        // ASCII.
                        zip.AddEntry("hash", Encoding.ASCII.GetBytes(string.Concat(sha.ComputeHash(all.ToArray()).Select(b => b.ToString("x2")))));
                    }
                }
                zip.Save(target);
            }
            return target;
        }

        /// <summary>
        /// Records the dye id it was asked about and answers with the first available dye named
        /// like the answer, or null when none matches.
        /// </summary>
        private sealed class MappingResolver : IRdmlMappingResolver
        {
            private readonly string answer;

            public MappingResolver(string answer)
            {
                this.answer = answer;
            }

            public string AskedFor { get; private set; }

            public DimCategory ResolveDyeId(string storedDyeId, ReadOnlyCollection<DimCategory> availableDyes)
            {
                this.AskedFor = storedDyeId;
                return availableDyes.FirstOrDefault(d => d.Name == this.answer);
            }
        }
    }
}
