/*
 * Shows the calibrator first-derivative melting curve in a chart where the user may mark a single
 * area, and keeps that area and the dye filter in step with the analysis. The constructor builds
 * and titles the chart. OnLoad then has the presenter push the data model in through SetData and
 * SetPeakArea and subscribe to PeakAreasChanged, which hands its handlers straight to the chart's
 * own MarkedAreasChanged event. The dye filter is saved through GetUserSettings and restored
 * through InitializeFromUserSettings. The loaded flag decides whether incoming settings are
 * applied at once or held until OnLoad.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ChartFX.WinForms.Customization;
using Microsoft.Practices.ObjectBuilder;
using Telvimex.LC120.Analysis.TmCalling.DataModel;
using Telvimex.LC120.Analysis.TmCalling.Views.CalibratorPeaksView;
using Telvimex.LC120.Infrastructure.Common.Controls.Charts;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;
using Telvimex.LC120.Infrastructure.Common.Utils;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.ControlKit;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace Telvimex.LC120.Analysis.TmCalling
{
    [SmartPart]
    public class CalibratorPeaksView : UserControl, ICalibratorPeaksView, IUserSettingsSupport
    {
        #region Fields


        /// <summary>
        ///   Chart control
        /// </summary>
        private BasicAnalysisChartControl<TmCallingDataSource, LcChart> chartControl;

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
        public CalibratorPeaksView()
        {
            InitializeComponent();
            chartControl = new BasicAnalysisChartControl<TmCallingDataSource, LcChart>(new LcChart()) { Dock = DockStyle.Fill };
            // A limit of one marked area matches the presenter, which stores only the first marked
            // area in the model.
            chartControl.Chart.MarkingAreaCountLimit = 1;
            chartControl.Chart.EnableAreaMarking = true;
            chartControl.Chart.AxisX.Title.Text = CalibratorPeaksResource.XAxisTitle;
            chartControl.Chart.AxisY.Title.Text = CalibratorPeaksResource.YAxisTitle;
            chartControl.Chart.UseCustomTooltips = true;
            chartControl.Chart.AreaMarksCustomTooltipFormat = "CTM";
            Controls.Add(chartControl);
        }

        #endregion

        #region Events

        protected override void OnLoad(EventArgs e)
        {
            // The presenter runs before base.OnLoad, so the data and any stored peak area are in
            // the chart before Load event handlers run and before the saved dye filter below is
            // applied.
            Presenter.OnViewReady();
            base.OnLoad(e);
            // Settings stored by InitializeFromUserSettings before loading are applied here; a
            // null settings object or a null dye list leaves the chart's current filter as it is.
            if (settings != null && settings.SelectedDyes != null)
            {
                chartControl.Chart.ActiveFilterValues = settings.SelectedDyes;
            }

            this.loaded = true;
        }

        /// <summary>
        /// No wrapper event is kept: adding or removing a handler goes directly to the chart, so
        /// handlers receive the chart's own event arguments.
        /// </summary>
        public event EventHandler<MarkedAreasChangedEventArgs> PeakAreasChanged
        {
            add
            {
                chartControl.Chart.MarkedAreasChanged += value;
            }

            remove
            {
                chartControl.Chart.MarkedAreasChanged -= value;
            }
        }

        #endregion

        #region Properties

        [CreateNew]
        public CalibratorPeaksViewPresenter Presenter
        {
            get
            {
                return this._presenter;
            }

            set
            {
                // Also sets the presenter's View, so the presenter must be assigned before OnLoad
                // calls Presenter.OnViewReady.
                this._presenter = value;
                this._presenter.View = this;
            }
        }
        CalibratorPeaksViewPresenter _presenter;

        public AnalyticalViewsControllerBase AnalyticalViewsControllerBase
        {
            get
            {
                return this.chartControl.AnalyticalViewsControllerBase;
            }
            set
            {
                this.chartControl.AnalyticalViewsControllerBase = value;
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

            // Dye order is set even without a data source; a null DataSource leaves the previous
            // series in place and only updates the dye order.
            chartControl.Chart.DyeOrderDefinition = dataModel.DyeOrderDefinition;

            if (dataModel.DataSource != null)
            {
                // MeltingPointsToLeaveOutCount goes to CalibratorSeriesDataCreator, which filters
                // the displayed points with it and keeps the raw points unfiltered.
                this.chartControl.SetData(dataModel.DataSource, new CalibratorSeriesDataCreator(dataModel.MeltingPointsToLeaveOutCount));
            }
        }

        public void SetPeakArea(MarkArea area)
        {
            // Existing marks are removed first, so a null area simply clears the marking.
            chartControl.Chart.ClearMarkedAreas();

            if (area != null)
            {
                // The second argument is the same flag that MeltingPeaksView.SetPeakAreas forwards
                // as raiseMarkAreaChangedEvent; here it is always false.
                chartControl.Chart.MarkArea(area, false);
            }

            chartControl.Chart.AdaptChartScale();
            chartControl.Refresh();
        }

        public ViewUserSettingsBase GetUserSettings()
        {
            var filterValues = chartControl.Chart.ActiveFilterValues;
            var userSettings = new LcChartUserSettings();
            if (filterValues != null)
            {
                // ToArray takes a snapshot, so later filter changes on the chart do not alter the
                // returned settings; with no active filter, SelectedDyes keeps its initial value.
                userSettings.SelectedDyes = filterValues.ToArray();
            }

            return userSettings;
        }

        public void InitializeFromUserSettings(ViewUserSettingsBase viewUserSettings)
        {
            if (loaded)
            {
                // Once loaded, anything that is not LcChartUserSettings, or that has no dye list,
                // is ignored.
                if (viewUserSettings is LcChartUserSettings &&
                    (viewUserSettings as LcChartUserSettings).SelectedDyes != null)
                {
                    chartControl.Chart.ActiveFilterValues = (viewUserSettings as LcChartUserSettings).SelectedDyes;
                }
            }
            else
            {
                // Before loading, settings are only stored; a settings object of another type is
                // stored as null, and OnLoad then skips it.
                settings = viewUserSettings as LcChartUserSettings;
            }
        }
        #endregion

        #region IDisposable Implementation

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The presenter is disposed together with the view; the chart control sits in
                // Controls and is disposed by the base class.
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
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion
    }
}
