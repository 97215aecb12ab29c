/*
 * Shows amplification curves for a qualitative detection analysis in a threshold chart, and writes
 * thresholds the user sets on the chart back into the analysis gene settings. The constructor
 * builds and docks the chart. On load the injected presenter calls SetDataSource, which binds the
 * data model, dye order, data rows and per-dye thresholds to the chart. Chart threshold edits flow
 * through ChartThresholdSet into the model. Dye filter selections are saved and restored through
 * the user-settings methods, and a restore that arrives before load waits for OnLoad.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Telvimex.LC120.Analysis.QualDetection.DataModel;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel;
using Telvimex.LC120.Infrastructure.Common.Controls.Charts;
using Telvimex.LC120.Infrastructure.Common.Controls.Charts.ThresholdAnalysisChart;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

namespace Telvimex.LC120.Analysis.QualDetection
{
    [SmartPart]
    public partial class AmplificationFluorescenceCycle : UserControl, IAmplificationFluorescenceCycle, IUserSettingsSupport
    {
        private ThresholdAnalysisChartControl<QualDetectionDataSource, QualDetectionGeneSettings> chartControl;
        private QualDetectionDataModel dataModel;
        /// <summary>
        /// Set at the end of OnLoad; until then InitializeFromUserSettings only stores its
        /// settings, because the chart gets its data during OnLoad.
        /// </summary>
        private bool loaded;
        /// <summary>
        /// Settings kept from an InitializeFromUserSettings call made before load, applied once in
        /// OnLoad.
        /// </summary>
        private LcChartUserSettings settings;
        private AmplificationFluorescenceCyclePresenter _presenter;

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

        public AmplificationFluorescenceCycle()
        {
            this.InitializeComponent();
            this.chartControl = new ThresholdAnalysisChartControl<QualDetectionDataSource, QualDetectionGeneSettings>(new ThresholdChart());
            this.chartControl.Chart.AxisX.Title.Text = AmplificationFluorescenceCycleResource.XAxisTitle;
            this.chartControl.Chart.AxisY.Title.Text = AmplificationFluorescenceCycleResource.YAxisTitle;
            this.chartControl.Dock = DockStyle.Fill;
            this.chartControl.ThresholdSet += this.ChartThresholdSet;
            this.Controls.Add(this.chartControl);

            // Unhooks this view from the data model's PropertyChanged event, which SetDataSource
            // subscribes, so the model no longer points to a disposed view.
            this.Disposed += this.AmplificationFluorescenceCycleView_Disposed;
        }

        [CreateNew]
        public AmplificationFluorescenceCyclePresenter Presenter
        {
            get
            {
                return this._presenter;
            }

            // A null value is ignored and any existing presenter is kept; a non-null one is linked
            // back to this view so it can call SetDataSource.
            set
            {
                if (value != null)
                {
                    this._presenter = value;
                    this._presenter.View = this;
                }
            }
        }

        /// <summary>
        /// Called by the presenter from OnLoad, and both arguments are required. The model's rows
        /// go to the chart with AnalysisChartLinesType.None and the model's gene settings, and the
        /// dye-to-threshold map initializes the thresholds.
        /// </summary>
        public void SetDataSource(QualDetectionDataModel qualDetectionDataModel, Dictionary<string, double> dyeThresholds)
        {
            if (qualDetectionDataModel == null)
            {
                throw new ArgumentNullException("qualDetectionDataModel");
            }

            if (dyeThresholds == null)
            {
                throw new ArgumentNullException("dyeThresholds");
            }

            this.dataModel = qualDetectionDataModel;
            this.dataModel.PropertyChanged += this.DataModel_PropertyChanged;
            this.chartControl.Chart.DyeOrderDefinition = this.dataModel.DyeOrderDefinition;
            this.chartControl.SetData(this.dataModel.DataSource, new BasicAnalysisSeriesDataCreator<QualDetectionDataSource>(AnalysisChartLinesType.None), this.dataModel.GeneSettings);
            this.chartControl.Initialize(0d, dyeThresholds);
        }

        /// <summary>
        /// The presenter must run before base.OnLoad so that the chart already has data when Load
        /// handlers fire and when stored dye filters are applied.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            this._presenter.OnViewReady();
            base.OnLoad(e);

            if (this.settings != null && this.settings.SelectedDyes != null)
            {
                this.chartControl.Chart.ActiveFilterValues = this.settings.SelectedDyes;
            }

            this.loaded = true;
        }

        private void AmplificationFluorescenceCycleView_Disposed(object sender, EventArgs e)
        {
            if (this.dataModel != null)
            {
                this.dataModel.PropertyChanged -= this.DataModel_PropertyChanged;
            }
        }

        /// <summary>
        /// A null gene name sets the threshold as EPFMin on every gene; otherwise only the first
        /// gene with that name changes, and an unknown name changes nothing. List-change events are
        /// off during the edits, and one ThresholdsEdited notification follows even when no gene
        /// matched.
        /// </summary>
        private void ChartThresholdSet(object sender, ThresholdAnalysisChartControl<QualDetectionDataSource, QualDetectionGeneSettings>.ThresholdEventArgs e)
        {
            // supress change events api/ui
            this.dataModel.Settings.GeneSettings.RaiseListChangedEvents = false;

            if (e.GeneName == null)
            {
                foreach (var gene in this.dataModel.Settings.GeneSettings)
                {
                    gene.EPFMin = e.Threshold;
                }
            }
            else
            {
                var genesSettings = this.dataModel.Settings.GeneSettings.FirstOrDefault(g => g.GeneName == e.GeneName);
                if (genesSettings != null)
                {
                    genesSettings.EPFMin = e.Threshold;
                }
            }

            // reenable change events api/ui
            this.dataModel.Settings.GeneSettings.RaiseListChangedEvents = true;
            this.dataModel.Settings.NotifySettingsChanged(new AnalysisSettings<QualDetectionGeneSettings, QualDetectionSampleSettings>.SettingsChangedEventArgs(AnalysisSettingsChangeType.ThresholdsEdited));
        }

        private void DataModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "IsInitialized":
                    break;
            }
        }

        /// <summary>
        /// Copies the active dye filter into an array; when the chart has no filter, SelectedDyes
        /// is left unset.
        /// </summary>
        public ViewUserSettingsBase GetUserSettings()
        {
            var activeDyes = this.chartControl.Chart.ActiveFilterValues;
            
            LcChartUserSettings result = new LcChartUserSettings();
            
            if (activeDyes != null)
            {
                result.SelectedDyes = activeDyes.ToArray();
            }

            return result;
        }

        /// <summary>
        /// Before load the settings are only stored, and any type other than LcChartUserSettings is
        /// stored as null; after load the dye selection is applied at once. Either way a null
        /// SelectedDyes leaves the chart filter unchanged.
        /// </summary>
        public void InitializeFromUserSettings(ViewUserSettingsBase viewUserSettings)
        {
            if (this.loaded)
            {
                if ((viewUserSettings as LcChartUserSettings) != null && (viewUserSettings as LcChartUserSettings).SelectedDyes != null)
                {
                    this.chartControl.Chart.ActiveFilterValues = (viewUserSettings as LcChartUserSettings).SelectedDyes;
                }
            }
            else
            {
                this.settings = viewUserSettings as LcChartUserSettings;
            }
        }
    }
}
