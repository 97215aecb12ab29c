namespace Telvimex.LC120.Analysis.EndpointGenotyping
{
    using System;

    using Microsoft.Practices.CompositeUI.SmartParts;
    using Microsoft.Practices.ObjectBuilder;

    using Telvimex.LC120.Analysis.EndpointGenotyping.Controls;
    using Telvimex.LC120.Analysis.EndpointGenotyping.DataModel;
    using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;
    using Telvimex.LC120.Infrastructure.Interface;
    using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

    /// <summary>
    /// The Endpoint Fluorescence View.
    /// </summary>
    [SmartPart]
    public partial class EndpointFluorescenceView : DevExpress.XtraEditors.XtraUserControl, IEndpointFluorescenceView, IUserSettingsSupport
    {
        private ScatterPlot chart;

        private EndpointFluorescenceViewPresenter _presenter;

        /// <summary>
        /// Gets or sets the analytical views controller base.
        /// This view does not keep the controller; the getter always returns null.
        /// </summary>
        public AnalyticalViewsControllerBase AnalyticalViewsControllerBase
        {
            get
            {
                // Whatever the ViewFactory or presenter assigns is dropped, so the presenter's
                // getter always reads null.
                return null;
            }

            set
            {
            }
        }

        /// <summary>
        /// Gets or sets the EndpointGenotyping Service.
        /// </summary>
        /// <value>
        /// The endpoint genotyping setup service.
        /// </value>
        public EndpointGenotypingWorkItemController EndpointGenotypingWorkItemController
        {
            get
            {
                return this.chart.EndpointGenotypingWorkItemController;
            }

            set
            {
                // Null is ignored, so a controller that was set before is never cleared.
                if (value != null)
                {
                    this.chart.EndpointGenotypingWorkItemController = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the presenter of this view.
        /// </summary>
        [CreateNew]
        public EndpointFluorescenceViewPresenter Presenter
        {
            get
            {
                return this._presenter;
            }

            set
            {
                this._presenter = value;
                this._presenter.View = this;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EndpointFluorescenceView"/> class.
        /// </summary>
        public EndpointFluorescenceView()
        {
            this.InitializeComponent();
            this.chart = new ScatterPlot();
            this.chart.Dock = System.Windows.Forms.DockStyle.Fill;

            this.Controls.Add(this.chart);
        }

        /// <summary>
        /// Sets the data source of the plot.
        /// </summary>
        /// <param name="data">
        /// provides the new data source
        /// </param>
        public void SetDataSource(EndpointGenotypingDataModel data)
        {
            this.chart.SetDataSource(data);
        }

        /// <summary>
        /// Handles the Load event.
        /// This includes in invoking the Presenter&apos;s OnViewReady method.
        /// </summary>
        /// <param name="e">
        /// Arguments associated with the event.
        /// </param>
        protected override void OnLoad(EventArgs e)
        {
            // The presenter runs first, so data and the controller reach the chart before the base
            // Load event fires.
            this._presenter.OnViewReady();
            base.OnLoad(e);
        }

        /// <summary>
        /// Gets the user settings.
        /// </summary>
        /// <returns>Returns the user setting as Dictionary of ViewUserSettingsID and a value.</returns>
        public ViewUserSettingsBase GetUserSettings()
        {
            // Only the selected gene is kept for this view.
            return new ScatterPlotUserSettings
            {
                SelectedGene = this.chart.SelectedGene
            };
        }

        /// <summary>
        /// Initializes the user settings onto control.
        /// </summary>
        /// <param name="viewUserSettings">The user settings for the control.</param>
        public void InitializeFromUserSettings(ViewUserSettingsBase viewUserSettings)
        {
            var scatterPlotUserSettings = viewUserSettings as ScatterPlotUserSettings;
            // Settings of any other type are ignored, and the chart keeps its current state.
            if (scatterPlotUserSettings != null)
            {
                this.chart.InitializeFromUserSettings(scatterPlotUserSettings);
            }
        }

        /// <summary>
        /// Releases all resources used by the System.ComponentModel.Component.
        /// </summary>
        /// <param name="disposing">
        /// true to release both managed and unmanaged resources; false to release only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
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
    }
}
