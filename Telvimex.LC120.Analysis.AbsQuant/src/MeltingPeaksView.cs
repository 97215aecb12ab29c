using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Telvimex.LC120.Analysis.AbsQuant.DataModel;
using Telvimex.LC120.ControlKit;
using Telvimex.LC120.Infrastructure.Common;
using Telvimex.LC120.Infrastructure.Common.Controls.Charts;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Bitmap = System.Drawing.Bitmap;
using Point = System.Drawing.Point;

namespace Telvimex.LC120.Analysis.AbsQuant
{
	/// <summary>
	/// View for the Melting peaks
	/// </summary>
	[SmartPart]
	public class MeltingPeaksView : DevExpress.XtraEditors.XtraUserControl, IMeltingPeaksView, IUserSettingsSupport
	{
        /// <summary>
        /// Bottom plot-area margin used only while rendering the export bitmap; the on-screen
        /// margin is restored afterwards.
        /// </summary>
        private const int BitmapExportBottomMargin = 65; // Bitmap is scaled by setting PlotAreaMargin.Bottom

        /// <summary>
        /// Chart control to display analysis data
        /// </summary>
        private BasicAnalysisChartControl<AbsQuantDataSource, LcChart> chartControl;

        /// <summary>
        /// Boolean to check whether the view has been loaded
        /// </summary>
        private bool loaded = false;

        /// <summary>
        /// Chart user settings (during view initialization)
        /// </summary>
        private LcChartUserSettings settings = null;

        /// <summary>
        /// Presenter of this view
        /// </summary>
        private MeltingPeaksViewPresenter _presenter;
        
		/// <summary>
        /// Default ctor
        /// </summary>
		public MeltingPeaksView()
		{
			InitializeComponent();
            // The chart is created in code and docked to fill the whole view.
            chartControl = new BasicAnalysisChartControl<AbsQuantDataSource, LcChart>(new LcChart());
            chartControl.Chart.AxisX.Title.Text = MeltingPeaksResource.XAxisTitle;
            chartControl.Chart.AxisY.Title.Text = MeltingPeaksResource.YAxisTitle;
            chartControl.Dock = System.Windows.Forms.DockStyle.Fill;
            Controls.Add(chartControl);
		}

	    /// <summary>
        /// Called when view is loaded.
        /// Prepare view for display.
	    /// </summary>
	    /// <param name="e">Event arguments (empty)</param>
	    protected override void OnLoad(EventArgs e)
	    {
	        // The presenter loads the model and calls SetData here, so the chart has its dye order
	        // and data before base.OnLoad raises Load.
	        _presenter.OnViewReady();

            base.OnLoad(e);

            // If user settings were loaded before view was loaded, set them now
            if (settings != null && settings.SelectedDyes != null)
            {
                // Stored dyes are applied after the data is set, so the filter acts on the loaded
                // series.
                chartControl.Chart.ActiveFilterValues = settings.SelectedDyes;
            }

            // Set last: from here on InitializeFromUserSettings applies settings directly instead
            // of storing them for OnLoad.
            loaded = true;
	    }
	    
		/// <summary>
        /// Gets / sets AnalyticalViewsControllerBase
        /// </summary>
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

		/// <summary>
        /// Gets / sets LegendVisible
        /// </summary>
		[DefaultValue(false)]
	    public bool LegendVisible
        {
            get
            {
                return chartControl.Chart.IsLegendVisible;
            }
	        set
	        {
                chartControl.Chart.IsLegendVisible = value;
	        }
	    }

        /// <summary>
        /// Set AbsQuant data
        /// </summary>
        /// <param name="dataModel">AbsQuant data model</param>
	    public void SetData(AbsQuantDataModel dataModel)
	    {
	        // A null model throws here; the presenter passes the result of an "as" cast, so a
	        // missing or wrongly typed state entry ends up here.
	        if (dataModel == null)
	        {
	            throw new ArgumentNullException("dataModel");
	        }

            // Initialize chart
            chartControl.Chart.DyeOrderDefinition = dataModel.DyeOrderDefinition;

	        // Without a data source only the dye order is applied and the chart keeps its previous
	        // series.
	        if (dataModel.DataSource != null)
	        {
                chartControl.SetData(dataModel.DataSource, new BasicAnalysisSeriesDataCreator<AbsQuantDataSource>(AnalysisChartLinesType.Curve, dataModel.MeltingPointsToLeaveOutCount));
	        }
	    }

        /// <summary>
        /// Create Bitmap with high resolution
        /// </summary>
        /// <returns></returns>
        public Bitmap CreateChartBitmap()
        {
            // The caller's bottom margin is saved so the on-screen layout is unchanged once the
            // export is done.
            int bottomMarginOrig = chartControl.Chart.PlotAreaMargin.Bottom; 
            try
            {
                // The export margin replaces the on-screen one only for the time of ChartToBitmap.
                chartControl.Chart.PlotAreaMargin.Bottom = BitmapExportBottomMargin; 
                return chartControl.Chart.ChartToBitmap(); 
            }
            finally
            {
                // Restored in finally so a failing ChartToBitmap never leaves the on-screen chart
                // with the export margin.
                chartControl.Chart.PlotAreaMargin.Bottom = bottomMarginOrig; 
            }
        }


	    #region IUserSettingsSupport Member

        /// <summary>
        /// Retrieves the user settings for this view
        /// </summary>
        /// <returns>Chart user settings</returns>
        public ViewUserSettingsBase GetUserSettings()
        {
            // A null filter leaves SelectedDyes unset; otherwise it is copied to an array so later
            // filter changes do not alter the saved settings.
            System.Collections.Generic.IEnumerable<string> dyes = this.chartControl.Chart.ActiveFilterValues;
            LcChartUserSettings configuration = new LcChartUserSettings();
            if (dyes != null)
            {
                configuration.SelectedDyes = dyes.ToArray<string>();
            }
            return configuration;
        }

        /// <summary>
        /// Initializes the layout view with the specified user settings.
        /// </summary>
        /// <param name="viewUserSettings">Chart user settings</param>
        public void InitializeFromUserSettings(ViewUserSettingsBase viewUserSettings)
        {
            // The layout handling might take place before or after the View is loaded and initialized.
            // In case View was loaded, apply the user settings now
            if (loaded)
            {
                LcChartUserSettings localSettings = viewUserSettings as LcChartUserSettings;
                // Settings of another type, or without a dye selection, leave the current filter
                // as it is.
                if ((localSettings == null) || (localSettings.SelectedDyes == null))
                {
                    return;
                }
                this.chartControl.Chart.ActiveFilterValues = localSettings.SelectedDyes;
            }
            else
            {
                // Store user settings for later processing in OnLoad method
                settings = viewUserSettings as LcChartUserSettings;
            }
        }

	    #endregion

        #region IDisposable Members

        /// <summary>
        /// Release all resources
        /// </summary>
        /// <param name="disposing">Managed resources are released if true, unmanaged resources are released if false</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The presenter is null when no Presenter was ever injected.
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

        #endregion IDisposable Members

        #region Component Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion

        #region IPresentableView<MeltingPeaksViewPresenter> Member

        /// <summary>
        /// Gets / sets Presenter
        /// </summary>
        [CreateNew]
        public MeltingPeaksViewPresenter Presenter
        {
            get
            {
                return this._presenter;
            }
            set
            {
                // A null value is ignored, so the current presenter stays linked to this view.
                if (value != null)
                {
                    this._presenter = value;
                    // Links back so the presenter's View calls reach this instance.
                    this._presenter.View = this;
                }
            }
        }

        #endregion
    }
}
