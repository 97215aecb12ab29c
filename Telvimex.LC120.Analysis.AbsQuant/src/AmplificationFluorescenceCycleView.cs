/*
 * A user control that shows amplification fluorescence against cycle in a threshold chart and
 * writes thresholds picked on that chart back into the gene settings of the analysis model. The
 * constructor builds and docks the chart and subscribes to its threshold event. On load, the
 * presenter pushes the model and per-dye thresholds in through SetDataSource, and then any dye
 * filter saved earlier is applied. Dye selections that arrive before load are held in a field
 * until OnLoad and are applied at once after it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraEditors;
using Microsoft.Practices.CompositeUI.SmartParts;
using Telvimex.LC120.Analysis.AbsQuant.DataModel;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel;
using Telvimex.LC120.Infrastructure.Common.Controls.Charts;
using Telvimex.LC120.Infrastructure.Common.Controls.Charts.ThresholdAnalysisChart;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

namespace Telvimex.LC120.Analysis.AbsQuant
{
    [SmartPart]
    public partial class AmplificationFluorescenceCycleView : XtraUserControl, IAmplificationFluorescenceCycleView, IUserSettingsSupport
    {
        #region Private Member Variables

        private ThresholdAnalysisChartControl<AbsQuantDataSource, AbsQuantGeneSettings> chartControl;
        private AbsQuantDataModel dataModel;
        /// <summary>
        /// Set at the end of OnLoad; InitializeFromUserSettings reads it to choose between applying
        /// a dye selection now and storing it for OnLoad.
        /// </summary>
        private bool loaded;
        /// <summary>
        /// Holds user settings received before load; OnLoad reads it once.
        /// </summary>
        private LcChartUserSettings settings;
        private AmplificationFluorescenceCycleViewPresenter _presenter;

        #endregion Private Member Variables

        #region Conructor

        public AmplificationFluorescenceCycleView()
        {
            this.InitializeComponent();
            this.chartControl = new ThresholdAnalysisChartControl<AbsQuantDataSource, AbsQuantGeneSettings>(new ThresholdChart());
            // Chart parameters customization.
            this.chartControl.Chart.AxisX.Title.Text = AmplificationFluorescenceCycleResource.XAxisTitle;
            this.chartControl.Chart.AxisY.Title.Text = AmplificationFluorescenceCycleResource.YAxisTitle;
            this.chartControl.Dock = System.Windows.Forms.DockStyle.Fill;
            // Threshold edits on the chart reach the model only through this handler.
            this.chartControl.ThresholdSet += new EventHandler<ThresholdAnalysisChartControl<AbsQuantDataSource, AbsQuantGeneSettings>.ThresholdEventArgs>(this.Chart_ThresholdSet);
            this.Controls.Add(this.chartControl);
            this.Disposed += new EventHandler(this.AmplificationFluorescenceCycleView_Disposed);
        }
        #endregion Conructor

        #region Public Properties

        public AnalyticalViewsControllerBase AnalyticalViewsControllerBase
        {
            get { return this.chartControl.AnalyticalViewsControllerBase; }
            set { this.chartControl.AnalyticalViewsControllerBase = value; }
        }

        #endregion Public Properties

        #region IAmplificationFluorescenceCycleView Members

        /// <summary>
        /// Sets the chart source.
        /// </summary>
        /// <param name="absQuantDataModel">DataModel used to populate data source.</param>
        /// <param name="dyeThresholds">Thresholds per dye.</param>
        public void SetDataSource(Telvimex.LC120.Analysis.AbsQuant.DataModel.AbsQuantDataModel absQuantDataModel, Dictionary<string, double> dyeThresholds)
        {
            if (absQuantDataModel == null)
            {
                throw new ArgumentNullException("absQuantDataModel");
            }
            if (dyeThresholds == null)
            {
                throw new ArgumentNullException("dyeThresholds");
            }
            // Kept so the threshold handler can update the model's gene settings later.
            this.dataModel = absQuantDataModel;
            this.chartControl.Chart.DyeOrderDefinition = this.dataModel.DyeOrderDefinition;
            this.chartControl.SetData(
                this.dataModel.DataSource,
                new BasicAnalysisSeriesDataCreator<AbsQuantDataSource>(AnalysisChartLinesType.Normal),
                this.dataModel.GeneSettings);
            // Runs after SetData so the chart already has its series when the per-dye thresholds
            // are passed in, with 0d as the first argument.
            this.chartControl.Initialize(0d, dyeThresholds);
        }

        #endregion IAmplificationFluorescenceCycleView Members

        #region Overrides of UserControl

        protected override void OnLoad(EventArgs e)
        {
            // The presenter fetches the model here and calls SetDataSource, so the chart has data
            // before the saved dye filter below is applied.
            _presenter.OnViewReady();
            base.OnLoad(e);
            if (this.settings != null && this.settings.SelectedDyes != null)
            {
                this.chartControl.Chart.ActiveFilterValues = this.settings.SelectedDyes;
            }
            this.loaded = true;
        }

        #endregion Overrides of UserControl

        #region Event Handlers

        /// <summary>
        /// Drops the model reference once the control is disposed.
        /// </summary>
        private void AmplificationFluorescenceCycleView_Disposed(object sender, EventArgs e)
        {
            if (this.dataModel != null)
            {
                this.dataModel = null;
            }
        }

        private void Chart_ThresholdSet(object sender, ThresholdAnalysisChartControl<AbsQuantDataSource, AbsQuantGeneSettings>.ThresholdEventArgs e)
        {
            // List-changed events are turned off while several genes may be updated, so listeners
            // get the single GeneSettings notification at the end instead of one event per item.
            this.dataModel.Settings.GeneSettings.RaiseListChangedEvents = false;
            // A null gene name applies the threshold to every gene; for example, a threshold of
            // 0.2 sets EPFMin to 0.2 on each entry.
            if (e.GeneName == null)
            {
                foreach (AbsQuantGeneSettings geneSettings in this.dataModel.Settings.GeneSettings)
                {
                    geneSettings.EPFMin = e.Threshold;
                }
            }
            else
            {
                AbsQuantGeneSettings geneSettings = this.dataModel.GeneSettings.FirstOrDefault(g => g.GeneName == e.GeneName);
                // If no gene matches the name, nothing is changed, but the settings-changed
                // notification is still raised.
                if (geneSettings != null)
                {
                    geneSettings.EPFMin = e.Threshold;
                }
            }
            // Events are turned back on before the notification so that listeners see a list that
            // raises events again.
            this.dataModel.Settings.GeneSettings.RaiseListChangedEvents = true;
            this.dataModel.Settings.NotifySettingsChanged(
                new AnalysisSettings<AbsQuantGeneSettings, AbsQuantSampleSettings>.SettingsChangedEventArgs(AnalysisSettingsChangeType.GeneSettings));
        }

        #endregion Event Handlers

        #region IUserSettingsSupport Members

        /// <summary>
        /// Saves the chart's active dye filter; a null filter gives settings whose SelectedDyes is
        /// left unset.
        /// </summary>
        public ViewUserSettingsBase GetUserSettings()
        {
            IEnumerable<string> activeFilterValues = this.chartControl.Chart.ActiveFilterValues;
            LcChartUserSettings userSettings = new LcChartUserSettings();
            if (activeFilterValues != null)
            {
                // ToArray makes a separate array, so later filter changes do not alter the saved
                // settings.
                userSettings.SelectedDyes = activeFilterValues.ToArray();
            }
            return userSettings;
        }

        public void InitializeFromUserSettings(ViewUserSettingsBase viewUserSettings)
        {
            // Before load the settings are only stored. A value that is not LcChartUserSettings is
            // ignored after load, but before load it sets the stored settings to null.
            if (this.loaded)
            {
                LcChartUserSettings chartUserSettings = viewUserSettings as LcChartUserSettings;
                if (chartUserSettings != null && chartUserSettings.SelectedDyes != null)
                {
                    this.chartControl.Chart.ActiveFilterValues = chartUserSettings.SelectedDyes;
                }
            }
            else
            {
                this.settings = viewUserSettings as LcChartUserSettings;
            }
        }

        #endregion IUserSettingsSupport Members

        #region CSmartPartInfo Members

        /// <summary>
        /// ObjectBuilder creates a new presenter and injects it here; the setter links the
        /// presenter's View back to this control.
        /// </summary>
        [Microsoft.Practices.ObjectBuilder.CreateNew()]
        public AmplificationFluorescenceCycleViewPresenter Presenter
        {
            get { return _presenter; }
            set
            {
                if (value != null)
                {
                    _presenter = value;
                }
                _presenter.View = this;
            }
        }


        #endregion CSmartPartInfo Members
    }
}
