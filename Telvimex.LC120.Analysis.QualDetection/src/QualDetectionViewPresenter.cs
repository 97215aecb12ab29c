/*
 * Presenter for the qualitative-detection analysis, built on the generic AnalysisPresenter, which
 * calls the protected overrides here. CreateDataModelBuilder supplies the builder for the data
 * model. InitializeDataModel publishes the model in work item state, where HeatMapViewPresenter
 * reads it. InitializeView creates the ViewFactory and the color resolvers, which the two Show
 * methods and HtmlReport depend on. The public methods provide dye thresholds for the settings
 * dialog and serialized module data, and HtmlReport renders an off-screen amplification chart and
 * per-dye heat map images into an HTML report.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.CompositeUI;
using Telvimex.LC120.Analysis.QualDetection.Dialogs;
using Microsoft.Practices.ObjectBuilder;
using Telvimex.LC120.Analysis.QualDetection.DataModel;
using Telvimex.LC120.Analysis.QualDetection.Services;
using Telvimex.LC120.Infrastructure.Common.Analysis;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView;
using Telvimex.LC120.Infrastructure.Common.DataModel;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.Services;
using System.Windows.Forms;
using Telvimex.LC120.Infrastructure.Common.Controls.HeatMap;
using System.Drawing;
using System.IO;
using System.Drawing.Imaging;
using Telvimex.LC120.Reports.Interface;
using Telvimex.LC120.Infrastructure.Common.Controls.Reports;
using Telvimex.LC120.Infrastructure.Common.Controls.Charts;
using Telvimex.LC120.Core;
using Telvimex.LC120.Analysis.QualDetection.Controls;

namespace Telvimex.LC120.Analysis.QualDetection
{
    public class QualDetectionViewPresenter : AnalysisPresenter<QualDetectionDataModel, QualDetectionDataSource, QualDetectionSettings, QualDetectionGeneSettings, QualDetectionSampleSettings, QualDetectionAnalysisDataContainer, DataModelCalculationManager, IQualDetectionView>
    {
        /// <summary>
        /// Created in InitializeView, then disposed and cleared in OnCloseView.
        /// </summary>
        private ViewFactory viewFactory;

        /// <summary>
        /// Set in InitializeView. HtmlReport passes this field to its off-screen heat map.
        /// </summary>
        private IColorResolvers colorResolvers;

        /// <summary>
        /// Copied into the data model builder only when a new analysis instance is created.
        /// </summary>
        public string InternalControlDye { get; set; }


        #region Services

        private IQualDetectionDataModelSerializer dataModelSerializer;

        [ServiceDependency]
        public IQualDetectionDataModelSerializer DataModelSerializer
        {
            get { return dataModelSerializer; }
            set { dataModelSerializer = value; }
        }

        #endregion


        /// <summary>
        /// The null check and the reset to null make a second close harmless.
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

        /// <summary>
        /// Gets the dye thresholds.
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, double> GetDyeThresholds()
        {
            // Dye names are reduced to distinct values before the controller is asked. For
            // example, rows with dyes A, A and B give the array ["A", "B"].
            return this.ExperimentWorkItem.Controller.GetDyeThresholds(DataModel.DataSource.Select(d => d.DyeName).Distinct().ToArray());
        }


        public ModuleData GetSerializedModuleData()
        {
            // Serializes the current data model with the injected serializer.
            return DataModelSerializer.Serialize(DataModel);
        }

        public INavigationItem HtmlReport(string path, string name)
        {
            // Stays null, so no navigation item is returned, when there is no data model.
            NavigationItem navigationItem=null;
            if (DataModel != null)
            {
               var thrChart = new ThresholdChart();
               var amplificationChart = new BasicAnalysisChartControl<QualDetectionDataSource, Telvimex.LC120.ControlKit.LcChart>(thrChart);
                amplificationChart.Size = ReportConstants.ChartViewReportSize;
                amplificationChart.Chart.Size = ReportConstants.ChartViewReportSize;

                amplificationChart.Chart.DyeOrderDefinition = this.DataModel.DyeOrderDefinition;

                amplificationChart.Chart.AxisX.Title.Text = AmplificationFluorescenceCycleResource.XAxisTitle;
                amplificationChart.Chart.AxisY.Title.Text = AmplificationFluorescenceCycleResource.YAxisTitle;
           

                amplificationChart.Chart.IsLegendVisible = true;
                amplificationChart.Chart.PlotAreaMargin.Bottom = 65;
                // When the data source is null or empty, no series are set, but the chart is still
                // rendered into the report.
                if (this.DataModel.DataSource!=null && this.DataModel.DataSource.Any())
                {
                amplificationChart.SetData(this.DataModel.DataSource, new BasicAnalysisSeriesDataCreator<QualDetectionDataSource>());
                }
                // Off-screen heat map for the report. It adds the Cp map type, which the on-screen
                // view lacks, and gets a null shell extension service because it is not hosted in
                // the shell.
                var heatMapview = new HeatMap<QualDetectionDataSource>(HeatMapType.AmpBase | HeatMapType.AmpMelt
                                                                       | HeatMapType.MeltBase| HeatMapType.SNR | HeatMapType.Cp,colorResolvers,null);
                
                heatMapview.DyeOrderDefinition = this.DataModel.DyeOrderDefinition;
                heatMapview.SetPlateDataSource(this.DataModel.DataSource);
                heatMapview.Size = ReportConstants.HeatMapReportViewSize;
                heatMapview.BackColor= Color.White;
                heatMapview.DyeValueSelector.Visible = true;


                // Dyes are sorted by their position in DyeOrderDefinition, then reduced with
                // Distinct. Distinct keeps the first occurrence of each dye, so the sort order
                // survives.
                var dyeComparer=new PredefinedStringComparer(this.DataModel.DyeOrderDefinition.ToList());
                var selectedDyes =
                    this.DataModel.DataSource.Select(d=>d.Dye).OrderBy(d=>d,dyeComparer).Distinct().ToList();

                var heatMaps = new List<HeatMapReportInfo>();

                var cr = heatMapview.ClientRectangle;
             
                // Same as the client rectangle but 35 pixels shorter, so DrawToBitmap leaves the
                // bottom 35 pixel rows of each full-size bitmap undrawn.
                var rect =
                    new Rectangle(cr.X, heatMapview.ClientRectangle.Y, heatMapview.ClientRectangle.Width, heatMapview.ClientRectangle.Height-35);
                // Each dye yields five images in a fixed order: AmpBase, AmpMelt, MeltBase, SNR,
                // Cp. For example, 3 dyes give 15 report entries. The selector must be set to a
                // map type before each draw so that the bitmap shows that map.
                foreach (var dye in selectedDyes)
                {
                    heatMapview.DyeValueSelector.SelectedDye = dye;
                    var img = new Bitmap(heatMapview.Size.Width, heatMapview.Size.Height);
                    heatMapview.DyeValueSelector.SelectedHeatMapType = HeatMapType.AmpBase;
                    heatMapview.DrawToBitmap(img, rect);
                    heatMaps.Add(new HeatMapReportInfo(){HeatMapImage = img,Dye=dye,Parameter=HeatMapType.AmpBase.ToString()});

                    var imgm = new Bitmap(heatMapview.Size.Width, heatMapview.Size.Height);
                    heatMapview.DyeValueSelector.SelectedHeatMapType = HeatMapType.AmpMelt;
                    heatMapview.DrawToBitmap(imgm, rect);
                    heatMaps.Add(new HeatMapReportInfo() { HeatMapImage = imgm, Dye = dye, Parameter = HeatMapType.AmpMelt.ToString() });


                    var imgmb = new Bitmap(heatMapview.Size.Width, heatMapview.Size.Height);
                    heatMapview.DyeValueSelector.SelectedHeatMapType = HeatMapType.MeltBase;
                    heatMapview.DrawToBitmap(imgmb, rect);
                    // This is the only label that is upper-cased, so it reads "MELTBASE" while the
                    // other labels keep the enum spelling.
                    heatMaps.Add(new HeatMapReportInfo() { HeatMapImage = imgmb, Dye = dye, Parameter = HeatMapType.MeltBase.ToString().ToUpperInvariant() });


                    var imgsr = new Bitmap(heatMapview.Size.Width, heatMapview.Size.Height);
                    heatMapview.DyeValueSelector.SelectedHeatMapType = HeatMapType.SNR;
                    heatMapview.DrawToBitmap(imgsr, rect);
                    heatMaps.Add(new HeatMapReportInfo() { HeatMapImage = imgsr, Dye = dye, Parameter = HeatMapType.SNR.ToString() });


                    var imgcp = new Bitmap(heatMapview.Size.Width, heatMapview.Size.Height);
                    heatMapview.DyeValueSelector.SelectedHeatMapType = HeatMapType.Cp;
                    heatMapview.DrawToBitmap(imgcp, rect);
                    heatMaps.Add(new HeatMapReportInfo() { HeatMapImage = imgcp, Dye = dye, Parameter = HeatMapType.Cp.ToString() });
                }
                // The report object is disposed once the HTML has been exported.
                using (var qualDetectionReport = new QualDetectionReport())
                {
               qualDetectionReport.SetDataSource(this.DataModel);

                    qualDetectionReport.SetAmplificationImage(amplificationChart.Chart.ChartToBitmap());

                qualDetectionReport.SetHeatMaps(heatMaps);
                   // The combined path is also used to build an absolute Uri, so the path must be
                   // rooted or the Uri constructor throws.
                   qualDetectionReport.ExportToHtml(Path.Combine(path, name));
                
                navigationItem = new NavigationItem(this.AnalysisName, new Uri(Path.Combine(path, name), UriKind.Absolute));
            }
               }
            return navigationItem;
           
        }
        protected override AnalysisDataModelBuilder<QualDetectionDataModel, QualDetectionDataSource, QualDetectionSettings, QualDetectionGeneSettings, QualDetectionSampleSettings, QualDetectionAnalysisDataContainer, DataModelCalculationManager> CreateDataModelBuilder()
        {
            // Services and the deserializer come from the work item and are handed to the builder.
            var dirtyStateManager = base.WorkItem.Services.Get<IDirtyStateManager>();
            var globalConfigurationService = base.WorkItem.Services.Get<IGlobalConfigurationService>();
            var qualDetectionDataModelDeserializer = this.WorkItem.Services.Get<IQualDetectionDataModelDeserializer>();
            // The work item must be a ControlledWorkItem<QualDetectionWorkItemController>; any
            // other type makes the cast throw.
            var dataModelBuilder = new DataModelBuilder(this.ExperimentWorkItem.Controller.GetDomainModelContainer(), dirtyStateManager,
                                                        qualDetectionDataModelDeserializer, ((ControlledWorkItem<QualDetectionWorkItemController>)this.WorkItem).Controller,
                                                        globalConfigurationService, this.AnalysisName);

            // Reopened analysis instances do not get InternalControlDye from this presenter.
            if (this.IsNewAnalysisInstance)
            {
                dataModelBuilder.InternalControlDye = this.InternalControlDye;
            }

            return dataModelBuilder;
        }

        protected override void InitializeDataModel()
        {
          // This key must match the lookup in HeatMapViewPresenter.OnViewReady.
          WorkItem.State["AnalysisInstanceState"] = DataModel;
          
        }

        protected override void InitializeView()
        {
          var workItem = ((ControlledWorkItem<QualDetectionWorkItemController>)WorkItem).Controller;
            viewFactory = new ViewFactory(this.WorkItem, workItem);
          // Views are prepared from the experiment before the factory is handed to the layout
          // manager.
          viewFactory.InitializeAvailableViews(this.Experiment);
          

            // Fetched here so that later report generation can color its heat maps.
            colorResolvers = WorkItem.Services.Get<IColorResolvers>();

            View.LayoutViewManager.InitializeViews(viewFactory);
        }

        protected override void ShowDefaultViews()
        {
            // Relies on the factory created in InitializeView.
            View.LayoutViewManager.ShowDefaultViews(viewFactory);
        }

        protected override void ShowViewsFromSettings()
        {
            // Restores the layout from the data model's saved settings, again using the factory
            // created in InitializeView.
            View.LayoutViewManager.InitializeFromUserSettings(this.DataModel.LayoutManagerUserSettings, viewFactory);
        }
       
    }
}
