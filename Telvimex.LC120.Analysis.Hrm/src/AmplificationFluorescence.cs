/*
 * Hosts an amplification-curve chart for HRM data inside a smart-part user control, and keeps the
 * chart's dye filter across user-settings saves. The constructor builds the chart control and sets
 * its axis captions. On load, the presenter's OnViewReady reads the data model and calls back into
 * SetChartData, which either fills the series through an HrmChartSeriesCreator or clears the
 * chart. Settings that arrive before load are held in a field and applied once the presenter has
 * filled the chart; settings that arrive after load apply at once.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Telvimex.LC120.Analysis.Hrm.DataModel;
using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Common.Controls.Charts;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.ControlKit;
using System.Drawing;
using Microsoft.Practices.ObjectBuilder;

namespace Telvimex.LC120.Analysis.Hrm
{
    [SmartPart]
    public partial class AmplificationFluorescence : UserControl, IAmplificationFluorescence, IUserSettingsSupport
    {
        /// <summary>
        /// Bottom plot-area margin used only while CreateChartBitmap renders; the on-screen margin
        /// is put back afterwards.
        /// </summary>
        private const int BitmapExportBottomMargin = 65;
        private BasicAnalysisChartControl<HrmDataSource, LcChart> chartControl;
        /// <summary>
        /// Set at the end of OnLoad. Until then, InitializeFromUserSettings stores settings instead
        /// of applying them.
        /// </summary>
        private bool loaded = false;
        /// <summary>
        /// Settings received before load, applied in OnLoad. This is null when none arrived or when
        /// the last one passed in was not an LcChartUserSettings.
        /// </summary>
        private LcChartUserSettings settings = null;
        private AmplificationFluorescencePresenter _presenter;
        
        [CreateNew]
        public AmplificationFluorescencePresenter Presenter
        {
            get
            {
                return _presenter;
            }
            set
            {
                // A null value is ignored and any earlier presenter is kept. A non-null presenter
                // gets this control as its View, which OnViewReady needs in order to call
                // SetChartData.
                if (value != null)
                {
                    _presenter = value;
                    _presenter.View = this;
                }
            }
        }

        /// <summary>
        /// Forwards to the chart control, so the presenter's property of the same name reaches the
        /// chart through the view.
        /// </summary>
        public AnalyticalViewsControllerBase AnalyticalViewsControllerBase
        {
            get { return chartControl.AnalyticalViewsControllerBase; }
            set
            {
                chartControl.AnalyticalViewsControllerBase = value;
            }
        }

        public AmplificationFluorescence()
        {
            InitializeComponent();
            DisposeHelper.SafePerformAction((out LcChart chart) =>
                                                           {
                                                               chart = new LcChart();
                                                               chartControl =
                                                                   new BasicAnalysisChartControl<HrmDataSource, LcChart>(
                                                                       chart);
                                                           });
            
            chartControl.Chart.EnableAxisScaling = false;
            chartControl.Chart.AxisX.Title.Text = Properties.Resources.AmplificationXAxisCaption;
            chartControl.Chart.AxisY.Title.Text = Properties.Resources.AmplificationYAxisCaption;
                       
            chartControl.Dock = DockStyle.Fill;
            Controls.Add(chartControl);
        }

        /// <summary>
        /// Throws ArgumentNullException for a null model. With a data source, the series are built
        /// as amplification curves from the model's settings and MeltingPointsToLeaveOutCount.
        /// Without one, the existing series and dyes are cleared so that curves from an earlier
        /// model do not stay on screen.
        /// </summary>
        public void SetChartData(HrmDataModel dataModel)
        {
            if (dataModel == null)
            {
                throw new ArgumentNullException("dataModel");
            }
            chartControl.Chart.DyeOrderDefinition = dataModel.DyeOrderDefinition;
            if (dataModel.DataSource != null)
            {
                chartControl.SetData(
                    dataModel.DataSource,
                    new HrmChartSeriesCreator(HrmSeriesType.Amplification,
                                              dataModel.Settings, dataModel.MeltingPointsToLeaveOutCount));
            }
            else
            {
                chartControl.Chart.ClearSeries();
                chartControl.Chart.ClearDyes();
            }
        }

        public Bitmap CreateChartBitmap()
        {
            // The screen margin is saved first so that the finally block restores it even if
            // ChartToBitmap throws.
            int previousBottomMargin = chartControl.Chart.PlotAreaMargin.Bottom;
            try
            {
                chartControl.Chart.PlotAreaMargin.Bottom = BitmapExportBottomMargin;
                return chartControl.Chart.ChartToBitmap();
            }
            finally
            {
                chartControl.Chart.PlotAreaMargin.Bottom = previousBottomMargin;
            }
        }

        /// <summary>
        /// Requires Presenter to be set. The presenter fills the chart first, so the stored dye
        /// filter is applied after the data is in the chart rather than before it.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            _presenter.OnViewReady();
            base.OnLoad(e);

            if (settings != null)
            {
                if (settings.SelectedDyes != null)
                {
                    chartControl.Chart.ActiveFilterValues = settings.SelectedDyes;
                }
            }
            loaded = true;
        }

        /// <summary>
        /// Copies the current dye filter with ToArray. When the chart reports no filter,
        /// SelectedDyes is left unset on the returned settings.
        /// </summary>
        public ViewUserSettingsBase GetUserSettings()
        {
            var selectedDyes = chartControl.Chart.ActiveFilterValues;

            var result = new LcChartUserSettings();

            if (selectedDyes != null)
            {
                result.SelectedDyes = selectedDyes.ToArray();
            }

            return result;
        }

        /// <summary>
        /// Before load, the value is only stored, and a value of another type stores null and
        /// replaces any earlier one. After load, a non-null dye list is applied immediately and
        /// anything else is ignored.
        /// </summary>
        public void InitializeFromUserSettings(ViewUserSettingsBase viewUserSettings)
        {
            var s = viewUserSettings as LcChartUserSettings;
            if (loaded)
            {
                if (s != null)
                {
                    if (s.SelectedDyes != null)
                    {
                        chartControl.Chart.ActiveFilterValues = s.SelectedDyes;
                    }
                }
            }
            else
            {
                settings = s;
            }
        }

        /// <summary>
        /// The presenter is disposed together with the designer components, and only on explicit
        /// disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_presenter != null)
                {
                    _presenter.Dispose();
                }
                if (components != null) components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
