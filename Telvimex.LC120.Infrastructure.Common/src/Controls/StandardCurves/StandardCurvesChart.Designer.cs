using System.Diagnostics.CodeAnalysis;
using Telvimex.LC120.ControlKit;
using Telvimex.LC120.Infrastructure.Common.Utils;

namespace Telvimex.LC120.Infrastructure.Common.Controls.StandardCurves
{
    partial class StandardCurvesChart<TDataSource, TGeneSettings, TSampleSettings>
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private LcChart chartControl;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "Disposable item assigned to other object.")]
        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", Justification = "Only example texts. Not needed to place them to resources.")]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new CustomComponentResourceManager(typeof(StandardCurvesChart<,,>), "StandardCurvesChart");
            this.chartControl = new LcChart();
            this.SuspendLayout();
            // 
            // chartControl
            // 
            this.chartControl.AlphaPartSelectedSerieColor = ((byte)(155));
            this.chartControl.AlphaPartUnselectedSerieColor = ((byte)(75));
            this.chartControl.AreaMarksCustomTooltipFormat = "{0}";
            this.chartControl.BackColorFilterPanel = System.Drawing.Color.FromArgb(247, 245, 241);
            this.chartControl.DefaultSelectionBackColor = System.Drawing.Color.FromArgb(50, 173, 216, 230);
            resources.ApplyResources(this.chartControl, "chartControl");
            this.chartControl.EnableAreaMarking = true;
            this.chartControl.EnableCopyToClipboard = true;
            this.chartControl.EnableExport = true;
            this.chartControl.EnableHidingNonSelected = true;
            this.chartControl.EnableRangeSelection = true;
            this.chartControl.EnableShowLegend = true;
            this.chartControl.EnableZooming = true;
            this.chartControl.IsFilterPanelVisible = true;
            this.chartControl.IsTimeChart = false;
            this.chartControl.MarkingAreaCountLimit = 3;
            this.chartControl.Name = "chartControl";
            this.chartControl.SelectedSerieWidth = ((short)(3));
            this.chartControl.UnselectedSerieWidth = ((short)(2));
            this.chartControl.LegendRefresh += new System.EventHandler<LegendRefreshEventArgs>(this.ChartControlLegendRefresh);
            // 
            // StandardCurvesChart
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chartControl);
            this.Name = "StandardCurvesChart";
            this.ResumeLayout(false);
        }
    }
}
