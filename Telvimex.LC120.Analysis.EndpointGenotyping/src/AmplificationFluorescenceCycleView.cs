namespace Telvimex.LC120.Analysis.EndpointGenotyping
{
    using System;
    using System.ComponentModel;
    using System.Linq;

    using Microsoft.Practices.CompositeUI.SmartParts;
    using Microsoft.Practices.ObjectBuilder;

    using Telvimex.LC120.Analysis.EndpointGenotyping.Views.AmpFluorescCycleView;
    using Telvimex.LC120.Infrastructure.Common.Controls.Charts;
    using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;
    using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

    /// <summary>
    /// The Amplification Fluorescence Cycle View.
    /// </summary>
    [SmartPart]
    public class AmplificationFluorescenceCycleView : DevExpress.XtraEditors.XtraUserControl, IAmplificationFluorescenceCycleView, IUserSettingsSupport
    {
        private bool loaded;

        private LcChartUserSettings settings;

        private BasicAnalysisChartControl<EndpointGenotypingDataSource, ControlKit.LcChart> chartControl;

        private AmplificationFluorescenceCycleViewPresenter _presenter;

        private IContainer components;

        /// <summary>
        /// Initializes a new instance of the <see cref="AmplificationFluorescenceCycleView"/> class.
        /// </summary>
        public AmplificationFluorescenceCycleView()
        {
            this.InitializeComponent();
            // The chart is built in code after InitializeComponent, and it is added to Controls
            // last so its Fill docking covers the whole view.
            this.chartControl = new BasicAnalysisChartControl<EndpointGenotypingDataSource, ControlKit.LcChart>(new ControlKit.LcChart());
            this.chartControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartControl.Chart.AxisX.Title.Text = AmpFluorescCycleResource.XAxisTitle;
            this.chartControl.Chart.AxisY.Title.Text = AmpFluorescCycleResource.YAxisTitle;

            this.Controls.Add(this.chartControl);
        }

        /// <summary>
        /// Gets or sets the presenter of this view.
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
                this._presenter = value;
                // Setting the presenter links it back to this view. The injector calls this setter
                // through the CreateNew attribute, so the presenter is in place before OnLoad uses
                // it.
                this._presenter.View = this;
            }
        }

        /// <summary>
        /// Gets or sets the analytical views controller base.
        /// </summary>
        public AnalyticalViewsControllerBase AnalyticalViewsControllerBase 
        {
            get
            {
                // The controller is stored only on the chart control, and this view keeps no copy
                // of its own.
                return this.chartControl.AnalyticalViewsControllerBase;
            }
            
            set
            {
                this.chartControl.AnalyticalViewsControllerBase = value;
            }
        }

        /// <summary>
        /// Sets the data source.
        /// </summary>
        /// <param name="data">
        /// The data.
        /// </param>
        /// <param name="dyeOrderDefinition">
        /// The dye Order Definition.
        /// </param>
        public void SetDataSource(BindingList<EndpointGenotypingDataSource> data, System.Collections.Generic.IEnumerable<string> dyeOrderDefinition)
        {
            // The dye order is set even when data is null, so the chart's dye order can change
            // without any data.
            this.chartControl.Chart.DyeOrderDefinition = dyeOrderDefinition;

            if (data != null)
            {
                // The chart draws baseline curves from the given list.
                this.chartControl.SetData(data, new BasicAnalysisSeriesDataCreator<EndpointGenotypingDataSource>(AnalysisChartLinesType.Baseline));
            }
        }

        /// <summary>
        /// Gets the user settings.
        /// </summary>
        /// <returns>Returns the user setting as Dictionary of ViewUserSettingsID and a value.</returns>
        public ViewUserSettingsBase GetUserSettings()
        {
            var selectedDyes = this.chartControl.Chart.ActiveFilterValues;
            var lcChartUserSettings = new LcChartUserSettings();

            // With no active filter, SelectedDyes stays unset, and restoring those settings leaves
            // the chart's current filter alone.
            if (selectedDyes != null)
            {
                lcChartUserSettings.SelectedDyes = selectedDyes.ToArray();
            }

            return lcChartUserSettings;
        }
        
        /// <summary>
        /// Initializes the user settings onto control.
        /// </summary>
        /// <param name="viewUserSettings">The user settings for the control.</param>
        public void InitializeFromUserSettings(ViewUserSettingsBase viewUserSettings)
        {
            // Before load, the filter cannot be applied yet, because OnLoad's data binding comes
            // first. So the settings are stored and applied in OnLoad.
            if (this.loaded)
            {
                if (viewUserSettings is LcChartUserSettings && (viewUserSettings as LcChartUserSettings).SelectedDyes != null)
                {
                    this.chartControl.Chart.ActiveFilterValues = (viewUserSettings as LcChartUserSettings).SelectedDyes;
                }
            }
            else
            {
                // Settings of any other type become null here and are ignored on load.
                this.settings = viewUserSettings as LcChartUserSettings;
            }
        }

        /// <summary>
        /// Handles the Load event. This includes in invoking the Presenter's OnViewReady method.
        /// </summary>
        /// <param name="e">Arguments associated with the event.</param>
        protected override void OnLoad(EventArgs e)
        {
            // The presenter loads the data before base.OnLoad and before the stored dye filter is
            // applied, so the filter acts on the loaded series.
            this._presenter.OnViewReady();
            base.OnLoad(e);

            if (this.settings != null && this.settings.SelectedDyes != null)
            {
                this.chartControl.Chart.ActiveFilterValues = this.settings.SelectedDyes;
            }

            // From here on, InitializeFromUserSettings applies settings to the chart right away.
            this.loaded = true;
        }

        /// <summary>
        /// Releases all resources used by the System.ComponentModel.Component.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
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
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
    }
}
