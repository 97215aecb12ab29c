/*
 * Builds a base XtraReport. Its constructor runs InitializeComponent, which creates a top margin,
 * detail and bottom margin band and eight named control styles, then sets a custom paper size with
 * fixed margins. The styles go into the report's StyleSheet, where derived reports can look them
 * up by name. Dispose releases the designer components container before the base report.
 * ReportConstants only holds fixed default view sizes for the heat map, chart and plate reports.
 */
using System.Drawing;
using System.Drawing.Printing;
using DevExpress.XtraReports.UI;

namespace Telvimex.LC120.Infrastructure.Common.Controls.Reports
{
    /// <summary>
    /// base report for all reports in the system
    /// it has default sizes, and default styles for report elements
    /// </summary>
    public class ReportBase : XtraReport
    {
        /// <summary>
        /// required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Bands and styles are created and configured only in InitializeComponent; the Name set
        /// there on each style is how report elements refer to it.
        /// </summary>
        private TopMarginBand topMarginBand1;
        private DetailBand detailBand1;
        private BottomMarginBand bottomMarginBand1;
        private XRControlStyle headLine1;
        private XRControlStyle headLine2;
        private XRControlStyle headLine3;
        private XRControlStyle contentTextHeader;
        private XRControlStyle contentText;
        private XRControlStyle tableRowHeader;
        private XRControlStyle tableRowEven;
        private XRControlStyle tableRowOdd;

        public ReportBase()
        {
            InitializeComponent();
        }

        /// <summary>
        /// clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        /// true if managed resources should be disposed; otherwise, false.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns the components container, so it can be null here;
            // it is disposed only when managed resources are being released.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// create all control and initialize them
        /// </summary>
        private void InitializeComponent()
        {
            topMarginBand1 = new TopMarginBand();
            detailBand1 = new DetailBand();
            bottomMarginBand1 = new BottomMarginBand();
            headLine1 = new XRControlStyle();
            headLine2 = new XRControlStyle();
            headLine3 = new XRControlStyle();
            contentTextHeader = new XRControlStyle();
            contentText = new XRControlStyle();
            tableRowHeader = new XRControlStyle();
            tableRowEven = new XRControlStyle();
            tableRowOdd = new XRControlStyle();
            
((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
// 
// topMarginBand1
// 
            topMarginBand1.Name = "topMarginBand1";
// 
// detailBand1
// 
            detailBand1.Name = "detailBand1";
// 
// bottomMarginBand1
// 
            bottomMarginBand1.Name = "bottomMarginBand1";
// 
// headLine1
// 
            headLine1.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            headLine1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(47)))), ((int)(((byte)(73)))), ((int)(((byte)(111)))));
            headLine1.Name = "headLine1";
// 
// headLine2
// 
            headLine2.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            headLine2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(47)))), ((int)(((byte)(73)))), ((int)(((byte)(111)))));
            headLine2.Name = "headLine2";
// 
// headLine3
// 
            headLine3.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            headLine3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(47)))), ((int)(((byte)(73)))), ((int)(((byte)(111)))));
            headLine3.Name = "headLine3";
// 
// contentTextHeader
// 
            contentTextHeader.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            contentTextHeader.ForeColor = System.Drawing.Color.Black;
            contentTextHeader.Name = "contentTextHeader";
// 
// contentText
// 
            contentText.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            contentText.ForeColor = System.Drawing.Color.Black;
            contentText.Name = "contentText";
// 
// tableRowHeader
// 
            tableRowHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(123)))), ((int)(((byte)(181)))));
            tableRowHeader.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            tableRowHeader.Borders = DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Right;
            tableRowHeader.BorderWidth = 1;
            tableRowHeader.Font = new System.Drawing.Font("Tahoma", 8.25F);
            tableRowHeader.ForeColor = System.Drawing.Color.White;
            tableRowHeader.Name = "tableRowHeader";
            tableRowHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
// 
// tableRowEven
// 
            tableRowEven.BackColor = System.Drawing.Color.White;
            tableRowEven.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            tableRowEven.Borders = DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Right;
            tableRowEven.BorderWidth = 1;
            tableRowEven.Font = new System.Drawing.Font("Tahoma", 8.25F);
            tableRowEven.ForeColor = System.Drawing.Color.Black;
            tableRowEven.Name = "tableRowEven";
            tableRowEven.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
// 
// tableRowOdd
// 
            tableRowOdd.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            tableRowOdd.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            tableRowOdd.Borders = DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Right;
            tableRowOdd.BorderWidth = 1;
            tableRowOdd.Font = new System.Drawing.Font("Tahoma", 8.25F);
            tableRowOdd.ForeColor = System.Drawing.Color.Black;
            tableRowOdd.Name = "tableRowOdd";
            tableRowOdd.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
// 
// ReportBase
// 
            this.BackColor = System.Drawing.Color.White;
            Bands.AddRange(new Band[] {
            this.topMarginBand1,
            this.detailBand1,
            this.bottomMarginBand1});
            Margins = new System.Drawing.Printing.Margins(97, 100, 100, 100);
            PageHeight = 2339;
            PageWidth = 2500;
            PaperKind = System.Drawing.Printing.PaperKind.Custom;
            StyleSheet.AddRange(new XRControlStyle[] {
            this.headLine1,
            this.headLine2,
            this.headLine3,
            this.contentTextHeader,
            this.contentText,
            this.tableRowHeader,
            this.tableRowEven,
            this.tableRowOdd});
            Version = "10.1";
((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }
    }

    /// <summary>
    /// constants that are used in the reporting
    /// </summary>
    public static class ReportConstants
    {
        /// <summary>
        /// default size for heat map report
        /// </summary>
        public static readonly Size HeatMapReportViewSize = new Size(600, 350);
        /// <summary>
        /// default size for chart view report
        /// </summary>
        public static readonly Size ChartViewReportSize = new Size(760, 450);
        /// <summary>
        /// default size for well view report
        /// </summary>
        public static readonly Size PlateViewReportViewSize = new Size(650, 450);
    }
}
