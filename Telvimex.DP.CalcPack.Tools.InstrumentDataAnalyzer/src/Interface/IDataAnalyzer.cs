using System.Collections.Generic;
using System.Xml;
using Telvimex.DP.CalcPack.Tools.Data;
using Telvimex.DP.CalcPack.Tools.InstrumentDataAnalyzer.Interface.Constant.Enumerations;

namespace Telvimex.DP.CalcPack.Tools.InstrumentDataAnalyzer.Interface
{
    /// <summary>
    /// The calculation chain of the calculation package: algorithm definition and raw data in,
    /// processed curves and reports out.
    /// </summary>
    public interface IDataAnalyzer
    {
        /// <summary>
        /// Indicates if input parameters should be returned with the results.
        /// </summary>
        bool ReturnInputParameter { get; set; }

        void Initialize(string algorithmPath, string reporterPath, bool executeReporterByException);

        void InitializeForGAC(string reporterName, bool executeReporterByException);

        void SetAdfDefinition(IEnumerable<XmlNode> algorithmDefinition);

        void SetAdfDefinition(XmlNode algorithmDefinition);

        void ChangeConfiguration(IDictionary<ParameterIdentifier, object> configuration);

        void SetRawData(IEnumerable<IEnumerable<XmlNode>> rawData);

        void SetRawData(IEnumerable<XmlNode> rawData);

        void SetRawData(RdfInputSet rawData);

        void SetRawData(IEnumerable<RdfInputSet> rawData);

        void SetAdditionalInformation(IEnumerable<IDictionary<string, string>> information, InfoType type);

        IEnumerable<OutputSet<ProcessedCurve>> Calculate();

        void ClearAllRunData();

        IDictionary<string, string> GetRunBatchResults();

        IEnumerable<XmlNode> GetAllResultsXml();

        IEnumerable<IDictionary<string, string>> GetAllResultsDictionary();
    }
}
