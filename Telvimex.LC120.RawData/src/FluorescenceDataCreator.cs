/*
 * Builds a single chart series from one raw data source by merging its amplification points with
 * its melting points. The melting points are taken step by step, and each step whose definition is
 * known is thinned using that step's count. The merged points are sorted by time, and the source's
 * raw fluorescence points are kept alongside them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Common.Controls.Charts;
using Telvimex.LC120.Infrastructure.Common.DataModel;
using Telvimex.LC120.Infrastructure.Common.Utils;

namespace Telvimex.LC120.RawData
{
	public class FluorescenceDataCreator<T> : ISeriesDataCreator<T> where T : RawDataSource
	{
		private IEnumerable<RawDataModel.MeltingStep> meltingSteps;

		public FluorescenceDataCreator(IEnumerable<RawDataModel.MeltingStep> meltingSteps)
		{
			// A null sequence is rejected here so that CreateSeriesData can search the steps
			// without checking.
			if (meltingSteps == null)
			{
				throw new ArgumentNullException("meltingSteps");
			}
			this.meltingSteps = meltingSteps;
		}

		public ControlKit.ISerieData CreateSeriesData(T dataSource)
		{
			AnalysisSeriesData serieData = new AnalysisSeriesData(dataSource);
			List<DoublePoint> points = new List<DoublePoint>();

			// Amplification points are optional; a source without them yields only melting points.
			if (dataSource.AllAmplificationSeriesPointsData != null)
			{
				points.AddRange(dataSource.AllAmplificationSeriesPointsData);
			}
			foreach (IGrouping<Guid?, DoublePoint> meltingStepGroup in dataSource.MeltingSeriesByStep)
			{
				// Each group is matched to a step definition by Id. Groups with no matching step
				// are added unfiltered in the else branch.
				RawDataModel.MeltingStep step = meltingSteps.FirstOrDefault(m => m.Id == meltingStepGroup.Key);
				if (step != null)
				{
					points.AddRange(DataModelHelpers.FilterDataPoints(meltingStepGroup,
						step.PointsToLeaveOutCount));
				}
				else
				{
					points.AddRange(meltingStepGroup);
				}
			}

			// Sorting by XTime turns the amplification points and melting points into one
			// time-ordered line, whatever order the groups came in.
			serieData.SetDataPoints(points.OrderBy(d => d.XTime).ToArray());
			serieData.SetRawDataPoints(dataSource.FluorescenceSeriesPointsData);

			return serieData;
		}
	}
}
