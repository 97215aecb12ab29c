/*
 * Keeps a relative-quantification data model's sample, condition and gene settings in step with
 * its data rows, then computes ratios and failure flags for its statistical rows. Initialize and
 * Update rebuild the condition settings before handing over to the base manager, which in turn
 * calls the overridden sample, gene, binding and calculation steps. Each rebuild suppresses
 * list-change events on the lists it edits. Calculation also switches off the inherited
 * change-handling flags, so the bulk edits do not re-trigger handlers. UpdateSettingBindings then
 * links each data row to its gene, sample and condition settings objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Telvimex.LC120.Analysis.RelQuant.DataModel;
using Telvimex.LC120.Analysis.RelQuant.Services;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel.Quant;
using Telvimex.LC120.Infrastructure.Common.DataModel;
using Telvimex.LC120.Infrastructure.Interface.Constants;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Infrastructure.Common.Analysis.Quant;
using Telvimex.LC120.Infrastructure.Common.Analysis;

namespace Telvimex.LC120.Analysis.RelQuant
{
	#region class DataModelCalculationManager

	/// <summary>
	/// Relative-quantification specialisation of the generic quant manager, fixing its model, row,
	/// settings and calculator types.
	/// </summary>
	public class DataModelCalculationManager :
		QuantCalculationManager
			<RelQuantDataModel, RelQuantDataSource, RelQuantSettings, RelQuantGeneSettings, RelQuantSampleSettings, IRelQuantCalculator, RelQuantStatisticalRow>
	{
		#region Constructors

		public DataModelCalculationManager(RelQuantDataModel relQuantDataModel, IRelQuantCalculator calculator,
		                                   IDirtyStateManager dirtyStateManager) :
														base(relQuantDataModel, calculator, dirtyStateManager)
		{
		}

		#endregion

		#region Methods

		protected override void Settings_SettingsChanged(object sender,
			AnalysisSettings<RelQuantGeneSettings, RelQuantSampleSettings>.SettingsChangedEventArgs e)
		{
			// Condition bindings are reset before the base handler runs, so bound views see
			// current condition settings first.
			DataModel.Settings.ConditionSettings.ResetBindings();
			base.Settings_SettingsChanged(sender, e);
		}

		protected override void SynchronizeSampleSettings()
		{
			DataModel.Settings.SampleSettings.RaiseListChangedEvents = false;

			var groups = from d in DataModel.DataSource group d by d.SampleName;

			var newSampleSettings = new List<RelQuantSampleSettings>();

			RelQuantSampleSettings S;

			foreach (var sampleGroup in groups)
			{
				if (string.IsNullOrWhiteSpace(sampleGroup.Key))
				{
					continue;
				}

				// The Except drops every enum value except Undefined and LinearityC, so only those
				// two survive; a group holding only RefGene rows yields an empty array and is
				// skipped.
				var sampleTypes = sampleGroup.Select(s => s.GetSampleType()).Distinct().Except(from s in Enum.GetValues(typeof(SampleType)).Cast<SampleType>()
																								where (s != SampleType.Undefined) && (s != SampleType.LinearityC)
																								select s).ToArray();

				//Nothing relevant found...
				if (sampleTypes.Count() <= 0) { continue; }


				var conditions = sampleGroup.Select(d => d.ConditionName).Distinct().ToArray();

				// An existing entry is matched by sample name and refreshed in place, so its
				// user-set flags survive; only unseen names get a new entry with calibrator and
				// removed flags cleared.
				if ((S = DataModel.Settings.SampleSettings.FirstOrDefault(s => s.SampleName == sampleGroup.Key)) == null)
				{
					S = new RelQuantSampleSettings
					{
						SampleName = sampleGroup.Key,
						IsRunCalibrator = false,
						Removed = false,
						SampleTypes = sampleTypes,
						Conditions = conditions
					};
					DataModel.Settings.SampleSettings.Add(S);
				}
				else
				{
					S.SampleTypes = sampleTypes;
					S.Conditions = conditions;
					S.Validate();
				}

				newSampleSettings.Add(S);
			}

			// Entries not produced in this pass belong to samples no longer in the data and are
			// removed; ToArray snapshots them so the list is not changed while being enumerated.
			foreach (var sampleSettings in DataModel.Settings.SampleSettings.Where(x => !newSampleSettings.Contains(x)).ToArray())
			{
				DataModel.Settings.SampleSettings.Remove(sampleSettings);
			}

			// Events are turned back on without a ResetBindings call, so listeners are not told
			// about this batch here.
			DataModel.Settings.SampleSettings.RaiseListChangedEvents = true;
		}

		protected override void UpdateGeneSettings()
		{
			DataModel.Settings.GeneSettings.RaiseListChangedEvents = false;

			foreach (var gene in DataModel.Settings.GeneSettings)
			{
				// Each gene's standard curve is computed from only the data rows carrying that
				// gene's name.
				Calculator.CalculateStandardCurve(gene, DataModel.DataSource.Where(s => s.GeneName == gene.GeneName).ToArray());
			}

			DataModel.Settings.GeneSettings.RaiseListChangedEvents = true;
			DataModel.Settings.GeneSettings.ResetBindings(); //important for updating columns which depend on the settings!
		}

		/// <summary>
		/// Mirrors SynchronizeSampleSettings but groups rows by condition name, keeps no condition
		/// list, and resets bindings at the end.
		/// </summary>
		private void SynchronizeConditionSettings()
		{
			DataModel.Settings.ConditionSettings.RaiseListChangedEvents = false;

			var groups = from d in DataModel.DataSource group d by d.ConditionName;

			var newConditionSettings = new List<RelQuantConditionSettings>();

			RelQuantConditionSettings C;

			foreach (var conditionGroup in groups)
			{
				if (string.IsNullOrWhiteSpace(conditionGroup.Key))
				{
					continue;
				}

				var sampleTypes = conditionGroup.Select(s => s.GetSampleType()).Distinct().Except(from s in Enum.GetValues(typeof(SampleType)).Cast<SampleType>()
					where (s != SampleType.Undefined) && (s != SampleType.LinearityC)
					select s).ToArray();

				//Nothing relevant found...
				if (sampleTypes.Count() <= 0) { continue; }

				if ((C = DataModel.Settings.ConditionSettings.FirstOrDefault(s => s.ConditionName == conditionGroup.Key)) == null)
				{
					C = new RelQuantConditionSettings
					{
						ConditionName = conditionGroup.Key,
						IsStudyCalibrator = false,
						SampleTypes = sampleTypes,
						Removed = false
					};
					DataModel.Settings.ConditionSettings.Add(C);
				}
				else
				{
					C.SampleTypes = sampleTypes;
					C.Validate();
				}

				newConditionSettings.Add(C);
			}

			foreach (var conditionSettings in DataModel.Settings.ConditionSettings.Where(x => !newConditionSettings.Contains(x)).ToArray())
			{
				DataModel.Settings.ConditionSettings.Remove(conditionSettings);
			}

			DataModel.Settings.ConditionSettings.RaiseListChangedEvents = true;
			DataModel.Settings.ConditionSettings.ResetBindings();
		}

		protected override void ManageAdvancedCalculation(bool finishInitialization)
		{
			// These inherited flags stay off while rows are recalculated; the finally block turns
			// them back on even if a calculation throws.
			HandleDataSourceChange = false;
			HandleStatisticalDataChange = false;
			try
			{
				DataModel.DataSource.RaiseListChangedEvents = false;
				DataModel.StatisticalDataSource.RaiseListChangedEvents = false;

				// First pass: every row gets its reference data and relative ratio before any row
				// is normalized.
				foreach (RelQuantStatisticalRow statisticalRow in DataModel.StatisticalDataSource)
				{
					Calculator.CalculateGeneReferenceData(statisticalRow, DataModel);
					Calculator.CalculateRelativeRatio(statisticalRow);
				}

				// Second pass: normalization and scaling receive the whole model, so they run only
				// after all relative ratios exist. Failure flags are resolved last, from the
				// finished values.
				foreach (RelQuantStatisticalRow statisticalRow in DataModel.StatisticalDataSource)
				{
					Calculator.CalculateNormalizedRatio(statisticalRow, DataModel);
					Calculator.CalculateScaledRatio(statisticalRow, DataModel);

					UpdateFailure(statisticalRow, DataModel.FailureSettings);
				}

				if (finishInitialization)
				{
					DataModel.FinishInitialization();
				}

				DataModel.DataSource.RaiseListChangedEvents = true;
				DataModel.DataSource.ResetBindings();

				DataModel.StatisticalDataSource.RaiseListChangedEvents = true;
				DataModel.StatisticalDataSource.ResetBindings();

				// A finished calculation always marks the document as changed.
				DirtyStateManager.IsDirty = true;
			}
			finally
			{
				HandleDataSourceChange = true;
				HandleStatisticalDataChange = true;
			}
		}

		protected override void ManageBaseCalculation(bool finishInitialization)
		{
			DataModel.DataSource.RaiseListChangedEvents = false;
			DataModel.StatisticalDataSource.RaiseListChangedEvents = false;

			// Data rows are updated before statistical rows; unlike the advanced step, no
			// ResetBindings follows here.
			UpdateDataSources();
			UpdateStatisticalData();

			DataModel.DataSource.RaiseListChangedEvents = true;
			DataModel.StatisticalDataSource.RaiseListChangedEvents = true;
		}

		protected override void UpdateSettingBindings()
		{
		    // ensure the binding to avoid null-ref exception because of the filter of the grid rows
		    DataModel.DataSource.RaiseListChangedEvents = false;

			try 
            {
		        foreach (var dataSource in DataModel.DataSource)
		        {
		        	var d = dataSource;
		            // First throws if a row's gene has no settings entry, so gene settings must
		            // already cover every gene in the data.
		            dataSource.GeneSettings = DataModel.Settings.GeneSettings.First(g => g.GeneName == d.GeneName);
                    // Null and empty condition names are both mapped to empty, so a row with a
                    // null condition matches a sample whose Conditions hold "". Rows of any type
                    // other than Undefined or LinearityC get null, because synchronization stores
                    // only those two types.
                    dataSource.SampleSettings = DataModel.Settings.SampleSettings.FirstOrDefault(s => (s.SampleName == d.SampleName) && s.SampleTypes.Contains(d.GetSampleType()) && (s.Conditions.Select(c => (string.IsNullOrEmpty(c)) ? string.Empty : c).Contains((string.IsNullOrEmpty(d.ConditionName)) ? string.Empty : d.ConditionName)));
                    // The non-short-circuit & evaluates both tests; a row with no matching
                    // condition entry gets null.
                    dataSource.ConditionSettings = DataModel.Settings.ConditionSettings.FirstOrDefault(c => (c.ConditionName == d.ConditionName) & (c.SampleTypes.Contains(d.GetSampleType())));
		        }
		    }
		    finally
		    {
				DataModel.DataSource.RaiseListChangedEvents = true;
		    }
		}

		public override void Initialize()
		{
			// Conditions are synchronized before base initialization so the condition list is
			// current when the base flow runs.
			SynchronizeConditionSettings();
			base.Initialize();
		}

		public override void InitializeLoaded()
		{
			base.InitializeLoaded();
			//important for updating physical columns which depend on the settings!
			DataModel.Settings.ConditionSettings.ResetBindings();
		}

		public override void Update()
		{
			SynchronizeConditionSettings();
			base.Update();
		}

		#endregion

		#region Overridden failure resolution

		protected override FailureType ResolveFailure(RelQuantDataSource dataSource,
		                                              RelQuantStatisticalRow statisticalRow,
		                                              FailureSettings failureSettings)
		{
			if (dataSource == null)
			{
				throw new ArgumentNullException("dataSource");
			}

			// Starts from the base flags and only adds flags with bitwise OR, so no base flag is
			// ever cleared.
			FailureType failure = base.ResolveFailure(dataSource, statisticalRow, failureSettings);

			// The checks below apply only to Undefined and LinearityC rows, the two types that
			// synchronization keeps.
			if ((dataSource.GetSampleType() == SampleType.Undefined) ||
			    (dataSource.GetSampleType() == SampleType.LinearityC))
			{
				if (!dataSource.IsReference && (statisticalRow.ReferenceDataSources != null) &&
				    statisticalRow.ReferenceDataSources.Any())
				{
					// NoPositiveRef needs every reference call to be Negative and at least one
					// reference that is not a RefGene row.
					if (statisticalRow.ReferenceDataSources.All(d => d.Call == CallValues.Negative))
					{
						if (statisticalRow.ReferenceDataSources.Any(d => (d.GetSampleType() != SampleType.RefGene)))
						{
							failure = failure | FailureType.NoPositiveRef;
						}
					}
				}

				if (!dataSource.IsReference)
				{
					if ((statisticalRow.ReferenceDataSources == null) || !statisticalRow.ReferenceDataSources.Any())
					{
						failure = failure | FailureType.NoReference;
					}
				}

				// All is true on an empty list, so a run calibrator row with no data sources also
				// raises NoPositiveRunCalibrator. Example: a row with no references and an
				// all-negative run calibrator gets NoReference | NoPositiveRunCalibrator.
				if (!dataSource.IsReference && !dataSource.IsCalibrator && (statisticalRow.RunCalibratorStatisticalRow != null))
				{
					if (statisticalRow.RunCalibratorStatisticalRow.DataSources.All(d => d.Call == CallValues.Negative))
					{
						failure = failure | FailureType.NoPositiveRunCalibrator;
					}
				}

				if (!dataSource.IsReference && !dataSource.IsStudyCalibrator && (statisticalRow.StudyCalibratorStatisticalRow != null))
				{
					if (statisticalRow.StudyCalibratorStatisticalRow.DataSources.All(d => d.Call == CallValues.Negative))
					{
						failure = failure | FailureType.NoPositiveStudyCalibrator;
					}
				}
			}

			// This check applies to any sample type but needs the statistical row itself to be
			// RefGene. It flags PositiveRef when every reference call is Positive.
			if (!dataSource.IsReference && (statisticalRow.ReferenceDataSources != null) &&
			    statisticalRow.ReferenceDataSources.Any() && (statisticalRow.GetSampleType() == SampleType.RefGene))
			{
				if (statisticalRow.ReferenceDataSources.All(d => d.Call == CallValues.Positive))
				{
					failure = failure | FailureType.PositiveRef;
				}
			}

			return failure;
		}

		#endregion
	}

	#endregion
}
