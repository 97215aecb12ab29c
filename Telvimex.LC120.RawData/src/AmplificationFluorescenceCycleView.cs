/*
 * A WinForms control that shows raw data series on a chart plotted against cycle number, and saves
 * and restores the chart's dye filter as user settings. The presenter is injected through the
 * Presenter property, which also points the presenter's View back at this control. On load, the
 * control asks the presenter for data, and the presenter answers by calling SetDataSource.
 * Settings that arrive before load are parked in the settings field and applied once loading
 * finishes; settings that arrive later go straight to the chart.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Telvimex.LC120.ControlKit;
using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Common.Controls.Charts;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;
using Telvimex.LC120.Infrastructure.Common.DataModel;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.RawData.Views.AmplificationFluorescenceCycleView;

namespace Telvimex.LC120.RawData
{
	[SmartPart]
	public class AmplificationFluorescenceCycleView : DevExpress.XtraEditors.XtraUserControl, IAmplificationFluorescenceCycleView, IUserSettingsSupport
	{
		#region Fields

		private BasicAnalysisChartControl<RawDataSource, LcChart> chartControl;

		/// <summary>
		/// Set to true only at the end of OnLoad; InitializeFromUserSettings uses it to choose
		/// between applying the settings now or deferring them.
		/// </summary>
		private bool loaded;

	    /// <summary>
	    /// Settings received before the control loaded; OnLoad reads them once and applies their
	    /// dye selection.
	    /// </summary>
	    private LcChartUserSettings settings;

        private AmplificationFluorescenceCycleViewPresenter _presenter;

		private IContainer components;
		#endregion Fields

		#region Constructor

		public AmplificationFluorescenceCycleView()
            : base()
		{
			InitializeComponent();

		    chartControl = new BasicAnalysisChartControl<RawDataSource, LcChart>(new LcChart());
            chartControl.Dock = System.Windows.Forms.DockStyle.Fill;
            chartControl.Chart.AxisX.Title.Text = AmplificationFluorescenceCycleResource.XAxisTitle;
            chartControl.Chart.AxisY.Title.Text = AmplificationFluorescenceCycleResource.YAxisTitle;
			
			// The X axis counts cycles, so labels are shown as plain numbers with zero decimals,
			// e.g. 12 rather than 12.0.
			chartControl.Chart.AxisX.LabelsFormat.Format = ChartFX.WinForms.AxisFormat.Number;
			chartControl.Chart.AxisX.LabelsFormat.Decimals = 0;

			Controls.Add(chartControl);
		}

		#endregion Constructors

		#region Public Methods

		public void SetDataSource(BindingList<RawDataSource> data, IEnumerable<string> dyeOrderDefinition)
		{
            // The dye order is updated even when data is null, so a null data list leaves the old
            // series in place under the new dye order.
            chartControl.Chart.DyeOrderDefinition = dyeOrderDefinition;

            if (data != null)
            {
                chartControl.SetData(data, new BasicAnalysisSeriesDataCreator<RawDataSource>());
            }
		}

		#endregion Public Methods

		#region Protected Methods

		protected override void OnLoad(EventArgs e)
		{
			// Requires the Presenter property to have been set first. The presenter's OnViewReady
			// calls back into SetDataSource before the base load runs.
			_presenter.OnViewReady();
			base.OnLoad(e);

			// Deferred settings are applied here, after the data has been bound, and only if they
			// carry a dye selection.
			if (settings != null && settings.SelectedDyes != null)
			{
				chartControl.Chart.ActiveFilterValues = settings.SelectedDyes;
			}

			// Set last, so that any later InitializeFromUserSettings call bypasses the settings
			// field and filters the chart directly.
			loaded = true;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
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

		#endregion Protected Methods

		#region Component Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AmplificationFluorescenceCycleView));
			this.SuspendLayout();
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "AmplificationFluorescenceCycleView";
			this.ResumeLayout(false);
		}

		#endregion

		#region Control Factory

		/// <summary>
		/// ObjectBuilder builds a new presenter for this property. A null value keeps the current
		/// presenter, but the setter still points that presenter's View at this control.
		/// </summary>
		[CreateNew]
		public AmplificationFluorescenceCycleViewPresenter Presenter
		{
			get { return _presenter; }
			set 
			{
				if (value != null)
					_presenter = value;
				_presenter.View = this;
			}
		}

		#endregion Control Factory

        #region IAmplificationFluorescenceCycleView Members

        public AnalyticalViewsControllerBase AnalyticalViewsControllerBase
        {
            get
            {
                return chartControl.AnalyticalViewsControllerBase;
            }
            set
            {
                chartControl.AnalyticalViewsControllerBase = value;
            }
        }

        #endregion

        #region IUserSettingsSupport Members

        public ViewUserSettingsBase GetUserSettings()
		{
            // ToArray below copies the active filter, so the returned settings do not follow later
            // filter changes. A null filter yields settings whose SelectedDyes is left unset.
            var delectedDyes = chartControl.Chart.ActiveFilterValues;

            LcChartUserSettings userSettings = new LcChartUserSettings();
            if (delectedDyes != null)
			{
				userSettings.SelectedDyes = delectedDyes.ToArray();
			}

			return userSettings;
		}

		public void InitializeFromUserSettings(ViewUserSettingsBase viewUserSettings)
		{
			if (loaded)
			{
                var lcSettings = viewUserSettings as LcChartUserSettings;
				if (lcSettings != null && lcSettings.SelectedDyes != null)
				{
					chartControl.Chart.ActiveFilterValues = lcSettings.SelectedDyes; 
				}
			}
			else
			{
                // If the settings are not LcChartUserSettings, the cast stores null here, and
                // OnLoad then skips applying them.
                this.settings = viewUserSettings as LcChartUserSettings;
			}
		}

		#endregion IUserSettingsSupport Members
	}
}
