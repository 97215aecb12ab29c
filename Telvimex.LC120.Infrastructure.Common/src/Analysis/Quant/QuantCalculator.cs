/*
 * Computes replicate-group Cq statistics and fits standard curves for a gene, handing all
 * arithmetic to the injected math service. The public CalculateStandardCurve picks the usable
 * standard wells and turns each into a point: X is the log10 of its quantity and Y is its Cq. The
 * private overload stores those points, counts distinct standards and lets SetupEfficiency fix,
 * default or clear the efficiency. It then either fits the curve, draws it through the mean point
 * with the fixed efficiency, or clears it. The returned bool tells whether a trend line was
 * produced.
 */
using System;
using System.Linq;
using Microsoft.Practices.CompositeUI;
using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel.Quant;
using Telvimex.LC120.Infrastructure.Common.Properties;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.Constants;
using Telvimex.LC120.Infrastructure.Interface.Services;

namespace Telvimex.LC120.Infrastructure.Common.Analysis.Quant
{
    public class QuantCalculator<TStatisticalRow, TDataSource, TGeneSettings, TSampleSettings> :
        IQuantCalculator<TStatisticalRow, TDataSource, TGeneSettings, TSampleSettings>
        where TStatisticalRow : QuantStatisticalRow<TDataSource, TGeneSettings, TSampleSettings>
        where TDataSource : QuantDataSource<TGeneSettings, TSampleSettings>
        where TGeneSettings : QuantGeneSettings
        where TSampleSettings : SampleSettings
    {
        private IMathService mathService;

        protected double DefaultEfficiency
        {
            // Read from the application settings on each access; used as the efficiency when only
            // one standard is present.
            get { return Settings.Default.DefaultEfficiency; }
        }

        protected IMathService MathService
        {
            get { return this.mathService; }
        }

        /// <summary>
        /// The ServiceDependency attribute lets the CompositeUI container supply the math service;
        /// a null service is refused at once.
        /// </summary>
        public QuantCalculator([ServiceDependency] IMathService mathService)
        {
            if (mathService == null)
            {
                throw new ArgumentNullException("mathService");
            }

            this.mathService = mathService;
        }

        /// <summary>
        /// Works out the mean Cq and its error (the sample standard deviation) over the members of
        /// the replicate group that are neither excluded nor removed by settings and have a Cq.
        /// Without such a member both values are cleared.
        /// </summary>
        public virtual void CalculateCqStatistic(TStatisticalRow statisticalRow)
        {
            if (statisticalRow == null)
            {
                throw new ArgumentNullException("statisticalRow");
            }

            // Only members with a Cq count, so a group of three wells where one has no Cq is
            // averaged over two.
            double[] cqValues = statisticalRow.DataSources
                .Where(d => !d.Excluded && !d.RemovedBySettings && d.Cq.HasValue)
                .Select(d => d.Cq.Value)
                .ToArray();

            if (cqValues.Length > 0)
            {
                statisticalRow.CqMean = this.mathService.ArithmeticMean(cqValues);
                // One Cq has no spread: its error stays empty (not NaN, which charts cannot scale to).
                statisticalRow.CqError = cqValues.Length > 1 ? this.mathService.StandardDeviationForSample(cqValues) : (double?)null;
            }
            else
            {
                statisticalRow.CqMean = null;
                statisticalRow.CqError = null;
            }
        }

        public Boolean CalculateStandardCurve(QuantGeneSettings geneSetings, System.Collections.Generic.IEnumerable<TDataSource> dataSourceRows)
        {
            if (geneSetings == null)
            {
                throw new ArgumentNullException("geneSetings");
            }
            if (dataSourceRows == null)
            {
                throw new ArgumentNullException("dataSourceRows");
            }

            // Standards must be active, have a Cq and have a quantity above zero, because
            // Math.Log10 gives negative infinity for zero and NaN for a negative value.
            TDataSource[] standards = dataSourceRows.Where(d => d.SampleType == SampleType.Standard.GetDescription().ToString()).Where(s => !s.Excluded && !s.RemovedBySettings).Where(s => s.Cq != null && s.Standard != null && s.Standard > 0).ToArray();

            // Each standard becomes one point; for example, a quantity of 1000 with Cq 20 becomes
            // the point (3, 20).
            StandardPoint[] points = standards.Select(s => new StandardPoint
                {
                    Value = new DoublePoint { X = Math.Log10((double)s.Standard), Y = (double)s.Cq },
                    GraphIds = new[] { s.GraphId },
                    Color = s.Color,
                    DyeName = s.Dye,
                    Position = s.Position,
                    MasterReplicate = s.Replicate
                }).ToArray();

            this.CalculateStandardCurve(geneSetings, points);

            // True only when the chosen branch produced a non-empty trend line. The clearing
            // branch and the infinite-slope reset both leave an empty array and so give false.
            return (geneSetings.TrendLinePoints != null) && (geneSetings.TrendLinePoints.Length > 0);
        }

        private void CalculateStandardCurve(QuantGeneSettings geneSettings, StandardPoint[] points)
        {
            // Points are stored before any check, so they stay on the settings even when no curve
            // can be fitted.
            geneSettings.StandardPoints = points;

            // Distinct standards are counted, not wells, so replicate wells of one standard count
            // once. With two or more standards, every well's point still goes to the math service.
            int standardsCount = GetStandardsCount(points);

            DoublePoint[] standardPoints = GetStandardValues(points, standardsCount);

            // SetupEfficiency runs before the branch is chosen, so the branches see the efficiency
            // it set. Unless the efficiency is frozen, three or more standards lead to the fitted
            // branch, one standard to the fixed-efficiency branch, and zero or two to clearing.
            this.SetupEfficiency(geneSettings, standardsCount);

            //standard curve
            //efficiency (slope) =>given => don't calculate
            //                   =>not given
            //YintCept
            //trendline
            //Slope
            //CoEfficient
            //StandardError
            if (standardsCount > 2 && !geneSettings.IsEfficiencyUserDefined)
            {
                //when the efficiency is not fixed => calculated from the standards curve
                geneSettings.CorrelationCoefficent = this.mathService.CorrelationCoefficient(standardPoints);
                geneSettings.StandardErrorOfEstimate = this.mathService.StandardErrorOfEstimate(standardPoints);
                // Efficiency, slope and intercept all come from the math service over every
                // standard point, replicates included.
                geneSettings.Efficiency = this.mathService.Efficiency(standardPoints);
                geneSettings.Slope = this.mathService.Slope(standardPoints);
                geneSettings.YIntercept = this.mathService.YIntercept(standardPoints);

                var trendline = this.mathService.TrendLine(standardPoints);
                geneSettings.TrendLinePoints = (trendline == null) ? new DoublePoint[0] : trendline.ToArray();
            }
            else if ((standardsCount == 1 || standardsCount > 2) && geneSettings.IsEfficiencyUserDefined)
            {
                //when the efficiency is fixed and we have one standard or more than two => calculate the trendline and resolve the intercept from the standards curve
                geneSettings.CorrelationCoefficent = this.mathService.CorrelationCoefficient(standardPoints);
                geneSettings.StandardErrorOfEstimate = this.mathService.StandardErrorOfEstimate(standardPoints);
                geneSettings.Slope = this.mathService.GetSlopeFromEfficiency(geneSettings.Efficiency);
                // With one standard, standardPoints holds one averaged point, so the mean point
                // equals it, and the line goes through it with the slope given by the efficiency.
                DoublePoint meanPoint = new DoublePoint { X = this.mathService.ArithmeticMean(standardPoints.Select(p => p.X).ToArray()), Y = this.mathService.ArithmeticMean(standardPoints.Select(p => p.Y).ToArray()) };
                // The intercept is the Cq predicted at X = 0, which is a quantity of 1, taken from
                // the averaged point.
                geneSettings.YIntercept = this.mathService.YPredicted(meanPoint, 0, geneSettings.Efficiency);

                var trendline = this.mathService.TrendLine(meanPoint, geneSettings.Efficiency);
                geneSettings.TrendLinePoints = (trendline == null) ? new DoublePoint[0] : trendline.ToArray();
            }
            else
            {
                //users might change efficiency => user will not see the changes if this condition checke is performed before setEfficiency
                if (geneSettings.IsEfficiencyUserDefined)
                {
                    // A fixed efficiency still yields a slope here, for example when it is frozen
                    // with two standards, even though no line is drawn.
                    geneSettings.Slope = this.mathService.GetSlopeFromEfficiency(geneSettings.Efficiency);
                }
                else
                {
                    geneSettings.Slope = double.NaN;
                }

                //otherwise there is no enough data to provide any computation => there shouldn't be anything in the chart
                geneSettings.CorrelationCoefficent = double.NaN;
                geneSettings.StandardErrorOfEstimate = double.NaN;
                geneSettings.YIntercept = double.NaN;
                geneSettings.TrendLinePoints = new DoublePoint[0];
            }

            // Whichever branch ran, an infinite slope resets every curve result to NaN and empties
            // the trend line; Efficiency keeps the value it was given.
            if (Double.IsInfinity(geneSettings.Slope))
            {
                geneSettings.CorrelationCoefficent = double.NaN;
                geneSettings.StandardErrorOfEstimate = double.NaN;
                geneSettings.Slope = double.NaN;
                geneSettings.YIntercept = double.NaN;
                geneSettings.TrendLinePoints = new DoublePoint[0];
            }
        }

        private int GetStandardsCount(StandardPoint[] points)
        {
            // Wells share a group when their MasterReplicate matches, and a well without one is
            // grouped by its Position. For example, three wells with one replicate value plus two
            // with none at different positions give three standards.
            return points.GroupBy(p => p.MasterReplicate ?? p.Position).Count();
        }

        private DoublePoint[] GetStandardValues(StandardPoint[] points, int standardsCount)
        {
            DoublePoint[] standards;

            // With one standard, all its wells collapse into one point at the first well's X and
            // their mean Cq; Cq values 20, 21 and 22 give Y = 21.
            if (standardsCount == 1)
            {
                double x = points.First().Value.X;
                double averageYValue = mathService.ArithmeticMean(points.Select(p => p.Value.Y).ToArray());

                standards = new[] { new DoublePoint() { X = x, Y = averageYValue } };
            }
            else
            {
                standards = points.Select(s => s.Value).ToArray();
            }

            return standards;
        }

        protected virtual void SetupEfficiency(QuantGeneSettings geneSettings, int numberOfStandards)
        {
            // A frozen efficiency is left exactly as it is, whatever the number of standards.
            if (!geneSettings.IsEfficiencyFrozen)
            {
                switch (numberOfStandards)
                {
                    // Zero, two, or three or more standards clear the efficiency to NaN and mark
                    // it not user-defined; with three or more, the fitted branch then recomputes
                    // it.
                    case 0:
                    case 2:
                        geneSettings.IsEfficiencyUserDefined = false;
                        geneSettings.Efficiency = double.NaN;
                        break;
                    case 1:
                        // A single standard keeps an efficiency that is already user-defined.
                        // Otherwise it takes DefaultEfficiency and is marked user-defined, so the
                        // fixed-efficiency branch draws the line.
                        if (!geneSettings.IsEfficiencyUserDefined)
                        {
                            geneSettings.IsEfficiencyUserDefined = true;
                            geneSettings.Efficiency = DefaultEfficiency;
                        }
                        break;
                    default:
                        geneSettings.IsEfficiencyUserDefined = false;
                        geneSettings.Efficiency = double.NaN;
                        break;
                }
            }
        }
    }
}
