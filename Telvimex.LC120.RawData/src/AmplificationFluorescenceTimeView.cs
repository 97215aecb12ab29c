/*
 * A WinForms control that charts raw data series against time rather than cycle number. It also
 * saves and restores the dye filter as user settings. Its presenter is injected through the
 * Presenter property and loads the data when the control's OnLoad runs. Unlike the cycle view,
 * incoming settings are applied to the chart at once, with no deferral until load.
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
using Telvimex.LC120.RawData.Views.AmplificationFluorescenceTimeView;

namespace Telvimex.LC120.RawData
{
	[SmartPart]
	public class AmplificationFluorescenceTimeView : DevExpress.XtraEditors.XtraUserControl, IAmplificationFluorescenceTimeView, IUserSettingsSupport
	{
		#region Fields

		private BasicAnalysisChartControl<RawDataSource, LcChart> chartControl;

		private AmplificationFluorescenceTimeViewPresenter _presenter;

		private IContainer components;
		#endregion Fields

		#region Constructor

		public AmplificationFluorescenceTimeView()
            : base()
		{
			InitializeComponent();

		    chartControl = new BasicAnalysisChartControl<RawDataSource, LcChart>(new LcChart());
            chartControl.Dock = System.Windows.Forms.DockStyle.Fill;
		    // Puts the chart into time mode, so the X axis is time; the axis title below matches
		    // this.
		    chartControl.Chart.IsTimeChart = true;
            chartControl.Chart.AxisX.Title.Text = AmplificationFlourescenceTimeResources.XTimeAxisTitle;
            chartControl.Chart.AxisY.Title.Text = AmplificationFlourescenceTimeResources.YAxisTitle;
			
			Controls.Add(chartControl);
		}

		#endregion Constructors

		#region Public Methods

		public void SetDataSource(BindingList<RawDataSource> data, IEnumerable<string> dyeOrderDefinition)
		{
            chartControl.Chart.DyeOrderDefinition = dyeOrderDefinition;

            // Null data leaves the existing series unchanged, while the dye order above has
            // already been replaced.
            if (data != null)
            {
                chartControl.SetData(data, new BasicAnalysisSeriesDataCreator<RawDataSource>());
            }
		}

		#endregion Public Methods

		#region Protected Methods

		protected override void OnLoad(EventArgs e)
		{
			// The presenter must already be assigned. It pushes the data through SetDataSource
			// before the base load runs.
			_presenter.OnViewReady();
			base.OnLoad(e);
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AmplificationFluorescenceTimeView));
			this.SuspendLayout();
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "AmplificationFluorescenceCycleView";
			this.ResumeLayout(false);
		}

		#endregion

		#region Control Factory

		[CreateNew]
		public AmplificationFluorescenceTimeViewPresenter Presenter
		{
			get { return _presenter; }
			set 
			{
				// A null value keeps the current presenter; in either case the presenter's View is
				// pointed at this control.
				if (value != null)
					_presenter = value;
				_presenter.View = this;
			}
		}

		#endregion Control Factory

        #region IAmplificationFluorescenceTimeView Members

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
            // The filter is copied into an array so the saved settings stay fixed. When there is
            // no active filter, SelectedDyes stays unset.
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
            // Applies the dye selection immediately, whether or not the control has loaded.
            // Settings of another type, or with no selection, change nothing.
            var lcSettings = viewUserSettings as LcChartUserSettings;
            if (lcSettings != null && lcSettings.SelectedDyes != null)
            {
                chartControl.Chart.ActiveFilterValues = lcSettings.SelectedDyes;
            }
		}

		#endregion IUserSettingsSupport Members
	}
}
