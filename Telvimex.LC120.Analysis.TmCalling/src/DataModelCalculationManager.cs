using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Telvimex.LC120.Analysis.TmCalling.DataModel;
using Telvimex.LC120.Analysis.TmCalling.Services;
using Telvimex.LC120.Infrastructure.Common.Analysis;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel;
using Telvimex.LC120.Infrastructure.Interface.Services;

namespace Telvimex.LC120.Analysis.TmCalling
{
	/// <summary>
	/// This class implements the <see cref="IDataModelCalculationManager"/> interface and hence centralize all updates
	/// on the underlying <see cref="TmCallingDataModel">data model</see>.
	/// </summary>
	public class DataModelCalculationManager : DataModelCalculationManager<TmCallingDataModel, TmCallingDataSource,
		TmCallingSettings, GeneSettings, SampleSettings>
	{
		#region fields

		private IDirtyStateManager dirtyStateManager;
		private IMeltingPeakCalculator peakCalulator;

		#endregion fields

		#region constructors and destructors

		/// <summary>
		/// Creates an instance of the <see cref="DataModelCalculationManager"/> class.
		/// </summary>
		/// <param name="tmCallingDataModel">the central data model of the tm calling analysis</param>
		/// <param name="peakCalculator">The peak calculator to use when recalculate the melting peaks in case of a recalculation.</param>
		/// <param name="dirtyStateManager">The dirty state manager to be used to propagate dirty states to.</param>
		public DataModelCalculationManager(TmCallingDataModel tmCallingDataModel, IMeltingPeakCalculator peakCalculator,
			IDirtyStateManager dirtyStateManager) : base(tmCallingDataModel)
		{
			if (peakCalculator == null)
			{
				throw new ArgumentNullException("peakCalulator");
			}
			if (dirtyStateManager == null)
			{
				throw new ArgumentNullException("dirtyStateManager");
			}

			peakCalulator = peakCalculator;
			this.dirtyStateManager = dirtyStateManager;
			// Peak recalculation on range edits is driven by this subscription; see
			// DataModel_PropertyChanged.
			DataModel.PropertyChanged += DataModel_PropertyChanged;
			
		}

		#endregion constructors and destructors

		#region methods

		/// <summary>
		/// Execute all necessary steps like recalculation, update of fields if needed to proceed when finishing an import.
		/// </summary>
		public override void Initialize()
		{
			base.Initialize();

			// Refreshes bound views after the base initialization has run.
			DataModel.DataSource.ResetBindings();
		}

		/// <summary>
		/// Performs additional calculation tasks after the base calculation process.
		/// <para> This can be overridden to adapt the completing calculation tasks for specific analyses.</para>
		/// </summary>
		/// <param name="finishInitialization">whether to finish the initialization or not</param>
		protected override void ManageAdvancedCalculation(bool finishInitialization)
		{
			if (finishInitialization)
			{
				DataModel.FinishInitialization();
			}
		}

		/// <summary>
		/// Performs the calculation tasks after an import, with or without an existing calibrator.
		/// </summary>
		/// <param name="finishInitialization">whether to finish the initialization or not</param>
		protected override void ManageBaseCalculation(bool finishInitialization)
		{
			
		}

		/// <summary>
		/// Updates the calculated results of all data sources (Used when recalculating).
		/// </summary>
		public override void Update()
		{
			// The base update runs first; the peaks are then recalculated from the updated data,
			// and the result is always marked unsaved.
			base.Update();

			RecalculatePeaks();
			dirtyStateManager.IsDirty = true;
		}

		/// <summary>
		/// Handle a change of the excluded state of one of the data sources.
		/// </summary>
		/// <param name="changedDataSource">The data source that have switched its excluded state.</param>
		protected override void HandleDataSourceExcludedChange(TmCallingDataSource changedDataSource)
		{
			base.HandleDataSourceExcludedChange(changedDataSource);
			
			// Recalculates all samples so that a newly included sample gets its peaks and a newly
			// excluded one has them cleared.
			RecalculatePeaks();
		}

		/// <summary>
		/// Handle a change of a data source's property value.
		/// </summary>
		/// <param name="propertyDescriptor">The property descriptor.</param>
		/// <param name="changedDataSource">The data source containing the changed property.</param>
		protected override void HandleDataSourceItemChanged(PropertyDescriptor propertyDescriptor,
			TmCallingDataSource changedDataSource)
		{
			base.HandleDataSourceItemChanged(propertyDescriptor, changedDataSource);

			// A colour change alters no calculated value, but the colour is part of the saved
			// data, so only the dirty flag is set.
			if (propertyDescriptor.Name == "Color")
			{
				dirtyStateManager.IsDirty = true;
			}
		}

		/// <summary>
		/// Handle reset of the data source.
		/// </summary>
		protected override void HandleDataSourceReset()
		{
			base.HandleDataSourceReset();
			
			// After a reset every sample's peaks are rebuilt from the current peak areas.
			RecalculatePeaks();
		}

		/// <summary>
		/// Handles gene settings or sample settings changes.
		/// </summary>
		/// <param name="sender">The sender of the event</param>
		/// <param name="e">the event arguments</param>
		protected override void Settings_SettingsChanged(object sender,
			AnalysisSettings<GeneSettings, SampleSettings>.SettingsChangedEventArgs e)
		{
			base.Settings_SettingsChanged(sender, e);

			// The views are refreshed after the base has applied the settings change.
			DataModel.DataSource.ResetBindings();
		}

		/// <summary>
		/// Calculates the calibrator melting peak for all data source.
		/// </summary>
		/// <param name="peakArea">The peak area for which to calculate the melting peaks.</param>
		private void CalculateCalibratorPeaks(ControlKit.MarkArea peakArea)
		{
			foreach (TmCallingDataSource dataSource in DataModel.DataSource)
			{
				// Excluded samples are skipped and keep whatever CTm they had; callers clear all
				// values beforehand.
				if (dataSource.Excluded == false)
				{
					dataSource.CTm = peakCalulator.CalculateMeltingPeak(dataSource.MeltingFirstDerivativesCalibratorData.ToArray(),
						peakArea);
				}
			}

			dirtyStateManager.IsDirty = true;
		}

		/// <summary>
		/// Calculates the Tm melting peaks for all data source.
		/// </summary>
		/// <param name="peakAreas">The peak areas for which to calculate the melting peaks.</param>
		private void CalculateTmPeaks(IEnumerable<ControlKit.MarkArea> peakAreas)
		{
			// Everything is cleared first, so a range that was removed, or a sample that is now
			// excluded, ends up with a null Tm rather than a stale one.
			ClearTmMeltingPeaks();
			// With null areas the columns are still cleared, and ClearTmMeltingPeaks has already
			// set the dirty flag.
			if (peakAreas != null)
			{
				foreach (TmCallingDataSource dataSource in DataModel.DataSource)
				{
					if (dataSource.Excluded == false)
					{
						foreach (ControlKit.MarkArea peakArea in peakAreas)
						{
							double? tmPeak = peakCalulator.CalculateMeltingPeak(dataSource.MeltingFirstDerivativesSeriesPointsData.
								ToArray(), peakArea);
							// The area's Index, not its position in the list, picks the column.
							// Only indices 0 to 4 are stored; a peak computed for any other index
							// is dropped.
							switch (peakArea.Index)
							{
								case 0:
									dataSource.Tm1 = tmPeak;
									break;
								case 1:
									dataSource.Tm2 = tmPeak;
									break;
								case 2:
									dataSource.Tm3 = tmPeak;
									break;
								case 3:
									dataSource.Tm4 = tmPeak;
									break;
								case 4:
									dataSource.Tm5 = tmPeak;
									break;
							}

						}
					}
				}

				dirtyStateManager.IsDirty = true;
			}
		}

		/// <summary>
		/// Clears the calibrator melting peaks.
		/// </summary>
		private void ClearCalibratorMeltingPeaks()
		{
			foreach (TmCallingDataSource ds in DataModel.DataSource)
			{
				ds.CTm = null;
			}

			dirtyStateManager.IsDirty = true;
		}

		/// <summary>
		/// Clears the Tm melting peaks.
		/// </summary>
		private void ClearTmMeltingPeaks()
		{
			foreach (TmCallingDataSource ds in DataModel.DataSource)
			{
				ds.Tm1 = null;
				ds.Tm2 = null;
				ds.Tm3 = null;
				ds.Tm4 = null;
				ds.Tm5 = null;
			}

			dirtyStateManager.IsDirty = true;
		}

		/// <summary>
		/// Recalculates the peaks in case the peak area has been changed.
		/// </summary>
		private void RecalculatePeaks()
		{
			// stop param and bindings update, isDirty handling until all relevant params are updated.
			HandleDataSourceChange = false;
			// Updates are suspended for the whole pass so that many per-sample Tm and CTm writes
			// raise no list change events; one ResetBindings afterwards refreshes the bound views
			// once.
			DataModel.DataSource.RaiseListChangedEvents = false;

			// PeakAreas may be null or empty when no range is marked; both cases leave every
			// Tm1..Tm5 null instead of calling the calculator.
			if (DataModel.PeakAreas != null && DataModel.PeakAreas.Count > 0)
			{
				CalculateTmPeaks(DataModel.PeakAreas);
			}
			else
			{
				ClearTmMeltingPeaks();
			}

			// Clearing first matters. CalculateCalibratorPeaks skips excluded samples, so without
			// it an excluded sample would keep its old CTm.
			if (DataModel.CalibratorPeakArea != null)
			{
				ClearCalibratorMeltingPeaks();
				CalculateCalibratorPeaks(DataModel.CalibratorPeakArea);
			}
			else
			{
				ClearCalibratorMeltingPeaks();
			}
			
			DataModel.DataSource.RaiseListChangedEvents = true;
			DataModel.DataSource.ResetBindings();
			// Re-enabled only after ResetBindings, so the reset raised here happens while data
			// source change handling is still switched off.
			HandleDataSourceChange = true;
		}

		private void DataModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Property changes are ignored until the model reports it is initialized, so the peak
			// ranges loaded during an import cause no recalculation here.
			if (DataModel.IsInitialized)
			{
				switch (e.PropertyName)
				{
					case "PeakAreas":
						// stop param and bindings update, isDirty handling until all relevant params are updated.
						HandleDataSourceChange = false;
						DataModel.DataSource.RaiseListChangedEvents = false;

						// A null PeakAreas is allowed here; CalculateTmPeaks then only clears the
						// Tm columns.
						CalculateTmPeaks(DataModel.PeakAreas);

						DataModel.DataSource.RaiseListChangedEvents = true;
						DataModel.DataSource.ResetBindings();
						HandleDataSourceChange = true;
						break;
					case "CalibratorPeakArea":
						// stop param and bindings update, isDirty handling until all relevant params are updated.
						HandleDataSourceChange = false;
						DataModel.DataSource.RaiseListChangedEvents = false;

						// Cleared unconditionally so that removing the calibrator range (null)
						// leaves every CTm null.
						ClearCalibratorMeltingPeaks();
						if (DataModel.CalibratorPeakArea != null)
						{
							CalculateCalibratorPeaks(DataModel.CalibratorPeakArea);
						}

						DataModel.DataSource.RaiseListChangedEvents = true;
						DataModel.DataSource.ResetBindings();
						HandleDataSourceChange = true;
						break;
				}
			}
		}

		#endregion methods
	}
}
