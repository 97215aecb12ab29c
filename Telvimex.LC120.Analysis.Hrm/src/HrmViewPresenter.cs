/*
 * Runs the presenter for an HRM analysis view. It supplies the base AnalysisPresenter with a data
 * model builder assembled from work item services. It copies a preselected gene and melting step
 * into new analysis instances and builds the layout views through a ViewFactory that it owns and
 * disposes on close. It also renders an HTML report: each chart control is drawn offscreen into a
 * bitmap, and the bitmaps are handed to an HrmReport. The data model is serialized through an
 * injected serializer.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using DevExpress.XtraEditors;
using Microsoft.Practices.CompositeUI;
using Telvimex.LC120.Analysis.Hrm.Controls;
using Telvimex.LC120.Analysis.Hrm.DataModel;
using Telvimex.LC120.Analysis.Hrm.Services;
using Telvimex.LC120.Analysis.Hrm.Views;
using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Common;
using Telvimex.LC120.Infrastructure.Common.Analysis;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView;
using Telvimex.LC120.Infrastructure.Common.Controls.Reports;
using Telvimex.LC120.Infrastructure.Common.DataModel;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Reports.Interface;

namespace Telvimex.LC120.Analysis.Hrm
{
    public class HrmViewPresenter : AnalysisPresenter<HrmDataModel, HrmDataSource, HrmSettings, GeneSettings, SampleSettings, HrmAnalysisDataContainer, 
                                                        DataModelCalculationManager, IHrmView>
    {
        // Data members
        private ViewFactory viewFactory;

        // Properties
        public string GeneToAnalyze { get; set; }
        /// <summary>
        /// Copied into the data model together with GeneToAnalyze, under the same new-instance
        /// condition.
        /// </summary>
        public int? MeltingStepNumber { get; set; }

        /// <summary>
        /// Injected by the CompositeUI container when the presenter is built.
        /// GetSerializedModuleData relies on it having been set.
        /// </summary>
        [ServiceDependency]
        public IHrmDataModelSerializer DataModelSerializer { get; set; }

        /// <summary>
        /// Returns null when there is no data model. Otherwise it writes the report to
        /// Path.Combine(path, name) and returns a navigation item for that file. The Uri is built
        /// with UriKind.Absolute, so a relative path makes the constructor throw a
        /// UriFormatException.
        /// </summary>
        public INavigationItem HtmlReport(string path, string name)
        {
            NavigationItem report = null;
            if (DataModel != null)
            {
                Bitmap meltingCurvesBitmap = CreateMeltingCurvesBitmap();
                Bitmap normalizedMeltingCurvesBitmap = CreateNormalizedMeltingCurvesBitmap();
                Bitmap normalizedMeltingPeaksBitmap = CreateNormalizedMeltingPeaksBitmap();
                Bitmap differencePlotBitmap = CreateDifferencePlotBitmap();
                // Stays null when the experiment has no amplification data, and is passed to the
                // report as null.
                Bitmap amplificationCurvesBitmap = null;
                if (Experiment.HasAmplificationData)
                {
                    amplificationCurvesBitmap = CreateAmplificationCurvesBitmap();
                }
                Bitmap meltingPeaksBitmap = null;

                // The melting peaks chart is rendered only when the calibrator setting is enabled;
                // otherwise a null image is passed on.
                if (Properties.Settings.Default.CalibratorEnabled)
                {
                    meltingPeaksBitmap = CreateMeltingPeaksBitmap();
                }

                Bitmap heatMapBitmap = CreateHeatMapBitmap();

                // The report control exists only for the export and is disposed as soon as the
                // HTML file has been written.
                using (HrmReport htmlReportControl = new HrmReport())
                {
                    htmlReportControl.SetDataSource(DataModel);
                    htmlReportControl.SetMeltingCurvesImage(meltingCurvesBitmap);
                    htmlReportControl.SetNormalizedMeltingCurvesImage(normalizedMeltingCurvesBitmap);
                    htmlReportControl.SetNormalizedMeltingPeaksImage(normalizedMeltingPeaksBitmap);
                    htmlReportControl.SetDifferencePlotImage(differencePlotBitmap);
                    htmlReportControl.SetMeltingPeaksImage(meltingPeaksBitmap);
                    htmlReportControl.SetAmplificationCurvesImage(amplificationCurvesBitmap);
                    htmlReportControl.SetHeatMapImage(heatMapBitmap);
                    htmlReportControl.ExportToHtml(Path.Combine(path, name));
                }
                // The navigation item is titled with the analysis name and points at the exported
                // file.
                report = new NavigationItem(AnalysisName, new Uri(Path.Combine(path, name), UriKind.Absolute));
            }
            return report;
        }

        /// <summary>
        /// The base cleanup runs first, then the factory is released. The null check and reset make
        /// a second close a no-op for the factory.
        /// </summary>
        public override void OnCloseView()
        {
            base.OnCloseView();
            if (viewFactory != null)
            {
                viewFactory.Dispose();
                viewFactory = null;
            }
        }

        public ModuleData GetSerializedModuleData()
        {
            return DataModelSerializer.Serialize(DataModel);
        }

        protected override AnalysisDataModelBuilder<HrmDataModel, HrmDataSource, HrmSettings, GeneSettings, SampleSettings, HrmAnalysisDataContainer, 
                                                        DataModelCalculationManager> CreateDataModelBuilder()
        {
            // Every collaborator of the builder is resolved from the work item's service
            // collection each time a builder is created.
            IDirtyStateManager dirtyStateManager = WorkItem.Services.Get<IDirtyStateManager>();
            IGlobalConfigurationService configService = WorkItem.Services.Get<IGlobalConfigurationService>();
            IHrmCalculator calculator = WorkItem.Services.Get<IHrmCalculator>();
            IHrmDataModelDeserializer serializer = WorkItem.Services.Get<IHrmDataModelDeserializer>();
            IWindowsProviderService wps = WorkItem.Services.Get<IWindowsProviderService>();
            IHrmValidationService hrmValidationService = WorkItem.Services.Get<IHrmValidationService>();
            IHrmGroupManagementService groupManagementService = WorkItem.Services.Get<IHrmGroupManagementService>();

            // The work item is cast to ControlledWorkItem<HrmWorkItemController>;
            // if the work item is of any other type this throws InvalidCastException, so this
            // presenter must only be hosted by that controlled work item.
            return new DataModelBuilder(ExperimentWorkItem.Controller.GetDomainModelContainer(), dirtyStateManager, calculator, groupManagementService, serializer, wps, hrmValidationService, ((ControlledWorkItem<HrmWorkItemController>)this.WorkItem).Controller, configService, this.AnalysisName);
        }

        protected override void InitializeDataModel()
        {
            // Publishes the model in the work item state under the key "AnalysisInstanceState",
            // where other parts of the work item can read it.
            WorkItem.State["AnalysisInstanceState"] = DataModel;

            // initialize new instance of an analysis
            if (this.IsNewAnalysisInstance)
            {
                // Only new instances take these values; a loaded analysis keeps the gene and
                // melting step stored in its model.
                DataModel.GeneName = GeneToAnalyze;
                DataModel.MeltingStepNumber = MeltingStepNumber;
            }
        }

        protected override void InitializeView()
        {
            // Uses the same cast as CreateDataModelBuilder, so it fails with InvalidCastException
            // under any other work item type.
            HrmWorkItemController controller = ((ControlledWorkItem<HrmWorkItemController>)WorkItem).Controller;
            viewFactory = new ViewFactory(WorkItem, controller);
            // The factory must know the experiment's available views before the layout manager is
            // initialized from it.
            viewFactory.InitializeAvailableViews(Experiment);

            View.LayoutViewManager.InitializeViews(viewFactory);
        }

        protected override void ShowDefaultViews()
        {
            View.LayoutViewManager.ShowDefaultViews(viewFactory);
        }

        protected override void ShowViewsFromSettings()
        {
            // Restores the view layout saved in the model's user settings instead of the default
            // arrangement.
            View.LayoutViewManager.InitializeFromUserSettings(DataModel.LayoutManagerUserSettings, viewFactory);
        }

        /// <summary>
        /// Each chart helper follows the same steps: create the control, size it to the report
        /// constant, load data, render a bitmap and dispose the control. The returned bitmap
        /// outlives the control.
        /// </summary>
        private Bitmap CreateMeltingCurvesBitmap()
        {
            MeltingFluorescence meltingFluorescence = new MeltingFluorescence();
            meltingFluorescence.Size = ReportConstants.ChartViewReportSize;
            meltingFluorescence.SetChartData(DataModel);
            meltingFluorescence.PreMeltingRegionStart = DataModel.Settings.PreMeltingRegionStart;
            meltingFluorescence.ActiveMeltingRegionStart = DataModel.Settings.ActiveMeltingRegionStart;
            meltingFluorescence.ActiveMeltingRegionEnd = DataModel.Settings.ActiveMeltingRegionEnd;
            meltingFluorescence.PostMeltingRegionEnd = DataModel.Settings.PostMeltingRegionEnd;
            // With a threshold set, the chart shows the positive/negative slider at that value.
            // Without one, the threshold is reset to 0 and the slider is turned off.
            if (DataModel.Settings.PositiveThreshold != null)
            {
                meltingFluorescence.PositiveThreshold = DataModel.Settings.PositiveThreshold.Value;
                meltingFluorescence.UpdatePositiveNegativeSlider(true);
            }
            else
            {
                meltingFluorescence.PositiveThreshold = 0;
                meltingFluorescence.UpdatePositiveNegativeSlider(false);
            }
            Bitmap meltingCurvesReportBitmap = meltingFluorescence.CreateChartBitmap();
            meltingFluorescence.Dispose();

            return meltingCurvesReportBitmap;
        }

        private Bitmap CreateNormalizedMeltingCurvesBitmap()
        {
            NormalizedMeltingFluorescence normalizedMeltingFluorescence = new NormalizedMeltingFluorescence();
            normalizedMeltingFluorescence.Size = ReportConstants.ChartViewReportSize;

            // Draws the shifted series, using the model's data source and settings rather than the
            // whole model.
            normalizedMeltingFluorescence.SetChartData(DataModel.DataSource, HrmSeriesType.Shifted, DataModel.Settings);

            // The manual shift percentage is shown only under ManualShift; for any other shift
            // type the slider is hidden instead.
            if (DataModel.Settings.TemperatureShiftType == TemperatureShiftType.ManualShift)
            {
                normalizedMeltingFluorescence.ManualShiftPercentage = DataModel.Settings.ManualShiftPercentage;
            }
            else
            {
                normalizedMeltingFluorescence.HideManualShiftSlider();
            }
            Bitmap normalizedMeltingCurvesReportBitmap = normalizedMeltingFluorescence.CreateChartBitmap();
            normalizedMeltingFluorescence.Dispose();

            return normalizedMeltingCurvesReportBitmap;
        }

        private Bitmap CreateNormalizedMeltingPeaksBitmap()
        {
            // Renders the normalized melting peaks from the shifted derivatives of the data source
            // under the current settings.
            ShiftedDerivatives shiftedDerivatives = new ShiftedDerivatives();
            shiftedDerivatives.Size = ReportConstants.ChartViewReportSize;
            shiftedDerivatives.SetChartData(DataModel.DataSource, DataModel.Settings);
            Bitmap normalizedPeaksReportBitmap = shiftedDerivatives.CreateChartBitmap();
            shiftedDerivatives.Dispose();

            return normalizedPeaksReportBitmap;
        }


        private Bitmap CreateDifferencePlotBitmap()
        {
            DifferencePlot differencePlotView = new DifferencePlot();
            differencePlotView.Size = ReportConstants.ChartViewReportSize;
            // The handler is attached before SetChartData, so it is in place if the control
            // requests a reference curve while loading data. The curve is computed from the data
            // source and settings on each request.
            differencePlotView.ReferenceCurveRequired += (sender, args) => differencePlotView.SetReferenceCurve(HrmChartSeriesCreator.CreateReferenceCurve(DataModel.DataSource, DataModel.Settings));
            differencePlotView.SetChartData(DataModel);

            Bitmap differencePlotReportBitmap = differencePlotView.CreateChartBitmap();
            differencePlotView.Dispose();

            return differencePlotReportBitmap;
        }

        private Bitmap CreateAmplificationCurvesBitmap()
        {
            AmplificationFluorescence amplificationFluorescence = new AmplificationFluorescence();
            amplificationFluorescence.Size = ReportConstants.ChartViewReportSize;
            // Only called when the experiment has amplification data, so this control is not
            // created otherwise.
            amplificationFluorescence.SetChartData(DataModel);
            Bitmap amplificationCurvesReportBitmap = amplificationFluorescence.CreateChartBitmap();
            amplificationFluorescence.Dispose();

            return amplificationCurvesReportBitmap;
        }

        private Bitmap CreateMeltingPeaksBitmap()
        {
            // Only reached when the calibrator setting is enabled; see HtmlReport.
            MeltingPeaks meltingPeaks = new MeltingPeaks();
            meltingPeaks.Size = ReportConstants.ChartViewReportSize;
            meltingPeaks.SetChartData(DataModel);
            Bitmap meltingPeaksCurvesReportBitmap = meltingPeaks.CreateChartBitmap();
            meltingPeaks.Dispose();

            return meltingPeaksCurvesReportBitmap;
        }

        private Bitmap CreateHeatMapBitmap()
        {
            // The heat map uses its own report size constant, unlike the chart helpers, which
            // share ChartViewReportSize.
            var heatMapView = new HeatMap(null);
            heatMapView.Size = ReportConstants.HeatMapReportViewSize;
            heatMapView.SetData(DataModel);
            // The legend maps each used group's name to its type's color. ToDictionary throws
            // ArgumentException if two used groups share a name.
            heatMapView.GroupLegendItems = DataModel.GroupsUsed.ToDictionary(g => g.GroupName, g => HrmDataModel.GetGroupColor(g.GroupType));
            // Renders through the heat map's own bitmap method rather than CreateChartBitmap.
            Bitmap heatMapReportBitmap = heatMapView.CreateHeatMapBitmap();
            heatMapView.Dispose();
            return heatMapReportBitmap;
        }
    }
}
