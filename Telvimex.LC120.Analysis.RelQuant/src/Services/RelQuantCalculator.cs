/*
 * Computes relative quantification results for statistical rows and their data sources:
 * per-reference-gene Cq statistics, a relative ratio against the reference genes, a normalized
 * ratio against a run calibrator row, and a scaled ratio against a study calibrator row. The
 * public methods depend on one another through the properties they write.
 * CalculateGeneReferenceData fills GeneReferenceData, which every other calculation requires.
 * CalculateRelativeRatio then fills RelativeRatio and its error, which the normalized and scaled
 * calculations read from both the row and its calibrator row. Each error is propagated as the
 * square root of a sum of squared terms of ratio divided by gene count times the natural log of
 * efficiency, weighted by Cq variance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.CompositeUI;
using Telvimex.LC120.Analysis.RelQuant.DataModel;
using Telvimex.LC120.Infrastructure.Common.Analysis.Quant;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel.Quant;
using Telvimex.LC120.Infrastructure.Interface.Constants;
using Telvimex.LC120.Infrastructure.Interface.Services;

namespace Telvimex.LC120.Analysis.RelQuant.Services
{
    /// <summary>
    /// A service for the calculation of the quantification results.
    /// </summary>
    public class RelQuantCalculator : QuantCalculator<RelQuantStatisticalRow, RelQuantDataSource, RelQuantGeneSettings, RelQuantSampleSettings>, IRelQuantCalculator
    {
        #region Fields

        /// <summary>
        /// Multiplies the row-level relative ratio in CalculateRelativeRatioWithError; at 1 it
        /// leaves that ratio unchanged.
        /// </summary>
        private const double K = 1;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="RelQuantCalculator" /> class.
        /// </summary>
        /// <param name="mathService">A service that provides basic mathematical and statistics functionality.</param>
        /// <exception cref="System.ArgumentNullException">
        /// <para><paramref name="mathService"/> is a null reference.</para>
        /// </exception>
        public RelQuantCalculator([ServiceDependency] IMathService mathService)
            : base(mathService)
        {
        }

        #endregion
        
        #region Methods

        /// <summary>
        /// Calculates the gene reference data.
        /// </summary>
        /// <param name="statisticalRow">The statistical row.</param>
        /// <param name="dataModel">The data model.</param>
        /// <exception cref="System.ArgumentNullException">
        /// <para><paramref name="statisticalRow"/> is a null reference.</para>
        /// <para>or</para>
        /// <para><paramref name="dataModel"/> is a null reference.</para>
        /// </exception>
        /// <exception cref="System.InvalidOperationException">
        /// <para>An error occurred while calculating gene reference data.</para>
        /// </exception>
        public void CalculateGeneReferenceData(RelQuantStatisticalRow statisticalRow, RelQuantDataModel dataModel)
        {
            // Argument checks come first so that neither row property is overwritten on invalid
            // input.
            if (null == statisticalRow)
            {
                throw new ArgumentNullException("statisticalRow");
            }
            
            if (null == dataModel)
            {
                throw new ArgumentNullException("dataModel");
            }
            
            // Collects the reference data sources of every gene for this row's sample, sample type
            // and condition, skipping excluded and settings-removed sources; ToArray stores a
            // fixed snapshot instead of a lazy query over the model.
            statisticalRow.ReferenceDataSources = dataModel.DataSource.Where(
                    d => !d.Excluded
                         && !d.RemovedBySettings
                         && d.SampleName == statisticalRow.SampleName
                         && d.SampleType == statisticalRow.SampleType
                         && d.ConditionName == statisticalRow.Condition
                         && d.IsReference).ToArray();

            // Sources without a Cq are dropped, and the rest are grouped by their GeneSettings
            // object, giving one entry per reference gene with the mean and sample variance of its
            // Cqs; for example, Cqs 20, 21 and 22 give a CqMean of 21.
            statisticalRow.GeneReferenceData = statisticalRow.ReferenceDataSources
                .Where(d => d.Cq.HasValue)
                .GroupBy(d => d.GeneSettings)
                .Select(g => new GeneReferenceData { Gene = g.Key, CqMean = MathService.ArithmeticMean(g.Select(r => r.Cq.Value).ToArray()), CqVariance = MathService.VarianceForSample(g.Select(r => r.Cq.Value).ToArray()) }).ToArray();
        }

        /// <summary>
        /// Calculates the normalized ratio.
        /// </summary>
        /// <param name="statisticalRow">The statistical row.</param>
        /// <param name="dataModel">The data model.</param>
        /// <exception cref="System.ArgumentNullException">
        /// <para><paramref name="statisticalRow"/> is a null reference.</para>
        /// <para>or</para>
        /// <para><paramref name="dataModel"/> is a null reference.</para>
        /// </exception>
        /// <exception cref="System.InvalidOperationException">
        /// <para>To calculate the normalized ratio, gene reference data have to be provided.</para>
        /// <para>or</para>
        /// <para>To calculate the normalized ratio, calibrator gene reference data have to be provided.</para>
        /// </exception>
        public void CalculateNormalizedRatio(RelQuantStatisticalRow statisticalRow, RelQuantDataModel dataModel)
        {
            if (null == statisticalRow)
            {
                throw new ArgumentNullException("statisticalRow");
            }
            
            if (null == dataModel)
            {
                throw new ArgumentNullException("dataModel");
            }
            
            // GeneReferenceData must already be set by CalculateGeneReferenceData, and
            // RelativeRatio by CalculateRelativeRatio, because the normalized ratio divides
            // relative ratios.
            if (null == statisticalRow.GeneReferenceData)
            {
                throw new InvalidOperationException("To calculate the normalized ratio, gene reference data have to be provided.");
            }

            // The error term for the target gene's own Cq spread (GeneNumber 1); it is added only
            // to the row-level error, not to the per-source errors.
            var statisticalRowRatio = new[] { GetRelativeRatioData(statisticalRow) };
            var targetRelativeRatioData = GetReferenceRatioData(statisticalRow);
            var calibratorRelativeRatioData = new RatioData[0];
            IEnumerable<RatioData> calibratorRelativeRatioReferenceData = new RatioData[0];
            // The calibrator row is looked up by gene name and may be null; it is stored on the
            // row even when the ratios below end up cleared.
            var calibratorStatisticalRow = dataModel.GetCalibratorStatisticalRow(statisticalRow.GeneName);
            statisticalRow.RunCalibratorStatisticalRow = calibratorStatisticalRow;

            // Calibrator error terms are gathered only when a calibrator row exists; otherwise
            // they stay empty arrays so the Union calls below still work.
            if (null != calibratorStatisticalRow)
            {
                if (null == calibratorStatisticalRow.GeneReferenceData)
                {
                    throw new InvalidOperationException("To calculate the normalized ratio, calibrator gene reference data have to be provided.");
                }

                calibratorRelativeRatioData = new[] { GetRelativeRatioData(calibratorStatisticalRow) };
                calibratorRelativeRatioReferenceData = GetReferenceRatioData(calibratorStatisticalRow);
            }

            // When both rows are present, the ratio is computed only if they use the same set of
            // reference genes. If no calibrator was found, the check passes, and
            // CalculateNormalizedRatioWithError then sets every value to null because the
            // calibrator is null.
            if (CheckReferenceGeneCompatibility(statisticalRow, calibratorStatisticalRow))
            {
                // The error terms combine the target's reference genes, the calibrator's reference
                // genes and the calibrator's own Cq spread.
                var ratioData = targetRelativeRatioData.Union(calibratorRelativeRatioReferenceData).Union(calibratorRelativeRatioData).ToArray();
                
                foreach (var dataSource in statisticalRow.DataSources)
                {
                    CalculateNormalizedRatioWithError(dataSource, calibratorStatisticalRow, ratioData);
                }
                
                // The row-level error also includes the target's own Cq spread term from
                // statisticalRowRatio.
                CalculateNormalizedRatioWithError(statisticalRow, calibratorStatisticalRow, ratioData.Union(statisticalRowRatio).ToArray());    
            }
            else
            {
                // Incompatible reference gene sets make the row and all its sources have no
                // normalized ratio rather than a misleading value.
                statisticalRow.NormalizedRatio = null;
                statisticalRow.NormalizedRatioError = null;

                foreach (var dataSource in statisticalRow.DataSources)
                {
                    dataSource.NormalizedRatio = null;
                    dataSource.NormalizedRatioError = null;
                }
            }
        }

        /// <summary>
        /// Calculates the relative ratio.
        /// </summary>
        /// <param name="statisticalRow">The statistical row.</param>
        /// <exception cref="System.ArgumentNullException">
        /// <para><paramref name="statisticalRow"/> is a null reference.</para>
        /// </exception>
        /// <exception cref="System.InvalidOperationException">
        /// <para>To calculate the relative ratio, gene reference data have to be provided.</para>
        /// </exception>
        public void CalculateRelativeRatio(RelQuantStatisticalRow statisticalRow)
        {
            if (null == statisticalRow)
            {
                throw new ArgumentNullException("statisticalRow");
            }
            
            // Relative ratios need the reference gene Cq means, so CalculateGeneReferenceData must
            // run first.
            if (null == statisticalRow.GeneReferenceData)
            {
                throw new InvalidOperationException("To calculate the relative ratio, gene reference data have to be provided.");
            }

            var dataSources = statisticalRow.DataSources;

            // Data sources are processed before the row, because the row-level calculation uses
            // only the Cqs of sources that received a relative ratio here.
            foreach (var dataSource in dataSources)
            {
                CalculateRelativeRatioWithError(dataSource, statisticalRow.GeneReferenceData);
            }

            CalculateRelativeRatioWithError(statisticalRow);
        }

        /// <summary>
        /// Calculates the scaled ratio.
        /// </summary>
        /// <param name="statisticalRow">The statistical row.</param>
        /// <param name="dataModel">The data model.</param>
        /// <exception cref="System.ArgumentNullException">
        /// <para><paramref name="statisticalRow"/> is a null reference.</para>
        /// <para>or</para>
        /// <para><paramref name="dataModel"/> is a null reference.</para>
        /// </exception>
        /// <exception cref="System.InvalidOperationException">
        /// <para>To calculate the scaled ratio, gene reference data have to be provided.</para>
        /// <para>or</para>
        /// <para>To calculate the scaled ratio, study calibrator gene reference data have to be provided.</para>
        /// </exception>
        public void CalculateScaledRatio(RelQuantStatisticalRow statisticalRow, RelQuantDataModel dataModel)
        {
            if (null == statisticalRow)
            {
                throw new ArgumentNullException("statisticalRow");
            }
            
            if (null == dataModel)
            {
                throw new ArgumentNullException("dataModel");
            }
            
            // Relative ratios of this row and of the study calibrator must already exist; the
            // scaled values are built from their RelativeRatio and RelativeRatioError.
            if (null == statisticalRow.GeneReferenceData)
            {
                throw new InvalidOperationException("To calculate the scaled ratio, gene reference data have to be provided.");
            }

            var dataSources = statisticalRow.DataSources;
            // The study calibrator is found by both gene name and sample name; when none exists,
            // control falls through to the clearing code at the end.
            var studyCalibratorStatisticalRow = dataModel.GetStudyCalibratorStatisticalRow(statisticalRow.GeneName, statisticalRow.SampleName);
            statisticalRow.StudyCalibratorStatisticalRow = studyCalibratorStatisticalRow;

            if (null != studyCalibratorStatisticalRow)
            {
                if (null == studyCalibratorStatisticalRow.GeneReferenceData)
                {
                    throw new InvalidOperationException("To calculate the scaled ratio, study calibrator gene reference data have to be provided.");
                }

                // Reference gene sets that differ also fall through to clearing, as does the case
                // where either side has no relative ratios.
                if (CheckReferenceGeneCompatibility(statisticalRow, studyCalibratorStatisticalRow))
                {
                    // Only sources that actually have a relative ratio take part in the means;
                    // sources without one would make the mean undefined.
                    var targetRelativeRatioData = dataSources.Where(d => d.RelativeRatio.HasValue).Select(d => d.RelativeRatio).ToArray();
                    var calibratorRelativeRatioData = studyCalibratorStatisticalRow.DataSources.Where(d => d.RelativeRatio.HasValue).Select(d => d.RelativeRatio).ToArray();
                    if (targetRelativeRatioData.Count() > 0 && calibratorRelativeRatioData.Count() > 0)
                    {
                        var targetRelativeRatioMean = MathService.ArithmeticMean(targetRelativeRatioData);
                        var calibratorRelativeRatioMean = MathService.ArithmeticMean(calibratorRelativeRatioData);
                        foreach (var dataSource in dataSources)
                        {
                            // Each source is scaled by the calibrator mean. This reads the
                            // calibrator row's RelativeRatioError.Value, so that error must be
                            // set.
                            CalculateScaledRatioWithError(dataSource, calibratorRelativeRatioMean, studyCalibratorStatisticalRow.RelativeRatioError.Value);
                        }

                        // The row-level scaled ratio is the ratio of the two means, not the row's
                        // own RelativeRatio, and the method returns here so that the clearing code
                        // below is skipped.
                        CalculateScaledRatioWithError(statisticalRow, targetRelativeRatioMean, calibratorRelativeRatioMean, studyCalibratorStatisticalRow.RelativeRatioError.Value);
                        return;
                    }
                }
            }

            // Reached when there is no study calibrator, the gene sets differ, or either side has
            // no relative ratios.
            statisticalRow.ScaledRatio = null;
            statisticalRow.ScaledRatioError = null;

            foreach (var dataSource in dataSources)
            {
                dataSource.ScaledRatio = null;
                dataSource.ScaledRatioError = null;
            }
        }
        
        /// <summary>
        /// Setups the efficiency.
        /// </summary>
        /// <param name="geneSettings">The gene settings.</param>
        /// <param name="numberOfStandards">The number of standards.</param>
        protected override void SetupEfficiency(QuantGeneSettings geneSettings, int numberOfStandards)
        {
            // A frozen efficiency is never changed here.
            if (!geneSettings.IsEfficiencyFrozen)
            {
                // With fewer than three standards, an efficiency the user has not set falls back
                // to DefaultEfficiency and is marked user-defined; a value the user already set is
                // kept. For example, 2 standards and no user value give DefaultEfficiency.
                if (numberOfStandards < 3)
                {
                    if (!geneSettings.IsEfficiencyUserDefined)
                    {
                        geneSettings.IsEfficiencyUserDefined = true;
                        geneSettings.Efficiency = DefaultEfficiency;
                    }
                }
                else
                {
                    // With three or more standards, any user-defined value is discarded and the
                    // efficiency is reset to NaN.
                    geneSettings.IsEfficiencyUserDefined = false;
                    geneSettings.Efficiency = double.NaN;
                }
            }
        }

        /// <summary>
        /// Returns the geometric mean of referenceEfficiency^referenceCq over the reference genes,
        /// divided by targetEfficiency^targetCq. For example, a target with efficiency 2 and Cq 25,
        /// and references with efficiency 2 at Cq 20 and 22, give 2^21 / 2^25 = 0.0625.
        /// </summary>
        private double CalculateRatio(double targetEfficiency, double targetCq, double[] referenceEfficiency, double[] referenceCq)
        {
            if (null == referenceEfficiency)
            {
                throw new ArgumentNullException("referenceEfficiency");
            }
            
            if (null == referenceCq)
            {
                throw new ArgumentNullException("referenceCq");
            }
            
            // The two arrays are paired by index, so both must be non-empty and of equal length.
            if (referenceEfficiency.Length == 0)
            {
                throw new ArgumentException("At least one reference efficiency has to be provided.", "referenceEfficiency");
            }
            
            if (referenceCq.Length == 0)
            {
                throw new ArgumentException("At least one reference Cq has to be provided.", "referenceCq");
            }
            
            if (referenceCq.Length != referenceEfficiency.Length)
            {
                throw new ArgumentException("Reference efficiency count has to be same as reference Cqs count.", "referenceCq");
            }

            var tmp = new double?[referenceEfficiency.Length];
            for (var i = 0; i < tmp.Length; i++)
            {
                tmp[i] = Math.Pow(referenceEfficiency[i], referenceCq[i]);
            }

            return MathService.GeometricMean(tmp) / Math.Pow(targetEfficiency, targetCq);
        }

        /// <summary>
        /// Returns sqrt of the sum over terms of (ratio / GeneNumber * ln(Efficiency))^2 *
        /// CqVariance. For example, a ratio of 0.0625 with one term (GeneNumber 1, efficiency 2,
        /// variance 0.04) gives sqrt((0.0625 * 0.693)^2 * 0.04), about 0.0087.
        /// </summary>
        private double CalculateRatioError(double ratio, RatioData[] ratioData)
        {
            if (null == ratioData)
            {
                throw new ArgumentNullException("ratioData");
            }
            
            if (ratioData.Length == 0)
            {
                throw new ArgumentException("RatioData array can not be empty.", "ratioData");
            }

            double error = 0;
            foreach (var refData in ratioData)
            {
                // A NaN variance throws instead of silently turning the whole error into NaN.
                if (double.IsNaN(refData.CqVariance))
                {
                    throw new ArgumentException("Cq variance has to be number.", "ratioData");
                }
                
                // GeneNumber divides the ratio, so zero is rejected before the division.
                if (refData.GeneNumber == 0)
                {
                    throw new ArgumentException("Number of genes with same type for ratio data has to be always greater than zero.", "ratioData");
                }

                var tmp = ratio / refData.GeneNumber * Math.Log(refData.Efficiency);
                error += tmp * tmp * refData.CqVariance;
            }
            
            error = Math.Sqrt(error);
            return error;
        }

        private void CalculateNormalizedRatioWithError(RelQuantDataSource dataSource, RelQuantStatisticalRow calibratorStatisticalRow, RatioData[] ratioData)
        {
            // Needs the source's relative ratio and a calibrator row that has one; in every other
            // case both outputs are null.
            if (dataSource.RelativeRatio.HasValue && null != calibratorStatisticalRow && calibratorStatisticalRow.RelativeRatio.HasValue)
            {
                // The normalized ratio is the source's relative ratio divided by the calibrator
                // row's relative ratio, and its error is propagated from the combined ratioData
                // terms.
                dataSource.NormalizedRatio = dataSource.RelativeRatio.Value / calibratorStatisticalRow.RelativeRatio.Value;
                dataSource.NormalizedRatioError = CalculateRatioError(dataSource.NormalizedRatio.Value, ratioData.ToArray());
            }
            else
            {
                dataSource.NormalizedRatio = null;
                dataSource.NormalizedRatioError = null;
            }
        }

        private void CalculateNormalizedRatioWithError(RelQuantStatisticalRow statisticalRow, RelQuantStatisticalRow calibratorStatisticalRow, RatioData[] ratioData)
        {
            // Same rule as the per-source overload, applied to the row's own relative ratio.
            if (null != calibratorStatisticalRow && statisticalRow.RelativeRatio.HasValue && calibratorStatisticalRow.RelativeRatio.HasValue)
            {
                statisticalRow.NormalizedRatio = statisticalRow.RelativeRatio.Value / calibratorStatisticalRow.RelativeRatio.Value;
                statisticalRow.NormalizedRatioError = CalculateRatioError(statisticalRow.NormalizedRatio.Value, ratioData.ToArray());
            }
            else
            {
                statisticalRow.NormalizedRatio = null;
                statisticalRow.NormalizedRatioError = null;
            }
        }

        /// <summary>
        /// Gives a source a relative ratio only if all of these hold: at least one reference gene
        /// exists, the source is neither excluded nor removed by settings, it has a Cq, it is not
        /// itself a reference, and its sample type is Unknown or Mix. Every other source gets null.
        /// </summary>
        private void CalculateRelativeRatioWithError(RelQuantDataSource dataSource, IEnumerable<GeneReferenceData> referenceData)
        {
            var sampleType = dataSource.GetSampleType();
            if (referenceData.Count() > 0 && !dataSource.Excluded && !dataSource.RemovedBySettings)
            {
                if (dataSource.Cq.HasValue && !dataSource.IsReference)
                {
                    if (sampleType == SampleType.Unknown || sampleType == SampleType.Mix)
                    {
                        dataSource.RelativeRatio = CalculateRatio(dataSource.GeneSettings.Efficiency, dataSource.Cq.Value, referenceData.Select(r => r.Gene.Efficiency).ToArray(), referenceData.Select(r => r.CqMean).ToArray());
                        // Each reference gene contributes one error term with GeneNumber set to
                        // the number of reference genes, matching how the geometric mean spreads
                        // each gene's influence.
                        var ratioData = referenceData.Select(r => new RatioData { CqVariance = r.CqVariance, Efficiency = r.Gene.Efficiency, GeneNumber = referenceData.Count() }).ToArray();
                        dataSource.RelativeRatioError = CalculateRatioError(dataSource.RelativeRatio.Value, ratioData);

                        // A NaN result, for example from a NaN efficiency, is stored as null, so
                        // callers see a missing value and not NaN.
                        if (dataSource.RelativeRatio.HasValue && double.IsNaN(dataSource.RelativeRatio.Value))
                        {
                            dataSource.RelativeRatio = null;
                        }

                        if (dataSource.RelativeRatioError.HasValue && double.IsNaN(dataSource.RelativeRatioError.Value))
                        {
                            dataSource.RelativeRatioError = null;
                        }

                        return;
                    }
                }
            }

            dataSource.RelativeRatio = null;
            dataSource.RelativeRatioError = null;
        }

        private void CalculateRelativeRatioWithError(RelQuantStatisticalRow statisticalRow)
        {
            var dataSources = statisticalRow.DataSources;
            // The target efficiency comes from the first data source's gene settings, so the row
            // must have at least one data source.
            var targetEfficiency = dataSources.First().GeneSettings.Efficiency;
            // In this class RelativeRatio only receives a value when Cq has one, so Cq.Value is
            // read only for sources that passed the per-source rules.
            var targetCqData = dataSources.Where(d => d.RelativeRatio.HasValue).Select(d => d.Cq.Value).ToArray();

            if (targetCqData.Count() > 0)
            {
                // The error combines the spread of the target's own Cqs (GeneNumber 1) with one
                // term per reference gene.
                var ratioData = new List<RatioData> { new RatioData { GeneNumber = 1, Efficiency = targetEfficiency, CqVariance = MathService.VarianceForSample(targetCqData) } };
                ratioData.AddRange(GetReferenceRatioData(statisticalRow));
                // The row ratio uses the mean of the selected target Cqs against each reference
                // gene's CqMean.
                statisticalRow.RelativeRatio = K * CalculateRatio(targetEfficiency, MathService.ArithmeticMean(targetCqData), statisticalRow.GeneReferenceData.Select(r => r.Gene.Efficiency).ToArray(), statisticalRow.GeneReferenceData.Select(r => r.CqMean).ToArray());
                statisticalRow.RelativeRatioError = CalculateRatioError(statisticalRow.RelativeRatio.Value, ratioData.ToArray());

                if (statisticalRow.RelativeRatio.HasValue && double.IsNaN(statisticalRow.RelativeRatio.Value))
                {
                    statisticalRow.RelativeRatio = null;
                }

                if (statisticalRow.RelativeRatioError.HasValue && double.IsNaN(statisticalRow.RelativeRatioError.Value))
                {
                    statisticalRow.RelativeRatioError = null;
                }
            }
            else
            {
                // With no qualifying sources there is no target Cq to average, so both values are
                // null.
                statisticalRow.RelativeRatio = null;
                statisticalRow.RelativeRatioError = null;
            }
        }
        
        /// <summary>
        /// The scaled ratio is the source's relative ratio divided by the calibrator mean, and its
        /// relative errors are added in quadrature. For example, 0.5 ± 0.05 over 0.25 ± 0.025 gives
        /// 2 with an error of 2 * sqrt(0.01 + 0.01), about 0.283.
        /// </summary>
        private void CalculateScaledRatioWithError(RelQuantDataSource dataSource, double calibratorRelativeRatioMean, double calibratorRelativeRatioError)
        {
            if (dataSource.RelativeRatio.HasValue)
            {
                dataSource.ScaledRatio = dataSource.RelativeRatio.Value / calibratorRelativeRatioMean;
                // Reads RelativeRatioError.Value, so a source with a relative ratio must also have
                // its error set.
                dataSource.ScaledRatioError = Math.Sqrt(Math.Pow(dataSource.RelativeRatioError.Value / dataSource.RelativeRatio.Value, 2) + Math.Pow(calibratorRelativeRatioError / calibratorRelativeRatioMean, 2)) * dataSource.ScaledRatio;
            }
            else
            {
                dataSource.ScaledRatio = null;
                dataSource.ScaledRatioError = null;
            }
        }

        private void CalculateScaledRatioWithError(RelQuantStatisticalRow statisticalRow, double targetRelativeRatioMean, double calibratorRelativeRatioMean, double calibratorRelativeRatioError)
        {
            // The target's relative error is taken as the row's RelativeRatioError divided by the
            // mean of the source ratios, then combined in quadrature with the calibrator's
            // relative error.
            statisticalRow.ScaledRatio = targetRelativeRatioMean / calibratorRelativeRatioMean;
            statisticalRow.ScaledRatioError = Math.Sqrt(Math.Pow(statisticalRow.RelativeRatioError.Value / targetRelativeRatioMean, 2) + Math.Pow(calibratorRelativeRatioError / calibratorRelativeRatioMean, 2)) * statisticalRow.ScaledRatio;
        }

        private bool CheckReferenceGeneCompatibility(RelQuantStatisticalRow statisticalRowA, RelQuantStatisticalRow statisticalRowB)
        {   
            // Two missing rows count as compatible, one missing row does not, and two present rows
            // must name the same reference genes regardless of order.
            if (null == statisticalRowA && null == statisticalRowB)
            {
                return true;
            }

            if (null == statisticalRowA)
            {
                return false;
            }
            
            if (null == statisticalRowB)
            {
                return false;
            }

            var geneSetA = new HashSet<string>(statisticalRowA.GeneReferenceData.Select(g => g.Gene.GeneName)); // is set because we want to avoid duplicities
            var geneSetB = new HashSet<string>(statisticalRowB.GeneReferenceData.Select(g => g.Gene.GeneName)); // is set because we want to avoid duplicities
            return geneSetA.SetEquals(geneSetB);
        }

        /// <summary>
        /// Builds one error term per reference gene; each uses GeneNumber equal to the reference
        /// gene count, so with 3 reference genes each term uses ratio / 3.
        /// </summary>
        private IEnumerable<RatioData> GetReferenceRatioData(RelQuantStatisticalRow statisticalRow)
        {
            return statisticalRow.GeneReferenceData.Select(r => new RatioData
                                                                {
                                                                    CqVariance = r.CqVariance,
                                                                    Efficiency = r.Gene.Efficiency,
                                                                    GeneNumber = statisticalRow.GeneReferenceData.Count()
                                                                }).ToArray();
        }

        /// <summary>
        /// Builds the target gene's own error term from the Cq variance of the sources that have a
        /// relative ratio. It uses the first data source's efficiency, so DataSources must not be
        /// empty.
        /// </summary>
        private RatioData GetRelativeRatioData(RelQuantStatisticalRow statisticalRow)
        {
            var dataSources = statisticalRow.DataSources;
            return new RatioData
                   {
                       GeneNumber = 1,
                       Efficiency = statisticalRow.DataSources.First().GeneSettings.Efficiency,
                       CqVariance = MathService.VarianceForSample(
                                        dataSources.Where(d => d.RelativeRatio.HasValue).Select(
                                            d => d.Cq.Value).ToArray())
                   };
        }

        #endregion
    }
}
