/*
 * Hosts a ThresholdChart inside a BasicAnalysisChartControl to show shifted derivative curves over
 * temperature, with group assignment and hiding of selected curves enabled. A
 * ShiftedDerivativesPresenter is injected through the Presenter property and started from OnLoad,
 * where it pushes the dye order and the model's data back through SetDyeOrderDefinition and
 * SetChartData. The chart's AssignGroup event is routed to the presenter. The active dye filter is
 * saved and restored as LcChartUserSettings, and settings that arrive before the control has
 * loaded are kept and applied at the end of OnLoad.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Telvimex.LC120.Analysis.Hrm.DataModel;
using Telvimex.LC120.Analysis.Hrm.Properties;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;
using Telvimex.LC120.Infrastructure.Common.Controls.Charts;
using Telvimex.LC120.Core;

namespace Telvimex.LC120.Analysis.Hrm
{
    /// <summary>
    /// View to show shifted derivatives.
    /// </summary>
    [SmartPart]
    public partial class ShiftedDerivatives : UserControl, IShiftedDerivatives, IUserSettingsSupport
    {
        /// <summary>
        /// Bottom plot margin in effect only while CreateChartBitmap renders; the previous margin
        /// is put back afterwards.
        /// </summary>
        private const int BitmapExportBottomMargin = 65;

        #region private members

        private BasicAnalysisChartControl<HrmDataSource, ThresholdChart> chartControl;
        /// <summary>
        /// False until OnLoad has run; InitializeFromUserSettings uses it to choose between
        /// applying the dye filter now and storing it for OnLoad.
        /// </summary>
        private bool loaded;
        /// <summary>
        /// Settings received before load, held until OnLoad applies their SelectedDyes.
        /// </summary>
        private LcChartUserSettings userSettings;
        /// <summary>
        /// Set through the Presenter property and disposed together with this control.
        /// </summary>
        private ShiftedDerivativesPresenter _presenter;

        #endregion private members


        #region IShiftedDerivatives Members
        /// <summary>
        /// No storage of its own: the value lives on the chart control, and the presenter also
        /// reads it there through View.
        /// </summary>
        public Infrastructure.Interface.BusinessEntities.AnalyticalViewsControllerBase AnalyticalViewsControllerBase
        {
            get { return chartControl.AnalyticalViewsControllerBase; }
            set { chartControl.AnalyticalViewsControllerBase = value; }
        }
        #endregion

        #region Presenter
        /// <summary>
        /// [CreateNew] has the object builder create a fresh presenter and assign it here; the
        /// setter links the presenter back to this view, and a null value is ignored, so an
        /// existing presenter is kept.
        /// </summary>
        [CreateNew]
        public ShiftedDerivativesPresenter Presenter
        {
            get { return _presenter; }
            set
            {
                if (value != null)
                {
                    _presenter = value;
                    _presenter.View = this;
                }
            }
        }
        #endregion

        #region Creation
        public ShiftedDerivatives()
        {
            InitializeComponent();

            // The ThresholdChart and the control that wraps it are both created inside
            // DisposeHelper.SafePerformAction, which receives the chart through its out parameter.
            DisposeHelper.SafePerformAction<ThresholdChart>((out ThresholdChart chart) =>
            {
                chart = new ThresholdChart();
                chartControl = new BasicAnalysisChartControl<HrmDataSource, ThresholdChart>(chart);
            });

            chartControl.Dock = DockStyle.Fill;

            chartControl.Chart.AxisX.Title.Text = Resources.TemperatureChartAxisCaption;
            chartControl.Chart.AxisY.Title.Text = Resources.NegativeDerivativesAxisCaption;
            // Axis scaling is off, while group assignment and hiding of selected curves are on;
            // group assignment surfaces as the AssignGroup event wired below.
            chartControl.Chart.EnableAxisScaling = false;
            chartControl.Chart.EnableGroupAssignment = true;
            chartControl.Chart.EnableHidingSelected = true;

            chartControl.Chart.AssignGroup += ChartAssignGroup;

            //this line is important for the tooltips to appear as basis
            this.Controls.Add(chartControl);
            chartControl.SendToBack();
        }
        #endregion Creation

        #region OnLoad
        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.Load"/> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            // The presenter runs first, so the data and dye order are set before Load is raised
            // and before the saved dye filter is applied; Presenter must already be assigned, and
            // its OnViewReady throws when the work item state holds no HrmDataModel.
            Presenter.OnViewReady();
            base.OnLoad(e);
			
            //restore former user settings
            if (userSettings != null && userSettings.SelectedDyes != null)
            {
                chartControl.Chart.ActiveFilterValues = userSettings.SelectedDyes;
            }

            // From here on, InitializeFromUserSettings applies settings directly.
            loaded = true;
        }
        #endregion OnLoad

        #region IShiftedDerivatives Members

        public void SetChartData(BindingList<HrmDataSource> data, HrmSettings settings)
        {
            // A null list clears both series and dyes instead of binding; otherwise the series are
            // built by HrmChartSeriesCreator for the ShiftedDerivatives series type with the given
            // settings.
            if (data != null)
            {
                chartControl.SetData(data, new HrmChartSeriesCreator(HrmSeriesType.ShiftedDerivatives, settings, 0));
            }
            else
            {
                chartControl.Chart.ClearSeries();
                chartControl.Chart.ClearDyes();
            }
        }

        public void SetDyeOrderDefinition(IEnumerable<string> dyeOrderDefinition)
        {
            chartControl.Chart.DyeOrderDefinition = dyeOrderDefinition;
        }
        #endregion

        #region Assign group
        private void ChartAssignGroup(object sender, EventArgs eventArgs)
        {
            // Group selection and assignment are done entirely by the presenter.
            Presenter.AssignGroup();
        }
        #endregion


        #region IExportableView Members
        public Bitmap CreateChartBitmap()
        {
            // Example: a bottom margin of 20 becomes 65 for ChartToBitmap and is set back to 20 in
            // finally, also when rendering throws.
            int originalMargin = chartControl.Chart.PlotAreaMargin.Bottom;
            
            try
            {
                chartControl.Chart.PlotAreaMargin.Bottom = BitmapExportBottomMargin;

                // avoid potential side effects of the temporary change to the chart's plot

                return chartControl.Chart.ChartToBitmap();
            }
            finally
            {
                chartControl.Chart.PlotAreaMargin.Bottom = originalMargin;
            }
        }
        #endregion

        #region IUserSettingsSupport Members

        public Infrastructure.Common.Controls.LayoutView.Settings.ViewUserSettingsBase GetUserSettings()
        {
            // Builds a new settings object on each call; the field of the same name is not
            // touched.
            IEnumerable<string> dyes = chartControl.Chart.ActiveFilterValues;

            //fill user settings
            LcChartUserSettings userSettings = new LcChartUserSettings();

            // A null filter leaves SelectedDyes unset; otherwise the dyes are copied to an array,
            // so later filter changes do not alter the returned settings.
            if (dyes != null)
            {
                userSettings.SelectedDyes = dyes.ToArray();
            }

            return userSettings;
        }

        public void InitializeFromUserSettings(ViewUserSettingsBase viewUserSettings)
        {
            // Settings of another type become null here, so after load they are ignored, and
            // before load they replace any stored settings with null.
            var lcChartViewSetting = viewUserSettings as LcChartUserSettings;
            if (loaded)
            {
                if (lcChartViewSetting != null && lcChartViewSetting.SelectedDyes != null)
                    chartControl.Chart.ActiveFilterValues = lcChartViewSetting.SelectedDyes;
            }
            else
                userSettings = lcChartViewSetting;

        }
        #endregion
    }
}
