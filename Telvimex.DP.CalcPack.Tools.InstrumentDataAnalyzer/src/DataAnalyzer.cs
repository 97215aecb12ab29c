using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml;
using log4net;
using Telvimex.DP.CalcPack.AdfConfiguration.Exception;
using Telvimex.DP.CalcPack.Common.Cryptography;
using Telvimex.DP.CalcPack.Common.Exception;
using Telvimex.DP.CalcPack.Common.Extension;
using Telvimex.DP.CalcPack.Tools.Data;
using Telvimex.DP.CalcPack.Tools.InstrumentDataAnalyzer.Exceptions;
using Telvimex.DP.CalcPack.Tools.InstrumentDataAnalyzer.Interface;
using Telvimex.DP.CalcPack.Tools.InstrumentDataAnalyzer.Interface.Constant.Enumerations;
using Telvimex.DP.CalcPack.Tools.RawDataLib;

namespace Telvimex.DP.CalcPack.Tools.InstrumentDataAnalyzer
{
    /// <summary>
    ///   Implementation of IDataAnalyzer, takes the responsibility over the whole calculation chain, starting with the data parsing
    ///   until the final report generatation
    /// </summary>
    public class DataAnalyzer : IDataAnalyzer
    {
        /// <summary>
        ///   Logger
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Contains the algorithm configuration
        /// </summary>
        public ExecutionConfigurationHandler ConfigurationHandler { get; private set; }

        /// <summary>
        /// Indicate if input parameters should be returned 
        /// </summary>
        public bool ReturnInputParameter { get; set; }

        /// <summary>
        /// Contains the raw data to be processed
        /// </summary>
        private IEnumerable<RdfInputSet> RawData { get; set; }

        /// <summary>
        /// Indicates if the reporters shall be called also if an exception occurred
        /// </summary>
        private bool ExecuteReporterByException { get; set; }
        
        /// <summary>
        /// This function is used to switch the configuration between different runs.
        /// It's possible to switch any configuration at any given run. 
        /// </summary>
        /// <param name="configuration">All changed configuration in a dictionary with the ParameterIdentifier as a key and the new value</param>
        public void ChangeConfiguration(IDictionary<ParameterIdentifier, object> configuration)
        {
            // Changing configuration needs a loaded ADF; an empty or missing conditional sequence
            // means SetAdfDefinition has not succeeded yet.
            if (ConfigurationHandler.ConditionalSequence == null
                || ConfigurationHandler.ConditionalSequence.Count() == 0)
            {
                throw new AlgorithmDefinitionFileException(
                    "No adf file available. It's not possible to change any configuration. Please initialize the GCE with a valid adf file first.");
            }
            ConfigurationHandler.ChangeConfiguration(configuration);
        }

        /// <summary>
        ///  Initialises an instance of the GAC to use 
        /// </summary>
        /// <param name="algorithmPath">
        ///   path to folder containing algorithm but not reporter dll, 
        ///   if no path provided then it is assumed that the initialization only looks for algorithms in GAC
        /// </param>
        /// <param name="reporterPath">
        ///   path to folder containing reporter dll, 
        /// </param>
        /// <param name="executeReporterByException">
        ///  If this value is set the Reporters will be executed and return data independed if a ParseException or an 
        ///  ProcessingException occured. If this value is false the Reporters will<b> not </b> be executed and return no data
        ///  if an exception occurs.
        /// </param>
        public void Initialize(string algorithmPath, string reporterPath, bool executeReporterByException)
        {
            Initialize(false, algorithmPath, reporterPath, executeReporterByException);
        }

        /// <summary>
        ///  Initialises an instance of the GAC to use 
        /// </summary>
        /// <param name="reporterName">
        ///   Specifies the name of the reporter that shall be used (GAC)
        /// </param>
        /// <param name="executeReporterByException">
        /// If this value is set the Reporters will be executed and return data independed if a ParseException or an 
        ///  ProcessingException occured. If this value is false the Reporters will<b> not </b> be executed and return no data
        ///  if an exception occurs.
        /// </param>
        public void InitializeForGAC(string reporterName, bool executeReporterByException)
        {
            Initialize(true, null, reporterName, executeReporterByException);
        }

        /// <summary>
        /// Both public initializers end here; a non-GAC setup without an algorithm path is rejected
        /// before any handler is created.
        /// </summary>
        private void Initialize(bool useGac, string algorithmPath, string reporterPath, bool executeReporterByException)
        {
            ExecuteReporterByException = executeReporterByException;

            if (string.IsNullOrEmpty(algorithmPath) && !useGac)
            {
                Log.Error("Invalid initializing call. If the calculation engine shall not use the GAC then a library path is required.");
                throw new ArgumentException("Invalid initializing call. If the calculation engine shall not use the GAC then a library path is required.");
            }

            // A new handler replaces the previous one, so any loaded ADF and configuration changes
            // are lost on re-initialization.
            ConfigurationHandler = new ExecutionConfigurationHandler();
        
            if (useGac)
            {
                // In GAC mode the reporter name passed by InitializeForGAC is not forwarded to the
                // handler.
                ConfigurationHandler.Initialize(true, null, null);
            }
            else
            {
                ConfigurationHandler.Initialize(false, algorithmPath, reporterPath);
            }
            // Result data is cleared on the fresh handler, while RawData set earlier is kept.
            ClearAllRunData();
        }

        /// <summary>
        ///  Sets the algorithm definitions after verifying their signatures
        /// </summary>
        /// <param name="algorithmDefinition">
        ///  ADF Definition for the analyzer 
        /// </param>
        public void SetAdfDefinition(IEnumerable<XmlNode> algorithmDefinition)
        {
            // Every definition is verified before any is loaded, so one null or badly signed node
            // rejects the whole set and nothing reaches the handler.
            algorithmDefinition.ForEach(adfDefinition =>
            {
                if (adfDefinition == null)
                {
                    throw new ArgumentNullException("adfDefinition");
                }
                if (!RSACodec.VerifyXmlDocumentSignature(adfDefinition.OuterXml))
                {
                    throw new AlgorithmDefinitionHashMismatchException(
                    @"SetAdfDefinition(IEnumerable<XmlNode> algorithmDefinition) failed! 
                                                            The algorithm definition file has been tampered, and cannot be loaded. Please contact technical service!");
                }
            });

            ConfigurationHandler.Load(algorithmDefinition);
        }

        /// <summary>
        ///   Sets the algorithm definition after verifying its signature
        /// </summary>
        /// <param name="algorithmDefinition">
        ///  ADF Definition for the analyzer
        /// </param>
        public void SetAdfDefinition(XmlNode algorithmDefinition)
        {
            SetAdfDefinition(new[] { algorithmDefinition });
        }

        /// <summary>
        ///  Method to hand the calc engine the RawData to be calculated
        /// </summary>
        /// <param name="rawData"></param>
        public void SetRawData(IEnumerable<IEnumerable<XmlNode>> rawData)
        {
            // Each run file is parsed and collected, and all runs are stored together after the
            // loop; a parse failure aborts the rest with a ParseException wrapping the
            // ParsingException.
            var parsedRuns = new List<RdfInputSet>();
            rawData.ForEach(r =>
                                {
                                    RdfInputSet currentRawData;
                                    try
                                    {
                                        currentRawData = RawDataMapper.Instance.Parse(r.ToList());
                                    }
                                    catch (ParsingException ex)
                                    {
                                        throw new ParseException(
                                            GetType().FullName + ".ParseRunFile() failed!. Current run file : ", ex);
                                    }
                                    parsedRuns.Add(currentRawData);
                                });
            SetRawData(parsedRuns);
        }

        /// <summary>
        ///  Method to hand the calc engine the RawData to be calculated
        /// </summary>
        /// <param name="rawData"></param>
        public void SetRawData(RdfInputSet rawData)
        {
            SetRawData(new[] { rawData });
        }

        /// <summary>
        ///  Method to hand the calc engine the RawData to be calculated
        /// </summary>
        /// <param name="rawData"></param>
        public void SetRawData(IEnumerable<XmlNode> rawData)
        {
            SetRawData(new List<IEnumerable<XmlNode>> { rawData });
        }

        /// <summary>
        ///  Method to hand the calc engine the RawData to be calculated
        /// </summary>
        /// <param name="rawData"></param>
        public void SetRawData(IEnumerable<RdfInputSet> rawData)
        {
            // The sequence is stored as given, not copied; a lazy sequence is enumerated only when
            // Calculate runs.
            RawData = rawData;
        }

        /// <summary>
        ///  Method to start the calculation 
        /// </summary>
        /// <exception cref="ArgumentNullException"> If the RawData are still null</exception>
        /// <returns>
        ///   A collection of OutputSet<ProcessedCurve> filled with the calculated ProcessedCurve
        ///   The Numeric data is the data of the curve and their UncalibratedValues after the calc engine has calculated result for this curve. 
        /// </returns>
        public IEnumerable<OutputSet<ProcessedCurve>> Calculate()
        {
            // Calculation needs raw data set first; the message is passed as the parameter name of
            // the ArgumentNullException.
            if (RawData == null)
            {
                throw new ArgumentNullException(String.Format(CultureInfo.CurrentCulture, "Cannot execute calculation, because there are no raw data available."));
            }
            return ConfigurationHandler.AnalyzeInstrumentData(RawData, ExecuteReporterByException, ReturnInputParameter);
        }

        /// <summary>
        ///   Adds additional Information to each Xml Sequence or each sequence Name, which are definied at the index of the
        ///   <paramref name="information" />-collection.
        /// </summary>
        /// <param name="information" />
        /// <param name="type">
        ///   Indicates the InfoType of the Information and if it must match with one of the existing
        ///   RdfInputSet. E.g. For NonChipInfo it's not mandatory that there is a Sequence with the Namem but for SequenceInfo
        ///   InfoType and UserInfo there must be a sequence
        ///   with the same name as in the information dictionary
        /// </param>
        public void SetAdditionalInformation(IEnumerable<IDictionary<string, string>> information, InfoType type)
        {
            ConfigurationHandler.SetAdditionalInformation(information, type);
        }

        /// <summary>
        ///   Clears all stored calculation result. This call should be made if the results are not more needed. Maybe by
        ///   processing
        ///   the result data but before start the calculation of a new batch.
        /// </summary>
        public void ClearAllRunData()
        {
            ConfigurationHandler.ClearAllResultData();
        }

        /// <summary>
        ///   Get the RunBatch (or chip) Results as string(keys and values) based in a dictionary structure
        /// </summary>
        /// <exception cref="ReportModuleLoaderException">
        /// Thrown when not reporter were found
        /// </exception>
        /// <returns>
        ///   Returns a dictionary containing all RunBatch results.
        /// </returns>
        public IDictionary<string, string> GetRunBatchResults()
        {
            // Batch results come only from reporters, so with none loaded this throws instead of
            // returning an empty dictionary.
            if (ConfigurationHandler.ReportHandler.AvailableReports.Count() == 0)
            {
                throw new ReportModuleLoaderException("No Reporters were loaded! Results for RetrieveAllResults were not generated!");
            }

            return ConfigurationHandler.GetRunBatchResults;
        }

        /// <summary>
        ///   Get the Results of the calulation as string(keys and values) based in a dictionary structure
        /// </summary>
        /// <returns>
        ///   A list of XMLNode of results, one result per sequence.
        /// </returns>
        public IEnumerable<XmlNode> GetAllResultsXml()
        {
            return ConfigurationHandler.XmlResult;
        }

        /// <summary>
        ///   Get the Results of the calulation as typed struct. This might be prefered way it's next to the Xml the strongest
        ///   typed
        /// </summary>
        /// <returns>
        ///   A list of dictionaries of results, one result per sequence.
        /// </returns>
        public IEnumerable<IDictionary<string, string>> GetAllResultsDictionary()
        {
            return ConfigurationHandler.SpecimenResult;
        }
    }
}
