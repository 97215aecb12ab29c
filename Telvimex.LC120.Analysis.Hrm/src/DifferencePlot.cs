/*
 * Shows HRM difference curves together with a reference curve, and lets the user assign the
 * selected curves to groups or pick reference samples through the presenter. SetChartData and
 * every series recreation both end in CreateReferenceSerie. That method raises
 * ReferenceCurveRequired; the presenter's handler computes the curve and hands it back through
 * SetReferenceCurve, and the curve is then added under an id fixed for this control. Chart group
 * requests and the reference-samples button forward to the presenter. Dye-filter settings are held
 * until load and applied after the presenter has filled the chart.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Telvimex.LC120.Analysis.Hrm.DataModel;
using Telvimex.LC120.ControlKit;
using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Common.Controls.Charts;
using Telvimex.LC120.Infrastructure.Common.Controls.Grids.ResultGridBase;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using System.Drawing;

namespace Telvimex.LC120.Analysis.Hrm
{
    [SmartPart]
    public partial class DifferencePlot : UserControl, IDifferencePlot, IUserSettingsSupport
    {
        private const int BitmapExportBottomMargin = 65;
        private BasicAnalysisChartControl<HrmDataSource, LcChart> chartControl;
        /// <summary>
        /// The last curve supplied by the presenter. While it is null, no reference series is
        /// added.
        /// </summary>
        private IEnumerable<DoublePoint> referenceCurvePoints;
        /// <summary>
        /// Dye of the first data source, attached to the reference series. It keeps its previous
        /// value when the new data source is null or empty.
        /// </summary>
        private string dyeName;
        /// <summary>
        /// Created once per control, so every rebuilt reference series carries the same Id and
        /// Name.
        /// </summary>
        private Guid referenceSerieId = Guid.NewGuid();
        private bool loaded = false;
        private LcChartUserSettings settings = null;
        private DifferencePlotPresenter _presenter;
        
        [CreateNew]
        public DifferencePlotPresenter Presenter
        {
            get
            {
                return _presenter;
            }
            set
            {
                if (value != null)
                {
                    _presenter = value;
                    _presenter.View = this;
                }
            }
        }

        public AnalyticalViewsControllerBase AnalyticalViewsControllerBase
        {
            get { return chartControl.AnalyticalViewsControllerBase; }
            set
            {
                chartControl.AnalyticalViewsControllerBase = value;
            }
        }

        /// <summary>
        /// Raised by CreateReferenceSerie, which reads referenceCurvePoints right after raising it.
        /// A handler must therefore call SetReferenceCurve before returning for the new curve to be
        /// drawn.
        /// </summary>
        public event EventHandler ReferenceCurveRequired;

        public DifferencePlot()
        {
            InitializeComponent();
            DisposeHelper.SafePerformAction((out LcChart chart) =>
                                                           {
                                                               chart = new LcChart();
                                                               chartControl =
                                                                   new BasicAnalysisChartControl<HrmDataSource, LcChart>(
                                                                       chart);
                                                           });
            
            chartControl.Dock = DockStyle.Fill;
            this.chartControl.Chart.AxisX.Title.Text = Properties.Resources.TemperatureChartAxisCaption;
            this.chartControl.Chart.AxisY.Title.Text = Properties.Resources.DifferenceChartAxisCaption;

            chartControl.Chart.EnableAxisScaling = false;

            // Group assignment and hiding of selected curves are enabled only on this chart.
            // AssignGroup is wired below so that group requests reach the presenter.
            chartControl.Chart.EnableGroupAssignment = true;
            chartControl.Chart.EnableHidingSelected = true;

            chartControl.Chart.AssignGroup += ChartAssignGroup;

            // Re-adds the reference curve each time the chart control recreates its series.
            chartControl.SeriesRecreated += ChartSeriesRecreated;
            
            Controls.Add(chartControl);
        }

        /// <summary>
        /// Unlike the amplification view, this always ends by requesting the reference curve, even
        /// after clearing the chart for a null data source.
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
                chartControl.SetData(dataModel.DataSource,
                                     new HrmChartSeriesCreator(HrmSeriesType.Difference,
                                                               dataModel.Settings, dataModel.MeltingPointsToLeaveOutCount));
                if (dataModel.DataSource.Any())
                {
                    dyeName = dataModel.DataSource.First().Dye;
                }
            }
            else
            {
                chartControl.Chart.ClearSeries();
                chartControl.Chart.ClearDyes();
            }
            CreateReferenceSerie();
        }

        /// <summary>
        /// Only stores the points; they are drawn on the next CreateReferenceSerie call.
        /// </summary>
        public void SetReferenceCurve(IEnumerable<DoublePoint> referencePoints)
        {
            referenceCurvePoints = referencePoints;
        }

        public Bitmap CreateChartBitmap()
        {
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

        protected override void OnLoad(EventArgs e)
        {
            // Requires Presenter to be set. The presenter subscribes to ReferenceCurveRequired and
            // fills the chart before the stored dye filter is applied.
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

        private void OnReferenceCurveRequired(EventArgs eventArgs)
        {
            var handler = ReferenceCurveRequired;
            if (handler != null) handler(this, eventArgs);
        }

        /// <summary>
        /// Reference-sample selection is handled entirely by the presenter.
        /// </summary>
        private void ReferenceSamplesButton_Click(object sender, EventArgs e)
        {
            Presenter.SelectReferenceSamples();
        }

        private void ChartSeriesRecreated(object sender, EventArgs eventArgs)
        {
            CreateReferenceSerie();
        }

        /// <summary>
        /// Adds nothing when the event has no subscriber or no points have ever been supplied.
        /// Otherwise, each call adds a new ReferenceSerieInfo with the fixed id and the current dye
        /// name.
        /// </summary>
        private void CreateReferenceSerie()
        {
            OnReferenceCurveRequired(EventArgs.Empty);
            if (referenceCurvePoints != null)
            {
                var referenceSerie = new ReferenceSerieInfo(referenceCurvePoints, referenceSerieId, dyeName);

                chartControl.Chart.AddSerie(referenceSerie);
            }
        }

        private void ChartAssignGroup(object sender, EventArgs eventArgs)
        {
            Presenter.AssignGroup();
        }

        /// <summary>
        /// Copies the current dye filter with ToArray, and leaves SelectedDyes unset when the chart
        /// reports none.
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
        /// Before load, the value is only stored, and a value of another type stores null. After
        /// load, a non-null dye list is applied at once.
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
        /// Disposes the presenter and the designer components, only on explicit disposal.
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
