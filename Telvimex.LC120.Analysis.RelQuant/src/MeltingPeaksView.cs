/*
 * Shows melting peak curves of relative-quantification data in a chart and exports the chart as a
 * bitmap. OnLoad has the presenter call SetData, then applies any stored dye filter and marks the
 * view as loaded. User settings that arrive before loading are kept in a field and applied in
 * OnLoad; settings that arrive later are applied at once. Export widens the plot's bottom margin
 * only for the render.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Telvimex.LC120.Analysis.RelQuant.DataModel;
using Telvimex.LC120.Analysis.RelQuant.Views.MeltingPeaksView;
using Telvimex.LC120.ControlKit;
using Telvimex.LC120.Infrastructure.Common.Controls.Charts;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

namespace Telvimex.LC120.Analysis.RelQuant {
	[SmartPart]
	public class MeltingPeaksView : XtraUserControl, IMeltingPeaksView, IUserSettingsSupport {

		/// <summary>
		/// Set at the end of OnLoad; decides whether incoming settings are applied now or held
		/// until load.
		/// </summary>
		private bool loaded;

		/// <summary>
		/// Bottom plot margin used only while rendering the export bitmap.
		/// </summary>
		private const int BitmapExportBottomMargin = 65;

		private BasicAnalysisChartControl<RelQuantDataSource, LcChart> chartControl;

		/// <summary>
		/// Settings received before load, applied in OnLoad; a later early call replaces them.
		/// </summary>
		private LcChartUserSettings settings;

		#region Constructor

		public MeltingPeaksView() {
			InitializeComponent();
			chartControl = new BasicAnalysisChartControl<RelQuantDataSource, LcChart>(new LcChart());
			chartControl.Chart.AxisX.Title.Text = MeltingPeaksResource.XAxisTitle;
			chartControl.Chart.AxisY.Title.Text = MeltingPeaksResource.YAxisTitle;
			chartControl.Dock = DockStyle.Fill;
			Controls.Add(chartControl);
		}

		/// <summary>
		/// Enforces that the presenter's initializations are executed after the view has loaded 
		/// </summary>
		protected override void OnLoad(EventArgs e) {
			// The presenter fills the chart before the base load, so the data is present when the
			// stored dye filter is applied below.
			_presenter.OnViewReady();
			base.OnLoad(e);
			// A filter is applied only when stored settings exist and carry a dye list.
			if (( null != settings ) && ( null != settings.SelectedDyes )) {
				chartControl.Chart.ActiveFilterValues = settings.SelectedDyes;
			}
			loaded = true;
		}

		#endregion

		#region IMeltingPeaksView Members

		public AnalyticalViewsControllerBase AnalyticalViewsControllerBase {
			get { return chartControl.AnalyticalViewsControllerBase; }
			set { chartControl.AnalyticalViewsControllerBase = value; }
		}
		
		[DefaultValue(false)]
		public bool LegendVisible {
			get { return chartControl.Chart.IsLegendVisible; }
			set { chartControl.Chart.IsLegendVisible = value; }
		}

		/// <summary>
		/// Dye order is set even when the model has no data source; curves are only set when a data
		/// source exists. MeltingPointsToLeaveOutCount goes to the series creator along with the
		/// melting peak curve type.
		/// </summary>
		public void SetData(RelQuantDataModel dataModel) {
			if (null == dataModel) {
				throw new ArgumentNullException(nameof(dataModel));
			}
			chartControl.Chart.DyeOrderDefinition = dataModel.DyeOrderDefinition;
			if (null != dataModel.DataSource) {
				chartControl.SetData(dataModel.DataSource, new BasicAnalysisSeriesDataCreator<RelQuantDataSource>(
				AnalysisChartLinesType.MeltingPeakTemperatureCurve, dataModel.MeltingPointsToLeaveOutCount));
			}
		}

		/// <summary>
		/// Convert chart to bitmap.
		/// </summary>
		public Bitmap CreateChartBitmap() {
			// The original margin is saved and restored in finally, so a failed render leaves no
			// change: a margin of 20 becomes 65 for the render and returns to 20.
			int bottomMargin = chartControl.Chart.PlotAreaMargin.Bottom;
			try {
				chartControl.Chart.PlotAreaMargin.Bottom = BitmapExportBottomMargin;
				return chartControl.Chart.ChartToBitmap();
			} finally {
				chartControl.Chart.PlotAreaMargin.Bottom = bottomMargin;
			}
		}

		#endregion

		#region IUserSettingsSupport Members

		/// <summary>
		/// Snapshots the active dye filter into an array; with no filter the returned settings have
		/// no dye list.
		/// </summary>
		public ViewUserSettingsBase GetUserSettings() {
			var activeFilterValues = chartControl.Chart.ActiveFilterValues;
			var userSettings = new LcChartUserSettings();
			if (null != activeFilterValues) {
				userSettings.SelectedDyes = activeFilterValues.ToArray();
			}
			return userSettings;
		}

		/// <summary>
		/// Before load the value is stored (null if not LcChartUserSettings); after load it is
		/// applied only when it is LcChartUserSettings with a dye list.
		/// </summary>
		public void InitializeFromUserSettings(ViewUserSettingsBase viewUserSettings) {
			if (loaded) {
				if (viewUserSettings is LcChartUserSettings &&
					( (viewUserSettings as LcChartUserSettings)?.SelectedDyes != null )) {
					chartControl.Chart.ActiveFilterValues = ( viewUserSettings as LcChartUserSettings ).SelectedDyes;
				}
			} else {
				settings = viewUserSettings as LcChartUserSettings;
			}
		}
		#endregion

		#region IDisposable Implementation

		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (_presenter != null) {
					_presenter.Dispose();
				}

				if (components != null) {
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code.")]
		private void InitializeComponent() {
			components = new System.ComponentModel.Container();
			AutoScaleMode = AutoScaleMode.Font;
		}

		#endregion

		#region Presenter-Property

		/// <summary>
		/// Sets the presenter.
		/// </summary>
		/// <remarks>
		/// This property will be automatically initialized by CAB framework
		/// </remarks>
		[CreateNew()]
		public MeltingPeaksViewPresenter Presenter {
			// A null value is ignored, keeping any existing presenter.
			set {
				if (value != null) {
					_presenter = value;
					_presenter.View = this;
				}
			}
			get { return _presenter; }
		}

		private MeltingPeaksViewPresenter _presenter;

		private System.ComponentModel.IContainer components;

		#endregion

	}
}
