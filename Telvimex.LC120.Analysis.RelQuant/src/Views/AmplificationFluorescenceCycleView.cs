/*
 * Hosts a threshold analysis chart of amplification curves and keeps the data model in step with
 * thresholds the user sets on it. On load the view first calls its presenter, which supplies the
 * data model through SetDataSource and then the dye thresholds through InitializeDyeThresholds. A
 * threshold change raised by the chart is written into the EPFMin of one or all gene settings and
 * announced as a single settings change. Saved user settings, the selected dyes, are held until
 * loading finishes and applied at the end of OnLoad. Bitmap export temporarily widens the chart's
 * bottom margin.
 */
namespace Telvimex.LC120.Analysis.RelQuant.Views
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    using ChartFX.WinForms;

    using DevExpress.XtraEditors;

    using Microsoft.Practices.CompositeUI.SmartParts;
    using Microsoft.Practices.ObjectBuilder;

    using Telvimex.LC120.Analysis.RelQuant.DataModel;
    using Telvimex.LC120.ControlKit;
    using Telvimex.LC120.Infrastructure.Common.AnalysisModel;
    using Telvimex.LC120.Infrastructure.Common.Controls.Charts;
    using Telvimex.LC120.Infrastructure.Common.Controls.Charts.ThresholdAnalysisChart;
    using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;
    using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

    [SmartPart]
    public class AmplificationFluorescenceCycleView : XtraUserControl, IAmplificationFluorescenceCycleView, IUserSettingsSupport
    {
        /// <summary>
        /// Amount (in pixel) added to the bottom of screen shot during export.
        /// </summary>
        private const int BitmapExportBottomMargin = 65;
        /// <summary>
        /// Created once in the constructor; the controller, legend and dye filter properties all
        /// read and write through it.
        /// </summary>
        private readonly ThresholdAnalysisChartControl<RelQuantDataSource, RelQuantGeneSettings> chartControl;

        /// <summary>
        /// Set by SetDataSource; the threshold handler reads it and relies on SetDataSource having
        /// run first.
        /// </summary>
        private RelQuantDataModel dataModel;

        private AmplificationFluorescenceCycleViewPresenter _presenter;

        // variables are used to apply user settings after the chart loading
        private bool loaded;
        /// <summary>
        /// Holds null when the settings passed before loading are not LcChartUserSettings, because
        /// of the as cast.
        /// </summary>
        private LcChartUserSettings settings;

        private IContainer components;

        /// <summary>
        /// Forwarded to the chart control; ViewFactory sets it through the presenter right after
        /// creating the view.
        /// </summary>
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

        [DefaultValue(false)]
        public bool LegendVisible
        {
            get
            {
                return this.chartControl.Chart.IsLegendVisible;
            }

            set
            {
                this.chartControl.Chart.IsLegendVisible = value;
            }
        }

        public AmplificationFluorescenceCycleView()
        {
            this.InitializeComponent();

            this.chartControl = new ThresholdAnalysisChartControl<RelQuantDataSource, RelQuantGeneSettings>(new ThresholdChart());
            this.chartControl.Chart.AxisX.Title.Text = AmplificationFluorescenceCycleResource.XAxisTitle;
            this.chartControl.Chart.AxisY.Title.Text = AmplificationFluorescenceCycleResource.YAxisTitle;
            this.chartControl.Dock = DockStyle.Fill;
            // Routes threshold edits made on the chart to Chart_ThresholdSet, which stores them in
            // the data model.
            this.chartControl.ThresholdSet += this.Chart_ThresholdSet;
            this.Controls.Add(this.chartControl);
        }

        /// <summary>
        /// Keeps the model for later threshold edits, then sets dye order and chart data from it. A
        /// null model throws before anything changes.
        /// </summary>
        public void SetDataSource(RelQuantDataModel newDataModel)
        {
            if (newDataModel == null)
            {
                throw new ArgumentNullException("newDataModel");
            }

            this.dataModel = newDataModel;

            // important: this must be done BEFORE the assignment of the data source;
            // Otherwise the consistency check and order of data series in the chart
            // is not correct.
            this.chartControl.Chart.DyeOrderDefinition = this.dataModel.DyeOrderDefinition;  

            this.chartControl.SetData(
                this.dataModel.DataSource,
                new BasicAnalysisSeriesDataCreator<RelQuantDataSource>(), this.dataModel.GeneSettings);
        }      

        /// <summary>
        /// Called by the presenter after SetDataSource; a null dictionary throws without touching
        /// the chart.
        /// </summary>
        public void InitializeDyeThresholds(Dictionary<string, double> dyeThresholds)
        {
            if (dyeThresholds == null)
            {
                throw new ArgumentNullException("dyeThresholds");
            }

            this.chartControl.Initialize(0.0, dyeThresholds);
        }

        /// <summary>
        /// Renders with a 65 pixel bottom margin and restores the previous margin in finally, even
        /// if rendering throws. For example, a margin of 20 becomes 65 for the bitmap and is 20
        /// again afterwards.
        /// </summary>
        public Bitmap CreateChartBitmap()
        {
            int oldBottom = this.chartControl.Chart.PlotAreaMargin.Bottom;
            try
            {
                // add margin for screenshot output
                this.chartControl.Chart.PlotAreaMargin.Bottom = BitmapExportBottomMargin;

                return this.chartControl.Chart.ChartToBitmap();
            }
            finally
            {
                this.chartControl.Chart.PlotAreaMargin.Bottom = oldBottom;
            }           
        }

        protected override void OnLoad(EventArgs e)
        {
            // The presenter runs first, so data and thresholds are in the chart before base.OnLoad
            // raises the Load event and before buffered dye selections are applied.
            this._presenter.OnViewReady();

            base.OnLoad(e);

            // apply user settings (we can't do it earlier because we have to wait 
            // for view to be created and loaded).
            if (this.settings != null && this.settings.SelectedDyes != null)
            {
                this.chartControl.Chart.ActiveFilterValues = this.settings.SelectedDyes;
            }

            // From here on InitializeFromUserSettings applies settings to the chart at once
            // instead of buffering them.
            this.loaded = true;
        }

        private void Chart_ThresholdSet(object sender, ThresholdAnalysisChartControl<RelQuantDataSource, RelQuantGeneSettings>.ThresholdEventArgs e)
        {
            // List change events are switched off while looping, so editing many genes does not
            // raise one notification each; a single NotifySettingsChanged follows instead.
            this.dataModel.Settings.GeneSettings.RaiseListChangedEvents = false;

            // a null value in threshold argument indicates the need to set the 
            // threshold for all genes. Otherwise set threshold only for gene
            // given in event argument GeneName.
            if (e.GeneName == null)
            {
                foreach (var geneSettings in this.dataModel.Settings.GeneSettings)
                {
                    geneSettings.EPFMin = e.Threshold;
                }               
            }
            else
            {
                // A gene name that is not found leaves every gene unchanged, yet the change
                // notification below is still sent.
                var geneSettings = this.dataModel.GeneSettings.FirstOrDefault(g => g.GeneName == e.GeneName);
                if (geneSettings != null)
                {
                    geneSettings.EPFMin = e.Threshold;
                }
            }

            this.dataModel.Settings.GeneSettings.RaiseListChangedEvents = true;
            
            this.dataModel.Settings.NotifySettingsChanged(new RelQuantSettings.SettingsChangedEventArgs(AnalysisSettingsChangeType.AnalysisStyleChanged));
        }

        /// <summary>
        /// Captures the chart's active dye filter as an array; when no filter is active,
        /// SelectedDyes keeps whatever the new settings object holds.
        /// </summary>
        public ViewUserSettingsBase GetUserSettings()
        {
            var activeDyeValues = this.chartControl.Chart.ActiveFilterValues;

            var viewSettings = new LcChartUserSettings();

            if (activeDyeValues != null)
            {
                viewSettings.SelectedDyes = activeDyeValues.ToArray();
            }

            return viewSettings;
        }

        /// <summary>
        /// Before OnLoad the settings are only stored. After it they are applied directly, and
        /// anything other than LcChartUserSettings with selected dyes is ignored.
        /// </summary>
        public void InitializeFromUserSettings(ViewUserSettingsBase viewUserSettings)
        {
            if (!this.loaded)
            {
                this.settings = viewUserSettings as LcChartUserSettings;
            }
            else
            {
                if (viewUserSettings is LcChartUserSettings && (viewUserSettings as LcChartUserSettings).SelectedDyes != null)
                {
                    this.chartControl.Chart.ActiveFilterValues = (viewUserSettings as LcChartUserSettings).SelectedDyes;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this._presenter != null)
                {
                    this._presenter.Dispose();
                }
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(AmplificationFluorescenceCycleView));
            this.SuspendLayout();
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "AmplificationFluorescenceCycleView";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// [CreateNew] lets the work item's builder inject a new presenter; the setter links that
        /// presenter back to this view.
        /// </summary>
        [CreateNew]
        public AmplificationFluorescenceCycleViewPresenter Presenter
        {
            get
            {
                return this._presenter;
            }
            set
            {
                if (value != null)
                {
                    this._presenter = value;
                }

                this._presenter.View = this;
            }
        }
    }
}
