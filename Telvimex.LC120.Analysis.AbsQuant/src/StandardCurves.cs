/*
 * Hosts the standard curves chart and its legend, both bound to the same AbsQuant data model. The
 * constructor stacks the legend at the top and places the chart in a scrollable panel filling the
 * rest. On load, the injected presenter reads the model from the work item and calls SetDataSource
 * back on this control. User settings arriving before load are kept and applied afterwards. Only
 * the selected dyes (the chart's filter values) are saved and restored.
 */
namespace Telvimex.LC120.Analysis.AbsQuant
{
    using System;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    using DevExpress.XtraEditors;

    using Microsoft.Practices.CompositeUI;
    using Microsoft.Practices.CompositeUI.SmartParts;
    using Microsoft.Practices.ObjectBuilder;

    using Telvimex.LC120.Analysis.AbsQuant.DataModel;
    using Telvimex.LC120.ControlKit;
    using Telvimex.LC120.Core;
    using Telvimex.LC120.Infrastructure.Common.Controls.Charts;
    using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;
    using Telvimex.LC120.Infrastructure.Common.Controls.StandardCurves;
    using Telvimex.LC120.Infrastructure.Common.DataModel;
    using Telvimex.LC120.Infrastructure.Common.Services;
    using Telvimex.LC120.Infrastructure.Interface;
    using Telvimex.LC120.Infrastructure.Interface.Services;

    /// <summary>
    /// The standard curves.
    /// </summary>
    [SmartPart]
    public partial class StandardCurves : XtraUserControl, IStandardCurves, IUserSettingsSupport
    {
        /// <summary>
        /// The legend output suffix.
        /// </summary>
        private const string LegendOutputSuffix = "Abs Quant Standard Curves Legend";

        /// <summary>
        /// The standard curves legend.
        /// </summary>
        private StandardCurvesLegend<AbsQuantDataSource, AbsQuantGeneSettings, AbsQuantSampleSettings> standardCurvesLegend;

        /// <summary>
        /// The standart curves chart.
        /// </summary>
        private StandardCurvesChart<AbsQuantDataSource, AbsQuantGeneSettings, AbsQuantSampleSettings> standartCurvesChart;

        /// <summary>
        /// The loaded.
        /// </summary>
        private bool loaded;

        /// <summary>
        /// The settings.
        /// </summary>
        private LcChartUserSettings settings;

        /// <summary>
        /// The _presenter.
        /// </summary>
        private StandardCurvesPresenter _presenter;

        /// <summary>
        /// Initializes a new instance of the <see cref="StandardCurves"/> class.
        /// </summary>
        public StandardCurves()
        {
            this.InitializeComponent();
            this.standardCurvesLegend = new StandardCurvesLegend<AbsQuantDataSource, AbsQuantGeneSettings, AbsQuantSampleSettings>();
            this.standardCurvesLegend.Tag = LegendOutputSuffix;
            this.standardCurvesLegend.Dock = DockStyle.Top;
            this.Controls.Add(this.standardCurvesLegend);

            this.standartCurvesChart = new StandardCurvesChart<AbsQuantDataSource, AbsQuantGeneSettings, AbsQuantSampleSettings>();
            this.standartCurvesChart.Dock = DockStyle.Fill;
            // Together with the panel's AutoScrollMinSize below, this makes the panel scroll when
            // there is less than 145 pixels of height, rather than shrinking the chart further.
            this.standartCurvesChart.MinimumSize = new Size(0, 145);

            LcPanel standartCurvesChartConteinment = null;
            // The panel is created inside DisposeHelper.SafePerformAction and returned through the
            // out parameter. It is also written to the captured local so it can be used after the
            // call.
            DisposeHelper.SafePerformAction<LcPanel>(
                new ResultAction<LcPanel>(
                    (out LcPanel panel) =>
                    {
                        panel = standartCurvesChartConteinment = new LcPanel();
                        standartCurvesChartConteinment.AutoScrollMinSize = new Size(0, 145);
                        standartCurvesChartConteinment.Dock = DockStyle.Fill;
                        standartCurvesChartConteinment.Controls.Add(this.standartCurvesChart);
                        this.Controls.Add(standartCurvesChartConteinment);
                    }));
            // WinForms docks controls in z-order, and the front-most control is laid out last.
            // Bringing the Fill panel to the front makes it take only the space left below the
            // Top-docked legend.
            standartCurvesChartConteinment.BringToFront();

            // Double buffering with all painting done in WM_PAINT reduces flicker; UpdateStyles
            // applies the new styles to the existing control.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            this.UpdateStyles();
        }

        /// <summary>
        /// This and the next two injected services are stored only on the legend, so each getter
        /// returns whatever the legend currently holds.
        /// </summary>
        [ServiceDependency]
        public IWindowsProviderService WindowsProviderService
        {
            get
            {
                return this.standardCurvesLegend.WindowsProviderService;
            }

            set
            {
                this.standardCurvesLegend.WindowsProviderService = value;
            }
        }

        [ServiceDependency]
        public IShellExtensionService ShellExtensionService
        {
            get
            {
                return this.standardCurvesLegend.ShellExtensionService;
            }

            set
            {
                this.standardCurvesLegend.ShellExtensionService = value;
            }
        }

        [ServiceDependency]
        public IShellInformationProviderService ShellInformationProviderService
        {
            get
            {
                return this.standardCurvesLegend.ShellInformationProviderService;
            }

            set
            {
                this.standardCurvesLegend.ShellInformationProviderService = value;
            }
        }

        /// <summary>
        /// The set data source.
        /// </summary>
        /// <param name="absQuantDataModel">
        /// The abs quant data model.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// </exception>
        public void SetDataSource(AbsQuantDataModel absQuantDataModel)
        {
            if (absQuantDataModel == null)
            {
                throw new ArgumentNullException("absQuantDataModel");
            }

            this.standartCurvesChart.DyeOrderDefinition = absQuantDataModel.DyeOrderDefinition;
            this.standartCurvesChart.DataProvider = absQuantDataModel;
            // The legend orders dyes by the model's predefined dye order. ToList builds the list
            // once, so later changes to that order are not seen by the comparer.
            this.standardCurvesLegend.DyeComparer = new PredefinedStringComparer(absQuantDataModel.DyeOrderDefinition.ToList());
            this.standardCurvesLegend.DataProvider = absQuantDataModel;
        }

        /// <summary>
        /// Gets the user settings.
        /// </summary>
        /// <returns>
        /// The <see cref="ViewUserSettingsBase"/>.
        /// </returns>
        public ViewUserSettingsBase GetUserSettings()
        {
            // Only the chart's active dye filter is saved; when it is null, SelectedDyes is left
            // unset on the new settings.
            var activeFilterValues = this.standartCurvesChart.ActiveFilterValues;
            var lcChartUserSettings = new LcChartUserSettings();
            if (activeFilterValues != null)
            {
                lcChartUserSettings.SelectedDyes = activeFilterValues.ToArray();
            }

            return lcChartUserSettings;
        }

        /// <summary>
        /// Initializes from user settings.
        /// </summary>
        /// <param name="viewUserSettings">
        /// The view user settings.
        /// </param>
        public void InitializeFromUserSettings(ViewUserSettingsBase viewUserSettings)
        {
            // After load, settings are applied to the chart at once, but only if they are
            // LcChartUserSettings with non-null SelectedDyes. Before load they are stored; a
            // different type is stored as null through the as cast. Example: settings with dyes
            // {"FAM"} passed before load wait in the field until OnLoad applies them.
            if (this.loaded)
            {
                if (viewUserSettings is LcChartUserSettings && ((LcChartUserSettings)viewUserSettings).SelectedDyes != null)
                {
                    this.standartCurvesChart.ActiveFilterValues = ((LcChartUserSettings)viewUserSettings).SelectedDyes;
                }
            }
            else
            {
                this.settings = viewUserSettings as LcChartUserSettings;
            }
        }

        /// <summary>
        /// The on load.
        /// </summary>
        /// <param name="e">
        /// the event args
        /// </param>
        protected override void OnLoad(EventArgs e)
        {
            // The presenter must already have been injected through Presenter. Its OnViewReady
            // loads the model and calls SetDataSource before base.OnLoad raises the Load event.
            this._presenter.OnViewReady();
            base.OnLoad(e);
            if (this.Presenter.AnalyticalViewsControllerBase != null)
            {
                this.standartCurvesChart.AnalyticalViewsControllerBase = this.Presenter.AnalyticalViewsControllerBase;
            }

            // Stored settings are applied only after the presenter has given the chart its data
            // provider.
            if (this.settings != null && this.settings.SelectedDyes != null)
            {
                this.standartCurvesChart.ActiveFilterValues = this.settings.SelectedDyes;
            }

            // Setting this last means InitializeFromUserSettings calls made from now on go
            // straight to the chart.
            this.loaded = true;
        }

        /// <summary>
        /// The dispose.
        /// </summary>
        /// <param name="disposing">
        /// the disposing
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // The presenter and designer components are disposed only on an explicit Dispose. The
            // legend and chart panel are child controls, which the base Control.Dispose disposes.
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

        /// <summary>
        /// Gets or sets Presenter.
        /// </summary>
        [CreateNew]
        public StandardCurvesPresenter Presenter
        {
            get
            {
                return this._presenter;
            }

            set
            {
                // A null assignment is ignored and keeps the current presenter. A new presenter
                // gets this control as its View, so the presenter and the control refer to each
                // other.
                if (value != null)
                {
                    this._presenter = value;
                    this._presenter.View = this;
                }
            }
        }
    }
}
