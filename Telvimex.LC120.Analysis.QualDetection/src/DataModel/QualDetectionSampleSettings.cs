using Telvimex.LC120.Infrastructure.Common.AnalysisModel;
using Telvimex.LC120.Infrastructure.Interface.Constants;

namespace Telvimex.LC120.Analysis.QualDetection.DataModel
{
    /// <summary>
    /// Defines settings for the quality detection analysis
    /// </summary>
    public class QualDetectionSampleSettings : SampleSettings
    {
        #region Methods

        /// <summary>
        /// Creates a qual detection specific sample setting as copy of <see cref="IAnalysisSettings.SampleSettings"/>.
        /// </summary>
        public override object Clone()
        {
            // The cast relies on CreateNewInstance returning this type; no qual detection specific
            // fields are copied beyond the base.
            return (QualDetectionSampleSettings)base.Clone();
        }

        #endregion
       
        #region SampleSettings Members
        
        /// <summary>
        /// Lets the base Clone create this derived type rather than a plain SampleSettings.
        /// </summary>
        protected override object CreateNewInstance()
        {
            return new QualDetectionSampleSettings();
        }

        #endregion
    }
}
