/*
 * Shows melting peak curves in a chart where the user may mark up to five areas, and republishes
 * each change of marks as PeakAreasChanged with PeakAreasChangedEventArgs. The constructor builds
 * the chart and subscribes to its MarkedAreasChanged. OnLoad asks the presenter to load data, then
 * applies any dye filter stored by InitializeFromUserSettings before loading. SetData draws spline
 * series and raises the Y maximum, or clears the chart when there is no data source. SetPeakAreas
 * replaces every mark and lets the caller choose the flag passed to the chart for each area.
 * CreateChartBitmap exports with a temporary bottom margin.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ChartFX.WinForms;
using ChartFX.WinForms.Customization;
using Microsoft.Practices.ObjectBuilder;
using Telvimex.LC120.Analysis.TmCalling.DataModel;
using Telvimex.LC120.Analysis.TmCalling.Views.MeltingPeaksView;
using Telvimex.LC120.Infrastructure.Common.Controls.Charts;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Microsoft.Practices.CompositeUI.SmartParts;
using Telvimex.LC120.ControlKit;
using System.Collections.Generic;

namespace Telvimex.LC120.Analysis.TmCalling
{
    /// <summary>
    /// Carries the marked areas from the chart's change event; the sequence is stored as given,
    /// without copying or a null check.
    /// </summary>
    public class PeakAreasChangedEventArgs : EventArgs
    {
        IEnumerable<MarkArea> peakAreas;

        public PeakAreasChangedEventArgs(IEnumerable<MarkArea> areas)
        {
            this.peakAreas = areas;
        }

        public IEnumerable<MarkArea> PeakAreas
        {
            get
            {
                return this.peakAreas;
            }
        }
    }

    [SmartPart]
    public class MeltingPeaksView : UserControl, IMeltingPeaksView, IUserSettingsSupport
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

        public MeltingPeaksView()
        {
            InitializeComponent();
            chartControl = new BasicAnalysisChartControl<TmCallingDataSource, ControlKit.LcChart>(new ControlKit.LcChart()) { Dock = DockStyle.Fill };
            chartControl.Chart.EnableAreaMarking = true;
            chartControl.Chart.AxisX.Title.Text = MeltingPeaksResource.XAxisTitle;
            chartControl.Chart.AxisY.Title.Text = MeltingPeaksResource.YAxisTitle;
            // Up to five areas can be marked at once, against a single area on the calibrator
            // chart.
            chartControl.Chart.MarkingAreaCountLimit = 5;
            chartControl.Chart.UseCustomTooltips = true;
            chartControl.Chart.AreaMarksCustomTooltipFormat = "TM{0}";
            Controls.Add(chartControl);
            // The view listens to the chart itself and re-raises each change as PeakAreasChanged,
            // so subscribers get this view as sender and PeakAreasChangedEventArgs.
            chartControl.Chart.MarkedAreasChanged += MarkedAreasChanged;
        }

        #endregion
      
        #region Events

        protected override void OnLoad(EventArgs e)
        {
            // The presenter runs before base.OnLoad, so data is in the chart before Load handlers
            // run and before the stored dye filter is applied.
            Presenter.OnViewReady();
            base.OnLoad(e);
            if (settings != null && settings.SelectedDyes != null)
            {
                chartControl.Chart.ActiveFilterValues = settings.SelectedDyes;
            }
            // From here on, InitializeFromUserSettings applies settings directly instead of
            // storing them.
            this.loaded = true;
        }

        public event EventHandler<PeakAreasChangedEventArgs> PeakAreasChanged;

        #endregion

        #region Properties

        /// <summary>
        /// creates the new presenter for this view
        /// </summary>
        [CreateNew]
        public MeltingPeaksViewPresenter Presenter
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
        MeltingPeaksViewPresenter _presenter;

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

        /// <summary>
        /// gets/sets the visibility of the chart legend
        /// </summary>
        [DefaultValue(false)]
        public bool LegendVisible
        {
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

            if (dataModel.DataSource != null)
            {
                // The shared creator builds SplineLine series and passes
                // MeltingPointsToLeaveOutCount along with them.
                this.chartControl.SetData(dataModel.DataSource, new BasicAnalysisSeriesDataCreator<TmCallingDataSource>(AnalysisChartLinesType.SplineLine, dataModel.MeltingPointsToLeaveOutCount));
                // raise the Y axis maximum by 10% to show the complete chart
                if (dataModel.DataSource.Any())
                {
                    // For example, an axis maximum of 200 becomes 200 + 200 * 0.1 = 220; the Any
                    // check leaves the axis alone for an empty data source.
                    chartControl.Chart.AxisY.Max = chartControl.Chart.AxisY.Max + chartControl.Chart.AxisY.Max * 0.1;
                }
            }
            else
            {
                // Without a data source, both the series and the dyes are cleared, so curves from
                // an earlier model are not left on screen.
                chartControl.Chart.ClearSeries();
                chartControl.Chart.ClearDyes();
            }
        }

        public void SetPeakAreas(IEnumerable<MarkArea> areas, bool raiseMarkAreaChangedEvent)
        {
            // All existing marks are removed first; a null list, or null entries in it, are
            // skipped, so the chart can end up with fewer marks than were passed.
            chartControl.Chart.ClearMarkedAreas();

            if (areas != null)
            {
                foreach (var area in areas)
                {
                    if (area != null)
                    {
                        // The caller's flag is passed unchanged for each area.
                        chartControl.Chart.MarkArea(area, raiseMarkAreaChangedEvent);
                    }
                }
            }

            // The scale is re-adapted and the control refreshed even when no area was marked.
            chartControl.Chart.AdaptChartScale();
            chartControl.Refresh();
        }

        public Bitmap CreateChartBitmap()
        {
            // The current bottom margin is saved so the finally block restores it whether or not
            // ChartToBitmap throws; only the exported image uses BitmapExportBottomMargin.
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

        private void MarkedAreasChanged(object sender, ControlKit.MarkedAreasChangedEventArgs e)
        {
            // With no subscribers, the chart's change is dropped; otherwise the chart's areas are
            // passed on as the same reference.
            if (this.PeakAreasChanged != null)
            {
                this.PeakAreasChanged(this, new PeakAreasChangedEventArgs(e.MarkedAreas));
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
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "MeltingPeaksView";
            this.Size = new System.Drawing.Size(549, 314);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
