using Telvimex.LC120.Analysis.RelQuant.DataModel;
using Telvimex.LC120.Infrastructure.Common.Analysis.Quant;

namespace Telvimex.LC120.Analysis.RelQuant.Services
{
    /// <summary>
    /// Calculates various ratios needed within relative quantification.
    /// </summary>
    public interface IRelQuantCalculator : IQuantCalculator<RelQuantStatisticalRow, RelQuantDataSource, RelQuantGeneSettings, RelQuantSampleSettings>
    {
        /// <summary>
        /// Calculates the gene reference data for the given statistical row.
        /// </summary>
        /// <param name="statisticalRow">The statistical row to calculate with.</param>
        /// <param name="dataModel">The current data model.</param>
        void CalculateGeneReferenceData(RelQuantStatisticalRow statisticalRow, RelQuantDataModel dataModel);

        /// <summary>
        /// Calculates the normalized ratio for the given statistical row.
        /// </summary>
        /// <param name="statisticalRow">The statistical row to calculate with.</param>
        /// <param name="dataModel">The current data model.</param>
        void CalculateNormalizedRatio(RelQuantStatisticalRow statisticalRow, RelQuantDataModel dataModel);

        /// <summary>
        /// Calculates the relative ratio for the given statistical row.
        /// </summary>
        /// <param name="statisticalRow">The statistical row to calculate with.</param>
        void CalculateRelativeRatio(RelQuantStatisticalRow statisticalRow);

        /// <summary>
        /// Calculates the scaled ratio for the given statistical row.
        /// </summary>
        /// <param name="statisticalRow">The statistical row to calculate with.</param>
        /// <param name="dataModel">The current data model.</param>
        void CalculateScaledRatio(RelQuantStatisticalRow statisticalRow, RelQuantDataModel dataModel);
    }
}
