using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Telvimex.LC120.Analysis.AbsQuant.DataModel;
using Telvimex.LC120.Infrastructure.Common.Controls.Charts;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

namespace Telvimex.LC120.Analysis.AbsQuant
{
    [SmartPart]
    public class CqBarView : UserControl, ICqBarView
    {
        #region Constants

        private const int BitmapExportBottomMargin = 100;

        #endregion Constants

        #region Private Member Variables

        private CqBarChartControl<AbsQuantStatisticalRow, AbsQuantDataSource, AbsQuantGeneSettings, AbsQuantSampleSettings> chartControl;
        private CqBarViewPresenter _presenter;
        private System.ComponentModel.IContainer components;

        #endregion Private Member Variables

        #region Constructors

        public CqBarView()
        {
            this.InitializeComponent();
            this.chartControl = new CqBarChartControl<AbsQuantStatisticalRow, AbsQuantDataSource, AbsQuantGeneSettings, AbsQuantSampleSettings>();
            // CqBarChartControl parameters customization.
            this.chartControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Controls.Add(this.chartControl);
        }

        #endregion Constructors

        #region Public Properties

        public AnalyticalViewsControllerBase AnalyticalViewsControllerBase
        {
            get { return this.chartControl.AnalyticalViewsControllerBase; }
            set { this.chartControl.AnalyticalViewsControllerBase = value; }
        }

        #endregion Public Properties

        #region ICqBarView Members

        /// <summary>
        /// Sets the chart source.
        /// </summary>
        /// <param name="dataModel">DataModel used to populate data source.</param>
        public void SetChartData(Telvimex.LC120.Analysis.AbsQuant.DataModel.AbsQuantDataModel dataModel)
        {
            if (dataModel == null)
            {
                throw new ArgumentNullException("dataModel");
            }
            this.chartControl.SetData(dataModel.StatisticalDataSource);
        }

        #endregion ICqBarView Members

        #region Overrides of UserControl

        protected override void OnLoad(EventArgs e)
        {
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

        #endregion Overrides of UserControl

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion

        #region CSmartPartInfo Members

        [Microsoft.Practices.ObjectBuilder.CreateNew()]
        public CqBarViewPresenter Presenter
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

        public Bitmap CreateChartBitmap()
        {
            int bottomMargin = this.chartControl.Chart.PlotAreaMargin.Bottom;
            try
            {
                this.chartControl.Chart.PlotAreaMargin.Bottom = BitmapExportBottomMargin;
                return this.chartControl.Chart.ChartToBitmap();
            }
            finally
            {
                this.chartControl.Chart.PlotAreaMargin.Bottom = bottomMargin;
            }
        }
        #endregion CSmartPartInfo Members
    }
}
