using Telvimex.LC120.Analysis.AbsQuant.DataModel;
using Telvimex.LC120.Infrastructure.Common.Analysis.Quant;

namespace Telvimex.LC120.Analysis.AbsQuant.Services
{
    /// <summary>
    /// The Absolute Quantification Analysis calculator interface.
    /// </summary>
    public interface IAbsQuantCalculator : IQuantCalculator<AbsQuantStatisticalRow, AbsQuantDataSource, AbsQuantGeneSettings, AbsQuantSampleSettings>
    {
        /// <summary>
        /// Calculates the concentration of the each unknown sample.
        /// </summary>
        /// <param name="statisticalRow">
        /// The statistical row.
        /// </param>
        /// <remarks>
        /// Concentration data is recalculated but <see cref="AbsQuantStatisticalRow.Call"/> or <see cref="AbsQuantStatisticalRow.Cq"/> or <see cref="AbsQuantStatisticalRow.Standard"/> properties should not be changed.
        /// </remarks>
        void CalculateConcentration(AbsQuantStatisticalRow statisticalRow);
    }
}
