/*
 * A WinForms control that charts a sample's fluorescence over time. It uses
 * FluorescenceDataCreator, so amplification and melting points appear as one series, and the
 * melting points are thinned per step. Its presenter is injected through the Presenter property
 * and, on load, passes the whole raw data model to SetData. Dye filter selections are saved as
 * user settings and applied back to the chart as soon as they are received.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Telvimex.LC120.ControlKit;
using Telvimex.LC120.Infrastructure.Common.Controls.Charts;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;
using System;
using Telvimex.LC120.RawData.Views.FluorescenceTimeView;
using System.Linq;

namespace Telvimex.LC120.RawData
{
    [SmartPart]
    public class FluorescenceTimeView : UserControl, IFluorescenceTimeView, IUserSettingsSupport
    {
        #region Fields

        private BasicAnalysisChartControl<RawDataSource, LcChart> chartControl;

        private IContainer components;
        #endregion Fields

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the FluorescenceTimeView class.
        /// </summary>
        public FluorescenceTimeView()
            : base()
        {
            InitializeComponent();
            chartControl = new BasicAnalysisChartControl<RawDataSource, LcChart>(new LcChart());
            chartControl.Dock = System.Windows.Forms.DockStyle.Fill;
            // Time mode makes the X axis time-based, which suits the time-sorted points produced
            // by FluorescenceDataCreator.
            chartControl.Chart.IsTimeChart = true;
            chartControl.Chart.AxisX.Title.Text = FluorescenceTimeViewResources.XTimeAxisTitle;
            chartControl.Chart.AxisY.Title.Text = FluorescenceTimeViewResources.YAxisTitle;
            Controls.Add(chartControl);
        }

        #endregion Constructors

        #region Public Methods

        public void SetData(RawDataModel dataModel)
        {
            // dataModel is used without a null check here, so callers must pass a model; the
            // presenter only calls this with a non-null one.
            chartControl.Chart.DyeOrderDefinition = dataModel.DyeOrderDefinition;

            if (dataModel.DataSource != null)
            {
                // The creator takes the model's melting steps and throws ArgumentNullException if
                // they are null, so a model with data must also have its steps set.
                chartControl.SetData(dataModel.DataSource, new FluorescenceDataCreator<RawDataSource>(dataModel.MeltingSteps));
            }
        }


    

        protected override void OnLoad(EventArgs e)
        {
            // The presenter must have been assigned through the Presenter property before load; it
            // calls SetData with the stored model.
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

        /// <summary>
        /// Creates the components container that Dispose later disposes.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion

        #region Control Factory

        /// <summary>
        /// Assigned through the Presenter property; OnLoad and Dispose use it.
        /// </summary>
        private FluorescenceTimeViewPresenter _presenter;

        [CreateNew]
        public FluorescenceTimeViewPresenter Presenter
        {
            get { return _presenter; }
            set
            {
                // A null value keeps the current presenter; the presenter's View is still set to
                // this control afterward.
                if (value != null)
                {
                    _presenter = value;
                }
                _presenter.View = this;
            }
        }

        #endregion Control Factory

        #region IFluorescenceTimeView Members

        public Telvimex.LC120.Infrastructure.Interface.BusinessEntities.AnalyticalViewsControllerBase AnalyticalViewsControllerBase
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
            // Copied with ToArray so the settings hold a snapshot of the filter. A null filter
            // leaves SelectedDyes unset.
            var selectedDyes = chartControl.Chart.ActiveFilterValues;

            LcChartUserSettings userSettings = new LcChartUserSettings();
            if (selectedDyes != null)
            {
                userSettings.SelectedDyes = selectedDyes.ToArray();
            }

            return userSettings;
        }

        public void InitializeFromUserSettings(ViewUserSettingsBase viewUserSettings)
        {
            // The selection is applied at once, with no check for whether data has loaded. Other
            // settings types are ignored.
            var lcSettings = viewUserSettings as LcChartUserSettings;
            if (lcSettings != null && lcSettings.SelectedDyes != null)
            {
                chartControl.Chart.ActiveFilterValues = lcSettings.SelectedDyes;
            }
        }

        #endregion IUserSettingsSupport Members
    }
}
