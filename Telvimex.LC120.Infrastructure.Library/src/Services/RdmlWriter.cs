/*
 * Saves an experiment as an RDML document, zipped in memory and then written to the path in one
 * step. Write takes the first run and the reactions ordered by position, and collects the genes
 * from their curves. The document is built in order: dyes, one sample per sample id, one target
 * per gene, the cycling conditions, then one react per reaction inside the run and experiment. The
 * sample ids, target ids, conditions id and step numbers are written so that the react, data and
 * loop elements refer to them, as RdmlFileHandlerService expects when reading.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Ionic.Zip;
using Telvimex.LC120.Infrastructure.Interface.Constants;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;

namespace Telvimex.LC120.Infrastructure.Library.Services
{
    /// <summary>
    /// Writes an experiment as RDML (version 1.1, a zip holding "rdml_data.xml"): what the RDML
    /// import reads back (see RdmlFileHandlerService).
    /// </summary>
    internal static class RdmlWriter
    {
        /// <summary>
        /// Every element is created in this namespace. The import matches on local names only.
        /// </summary>
        private static readonly XNamespace Rdml = "http://www.rdml.org";

        /// <summary>
        /// The reverse of the import's mapping. Types missing here leave their sample out of the
        /// document.
        /// </summary>
        private static readonly Dictionary<int, string> SampleTypes = new Dictionary<int, string>
        {
            { (int)SampleType.Unknown, "unkn" },
            { (int)SampleType.Standard, "std" },
            { (int)SampleType.PositiveControl, "pos" },
            { (int)SampleType.NegativeControl, "ntc" },
            { (int)SampleType.NonReverseTranscription, "nrt" },
        };

        public static void Write(string filePath, DomainModelContainer container)
        {
            DimExperiment experiment = container.Experiment;
            if (experiment == null)
            {
                throw new InvalidOperationException("The experiment holds no experiment definition.");
            }
            DimProject project = experiment.DimProject;
            DimRun run = experiment.DimRun.FirstOrDefault();
            // Reactions whose position is missing or not a number sort first, as position 0.
            DimReaction[] reactions = experiment.DimReaction.OrderBy(r => Position(r)).ToArray();
            FactGraph[] graphs = reactions.SelectMany(r => r.FactGraph).ToArray();
            // Genes are taken only from curves, so a gene without any curve is not written.
            // Distinct compares references.
            DimGene[] genes = graphs.Select(g => g.DimGene).Where(g => g != null).Distinct().ToArray();
            // The same id names the conditions element and the run's reference to it, so the
            // import can join them.
            string conditionsId = run != null && run.ThermalProfile != null && !string.IsNullOrEmpty(run.ThermalProfile.Name) ? run.ThermalProfile.Name : "Program";

            XElement root = new XElement(Rdml + "rdml", new XAttribute("version", "1.1"));
            root.Add(Element("dateMade", Date(project.DateMade)), Element("dateUpdated", Date(project.DateUpdated)));
            root.Add(new XElement(Rdml + "id", Element("publisher", project.Publisher ?? string.Empty), Element("serialNumber", project.InstrumentSerial ?? string.Empty), Element("MD5Hash", string.Empty)));
            foreach (string dye in genes.Select(g => g.DimCategory.Name).Distinct())
            {
                root.Add(new XElement(Rdml + "dye", new XAttribute("id", dye)));
            }
            // One sample per sample id. Note, type and quantity come from the first reaction with
            // that id, in position order.
            foreach (DimReaction reaction in reactions.GroupBy(r => SampleId(r)).Select(g => g.First()))
            {
                string type;
                // A reaction whose category is missing or unmapped writes no sample element, but
                // its react still names the id. The import then reads it as Unknown.
                if (!SampleTypes.TryGetValue(reaction.DimCategory != null ? reaction.DimCategory.BusinessKey ?? 0 : 0, out type))
                {
                    continue;
                }
                XElement sample = new XElement(Rdml + "sample", new XAttribute("id", SampleId(reaction)), Element("description", reaction.Note), Element("type", type));
                // The first non-null concentration among the reaction's curves, written with the
                // unit "cop".
                double? quantity = reaction.FactGraph.Select(g => g.GeneConcentration).FirstOrDefault(q => q != null);
                if (quantity != null)
                {
                    sample.Add(new XElement(Rdml + "quantity", Element("value", Number(quantity)), Element("unit", "cop")));
                }
                root.Add(sample);
            }
            // A target per gene and dye ("dye@gene"): a gene measured on two dyes gives two targets.
            foreach (DimGene gene in genes)
            {
                root.Add(new XElement(Rdml + "target", new XAttribute("id", gene.QualifiedTargedId),
                    Element("description", gene.Description),
                    Element("type", "toi"),
                    Element("amplificationEfficiency", Number(gene.AmplificationEfficiency)),
                    new XElement(Rdml + "dyeId", new XAttribute("id", gene.DimCategory.Name))));
            }
            if (run != null && run.ThermalProfile != null)
            {
                root.Add(Conditions(conditionsId, run.ThermalProfile));
            }

            // The run id is fixed. The row and column labels written below are also fixed.
            XElement runElement = new XElement(Rdml + "run", new XAttribute("id", "Run 1"));
            if (run != null)
            {
                runElement.Add(
                    Element("description", run.Description),
                    Element("instrument", run.Instrument),
                    run.InstrumentSoftware == null ? null : new XElement(Rdml + "dataCollectionSoftware", Element("name", run.InstrumentSoftware), Element("version", run.InstrumentSoftwareVersion ?? string.Empty)),
                    new XElement(Rdml + "thermalCyclingConditions", new XAttribute("id", conditionsId)),
                    new XElement(Rdml + "pcrFormat", Element("rows", run.PlateRowsCount.ToString(CultureInfo.InvariantCulture)), Element("columns", run.PlateColumnsCount.ToString(CultureInfo.InvariantCulture)), Element("rowLabel", "ABC"), Element("columnLabel", "123")),
                    Element("runDate", Date(run.RunDate)));
            }
            foreach (DimReaction reaction in reactions)
            {
                // The react id is the numeric position, which the import parses back into the
                // position name.
                XElement react = new XElement(Rdml + "react", new XAttribute("id", Position(reaction)), new XElement(Rdml + "sample", new XAttribute("id", SampleId(reaction))));
                // Curves without a gene are skipped, because a data element needs a target id.
                foreach (FactGraph graph in reaction.FactGraph.Where(g => g.DimGene != null))
                {
                    // excl is written only when IsExcluded is true. An empty reason still writes
                    // the element, which the import reads as excluded. Amplification points are
                    // sorted by cycle and melting points by temperature.
                    react.Add(new XElement(Rdml + "data",
                        new XElement(Rdml + "tar", new XAttribute("id", graph.DimGene.QualifiedTargedId)),
                        Element("cq", Number(graph.QantificationCycle)),
                        graph.IsExcluded == true ? Element("excl", graph.ExcludingReason ?? string.Empty) : null,
                        graph.FactAmplificationValue.OrderBy(v => v.Cycle).Select(v => new XElement(Rdml + "adp", Element("cyc", Number(v.Cycle)), Element("tmp", Number(v.Temperature)), Element("fluor", Number(v.Fluorescence)))),
                        graph.FactMeltingValue.OrderBy(v => v.Temperature).Select(v => new XElement(Rdml + "mdp", Element("tmp", Number(v.Temperature)), Element("fluor", Number(v.Fluorescence)))),
                        Element("endPt", Number(graph.EndPointFluorescence))));
                }
                runElement.Add(react);
            }
            root.Add(new XElement(Rdml + "experiment", new XAttribute("id", experiment.ExperimentId ?? "Experiment"), Element("description", experiment.Description), runElement));

            // Both the XML and the zip are built in memory, and WriteAllBytes then writes the file
            // in one call, replacing any existing file.
            byte[] file;
            using (ZipFile zip = new ZipFile())
            using (MemoryStream stream = new MemoryStream())
            {
                using (MemoryStream xml = new MemoryStream())
                {
                    new XDocument(root).Save(xml);
                    zip.AddEntry(RdmlFileHandlerService.DataEntry, xml.ToArray());
                }
                zip.Save(stream);
                file = stream.ToArray();
            }
            File.WriteAllBytes(filePath, file);
        }

        /// <summary>The programmes as RDML steps: each programme's steps, a loop for its cycles.</summary>
        private static XElement Conditions(string id, ThermalProfile profile)
        {
            XElement conditions = new XElement(Rdml + "thermalCyclingConditions", new XAttribute("id", id));
            // Steps are sorted by Number and renumbered 1 to n by index, so loop targets must be
            // translated to the new numbers.
            Step[] steps = profile.Step.OrderBy(s => s.Number).ToArray();
            for (int index = 0; index < steps.Length; index++)
            {
                Step step = steps[index];
                XElement body;
                if (step.Type == StepType.Goto.ToString())
                {
                    // The goto target becomes the new number of the step whose Number equals
                    // GotoCycleNumber. For steps numbered 10, 20 and 30, a goto to 20 writes "2".
                    // With no such step, FindIndex gives -1 and the target is 0.
                    int target = Array.FindIndex(steps, s => s.Number == step.GotoCycleNumber) + 1;
                    body = new XElement(Rdml + "loop", Element("goto", target.ToString(CultureInfo.InvariantCulture)), Element("repeat", (step.Repeat ?? 0).ToString(CultureInfo.InvariantCulture)));
                }
                else
                {
                    // Single is written as "real time" and Continuous as "meltcurve". For other
                    // modes measure is null and the element is left out.
                    string measure = step.DataAcquisitionFromCategory == AcquisitionMode.Single.ToString() ? "real time"
                        : step.DataAcquisitionFromCategory == AcquisitionMode.Continuous.ToString() ? "meltcurve" : null;
                    // Every step that is neither a goto nor a gradient is written as a temperature
                    // element.
                    body = step.Type == StepType.Gradient.ToString()
                        ? new XElement(Rdml + "gradient", Element("highTemperature", Number(step.GradientBeginTemperature)), Element("lowTemperature", Number(step.GradientEndTemperature)), Element("duration", Number(step.Duration)), Element("measure", measure), Element("ramp", Number(step.Ramp)))
                        : new XElement(Rdml + "temperature", Element("temperature", Number(step.Temperature)), Element("duration", Number(step.Duration)), Element("temperatureChange", Number(step.TemperatureChange)), Element("durationChange", Number(step.DurationChange)), Element("measure", measure), Element("ramp", Number(step.Ramp)));
                }
                conditions.Add(new XElement(Rdml + "step", Element("nr", (index + 1).ToString(CultureInfo.InvariantCulture)), Element("description", step.Description), body));
            }
            return conditions;
        }

        private static XElement Element(string name, string value)
        {
            // A null value gives null, which LINQ to XML ignores as content, so absent values
            // leave no element.
            return value == null ? null : new XElement(Rdml + name, value);
        }

        private static string Number(double? value)
        {
            // XmlConvert writes invariant round-trip text, e.g. 0.5 as "0.5", which the import's
            // invariant parse reads back.
            return value == null ? null : XmlConvert.ToString(value.Value);
        }

        private static string Date(DateTime? value)
        {
            return value == null ? null : XmlConvert.ToString(value.Value, XmlDateTimeSerializationMode.RoundtripKind);
        }

        private static int Position(DimReaction reaction)
        {
            int position;
            // Returns 0 when the reaction has no position or its name is not an integer.
            return reaction.DimPosition != null && int.TryParse(reaction.DimPosition.Name, NumberStyles.Integer, CultureInfo.InvariantCulture, out position) ? position : 0;
        }

        private static string SampleId(DimReaction reaction)
        {
            // A reaction without a sample description gets a name from its position, e.g. position
            // 5 gives "Sample 5".
            return string.IsNullOrEmpty(reaction.SampleDescription) ? "Sample " + Position(reaction).ToString(CultureInfo.InvariantCulture) : reaction.SampleDescription;
        }
    }
}
