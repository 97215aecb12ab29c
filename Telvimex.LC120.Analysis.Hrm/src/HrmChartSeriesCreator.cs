/*
 * Turns an HRM data source into chart series data for one series type, which is fixed at
 * construction. CreateSeriesData picks the source curve for that type and handles it in one of
 * three ways. Melting and melting-peak curves are smoothed over their whole length with a gliding
 * average, then filtered for display. Normalized, shifted, shifted-derivative and difference
 * curves are smoothed and cut to the melting region in HrmSettings, and amplification points pass
 * through unchanged. GetCurveMeltingRegion finds that region, and its start and end indices drive
 * both the smoothing and the cut. CreateReferenceCurve is a static helper that builds a flat zero
 * line over the same region.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telvimex.LC120.Analysis.Hrm.DataModel;
using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Common.Controls.Charts;
using Telvimex.LC120.Infrastructure.Common.Utils;

namespace Telvimex.LC120.Analysis.Hrm
{
    public class HrmChartSeriesCreator : ISeriesDataCreator<HrmDataSource>
    {
        /// <summary>
        /// Only hrmSettings is checked. leftOutPointsCount defaults to 0 and is passed to
        /// DataModelHelpers.FilterDataPoints, but only for the Melting and MeltingPeaks series.
        /// </summary>
        public HrmChartSeriesCreator(HrmSeriesType seriesType, HrmSettings hrmSettings, int leftOutPointsCount = 0)
        {
            if (hrmSettings == null)
            {
                throw new ArgumentNullException("hrmSettings");
            }

            this.hrmSettings = hrmSettings;
            this.seriesType = seriesType;
            this.leftOutPointsCount = leftOutPointsCount;
        }
        
        /// <summary>
        /// A null source gives null. SetDataPoints gets the points to show, and SetRawDataPoints
        /// gets the curve before FilterDataPoints. The two are the same sequence for every type
        /// except Melting and MeltingPeaks.
        /// </summary>
        public Telvimex.LC120.ControlKit.ISerieData CreateSeriesData(HrmDataSource dataSource)
        {
            AnalysisSeriesData seriesData = null;

            if (dataSource != null)
            {
                seriesData = new AnalysisSeriesData(dataSource);

                // Every type except Melting is also excluded when its source belongs to a Pipette
                // group. Melting curves are excluded only when removed.
                if (this.seriesType != HrmSeriesType.Melting)
                {
                    seriesData.Excluded = (dataSource.Removed || (dataSource.Group.GroupType == Interop.GroupingEnum.Pipette));
                }
                else
                {
                    seriesData.Excluded = dataSource.Removed;
                }

                IEnumerable<DoublePoint> seriesPoints = null;
                IEnumerable<DoublePoint> originalSeriesPoints = null;
                
                switch (this.seriesType)
                {
                    case HrmSeriesType.Melting: 
                        // The whole curve is smoothed, not just the melting region. The first and
                        // last half-width points keep their raw Y because the averaging window
                        // does not fit there.
                        originalSeriesPoints = this.SmoothCurve(this.GetCurveArray(dataSource.SmoothMeltingSeriesPoints));
                        seriesPoints = DataModelHelpers.FilterDataPoints(originalSeriesPoints, this.leftOutPointsCount);
                        break;

                    case HrmSeriesType.Normalized: 
                        // Smoothing and the cut use the same region, so the raw and displayed
                        // points are identical for this type and the three below.
                        seriesPoints = this.SmoothAndRestrict(dataSource.NormalizedMeltingSeriesPoints);
                        originalSeriesPoints = seriesPoints;
                        break;

                    case HrmSeriesType.Shifted:
                        seriesPoints = this.SmoothAndRestrict(dataSource.ShiftedMeltingPoints);
                        originalSeriesPoints = seriesPoints;
                        break;
                    
                    case HrmSeriesType.ShiftedDerivatives: 
                        seriesPoints = this.SmoothAndRestrict(dataSource.ShiftedMeltingFirstDerivativePoints);
                        originalSeriesPoints = seriesPoints;
                        break;
                    
                    case HrmSeriesType.Difference:
                        seriesPoints = this.SmoothAndRestrict(dataSource.DifferenceMeltingPoints);
                        originalSeriesPoints = seriesPoints;
                        break;

                    case HrmSeriesType.MeltingPeaks: 
                        originalSeriesPoints = this.SmoothCurve(this.GetCurveArray(dataSource.MeltingFirstDerivativesSeriesPointsData));
                        seriesPoints = DataModelHelpers.FilterDataPoints(originalSeriesPoints, this.leftOutPointsCount);
                        seriesData.GalleryType = ChartFX.WinForms.Gallery.Curve;
                        break;

                    case HrmSeriesType.Amplification:
                        // Amplification data is shown as stored, with no smoothing and no region
                        // cut.
                        seriesPoints = dataSource.AmplificationSeriesPointsData;
                        originalSeriesPoints = seriesPoints;
                        break;

                    default: 
                        throw new InvalidOperationException(string.Format(System.Globalization.CultureInfo.CurrentCulture, "Unrecognized HRM series type: {0}", seriesType));
                }

                seriesData.SetDataPoints(seriesPoints);
                seriesData.SetRawDataPoints(originalSeriesPoints);
            }

            return seriesData; 
        }

        /// <summary>
        /// Copies the sequence into an array so it can be indexed. Null stays null, so a missing
        /// curve passes through the callers as null.
        /// </summary>
        private DoublePoint[] GetCurveArray(IEnumerable<DoublePoint> curve)
        {
            DoublePoint[] array = null;

            if (curve != null)
            {
                array = curve.ToArray();
            }

            return array;
        }

        /// <summary>
        /// Returns the start and end indices of the melting region, taking in one point beyond each
        /// bound. Example: X = 60, 61, 62, 63, 64, 65 with PreMeltingRegionStart 61.5 and
        /// PostMeltingRegionEnd 63.5 gives start 1, the point before 62, and end 4, the first X
        /// above 63.5. A null array, or one with no X reaching the start bound, gives (-1, -2).
        /// </summary>
        private static Tuple<int, int> GetCurveMeltingRegion(DoublePoint[] dataPoints, HrmSettings settings)
        {
            int startIndex = -1;
            // End starts one below start, so a region that is not found is an empty inclusive
            // range.
            int endIndex = startIndex - 1;

            if (dataPoints != null)
            {
                for (int i = 0; i < dataPoints.Length; i++)
                {
                    if (dataPoints[i].X >= settings.PreMeltingRegionStart)
                    {
                        // When the very first point is already inside the region there is no
                        // earlier point to include.
                        if (i == 0)
                        {
                            startIndex = 0;
                            break;
                        }
                        else
                        {
                            startIndex = i - 1;
                            break;
                        }
                    }
                }

                if (startIndex >= 0)
                {
                    // Falls back to the last point when no X passes PostMeltingRegionEnd.
                    endIndex = dataPoints.Length - 1;
                    for (int i = startIndex + 1; i < dataPoints.Length; i++)
                    {
                        if (dataPoints[i].X > settings.PostMeltingRegionEnd)
                        {
                            endIndex = i;
                            break;
                        }
                    }
                }
            }

            return new Tuple<int, int>(startIndex, endIndex);
        }

        /// <summary>
        /// Copies the inclusive range from start to end; the indices are not checked against the
        /// array. A null array gives null, and an end below start, such as the (-1, -2) pair, gives
        /// an empty list.
        /// </summary>
        private static IEnumerable<DoublePoint> RestrictCurve(DoublePoint[] originalCurvePoints, int startIndex, int endIndex)
        {
            List<DoublePoint> dataPoints = null;

            if (originalCurvePoints != null)
            {
                dataPoints = new List<DoublePoint>();

                for (int i = startIndex; i <= endIndex; i++)
                {
                    dataPoints.Add(originalCurvePoints[i]);
                }
            }
   
            return dataPoints;
        }

        private IEnumerable<DoublePoint> SmoothCurve(DoublePoint[] curve)
        {
            IEnumerable<DoublePoint> smoothedCurve = null;

            if (curve != null)
            {
                // Asks for the whole curve; the range is clamped to the averaging window in the
                // overload below.
                smoothedCurve = this.SmoothCurve(curve, 0, curve.Count() - 1);
            }

            return smoothedCurve;
        }

        /// <summary>
        /// Returns a copy of the curve in which only the points from startIndex to endIndex get the
        /// gliding average. The input array is left unchanged, and points outside the range keep
        /// their original Y.
        /// </summary>
        private DoublePoint[] SmoothCurve(DoublePoint[] curve, int startIndex, int endIndex)
        {
            DoublePoint[] smoothedCurve = null;

            if (curve != null)
            {
                smoothedCurve =
                    (from c in curve select new DoublePoint 
                    { 
                        X = c.X, 
                        Y = c.Y, 
                        XTime = c.XTime 
                    })
                    .ToArray<DoublePoint>();

                // A width of 5 gives a half-width of 2, so Y[i] becomes the mean of
                // Y[i-2]..Y[i+2]. An even width such as 4 gives a half-width of 1, so the mean is
                // taken over the 3 points actually summed.
                int averageWidthHalf = (int)((this.hrmSettings.GlidingAverageWidth - 1) / 2);

                // Clamping keeps the window inside the array. Example: 10 points with a half-width
                // of 2 can be smoothed only at indices 2 to 7. When the curve is shorter than the
                // window, end falls below start and nothing is averaged.
                if (startIndex < averageWidthHalf)
                {
                    startIndex = averageWidthHalf;
                }

                if (endIndex >= smoothedCurve.Length - averageWidthHalf)
                {
                    endIndex = smoothedCurve.Length - averageWidthHalf - 1;
                }

                for (int indexCount = startIndex; indexCount <= endIndex; indexCount++)
                {
                    double sum = 0;
                    for (int subCount = indexCount - averageWidthHalf; subCount <= indexCount + averageWidthHalf; subCount++)
                    {
                        // Sums from the unsmoothed input, so no average depends on points already
                        // smoothed in this loop.
                        sum += curve[subCount].Y;
                    }

                    smoothedCurve[indexCount].Y = sum / ((2 * averageWidthHalf) + 1);
                }
            }

            return smoothedCurve;
        }

        /// <summary>
        /// Smooths only inside the melting region, then cuts to it. Points near the region's edges
        /// still average over neighbours outside it, because smoothing runs on the full array
        /// before the cut. An empty region yields an empty list.
        /// </summary>
        private IEnumerable<DoublePoint> SmoothAndRestrict(IEnumerable<DoublePoint> curve)
        {
            IEnumerable<DoublePoint> modifiedCurve = null;

            if (curve != null)
            {
                DoublePoint[] originalCurvePoints = this.GetCurveArray(curve);
                Tuple<int, int> indicies = HrmChartSeriesCreator.GetCurveMeltingRegion(originalCurvePoints, this.hrmSettings);
                DoublePoint[] smoothedCurve = this.SmoothCurve(originalCurvePoints, indicies.Item1, indicies.Item2);
                modifiedCurve = HrmChartSeriesCreator.RestrictCurve(smoothedCurve, indicies.Item1, indicies.Item2);
            }

            return modifiedCurve;
        }

        /// <summary>
        /// Builds a line at Y = 0 over the melting region. Returns null unless
        /// GetValidReferenceDataSources reports more than one source.
        /// </summary>
        public static DoublePoint[] CreateReferenceCurve(IEnumerable<HrmDataSource> dataSources, HrmSettings settings)
        {
            if (dataSources == null)
            {
                throw new ArgumentNullException("dataSources");        
            }

            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }

            DoublePoint[] referenceCurve = null;
            if (settings.GetValidReferenceDataSources(dataSources).Length > 1)
            {
                // The X values come from the first source that is neither removed nor out of
                // calibrator range. XTime is not copied.
                var referenceDataSource = dataSources
                    .Where(d => !d.Removed && !d.CalibratorOutOfRange)
                    .FirstOrDefault();
                
                if (referenceDataSource != null &&
                    referenceDataSource.DifferenceMeltingPoints != null && 
                    referenceDataSource.DifferenceMeltingPoints.Any())
                {
                    var referenceCurvePoints = 
                        referenceDataSource.DifferenceMeltingPoints
                        .Select(d => new DoublePoint 
                        { 
                            X = d.X, 
                            Y = 0d 
                        })
                        .ToArray();

                    // Uses the same region rule as SmoothAndRestrict, so the line covers the same
                    // points as a restricted curve built on these X values.
                    Tuple<int, int> indicies = GetCurveMeltingRegion(referenceCurvePoints, settings);

                    referenceCurve = RestrictCurve(referenceCurvePoints, indicies.Item1, indicies.Item2).ToArray();
                }
                else
                {
                    // Without usable difference points, the line is just the two region bounds at
                    // Y = 0.
                    DoublePoint startPoint = new DoublePoint
                    {
                        X = settings.PreMeltingRegionStart, 
                        Y = 0d
                    };

                    DoublePoint endPoint = new DoublePoint
                    {
                        X = settings.PostMeltingRegionEnd, 
                        Y = 0d
                    };

                    referenceCurve = new DoublePoint[]{ startPoint, endPoint };
                }
            }

            return referenceCurve;
        }

        /// <summary>
        /// Selects the branch taken in CreateSeriesData for every source this instance handles.
        /// </summary>
        private HrmSeriesType seriesType;
        /// <summary>
        /// Supplies the gliding-average width and the melting region bounds.
        /// </summary>
        private HrmSettings hrmSettings;
        private int leftOutPointsCount;
    }
}
