namespace Telvimex.LC120.Analysis.EndpointGenotyping.Controls
{
    partial class ScatterPlot
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlBottom = new DevExpress.XtraEditors.XtraScrollableControl();
            this.pnlGeneSelector = new DevExpress.XtraEditors.XtraScrollableControl();
            this.cmbGene = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cuiStyleProvider = new Telvimex.DMCore.CUI.CUIStyleProvider();
            this.chart = new Telvimex.LC120.Infrastructure.Common.Controls.Charts.ScatterPlotChart();
            this.cycleSelector = new Telvimex.LC120.Analysis.EndpointGenotyping.Controls.CycleSelector();
            this.pnlBottom.SuspendLayout();
            this.pnlGeneSelector.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbGene.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlBottom
            // 
            this.pnlBottom.Appearance.BackColor = System.Drawing.Color.White;
            this.pnlBottom.Appearance.Options.UseBackColor = true;
            this.pnlBottom.AutoScroll = false;
            this.pnlBottom.Controls.Add(this.cycleSelector);
            this.pnlBottom.Controls.Add(this.pnlGeneSelector);
            this.cuiStyleProvider.SetCUIColorScheme(this.pnlBottom, new Telvimex.DMCore.CUI.CUIColorScheme());
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(0, 298);
            this.pnlBottom.LookAndFeel.SkinName = "CUI 30";
            this.pnlBottom.LookAndFeel.UseDefaultLookAndFeel = false;
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Padding = new System.Windows.Forms.Padding(7, 3, 7, 0);
            this.pnlBottom.Size = new System.Drawing.Size(438, 32);
            this.pnlBottom.TabIndex = 2;
            // 
            // pnlGeneSelector
            // 
            this.pnlGeneSelector.Appearance.BackColor = System.Drawing.Color.White;
            this.pnlGeneSelector.Appearance.Options.UseBackColor = true;
            this.pnlGeneSelector.AutoScroll = false;
            this.pnlGeneSelector.Controls.Add(this.cmbGene);
            this.cuiStyleProvider.SetCUIColorScheme(this.pnlGeneSelector, new Telvimex.DMCore.CUI.CUIColorScheme());
            this.pnlGeneSelector.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlGeneSelector.Location = new System.Drawing.Point(7, 3);
            this.pnlGeneSelector.LookAndFeel.SkinName = "CUI 30";
            this.pnlGeneSelector.LookAndFeel.UseDefaultLookAndFeel = false;
            this.pnlGeneSelector.Name = "pnlGeneSelector";
            this.pnlGeneSelector.Padding = new System.Windows.Forms.Padding(0, 4, 5, 0);
            this.pnlGeneSelector.Size = new System.Drawing.Size(198, 29);
            this.pnlGeneSelector.TabIndex = 4;
            // 
            // cmbGene
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.cmbGene, new Telvimex.DMCore.CUI.CUIColorScheme());
            this.cmbGene.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbGene.Location = new System.Drawing.Point(0, 4);
            this.cmbGene.Name = "cmbGene";
            this.cmbGene.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbGene.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbGene.ShowToolTips = false;
            this.cmbGene.Size = new System.Drawing.Size(193, 20);
            this.cmbGene.TabIndex = 0;
            // 
            // chart
            // 
            this.chart.AlphaPartSelectedSerieColor = ((byte)(155));
            this.chart.AlphaPartUnselectedSerieColor = ((byte)(75));
            this.chart.AreaMarksCustomTooltipFormat = "{0}";
            this.chart.BackColorFilterPanel = System.Drawing.Color.White;
            this.cuiStyleProvider.SetCUIColorScheme(this.chart, new Telvimex.DMCore.CUI.CUIColorScheme());
            this.chart.DefaultSelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(173)))), ((int)(((byte)(216)))), ((int)(((byte)(230)))));
            this.chart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chart.EnableAreaMarking = true;
            this.chart.EnableAxisScaling = false;
            this.chart.EnableCopyToClipboard = true;
            this.chart.EnableExport = true;
            this.chart.EnableHidingNonSelected = true;
            this.chart.EnableRangeSelection = true;
            this.chart.EnableShowLegend = false;
            this.chart.EnableZooming = true;
            this.chart.IsFilterPanelVisible = true;
            this.chart.IsLegendVisible = false;
            this.chart.IsTimeChart = false;
            this.chart.Location = new System.Drawing.Point(0, 0);
            this.chart.MarkingAreaCountLimit = 3;
            this.chart.Name = "chart";
            this.chart.SelectedSerieWidth = ((short)(3));
            this.chart.Size = new System.Drawing.Size(438, 298);
            this.chart.TabIndex = 3;
            this.chart.UnselectedSerieWidth = ((short)(2));
            this.chart.UpperToolBarVisible = true;
            // 
            // cycleSelector
            // 
            this.cycleSelector.Appearance.BackColor = System.Drawing.Color.White;
            this.cycleSelector.Appearance.Options.UseBackColor = true;
            this.cuiStyleProvider.SetCUIColorScheme(this.cycleSelector, new Telvimex.DMCore.CUI.CUIColorScheme());
            this.cycleSelector.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cycleSelector.Location = new System.Drawing.Point(205, 3);
            this.cycleSelector.LookAndFeel.UseDefaultLookAndFeel = false;
            this.cycleSelector.Name = "cycleSelector";
            this.cycleSelector.Padding = new System.Windows.Forms.Padding(10, 1, 2, 1);
            this.cycleSelector.Size = new System.Drawing.Size(226, 29);
            this.cycleSelector.TabIndex = 1;
            // 
            // ScatterPlot
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chart);
            this.Controls.Add(this.pnlBottom);
            this.cuiStyleProvider.SetCUIColorScheme(this, new Telvimex.DMCore.CUI.CUIColorScheme());
            this.LookAndFeel.SkinName = "CUI 30";
            this.LookAndFeel.UseDefaultLookAndFeel = false;
            this.Name = "ScatterPlot";
            this.Size = new System.Drawing.Size(438, 330);
            this.pnlBottom.ResumeLayout(false);
            this.pnlGeneSelector.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmbGene.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraEditors.XtraScrollableControl pnlBottom;
        private CycleSelector cycleSelector;
        private DevExpress.XtraEditors.ComboBoxEdit cmbGene;
        private Infrastructure.Common.Controls.Charts.ScatterPlotChart chart;
        private DevExpress.XtraEditors.XtraScrollableControl pnlGeneSelector;
        private Telvimex.DMCore.CUI.CUIStyleProvider cuiStyleProvider;

    }
}
