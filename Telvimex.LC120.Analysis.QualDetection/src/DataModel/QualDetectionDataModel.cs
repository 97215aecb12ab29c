using System.Xml.Serialization;
using System.ComponentModel;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel;
using Xml = Telvimex.LC120.Analysis.QualDetection.DataModel.SchemasV1;

namespace Telvimex.LC120.Analysis.QualDetection.DataModel
{
    /// <summary>
    /// The data entities representing sample targets depending on <see cref="QualDetectionGeneSettings">settings</see>.
    /// </summary>
    public class QualDetectionDataModel : ExtendedAnalysisDataModel<QualDetectionDataSource, QualDetectionSettings, QualDetectionGeneSettings, QualDetectionSampleSettings>
    {
        #region Properties

        /// <summary>
        /// Gets the gene settings
        /// </summary>
        [XmlIgnore]
        public BindingList<QualDetectionGeneSettings> GeneSettings
        {
            // Returns null rather than throwing while no settings are attached, so bindings must
            // accept a null list; the list is the one held by Settings, not a copy.
            get { return (Settings!=null) ? Settings.GeneSettings : null; }
        }
              

        /// <summary>
        /// Gets or sets the settings name for the internal control dye.
        /// </summary>
        public string InternalControlDye { get; set; }

        #endregion
    }
}
