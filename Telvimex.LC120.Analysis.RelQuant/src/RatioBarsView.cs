using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using ChartFX.WinForms;
using ChartFX.WinForms.Annotation;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Telvimex.LC120.Analysis.RelQuant.Views.RatioBarsView.Dialogs;
using Telvimex.LC120.Infrastructure.Common.Controls.Charts;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

namespace Telvimex.LC120.Analysis.RelQuant {
	/// <summary>
	/// View the composite UI framework hosts; the presenter is injected through the Presenter
	/// property and receives OnViewReady from OnLoad.
	/// </summary>
	[SmartPart]
	public class RatioBarsView : UserControl, IRatioBarsView {
		private ThreeDimChart chart;
		private Command dataVisualizationContextMenuCommand;
		private Command dataVisualizationToolBarCommand;
		/// <summary>
		/// One id serves both the background context menu command and the tool bar command, so both
		/// handlers below react to the same value.
		/// </summary>
		private const int DataVisualizationCommandId = 100;
		private const int BitmapExportBottomMargin = 65;

		public RatioBarsView() {
			InitializeComponent();
			chart = new ThreeDimChart();
			chart.Dock = DockStyle.Fill;
			// Add data visualization settings command to context menu
			dataVisualizationToolBarCommand = chart.AddBackgroundContextMenuCommand(Properties.Resources.DataVisualizationCommandName,
				DataVisualizationCommandId);
			// Add data visualization settings command to tool bar
			dataVisualizationContextMenuCommand = chart.AddToolBarCommand(DataVisualizationCommandId,
				Properties.Resources.DataVisualizationCommandName,
				new Bitmap(Telvimex.LC120.Analysis.RelQuant.Properties.Resources.DataVisualization, 16, 16));
			// Add event handler for commands added to chart controls
			chart.UserCommandExecuted += Chart_UserCommandExecuted;
			// Add event handler for commands added to chart annotation controls
			chart.UserAnnotationCommandExecuted += Chart_AnnotationCommandExecuted;			
			Controls.Add(chart);
			// Clear data to initialize chart with empty series list.
			chart.ClearData();
		}

		/// <summary>
		/// Enforces that the presenter's initializations are executed after the view has loaded 
		/// </summary>
		protected override void OnLoad(EventArgs e) {
			// The presenter subscribes to the data model here, so the view's chart and commands
			// must already exist before base.OnLoad raises Load.
			Presenter.OnViewReady();
			base.OnLoad(e);
		}

		#region IRatioBarsView

		public AnalyticalViewsControllerBase AnalyticalViewsControllerBase {
			get { return chart.AnalyticalViewsControllerBase; }
			set { chart.AnalyticalViewsControllerBase = value; }
		}

		/// <summary>
		/// Switches the visibility of the settings commands of the context and tool bar menu.
		/// </summary>
		/// <param name="settingsEnabled">Indicates the enabled state of the settings commands.</param>
		public void SetSettingsEnabledState(bool settingsEnabled) {
			dataVisualizationToolBarCommand.Enabled = settingsEnabled;
			dataVisualizationContextMenuCommand.Enabled = settingsEnabled;
		}

		/// <summary>		
		/// Updates the ratio bars chart with the specified source.
		/// </summary>
		/// <param name="dataSource">The source to show in the chart.</param>
		public void Update(ThreeDimChartDataSource dataSource, bool logarithmicScaling, bool showErrorBars, string xAxisCaption, string yAxisCaption) {
			// The data source is set before scaling and error-bar options, and the Y axis scaling
			// is reset last so it is recomputed from the new data and the log/linear choice.
			chart.SetDataSource(dataSource);
			chart.IsLogarithmicScale = logarithmicScaling;
			chart.ShowErrorBars = showErrorBars;
			chart.AxisX.Title.Text = xAxisCaption;
			chart.AxisY.Separation = 5;
			chart.AxisY.Title.Text = yAxisCaption;
			chart.ResetYAxisScalingOptions();
		}

		/// <summary>
		/// Convert chart to bitmap.
		/// </summary>
		public Bitmap CreateChartBitmap() {
			// The export temporarily enlarges the bottom plot margin to 65 and restores the
			// on-screen margin in finally, even if ChartToBitmap throws.
			int bottomMargin = chart.PlotAreaMargin.Bottom;
			try {
				chart.PlotAreaMargin.Bottom = BitmapExportBottomMargin;
				return chart.ChartToBitmap();
			} finally {
				chart.PlotAreaMargin.Bottom = bottomMargin;
			}
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Shows the data visualization form.
		/// </summary>
		private void ShowDataVisualizationForm() {
			// Modal dialog editing the presenter's settings object directly; changes reach the
			// chart through that object's PropertyChanged, not through a dialog result.
			using (var form = new DataVisualizationForm(Presenter.DataVisualizationSettings)) {
				form.ShowDialog();
			}
		}

		#endregion

		#region Event Handlers

		private void Chart_UserCommandExecuted(object sender, CommandUIEventArgs e) {
			switch (e.CommandId) {
				case DataVisualizationCommandId:
					ShowDataVisualizationForm();
					break;
			}
		}

		private void Chart_AnnotationCommandExecuted(object sender, AnnotationCommandEventArgs annotationCommandEventArgs) {
			switch (annotationCommandEventArgs.ID) {
				case DataVisualizationCommandId:
					ShowDataVisualizationForm();
					break;
			}
		}

		#endregion

		#region IDisposable Implementation

		protected override void Dispose(bool disposing) {
			if (disposing) {
				// The presenter is disposed together with the view, so it must not outlive it.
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

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code.")]
		private void InitializeComponent() {
			this.SuspendLayout();
			// 
			// RatioBarsView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "RatioBarsView";
			this.ResumeLayout(false);
			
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
		public RatioBarsViewPresenter Presenter {
			set {
				_presenter = value;
				// The setter dereferences value without a null check, so assigning null throws.
				_presenter.View = this;
			}
			get { return _presenter; }
		}

		private RatioBarsViewPresenter _presenter;

		private IContainer components;

		#endregion
	}
}
