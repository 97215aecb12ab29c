using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Telvimex.LC120.Analysis.BatchExporter.Interface;
using Telvimex.LC120.Analysis.EndpointGenotyping.Controls;
using Telvimex.LC120.Analysis.EndpointGenotyping.DataModel;
using Telvimex.LC120.Analysis.EndpointGenotyping.Services;
using Telvimex.LC120.Analysis.EndpointGenotyping.Views.AmpFluorescCycleView;
using Telvimex.LC120.Analysis.Interface.Services;
using Telvimex.LC120.ControlKit;
using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Common.Analysis;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel;
using Telvimex.LC120.Infrastructure.Common.Controls.Charts;
using Telvimex.LC120.Infrastructure.Common.Controls.HeatMap;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView;
using Telvimex.LC120.Infrastructure.Common.Controls.Reports;
using Telvimex.LC120.Infrastructure.Common.DataModel;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Reports.Interface;

namespace Telvimex.LC120.Analysis.EndpointGenotyping
{
	/// <summary>
	/// The presenter of the <see cref="IEndpointGenotypingView"/>
	/// </summary>
	public class EndpointGenotypingViewPresenter :
		AnalysisPresenter<EndpointGenotypingDataModel, EndpointGenotypingDataSource, EndpointGenotypingSettings,
		GeneSettings, SampleSettings, EndpointGenotypingDataContainer, DataModelCalculationManager, IEndpointGenotypingView>
	{
		/// <summary>
		/// Gets or sets the dyes to analyze.
		/// </summary>
		/// <value>The dyes to analyze.</value>
		public String[] DyesToAnalyze { get; set; }

		private ViewFactory viewFactory;

		private IColorResolvers colorResolvers;

		/// <summary>
		/// Gets or sets the data model serializer.
		/// </summary>
		/// <value>The data model serializer.</value>
		[ServiceDependency] public IEpgDataModelSerializer DataModelSerializer { get; set; }

		/// <summary>
		/// Called when the user closes the view. Raises the CloseView event. Called when attempting to close the active experiment result window.
		/// </summary>
		/// <remarks>This occurs before the controller decides whether to close the experiment or not. Delegates to open tasks wishing to veto the closing operation are executed at this point. The experiment result window is closed after the task is done, only if no task has vetoed.</remarks>
		public override void OnCloseView()
		{
			// The base close runs first. The view factory is disposed only afterwards and set to
			// null, so repeated calls skip it.
			base.OnCloseView();

			if (this.viewFactory != null)
			{
				this.viewFactory.Dispose();
				this.viewFactory = null;
			}
		}

		/// <summary>
		/// Generates the html report.
		/// </summary>
		/// <param name="path">The path.</param>
		/// <param name="name">The name.</param>
		/// <returns>
		/// Navigation Item for this report
		/// </returns>
		public INavigationItem HtmlReport(string path, string name)
		{
			INavigationItem ret = null;
			if (this.DataModel != null)
			{
				// The first and last analysed dyes become the X and Y axes. With a single dye both
				// are the same, and an empty list makes First() throw.
				var dyeX = this.DataModel.DyesUsedInAnalysis.First();
				var dyeY = this.DataModel.DyesUsedInAnalysis.Last();

				#region Prepare scatter plots images

				var scatterPlot = new ScatterPlot();
				scatterPlot.SetAxesNames(dyeX, dyeY);
				scatterPlot.Size = new Size(580, 400);
				// Every gene's scatter plot is rendered before removed genes are filtered out, so
				// removed genes still cost a bitmap export. One ScatterPlot instance renders all
				// of them at 580x400.
				List<KeyValuePair<String, Image>> scatterPlotDetail = this.DataModel.EndpointGenotypingGenes
					.Select(gene => new
					{
						gene,
						image = scatterPlot.ExportContentAsBitmap(gene, DataModel.EndpointGenotypingSamples.Where(x => x.GeneName == gene.GeneName))
					}).Where(d => !d.gene.Removed)
					.Select(d => new KeyValuePair<String, Image>(d.gene.GeneName, d.image))
					.ToList();

				#endregion

				#region Prepare amp view image

				var thresholdChart = new ThresholdChart();
				var chartView = new BasicAnalysisChartControl<EndpointGenotypingDataSource, LcChart>(thresholdChart);

				chartView.Size = ReportConstants.ChartViewReportSize;
				chartView.Chart.Size = ReportConstants.ChartViewReportSize;
				chartView.Chart.DyeOrderDefinition = this.DataModel.DyeOrderDefinition;
				chartView.Chart.AxisX.Title.Text = AmpFluorescCycleResource.XAxisTitle;
				chartView.Chart.AxisY.Title.Text = AmpFluorescCycleResource.YAxisTitle;
				chartView.Chart.IsLegendVisible = true;
				// Leaves room below the plot for the legend, which is switched on just above.
				chartView.Chart.PlotAreaMargin.Bottom = 65;


				// SetData is skipped when there is no data source or it is empty, so the
				// amplification image then shows only the axes and legend.
				if (DataModel.DataSource != null && DataModel.DataSource.Any())
				{
					chartView.SetData(DataModel.DataSource, new BasicAnalysisSeriesDataCreator<EndpointGenotypingDataSource>());
				}
				#endregion

				#region Prepare heatmap images
				// No shell extension service is passed here, because this heat map is only drawn
				// to bitmaps and never hosted in the UI.
				var heatMap = new HeatMap<EndpointGenotypingDataSource>(HeatMapType.GenotypingCall | HeatMapType.Value, colorResolvers, null);
				heatMap.Size = ReportConstants.HeatMapReportViewSize;
				heatMap.SetLegendWidth(HeatMapType.GenotypingCall, 155);
				heatMap.Dock = DockStyle.Fill;
				heatMap.DyeOrderDefinition = this.DataModel.DyeOrderDefinition;

				heatMap.SetPlateDataSource(DataModel.DataSource);
				heatMap.BackColor = Color.White;
				heatMap.DyeValueSelector.Visible = true;

				heatMap.HeterozygoteDisplayName = this.DataModel.HeterozygoteDisplayName;
				heatMap.HomozygoteA = this.DataModel.HomozygoteADisplayName;
				heatMap.HomozygoteB = this.DataModel.HomozygoteBDisplayName;
				heatMap.UnknownDisplayName = this.DataModel.UnknownDisplayName;
				heatMap.NegativeDisplayName = this.DataModel.NegativeDisplayName;
				heatMap.UpdateGenotypeDisplayNamesInLegend();
				var heatmaps = new List<HeatMapReportInfo>();
				// The capture rectangle is 35 pixels shorter than the client area, which cuts off
				// the bottom strip of the control. All three heat map images use it.
				Rectangle rectangle = new Rectangle(heatMap.ClientRectangle.X, heatMap.ClientRectangle.Y,
					heatMap.ClientRectangle.Width, heatMap.ClientRectangle.Height-35);

				var image = new Bitmap(heatMap.Size.Width, heatMap.Size.Height);
				// The selector type and dye must be set before each DrawToBitmap call, because the
				// one heat map instance is redrawn for every image.
				heatMap.DyeValueSelector.SelectedHeatMapType = HeatMapType.GenotypingCall;
				heatMap.DrawToBitmap(image, rectangle);

				var ratioHeatmap = new HeatMapReportInfo()
					               	{
					               		Dye = String.Format("{0}/{1}", dyeX, dyeY), Parameter = HeatMapType.GenotypingCall.ToString(),
					               		HeatMapImage = image
					               	};
				#region X dye heatmap
				var imageX = new Bitmap(heatMap.Size.Width, heatMap.Size.Height);
				// Resets the type to Value after the genotype-call capture, so the X and Y images
				// both show per-dye values.
				heatMap.DyeValueSelector.SelectedHeatMapType = HeatMapType.Value;
				heatMap.DyeValueSelector.SelectedDye = dyeX;
				heatMap.DrawToBitmap(imageX, rectangle);
				var xHeatmap = new HeatMapReportInfo()
				               	{
				               		Dye = dyeX, Parameter = HeatMapType.Value.ToString().ToUpperInvariant(), HeatMapImage = imageX
				               	};
				
				#endregion

				#region Y dye heatmap
				var imageY = new Bitmap(heatMap.Size.Width, heatMap.Size.Height);
				heatMap.DyeValueSelector.SelectedHeatMapType = HeatMapType.Value;
				heatMap.DyeValueSelector.SelectedDye = dyeY;
				heatMap.DrawToBitmap(imageY, rectangle);

				var yHeatmap = new HeatMapReportInfo()
				{
					Dye = dyeY,
					Parameter = HeatMapType.Value.ToString().ToUpperInvariant(),
					HeatMapImage = imageY
				};

				// The genotype-call image always comes first. The two per-dye images follow in the
				// dye order definition, not in axis order.
				heatmaps.Add(ratioHeatmap);
				var comparer = new PredefinedStringComparer(this.DataModel.DyeOrderDefinition.ToList());
				if (comparer.Compare(dyeX, dyeY) < 0)
				{
					heatmaps.Add(xHeatmap);
					heatmaps.Add(yHeatmap);
				}
				else
				{
					heatmaps.Add(yHeatmap);
					heatmaps.Add(xHeatmap);
				}
				// The report is disposed after export. The bitmaps and chart control created above
				// are not disposed here.
				using (var chart = new EpgReport())
				{

					chart.SetDataSource(DataModel);
					chart.SetScatterPlotDetail(scatterPlotDetail);
					chart.SetAmplificationImage(chartView.Chart.ChartToBitmap());
					chart.SetHeatMaps(heatmaps);

					chart.ExportToHtml(Path.Combine(path, name));
				}

				// The link points at the same combined path the HTML was written to. Path.Combine
				// needs an absolute path for UriKind.Absolute to succeed.
				ret = new NavigationItem(AnalysisName, new Uri(Path.Combine(path, name), UriKind.Absolute));


				#endregion

				#endregion
			}
			return ret;
		}

		/// <summary>
		/// <para>Used internally by the framework for serializing the DataModel. In derived Presenters contain the business-specific code for saving all custom properties stored in the DataModel. <seealso cref="ModuleData"/></para>
		/// </summary>
		/// <returns>Serialized instance of a dataModel.</returns>
		public ModuleData GetSerializedModuleData()
		{
			return DataModelSerializer.Serialize(DataModel);
		}

		/// <summary>
		/// Creates the data model builder.
		/// </summary>
		/// <returns>The data model builder.</returns>
		/// <exception cref="DataModelBuildingException">DataModelBuildingException has to be throw if any exception occurs during the data model building process.</exception>
		protected override AnalysisDataModelBuilder<EndpointGenotypingDataModel, EndpointGenotypingDataSource, EndpointGenotypingSettings, GeneSettings, SampleSettings, EndpointGenotypingDataContainer, DataModelCalculationManager> CreateDataModelBuilder()
		{
			var mathService = WorkItem.Services.Get<IMathService>();
			var experimentInfoService = WorkItem.Services.Get<IExperimentInformationService>();
			var dirtyStateManager = WorkItem.Services.Get<IDirtyStateManager>();
			// This is a local lookup, separate from the colorResolvers field that InitializeView
			// sets.
			var colorResolvers = WorkItem.Services.Get<IColorResolvers>();
			var globalConfigurationService = WorkItem.Services.Get<IGlobalConfigurationService>();
			var epgDataModelDeserializer = WorkItem.Services.Get<IEpgDataModelDeserializer>();

			var fluorescenceCalculator = WorkItem.Services.Get<IEndpointFluorescenceCalculator>();

			var dataModelBuilder = new DataModelBuilder(ExperimentWorkItem.Controller.GetDomainModelContainer(), mathService, experimentInfoService, epgDataModelDeserializer,
					dirtyStateManager, colorResolvers, ((ControlledWorkItem<EndpointGenotypingWorkItemController>)WorkItem).Controller, globalConfigurationService, fluorescenceCalculator, AnalysisName);

			// Preset dyes are only applied to a fresh analysis. When ModuleInstanceData exists,
			// the builder takes the dyes from the restored data.
			if (this.ModuleInstanceData == null)
			{
				dataModelBuilder.DyesUsedInAnalysis = this.DyesToAnalyze;
			}
			
		    return dataModelBuilder;
		}

		/// <summary>
		/// <para>Used by the framework for creating and initializing the data model. Called from the base class at exactly the correct time, don't call it in derived classes. In the overriden implementations write the data model creation and initialization code. Put it to the 'WorkItemState' as well by:<code>WorkItem.State[WorkItemStateKeys.ANALYSIS_INSTANCE_STATE] = DataModel;</code></para>
		/// </summary>
		protected override void InitializeDataModel()
		{
			// Publishes the data model in the work item state under the analysis instance key,
			// where other parts of the work item can read it.
			WorkItem.State[Constants.WorkItemStateKeys.AnalysisInstanceState] = DataModel;
		}

		/// <summary>
		/// <para>Used by the framework at initialization to create the list of available subviews in this analysis Initialize 'ViewFactory' within it.</para>
		/// </summary>
		protected override void InitializeView()
		{
			var controller = ((ControlledWorkItem<EndpointGenotypingWorkItemController>)WorkItem).Controller;
			// This must be set before any report export, because HtmlReport passes this field to
			// its heat map.
			this.colorResolvers = WorkItem.Services.Get<IColorResolvers>();
			this.viewFactory = new ViewFactory(WorkItem, controller);
			// The factory needs the experiment to decide which sub-views are available before the
			// layout manager is given it.
			this.viewFactory.InitializeAvailableViews(Experiment);
			View.LayoutViewManager.InitializeViews(this.viewFactory);
		}

		/// <summary>
		/// <para>Used by the framework to show default subviews. Only called when there are no persiited settings for layout and views. Typically shows all available subviews by calling <code>View.LayoutViewManager.ShowDefaultViews(this.viewFactory);</code> At this point the dataModel is already ready so the state of the subviews can be as expected.</para>
		/// </summary>
		protected override void ShowDefaultViews()
		{
			View.LayoutViewManager.ShowDefaultViews(this.viewFactory);
		}

		/// <summary>
		/// <para>Used by the framework to show settings-on-screen. Called when there are persiited settings for layout and views. Restores previously saved layout and views by calling <code>View.LayoutViewManager.InitializeFromUserSettings(DataModel.LayoutManagerUserSettings, this.viewFactory);</code> At this point the dataModel is already ready so the state of the subviews can be as expected.</para>
		/// </summary>
		protected override void ShowViewsFromSettings()
		{
			View.LayoutViewManager.InitializeFromUserSettings(DataModel.LayoutManagerUserSettings, this.viewFactory);
		}
	}
}
