/*
 * Shows melting fluorescence data as line series in a chart without area marking, and can export
 * that chart to a bitmap. The constructor builds and titles the chart. OnLoad asks the presenter
 * to load the model, which calls SetData only when the work item holds a TmCallingDataModel, then
 * applies any dye filter that arrived earlier through InitializeFromUserSettings. The loaded flag
 * switches incoming settings from being stored to being applied directly, and GetUserSettings
 * reads the current filter back out. CreateChartBitmap changes the plot margin only for the
 * duration of the export.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ChartFX.WinForms.Customization;
using Microsoft.Practices.ObjectBuilder;
using Telvimex.LC120.Analysis.TmCalling.DataModel;
using Telvimex.LC120.Analysis.TmCalling.Views.MeltingFluorescenceTimeView;
using Telvimex.LC120.Infrastructure.Common.Controls.Charts;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using ChartFX.WinForms;
using Microsoft.Practices.CompositeUI.SmartParts;
using System.Linq;
using System.ComponentModel;

namespace Telvimex.LC120.Analysis.TmCalling
{
    [SmartPart]
    public class MeltingFluorescenceTimeView : UserControl, IMeltingFluorescenceTimeView, IUserSettingsSupport
    {
        #region Fields

        /// <summary>
        /// Bottom margin of the plot area for the exported chart image
        /// </summary>
        private const int BitmapExportBottomMargin = 65;


        /// <summary>
        ///   Chart control
        /// </summary>
        private BasicAnalysisChartControl<TmCallingDataSource, ControlKit.LcChart> chartControl;

        /// <summary>
        /// view loaded
        /// </summary>
        private bool loaded;

        /// <summary>
        /// view settings
        /// </summary>
        private LcChartUserSettings settings;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
                
        #endregion

        #region Constructor

        public MeltingFluorescenceTimeView()
        {
            InitializeComponent();

            chartControl = new BasicAnalysisChartControl<TmCallingDataSource, ControlKit.LcChart>(new ControlKit.LcChart()) { Dock = DockStyle.Fill };
            chartControl.Chart.IsTimeChart = false;
            chartControl.Chart.AxisX.Title.Text = MeltingFluorescenceTimeResource.XTimeAxisTitle;
            chartControl.Chart.AxisY.Title.Text = MeltingFluorescenceTimeResource.YAxisTitle;
            Controls.Add(chartControl);
        }
        #endregion
      
        #region Events

        #endregion

        #region Properties

        /// <summary>
        /// creates the new presenter for this view
        /// </summary>
        [CreateNew]
        public MeltingFluorescenceTimeViewPresenter Presenter
        {
            get
            {
                return this._presenter;
            }
            set
            {
                // A null value keeps whatever presenter is already held and links that presenter
                // to this view again.
                if (value != null)
                {
                    this._presenter = value;
                }
                this._presenter.View = this;
            }
        }
        MeltingFluorescenceTimeViewPresenter _presenter;

        /// <summary>
        /// gets/sets the analytical views controller, which manages the shared behaviors for all analytical views.
        /// </summary>
        public AnalyticalViewsControllerBase AnalyticalViewsControllerBase
        {
            get
            {
                // Passes straight through to the chart control; the view keeps no copy of the
                // controller.
                return this.chartControl.AnalyticalViewsControllerBase;
            }
            set
            {
                this.chartControl.AnalyticalViewsControllerBase = value;
            }
        }

        /// <summary>
        /// gets/sets the visibility of the chart legend
        /// </summary>
        [DefaultValue(false)]
        public bool LegendVisible
        {
            // DefaultValue only informs the designer and property serialization; the value itself
            // always lives on the chart.
            get
            {
                return chartControl.Chart.IsLegendVisible;
            }
            set
            {
                this.chartControl.Chart.IsLegendVisible = value;
            }
        }

        #endregion

        #region Interface Implementations

        public void SetData(TmCallingDataModel dataModel)
        {
            if (dataModel == null)
            {
                throw new ArgumentNullException("dataModel");
            }

            chartControl.Chart.DyeOrderDefinition = dataModel.DyeOrderDefinition;
            // The shared creator builds TimeLine series and passes MeltingPointsToLeaveOutCount
            // along with them.
            chartControl.SetData(dataModel.DataSource, new BasicAnalysisSeriesDataCreator<TmCallingDataSource>(AnalysisChartLinesType.TimeLine, dataModel.MeltingPointsToLeaveOutCount));
        }

        protected override void OnLoad(EventArgs e)
        {
            // The presenter runs before base.OnLoad, so the data is in the chart before Load
            // handlers run and before the stored dye filter is applied.
            Presenter.OnViewReady();
            base.OnLoad(e);
            if (settings != null && settings.SelectedDyes != null) 
            {
                chartControl.Chart.ActiveFilterValues = settings.SelectedDyes;
            }

            // From here on, InitializeFromUserSettings applies settings to the chart directly
            // instead of storing them.
            this.loaded = true;
        }

        public Bitmap CreateChartBitmap()
        {
            // The current bottom margin is saved so the finally block can restore it whether
            // ChartToBitmap succeeds or throws; only the exported image uses
            // BitmapExportBottomMargin.
            int bottomMargin = chartControl.Chart.PlotAreaMargin.Bottom;
            try
            {
                chartControl.Chart.PlotAreaMargin.Bottom = BitmapExportBottomMargin;
                return chartControl.Chart.ChartToBitmap();
            }
            finally
            {
                chartControl.Chart.PlotAreaMargin.Bottom = bottomMargin;
            }
        }

        public ViewUserSettingsBase GetUserSettings()
        {
            var filterValues = chartControl.Chart.ActiveFilterValues;
            var userSettings = new LcChartUserSettings();
            if (filterValues != null) 
            {
                // ToArray takes a snapshot of the filter; with no active filter, SelectedDyes
                // keeps its initial value.
                userSettings.SelectedDyes = filterValues.ToArray();
            }

            return userSettings;
        }

        public void InitializeFromUserSettings(ViewUserSettingsBase viewUserSettings)
        {
            if (loaded) 
            {
                // Once loaded, a settings object of another type, or one with a null dye list,
                // leaves the chart unchanged.
                if (viewUserSettings is LcChartUserSettings && 
                    (viewUserSettings as LcChartUserSettings).SelectedDyes != null)
                {
                    chartControl.Chart.ActiveFilterValues = (viewUserSettings as LcChartUserSettings).SelectedDyes;
                }
            }
            else 
            {
                // Before loading, settings are only stored for OnLoad; a settings object of
                // another type becomes null there and is skipped.
                settings = viewUserSettings as LcChartUserSettings;
            }
        }
        #endregion

        #region IDisposable Implementation

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The presenter is disposed with the view; the chart control in Controls is
                // disposed by the base class.
                if (_presenter != null)
                    _presenter.Dispose();

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MeltingFluorescenceTimeView));
            this.SuspendLayout();
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "MeltingFluorescenceTimeView";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
