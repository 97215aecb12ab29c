/*
 * Keeps the ratio bars chart in step with the analysis model. OnViewReady subscribes to model
 * property changes and statistical list changes, and OnCloseView removes both handlers. Settings
 * are created on first use once the model is initialized, and the data provider fills them. After
 * that, any change to a setting rebuilds the chart data and sends it to the view. The settings
 * commands are enabled only while the model is initialized.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Telvimex.LC120.Analysis.RelQuant.DataModel;
using Telvimex.LC120.Analysis.RelQuant.Properties;
using Telvimex.LC120.Analysis.RelQuant.Views.RatioBarsView;
using Telvimex.LC120.Analysis.RelQuant.Views.RatioBarsView.DataModel;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

namespace Telvimex.LC120.Analysis.RelQuant {
	public class RatioBarsViewPresenter : Presenter<IRatioBarsView> {
		/// <summary>
		/// Builds both the visualization settings and the chart data from the model.
		/// </summary>
		private RatioBarsDataProvider dataProvider = new RatioBarsDataProvider();

		/// <summary>
		/// Stays null until the model is first initialized; it is created once and then reused.
		/// </summary>
		private DataVisualizationSettings dataVisualizationSettings;
		private RelQuantDataModel relQuantDataModel;

		#region Presenter Implementation

		public override void OnCloseView() {
			CloseView();

			// Removing the handlers stops the model from calling into a closed presenter.
			if (relQuantDataModel != null) {
				relQuantDataModel.StatisticalDataSource.ListChanged -= StatisticalDataSource_ListChanged;
				relQuantDataModel.PropertyChanged -= RelQuantDataModel_PropertyChanged;
			}
		}

		public override void OnViewReady() {
			base.OnViewReady();
			relQuantDataModel = WorkItem.State["AnalysisInstanceState"] as RelQuantDataModel;
			// Unlike the other views, a missing model is an error here.
			if (relQuantDataModel == null) {
				throw new InvalidOperationException("Rel Quant data model can not be retrieved.");
			}
			relQuantDataModel.PropertyChanged += RelQuantDataModel_PropertyChanged;
			relQuantDataModel.StatisticalDataSource.ListChanged += StatisticalDataSource_ListChanged;
			// Update commands status.
			UpdateShowSettingsCommandStatus();
			// Update view when data is initialized after the view is created.
			if (dataVisualizationSettings == null && relQuantDataModel.IsInitialized) {
				// Covers a model that was already initialized before the view became ready; the
				// null check keeps a second settings object from being created.
				UpdateSettings();
			}
		}

		#endregion

		public AnalyticalViewsControllerBase AnalyticalViewsControllerBase {
			get { return View.AnalyticalViewsControllerBase; }
			set { View.AnalyticalViewsControllerBase = value; }
		}

		#region Properties

		public DataVisualizationSettings DataVisualizationSettings {
			get { return dataVisualizationSettings; }
		}

		#endregion

		#region Event Handlers

		private void DataVisualizationSettings_PropertyChanged(object sender, PropertyChangedEventArgs e) {
			// Setting changes made while the model is not initialized do not redraw.
			if (relQuantDataModel.IsInitialized) {
				UpdateView();
			}
		}

		private void RelQuantDataModel_PropertyChanged(object sender, PropertyChangedEventArgs e) {
			switch (e.PropertyName) {
				// The command state follows the flag in both directions, but settings are
				// refreshed only when it becomes true.
				case "IsInitialized":
					UpdateShowSettingsCommandStatus();
					if (relQuantDataModel.IsInitialized) {
						UpdateSettings();
					}
					break;
			}
		}

		/// <summary>
		/// List events are ignored until the model is initialized.
		/// </summary>
		private void StatisticalDataSource_ListChanged(object sender, ListChangedEventArgs e) {
			if (!relQuantDataModel.IsInitialized) {
				return;
			}
			switch (e.ListChangedType) {
				// A full list reset refreshes the settings.
				case ListChangedType.Reset:
					UpdateSettings();
					break;
				case ListChangedType.ItemChanged:
					switch (e.PropertyDescriptor.DisplayName) {
						// Among item changes, only a change to the "Excluded" property refreshes
						// the settings.
						case "Excluded":
							UpdateSettings();
							break;
					}	//switch propertyDescriptor name
					break;
			}	//switch changed type
		}

		/// <summary>
		/// The PropertyChanged handler is attached only when the object is created, so repeated
		/// calls never subscribe twice; any setting the provider changes then redraws through that
		/// handler.
		/// </summary>
		private void UpdateSettings() {
			if (dataVisualizationSettings == null) {
				dataVisualizationSettings = new DataVisualizationSettings();
				dataVisualizationSettings.PropertyChanged += DataVisualizationSettings_PropertyChanged;
			}
			dataProvider.UpdateVisualizationSettings(dataVisualizationSettings, relQuantDataModel);
		}

		#endregion

		/// <summary>
		/// Switches the visibility of the settings commands of the context and tool bar menu.
		/// </summary>
		private void UpdateShowSettingsCommandStatus() {
			// Switch the enabled state of the settings commands of the context and tool bar menu by initialization state of rel quant data model.
			View.SetSettingsEnabledState(relQuantDataModel.IsInitialized);
		}

		/// <summary>
		/// Logarithmic scaling is on only for the Logarithmic y-axis option; the y caption inserts
		/// the display ratio's description into a resource format using the current culture.
		/// </summary>
		private void UpdateView() {
			var chartData = dataProvider.CreateChartData(relQuantDataModel, dataVisualizationSettings);
			View.Update(chartData,
				dataVisualizationSettings.AxisYScaling == DataVisualizationSettings.AxisScaling.Logarithmic,
				dataVisualizationSettings.ShowErrorBars,
				dataProvider.BuildXAxisCaption(dataVisualizationSettings),
				string.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.RatioBarsYAxisFormat,
					dataVisualizationSettings.DisplayRatio.GetDescription()));
		}
	}
}
