/*
 * Shows amplification curves of the Tm calling data in a chart that fills the control. The
 * constructor wraps a new LcChart in a BasicAnalysisChartControl, docks it and sets the axis
 * titles. On load, the presenter pushes data back through SetDataSource, and then any dye filter
 * that arrived before load is applied. User settings carry the chart's active dye filter: they are
 * applied at once after load, or kept until OnLoad before it. CreateChartBitmap widens the bottom
 * plot margin only while it renders and then restores it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Telvimex.LC120.Analysis.TmCalling.DataModel;
using Telvimex.LC120.Analysis.TmCalling.Views.AmplificationFluorescenceCycleView;
using Telvimex.LC120.Infrastructure.Common.Controls.Charts;
using Telvimex.LC120.Infrastructure.Common.Controls.HeatMap;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;
using Telvimex.LC120.Infrastructure.Common.DataModel;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;

namespace Telvimex.LC120.Analysis.TmCalling
{
    [SmartPart]
    public class AmplificationFluorescenceCycleView : XtraUserControl, IAmplificationFluorescenceCycleView, IUserSettingsSupport
    {
        #region Fields
        /// <summary>
        /// Bottom plot-area margin used only while CreateChartBitmap renders; the chart's own
        /// margin is put back afterwards.
        /// </summary>
        private const int BitmapExportBottomMargin = 65;
        private BasicAnalysisChartControl<TmCallingDataSource, Telvimex.LC120.ControlKit.LcChart> chartControl;
        /// <summary>
        /// Set at the end of OnLoad; InitializeFromUserSettings uses it to choose between applying
        /// settings now and parking them in settings.
        /// </summary>
        private bool loaded = false;
        /// <summary>
        /// Settings received before load, consumed by OnLoad.
        /// </summary>
        private LcChartUserSettings settings;

        /// <summary>
        /// Assigned through the Presenter property, whose setter also points the presenter back at
        /// this view.
        /// </summary>
        private AmplificationFluorescenceCycleViewPresenter _presenter;
        #endregion

        public AmplificationFluorescenceCycleView()
        {
            // Creates the components container that Dispose releases.
            InitializeComponent();

            this.chartControl = new BasicAnalysisChartControl<TmCallingDataSource, Telvimex.LC120.ControlKit.LcChart>(new Telvimex.LC120.ControlKit.LcChart());
            this.chartControl.Dock = DockStyle.Fill;

            this.chartControl.Chart.AxisX.Title.Text = AmplificationFluorescenceCycleResource.XAxisTitle;
            this.chartControl.Chart.AxisY.Title.Text = AmplificationFluorescenceCycleResource.YAxisTitle;

            this.Controls.Add(chartControl);
        }

        #region Methods 
        protected override void OnLoad(EventArgs e)
        {
            // The presenter must already be injected; OnViewReady calls SetDataSource before
            // base.OnLoad raises Load, so the chart has data when Load handlers run.
            _presenter.OnViewReady();
            base.OnLoad(e);

            // A null SelectedDyes leaves the chart's current filter untouched.
            if (this.settings != null && this.settings.SelectedDyes != null)
            {
                this.chartControl.Chart.ActiveFilterValues = settings.SelectedDyes;
            }

            // From here on, InitializeFromUserSettings writes the filter straight to the chart.
            this.loaded = true;
        }
        #endregion

        public AnalyticalViewsControllerBase AnalyticalViewsControllerBase
        {
            get { return this.chartControl.AnalyticalViewsControllerBase; }
            set { this.chartControl.AnalyticalViewsControllerBase = value; }
        }

        #region Properties 
        [DefaultValue(false)]
        public bool LegendVisible
        {
            get { return this.chartControl.Chart.IsLegendVisible; }
            set { this.chartControl.Chart.IsLegendVisible = value; }
        }

        #endregion

        /// <summary>
        /// Sets the data to the chart control.
        /// </summary>
        /// <param name="data">Amplification fluorescence cycle data.</param>
        public void SetDataSource(BindingList<TmCallingDataSource> data, IEnumerable<string> dyeOrderDefinition)
        {
            // Set before the null check, so the dye order changes even when no data is given.
            this.chartControl.Chart.DyeOrderDefinition = dyeOrderDefinition;

            if (data != null)
            {
                // The creator is built for amplification lines, so each TmCallingDataSource row is
                // drawn as its amplification series.
                this.chartControl.SetData(data, new BasicAnalysisSeriesDataCreator<TmCallingDataSource>(AnalysisChartLinesType.Amplification));
            }
        }

        public Bitmap CreateChartBitmap()
        {
            // Saved first so the finally block restores it even if ChartToBitmap throws.
            int originalBottomValue = this.chartControl.Chart.PlotAreaMargin.Bottom;

            try
            {
                this.chartControl.Chart.PlotAreaMargin.Bottom = BitmapExportBottomMargin;
                return this.chartControl.Chart.ChartToBitmap();
            }
            finally
            {
                this.chartControl.Chart.PlotAreaMargin.Bottom = originalBottomValue;
            }
        }

        #region IUserSettingsSupport Members

        public ViewUserSettingsBase GetUserSettings()
        {
            // A null filter yields settings whose SelectedDyes stays unset.
            IEnumerable<string> enabledTraces = this.chartControl.Chart.ActiveFilterValues;
            LcChartUserSettings settings = new LcChartUserSettings();

            if (enabledTraces != null)
            {
                // ToArray takes a copy, so later filter changes do not alter the returned
                // settings.
                settings.SelectedDyes = enabledTraces.ToArray();
            }

            return settings;
        }

        public void InitializeFromUserSettings(ViewUserSettingsBase viewUserSettings)
        {
            // Input that is not LcChartUserSettings becomes null before load (via as) and is
            // ignored after load.
            if (this.loaded)
            {
                if (viewUserSettings is LcChartUserSettings && (viewUserSettings as LcChartUserSettings).SelectedDyes != null)
                {
                    this.chartControl.Chart.ActiveFilterValues = (viewUserSettings as LcChartUserSettings).SelectedDyes;
                }
            }
            else
            {
                this.settings = viewUserSettings as LcChartUserSettings;
            }
        }

        #endregion IUserSettingsSupport Members

        #region IDisposable Members

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Null when the view was never given a presenter.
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

        private System.ComponentModel.IContainer components;
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        /// <summary>
        /// CreateNew makes ObjectBuilder inject a fresh presenter when the WorkItem builds the
        /// view; the setter links the presenter's View back here.
        /// </summary>
        [CreateNew]
        public AmplificationFluorescenceCycleViewPresenter Presenter
        {
            get { return _presenter; }
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }
    }
}
