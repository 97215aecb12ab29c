using System;
using System.Windows.Forms;
using DevExpress.XtraVerticalGrid;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel.Quant;
using Telvimex.LC120.Infrastructure.Common.Utils;

namespace Telvimex.LC120.Infrastructure.Common.Controls.StandardCurves
{
    partial class StandardCurvesLegend<TDataSource, TGeneSettings, TSampleSettings>
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(Boolean disposing)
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
			this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new CustomComponentResourceManager(typeof(StandardCurvesLegend<,,>), "StandardCurvesLegend");
            this.vGridMain = new DevExpress.XtraVerticalGrid.VGridControl();
            this.iStatisticalDataBindingSource = new System.Windows.Forms.BindingSource();
            this.rowGeneName = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
            this.rowSlope = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
            this.rowEfficiency = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
            this.rowStandardErrorOfEstimate = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
            this.rowCorrelationCoefficient = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
            this.rowYIntercept = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
            ((System.ComponentModel.ISupportInitialize)(this.vGridMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.iStatisticalDataBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // vGridMain
            // 
            this.vGridMain.DataSource = this.iStatisticalDataBindingSource;
            resources.ApplyResources(this.vGridMain, "vGridMain");
            this.vGridMain.LookAndFeel.SkinName = "CUI 30";
            this.vGridMain.LookAndFeel.UseDefaultLookAndFeel = false;
            this.vGridMain.Name = "vGridMain";
            this.vGridMain.OptionsBehavior.AutoSelectAllInEditor = false;
            this.vGridMain.OptionsBehavior.Editable = false;
            this.vGridMain.OptionsBehavior.ResizeRowHeaders = false;
            this.vGridMain.OptionsBehavior.ResizeRowValues = false;
            this.vGridMain.OptionsMenu.EnableContextMenu = true;
            this.vGridMain.OptionsView.ShowHorzLines = false;
            this.vGridMain.OptionsView.ShowVertLines = false;
            this.vGridMain.Rows.AddRange(new DevExpress.XtraVerticalGrid.Rows.BaseRow[] {
            this.rowGeneName,
            this.rowSlope,
            this.rowEfficiency,
            this.rowStandardErrorOfEstimate,
            this.rowCorrelationCoefficient,
            this.rowYIntercept});
            this.vGridMain.Click += new System.EventHandler(this.GridMainClick);
            // 
            // iStatisticalDataBindingSource
            // 
            this.iStatisticalDataBindingSource.DataSource = typeof(Telvimex.LC120.Infrastructure.Common.AnalysisModel.Quant.IGeneStatisticalData);
            // 
            // rowGeneName
            // 
            this.rowGeneName.Appearance.Options.UseTextOptions = true;
            this.rowGeneName.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.rowGeneName, "rowGeneName");
            this.rowGeneName.OptionsRow.AllowFocus = false;
            this.rowGeneName.OptionsRow.AllowMove = false;
            this.rowGeneName.OptionsRow.AllowMoveToCustomizationForm = false;
            this.rowGeneName.OptionsRow.AllowSize = false;
            this.rowGeneName.OptionsRow.ShowInCustomizationForm = false;
            this.rowGeneName.Properties.Caption = resources.GetString("rowGeneName.Properties.Caption");
            this.rowGeneName.Properties.FieldName = "GeneName";
            // 
            // rowSlope
            // 
            resources.ApplyResources(this.rowSlope, "rowSlope");
            this.rowSlope.OptionsRow.AllowFocus = false;
            this.rowSlope.OptionsRow.AllowMove = false;
            this.rowSlope.OptionsRow.AllowMoveToCustomizationForm = false;
            this.rowSlope.OptionsRow.AllowSize = false;
            this.rowSlope.OptionsRow.ShowInCustomizationForm = false;
            this.rowSlope.Properties.Caption = resources.GetString("rowSlope.Properties.Caption");
            this.rowSlope.Properties.FieldName = "Slope";
            this.rowSlope.Properties.Format.FormatString = "n4";
            this.rowSlope.Properties.Format.FormatType = DevExpress.Utils.FormatType.Numeric;
            // 
            // rowEfficiency
            // 
            resources.ApplyResources(this.rowEfficiency, "rowEfficiency");
            this.rowEfficiency.OptionsRow.AllowFocus = false;
            this.rowEfficiency.OptionsRow.AllowMove = false;
            this.rowEfficiency.OptionsRow.AllowMoveToCustomizationForm = false;
            this.rowEfficiency.OptionsRow.AllowSize = false;
            this.rowEfficiency.OptionsRow.ShowInCustomizationForm = false;
            this.rowEfficiency.Properties.Caption = resources.GetString("rowEfficiency.Properties.Caption");
            this.rowEfficiency.Properties.FieldName = "Efficiency";
            this.rowEfficiency.Properties.Format.FormatString = "n2";
            this.rowEfficiency.Properties.Format.FormatType = DevExpress.Utils.FormatType.Numeric;
            // 
            // rowStandardErrorOfEstimate
            // 
            resources.ApplyResources(this.rowStandardErrorOfEstimate, "rowStandardErrorOfEstimate");
            this.rowStandardErrorOfEstimate.OptionsRow.AllowFocus = false;
            this.rowStandardErrorOfEstimate.OptionsRow.AllowMove = false;
            this.rowStandardErrorOfEstimate.OptionsRow.AllowMoveToCustomizationForm = false;
            this.rowStandardErrorOfEstimate.OptionsRow.AllowSize = false;
            this.rowStandardErrorOfEstimate.OptionsRow.ShowInCustomizationForm = false;
            this.rowStandardErrorOfEstimate.Properties.Caption = resources.GetString("rowStandardErrorOfEstimate.Properties.Caption");
            this.rowStandardErrorOfEstimate.Properties.FieldName = "StandardErrorOfEstimate";
            this.rowStandardErrorOfEstimate.Properties.Format.FormatString = "n2";
            this.rowStandardErrorOfEstimate.Properties.Format.FormatType = DevExpress.Utils.FormatType.Numeric;
            // 
            // rowCorrelationCoefficient
            // 
            resources.ApplyResources(this.rowCorrelationCoefficient, "rowCorrelationCoefficient");
            this.rowCorrelationCoefficient.OptionsRow.AllowFocus = false;
            this.rowCorrelationCoefficient.OptionsRow.AllowMove = false;
            this.rowCorrelationCoefficient.OptionsRow.AllowMoveToCustomizationForm = false;
            this.rowCorrelationCoefficient.OptionsRow.AllowSize = false;
            this.rowCorrelationCoefficient.OptionsRow.ShowInCustomizationForm = false;
            this.rowCorrelationCoefficient.Properties.Caption = resources.GetString("rowCorrelationCoefficient.Properties.Caption");
            this.rowCorrelationCoefficient.Properties.FieldName = "CorrelationCoefficent";
            this.rowCorrelationCoefficient.Properties.Format.FormatString = "n2";
            this.rowCorrelationCoefficient.Properties.Format.FormatType = DevExpress.Utils.FormatType.Numeric;
            // 
            // rowYIntercept
            // 
            resources.ApplyResources(this.rowYIntercept, "rowYIntercept");
            this.rowYIntercept.OptionsRow.AllowFocus = false;
            this.rowYIntercept.OptionsRow.AllowMove = false;
            this.rowYIntercept.OptionsRow.AllowMoveToCustomizationForm = false;
            this.rowYIntercept.OptionsRow.AllowSize = false;
            this.rowYIntercept.OptionsRow.ShowInCustomizationForm = false;
            this.rowYIntercept.Properties.Caption = resources.GetString("rowYIntercept.Properties.Caption");
            this.rowYIntercept.Properties.FieldName = "YIntercept";
            this.rowYIntercept.Properties.Format.FormatString = "n2";
            this.rowYIntercept.Properties.Format.FormatType = DevExpress.Utils.FormatType.Numeric;
            // 
            // StandardCurvesLegend
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.vGridMain);
            this.Name = "StandardCurvesLegend";
            ((System.ComponentModel.ISupportInitialize)(this.vGridMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.iStatisticalDataBindingSource)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion


        private VGridControl vGridMain;
        private DevExpress.XtraVerticalGrid.Rows.EditorRow rowGeneName;
        private DevExpress.XtraVerticalGrid.Rows.EditorRow rowEfficiency;
        private DevExpress.XtraVerticalGrid.Rows.EditorRow rowSlope;
        private DevExpress.XtraVerticalGrid.Rows.EditorRow rowYIntercept;
        private DevExpress.XtraVerticalGrid.Rows.EditorRow rowStandardErrorOfEstimate;
        private DevExpress.XtraVerticalGrid.Rows.EditorRow rowCorrelationCoefficient;
        private BindingSource iStatisticalDataBindingSource;
    }
}
