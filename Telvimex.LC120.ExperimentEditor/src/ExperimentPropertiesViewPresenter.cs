/*
 * Drives the experiment properties view and its report page from the experiment in the parent work
 * item's domain model. OnViewReady loads the notes and a text summary into the view and clears the
 * edit flag. NotifyNotesChanged sets the flag; NotifyCommitted copies the view's notes into the
 * experiment only while the flag is set and then marks the module dirty; NotifyCanceled only
 * clears the flag. BuildSummary collects titled sections of label/value pairs. BuildSummaryText
 * pads those sections into aligned text for the view, and BuildHtml turns them into HTML tables
 * for HtmlReport. The Experiment property re-reads the domain model on each access, so no
 * experiment data is cached between calls.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Microsoft.Practices.CompositeUI;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.Constants;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Reports.Interface;

namespace Telvimex.LC120.ExperimentEditor
{
    /// <summary>
    /// Presenter of the experiment properties: shows the experiment's notes for editing and a
    /// read-only summary of the experiment (file, run, run definition, detection format,
    /// analyses), writes the notes back to the experiment when the user commits, and writes the
    /// same summary and notes as the module's report page.
    /// </summary>
    public class ExperimentPropertiesViewPresenter : Presenter<IExperimentPropertiesView>
    {
        #region Fields

        /// <summary>
        /// Width the labels of the summary are padded to, so the values line up in the view's
        /// fixed-width font.
        /// </summary>
        private const int SummaryLabelWidth = 32;

        /// <summary>
        /// Set by NotifyNotesChanged and cleared by OnViewReady, commit and cancel. A commit while
        /// it is false leaves the experiment's notes and the dirty state untouched.
        /// </summary>
        private bool notesChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the dirty state of this module; the editor's work item registers it.
        /// </summary>
        [ServiceDependency]
        public IDirtyStateManager DirtyStateManager { get; set; }

        /// <summary>
        /// Gets or sets the shell information (file of the experiment).
        /// </summary>
        [ServiceDependency]
        public IShellInformationProviderService ShellInformationProvider { get; set; }

        /// <summary>
        /// Precondition: the presenter's work item must be a child of the experiment's controlled
        /// work item; otherwise the cast yields null and Experiment cannot be read.
        /// </summary>
        private ControlledWorkItem<ExperimentWorkItemController> ExperimentWorkItem
        {
            get { return WorkItem.Parent as ControlledWorkItem<ExperimentWorkItemController>; }
        }

        private DimExperiment Experiment
        {
            get
            {
                // Takes the first experiment of the first project. First throws
                // InvalidOperationException if either collection is empty, so every member that
                // reads Experiment needs a loaded domain model.
                DimStudy study = ExperimentWorkItem.Controller.GetDomainModel();
                return study.DimProject.First().DimExperiment.First();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Fills the view with the experiment's notes and summary.
        /// </summary>
        public override void OnViewReady()
        {
            base.OnViewReady();

            // A null description is shown as empty notes.
            View.Notes = Experiment.Description ?? string.Empty;
            View.Summary = BuildSummaryText(BuildSummary());
            // Cleared last, so a freshly loaded view starts unchanged even if setting the notes
            // above signalled an edit.
            notesChanged = false;
        }

        /// <summary>
        /// Records that the user edited the notes.
        /// </summary>
        public void NotifyNotesChanged()
        {
            notesChanged = true;
        }

        /// <summary>
        /// Writes edited notes to the experiment and marks the module dirty, so they are saved
        /// with the experiment.
        /// </summary>
        public void NotifyCommitted()
        {
            if (notesChanged)
            {
                // Writes into the domain model held by the parent controller; the notes are saved
                // with the experiment only through the dirty flag set below.
                Experiment.Description = View.Notes;
                // Without a dirty state manager, the notes still change in the model, but nothing
                // marks the module dirty.
                if (DirtyStateManager != null)
                {
                    DirtyStateManager.IsDirty = true;
                }

                // Cleared so that a second commit with no new edits does nothing.
                notesChanged = false;
            }
        }

        /// <summary>
        /// Drops the edits of the notes; the experiment keeps its notes.
        /// </summary>
        public void NotifyCanceled()
        {
            // Only the flag is cleared and the view's text is not reset here, so a later commit
            // writes that text only after a new edit.
            notesChanged = false;
        }

        /// <summary>
        /// Writes the summary and the notes of the experiment as an HTML page.
        /// </summary>
        /// <param name="path">Folder of the report pages.</param>
        /// <param name="name">File name of the page.</param>
        /// <returns>The navigation item of the page.</returns>
        public INavigationItem HtmlReport(string path, string name)
        {
            // An existing file of that name is overwritten by the write below.
            string fileName = Path.Combine(path, name);
            // Uses the experiment's stored notes, not the view's text, so uncommitted edits are
            // left out of the report.
            File.WriteAllText(fileName, BuildHtml(BuildSummary(), Experiment.Description), Encoding.UTF8);
            // An absolute Uri needs a rooted path; a relative folder makes the Uri constructor
            // throw UriFormatException.
            return new NavigationItem("Basic Information", new Uri(fileName, UriKind.Absolute));
        }

        #endregion

        #region Private methods

        /// <summary>
        /// The sections of the summary, each a title and its label/value lines.
        /// </summary>
        private List<KeyValuePair<string, List<KeyValuePair<string, string>>>> BuildSummary()
        {
            // Read once, because each access to Experiment queries the domain model again.
            DimExperiment experiment = Experiment;
            DimProject project = experiment.DimProject;
            // Only the first run is summarized. Without a run, the run, measurement events and run
            // definition sections are all omitted.
            DimRun run = experiment.DimRun.FirstOrDefault();
            var sections = new List<KeyValuePair<string, List<KeyValuePair<string, string>>>>();

            // Experiment
            var general = new List<KeyValuePair<string, string>>();
            // The parent work item's ID is the key for the file lookup. Without the provider or a
            // path, the file name line is empty.
            string filePath = ShellInformationProvider != null ? ShellInformationProvider.GetFilePathForExperiment(WorkItem.Parent.ID) : null;
            general.Add(Line(Resources.FileNameLabel, string.IsNullOrEmpty(filePath) ? string.Empty : Path.GetFileName(filePath)));
            general.Add(Line(Resources.CreationDateLabel, FormatDate(experiment.CreationDate)));
            general.Add(Line(Resources.SoftwareVersionLabel, project != null ? project.Version : null));
            general.Add(Line(Resources.PlateIdLabel, experiment.DimPlate != null ? experiment.DimPlate.PlateId : null));
            general.Add(Line(Resources.EmailNotificationAddressLabel, project != null ? project.CreatorEmail : null));
            // Untitled sections get no heading line in BuildSummaryText and no h2 in BuildHtml.
            sections.Add(Section(string.Empty, general));

            // Run
            if (run != null)
            {
                var runLines = new List<KeyValuePair<string, string>>();
                runLines.Add(Line(Resources.InstrumentSerialNumberLabel, project != null ? project.InstrumentSerial : null));
                runLines.Add(Line(Resources.InstrumentSoftwareVersionLabel, run.InstrumentSoftwareVersion));
                runLines.Add(Line(Resources.StartDateLabel, FormatDate(run.RunDate)));
                runLines.Add(Line(Resources.EndDateLabel, FormatDate(run.RunEndDate)));
                if (run.RunAbortDate.HasValue)
                {
                    runLines.Add(Line(Resources.AbortedDateLabel, FormatDate(run.RunAbortDate)));
                }

                // The duration runs to the abort time when the run was aborted, otherwise to its
                // end time.
                DateTime? end = run.RunAbortDate ?? run.RunEndDate;
                // Example: start 10:00:00 and abort 10:42:05 give 00:42:05. The hh part shows only
                // the hours component of the TimeSpan, so a 25 h 3 min run shows as 01:03:00. If
                // either date is missing, the value is empty.
                runLines.Add(Line(Resources.DurationLabel, run.RunDate.HasValue && end.HasValue ? (end.Value - run.RunDate.Value).ToString(@"hh\:mm\:ss", CultureInfo.InvariantCulture) : string.Empty));
                sections.Add(Section(string.Empty, runLines));

                // Measurement events
                if (run.FactRunEvents != null && run.FactRunEvents.Count > 0)
                {
                    var events = new List<KeyValuePair<string, string>>();
                    foreach (FactRunEvent runEvent in run.FactRunEvents)
                    {
                        events.Add(Line(EventLabel(runEvent), EventDescription(runEvent)));
                    }

                    sections.Add(Section(Resources.MeasurementEventsLabel, events));
                }

                // Run definition
                var definition = new List<KeyValuePair<string, string>>();
                // Lists programs in order of first use. The steps are sorted by number, with null
                // treated as 0; their programs are taken without nulls; Distinct keeps each
                // program's first occurrence. Example: steps 1→A, 2→B, 3→A give A, B.
                ThermalProgram[] programs = run.ThermalProfile == null ? new ThermalProgram[0] :
                    run.ThermalProfile.Step.OrderBy(x => x.Number ?? 0).Select(x => x.ThermalProgram).Where(x => x != null).Distinct().ToArray();
                definition.Add(Line(Resources.ProgramsLabel, programs.Length.ToString(CultureInfo.CurrentCulture)));
                foreach (ThermalProgram program in programs)
                {
                    Step[] steps = program.Step.OrderBy(x => x.Number ?? 0).ToArray();
                    // Only the first Goto step supplies the repeat count. All non-Goto steps are
                    // listed as temperature steps.
                    Step gotoStep = steps.FirstOrDefault(x => x.Type == StepType.Goto.ToString());
                    Step[] temperatureSteps = steps.Where(x => x.Type != StepType.Goto.ToString()).ToArray();
                    // Cycles are Repeat + 1, so Repeat 39 gives 40. Without a Goto step, or
                    // without its Repeat value, the count is 1.
                    int cycles = gotoStep != null && gotoStep.Repeat.HasValue ? gotoStep.Repeat.Value + 1 : 1;

                    definition.Add(Line(Resources.ProgramNameLabel, program.Name));
                    definition.Add(Line("  " + Resources.NoOfCyclesLabel, cycles.ToString(CultureInfo.CurrentCulture)));
                    definition.Add(Line("  " + Resources.StepsLabel, temperatureSteps.Length.ToString(CultureInfo.CurrentCulture)));
                    for (int i = 0; i < temperatureSteps.Length; i++)
                    {
                        Step step = temperatureSteps[i];
                        // Temperature steps are numbered from 1 with Goto steps skipped, so these
                        // numbers can differ from Step.Number.
                        string prefix = string.Format(CultureInfo.CurrentCulture, "  {0}. ", i + 1);
                        if (step.Type == StepType.Gradient.ToString())
                        {
                            definition.Add(Line(prefix + Resources.GradientLabel, string.Format(CultureInfo.CurrentCulture, "{0:0.0} - {1:0.0} °C", step.GradientBeginTemperature, step.GradientEndTemperature)));
                        }
                        else
                        {
                            definition.Add(Line(prefix + Resources.TargetTemperatureLabel, string.Format(CultureInfo.CurrentCulture, "{0:0.0} °C", step.Temperature)));
                        }

                        // The sub-lines are indented to the prefix width so they line up under the
                        // step label in the text summary. For example, "  1. " gives five spaces.
                        // BuildHtml trims this indentation away.
                        string indent = new string(' ', prefix.Length);
                        definition.Add(Line(indent + Resources.DurationLabel, string.Format(CultureInfo.CurrentCulture, "{0:0} s", step.Duration)));
                        // The 0.0# format shows one or two decimals: 1 gives "1.0" and 2.25 gives
                        // "2.25".
                        definition.Add(Line(indent + Resources.RampLabel, string.Format(CultureInfo.CurrentCulture, "{0:0.0#} °C/s", step.Ramp)));
                        definition.Add(Line(indent + Resources.StepAcqsLabel, step.DimCategory != null ? step.DimCategory.Name : string.Empty));
                    }
                }

                sections.Add(Section(Resources.RunDefinitionLabel, definition));
            }

            // Detection format
            var measurement = new List<KeyValuePair<string, string>>();
            FactDetectionFormat[] channels = experiment.FactDetectionFormat.ToArray();
            measurement.Add(Line(Resources.NoOfChannelsLabel, channels.Length.ToString(CultureInfo.CurrentCulture)));
            if (channels.Length > 0)
            {
                // The first channel's mode applies to all channels. It decides whether each
                // channel lists quant and melt factors or an integration time.
                bool dynamicMode = channels[0].IsDynamicIntegrationTime ?? false;
                measurement.Add(Line(Resources.IntegrationTimeModeLabel, dynamicMode ? Resources.DynamicIntegrationTimeMode : Resources.ManualIntegrationTimeMode));
                foreach (FactDetectionFormat channel in channels)
                {
                    // A channel without a category gets empty channel and dye values.
                    measurement.Add(Line(Resources.ChannelLabel, channel.DimCategory != null ? channel.DimCategory.Qualifier : null));
                    measurement.Add(Line("  " + Resources.DyeLabel, channel.DimCategory != null ? channel.DimCategory.Name : null));
                    if (dynamicMode)
                    {
                        measurement.Add(Line("  " + Resources.QuantFactorLabel, string.Format(CultureInfo.CurrentCulture, "{0:0.##}", channel.QuantFactor)));
                        measurement.Add(Line("  " + Resources.MeltFactorLabel, string.Format(CultureInfo.CurrentCulture, "{0:0.##}", channel.MeltFactor)));
                    }
                    else
                    {
                        measurement.Add(Line("  " + Resources.IntergrationTimeLabel, string.Format(CultureInfo.CurrentCulture, "{0:0.##} s", channel.IntegrationTime)));
                    }
                }
            }

            sections.Add(Section(Resources.MeasurementLabel, measurement));

            // Analyses
            if (project != null && project.DimAnalysis.Count > 0)
            {
                var analyses = new List<KeyValuePair<string, string>>();
                foreach (DimAnalysis analysis in project.DimAnalysis)
                {
                    analyses.Add(Line(Resources.AnalysisLabel, analysis.Name));
                    analyses.Add(Line("  " + Resources.AnalysisTypeLabel, analysis.Type));
                    analyses.Add(Line("  " + Resources.AnalysisCreationDate, FormatDate(analysis.CreationDate)));
                    analyses.Add(Line("  " + Resources.AnalysisModificationDate, FormatDate(analysis.LastEditDate)));
                }

                sections.Add(Section(Resources.AnalysisLabel, analyses));
            }

            return sections;
        }

        /// <summary>
        /// Maps the two known event categories to their localized labels and shows any other
        /// category name as it is. An event without a category gets an empty label.
        /// </summary>
        private static string EventLabel(FactRunEvent runEvent)
        {
            string category = runEvent.EventCategory != null ? runEvent.EventCategory.Name : string.Empty;
            if (category == RunEventCategory.TransferError.ToString())
            {
                return Resources.TransferErrorLabel;
            }

            if (category == RunEventCategory.Saturation.ToString())
            {
                return Resources.SaturationLabel;
            }

            return category;
        }

        /// <summary>
        /// Melting events report program, temperature and dye. Any other event uses the PCR format,
        /// with cycle 0 when it is not a FactPcrEvent.
        /// </summary>
        private static string EventDescription(FactRunEvent runEvent)
        {
            string dye = runEvent.DyeCategory != null ? runEvent.DyeCategory.Name : string.Empty;
            FactMeltingEvent meltingEvent = runEvent as FactMeltingEvent;
            if (meltingEvent != null)
            {
                return string.Format(CultureInfo.CurrentCulture, Resources.MeltingEventDescriptionFormat, runEvent.ProgramId, meltingEvent.Temperature, dye);
            }

            FactPcrEvent pcrEvent = runEvent as FactPcrEvent;
            return string.Format(CultureInfo.CurrentCulture, Resources.PcrEventDescriptionFormat, runEvent.ProgramId, pcrEvent != null ? pcrEvent.Cycle : 0, dye);
        }

        /// <summary>
        /// A missing date becomes an empty string, so its line still appears with no value.
        /// </summary>
        private static string FormatDate(DateTime? date)
        {
            return date.HasValue ? date.Value.ToString(Resources.DateFormatString, CultureInfo.CurrentCulture) : string.Empty;
        }

        /// <summary>
        /// Null values become empty strings, so padding and encoding later never receive null.
        /// </summary>
        private static KeyValuePair<string, string> Line(string label, string value)
        {
            return new KeyValuePair<string, string>(label, value ?? string.Empty);
        }

        private static KeyValuePair<string, List<KeyValuePair<string, string>>> Section(string title, List<KeyValuePair<string, string>> lines)
        {
            return new KeyValuePair<string, List<KeyValuePair<string, string>>>(title, lines);
        }

        private static string BuildSummaryText(IEnumerable<KeyValuePair<string, List<KeyValuePair<string, string>>>> sections)
        {
            var text = new StringBuilder();
            foreach (var section in sections)
            {
                // Puts a blank line between sections, but not before the first one.
                if (text.Length > 0)
                {
                    text.AppendLine();
                }

                if (!string.IsNullOrEmpty(section.Key))
                {
                    text.AppendLine(section.Key);
                }

                foreach (var line in section.Value)
                {
                    // Pads labels to 32 characters so the values form a column. A label of 32
                    // characters or more gets no gap, so a 35-character label runs straight into
                    // its value.
                    text.AppendLine(line.Key.PadRight(SummaryLabelWidth) + line.Value);
                }
            }

            return text.ToString();
        }

        private static string BuildHtml(IEnumerable<KeyValuePair<string, List<KeyValuePair<string, string>>>> sections, string notes)
        {
            var html = new StringBuilder();
            html.AppendLine("<!DOCTYPE html>");
            // The stylesheet href is relative, so report_style.css is found only if it is in the
            // same folder as the page.
            html.AppendLine("<html><head><meta charset=\"utf-8\" /><title>Basic Information</title><link rel=\"stylesheet\" type=\"text/css\" href=\"report_style.css\" /></head><body>");
            html.AppendLine("<h1>Basic Information</h1>");
            foreach (var section in sections)
            {
                if (!string.IsNullOrEmpty(section.Key))
                {
                    html.AppendFormat("<h2>{0}</h2>", WebUtility.HtmlEncode(section.Key)).AppendLine();
                }

                html.AppendLine("<table>");
                foreach (var line in section.Value)
                {
                    // Labels and values are HTML-encoded. Labels are trimmed, so the text
                    // summary's indentation does not carry into the table.
                    html.AppendFormat("<tr><td>{0}</td><td>{1}</td></tr>", WebUtility.HtmlEncode(line.Key.Trim()), WebUtility.HtmlEncode(line.Value)).AppendLine();
                }

                html.AppendLine("</table>");
            }

            // The notes section is always written, even when there are no notes.
            html.AppendFormat("<h2>{0}</h2>", WebUtility.HtmlEncode(Resources.NotesLabel)).AppendLine();
            // pre-wrap keeps the line breaks and spaces of the notes. Null notes give an empty
            // paragraph.
            html.AppendFormat("<p style=\"white-space: pre-wrap\">{0}</p>", WebUtility.HtmlEncode(notes ?? string.Empty)).AppendLine();
            html.AppendLine("</body></html>");
            return html.ToString();
        }

        #endregion
    }
}
