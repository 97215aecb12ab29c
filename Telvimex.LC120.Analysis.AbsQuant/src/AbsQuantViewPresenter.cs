/*
 * Connects the AbsQuant analysis to the host framework by overriding base-class hooks that create
 * the data model builder, set up the data model and views, and show either default or saved
 * layouts. The public methods handle closing, HTML report export and serialization. HtmlReport
 * renders each chart and heat map off-screen from DataModel into bitmaps, passes them to an
 * AbsQuantReport that writes the HTML, and returns a navigation item pointing at the written file.
 * The view factory and color resolvers are assigned only in InitializeView, and the layout and
 * heat map code depends on them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Telvimex.LC120.Analysis.AbsQuant.Controls;
using Telvimex.LC120.Analysis.AbsQuant.DataModel;
using Telvimex.LC120.Analysis.AbsQuant.Services;
using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel.Quant;
using Telvimex.LC120.Infrastructure.Common.Analysis;
using Telvimex.LC120.Infrastructure.Common.Controls.Charts;
using Telvimex.LC120.Infrastructure.Common.Controls.Charts.ThresholdAnalysisChart;
using Telvimex.LC120.Infrastructure.Common.Controls.Grids.ResultGridBase;
using Telvimex.LC120.Infrastructure.Common.Controls.HeatMap;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView;
using Telvimex.LC120.Infrastructure.Common.Controls.Reports;
using Telvimex.LC120.Infrastructure.Common.Controls.StandardCurves;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Reports.Interface;

namespace Telvimex.LC120.Analysis.AbsQuant
{
    /// <summary>
    /// Presenter for the analysis module AbsQuant.
    /// </summary>
    public class AbsQuantViewPresenter : AnalysisPresenter<AbsQuantDataModel, AbsQuantDataSource, AbsQuantSettings, AbsQuantGeneSettings, AbsQuantSampleSettings, AbsQuantAnalysisDataContainer,
        DataModelCalculationManager, IAbsQuantView>
    {
        #region [ Private members ]

        /// <summary>
        /// Owned by this presenter. It is created and filled in InitializeView, passed to the
        /// layout manager by the view hooks, and disposed and cleared in OnCloseView.
        /// </summary>
        private ViewFactory viewFactory;
        /// <summary>
        /// Taken from the work item services in InitializeView. Its only reader is the heat map
        /// rendering for the report.
        /// </summary>
        private IColorResolvers colorResolvers;

        #endregion

        #region [ Public properties ]

        /// <summary>
        /// Gets or sets the cycle number where the first melting run should start.
        /// </summary>
        /// <value>The cycle number where the first melting run should start.</value>
        public int? MeltingStepNumber { get; set; }

        /// <summary>
        /// Gets or sets the AbsQuant data model serializer.
        /// </summary>
        /// <value>The AbsQuant data model serializer.</value>
        [ServiceDependency]
        public IAbsQuantDataModelSerializer DataModelSerializer { get; set; }

        #endregion

        #region [ Public methods ]

        /// <summary>
        /// Called from framework when the current analysis view is closed.
        /// </summary>
        public override void OnCloseView()
        {
            base.OnCloseView();

            // The null check makes a second close call a no-op for the factory, because the field
            // is cleared after the first dispose.
            if (viewFactory != null)
            {
                viewFactory.Dispose();
                viewFactory = null;
            }
        }

        /// <summary>
        /// Gets the dye thresholds of the experiment.
        /// </summary>
        /// <returns>The dye thresholds of the experiment.</returns>
        public Dictionary<string, double> GetDyeThresholds()
        {
            // Asks for thresholds only for dyes present in the data. For example, rows with dye
            // names A, A, B produce the array [A, B].
            return ExperimentWorkItem.Controller.GetDyeThresholds(DataModel.DataSource.Select(r => r.DyeName).Distinct().ToArray());
        }

        /// <summary>
        /// Creates the an html report for this analysis.
        /// </summary>
        /// <param name="path">Base location of the report.</param>
        /// <param name="name">Name of the report.</param>
        /// <returns>The navigation item.</returns>
        /// <remarks>Called from framework.</remarks>
        public INavigationItem HtmlReport(string path, string name)
        {
            // Stays null when there is no data model. In that case no report file is written and
            // the caller gets null.
            NavigationItem result = null;

            if (DataModel != null)
            {
                var amplificationImage = CreateAmplificationCurvesBitmap();
                var standardCurvesData = CreateStandardCurvesBitmap();
                var barChartImage = CreateCqBarsChartBitmap();
                // Stays null when the experiment has no melting data, and the report still
                // receives it through SetMeltingPeaksImage.
                Bitmap meltingPeaksImage = null;
                if (Experiment.HasMeltingData)
                {
                    meltingPeaksImage = CreateMeltingPeaksBitmap();
                }

                var heatMapList = CreateHeatMapBitmaps();

                // The report object is disposed once ExportToHtml returns.
                using (AbsQuantReport report = new AbsQuantReport())
                {
                    report.SetDataSource(DataModel);
                    report.SetAmplificationImage(amplificationImage);
                    report.SetStandardCurvesData(standardCurvesData);
                    report.SetCqBarChartImage(barChartImage);
                    report.SetMeltingPeaksImage(meltingPeaksImage);
                    report.SetHeatMaps(heatMapList);
                    // The same combined path is used for the export and for the navigation Uri, so
                    // both point at one file.
                    report.ExportToHtml(Path.Combine(path, name));
                }

                // UriKind.Absolute makes the Uri constructor throw UriFormatException if the
                // combined path is not rooted.
                result = new NavigationItem(AnalysisName, new Uri(Path.Combine(path, name), UriKind.Absolute));
            }

            return result;
        }

        /// <summary>
        /// Gets the serialized module data.
        /// </summary>
        /// <returns>
        /// The serialized module data.
        /// </returns>
        public ModuleData GetSerializedModuleData()
        {
            // The serializer is injected through the ServiceDependency attribute and is not set
            // anywhere in this class.
            return DataModelSerializer.Serialize(DataModel);
        }

        #endregion

        #region [ Private methods ]

        private Bitmap CreateAmplificationCurvesBitmap()
        {
            // The chart is built purely off-screen for the report.
            var chart = new ThresholdChart();
            var chartControl = new ThresholdAnalysisChartControl<AbsQuantDataSource, AbsQuantGeneSettings>(chart);
            // The control and the inner chart are both sized to the report size, and the chart is
            // what gets rendered to the bitmap.
            chartControl.Size = ReportConstants.ChartViewReportSize;
            chartControl.Chart.Size = ReportConstants.ChartViewReportSize;
            chartControl.Chart.DyeOrderDefinition = DataModel.DyeOrderDefinition;
            chartControl.Chart.AxisX.Title.Text = AmplificationFluorescenceCycleResource.XAxisTitle;
            chartControl.Chart.AxisY.Title.Text = AmplificationFluorescenceCycleResource.YAxisTitle;

            chartControl.Chart.IsLegendVisible = true;

            // SetData is skipped when the data source is null or empty, so an empty chart with
            // titles and legend is still rendered.
            if ((DataModel.DataSource != null) && (DataModel.DataSource.Any()))
            {
                chartControl.SetData(DataModel.DataSource, new BasicAnalysisSeriesDataCreator<AbsQuantDataSource>(), DataModel.GeneSettings);
            }

            chartControl.Chart.PlotAreaMargin.Bottom = 65;

            // The bitmap is captured before the control is disposed, and the returned bitmap
            // outlives the control.
            var chartBitmap = chartControl.Chart.ChartToBitmap();
            chartControl.Dispose();

            return chartBitmap;
        }

        private Bitmap CreateStandardCurvesBitmap()
        {
            // Unlike the amplification chart, this chart gets its data by pointing DataProvider at
            // the data model instead of an explicit SetData call.
            var chart = new StandardCurvesChart<AbsQuantDataSource, AbsQuantGeneSettings, AbsQuantSampleSettings> { Size = ReportConstants.ChartViewReportSize, DyeOrderDefinition = DataModel.DyeOrderDefinition, IsLegendVisible = true, DataProvider = DataModel };
            chart.PlotAreaMargin.Bottom = 65;
            var chartBitmap = chart.ChartToBitmap();
            chart.Dispose();

            return chartBitmap;
        }

        private List<HeatMapReportInfo> CreateHeatMapBitmaps()
        {
            // All five heat map types are enabled here so that the loop below can switch to each
            // one on the same control.
            var heatMapControl = new Telvimex.LC120.Infrastructure.Common.Controls.HeatMap.HeatMap<AbsQuantDataSource>(
                HeatMapType.AllFluorescenceValues | HeatMapType.AllPeakHeights | HeatMapType.AllQuantResults | HeatMapType.AllCqValues | HeatMapType.AllNaturalDecimalLogarithms,
                colorResolvers, null);

            heatMapControl.DyeOrderDefinition = DataModel.DyeOrderDefinition;
            heatMapControl.SetPlateDataSource(DataModel.DataSource);

            heatMapControl.Size = ReportConstants.HeatMapReportViewSize;
            heatMapControl.BackColor = Color.White;
            heatMapControl.DyeValueSelector.Visible = true;

            // The comparer sorts dyes by DyeOrderDefinition. Distinct on LINQ to Objects keeps
            // first-seen order, so the sorted order survives deduplication. The query is evaluated
            // lazily when the foreach starts.
            var stringComparer = new PredefinedStringComparer(DataModel.DyeOrderDefinition.ToList());
            IEnumerable<string> dyes = DataModel.DataSource.Select(d => d.Dye).OrderBy(d => d, stringComparer).Distinct();
            var bitmaps = new List<HeatMapReportInfo>();
            // This is the area of each bitmap the control is drawn into. It is 35 pixels shorter
            // than the control, while the bitmaps keep the full control size.
            Rectangle clientRectangle = new Rectangle(heatMapControl.ClientRectangle.X, heatMapControl.ClientRectangle.Y,
                heatMapControl.ClientRectangle.Width, heatMapControl.ClientRectangle.Height - 35);

            // Each dye yields five entries in a fixed order: fluorescence, peak heights, Cq, quant
            // results, logarithms. Two dyes therefore give ten HeatMapReportInfo items.
            foreach (var dye in dyes)
            {
                // A single control is reused, so the dye and then the heat map type must be
                // selected before each DrawToBitmap call to change what is drawn.
                heatMapControl.DyeValueSelector.SelectedDye = dye;

                Bitmap dyeBmp = new Bitmap(heatMapControl.Size.Width, heatMapControl.Size.Height);
                heatMapControl.DyeValueSelector.SelectedHeatMapType = HeatMapType.AllFluorescenceValues;
                heatMapControl.DrawToBitmap(dyeBmp, clientRectangle);
                bitmaps.Add(new HeatMapReportInfo { Dye = dye, Parameter = HeatMapType.AllFluorescenceValues.ToString(), HeatMapImage = dyeBmp });
                Bitmap dyeBmpPeakHeight = new Bitmap(heatMapControl.Size.Width, heatMapControl.Size.Height);
                heatMapControl.DyeValueSelector.SelectedHeatMapType = HeatMapType.AllPeakHeights;
                heatMapControl.DrawToBitmap(dyeBmpPeakHeight, clientRectangle);
                bitmaps.Add(new HeatMapReportInfo { Dye = dye, Parameter = HeatMapType.AllPeakHeights.ToString(), HeatMapImage = dyeBmpPeakHeight });
                Bitmap dyeBmpCq = new Bitmap(heatMapControl.Size.Width, heatMapControl.Size.Height);
                heatMapControl.DyeValueSelector.SelectedHeatMapType = HeatMapType.AllCqValues;
                heatMapControl.DrawToBitmap(dyeBmpCq, clientRectangle);
                // Only the Cq entry has its parameter text upper-cased. The other entries use the
                // enum name unchanged.
                bitmaps.Add(new HeatMapReportInfo { Dye = dye, Parameter = HeatMapType.AllCqValues.ToString().ToUpperInvariant(), HeatMapImage = dyeBmpCq });
                Bitmap dyeBmpQuantResults = new Bitmap(heatMapControl.Size.Width, heatMapControl.Size.Height);
                heatMapControl.DyeValueSelector.SelectedHeatMapType = HeatMapType.AllQuantResults;
                heatMapControl.DrawToBitmap(dyeBmpQuantResults, clientRectangle);
                bitmaps.Add(new HeatMapReportInfo { Dye = dye, Parameter = HeatMapType.AllQuantResults.ToString(), HeatMapImage = dyeBmpQuantResults });
                Bitmap dyeBmpNaturalDecimalLog = new Bitmap(heatMapControl.Size.Width, heatMapControl.Size.Height);
                heatMapControl.DyeValueSelector.SelectedHeatMapType = HeatMapType.AllNaturalDecimalLogarithms;
                heatMapControl.DrawToBitmap(dyeBmpNaturalDecimalLog, clientRectangle);
                bitmaps.Add(new HeatMapReportInfo { Dye = dye, Parameter = HeatMapType.AllNaturalDecimalLogarithms.ToString(), HeatMapImage = dyeBmpNaturalDecimalLog });
            }

            // Disposing the control leaves the already-drawn bitmaps in the list usable.
            heatMapControl.Dispose();
            return bitmaps;
        }

        private Bitmap CreateCqBarsChartBitmap()
        {
            // The bar view receives the whole data model and builds its own chart data from it.
            var chartControl = new CqBarView();
            chartControl.Size = ReportConstants.ChartViewReportSize;
            chartControl.SetChartData(DataModel);
            var chartBitmap = chartControl.CreateChartBitmap();
            chartControl.Dispose();

            return chartBitmap;
        }


        private Bitmap CreateMeltingPeaksBitmap()
        {
            // Built only when HtmlReport finds melting data in the experiment.
            var chartControl = new MeltingPeaksView();
            chartControl.Size = ReportConstants.ChartViewReportSize;
            chartControl.LegendVisible = true;
            chartControl.SetData(DataModel);
            var chartBitmap = chartControl.CreateChartBitmap();
            // The bitmap is taken before disposal and returned to the caller.
            chartControl.Dispose();

            return chartBitmap;
        }

        #endregion

        #region [ Base class implementation ]

        #region [ Create IDataModelBuilder ]

        /// <summary>
        /// Creates the data model builder.
        /// </summary>
        /// <returns>The data model builder.</returns>
        protected override AnalysisDataModelBuilder<AbsQuantDataModel, AbsQuantDataSource, AbsQuantSettings, AbsQuantGeneSettings, AbsQuantSampleSettings, AbsQuantAnalysisDataContainer, DataModelCalculationManager> CreateDataModelBuilder()
        {
            // All dependencies are resolved from the work item's service collection each time a
            // builder is created.
            var dirtyStateManager = WorkItem.Services.Get<IDirtyStateManager>();
            var calculator = WorkItem.Services.Get<IAbsQuantCalculator>();
            var deserializer = WorkItem.Services.Get<IAbsQuantDataModelDeserializer>();
            var globalConfigService = WorkItem.Services.Get<IGlobalConfigurationService>();
            var windowsProviderService = WorkItem.Services.Get<IWindowsProviderService>();

            // The cast requires the work item to be a ControlledWorkItem of
            // AbsQuantWorkItemController, otherwise it throws InvalidCastException. AnalysisName
            // is passed to the builder along with the domain model container.
            return new DataModelBuilder(ExperimentWorkItem.Controller.GetDomainModelContainer(), dirtyStateManager, calculator, deserializer, windowsProviderService,
                ((ControlledWorkItem<AbsQuantWorkItemController>)WorkItem).Controller, globalConfigService, AnalysisName);
        }

        #endregion

        #region [ Initialization ]

        /// <summary>
        /// Initializes the data model.
        /// </summary>
        protected override void InitializeDataModel()
        {
            // Publishes the data model in the work item state under the AnalysisInstanceState key,
            // so that other components reading that key get this instance.
            WorkItem.State["AnalysisInstanceState"] = DataModel;

            // MeltingStepNumber is copied only into a new analysis instance. An existing instance
            // keeps the value already in its data model.
            if (IsNewAnalysisInstance)
            {
                DataModel.MeltingStepNumber = MeltingStepNumber;
            }
        }

        /// <summary>
        /// Initializes the views.
        /// </summary>
        protected override void InitializeView()
        {
            // This uses the same controller cast as CreateDataModelBuilder and has the same
            // InvalidCastException risk.
            var workItemController = ((ControlledWorkItem<AbsQuantWorkItemController>)WorkItem).Controller;
            colorResolvers = WorkItem.Services.Get<IColorResolvers>();

            viewFactory = new ViewFactory(WorkItem, workItemController);

            // The factory learns which views the experiment supports before the layout manager is
            // initialized with it.
            viewFactory.InitializeAvailableViews(Experiment);

            View.LayoutViewManager.InitializeViews(viewFactory);
        }

        /// <summary>
        /// Shows the default views for analysis only if there are not settings for views available (probably due
        /// to an exception on deserialization).
        /// </summary>
        protected override void ShowDefaultViews()
        {
            // Uses the factory filled in InitializeView to create the default set of views.
            View.LayoutViewManager.ShowDefaultViews(viewFactory);
        }

        /// <summary>
        /// Shows the views based on the layout settings.
        /// </summary>
        protected override void ShowViewsFromSettings()
        {
            // Rebuilds the layout from the user settings stored in the data model, with views
            // created through the same factory.
            View.LayoutViewManager.InitializeFromUserSettings(DataModel.LayoutManagerUserSettings, viewFactory);
        }

        #endregion

        #endregion
    }
}
