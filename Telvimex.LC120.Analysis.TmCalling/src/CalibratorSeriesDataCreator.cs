/*
 * Turns a Tm calling data source into chart series data for the calibrator curve. The displayed
 * points are the calibrator first-derivative data filtered with the count given at construction,
 * and the raw points are the same data unfiltered. The series is drawn as a curve, and a null data
 * source yields null.
 */
using ChartFX.WinForms;
using Telvimex.LC120.Analysis.TmCalling.DataModel;
using Telvimex.LC120.Infrastructure.Common.Controls.Charts;
using Telvimex.LC120.Infrastructure.Common.Utils;
using Telvimex.LC120.ControlKit;

namespace Telvimex.LC120.Analysis.TmCalling
{
    public class CalibratorSeriesDataCreator : ISeriesDataCreator<TmCallingDataSource>
    {
        private int leftOutPointsCount;

        public CalibratorSeriesDataCreator(int leftOutPointsCount)
        {
            this.leftOutPointsCount = leftOutPointsCount;
        }

        public ISerieData CreateSeriesData(TmCallingDataSource dataSource)
        {
            AnalysisSeriesData analysisSeriesData = null;
            if (dataSource != null)
            {
                analysisSeriesData = new AnalysisSeriesData(dataSource);
                analysisSeriesData.SetDataPoints(dataSource.MeltingFirstDerivativesCalibratorData.FilterDataPoints(leftOutPointsCount));
                analysisSeriesData.SetRawDataPoints(dataSource.MeltingFirstDerivativesCalibratorData);
                analysisSeriesData.GalleryType = Gallery.Curve;
            }

            return analysisSeriesData;
        }
    }
}
