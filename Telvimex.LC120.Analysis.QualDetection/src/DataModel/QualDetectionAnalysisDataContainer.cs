using Serialization = Telvimex.LC120.Analysis.QualDetection.DataModel.Schemas.QualDetectionGeneral;
using Calculated = Telvimex.LC120.Analysis.QualDetection.DataModel.Schemas.QualDetectionCalculated;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel;

namespace Telvimex.LC120.Analysis.QualDetection.DataModel
{
    /// <summary>
    /// Holds the data of the <see cref="QualDetectionDataSource">sample sources</see>, the
    /// analysis settings for the <see cref="QualDetectionGeneSettings">gene</see> and
    /// <see cref="QualDetectionSampleSettings">sample</see> settings.
    /// </summary>
    public class QualDetectionAnalysisDataContainer : ExtendedAnalysisDataContainer<QualDetectionDataSource, QualDetectionGeneSettings, QualDetectionSampleSettings>
    {
        /// <summary>
        /// The deserialized version of the last read general analysis data
        /// </summary>
        public Serialization::qualDetectionDataModelGeneralType GeneralLoadedData { get; set; }

        /// <summary>
        /// The deserialized version of the last read calculated analysis data
        /// </summary>
        public Calculated::qualDetectionDataModelCalculatedType CalculatedLoadedData { get; set; }
    }
}
