/*
 * Extends the extended analysis container with a list of statistical rows whose type must be a
 * QuantStatisticalRow over the same data-source and settings types. The property raises no change
 * notification, so bound controls aren't told when the list is replaced.
 */
using System.Collections.Generic;
using Telvimex.LC120.Infrastructure.Common.Controls.Plate;
using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Interface.Constants;
using Telvimex.LC120.Infrastructure.Common.Utils;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;

namespace Telvimex.LC120.Infrastructure.Common.AnalysisModel.Quant
{
    /// <summary>
    /// Container class for analysis data for QuantAnalysisView.
    /// </summary>
    public class QuantAnalysisDataContainer<TDataSource, TGeneSettings, TSampleSettings, TStatisticalRow>
        : ExtendedAnalysisDataContainer<TDataSource, TGeneSettings, TSampleSettings>
        where TDataSource: QuantDataSource<TGeneSettings, TSampleSettings>
        where TGeneSettings: QuantGeneSettings
        where TSampleSettings : SampleSettings
        where TStatisticalRow : QuantStatisticalRow<TDataSource, TGeneSettings, TSampleSettings>
    {
        /// <summary>
        /// Null until assigned.
        /// </summary>
        private List<TStatisticalRow> statisticalRows;

        /// <summary>
        /// A data source for the statistical row class.
        /// </summary>
        public List<TStatisticalRow> StatisticalRows
        {
            get
            {
                return statisticalRows;
            }
            set
            {
                // Stores the caller's list reference as is, so later edits the caller makes to
                // that list show through this property; null is accepted.
                statisticalRows = value;
            }
        }
    }
}
