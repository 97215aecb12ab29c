/*
 * Loads an RDML file into a new domain model that is marked as coming from a read-only file.
 * ReadRdml reads the whole file into memory, opens it as a zip or as plain XML, and returns the
 * rdml root. Convert then builds the model in a fixed order: project, dyes, targets, samples, then
 * the first experiment and run with their thermal programmes, and last the reactions with their
 * curve data. Each later stage looks up the dictionaries filled by the earlier ones, so that order
 * is needed. All model objects share one array of default categories and one timestamp.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Ionic.Zip;
using Microsoft.Practices.CompositeUI;
using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Interface.Constants;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Infrastructure.Interface.FileConversion;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Infrastructure.Library.Properties;

namespace Telvimex.LC120.Infrastructure.Library.Services
{
    /// <summary>
    /// Imports RDML files (the exchange format for real-time PCR data, rdml.org; a zip holding
    /// "rdml_data.xml", or the XML itself): the publisher, the dyes (mapped on the program's dyes,
    /// unknown ones through the mapping resolver), samples with type and quantity, targets with
    /// their dye, the thermal cycling conditions as programmes, and the first run of the first
    /// experiment with its plate format and reactions (Cq, end point, exclusion, amplification
    /// and melting points). An RDML experiment is always read-only (saved through "Save as").
    /// </summary>
    public class RdmlFileHandlerService : IRdmlFileHandlerService
    {
        internal const string DataEntry = "rdml_data.xml";

        /// <summary>
        /// Both "ntc" and "neg" map to NegativeControl, and RdmlWriter writes that type back as
        /// "ntc". Any other or missing type falls back to Unknown in Convert.
        /// </summary>
        private static readonly Dictionary<string, SampleType> SampleTypes = new Dictionary<string, SampleType>
        {
            { "unkn", SampleType.Unknown },
            { "std", SampleType.Standard },
            { "pos", SampleType.PositiveControl },
            { "ntc", SampleType.NegativeControl },
            { "neg", SampleType.NegativeControl },
            { "nrt", SampleType.NonReverseTranscription },
        };

        private readonly IDefaultModelFactoryService defaultModelFactoryService;

        public RdmlFileHandlerService([ServiceDependency] IDefaultModelFactoryService defaultModelFactoryService)
        {
            this.defaultModelFactoryService = defaultModelFactoryService;
        }

        public DomainModelContainer LoadFile(string filePath, FileAccess fileAccess)
        {
            return this.LoadFile(filePath, null, fileAccess);
        }

        public DomainModelContainer LoadFile(string filePath, IRdmlMappingResolver mappingResolver, FileAccess fileAccess)
        {
            // Reading errors come out of ReadRdml already wrapped. Only the FormatException thrown
            // by Number or Date on text that cannot be parsed is wrapped here.
            XElement root = ReadRdml(filePath, fileAccess);
            try
            {
                return this.Convert(root, mappingResolver);
            }
            catch (FormatException exception)
            {
                throw new FileConversionException("The RDML file \"" + filePath + "\" holds an invalid value: " + exception.Message, exception);
            }
        }

        public DomainModelContainer LoadFile(string filePath, IRdmlMappingResolver mappingResolver, bool loadAsReadOnly)
        {
            return this.LoadFile(filePath, mappingResolver, FileAccess.Read);
        }

        public DomainModelContainer LoadDefinitionFromFile(string filePath, IRdmlMappingResolver mappingResolver)
        {
            // Loads read-only and passes the loaded container to ExperimentDefinition.Copy.
            return ExperimentDefinition.Copy(this.LoadFile(filePath, mappingResolver, FileAccess.Read));
        }

        /// <summary>The rdml root element; a file that holds none is refused (FileConversionException).</summary>
        private static XElement ReadRdml(string filePath, FileAccess fileAccess)
        {
            byte[] file;
            // The file is copied into a byte array and its stream is closed before any parsing.
            // FileShare.Read lets other readers keep the file open meanwhile, and the zip test and
            // the XML load can each work on a fresh seekable MemoryStream.
            using (FileStream stream = new FileStream(filePath, FileMode.Open, fileAccess, FileShare.Read))
            using (MemoryStream copy = new MemoryStream())
            {
                stream.CopyTo(copy);
                file = copy.ToArray();
            }
            try
            {
                XDocument document;
                using (MemoryStream stream = new MemoryStream(file))
                {
                    // The zip test reads from the stream, which moves its position, so both
                    // branches rewind to 0 before reading.
                    if (ZipFile.IsZipFile(stream, false))
                    {
                        stream.Position = 0;
                        using (ZipFile zip = ZipFile.Read(stream))
                        {
                            // Looks for the entry named DataEntry first. Without it, the first
                            // entry whose name ends in ".xml" (any case) is used.
                            ZipEntry entry = zip[DataEntry] ?? zip.FirstOrDefault(e => e.FileName.EndsWith(".xml", StringComparison.OrdinalIgnoreCase));
                            if (entry == null)
                            {
                                throw new FileConversionException("The file \"" + filePath + "\" holds no RDML data.");
                            }
                            using (MemoryStream content = new MemoryStream())
                            {
                                entry.Extract(content);
                                content.Position = 0;
                                document = XDocument.Load(content);
                            }
                        }
                    }
                    else
                    {
                        stream.Position = 0;
                        document = XDocument.Load(stream);
                    }
                }
                // Only the local name is checked, so the root is accepted in any namespace or
                // none. The Children helper ignores namespaces in the same way.
                if (document.Root == null || document.Root.Name.LocalName != "rdml")
                {
                    throw new FileConversionException("The file \"" + filePath + "\" is not an RDML file.");
                }
                return document.Root;
            }
            catch (XmlException exception)
            {
                throw new FileConversionException("The file \"" + filePath + "\" is not an RDML file.", exception);
            }
            catch (ZipException exception)
            {
                throw new FileConversionException("The RDML file \"" + filePath + "\" is damaged.", exception);
            }
        }

        private DomainModelContainer Convert(XElement root, IRdmlMappingResolver mappingResolver)
        {
            // The same category array is shared by the dye lookup, steps, detection formats and
            // reactions, and is handed to the returned container.
            DimCategory[] categories = this.defaultModelFactoryService.CreateDefaultCategories().ToArray();
            ReadOnlyCollection<DimCategory> availableDyes = categories.Where(c => c.QualifierKey == (int)CategoryQualifier.Dye).ToList().AsReadOnly();
            DateTime now = DateTime.Now;

            DimStudy study = new DimStudy { CreationDate = now, LastEditDate = now };
            // When there is no id element, Text gets a null parent and returns null, so ProjectId
            // falls back to a new GUID.
            XElement id = Child(root, "id");
            DimProject project = new DimProject
            {
                ProjectId = Text(id, "rootId") ?? Guid.NewGuid().ToString(),
                Publisher = Text(id, "publisher"),
                InstrumentSerial = Text(id, "serialNumber"),
                DateMade = Date(Text(root, "dateMade")),
                DateUpdated = Date(Text(root, "dateUpdated")),
                CreationDate = now,
                LastEditDate = now,
            };
            study.DimProject.Add(project);

            Dictionary<string, DimCategory> dyes = new Dictionary<string, DimCategory>();
            foreach (XElement dye in Children(root, "dye"))
            {
                string dyeId = (string)dye.Attribute("id");
                // A dye matches a program dye by name, ignoring case, so "fam" finds "FAM". The
                // resolver is asked only when that fails, and a dye still unmatched stops the
                // import.
                DimCategory category = availableDyes.FirstOrDefault(c => string.Equals(c.Name, dyeId, StringComparison.OrdinalIgnoreCase));
                if (category == null && mappingResolver != null)
                {
                    category = mappingResolver.ResolveDyeId(dyeId, availableDyes);
                }
                if (category == null)
                {
                    throw new FileConversionException("The dye \"" + dyeId + "\" of the RDML file is not known.");
                }
                // The indexer overwrites, so when a dye id repeats, the last mapping wins.
                dyes[dyeId] = category;
            }

            Dictionary<string, DimGene> targets = new Dictionary<string, DimGene>();
            foreach (XElement target in Children(root, "target"))
            {
                // Each target must name, through its dyeId child, one of the dye elements read
                // above. Otherwise the import fails.
                string dyeId = Attribute(Child(target, "dyeId"), "id");
                DimCategory dye;
                if (dyeId == null || !dyes.TryGetValue(dyeId, out dye))
                {
                    throw new FileConversionException("The target \"" + (string)target.Attribute("id") + "\" names no dye of the RDML file.");
                }
                // The gene's name is the target id without the "dye@" the export puts before it.
                string targetId = (string)target.Attribute("id");
                // A target id without this prefix is kept whole as the gene's name.
                string prefix = dyeId + DimGene.IdSeparator;
                DimGene gene = new DimGene
                {
                    TargetId = targetId != null && targetId.StartsWith(prefix, StringComparison.Ordinal) ? targetId.Substring(prefix.Length) : targetId,
                    Description = Text(target, "description"),
                    AmplificationEfficiency = Number(Text(target, "amplificationEfficiency")),
                    IsDefined = true,
                    DimCategory = dye,
                    CreationDate = now,
                    LastEditDate = now,
                };
                project.DimGene.Add(gene);
                // The key is the full target id including the prefix, because the reactions' tar
                // elements refer to that form.
                targets[targetId] = gene;
            }

            // Samples are kept as raw elements, keyed by their id, and read per reaction below. A
            // repeated id makes ToDictionary throw ArgumentException.
            Dictionary<string, XElement> samples = Children(root, "sample").ToDictionary(s => (string)s.Attribute("id"));

            // Only the first experiment and its first run are read. Without them the run fields
            // stay null and no reactions are created.
            XElement experimentElement = Children(root, "experiment").FirstOrDefault();
            XElement runElement = experimentElement == null ? null : Children(experimentElement, "run").FirstOrDefault();
            DimExperiment experiment = new DimExperiment
            {
                ExperimentId = Guid.NewGuid().ToString(),
                Description = experimentElement == null ? null : Text(experimentElement, "description"),
                CreationDate = now,
                LastEditDate = now,
                DimPlate = this.defaultModelFactoryService.CreateDefaultPlate(),
            };
            project.DimExperiment.Add(experiment);

            XElement format = runElement == null ? null : Child(runElement, "pcrFormat");
            XElement software = runElement == null ? null : Child(runElement, "dataCollectionSoftware");
            // A missing rows or columns value falls back to the plate size in the settings. The
            // double is cast to int, so "8.0" gives 8.
            DimRun run = new DimRun
            {
                Description = runElement == null ? null : Text(runElement, "description"),
                Instrument = runElement == null ? null : Text(runElement, "instrument"),
                InstrumentSoftware = Text(software, "name"),
                InstrumentSoftwareVersion = Text(software, "version"),
                RunDate = runElement == null ? null : Date(Text(runElement, "runDate")),
                PlateRowsCount = (int)(Number(Text(format, "rows")) ?? Settings.Default.PlateRows),
                PlateColumnsCount = (int)(Number(Text(format, "columns")) ?? Settings.Default.PlateColumns),
                ShowMeasurementEventsWarning = true,
                CreationDate = now,
                ThermalProfile = new ThermalProfile { CreationDate = now, LastEditDate = now },
            };
            experiment.DimRun.Add(run);

            // The run names its cycling conditions by id, and the matching element at root level
            // supplies the programmes. The id also becomes the profile name.
            string conditionsId = runElement == null ? null : Attribute(Child(runElement, "thermalCyclingConditions"), "id");
            XElement conditions = Children(root, "thermalCyclingConditions").FirstOrDefault(c => (string)c.Attribute("id") == conditionsId);
            Step meltingStep = null;
            if (conditions != null)
            {
                run.ThermalProfile.Name = conditionsId;
                meltingStep = ReadProgrammes(conditions, run.ThermalProfile, categories);
            }

            // One detection format is created per distinct dye that some target uses. Declared
            // dyes that no target uses get none.
            foreach (DimCategory dye in targets.Values.Select(g => g.DimCategory).Distinct())
            {
                FactDetectionFormat detection = this.defaultModelFactoryService.CreateDefaultDetectionFormat(categories);
                detection.DimCategory = dye;
                experiment.FactDetectionFormat.Add(detection);
            }

            foreach (XElement react in runElement == null ? Enumerable.Empty<XElement>() : Children(runElement, "react"))
            {
                // A react without a sample reference is looked up under the empty string, because
                // TryGetValue throws on a null key. It then counts as Unknown.
                string sampleId = Attribute(Child(react, "sample"), "id");
                XElement sample;
                samples.TryGetValue(sampleId ?? string.Empty, out sample);
                SampleType sampleType;
                if (sample == null || !SampleTypes.TryGetValue(Text(sample, "type") ?? string.Empty, out sampleType))
                {
                    sampleType = SampleType.Unknown;
                }
                // The react id is parsed as a number and written back as an integer string, so
                // "12" becomes position "12". The same string picks the default curve colour
                // below.
                string position = ((int)Number((string)react.Attribute("id"))).ToString(CultureInfo.InvariantCulture);
                // The category is the default category whose qualifier is SampleType and whose
                // business key is the sample type's value. First throws when the defaults lack
                // one.
                DimReaction reaction = new DimReaction
                {
                    SampleDescription = sampleId,
                    Note = sample == null ? null : Text(sample, "description"),
                    DimCategory = categories.First(c => c.QualifierKey == (int)CategoryQualifier.SampleType && c.BusinessKey == (int)sampleType),
                    DimPosition = new DimPosition { Name = position, CreationDate = now, LastEditDate = now },
                    DimPlate = experiment.DimPlate,
                    CreationDate = now,
                    LastEditDate = now,
                };
                experiment.DimReaction.Add(reaction);

                foreach (XElement data in Children(react, "data"))
                {
                    // Every data element must name a target read above. An unknown or missing
                    // target stops the import.
                    string targetId = Attribute(Child(data, "tar"), "id");
                    DimGene gene;
                    if (targetId == null || !targets.TryGetValue(targetId, out gene))
                    {
                        throw new FileConversionException("A reaction of the RDML file names the unknown target \"" + targetId + "\".");
                    }
                    string color = DefaultColorProvider.GetDefaultColorForPosition(position).ToArgb().ToString(CultureInfo.InvariantCulture);
                    // An excl element, even an empty one, sets IsExcluded to true, and its absence
                    // leaves it null rather than false. GeneConcentration comes from the sample's
                    // quantity, so every curve of that sample gets the same value.
                    FactGraph graph = new FactGraph
                    {
                        QantificationCycle = Number(Text(data, "cq")),
                        EndPointFluorescence = Number(Text(data, "endPt")),
                        GeneConcentration = sample == null ? null : Number(Text(Child(sample, "quantity"), "value")),
                        IsExcluded = Child(data, "excl") != null ? (bool?)true : null,
                        ExcludingReason = Text(data, "excl"),
                        Color = color,
                        TemplateColor = color,
                        CreationDate = now,
                        LastEditDate = now,
                        DimReaction = reaction,
                        DimRun = run,
                        DimGene = gene,
                    };
                    foreach (XElement point in Children(data, "adp"))
                    {
                        graph.FactAmplificationValue.Add(new FactAmplificationValue
                        {
                            Cycle = Number(Text(point, "cyc")),
                            Temperature = Number(Text(point, "tmp")),
                            Fluorescence = Number(Text(point, "fluor")),
                        });
                    }
                    // All melting points are tied to the one melting step found in ReadProgrammes,
                    // or to none when the conditions have no meltcurve step.
                    foreach (XElement point in Children(data, "mdp"))
                    {
                        graph.FactMeltingValue.Add(new FactMeltingValue
                        {
                            Temperature = Number(Text(point, "tmp")),
                            Fluorescence = Number(Text(point, "fluor")),
                            StepID = meltingStep == null ? (Guid?)null : meltingStep.ID,
                        });
                    }
                }
            }

            // CalculationPerformed is false, so the results are not treated as calculated yet.
            return new DomainModelContainer(categories)
            {
                DimStudy = study,
                CalculationPerformed = false,
                ExperimentOrigin = ExperimentOriginOption.FromReadOnlyFile,
            };
        }

        /// <summary>
        /// The RDML steps as programmes: the steps a loop jumps back over form one programme
        /// (cycles = repeat + 1), the steps between loops one programme each run. Returns the
        /// step that measures the melting curve, if any.
        /// </summary>
        private static Step ReadProgrammes(XElement conditions, ThermalProfile profile, DimCategory[] categories)
        {
            // Pending holds the steps read since the last loop, each with its RDML step number. A
            // loop splits them by its goto number. Example: steps 1, 2 and 3, then 4 looping to 2
            // with repeat 39, give "Program 1" with step 1 for 1 cycle and "Program 2" with steps
            // 2 and 3 for 40 cycles. A later meltcurve step 5 becomes "Program 3" for 1 cycle.
            List<KeyValuePair<int, Step>> pending = new List<KeyValuePair<int, Step>>();
            Step meltingStep = null;
            // Steps are processed in the order of their nr, not in document order. A missing nr
            // counts as 0.
            foreach (XElement element in Children(conditions, "step").OrderBy(s => Number(Text(s, "nr")) ?? 0))
            {
                int number = (int)(Number(Text(element, "nr")) ?? 0);
                XElement loop = Child(element, "loop");
                if (loop != null)
                {
                    // Without a goto the target is the loop's own number, so every pending step
                    // goes to before and the loop programme gets no steps.
                    int target = (int)(Number(Text(loop, "goto")) ?? number);
                    List<Step> before = pending.Where(p => p.Key < target).Select(p => p.Value).ToList();
                    List<Step> looped = pending.Where(p => p.Key >= target).Select(p => p.Value).ToList();
                    if (before.Count > 0)
                    {
                        // ProgrammeName is evaluated before AddProgram runs. The second call
                        // therefore sees the first programme and names its own one higher.
                        DefaultModelFactoryService.AddProgram(profile, categories, ProgrammeName(profile), 1, before);
                    }
                    // A missing repeat gives 0, which means 1 cycle.
                    DefaultModelFactoryService.AddProgram(profile, categories, ProgrammeName(profile), (int)(Number(Text(loop, "repeat")) ?? 0) + 1, looped);
                    pending.Clear();
                    continue;
                }

                Step step = ReadStep(element, categories);
                // Steps with no temperature, gradient or pause body are dropped and take no part
                // in the grouping.
                if (step != null)
                {
                    // The melting step is recognised by its category name equalling the name of
                    // AcquisitionMode.Continuous. If several match, the last one wins.
                    if (step.DimCategory.Name == AcquisitionMode.Continuous.ToString())
                    {
                        meltingStep = step;
                    }
                    pending.Add(new KeyValuePair<int, Step>(number, step));
                }
            }
            if (pending.Count > 0)
            {
                DefaultModelFactoryService.AddProgram(profile, categories, ProgrammeName(profile), 1, pending.Select(p => p.Value));
            }
            return meltingStep;
        }

        private static Step ReadStep(XElement element, DimCategory[] categories)
        {
            XElement temperature = Child(element, "temperature");
            XElement gradient = Child(element, "gradient");
            XElement pause = Child(element, "pause");
            // A step with several bodies is read from the first of temperature, gradient and
            // pause.
            XElement body = temperature ?? gradient ?? pause;
            if (body == null)
            {
                return null;
            }
            string measure = Text(body, "measure");
            // "real time" gives Single, "meltcurve" gives Continuous, and anything else, including
            // no measure, gives None.
            AcquisitionMode mode = measure == "real time" ? AcquisitionMode.Single : measure == "meltcurve" ? AcquisitionMode.Continuous : AcquisitionMode.None;
            // A gradient has no temperature child, so highTemperature stands in. Missing values
            // are passed to NewStep as 0.
            Step step = DefaultModelFactoryService.NewStep(
                categories,
                Number(Text(body, "temperature") ?? Text(body, "highTemperature")) ?? 0,
                Number(Text(body, "duration")) ?? 0,
                Number(Text(body, "ramp")) ?? 0,
                mode);
            // These assignments keep null where the file has no value, unlike the 0 passed to
            // NewStep.
            step.Ramp = Number(Text(body, "ramp"));
            step.Description = Text(element, "description");
            step.TemperatureChange = Number(Text(body, "temperatureChange"));
            step.DurationChange = Number(Text(body, "durationChange"));
            if (gradient != null)
            {
                step.Type = StepType.Gradient.ToString();
                step.GradientBeginTemperature = Number(Text(gradient, "highTemperature"));
                step.GradientEndTemperature = Number(Text(gradient, "lowTemperature"));
                // The step temperature becomes the midpoint, e.g. 65 and 55 give 60. If either end
                // is missing, the nullable arithmetic gives null.
                step.Temperature = (step.GradientBeginTemperature + step.GradientEndTemperature) / 2;
            }
            return step;
        }

        private static string ProgrammeName(ThermalProfile profile)
        {
            // Counts the distinct programmes the profile's steps refer to so far. With two
            // existing programmes the name is "Program 3".
            int count = profile.Step.Select(s => s.ThermalProgram).Where(p => p != null).Distinct().Count();
            return "Program " + (count + 1).ToString(CultureInfo.InvariantCulture);
        }

        private static IEnumerable<XElement> Children(XElement parent, string name)
        {
            // Matches on local name only and returns nothing for a null parent. Chains such as
            // Text(Child(x, "a"), "b") therefore give null instead of throwing when an element is
            // missing.
            return parent == null ? Enumerable.Empty<XElement>() : parent.Elements().Where(e => e.Name.LocalName == name);
        }

        private static XElement Child(XElement parent, string name)
        {
            return Children(parent, name).FirstOrDefault();
        }

        private static string Text(XElement parent, string name)
        {
            XElement child = Child(parent, name);
            // The value is trimmed, so whitespace around a number or keyword does not matter.
            return child == null ? null : child.Value.Trim();
        }

        private static string Attribute(XElement element, string name)
        {
            return element == null ? null : (string)element.Attribute(name);
        }

        private static double? Number(string text)
        {
            // Parsed with the invariant culture, so "1.5" is accepted and "1,5" throws the
            // FormatException that LoadFile wraps. Null or empty text gives null.
            return string.IsNullOrEmpty(text) ? (double?)null : double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        private static DateTime? Date(string text)
        {
            // RoundtripKind keeps the Kind given by the text (UTC for "Z", local for an offset,
            // unspecified for neither).
            return string.IsNullOrEmpty(text) ? (DateTime?)null : XmlConvert.ToDateTime(text, XmlDateTimeSerializationMode.RoundtripKind);
        }
    }
}
