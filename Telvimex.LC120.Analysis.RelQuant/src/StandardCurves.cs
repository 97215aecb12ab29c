/*
 * Shows the standard curves as a legend docked at the top above a scrollable chart. Service
 * dependencies set on this control are passed straight to the legend. The injected presenter is
 * bound to this view. On load, the presenter's OnViewReady calls back SetDataSource, which gives
 * the chart and the legend the same data model. After that, OnLoad passes the controller on to the
 * chart and applies any saved dye filter. User settings that arrive before load are kept in a
 * field and applied in OnLoad. Settings that arrive after load go to the chart at once, and
 * GetUserSettings reads the chart's current dye filter back out.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Telvimex.LC120.Analysis.RelQuant.DataModel;
using Telvimex.LC120.Core;
using Telvimex.LC120.ControlKit;
using Telvimex.LC120.Infrastructure.Common.Controls.Charts;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;
using Telvimex.LC120.Infrastructure.Common.Controls.StandardCurves;

namespace Telvimex.LC120.Analysis.RelQuant
{
    [SmartPart]
    public partial class StandardCurves : XtraUserControl, IStandardCurves, IUserSettingsSupport
    {
        private const string LegendOutputSuffix = "Rel Quant Standard Curves Legend";
        private Telvimex.LC120.Infrastructure.Common.Controls.StandardCurves.StandardCurvesLegend<RelQuantDataSource, RelQuantGeneSettings, RelQuantSampleSettings> standardCurvesLegend;
        private Telvimex.LC120.Infrastructure.Common.Controls.StandardCurves.StandardCurvesChart<RelQuantDataSource, RelQuantGeneSettings, RelQuantSampleSettings> standartCurvesChart;
        /// <summary>
        /// Stays false until OnLoad finishes. It decides whether InitializeFromUserSettings applies
        /// settings now or defers them.
        /// </summary>
        private bool loaded;
        /// <summary>
        /// Holds settings received before load until OnLoad can apply them.
        /// </summary>
        private LcChartUserSettings settings;

        /// <summary>
        /// Windows provider property dependency definition
        /// </summary>
        /// <value>The windows provider service.</value>
        [ServiceDependency]
        public Telvimex.LC120.Infrastructure.Interface.Services.IWindowsProviderService WindowsProviderService
        {
            // The control keeps no copy of these services. The getters and setters rely on the
            // legend already existing, which holds because the constructor runs before any
            // property is injected.
            set { standardCurvesLegend.WindowsProviderService = value; }

            get { return standardCurvesLegend.WindowsProviderService; }
        }

        /// <summary>
        /// Gets or sets the shell extension service dependency
        /// </summary>
        [ServiceDependency]
        public Telvimex.LC120.Infrastructure.Interface.Services.IShellExtensionService ShellExtensionService
        {
            set { standardCurvesLegend.ShellExtensionService = value; }

            get { return standardCurvesLegend.ShellExtensionService; }
        }

        /// <summary>
        /// Gets or sets the shell information provider service.
        /// </summary>
        /// <value>The shell information provider service.</value>
        [ServiceDependency]
        public Telvimex.LC120.Infrastructure.Interface.Services.IShellInformationProviderService ShellInformationProviderService
        {
            set { standardCurvesLegend.ShellInformationProviderService = value; }

            get { return standardCurvesLegend.ShellInformationProviderService; }
        }

        public StandardCurves()
        {
            InitializeComponent();

            standardCurvesLegend = new StandardCurvesLegend<RelQuantDataSource, RelQuantGeneSettings, RelQuantSampleSettings>();
            standardCurvesLegend.Tag = LegendOutputSuffix;
            standardCurvesLegend.Dock = DockStyle.Top;
            Controls.Add(standardCurvesLegend);

            standartCurvesChart = new StandardCurvesChart<RelQuantDataSource, RelQuantGeneSettings, RelQuantSampleSettings>();
            standartCurvesChart.Dock = DockStyle.Fill;
            // The 145-pixel chart minimum matches the panel's AutoScrollMinSize. A control shorter
            // than that scrolls vertically instead of squeezing the chart.
            standartCurvesChart.MinimumSize = new System.Drawing.Size(0, 145);

            LcPanel standartCurvesChartConteinment = null;
            DisposeHelper.SafePerformAction<LcPanel>((out LcPanel panel) =>
            {
                // The new panel is assigned both to the out parameter and to the local, so the
                // local can be used after the call.
                panel = standartCurvesChartConteinment = new LcPanel();
                standartCurvesChartConteinment.AutoScrollMinSize = new System.Drawing.Size(0, 145);
                standartCurvesChartConteinment.Dock = DockStyle.Fill;
                standartCurvesChartConteinment.Controls.Add(standartCurvesChart);
                Controls.Add(standartCurvesChartConteinment);
            });
            // WinForms docks controls from the back of the z-order to the front. Bringing the Fill
            // panel to the front makes it take only the space left below the top-docked legend.
            standartCurvesChartConteinment.BringToFront();

            // Double buffering with all painting in WM_PAINT reduces flicker when the chart
            // repaints.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            UpdateStyles();
        }

        #region PRESENTER

        [CreateNew]
        public StandardCurvesPresenter Presenter
        {
            set 
            {
                // A null presenter is ignored, which keeps any earlier one and its view binding.
                if (value != null)
                {
                    _presenter = value;
                    _presenter.View = this;
                }
            }
            get { return _presenter; }
        }

        private StandardCurvesPresenter _presenter;

        #endregion

        #region IStandardCurves Members

        public void SetDataSource(RelQuantDataModel relQuantDataModel)
        {
            standartCurvesChart.DyeOrderDefinition = relQuantDataModel.DyeOrderDefinition;
            standartCurvesChart.DataProvider = relQuantDataModel;

            // The comparer is built from the same dye order the chart uses, so the legend lists
            // dyes in that order. A null model or dye order throws here.
            standardCurvesLegend.DyeComparer = new PredefinedStringComparer(relQuantDataModel.DyeOrderDefinition.ToList());
            standardCurvesLegend.DataProvider = relQuantDataModel;
        }

        #endregion

        #region IUserSettingsSupport Members

        public ViewUserSettingsBase GetUserSettings()
        {
            var filterValues = standartCurvesChart.ActiveFilterValues;

            // Returns a new settings object on each call. SelectedDyes stays unset when the chart
            // has no active filter, and otherwise holds an array copy of the filter values.
            var caqch = new LcChartUserSettings();
            if (filterValues != null)
            {
                caqch.SelectedDyes = filterValues.ToArray();
            }

            return caqch;
        }

        public void InitializeFromUserSettings(ViewUserSettingsBase viewUserSettings)
        {
            if (loaded)
            {
                var caqchus = viewUserSettings as LcChartUserSettings;

                // After load, null or non-LcChartUserSettings input leaves the chart's filter
                // unchanged.
                if (caqchus != null && caqchus.SelectedDyes != null)
                {
                    standartCurvesChart.ActiveFilterValues = caqchus.SelectedDyes;
                }
            }
            else
            {
                // Before load, only the last call counts. An input of another type becomes null
                // through "as" and drops earlier pending settings.
                settings = viewUserSettings as LcChartUserSettings;
            }
        }

        #endregion

        #region OVERRIDED METHODS
        protected override void OnLoad(EventArgs e)
        {
            // The data source is set here before base.OnLoad raises the Load event, so Load
            // subscribers already see populated chart and legend.
            Presenter.OnViewReady();

            base.OnLoad(e);

            if (Presenter.AnalyticalViewsControllerBase != null)
            {
                standartCurvesChart.AnalyticalViewsControllerBase = Presenter.AnalyticalViewsControllerBase;
            }

            // Deferred settings are applied only after the data provider is set, so the filter is
            // applied to a chart that already has its data.
            if (settings != null && settings.SelectedDyes != null)
            {
                standartCurvesChart.ActiveFilterValues = settings.SelectedDyes;
            }

            loaded = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The presenter is owned by this view and is disposed with it.
                if (_presenter != null) _presenter.Dispose();
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
