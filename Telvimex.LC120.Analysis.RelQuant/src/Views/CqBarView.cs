/*
 * Shows a Cq bar chart built from the statistical rows of the relative quantification data model.
 * When the control loads it calls its presenter, which passes the model back through SetChartData;
 * only the model's StatisticalDataSource reaches the chart. The analytical views controller is
 * forwarded to the chart control. Bitmap export widens the bottom margin for the screenshot and
 * restores it afterwards.
 */
namespace Telvimex.LC120.Analysis.RelQuant.Views
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using Microsoft.Practices.CompositeUI.SmartParts;
    using Microsoft.Practices.ObjectBuilder;

    using Telvimex.LC120.Analysis.RelQuant.DataModel;
    using Telvimex.LC120.Infrastructure.Common.Controls.Charts;
    using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

    /// <summary>
    /// Provides an active view for the class CqBarViewPresenter.
    /// </summary>
    [SmartPart]
    public class CqBarView : UserControl, ICqBarView
    {
        /// <summary>
        /// Amount (in pixel) added to the bottom of screen shot during export.
        /// </summary>
        private const int BitmapExportBottomMargin = 100;
        /// <summary>
        /// Created in the constructor and docked to fill the control; all chart access goes through
        /// it.
        /// </summary>
        private readonly CqBarChartControl<RelQuantStatisticalRow, RelQuantDataSource, RelQuantGeneSettings, RelQuantSampleSettings> chartControl;

        private CqBarViewPresenter _presenter;

        private IContainer components;

        /// <summary>
        /// This property gets and sets the Presenter for the view.
        /// </summary>
        [CreateNew]
        public CqBarViewPresenter Presenter
        {
            get
            {
                return this._presenter;
            }
            // A null value is ignored, keeping any presenter already set; otherwise the new
            // presenter is linked back to this view.
            set
            {
                if (value != null)
                {
                    this._presenter = value;
                    this._presenter.View = this;
                }
            }
        }

        public AnalyticalViewsControllerBase AnalyticalViewsControllerBase
        {
            get
            {
                return this.chartControl.AnalyticalViewsControllerBase;
            }

            set
            {
                this.chartControl.AnalyticalViewsControllerBase = value;
            }
        }

        public CqBarView()
        {
            this.InitializeComponent();

            this.chartControl = new CqBarChartControl<RelQuantStatisticalRow, RelQuantDataSource, RelQuantGeneSettings, RelQuantSampleSettings>();
            this.chartControl.Dock = DockStyle.Fill;
            this.Controls.Add(this.chartControl);
        }

        /// <summary>
        /// Throws on a null model; only its statistical rows are charted.
        /// </summary>
        public void SetChartData(RelQuantDataModel dataModel)
        {
            if (dataModel == null)
            {
                throw new ArgumentNullException("dataModel");
            }

            this.chartControl.SetData(dataModel.StatisticalDataSource);
        }

        protected override void OnLoad(EventArgs e)
        {
            // Data is loaded through the presenter before base.OnLoad raises the Load event.
            this._presenter.OnViewReady();
            base.OnLoad(e);
        }

        /// <summary>
        /// Renders with a 100 pixel bottom margin and restores the old margin in finally whether or
        /// not rendering succeeds. For example, a margin of 10 is 100 in the bitmap and 10 again
        /// afterwards.
        /// </summary>
        public Bitmap CreateChartBitmap()
        {
            int oldBottom = this.chartControl.Chart.PlotAreaMargin.Bottom;
            try
            {
                // add margin for screenshot output
                this.chartControl.Chart.PlotAreaMargin.Bottom = BitmapExportBottomMargin;

                return this.chartControl.Chart.ChartToBitmap();
            }
            finally
            {
                this.chartControl.Chart.PlotAreaMargin.Bottom = oldBottom;
            }
        }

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

        /// <summary>
        /// Creates the components container that Dispose releases.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.AutoScaleMode = AutoScaleMode.Font;
        }
    }
}
