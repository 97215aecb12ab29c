/*
 * Builds the data for a three-dimensional bar chart of relative-quantification ratios, with gene,
 * sample and condition as its dimensions, and keeps the visualization settings' ordering lists in
 * step with the statistical data model. UpdateVisualizationSettings brings the gene, sample and
 * condition lists and then the dimension order up to date, with change notification suspended, and
 * raises one change at the end. CreateChartData reads those lists to build one dimension item list
 * per dimension, and turns each eligible row into a BarValue linked to one item in each list. It
 * then drops items that no bar uses and maps the settings' dimension order onto the chart.
 * BuildXAxisCaption derives a label from the same dimension order, and the provider keeps no state
 * between calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Telvimex.LC120.Analysis.RelQuant.DataModel;
using Telvimex.LC120.Analysis.RelQuant.Properties;
using Telvimex.LC120.Analysis.RelQuant.Views.RatioBarsView.DataModel;
using Telvimex.LC120.Infrastructure.Common.Controls.Charts;
using Telvimex.LC120.Infrastructure.Common.Controls.Grids.StatisticalGridBase;
using Telvimex.LC120.Infrastructure.Interface;

namespace Telvimex.LC120.Analysis.RelQuant.Views.RatioBarsView
{
	public class RatioBarsDataProvider
	{
		public ThreeDimChartDataSource CreateChartData(RelQuantDataModel dataModel, DataVisualizationSettings dataVisualizationSettings)
		{
			if (dataModel == null)
			{
				throw new ArgumentNullException("dataModel");
			}

			if (dataVisualizationSettings == null)
			{
				throw new ArgumentNullException("dataVisualizationSettings");
			}

			ThreeDimChartDataSource dataSource = new ThreeDimChartDataSource();

			// Each dimension gets its own undefined item instance, and the same instance is passed
			// to GetDimensionList and SetupDimensions, so a row with an empty name is linked to
			// exactly the item held in that dimension's list.
			DimItem undefinedGeneDimension = new DimItem(global::Telvimex.LC120.Analysis.RelQuant.Properties.Settings.Default.UndefinedDimensionLabel);
			List<DimItem> geneDimension = this.GetDimensionList(dataVisualizationSettings.GeneOrder, dataVisualizationSettings.ContainsGeneDimension(), undefinedGeneDimension);

			DimItem undefinedSampleDimension = new DimItem(global::Telvimex.LC120.Analysis.RelQuant.Properties.Settings.Default.UndefinedDimensionLabel);
			List<DimItem> sampleDimension = this.GetDimensionList(dataVisualizationSettings.SampleOrder, dataVisualizationSettings.ContainsSampleDimension(), undefinedSampleDimension);

			DimItem undefinedConditionDimension = new DimItem(global::Telvimex.LC120.Analysis.RelQuant.Properties.Settings.Default.UndefinedDimensionLabel);
			List<DimItem> conditionDimension = this.GetDimensionList(dataVisualizationSettings.ConditionOrder, dataVisualizationSettings.ContainsConditionDimension(), undefinedConditionDimension);

			List<BarValue> values = new List<BarValue>();

			foreach (RelQuantStatisticalRow row in dataModel.StatisticalDataSource)
			{
				// Excluded is checked for a true value: rows whose flag is null or false are kept,
				// and only true skips the row.
				if (row.Excluded != null &&
					row.Excluded != false)
				{
					continue;
				}

				// Rows with Removed set to true are skipped; a null or false flag lets the row
				// through.
				if (row.Removed != true)
				{
					// In Normalized mode calibrator rows produce no bar, and in Scaled mode study
					// calibrator rows produce none; Relative mode keeps both kinds.
					if (dataVisualizationSettings.DisplayRatio != DataVisualizationSettings.DisplayRatioType.Normalized || !row.IsCalibrator)
					{
						if (dataVisualizationSettings.DisplayRatio != DataVisualizationSettings.DisplayRatioType.Scaled || !row.IsStudyCalibrator)
						{
							BarValue barValue = this.GetBarValue(row, dataVisualizationSettings);

							// A null result means the chosen ratio or its error has no value, so
							// the row yields no bar and is not linked to any dimension item.
							if (barValue != null)
							{
								this.SetupDimensions(geneDimension, undefinedGeneDimension, sampleDimension, undefinedSampleDimension, conditionDimension, undefinedConditionDimension, row, barValue, dataVisualizationSettings);

								values.Add(barValue);
							}
						}
					}
				}
			}

			this.SetupDimensionOrder(dataSource, dataVisualizationSettings);
			
			// Filtering runs after all bars exist, so an item whose rows were all excluded,
			// removed or lacking a ratio disappears from its dimension.
			this.FilterDimensionValues(geneDimension, sampleDimension, conditionDimension, values);

			dataSource.SetValues(geneDimension, sampleDimension, conditionDimension, values);

			return dataSource;
		}

		/// <summary>
		/// Notification is suspended so that the four synchronization steps together raise a single
		/// change instead of one per edit.
		/// </summary>
		public void UpdateVisualizationSettings(DataVisualizationSettings dataVisualizationSettings, RelQuantDataModel dataModel)
		{
			if (dataModel == null)
			{
				throw new ArgumentNullException("dataModel");
			}

			if (dataVisualizationSettings == null)
			{
				throw new ArgumentNullException("dataVisualizationSettings");
			}

			dataVisualizationSettings.ChangeNotificationSuspended = true;

			this.SynchronizeGenes(dataVisualizationSettings, dataModel);
			this.SynchronizeSamples(dataVisualizationSettings, dataModel);
			this.SynchronizeConditions(dataVisualizationSettings, dataModel);
			this.SynchronizeDimensionOrder(dataVisualizationSettings, dataModel);

			dataVisualizationSettings.ChangeNotificationSuspended = false;

			dataVisualizationSettings.NotifyChange();
		}

		/// <summary>
		/// With three or more dimensions, every dimension except the last is described and the
		/// descriptions are joined in reverse order; for the order Gene, Sample, Condition this
		/// gives the Sample description, the delimiter, then the Gene description. With one or two
		/// dimensions only the first is described, and an empty order gives an empty string.
		/// </summary>
		public string BuildXAxisCaption(DataVisualizationSettings dataVisualizationSettings)
		{
			if (dataVisualizationSettings == null)
			{
				throw new ArgumentNullException("dataVisualizationSettings");
			}

			if (dataVisualizationSettings.DimensionOrder.Count >= 3)
			{
				return string.Join(
					global::Telvimex.LC120.Analysis.RelQuant.Properties.Resources.RatioBarsXAxisDelimiter,
					(dataVisualizationSettings
						.DimensionOrder
						.Take(dataVisualizationSettings.DimensionOrder.Count - 1))
						.Select(d => d.GetDescription()).Reverse().ToArray());
			}
			else
			{
				if (dataVisualizationSettings.DimensionOrder.Count >= 1)
				{
					return dataVisualizationSettings.DimensionOrder.First().GetDescription();
				}
				else
				{
					return string.Empty;
				}
			}
		}
		
		/// <summary>
		/// When containsNotEmptyItems is true, every null or empty entry collapses into the one
		/// shared undefined item, placed where the first empty entry occurs; for example A, empty,
		/// B, empty becomes A, undefined, B. When it is false, each entry, empty ones included,
		/// becomes its own DimItem.
		/// </summary>
		private List<DimItem> GetDimensionList(IEnumerable<string> items, bool containsNotEmptyItems, DimItem undefinedDimension)
		{
			List<DimItem> dimension = new List<DimItem>();

			foreach (string item in items)
			{
				if (containsNotEmptyItems)
				{
					if (string.IsNullOrEmpty(item))
					{
						if (!dimension.Contains(undefinedDimension))
						{
							dimension.Add(undefinedDimension);
						}
					}
					else
					{
						dimension.Add(new DimItem(item));
					}
				}
				else
				{
					dimension.Add(new DimItem(item));
				}
			}

			return dimension;
		}

		/// <summary>
		/// An empty name maps to the undefined item only when the settings report content for that
		/// dimension. Otherwise the name is looked up with Single, ignoring the undefined item, so
		/// the list must hold exactly one item with that value; none or several throw
		/// InvalidOperationException.
		/// </summary>
		private void SetupDimensions(List<DimItem> geneDimension, DimItem undefinedGeneDimension, List<DimItem> sampleDimension, DimItem undefinedSampleDimension, List<DimItem> conditionDimension, DimItem undefinedConditionDimension, RelQuantStatisticalRow statisticalRow, BarValue barValue, DataVisualizationSettings dataVisualizationSettings)
		{
			if (string.IsNullOrEmpty(statisticalRow.GeneName) &&
				dataVisualizationSettings.ContainsGeneDimension())
			{
				barValue.DimensionA = undefinedGeneDimension;
			}
			else
			{
				barValue.DimensionA = geneDimension.Single(d => d.Value == statisticalRow.GeneName && d != undefinedGeneDimension);
			}

			if (string.IsNullOrEmpty(statisticalRow.SampleName) &&
				dataVisualizationSettings.ContainsSampleDimension())
			{
				barValue.DimensionB = undefinedSampleDimension;
			}
			else
			{
				barValue.DimensionB = sampleDimension.Single(d => d.Value == statisticalRow.SampleName && d != undefinedSampleDimension);
			}

			if (string.IsNullOrEmpty(statisticalRow.Condition) &&
				dataVisualizationSettings.ContainsConditionDimension())
			{
				barValue.DimensionC = undefinedConditionDimension;
			}
			else
			{
				barValue.DimensionC = conditionDimension.Single(d => d.Value == statisticalRow.Condition && d != undefinedConditionDimension);
			}
		}

		/// <summary>
		/// Chooses the ratio and error pair that matches DisplayRatio; both parts must have a value
		/// or the result is null. The row's GraphIds are copied into a new list for the bar, and an
		/// unknown ratio type throws.
		/// </summary>
		private BarValue GetBarValue(RelQuantStatisticalRow statisticalRow, DataVisualizationSettings dataVisualizationSettings)
		{
			BarValue barValue = null;

			switch (dataVisualizationSettings.DisplayRatio)
			{
				case DataVisualizationSettings.DisplayRatioType.Relative:
				{
					if (statisticalRow.RelativeRatio != null &&
						statisticalRow.RelativeRatioError != null)
					{
						barValue = new BarValue(new List<Guid>(statisticalRow.GraphIds))
						{
							Value = statisticalRow.RelativeRatio.Value,
							Error = statisticalRow.RelativeRatioError.Value
						};
					}

					break;
				}

				case DataVisualizationSettings.DisplayRatioType.Normalized:
				{
					if (statisticalRow.NormalizedRatio != null &&
						statisticalRow.NormalizedRatioError != null)
					{
						barValue = new BarValue(new List<Guid>(statisticalRow.GraphIds))
						{
							Value = statisticalRow.NormalizedRatio.Value,
							Error = statisticalRow.NormalizedRatioError.Value
						};
					}

					break;
				}

				case DataVisualizationSettings.DisplayRatioType.Scaled:
				{
					if (statisticalRow.ScaledRatio != null &&
						statisticalRow.ScaledRatioError != null)
					{
						barValue = new BarValue(new List<Guid>(statisticalRow.GraphIds))
						{
							Value = statisticalRow.ScaledRatio.Value,
							Error = statisticalRow.ScaledRatioError.Value
						};
					}

					break;
				}

				default:
				{
					throw new InvalidOperationException("Invalid display ratio type.");
				}
			}

			return barValue;
		}

		/// <summary>
		/// Each dimension's chart order is its index in the settings' DimensionOrder, cast to
		/// DimensionOrder. A dimension that is absent gives IndexOf's -1, and where that cast
		/// equals NotSet the dimension is moved to the front. If Gene and Sample are both absent
		/// from Gene, Sample, Condition ordering, Condition is shifted once for Gene and again for
		/// Sample, Gene is shifted once, and Sample ends up First. The last missing dimension
		/// handled therefore leads.
		/// </summary>
		private void SetupDimensionOrder(ThreeDimChartDataSource dataSource, DataVisualizationSettings dataVisualizationSettings)
		{
			dataSource.DimensionAOrder = (DimensionOrder)dataVisualizationSettings.DimensionOrder.IndexOf(DataVisualizationSettings.Dimension.Gene);
			dataSource.DimensionBOrder = (DimensionOrder)dataVisualizationSettings.DimensionOrder.IndexOf(DataVisualizationSettings.Dimension.Sample);
			dataSource.DimensionCOrder = (DimensionOrder)dataVisualizationSettings.DimensionOrder.IndexOf(DataVisualizationSettings.Dimension.Condition);

			if (dataSource.DimensionAOrder == DimensionOrder.NotSet)
			{
				this.IncrementDimensionOrder(dataSource);

				dataSource.DimensionAOrder = DimensionOrder.First;
			}

			if (dataSource.DimensionBOrder == DimensionOrder.NotSet)
			{
				this.IncrementDimensionOrder(dataSource);

				dataSource.DimensionBOrder = DimensionOrder.First;
			}

			if (dataSource.DimensionCOrder == DimensionOrder.NotSet)
			{
				this.IncrementDimensionOrder(dataSource);

				dataSource.DimensionCOrder = DimensionOrder.First;
			}
		}

		/// <summary>
		/// Only orders that are already set move one step later; unset ones stay NotSet until
		/// SetupDimensionOrder assigns them.
		/// </summary>
		private void IncrementDimensionOrder(ThreeDimChartDataSource dataSource)
		{
			if (dataSource.DimensionAOrder != DimensionOrder.NotSet)
			{
				dataSource.DimensionAOrder++;
			}

			if (dataSource.DimensionBOrder != DimensionOrder.NotSet)
			{
				dataSource.DimensionBOrder++;
			}

			if (dataSource.DimensionCOrder != DimensionOrder.NotSet)
			{
				dataSource.DimensionCOrder++;
			}
		}

		/// <summary>
		/// Each list is changed in place by removing items that no bar references through the
		/// matching DimensionA, B or C property. Candidates are gathered first and removed
		/// afterwards with RemoveAll, because a list cannot be changed while foreach is running
		/// over it.
		/// </summary>
		private void FilterDimensionValues(List<DimItem> genes, List<DimItem> samples, List<DimItem> conditions, IEnumerable<BarValue> values)
		{
			List<DimItem> genesToRemove = new List<DimItem>();

			foreach (DimItem gene in genes)
			{
				if (!values.Any(v => v.DimensionA == gene))
				{
					genesToRemove.Add(gene);
				}
			}

			genes.RemoveAll(d => genesToRemove.Contains(d));

			List<DimItem> samplesToRemove = new List<DimItem>();

			foreach (DimItem sample in samples)
			{
				if (!values.Any(v => v.DimensionB == sample))
				{
					samplesToRemove.Add(sample);
				}
			}

			samples.RemoveAll(d => samplesToRemove.Contains(d));

			List<DimItem> conditionsToRemove = new List<DimItem>();

			foreach (DimItem condition in conditions)
			{
				if (!values.Any(v => v.DimensionC == condition))
				{
					conditionsToRemove.Add(condition);
				}
			}

			conditions.RemoveAll(d => conditionsToRemove.Contains(d));
		}

		/// <summary>
		/// Rows are grouped by condition, and a condition counts only if at least one of its rows
		/// has a sample type equal to the description of RatioOfUnknownsName or StudyReferenceName.
		/// Qualifying conditions not yet in ConditionOrder are appended, so the existing order is
		/// kept.
		/// </summary>
		private void SynchronizeConditions(DataVisualizationSettings dataVisualizationSettings, RelQuantDataModel dataModel)
		{
			var conditionSamples = dataModel.StatisticalDataSource.GroupBy(d => d.Condition);

			List<string> newConditions = new List<string>();

			foreach (var condition in conditionSamples)
			{
				string[] sampleTypes = condition.Select(s => s.SampleType).Distinct().Where(s => s == Infrastructure.Interface.Constants.SampleType.RatioOfUnknownsName.GetDescription() || s == Infrastructure.Interface.Constants.SampleType.StudyReferenceName.GetDescription()).ToArray();

				if (sampleTypes.Count() > 0)
				{
					if (!dataVisualizationSettings.ConditionOrder.Contains(condition.Key))
					{
						dataVisualizationSettings.ConditionOrder.Add(condition.Key);
					}

					newConditions.Add(condition.Key);
				}
			}

			// Materialized with ToArray before the removal loop so that ConditionOrder is not
			// changed while it is being enumerated; this drops conditions that no longer qualify
			// or no longer appear.
			string[] notUsedConditions = dataVisualizationSettings.ConditionOrder.Where(x => !newConditions.Contains(x)).ToArray();

			foreach (string c in notUsedConditions)
			{
				dataVisualizationSettings.ConditionOrder.Remove(c);
			}
		}

		/// <summary>
		/// For each dimension in turn, the dimension is appended if the settings report content for
		/// it and it is missing, and removed if it is present without content. Existing positions
		/// are not touched, so a dimension that newly gains content becomes last.
		/// </summary>
		private void SynchronizeDimensionOrder(DataVisualizationSettings dataVisualizationSettings, RelQuantDataModel dataModel)
		{
			bool containsGenes = dataVisualizationSettings.ContainsGeneDimension();

			if (dataVisualizationSettings.DimensionOrder.Contains(DataVisualizationSettings.Dimension.Gene))
			{
				if (!containsGenes)
				{
					dataVisualizationSettings.DimensionOrder.Remove(DataVisualizationSettings.Dimension.Gene);
				}
			}
			else
			{
				if (containsGenes)
				{
					dataVisualizationSettings.DimensionOrder.Add(DataVisualizationSettings.Dimension.Gene);
				}
			}

			bool containsSamples = dataVisualizationSettings.ContainsSampleDimension();

			if (dataVisualizationSettings.DimensionOrder.Contains(DataVisualizationSettings.Dimension.Sample))
			{
				if (!containsSamples)
				{
					dataVisualizationSettings.DimensionOrder.Remove(DataVisualizationSettings.Dimension.Sample);
				}
			}
			else
			{
				if (containsSamples)
				{
					dataVisualizationSettings.DimensionOrder.Add(DataVisualizationSettings.Dimension.Sample);
				}
			}

			bool containsConditions = dataVisualizationSettings.ContainsConditionDimension();

			if (dataVisualizationSettings.DimensionOrder.Contains(DataVisualizationSettings.Dimension.Condition))
			{
				if (!containsConditions)
				{
					dataVisualizationSettings.DimensionOrder.Remove(DataVisualizationSettings.Dimension.Condition);
				}
			}
			else
			{
				if (containsConditions)
				{
					dataVisualizationSettings.DimensionOrder.Add(DataVisualizationSettings.Dimension.Condition);
				}
			}
		}

		/// <summary>
		/// Only genes of rows whose IsReference is false are counted. Stale genes are removed first
		/// and new ones are then appended in the order they first appear in the data, so the user's
		/// existing order is kept.
		/// </summary>
		private void SynchronizeGenes(DataVisualizationSettings dataVisualizationSettings, RelQuantDataModel dataModel)
		{
			string[] currentGenes = dataModel.StatisticalDataSource.Where(g => g.IsReference == false).Select(s => s.GeneName).Distinct().ToArray();

			List<string> genesToRemove = dataVisualizationSettings.GeneOrder.Where(g => !currentGenes.Contains(g)).ToList();
			List<string> genesToInsert = currentGenes.Where(g => !dataVisualizationSettings.GeneOrder.Contains(g)).ToList();

			genesToRemove.ForEach(g => dataVisualizationSettings.GeneOrder.Remove(g));
			genesToInsert.ForEach(g => dataVisualizationSettings.GeneOrder.Add(g));
		}

		/// <summary>
		/// Uses the same rule as SynchronizeConditions, grouped by sample name: a sample stays only
		/// if one of its rows has a ratio-of-unknowns or study-reference sample type, and new ones
		/// go to the end.
		/// </summary>
		private void SynchronizeSamples(DataVisualizationSettings dataVisualizationSettings, RelQuantDataModel dataModel)
		{
			var sampleConditions = dataModel.StatisticalDataSource.GroupBy(d => d.SampleName);

			List<string> newSamples = new List<string>();

			foreach (var sample in sampleConditions)
			{
				string[] sampleTypes = sample.Select(s => s.SampleType).Distinct().Where(s => s == Infrastructure.Interface.Constants.SampleType.RatioOfUnknownsName.GetDescription() || s == Infrastructure.Interface.Constants.SampleType.StudyReferenceName.GetDescription()).ToArray();

				if (sampleTypes.Count() > 0)
				{
					if (!dataVisualizationSettings.SampleOrder.Contains(sample.Key))
					{
						dataVisualizationSettings.SampleOrder.Add(sample.Key);
					}

					newSamples.Add(sample.Key);

				}
			}

			// Taken as an array before removal so that SampleOrder is not changed during its own
			// enumeration.
			string[] notUsedSamples = dataVisualizationSettings.SampleOrder.Where(x => !newSamples.Contains(x)).ToArray();

			foreach (string s in notUsedSamples)
			{
				dataVisualizationSettings.SampleOrder.Remove(s);
			}
		}
	}
}
