using System.Collections.Generic;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel.Quant;

namespace Telvimex.LC120.Infrastructure.Common.Analysis.Quant
{
    /// <summary>
    /// Defines functionality of Quant statistical method.
    /// </summary>
    /// <typeparam name="TStatisticalRow">Statistical row type.</typeparam>
    /// <typeparam name="TDataSource">Data source type.</typeparam>
    /// <typeparam name="TGeneSettings">Quant gene settings type.</typeparam>
    /// <typeparam name="TSampleSettings">Sample gene settings type.</typeparam>
    public interface IQuantCalculator<TStatisticalRow, TDataSource, TGeneSettings, TSampleSettings>
        where TStatisticalRow : QuantStatisticalRow<TDataSource, TGeneSettings, TSampleSettings>
        where TDataSource : QuantDataSource<TGeneSettings, TSampleSettings>
        where TGeneSettings : QuantGeneSettings
        where TSampleSettings : SampleSettings
    {
        /// <summary>
        /// Calculates Cq metric for statistical row.
        /// </summary>
        /// <param name="statisticalRow">Row which Cq statistic to calculate.</param>
        void CalculateCqStatistic(TStatisticalRow statisticalRow);

        /// <summary>
        /// Calculates standard curve.
        /// </summary>
        /// <param name="geneSetings">Settings of the calculating gene.</param>
        /// <param name="dataSourceRows">Data source rows.</param>
        /// <returns>True if the calculation process is successful, false otherwise.</returns>
        bool CalculateStandardCurve(QuantGeneSettings geneSetings, IEnumerable<TDataSource> dataSourceRows);
    }
}
