/*
 * Hosts a chart control that shows melting-peak series inside a smart-part user control. The
 * constructor builds the chart, and OnLoad asks the presenter to push in the HRM data model
 * through SetChartData. User settings hold the selected dye filter: GetUserSettings reads it from
 * the chart, and InitializeFromUserSettings either applies it at once or, before load, keeps it in
 * the settings field until OnLoad applies it. Bitmap export widens the bottom plot margin only for
 * the time the image is drawn.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Telvimex.LC120.Analysis.Hrm.DataModel;
using Telvimex.LC120.Analysis.Hrm.Properties;
using Telvimex.LC120.ControlKit;
using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Common.Controls.Charts;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

namespace Telvimex.LC120.Analysis.Hrm
{
    /// <summary>
    /// <para>Displays a chart for the melting peaks of the data.</para>
    /// </summary>
    [SmartPart]
    public class MeltingPeaks : UserControl, IMeltingPeaks, IUserSettingsSupport
    {
        #region New members

        #region Constants

        /// <summary>This is used for bitmap export for a stacked chart.</summary>
        private const int BitmapExportBottomMargin = 65;

        #endregion

        /// <summary>The chart control which implements the chart functionality.</summary>
        private BasicAnalysisChartControl<HrmDataSource, LcChart> chartControl;

        /// <summary>Indicates whether the control is loaded or not.</summary>
        private bool loaded;

        /// <summary>The user settings.</summary>
        private LcChartUserSettings settings;

        /// <summary>The presenter associated with this view.</summary>
        private MeltingPeaksPresenter _presenter;

        /// <summary>The components container.</summary>
        private IContainer components;
        #endregion

        public MeltingPeaks()
        {
            InitializeComponent();
            // The chart is handed out through the delegate's out parameter, and the chart control
            // that wraps it is built inside the same delegate.
            DisposeHelper.SafePerformAction<LcChart>(delegate(out LcChart chart)
            {
                chart = new LcChart();
                chartControl = new BasicAnalysisChartControl<HrmDataSource, LcChart>(chart);
            });

            chartControl.Chart.AxisX.Title.Text = Resources.MeltingPeaksXAxisCaption;
            chartControl.Chart.AxisY.Title.Text = Resources.MeltingPeaksYAxisCaption;
            // Axis scaling is switched off on the chart before the control is docked to fill this
            // control and added to it.
            chartControl.Chart.EnableAxisScaling = false;
            chartControl.Dock = DockStyle.Fill;
            Controls.Add(chartControl);
        }

        protected override void OnLoad(EventArgs e)
        {
            // The presenter must already be injected through the Presenter property, or this
            // throws. It runs before base.OnLoad, so the chart has its data before any Load
            // handlers run.
            Presenter.OnViewReady();

            base.OnLoad(e);

            // Settings that arrived before load are applied here. This comes after the presenter
            // has set the data, so the dye filter acts on the loaded series.
            if ((settings != null) && (settings.SelectedDyes != null))
            {
                chartControl.Chart.ActiveFilterValues = settings.SelectedDyes;
            }

            // From here on, InitializeFromUserSettings writes to the chart directly instead of
            // storing the settings.
            loaded = true;
        }

        /// <summary>The class which implements the analytical views controller</summary>
        public AnalyticalViewsControllerBase AnalyticalViewsControllerBase
        {
            get
            {
                return chartControl.AnalyticalViewsControllerBase;
            }

            set
            {
                chartControl.AnalyticalViewsControllerBase = value;
            }
        }

        #region IMeltingPeaks members

        public void SetChartData(HrmDataModel dataModel)
        {
            if (dataModel == null)
            {
                throw new ArgumentNullException("dataModel");
            }

            // The dye order is set whether or not a data source exists.
            chartControl.Chart.DyeOrderDefinition = dataModel.DyeOrderDefinition;
            if (dataModel.DataSource != null)
            {
                chartControl.SetData(dataModel.DataSource,
                                     new HrmChartSeriesCreator(HrmSeriesType.MeltingPeaks, dataModel.Settings,
                                                               dataModel.MeltingPointsToLeaveOutCount));
            }
            else
            {
                // With no data source, the series and dyes are cleared so that data shown earlier
                // does not stay on the chart.
                chartControl.Chart.ClearSeries();
                chartControl.Chart.ClearDyes();
            }
        }

        public Bitmap CreateChartBitmap()
        {
            // The screen margin is saved and restored in finally, so the visible chart keeps its
            // layout even if ChartToBitmap throws. Only the exported image uses the 65 margin.
            var normalBottomMargin = chartControl.Chart.PlotAreaMargin.Bottom;
            try
            {
                chartControl.Chart.PlotAreaMargin.Bottom = BitmapExportBottomMargin;
                return chartControl.Chart.ChartToBitmap();
            }
            finally
            {
                chartControl.Chart.PlotAreaMargin.Bottom = normalBottomMargin;
            }
        }

        #endregion

        #region IUserSettingsSupport Members

        /// <summary>
        /// Gets the view specific user settings.
        /// </summary>
        /// <returns>
        /// the view specific user settings
        /// </returns>
        public ViewUserSettingsBase GetUserSettings()
        {
            // With no active filter, SelectedDyes is left unset. Otherwise ToArray stores a copy
            // of the current filter.
            var activeFilterValues = chartControl.Chart.ActiveFilterValues;
            var userSettings = new LcChartUserSettings();
            if (activeFilterValues != null)
            {
                userSettings.SelectedDyes = activeFilterValues.ToArray();
            }

            return userSettings;
        }

        /// <summary>
        /// Initializes the view from the given view specific user settings.
        /// </summary>
        /// <param name="viewUserSettings">The view specific user settings.</param>
        public void InitializeFromUserSettings(ViewUserSettingsBase viewUserSettings)
        {
            // Settings of any other type become null. Before load, each call overwrites the stored
            // field, null included, so only the last call counts. After load, null or dye-less
            // settings leave the chart's filter unchanged.
            var chartUserSettings = viewUserSettings as LcChartUserSettings;
            if (loaded)
            {
                if ((chartUserSettings != null) && (chartUserSettings.SelectedDyes != null))
                {
                    chartControl.Chart.ActiveFilterValues = chartUserSettings.SelectedDyes;
                }
            }
            else
            {
                settings = chartUserSettings;
            }
        }
        #endregion

        #region Presenter

        /// <summary>
        /// The <see cref="MeltingPeaksPresenter"/> instance to be associated with this view.
        /// </summary>
        [CreateNew]
        public MeltingPeaksPresenter Presenter
        {
            get { return _presenter; }
            set
            {
                // Assigning null is ignored and the current presenter is kept. A non-null
                // presenter gets this control as its view.
                if (value != null)
                {
                    _presenter = value;
                    _presenter.View = this;
                }
            }
        }

        #endregion

        #region Disposable

        /// <summary>
        /// The presenter and components are disposed only when disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_presenter != null)
                {
                    _presenter.Dispose();
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component initialization

        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(MeltingPeaks));
            SuspendLayout();
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Name = "MeltingPeaks";
            ResumeLayout(false);
        }

        #endregion
    }
}
