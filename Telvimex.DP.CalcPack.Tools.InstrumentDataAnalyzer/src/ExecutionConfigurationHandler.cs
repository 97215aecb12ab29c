/*
 * Runs instrument-curve analysis driven by algorithm definition files (ADFs), with loading of
 * algorithm and reporter assemblies and writing of reports. Initialize must run first because it
 * creates the shared Session, the worker and the handlers that every other instance member uses.
 * Load then clears the session, parses the ADFs into ConditionalSequence and registers one
 * algorithm instance per needed algorithm in Session.AlgorithmInstances, keyed to its sequence's
 * ADF identifier. AnalyzeInstrumentData puts raw curves into the session and attaches any specimen
 * information given through SetAdditionalInformation. It then runs Calculate over each sequence
 * and lets the reporters read the session. ChangeConfiguration edits parameter values inside the
 * parsed sequences in place before a run.
 */
namespace Telvimex.DP.CalcPack.Tools.InstrumentDataAnalyzer
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using System.Xml;
    using System.Xml.XPath;

    using Telvimex.DP.CalcPack.AdfConfiguration.Interfaces;
    using Telvimex.DP.CalcPack.AdfConfiguration.Parser;
    using Telvimex.DP.CalcPack.Common.Compare;
    using Telvimex.DP.CalcPack.Common.Extension;
    using Telvimex.DP.CalcPack.Common.IO;
    using Telvimex.DP.CalcPack.Tools.Algorithm.Control;
    using Telvimex.DP.CalcPack.Tools.Data;
    using Telvimex.DP.CalcPack.Tools.InstrumentDataAnalyzer.Data;
    using Telvimex.DP.CalcPack.Tools.InstrumentDataAnalyzer.Exceptions;
    using Telvimex.DP.CalcPack.Tools.Reporting.Control;
    using Telvimex.DP.CalcPack.Tools.Reporting.Interfaces;
    using Telvimex.DP.CalcPack.Tools.Reporting.InstrumentDataAnalyzer.XmlReporter;

    using log4net;

    using OutputSet = Telvimex.DP.CalcPack.Tools.Data.OutputSet<Telvimex.DP.CalcPack.Tools.Data.ProcessedCurve>;

    public class ExecutionConfigurationHandler
    {
        /// <summary>
        /// One logger for the class, named after its declaring type.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        #region properties

        /// <summary>
        ///   returns the specimen result set produced by the session in its analysis function
        /// </summary>
        public IEnumerable<IDictionary<string, string>> SpecimenResult
        {
            get
            {
                // Forwards to Session, which is null until Initialize runs, so reading this or the
                // next two properties earlier throws NullReferenceException.
                return this.Session.SpecimenResult;
            }
        }

        /// <summary>
        ///   Gets the XmlResult of the session.
        /// </summary>
        public IEnumerable<XmlNode> XmlResult
        {
            get
            {
                // Holds nodes added by the generic XML reporter in AnalyzeInstrumentData and by
                // any reporter that writes into the session; cleared at the start of each
                // analysis.
                return this.Session.XmlResult;
            }
        }

        /// <summary>
        ///   returns the result of the reporter's
        /// </summary>
        public IDictionary<string, string> GetRunBatchResults
        {
            get
            {
                // Emptied by ClearAllResultData at the start of every analysis, so it only
                // reflects the latest run.
                return this.Session.RunBatchResults;
            }
        }

        /// <summary>
        /// Recreated on every Initialize call; Load, AnalyzeInstrumentData and the reporters all
        /// read and write this one instance.
        /// </summary>
        private Session Session
        {
            get;
            set;
        }

        /// <summary>
        /// Created once, on the first Initialize; later Initialize calls keep it.
        /// </summary>
        private AlgorithmHandler AlgorithmHandler
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the process module loader.
        /// </summary>
        public ReportHandler ReportHandler
        {
            // Assigned only when still null in Initialize, so a later call with another reporter
            // path keeps the first handler.
            get;
            private set;
        }

        /// <summary>
        /// Built from AlgorithmHandler, so both share the algorithms that Load has loaded.
        /// </summary>
        private Executor Executor
        {
            get;
            set;
        }

        /// <summary>
        ///   Gets the wrapped object that defines a collection of named valued pairs.
        /// </summary>
        public IEnumerable<IConditionalSequence> ConditionalSequence
        {
            // Set by Load; Calculate runs these sequences in this order, and the instance
            // ChangeConfiguration edits them.
            get;
            private set;
        }

        /// <summary>
        ///   gets the configured background worker.
        /// </summary>
        private BackgroundWorker Worker
        {
            // Progress-reporting worker passed to AlgorithmHandler and to every Executor.Analyze
            // call; replaced on every Initialize.
            get;
            set;
        }

        #region AdditionalInfo
        /// <summary>
        /// Set together with SpecimenInformation by SetAdditionalInformation; both stay in effect
        /// for every later analysis until set again.
        /// </summary>
        private Interface.Constant.Enumerations.InfoType InformationType
        {
            get; set;
        }

        /// <summary>
        /// One dictionary per specimen parameter set; null or empty means no information is
        /// attached to curves.
        /// </summary>
        private IEnumerable<IDictionary<string, string>> SpecimenInformation
        {
            get; set;
        }
        #endregion AddiditionalInfo
        #endregion properties

        #region functions

        /// <summary>
        /// Copies specimen key/value pairs onto curves as parameters. For PalmSens data the single
        /// dictionary goes to every curve; otherwise each dictionary goes only to the curves whose
        /// position, and optional filter, match. Any failure inside is rethrown as
        /// InvalidOperationException, which AnalyzeInstrumentData turns into ProcessingException.
        /// </summary>
        public static void SetAdditionalInfosToCurves(
            IEnumerable<OriginalCurve> curves,
            IEnumerable<IDictionary<string, string>> information,
            Interface.Constant.Enumerations.InfoType type)
        {
            // Null or empty information leaves the curves untouched and throws nothing.
            if (information != null && information.Count() > 0)
            {
                try
                {
                    if (type == Interface.Constant.Enumerations.InfoType.PalmSens)
                    {
                        // A second dictionary would stand for another run; the
                        // ArgumentOutOfRangeException is caught below and rewrapped.
                        if (information.Count() > 1)
                        {
                            throw new ArgumentOutOfRangeException(
                                "Its not possible to handle more then one run at once. additional information contains more" +
                                " than one dictionary." + type);
                        }

                        // No position matching here: every curve gets all pairs of the one
                        // dictionary.
                        AddParamToCurve(curves, information.SingleOrDefault());
                    }
                    else
                    {
                        information.ForEach(
                            parameterSet =>
                            {
                                // Each entry returned for the "SpecimenPosition" value gives a
                                // Position and an optional Filter that select the curves for this
                                // dictionary.
                                InformationCarrier.SplitPosition(parameterSet, "SpecimenPosition").ForEach(
                                    position =>
                                    {
                                        // Compares the invariant string form of the curve's
                                        // "Amplification Position" value with the position; Single
                                        // throws when a curve has none or several such parameters,
                                        // which ends the whole call.
                                        IEnumerable<OriginalCurve> curvesForInfos =
                                            curves.Where(
                                                cu =>
                                                    Convert.ToString(cu.GetParametersFromName("Amplification Position").Single().Value, CultureInfo.InvariantCulture) == position.Position);

                                        // With a filter only curves whose "Filter" value has the
                                        // same invariant string form stay; without one, all curves
                                        // at that position get the dictionary.
                                        if (position.Filter != null)
                                        {
                                            // search just for filtered curves
                                            curvesForInfos =
                                                curvesForInfos.Where(
                                                    cu =>
                                                        Convert.ToString(cu.GetParametersFromName("Filter").Single().Value, CultureInfo.InvariantCulture) == Convert.ToString(position.Filter, CultureInfo.InvariantCulture));
                                        }

                                        // The Where queries above are lazy, so the matching and
                                        // its Single checks run while the parameters are being
                                        // added.
                                        AddParamToCurve(curvesForInfos, parameterSet);
                                    });
                            });
                    }
                }
                catch (Exception e)
                {
                    // Covers every error above, including a rejected PalmSens count and a failed
                    // parameter write, under one message; the original stays as the inner
                    // exception.
                    Log.Error("SetAdditionalInfosToCurves(...) failed! No sample information available in specimen collection");
                    throw new InvalidOperationException("SetAdditionalInfosToCurves(...) failed! No sample information available in specimen collection", e);
                }
            }
        }

        /// <summary>
        /// Writes every pair onto every given curve: an existing parameter of that name is
        /// overwritten, otherwise a new string parameter is added. Values stay strings either way.
        /// </summary>
        private static void AddParamToCurve(IEnumerable<OriginalCurve> curvesForInfos, IEnumerable<KeyValuePair<string, string>> parameterSet)
        {
            curvesForInfos.ForEach(
                curve =>
                {
                    parameterSet.ForEach(
                        (parameter) =>
                        {
                            try
                            {
                                // Single throws when a curve holds two parameters with the same
                                // name; that error is wrapped below.
                                if (curve.GetParametersFromName(parameter.Key).Any())
                                {
                                    curve.GetParametersFromName(parameter.Key).Single().Value = parameter.Value;
                                }
                                else
                                {
                                    // New parameters get the template path "Curve" plus the key
                                    // and the type string, e.g. key "Donor" becomes ["Curve",
                                    // "Donor"].
                                    curve.Parameters.Add(
                                        new Parameter(
                                            new ParameterTemplate(
                                                new string[] { "Curve", parameter.Key }, typeof(string)),
                                            parameter.Value));
                                }
                            }
                            catch (Exception e)
                            {
                                // Wraps any failure with the key, value and curve id so the caller
                                // can tell which pair failed.
                                throw new ArgumentNullException("Couldn't add parameter " + parameter.Key + ", " + parameter.Value + " to curve " + curve.Id, e);
                            }
                        });
                });
        }

        /// <summary>
        /// Changes the configuration.
        /// </summary>
        /// <param name="config">
        /// The config.
        /// </param>
        /// <param name="conditionalSequences">
        /// The condition lists.
        /// </param>
        public static void ChangeConfiguration(IDictionary<ParameterIdentifier, object> config, IEnumerable<IConditionalSequence> conditionalSequences)
        {
            // Sets the values of parsed parameters in place. Each config entry is applied to the
            // sequences whose ADF identifier matches its own, and every matching parameter in that
            // sequence gets the value. Entries that match no sequence are skipped without error.
            conditionalSequences.ForEach(
                condSeq =>
                {
                    // Case-insensitive, so an entry for "main.adf" also changes a sequence
                    // identified as "MAIN.ADF".
                    var sequcenceChanges = config.Where(c => c.Key.AdfFileIdentifier.Equals(condSeq.AdfIdentifier, StringComparison.OrdinalIgnoreCase));

                    sequcenceChanges.ForEach(
                        change =>
                        {
                            // get all parameters from ConfigurationList
                            var toChange = GetParameterValueOnSequence(condSeq, change.Key);

                            // set parameter
                            toChange.ForEach(p => { p.Value = change.Value; });
                            // Checked after the assignment; when it throws, changes from earlier
                            // entries and sequences stay applied.
                            if (toChange.Count() == 0)
                            {
                                throw new ArgumentException("No parameter with id '" + change.Key.ParameterId + "' found in configuration. Can't change configuration.");
                            }
                        });
                });
        }

        /// <summary>
        /// Gets the parameter value for specified condition list and process module id.
        /// </summary>
        /// <param name="sequence">
        /// The sequence.
        /// </param>
        /// <param name="paramId">
        /// The param id.
        /// </param>
        /// <returns>
        /// a parameter
        /// </returns>
        private static IEnumerable<Parameter> GetParameterValueOnSequence(IConditionalSequence sequence, ParameterIdentifier paramId)
        {
            // Collects the sequence's global parameters with the id first, then those from the
            // condition tree; global parameters are never filtered by condition.
            var parameters = new List<Parameter>();

            // Global parameter sets can hold the id more than once; every match is returned.
            parameters.AddRange(sequence.GlobalParameters.SelectMany(
                p => p.Parameters.Parameters.Where(para => para.Template.Id == paramId.ParameterId)));

            parameters.AddRange(GetParameterRecursive(sequence.ConditionalGroup, paramId));

            return parameters;
        }

        /// <summary>
        /// Gets the parameter recursive.
        /// </summary>
        /// <param name="group">
        /// The condition group.
        /// </param>
        /// <param name="paramId">
        /// The process module parameter.
        /// </param>
        /// <returns>
        /// a parameter
        /// </returns>
        private static IEnumerable<Parameter> GetParameterRecursive(IConditionGroup group, ParameterIdentifier paramId)
        {
            // Walks the condition tree depth-first and returns the parameters with the id. A null
            // group or a group without conditions yields an empty list.
            var parameters = new List<Parameter>();
            if (group != null && group.Conditions.Any())
            {
                foreach (var cond in group.Conditions)
                {
                    // Nested groups are searched whether or not this condition matches, so its
                    // children's parameters come before its own.
                    parameters.AddRange(GetParameterRecursive(cond.ConditionGroup, paramId));
                    bool condition = true;
                    // For condition-specific ids only conditions whose operation holds against
                    // ConditionValue count; otherwise every condition counts.
                    if (paramId.ConditionSpecificParameter)
                    {
                        condition = OperationComparing.Compare(cond.Operation, cond.Value, paramId.ConditionValue);
                    }

                    // The condition result only decides whether this condition's own library
                    // configurations are searched.
                    if (condition && cond.LibraryConfigurations.Any())
                    {
                        parameters.AddRange(cond.LibraryConfigurations.SelectMany(
                            libs => libs.Parameters.Parameters.Where(para => para.Template.Id == paramId.ParameterId)));
                    }
                }
            }

            return parameters;
        }

        /// <summary>
        /// Analyzes the instrument data.
        /// </summary>
        /// <param name="rawData">
        /// The raw data.
        /// </param>
        /// <param name="executeReporterByException">
        /// Flag if reporter should be executed even if an exception occurred
        /// </param>
        ///
        /// <param name="reportInputParams">
        /// Flag if input params should be added to report
        /// </param>
        /// <returns>
        /// A collection of process modules output sets.
        /// </returns>
        internal IEnumerable<OutputSet> AnalyzeInstrumentData(IEnumerable<RdfInputSet> rawData, bool executeReporterByException, bool reportInputParams)
        {
            // Clears results of the previous run so the result properties only reflect this one.
            this.ClearAllResultData();

            var postAnalyzeCurves = new List<OriginalCurve>();

            // OriginalCurves is also cleared in the finally block; clearing here keeps curves from
            // an earlier aborted call out of this run.
            this.Session.OriginalCurves.Clear();
            List<OutputSet> outputSets = new List<OutputSet>();

            try
            {
                rawData.ForEach(r =>
                {
                    // First Add Parameters, then add CurveCollection, cause session creates a copie of CurveCollection (which doesn't include parameters)
                    this.Session.Add(r);
                    // Keeps the caller's curve objects, which carry the raw data's parameters,
                    // apart from the copies the session holds.
                    postAnalyzeCurves.AddRange(r);
                });

                // Add additioanl info to sample curves 
                SetAdditionalInfosToCurves(this.Session.OriginalCurves, this.SpecimenInformation, this.InformationType);

                // The array length comes from the session's curve count; CopyTo throws
                // ArgumentException if postAnalyzeCurves holds more curves than that.
                OriginalCurve[] inputSet = new OriginalCurve[this.Session.OriginalCurves.Count];
                postAnalyzeCurves.CopyTo(inputSet, 0);

                var collection = new Collection<OriginalCurve>();
                inputSet.ForEach(collection.Add);

                // With the flag a failing calculation does not stop the run: the error is recorded
                // and reports are still created.
                if (executeReporterByException)
                {
                    try
                    {
                        outputSets = this.Calculate(collection, reportInputParams);
                    }
                    catch (Exception ex)
                    {
                        // Each raw data set gets an "AlgorithmException" parameter with the
                        // message; outputSets stays the empty list it was set to above.
                        rawData.ForEach(rdf => rdf.Parameters.Add(
                             new Parameter(new ParameterTemplate("AlgorithmException", typeof(string)), ex.Message)));
                    }
                }
                else
                {
                    outputSets = this.Calculate(collection, reportInputParams);
                }

                // add result to xml results
                if (outputSets.Count != 0)
                {
                    // The generic XML result is only added here when no reporter named "Generic
                    // xml Report" is loaded, so that reporter is not run twice.
                    if (!ReportHandler.AvailableReports.Any(r => r.Name == "Generic xml Report"))
                    {
                        GenericXmlReporter.CreateReport(rawData, reportInputParams).ForEach(this.Session.XmlResult.Add);
                    }
                }

                // Reports run when something was calculated, or when a failure was recorded under
                // the flag; otherwise no reporter runs.
                if (executeReporterByException || outputSets.Count != 0)
                {
                    // create reports
                    this.ReportHandler.AvailableReports.ForEach(r => r.Instance.CreateReport(this.Session, rawData));
                }
            }
            catch (InvalidOperationException e)
            {
                // Only InvalidOperationException, such as one raised by
                // SetAdditionalInfosToCurves, is turned into ProcessingException; other exceptions
                // pass up unchanged.
                throw new ProcessingException(GetType().FullName + ".AnalyzeInstrumentData() failed! " + e.Message, e);
            }
            finally
            {
                // need to be cleared, curve references will be hold otherwise
                this.Session.OriginalCurves.Clear();
            }

            // Empty when no sequence produced output or when the calculation failed under the
            // flag.
            return outputSets;
        }

        /// <summary>
        /// Calculates the specified input set.
        /// </summary>
        /// <param name="inputSet">
        /// The input set.
        /// </param>
        /// <param name="addInputParameter">
        /// The add input parameter.
        /// </param>
        /// <returns>
        /// a list with output sets
        /// </returns>
        private List<OutputSet> Calculate(Collection<OriginalCurve> inputSet, bool addInputParameter)
        {
            // Runs each sequence over the same input collection, with the algorithm instances Load
            // registered for that sequence's ADF identifier, and concatenates the output sets in
            // sequence order.
            var outputSets = new List<OutputSet>();

            this.ConditionalSequence.ForEach(seq =>
            {
                // String Equals here is case-sensitive, unlike the identifier match in
                // ChangeConfiguration.
                var instances = this.Session.AlgorithmInstances.Where(a => a.Value.Equals(seq.AdfIdentifier)).Select(k => k.Key);

                // add result to input for next step
                outputSets.AddRange(this.Executor.Analyze(inputSet, this.Worker, seq, instances, addInputParameter));
            });

            return outputSets;
        }

        #region ConfigurationAccess
        /// <summary>
        /// Works on the sequences from the last Load; calling it before Load passes a null sequence
        /// list.
        /// </summary>
        internal void ChangeConfiguration(IDictionary<ParameterIdentifier, object> config)
        {
            ChangeConfiguration(config, this.ConditionalSequence);
        }

        /// <summary>
        /// Initializes the distributor.
        /// </summary>
        /// <param name="useGac">The use GAC.</param>
        /// <param name="algorithmLibraryPath">The algorithm library path.</param>
        /// <param name="reporterLibraryPath">The reporter library path.</param>
        /// <exception cref="ProcessModuleLoaderException">Exception Panel.</exception>
        public void Initialize(bool useGac, string algorithmLibraryPath, string reporterLibraryPath)
        {
            // Worker and Session are new on every call, which discards any loaded configuration
            // and results.
            this.Worker = new BackgroundWorker
            {
                WorkerReportsProgress = true
            };
            this.Session = new Session();

            try
            {
                // Each handler is created only if missing, so only the first successful call's
                // paths and GAC flag take effect.
                if (this.AlgorithmHandler == null)
                {
                    this.AlgorithmHandler = new AlgorithmHandler(algorithmLibraryPath, useGac, this.Worker);
                }

                if (this.ReportHandler == null)
                {
                    this.ReportHandler = new ReportHandler(reporterLibraryPath, useGac);
                }

                if (this.Executor == null)
                {
                    this.Executor = new Executor(this.AlgorithmHandler);
                }
            }
            catch (System.IO.DirectoryNotFoundException e)
            {
                // The message carries the algorithm library path and the stack traces; the
                // original exception is kept as the inner exception.
                throw new ProcessModuleLoaderException(this.GetType().FullName + ".LoadProcessModules() failed! Please check AlgorithmLibrary file path: " + algorithmLibraryPath + " " + e.StackTrace + " " + (e.InnerException != null ? e.InnerException.StackTrace : string.Empty), e);
            }
            catch (Exception e)
            {
                throw new ProcessModuleLoaderException(this.GetType().FullName + ".LoadProcessModules() failed! " + e.StackTrace, e);
            }
        }
        #endregion configurationAccess

        #region Setter
        /// <summary>
        /// Sets the additional information.
        /// </summary>
        /// <param name="information">
        /// The information.
        /// </param>
        /// <param name="type">
        /// The type.
        /// </param>
        internal void SetAdditionalInformation(IEnumerable<IDictionary<string, string>> information, Interface.Constant.Enumerations.InfoType type)
        {
            this.SpecimenInformation = information;
            this.InformationType = type;
        }
        #endregion Setter

        #region PublicFunctions

        /// <summary>
        ///   Loads the specified session file as an XmlDocument.
        /// </summary>
        /// <param name="adfs"> The ADF as File. </param>
        internal void Load(IEnumerable<IXPathNavigable> adfs)
        {
            // Empties the session first, then parses the ADFs. Version 1.x input is converted to
            // 2.x after loading its algorithms. Version 2 input has its reporters loaded per
            // sequence. Finally every needed algorithm is instantiated and mapped to its
            // sequence's ADF identifier.
            this.Session.ClearSession();
            bool parseOnlyAlgorihtmLibrary = true;

            // Only the first ADF's version is read; an empty sequence makes First throw.
            double version = AdfDefinitionParser.GetSessionVersion(adfs.First());
            if (version < 2)
            {
                parseOnlyAlgorihtmLibrary = false;

                // ReparseAdf1.x
                if (adfs.Count() > 1)
                {
                    // Only one 1.x file can be converted, so a second one is refused before
                    // anything is loaded.
                    throw new AdfConfiguration.Exception.AlgorithmDefinitionFileException("If GCE is used for adf version 1.x than only one adf file can be parsed.");
                }

                // need to load algorithm first, then it's possible to re-parse adf 1.x to 2.x
                var algoCategories = new List<AlgorithmTemplate>();
                // Reads the assembly list from the "algorithmsLibrairies" and "algorithm"
                // elements, spelled as in the file format.
                var assemblies = AdfDefinitionParser.GetAssemblyToLoad(adfs.First().GetXDocument().Root, "algorithmsLibrairies", "algorithm");
                assemblies.ForEach(algo => algoCategories.Add(this.AlgorithmHandler.LoadAlgorithm(algo)));

                // From here on adfs holds only the converted 2.x document, so parsing and schema
                // checks see the converted form.
                adfs = new[] { AdfConverter.ConvertAdfv1ToAdfv2(adfs.First().GetXDocument(), null, null, algoCategories).Root.GetXmlNode() };

            // Runs only for converted 1.x files, where all reporters in the reporter path are
            // loaded instead of the per-sequence ones.
            this.ReportHandler.LoadAllReporterFromPath();
            }

            // parseOnlyAlgorihtmLibrary is false only for converted 1.x input.
            this.ConditionalSequence = AdfDefinitionParser.Parse(adfs, parseOnlyAlgorihtmLibrary);

            // store parameter identifiers
            this.ConditionalSequence.ForEach(r => this.Session.SequenceNames.Add(r.SequenceName));

            // validate adf against schema
            adfs.ForEach(
                adf =>
                {
                    // Validation runs after parsing, so an invalid file has already replaced
                    // ConditionalSequence when this throws.
                    XmlSchemaValidator.ValidateFile(adf, Properties.Resources.AdfV2Schema);
                });

            this.ConditionalSequence.ForEach(
                cs =>
                {
                    cs.NeededAlgorithms.ForEach(
                        toLoad =>
                        {
                            // create instances of used algorithms and assigned instance id to the instance
                            AlgorithmTemplate loadedAlgorithms = this.AlgorithmHandler.LoadAlgorithm(toLoad);
                            // The instance name joins all sequence names, e.g. sequences "A" and
                            // "B" give "A|B", paired with the algorithm's id from the ADF.
                            AlgorithmInstance createdInstance = loadedAlgorithms.CreateInstance(string.Join("|", this.Session.SequenceNames), toLoad.Id);
                            this.Session.AlgorithmInstances.Add(createdInstance, cs.AdfIdentifier);
                    });

                    // dynamic loading of reporter assembly
                    if (version == 2)
                    {
                        // Runs only when the version is exactly 2: version 2.5 loads no reporters
                        // here, and 1.x loaded all of them above.
                        cs.NeededReports.ForEach(report => this.ReportHandler.LoadReporterFromAssemblyFullName(report.AdapterFullName, report.Name, report.AdapterVersion, report.AssemblyName));
                    }
                });
        }

        /// <summary>
        ///   Clears the session of all result data.
        /// </summary>
        internal void ClearAllResultData()
        {
            // Each collection is cleared only when present; Session itself must already exist, so
            // Initialize has to run first.
            if (this.Session.SpecimenResult != null)
            {
                this.Session.SpecimenResult.Clear();
            }

            if (this.Session.RunBatchResults != null)
            {
                this.Session.RunBatchResults.Clear();
            }

            if (this.Session.XmlResult != null)
            {
                this.Session.XmlResult.Clear();
            }
        }
        #endregion PublicFunctions

        #endregion functions
    }
}
