/*
 * A presenter for the Tm calling analysis, built on the generic analysis presenter base. It builds
 * the data model with a DataModelBuilder fed by services from the work item, stores the model in
 * the work item state and hands it to the view. A ViewFactory is created in InitializeView; the
 * view's layout manager uses it to show the default views or the views saved in user settings, and
 * OnCloseView disposes it. The presenter also serializes the model for storage. For the HTML
 * report, each chart and the heat map are drawn into off-screen controls, exported as bitmaps and
 * passed to a report.
 */
#region Using Directives

using Microsoft.Practices.CompositeUI;
using DevExpress.XtraReports.UI;

using Telvimex.LC120.Analysis.Interface;
using Telvimex.LC120.Analysis.TmCalling.DataModel;
using Telvimex.LC120.Analysis.TmCalling.Services;
using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Common;
using Telvimex.LC120.Infrastructure.Common.Analysis;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel;
using Telvimex.LC120.Infrastructure.Common.Controls.Grids;
using Telvimex.LC120.Infrastructure.Common.Controls.HeatMap;
using Telvimex.LC120.Infrastructure.Common.Controls.Reports;
using Telvimex.LC120.Infrastructure.Common.Utils;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView;

using Telvimex.LC120.Reports.Interface;

using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Analysis.TmCalling.Controls;

using System.IO;
using System.Linq;
using System.Drawing;

using System;
using System.Collections.Generic;


#endregion

namespace Telvimex.LC120.Analysis.TmCalling
{
	/// <summary>
	/// This type supports the CAB infrastructure, and is not intended to be used directly from your code.
    /// This presenter implements the functionality for the “TmCalling” module.
	/// </summary>
    public class TmCallingViewPresenter : AnalysisPresenter<TmCallingDataModel, TmCallingDataSource, TmCallingSettings, GeneSettings, SampleSettings, TmCallingAnalysisDataContainer, DataModelCalculationManager, ITmCallingView>
    {
        /// <summary>
        /// Background colour given to the off-screen heat map, so report heat-map images have a
        /// white background.
        /// </summary>
        private static readonly Color ExportBackgroundColor = Color.White;

        /// <summary>
        /// Created in InitializeView and disposed and cleared in OnCloseView; ShowDefaultViews and
        /// ShowViewsFromSettings need it to be set.
        /// </summary>
        private ViewFactory viewFactory;
        /// <summary>
        /// Resolved in InitializeView and passed to the off-screen PlateView that renders report
        /// heat maps.
        /// </summary>
        private IColorResolvers colorResolvers;

        /// <summary>
        /// Gets or sets the melting step number of the current analysis module.
        /// This value should have been previously used by the <see cref="ITmCallingSetupService"/>
        /// </summary>
        /// <value>The melting step number.</value>
        public int? MeltingStepNumber { get; set; }
        /// <summary>
        /// Injected by the work item; GetSerializedModuleData uses it to turn the model into module
        /// data.
        /// </summary>
        [ServiceDependency]
        public ITmCallingDataModelSerializer DataModelSerializer { get; set; }

        public TmCallingViewPresenter()
            : base()
        {
        }

        protected override AnalysisDataModelBuilder<TmCallingDataModel, TmCallingDataSource, TmCallingSettings, GeneSettings, SampleSettings, TmCallingAnalysisDataContainer, DataModelCalculationManager> CreateDataModelBuilder()
        {
            var dirtyManager = WorkItem.Services.Get<IDirtyStateManager>();
            var meltingPeakCalcService = WorkItem.Services.Get<IMeltingPeakCalculator>();
            var deserializer = WorkItem.Services.Get<ITmCallingDataModelDeserializer>();
            var globalConfigService = WorkItem.Services.Get<IGlobalConfigurationService>();

            // The cast assumes the work item is a ControlledWorkItem of
            // TmCallingWorkItemController; any other work item throws an InvalidCastException
            // here.
            return new DataModelBuilder( ExperimentWorkItem.Controller.GetDomainModelContainer(),
                                        dirtyManager,
                                        meltingPeakCalcService,
                                        deserializer,
                                        ( (ControlledWorkItem<TmCallingWorkItemController>)WorkItem ).Controller,
                                        globalConfigService,
                                        AnalysisName );
        }

        protected override void InitializeDataModel()
        {
            // Put the ViewModelObject in the WorkItem.State collection so that we can retrieve it easily
            this.WorkItem.State["AnalysisInstanceState"] = DataModel;

            // Only a new analysis instance takes the melting step number from this presenter; an
            // instance that already exists keeps the number stored in its model.
            if ( IsNewAnalysisInstance )
            {
                DataModel.MeltingStepNumber = MeltingStepNumber;
            }
        }

        protected override void InitializeView()
        {
            var controller = ( (ControlledWorkItem<TmCallingWorkItemController>)this.WorkItem ).Controller;

            this.colorResolvers = WorkItem.Services.Get<IColorResolvers>();

            this.viewFactory = new ViewFactory( WorkItem, controller );
            // The factory works out its available views from the experiment before the layout
            // manager initializes its views from it.
            this.viewFactory.InitializeAvailableViews( Experiment);

            View.LayoutViewManager.InitializeViews( viewFactory );

            // The view gets the same model object; its settings dialog and SaveUserSettings work
            // on it.
            View.SetDataModel( DataModel );
        }



        protected override void ShowDefaultViews()
        {
          View.LayoutViewManager.ShowDefaultViews( viewFactory);
        }

        protected override void ShowViewsFromSettings()
        {
          // Restores the layout that the view's SaveUserSettings stored in the model.
          View.LayoutViewManager.InitializeFromUserSettings( DataModel.LayoutManagerUserSettings, viewFactory);
        }

        #region OnCloseView

        /// Dispose the view factory on tear down.
        /// <seealso cref="Presenter.OnCloseView"/>
        public override void OnCloseView()
        {
            // Base cleanup runs first. The factory is then disposed and set to null, so a repeated
            // call skips disposing it again.
            base.OnCloseView();

            if ( viewFactory != null )
            {
                viewFactory.Dispose();
                viewFactory = null;
            }
        }

        #endregion

        public ModuleData GetSerializedModuleData()
        {
            return DataModelSerializer.Serialize( DataModel );
        }

        /// <summary>
        /// Returns null when there is no data model. Otherwise the report is exported to the
        /// combined path, and a navigation item pointing at that file is returned. For example,
        /// path "C:\out" and name "tm.html" give "C:\out\tm.html". A relative combined path makes
        /// the absolute Uri constructor throw.
        /// </summary>
        public INavigationItem HtmlReport( string path, string name )
        {
            NavigationItem result = null;

            if ( DataModel != null )
            {
                Bitmap amplificationCurvesBitmap = CreateAmplificationCurvesBitmap();
                Bitmap meltingCurvesBitmap = CreateMeltingCurvesBitmap();
                Bitmap meltingPeaksBitmap = CreateMeltingPeaksBitmap();
                IEnumerable<HeatMapReportInfo> heatmaps = CreateHeatMapBitmaps();

                // The using block disposes the report after the HTML export.
                using ( var report = new TmReport() )
                {
                    report.SetDataSource( DataModel );
                    report.SetAmplificationCurvesImage( amplificationCurvesBitmap );
                    report.SetMeltingCurvesImage( meltingCurvesBitmap );
                    report.SetMeltingPeaksImage( meltingPeaksBitmap );
                    report.SetHeatMaps( heatmaps );
                    report.ExportToHtml( Path.Combine( path, name ) );
                }

                result = new NavigationItem( AnalysisName, new Uri( Path.Combine( path, name ), UriKind.Absolute ) );
            }
            return result;
        }

        private IEnumerable<HeatMapReportInfo> CreateHeatMapBitmaps()
        {
            // A plate view that is never shown, sized with ReportConstants and used only to render
            // the heat-map bitmaps.
            var exportHeatMap = new PlateView( colorResolvers, null );
            exportHeatMap.Size = ReportConstants.HeatMapReportViewSize;
            exportHeatMap.HeatMap.BackColor = ExportBackgroundColor;
            exportHeatMap.HeatMap.DyeOrderDefinition = DataModel.DyeOrderDefinition;
            exportHeatMap.HeatMap.SetPlateDataSource( DataModel.DataSource );

            var predefinedStringComparer = new PredefinedStringComparer( DataModel.DyeOrderDefinition.ToList() );
            // One entry per distinct dye in the data source, ordered by a PredefinedStringComparer
            // built from the model's dye order definition. The query is lazy and runs when
            // ExportHeatMapBitmaps enumerates it, while the plate view still exists.
            var dyes = DataModel.DataSource.Select( d => d.Dye ).Distinct().OrderBy( d => d, predefinedStringComparer );

            var heatMapBitmaps = exportHeatMap.ExportHeatMapBitmaps( dyes );
            // The off-screen control is disposed once its bitmaps have been exported; the exported
            // images are returned to the caller.
            exportHeatMap.Dispose();
            return heatMapBitmaps;
        }

        private Bitmap CreateMeltingCurvesBitmap()
        {
            // Same pattern as the other chart exports: an off-screen view sized for reports, with
            // its legend on, is filled with data, captured as a bitmap and disposed, and the
            // bitmap is returned.
            var meltingCurves = new MeltingFluorescenceTimeView();
            meltingCurves.Size = ReportConstants.ChartViewReportSize;
            meltingCurves.LegendVisible = true;
            meltingCurves.SetData( DataModel );
            var meltingBitmap = meltingCurves.CreateChartBitmap();
            meltingCurves.Dispose();
            return meltingBitmap;
        }

        private Bitmap CreateAmplificationCurvesBitmap()
        {
            var amplificationCurves = new AmplificationFluorescenceCycleView();
            amplificationCurves.Size = ReportConstants.ChartViewReportSize;
            amplificationCurves.LegendVisible = true;
            // This view takes the data source and the dye order instead of the whole model.
            amplificationCurves.SetDataSource( DataModel.DataSource, DataModel.DyeOrderDefinition );
            var amplificationBitmap = amplificationCurves.CreateChartBitmap();
            amplificationCurves.Dispose();
            return amplificationBitmap;
        }

        private Bitmap CreateMeltingPeaksBitmap()
        {
            var meltingPeaks = new MeltingPeaksView();
            meltingPeaks.Size = ReportConstants.ChartViewReportSize;
            meltingPeaks.LegendVisible = true;
            meltingPeaks.SetData( DataModel );
            // Passing false keeps PeakAreasChanged from being raised, so copying the model's peak
            // areas into this export view does not start the peak area sync back into
            // DataModel.PeakAreas.
            meltingPeaks.SetPeakAreas( DataModel.PeakAreas, false );
            var meltingPeaksBitmap = meltingPeaks.CreateChartBitmap();
            meltingPeaks.Dispose();
            return meltingPeaksBitmap;
        }
    }
}
