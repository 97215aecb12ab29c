using Telvimex.LC120.Infrastructure.Common.AnalysisModel;

namespace Telvimex.LC120.Analysis.QualDetection.DataModel
{
    /// <summary>
    /// Threshold gene settings extended by the internal control of the qual detection analysis.
    /// </summary>
    public class QualDetectionGeneSettings : ThresholdGeneSettings
    {
        #region Properties

        private string internalControl;
        /// <summary>
        /// Gets or sets the internal control.
        /// </summary>
        public string InternalControl
        {
            get { return internalControl; }
            set { internalControl = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Creates a copy of these gene settings including the internal control.
        /// </summary>
        public override object Clone()
        {
            // The base clone is created through CreateNewInstance, so the cast holds only while
            // that override returns this type.
            var clone = (QualDetectionGeneSettings)base.Clone();
            // Without this line a clone would lose its internal control, since the base class only
            // copies threshold fields.
            clone.InternalControl = InternalControl;
            return clone;
        }

        /// <summary>
        /// Returns the gene name.
        /// </summary>
        public override string ToString()
        {
            // Lists and combo boxes bound to these settings show the gene name through this.
            return GeneName;
        }

        #endregion

        #region GeneSettings Members

        /// <summary>
        /// Lets the base Clone build an instance of this derived type instead of a plain
        /// ThresholdGeneSettings.
        /// </summary>
        protected override object CreateNewInstance()
        {
            return new QualDetectionGeneSettings();
        }

        #endregion
    }
}
