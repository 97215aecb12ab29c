using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using Telvimex.DMCore.CUI;
using DevExpress.XtraEditors;
using Telvimex.LC120.ControlKit;
using Telvimex.LC120.ControlKit.Charts;
using System.ComponentModel;

namespace Telvimex.LC120.RunEditor.Controls
{
    partial class GradientDetails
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GradientDetails));
            CUIColorScheme cuiColorScheme1 = new CUIColorScheme();
            CUIColorScheme cuiColorScheme3 = new CUIColorScheme();
            CUIColorScheme cuiColorScheme4 = new CUIColorScheme();
            CUIColorScheme cuiColorScheme5 = new CUIColorScheme();
            this.lcChartGradient = new LcChart();
            this.lblColumn = new DevExpress.XtraEditors.LabelControl();
            this.pnlColumnTemperature = new LcPanel();
            this.lblTemperature = new DevExpress.XtraEditors.LabelControl();
            this.buttonPanel = new LcGroupPanel();
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.contentPanel = new LcPanel();
            this.cuiButtonProvider1 = new CUIButtonProvider();
            this.cuiStyleProvider1 = new CUIStyleProvider();
            ((System.ComponentModel.ISupportInitialize)(this.pnlColumnTemperature)).BeginInit();
            this.pnlColumnTemperature.SuspendLayout();
            this.buttonPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.contentPanel)).BeginInit();
            this.contentPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // lcChartGradient
            // 
            this.lcChartGradient.AlphaPartSelectedSerieColor = ((byte)(155));
            this.lcChartGradient.AlphaPartUnselectedSerieColor = ((byte)(75));
            this.lcChartGradient.BackColorFilterPanel = System.Drawing.Color.White;
            this.cuiStyleProvider1.SetCUIColorScheme(this.lcChartGradient, cuiColorScheme1);
            this.lcChartGradient.DefaultSelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(173)))), ((int)(((byte)(216)))), ((int)(((byte)(230)))));
            resources.ApplyResources(this.lcChartGradient, "lcChartGradient");
            this.lcChartGradient.EnableAreaMarking = false;
            this.lcChartGradient.EnableCopyToClipboard = false;
            this.lcChartGradient.EnableExport = false;
            this.lcChartGradient.EnableHidingNonSelected = false;
            this.lcChartGradient.EnableRangeSelection = false;
            this.lcChartGradient.EnableShowLegend = false;
            this.lcChartGradient.EnableZooming = false;
            this.lcChartGradient.IsFilterPanelVisible = false;
            this.lcChartGradient.IsTimeChart = false;
            this.lcChartGradient.LookAndFeel.UseDefaultLookAndFeel = false;
            this.lcChartGradient.MarkingAreaCountLimit = 3;
            this.lcChartGradient.Name = "lcChartGradient";
            this.lcChartGradient.SelectedSerieWidth = 3;
            this.lcChartGradient.UnselectedSerieWidth = 2;
            // 
            // lblColumn
            // 
            this.lblColumn.Appearance.Options.UseTextOptions = true;
            this.lblColumn.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblColumn.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.lblColumn, "lblColumn");
            this.lblColumn.LookAndFeel.UseDefaultLookAndFeel = false;
            this.lblColumn.Name = "lblColumn";
            this.lblColumn.ShowToolTips = false;
            // 
            // pnlColumnTemperature
            // 
            this.pnlColumnTemperature.Appearance.BackColor = System.Drawing.Color.White;
            this.pnlColumnTemperature.Appearance.Options.UseBackColor = true;
            this.pnlColumnTemperature.Controls.Add(this.lblTemperature);
            this.pnlColumnTemperature.Controls.Add(this.lblColumn);
            resources.ApplyResources(this.pnlColumnTemperature, "pnlColumnTemperature");
            this.pnlColumnTemperature.Name = "pnlColumnTemperature";
            // 
            // lblTemperature
            // 
            this.lblTemperature.Appearance.Options.UseTextOptions = true;
            this.lblTemperature.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblTemperature.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.lblTemperature, "lblTemperature");
            this.lblTemperature.LookAndFeel.UseDefaultLookAndFeel = false;
            this.lblTemperature.Name = "lblTemperature";
            this.lblTemperature.ShowToolTips = false;
            // 
            // buttonPanel
            // 
            this.buttonPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.buttonPanel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.buttonPanel.Controls.Add(this.btnClose);
            this.cuiStyleProvider1.SetCUIColorScheme(this.buttonPanel, cuiColorScheme3);
            resources.ApplyResources(this.buttonPanel, "buttonPanel");
            this.buttonPanel.HeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(238)))), ((int)(((byte)(245)))));
            this.buttonPanel.HeaderPanelHeight = 0;
            this.buttonPanel.Name = "buttonPanel";
            // 
            // btnClose
            // 
            this.cuiButtonProvider1.SetButtonKind(this.btnClose, Telvimex.DMCore.CUI.ButtonKind.Default);
            this.cuiStyleProvider1.SetCUIColorScheme(this.btnClose, cuiColorScheme4);
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.LookAndFeel.SkinName = "CUI 30";
            this.btnClose.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnClose.Name = "btnClose";
            // 
            // contentPanel
            // 
            this.contentPanel.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.contentPanel.Appearance.Options.UseBackColor = true;
            this.contentPanel.Controls.Add(this.lcChartGradient);
            this.contentPanel.Controls.Add(this.pnlColumnTemperature);
            resources.ApplyResources(this.contentPanel, "contentPanel");
            this.contentPanel.Name = "contentPanel";
            // 
            // GradientDetails
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ControlBox = false;
            this.Controls.Add(this.contentPanel);
            this.Controls.Add(this.buttonPanel);
            this.cuiStyleProvider1.SetCUIColorScheme(this, cuiColorScheme5);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.LookAndFeel.SkinName = "CUI 30";
            this.LookAndFeel.UseDefaultLookAndFeel = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GradientDetails";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.pnlColumnTemperature)).EndInit();
            this.pnlColumnTemperature.ResumeLayout(false);
            this.buttonPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.contentPanel)).EndInit();
            this.contentPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        public LcChart lcChartGradient;
        public DevExpress.XtraEditors.LabelControl lblColumn;
        private LcPanel pnlColumnTemperature;
        public DevExpress.XtraEditors.LabelControl lblTemperature;
        private GroupPanel buttonPanel;
        private SimpleButton btnClose;
        private LcPanel contentPanel;
        private CUIStyleProvider cuiStyleProvider1;
        private CUIButtonProvider cuiButtonProvider1;
    }
}
