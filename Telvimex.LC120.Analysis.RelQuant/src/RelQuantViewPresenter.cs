namespace Telvimex.LC120.Analysis.RelQuant
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	using System.Drawing;
	using System.Globalization;
	using System.IO;
	using System.Linq;

	using DevExpress.XtraReports.UI;

	using Microsoft.Practices.CompositeUI;

	using Telvimex.LC120.Analysis.RelQuant.Controls;
	using Telvimex.LC120.Analysis.RelQuant.DataModel;
	using Telvimex.LC120.Analysis.RelQuant.Properties;
	using Telvimex.LC120.Analysis.RelQuant.Services;
	using Telvimex.LC120.Analysis.RelQuant.Views;
	using Telvimex.LC120.Analysis.RelQuant.Views.RatioBarsView;
	using Telvimex.LC120.Analysis.RelQuant.Views.RatioBarsView.DataModel;
	using Telvimex.LC120.Core;
	using Telvimex.LC120.Infrastructure.Common;
	using Telvimex.LC120.Infrastructure.Common.Analysis;
	using Telvimex.LC120.Infrastructure.Common.AnalysisModel.Quant;
	using Telvimex.LC120.Infrastructure.Common.Controls;
	using Telvimex.LC120.Infrastructure.Common.Controls.Charts;
	using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView;
	using Telvimex.LC120.Infrastructure.Common.Controls.Reports;
	using Telvimex.LC120.Infrastructure.Common.Controls.StandardCurves;
	using Telvimex.LC120.Infrastructure.Common.DataModel;
	using Telvimex.LC120.Infrastructure.Interface;
	using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
	using Telvimex.LC120.Infrastructure.Interface.Services;
	using Telvimex.LC120.Reports.Interface;

	/// <summary>
	/// View presenter for <see cref="RelQuantView"/>.
	/// </summary>
	[SuppressMessage(
		"Microsoft.Maintainability",
		"CA1506:AvoidExcessiveClassCoupling",
		Justification = "Complexity is manageable.")]
	public class RelQuantViewPresenter :
		AnalysisPresenter<RelQuantDataModel, RelQuantDataSource, RelQuantSettings, RelQuantGeneSettings, RelQuantSampleSettings, RelQuantAnalysisDataContainer, DataModelCalculationManager, IRelQuantView>
	{
		#region Constant

		/// <summary>
		/// Height of bottom margin between plot area and legend area
		/// in chart reports of type <see cref="StandardCurvesChart{D,G,S}"/>.
		/// </summary>
		private const int ChartReportPlotAreaBottomMargin = 65;

		#endregion
		
		#region Private members

		/// <summary>
		/// View factory.
		/// </summary>
		private ViewFactory viewFactory;

		/// <summary>
		/// Color-resolver service.
		/// </summary>
		private IColorResolvers colorResolvers;

		#endregion
		
		#region Hosted Services

		/// <summary>
		/// Gets or sets the <see cref="IRelQuantDataModelSerializer"/> service.
		/// </summary>
		[ServiceDependency]
		public IRelQuantDataModelSerializer DataModelSerializer { get; set; }

		#endregion

		#region Public Methods
		
		/// <summary>
		/// Gets melting step number that is used to calculate 
		/// melting peaks. This information is set into <see cref="DataModel"/>
		/// object when it gets initialized (See <see cref="InitializeDataModel"/> for details).
		/// </summary>
		public int? MeltingStepNumber { get; set; }

		/// <summary>
		/// Releases resources used by instance of this type.
		/// </summary>
		/// <include file='..\Global_CommonCommentsIncluding.xml' path='DOCUMENTATION/SHELLEVENTS/SEvt'/>
		public override void OnCloseView()
		{
			base.OnCloseView();

			if (this.viewFactory != null)
			{
				// Cleared after disposal so a second close does not dispose the factory twice.
				this.viewFactory.Dispose();
				this.viewFactory = null;
			}
		}

		/// <summary>
		/// Gets the dye-thresholds.
		/// </summary>
		/// <exception cref="AnalysisException">An Exception that can be 
		/// shown to the the user occurred.</exception>
		/// <returns>Thresholds.</returns>
		public Dictionary<string, double> GetDyeThresholds()
		{
			// Each dye is requested once, even when several wells use it.
			return this.ExperimentWorkItem.Controller.GetDyeThresholds(
				this.DataModel.DataSource.Select(t => t.DyeName).Distinct().ToArray());
		}

		/// <summary>
		/// Get all module data required to save analysis result.
		/// </summary>
		/// <returns>The serialized module data.</returns>
		public ModuleData GetSerializedModuleData()
		{
			return this.DataModelSerializer.Serialize(this.DataModel);
		}

		/// <summary>
		/// Generates html report of Relative Quantification analysis result.
		/// </summary>
		/// <param name="path">Full path to store report file.</param>
		/// <param name="name">File name to be created.</param>
		/// <returns>
		/// Information required for showing report navigation in <see cref="INavigationView"/>.
		/// Returns <c>null</c> if report can not be generated - for example if <see cref="AnalysisDataModel{D,S,G,T}.IsInitialized"/> 
		/// is <c>false</c>.
		/// </returns>
		public INavigationItem HtmlReport(string path, string name)
		{
			NavigationItem result = null;

			// A null data model produces no file and a null result.
			if (this.DataModel != null)
			{
				var amplificationCurvesBitmap = this.CreateAmplificationCurvesBitmap();
				var stdCurvesBitmap = this.CreateStandardCurvesBitmap();
				// One data provider is shared by all three ratio charts. Each chart builds its own
				// visualization settings, so only the ratio type differs between them.
				var dataProvider = new RatioBarsDataProvider();
				var relativeRatioBarChartBitmap = this.CreateRelativeRatioBarChartBitmap(dataProvider);
				var normalizedRatioBarChartBitmap = this.CreateNormalizedRatioBarChartBitmap(dataProvider);
				var scaledRatioBarChartBitmap = this.CreateScaledRatioBarChartBitmap(dataProvider);
				var cqBarsChartBitmap = this.CreateCqBarsChartBitmap();
				var heatMapInfos = this.CreateHeatMapBitmaps();

				Bitmap meltingPeaksBitmap = null;
				// The melting peaks image stays null when the experiment has no melting data, and
				// the report receives that null.
				if (this.Experiment.HasMeltingData)
				{
					meltingPeaksBitmap = this.CreateMeltingPeaksBitmap();
				}

				// All bitmaps are created before the report, and the report is disposed after
				// export. The bitmaps themselves are not disposed here.
				using (var report = new RelQuantReport())
				{
					report.SetDataSource(this.DataModel);
					report.SetAmplificationCurvesImage(amplificationCurvesBitmap);
					report.SetStandardCurvesImage(stdCurvesBitmap);
					report.SetRatioCharts(relativeRatioBarChartBitmap, normalizedRatioBarChartBitmap, scaledRatioBarChartBitmap);
					report.SetCqBarChartImage(cqBarsChartBitmap);
					report.SetMeltingPeaksImage(meltingPeaksBitmap);
					report.SetHeatMaps(heatMapInfos);

					// The navigation item points to the same combined path, which must be absolute
					// or the Uri constructor throws.
					report.ExportToHtml(Path.Combine(path, name));
				}

				result = new NavigationItem(this.AnalysisName, new Uri(Path.Combine(path, name), UriKind.Absolute));
			}

			return result;
		}

		#endregion

		#region Protected and Internal Methods

		/// <summary>
		/// Create new Relative Quantification data model builder. 
		/// </summary>
		/// <returns>A <see cref="AnalysisDataModelBuilder{M,D,S,G,T,C,O}"/>.</returns>
		protected override AnalysisDataModelBuilder<RelQuantDataModel, RelQuantDataSource, RelQuantSettings, RelQuantGeneSettings, RelQuantSampleSettings, RelQuantAnalysisDataContainer, DataModelCalculationManager> CreateDataModelBuilder()
		{
			var dirtyStateManager = this.WorkItem.Services.Get<IDirtyStateManager>();
			var calculator = this.WorkItem.Services.Get<IRelQuantCalculator>();
			var calculatorDataProvider = this.WorkItem.Services.Get<IRelQuantDataModelDeserializer>();
			var globalConfigurationService = this.WorkItem.Services.Get<IGlobalConfigurationService>();

			return new DataModelBuilder(
				this.ExperimentWorkItem.Controller.GetDomainModelContainer(),
				dirtyStateManager,
				calculator,
				calculatorDataProvider,
				((ControlledWorkItem<RelQuantWorkItemController>)this.WorkItem).Controller,
				globalConfigurationService,
				this.AnalysisName);
		}

		/// <summary>
		/// Additional initialization of data model. This method is executed after other components has
		/// initialized successfully. You may e.g. access the <see cref="AnalysisPresenter{M,D,S,G,T,C,O,V}.DataModel"/>-instance,
		/// but commands etc. can not be accessed because this method is called before InitializeCommands is called.
		/// </summary>
		protected override void InitializeDataModel()
		{
			// The data model is published in work item state so other components of this work item
			// can reach it by key.
			this.WorkItem.State["AnalysisInstanceState"] = this.DataModel;

			// MeltingStepNumber is available only for new analysis instances
			if (this.IsNewAnalysisInstance)
			{
				this.DataModel.MeltingStepNumber = this.MeltingStepNumber;
			}
		}

		/// <summary>
		/// Prepares the view.
		/// All creation of observers, attachment of observers to model and model preparation goes
		/// here.
		/// </summary>
		/// <exception cref="AnalysisException">Exception that can be shown to the 
		/// user occurred.</exception>
		protected override void InitializeView()
		{
			var controller = ((ControlledWorkItem<RelQuantWorkItemController>)this.WorkItem).Controller;

			this.colorResolvers = this.WorkItem.Services.Get<IColorResolvers>();
			// The view factory must exist and know the available views before the layout manager
			// is initialized from it. ShowDefaultViews and ShowViewsFromSettings depend on it too.
			this.viewFactory = new ViewFactory(this.WorkItem, controller);
			this.viewFactory.InitializeAvailableViews(this.Experiment);

			this.View.LayoutViewManager.InitializeViews(this.viewFactory);			
		}
		
		/// <summary>
		/// Shows the default ui layout if there is no saved layout
		/// or if the settings data is invalid.
		/// </summary>
		protected override void ShowDefaultViews()
		{
			this.View.LayoutViewManager.ShowDefaultViews(this.viewFactory);
		}

		/// <summary>
		/// Shows the views as specified by settings
		/// from previous analysis result.
		/// </summary>
		protected override void ShowViewsFromSettings()
		{
			this.View.LayoutViewManager.InitializeFromUserSettings(this.DataModel.LayoutManagerUserSettings, this.viewFactory);
		}

		/// <summary>
		/// Handles reception of domain data model notification indicating end of Initialization and replays transitions
		/// for initial states.
		/// </summary>
		/// <include file='..\Global_CommonCommentsIncluding.xml' path='DOCUMENTATION/EHDLRS/EHdlrs[@name="Param"]/EHdlr'/>
		/// <include file='..\Global_CommonCommentsIncluding.xml' path='DOCUMENTATION/EHDLRS/EHdlrs'/>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Unclear why this is ignored")]
		protected override void DataModelInitialized(object sender, DataModelBase<RelQuantDataSource>.InitializationEventArgs e)
		{
			base.DataModelInitialized(sender, e);

			// A newly created analysis opens the settings dialog right away so thresholds can be
			// chosen. Loaded analyses skip this.
			if (DataModelInitializationType.New == e.InitializationType)
			{
				this.View.ShowSettingsDialog();
			}
		}

		#endregion

		#region Private helper methods

		private Bitmap CreateAmplificationCurvesBitmap()
		{
			var amplificationFluorescence = new AmplificationFluorescenceCycleView();
			amplificationFluorescence.Size = ReportConstants.ChartViewReportSize;
			amplificationFluorescence.LegendVisible = true;
			amplificationFluorescence.SetDataSource(this.DataModel);

			// Each chart control is created only to render one bitmap, then disposed. The bitmap
			// outlives the control.
			var chartBitmap = amplificationFluorescence.CreateChartBitmap();
			amplificationFluorescence.Dispose();
			return chartBitmap;
		}

		private Bitmap CreateStandardCurvesBitmap()
		{
			var stdCurvesChart = new StandardCurvesChart<RelQuantDataSource, RelQuantGeneSettings, RelQuantSampleSettings>();
			stdCurvesChart.Size = ReportConstants.ChartViewReportSize;
			stdCurvesChart.DyeOrderDefinition = this.DataModel.DyeOrderDefinition;
			stdCurvesChart.IsLegendVisible = true;
			stdCurvesChart.DataProvider = this.DataModel;
			// Leaves extra room below the plot so the legend does not overlap it in the report
			// image.
			stdCurvesChart.PlotAreaMargin.Bottom = ChartReportPlotAreaBottomMargin;

			var chartBitmap = stdCurvesChart.ChartToBitmap();
			stdCurvesChart.Dispose();
			return chartBitmap;
		}

		private Bitmap CreateRelativeRatioBarChartBitmap(RatioBarsDataProvider dataProvider)
		{
			return this.CreateRatioBarChartBitmap(DataVisualizationSettings.DisplayRatioType.Relative, dataProvider);
		}

		private Bitmap CreateNormalizedRatioBarChartBitmap(RatioBarsDataProvider dataProvider)
		{
			return this.CreateRatioBarChartBitmap(DataVisualizationSettings.DisplayRatioType.Normalized, dataProvider);
		}

		private Bitmap CreateScaledRatioBarChartBitmap(RatioBarsDataProvider dataProvider)
		{
			return this.CreateRatioBarChartBitmap(DataVisualizationSettings.DisplayRatioType.Scaled, dataProvider);
		}

		private Bitmap CreateCqBarsChartBitmap()
		{
			var cqBars = new CqBarView();
			cqBars.Size = ReportConstants.ChartViewReportSize;
			cqBars.SetChartData(this.DataModel);

			var chartBitmap = cqBars.CreateChartBitmap();
			cqBars.Dispose();
			return chartBitmap;
		}

		private Bitmap CreateRatioBarChartBitmap(DataVisualizationSettings.DisplayRatioType ratioType, RatioBarsDataProvider dataProvider)
		{
			var ratioBarsView = new RatioBarsView();
			ratioBarsView.Size = ReportConstants.ChartViewReportSize;

			var visualizationSettings = new DataVisualizationSettings();
			// The settings are filled from the data model first, and only then is the ratio type
			// overridden. Reversing these two steps would let the model's ratio type win.
			dataProvider.UpdateVisualizationSettings(visualizationSettings, this.DataModel);
			visualizationSettings.DisplayRatio = ratioType;

			var ratioChartData = dataProvider.CreateChartData(this.DataModel, visualizationSettings);

			ratioBarsView.Update(
				ratioChartData,
				false,
				false,
				dataProvider.BuildXAxisCaption(visualizationSettings),
				string.Format(CultureInfo.CurrentCulture, Resources.RatioBarsYAxisFormat, visualizationSettings.DisplayRatio.GetDescription()));

			var ratioBitmap  = ratioBarsView.CreateChartBitmap();
			ratioBarsView.Dispose();

			return ratioBitmap;
		}

		private Bitmap CreateMeltingPeaksBitmap()
		{
			var meltingPeaks = new MeltingPeaksView();
			meltingPeaks.Size = ReportConstants.ChartViewReportSize;
			meltingPeaks.LegendVisible = true;
			meltingPeaks.SetData(this.DataModel);

			var chartBitmap = meltingPeaks.CreateChartBitmap();
			meltingPeaks.Dispose();
			return chartBitmap;
		}

		private IEnumerable<HeatMapReportInfo> CreateHeatMapBitmaps()
		{
			// A white background is set for the report image rather than the on-screen color.
			var heatMap = new HeatMapView(this.colorResolvers, null);
			heatMap.Size = ReportConstants.HeatMapReportViewSize;
			heatMap.HeatMap.BackColor = Color.White;
			heatMap.HeatMap.DyeOrderDefinition = this.DataModel.DyeOrderDefinition;
			heatMap.HeatMap.SetPlateDataSource(this.DataModel.DataSource);

			// Dyes are sorted by their position in the data model's dye order, so heat maps come
			// out in the same order as the other charts.
			var predefinedStingComparer = new PredefinedStringComparer(this.DataModel.DyeOrderDefinition.ToList());

			var dyes = this.DataModel
				.DataSource
				.Select(d => d.Dye)
				.Distinct()
				.OrderBy(d => d, predefinedStingComparer);

			// The heat map bitmaps are exported before the view is disposed. The returned infos
			// are used after disposal.
			var infos = heatMap.ExportHeatMapBitmaps(dyes);
			heatMap.Dispose();

			return infos;
		}
		#endregion
	}
}
