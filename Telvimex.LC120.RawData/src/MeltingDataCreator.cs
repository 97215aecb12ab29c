using System;
using System.Linq;
using Telvimex.LC120.Infrastructure.Common.Utils;
using Telvimex.LC120.ControlKit;
using Telvimex.LC120.Infrastructure.Common.DataModel;
using Telvimex.LC120.Infrastructure.Common.Controls.Charts;
using Telvimex.LC120.Core;

namespace Telvimex.LC120.RawData
{
    /// <summary>
    /// Chart series data creator for melting data.
    /// </summary>
    /// <typeparam name="T">Type of the data source.</typeparam>
    public class MeltingDataCreator<T> : ISeriesDataCreator<T> where T : RawDataSource
    {
        #region Constructors

        /// <summary>
        /// Constructs a melting chart specific data creator.
        /// </summary>
        /// <param name="meltingStepId">Melting step ID.</param>
        /// <param name="leftOutPointsCount">How many points should be threw away at the beginning of 
        /// melting data and data points are averaged to speed up melting rendering. Positive value of 
        /// <paramref name="leftOutPointsCount"/> means that more than one point is averaged, 
        /// negative indicates less than one point or none at all.</param>
        public MeltingDataCreator(Guid? meltingStepId, int leftOutPointsCount)
        {
            this.meltingStepId = meltingStepId;
            // The sign of this count selects the averaging behaviour described in the constructor
            // summary.
            this.leftOutPointsCount = leftOutPointsCount;
        }

        #endregion

        #region ISeriesDataCreator members

        /// <summary>
        /// Creates a series data object for a given step ID.
        /// </summary>
        /// <param name="dataSource">Data source of the notebook.</param>
        /// <returns>Series data object for the melting step of this creator.</returns>
        public ISerieData CreateSeriesData(T dataSource)
        {
            AnalysisSeriesData seriesData = new AnalysisSeriesData(dataSource);

            // Picks the melting series whose key equals this creator's step ID; a null step ID
            // matches a series keyed by null. If none matches, the default pair is passed on.
            var dataPointsForStep = dataSource.MeltingSeriesByStep.FirstOrDefault(m => m.Key == meltingStepId);

            // Displayed points are filtered by leftOutPointsCount, while the unfiltered series is
            // kept as raw data alongside it.
            seriesData.SetDataPoints(DataModelHelpers.FilterDataPoints(dataPointsForStep, leftOutPointsCount ));
            seriesData.SetRawDataPoints(dataPointsForStep);

            return seriesData;
        }

        #endregion

        #region Fields

        private int leftOutPointsCount;
        private Guid? meltingStepId;

        #endregion
    }
}
