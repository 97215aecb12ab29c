namespace Telvimex.LC120.InstrumentManager.Controls
{
    public partial class OnlineMonitor
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private Telvimex.LC120.ControlKit.LcPanel headerPanel;
        private DevExpress.XtraEditors.LabelControl lblEndValue;
        private DevExpress.XtraEditors.LabelControl lblEnd;
        private DevExpress.XtraEditors.LabelControl lblStartValue;
        private DevExpress.XtraEditors.LabelControl lblStartText;
        private DevExpress.XtraEditors.ProgressBarControl experimentProgressBar;
        private Telvimex.LC120.ControlKit.LcPanel contentPanel;
        private Telvimex.LC120.ControlKit.LcPanel runningProgramPanel;
        private DevExpress.XtraEditors.LabelControl lblProgramName;
        private Telvimex.LC120.ControlKit.LcChart chart;
        private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxErrorProvider1;
        private DevExpress.XtraEditors.ButtonEdit lblErrorLine2;
        private DevExpress.XtraEditors.ButtonEdit lblErrorLine1;

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OnlineMonitor));
            this.headerPanel = new Telvimex.LC120.ControlKit.LcPanel();
            this.lblEndValue = new DevExpress.XtraEditors.LabelControl();
            this.lblEnd = new DevExpress.XtraEditors.LabelControl();
            this.lblStartValue = new DevExpress.XtraEditors.LabelControl();
            this.lblStartText = new DevExpress.XtraEditors.LabelControl();
            this.experimentProgressBar = new DevExpress.XtraEditors.ProgressBarControl();
            this.contentPanel = new Telvimex.LC120.ControlKit.LcPanel();
            this.chart = new Telvimex.LC120.ControlKit.LcChart();
            this.runningProgramPanel = new Telvimex.LC120.ControlKit.LcPanel();
            this.lblProgramName = new DevExpress.XtraEditors.LabelControl();
            this.dxErrorProvider1 = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider();
            this.lblErrorLine1 = new DevExpress.XtraEditors.ButtonEdit();
            this.lblErrorLine2 = new DevExpress.XtraEditors.ButtonEdit();
            ((System.ComponentModel.ISupportInitialize)(this.headerPanel)).BeginInit();
            this.headerPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.experimentProgressBar.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.contentPanel)).BeginInit();
            this.contentPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.runningProgramPanel)).BeginInit();
            this.runningProgramPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblErrorLine1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblErrorLine2.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // headerPanel
            // 
            this.headerPanel.Appearance.BackColor = System.Drawing.Color.FromArgb(212, 226, 239);
            this.headerPanel.Appearance.Options.UseBackColor = true;
            this.headerPanel.Controls.Add(this.lblEndValue);
            this.headerPanel.Controls.Add(this.lblEnd);
            this.headerPanel.Controls.Add(this.lblStartValue);
            this.headerPanel.Controls.Add(this.lblStartText);
            this.headerPanel.Controls.Add(this.experimentProgressBar);
            resources.ApplyResources(this.headerPanel, "headerPanel");
            this.headerPanel.LookAndFeel.SkinName = "CUI 30";
            this.headerPanel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.headerPanel.Name = "headerPanel";
            // 
            // lblEndValue
            // 
            resources.ApplyResources(this.lblEndValue, "lblEndValue");
            this.lblEndValue.LookAndFeel.SkinName = "CUI 30";
            this.lblEndValue.LookAndFeel.UseDefaultLookAndFeel = false;
            this.lblEndValue.Name = "lblEndValue";
            // 
            // lblEnd
            // 
            resources.ApplyResources(this.lblEnd, "lblEnd");
            this.lblEnd.LookAndFeel.SkinName = "CUI 30";
            this.lblEnd.LookAndFeel.UseDefaultLookAndFeel = false;
            this.lblEnd.Name = "lblEnd";
            // 
            // lblStartValue
            // 
            resources.ApplyResources(this.lblStartValue, "lblStartValue");
            this.lblStartValue.LookAndFeel.SkinName = "CUI 30";
            this.lblStartValue.LookAndFeel.UseDefaultLookAndFeel = false;
            this.lblStartValue.Name = "lblStartValue";
            // 
            // lblStartText
            // 
            resources.ApplyResources(this.lblStartText, "lblStartText");
            this.lblStartText.LookAndFeel.SkinName = "CUI 30";
            this.lblStartText.LookAndFeel.UseDefaultLookAndFeel = false;
            this.lblStartText.Name = "lblStartText";
            // 
            // experimentProgressBar
            // 
            resources.ApplyResources(this.experimentProgressBar, "experimentProgressBar");
            this.experimentProgressBar.Name = "experimentProgressBar";
            this.experimentProgressBar.Properties.LookAndFeel.SkinName = "CUI 30";
            this.experimentProgressBar.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.experimentProgressBar.Properties.PercentView = false;
            this.experimentProgressBar.Properties.ProgressViewStyle = DevExpress.XtraEditors.Controls.ProgressViewStyle.Broken;
            this.experimentProgressBar.Properties.ShowTitle = true;
            // 
            // contentPanel
            // 
            resources.ApplyResources(this.contentPanel, "contentPanel");
            this.contentPanel.Appearance.BackColor = System.Drawing.Color.FromArgb(212, 226, 239);
            this.contentPanel.Appearance.Options.UseBackColor = true;
            this.contentPanel.Controls.Add(this.chart);
            this.contentPanel.Controls.Add(this.runningProgramPanel);
            this.contentPanel.LookAndFeel.SkinName = "CUI 30";
            this.contentPanel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.contentPanel.Name = "contentPanel";
            // 
            // chart
            // 
            this.chart.AlphaPartSelectedSerieColor = 155;
            this.chart.AlphaPartUnselectedSerieColor = 75;
            this.chart.AreaMarksCustomTooltipFormat = "{0}";
            this.chart.BackColorFilterPanel = System.Drawing.Color.White;
            this.chart.DefaultSelectionBackColor = System.Drawing.Color.FromArgb(50, 173, 216, 230);
            resources.ApplyResources(this.chart, "chart");
            this.chart.EnableAreaMarking = false;
            this.chart.EnableAxisScaling = false;
            this.chart.EnableCopyToClipboard = true;
            this.chart.EnableExport = true;
            this.chart.EnableHidingNonSelected = false;
            this.chart.EnableRangeSelection = false;
            this.chart.EnableShowLegend = true;
            this.chart.EnableZooming = true;
            this.chart.IsFilterPanelVisible = true;
            this.chart.IsLegendVisible = false;
            this.chart.IsTimeChart = false;
            this.chart.LookAndFeel.SkinName = "CUI 30";
            this.chart.LookAndFeel.UseDefaultLookAndFeel = false;
            this.chart.MarkingAreaCountLimit = 3;
            this.chart.Name = "chart";
            this.chart.SelectedSerieWidth = 3;
            this.chart.UnselectedSerieWidth = 2;
            this.chart.UpperToolBarVisible = true;
            // 
            // runningProgramPanel
            // 
            this.runningProgramPanel.Appearance.BackColor = System.Drawing.Color.FromArgb(212, 226, 239);
            this.runningProgramPanel.Appearance.Options.UseBackColor = true;
            this.runningProgramPanel.Controls.Add(this.lblProgramName);
            resources.ApplyResources(this.runningProgramPanel, "runningProgramPanel");
            this.runningProgramPanel.LookAndFeel.SkinName = "CUI 30";
            this.runningProgramPanel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.runningProgramPanel.Name = "runningProgramPanel";
            // 
            // lblProgramName
            // 
            resources.ApplyResources(this.lblProgramName, "lblProgramName");
            this.lblProgramName.LookAndFeel.SkinName = "CUI 30";
            this.lblProgramName.LookAndFeel.UseDefaultLookAndFeel = false;
            this.lblProgramName.Name = "lblProgramName";
            // 
            // dxErrorProvider1
            // 
            this.dxErrorProvider1.ContainerControl = this;
            // 
            // lblErrorLine1
            // 
            resources.ApplyResources(this.lblErrorLine1, "lblErrorLine1");
            this.lblErrorLine1.Name = "lblErrorLine1";
            this.lblErrorLine1.Properties.AllowFocused = false;
            this.lblErrorLine1.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(195, 213, 233);
            this.lblErrorLine1.Properties.Appearance.Options.UseBackColor = true;
            this.lblErrorLine1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.lblErrorLine1.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // 
            // lblErrorLine2
            // 
            resources.ApplyResources(this.lblErrorLine2, "lblErrorLine2");
            this.lblErrorLine2.Name = "lblErrorLine2";
            this.lblErrorLine2.Properties.AllowFocused = false;
            this.lblErrorLine2.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(195, 213, 233);
            this.lblErrorLine2.Properties.Appearance.Options.UseBackColor = true;
            this.lblErrorLine2.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.lblErrorLine2.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // 
            // OnlineMonitor
            // 
            this.Appearance.BackColor = System.Drawing.Color.FromArgb(195, 213, 233);
            this.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblErrorLine2);
            this.Controls.Add(this.lblErrorLine1);
            this.Controls.Add(this.contentPanel);
            this.Controls.Add(this.headerPanel);
            this.LookAndFeel.SkinName = "CUI 30";
            this.LookAndFeel.UseDefaultLookAndFeel = false;
            this.Name = "OnlineMonitor";
            ((System.ComponentModel.ISupportInitialize)(this.headerPanel)).EndInit();
            this.headerPanel.ResumeLayout(false);
            this.headerPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.experimentProgressBar.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.contentPanel)).EndInit();
            this.contentPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.runningProgramPanel)).EndInit();
            this.runningProgramPanel.ResumeLayout(false);
            this.runningProgramPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblErrorLine1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblErrorLine2.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
