using Telvimex.LC120.Infrastructure.Common.AnalysisModel.Quant;

namespace Telvimex.LC120.Analysis.AbsQuant.DataModel
{
    /// <summary>
    /// Defines a statistical row for abs quant.
    /// </summary>
    public class AbsQuantStatisticalRow : QuantStatisticalRow<AbsQuantDataSource, AbsQuantGeneSettings, AbsQuantSampleSettings>
    {
        #region Properties

        #region Column : Conc. Error
        /// <summary>
        /// The absolute concentration error of the group.
        /// </summary>
        public double? ConcentrationError
        {
            get { return concentrationError; }
            // Raises a change notification on every set, even when the value is unchanged.
            set
            {
                concentrationError = value;
                RaisePropertyChanged("ConcentrationError");
            }
        }
        /// <summary>
        /// Null means no error has been calculated for the group.
        /// </summary>
        private double? concentrationError;
        #endregion

        #region Column : Conc. Mean
        /// <summary>
        /// The absolute concentration mean of the group.
        /// </summary>
        public double? ConcentrationMean
        {
            get { return concentrationMean; }
            set
            {
                concentrationMean = value;
                RaisePropertyChanged("ConcentrationMean");
            }
        }
        /// <summary>
        /// Null means no mean has been calculated for the group.
        /// </summary>
        private double? concentrationMean;
        #endregion

        #endregion
    }
}
