using Telvimex.LC120.Infrastructure.Common.AnalysisModel;

namespace Telvimex.LC120.Analysis.QualDetection.DataModel
{
    /// <summary>
    /// Defines qual detection analysis specific parameters for analysis creation.
    /// </summary>
    public class QualDetectionCreationParameters : AnalysisCreationParameters
    {
        #region Properties
        /// <summary>
        /// Gets or sets the internalcontrol dye which will be checked or not in analysis.
        /// </summary>
        public string InternalControlDye { get; set; }
        #endregion
    }
}
