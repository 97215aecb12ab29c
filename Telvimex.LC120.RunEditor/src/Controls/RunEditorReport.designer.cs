namespace Telvimex.LC120.RunEditor.Controls
{
    partial class RunEditorReport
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

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.topMarginBand = new DevExpress.XtraReports.UI.TopMarginBand();
            this.detailBandDetectionFormat = new DevExpress.XtraReports.UI.DetailBand();
            this.bottomMarginBand = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.xrLabelDetectionFormat = new DevExpress.XtraReports.UI.XRLabel();
            this.DetailReportPrograms = new DevExpress.XtraReports.UI.DetailReportBand();
            this.DetailPrograms = new DevExpress.XtraReports.UI.DetailBand();
            this.ReportHeaderPrograms = new DevExpress.XtraReports.UI.ReportHeaderBand();
            this.xrLabelPrograms = new DevExpress.XtraReports.UI.XRLabel();
            this.DetailReportTemperatureProfile = new DevExpress.XtraReports.UI.DetailReportBand();
            this.DetailTemperatureProfile = new DevExpress.XtraReports.UI.DetailBand();
            this.xrPictureBoxTemperatureProfile = new DevExpress.XtraReports.UI.XRPictureBox();
            this.ReportHeaderTemperatureProfile = new DevExpress.XtraReports.UI.ReportHeaderBand();
            this.xrLabelTemperatureProfile = new DevExpress.XtraReports.UI.XRLabel();
            this.xrTitleStyle = new DevExpress.XtraReports.UI.XRControlStyle();
            this.DetailReportDetectionFormat = new DevExpress.XtraReports.UI.DetailReportBand();
            this.DetailDetectionFormat = new DevExpress.XtraReports.UI.DetailBand();
            this.xrTableDetectionFormatResult = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRowDetectionFormatValue = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrCellChannelValue = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrCellDyeValue = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrCellQuantFactorValue = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrCellMeltFactorValue = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrCellIntegrationTimeValue = new DevExpress.XtraReports.UI.XRTableCell();
            this.ReportHeaderDetectionFormat = new DevExpress.XtraReports.UI.ReportHeaderBand();
            this.xrTableDetectionFormatHeader = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRowDetectionFormatHeader = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrCellChannel = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrCellDye = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrCellQuantFactor = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrCellMeltFactor = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrCellIntegrationTime = new DevExpress.XtraReports.UI.XRTableCell();
            this.ReportFooterDetectionFormat = new DevExpress.XtraReports.UI.ReportFooterBand();
            this.xrLabelReactionVolumeUnit = new DevExpress.XtraReports.UI.XRLabel();
            this.xrHorizontalLine = new DevExpress.XtraReports.UI.XRLine();
            this.xrLabelReactionVolumeValue = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabelIntegrationTimeValue = new DevExpress.XtraReports.UI.XRLabel();
            this.xrReactionVolumeLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabelIntegrationTimeLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.xrEvenRowStyle = new DevExpress.XtraReports.UI.XRControlStyle();
            this.xrOddRowStyle = new DevExpress.XtraReports.UI.XRControlStyle();
            this.xrRowStyle = new DevExpress.XtraReports.UI.XRControlStyle();
            this.xrHeaderRowStyle = new DevExpress.XtraReports.UI.XRControlStyle();
            ((System.ComponentModel.ISupportInitialize)(this.xrTableDetectionFormatResult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTableDetectionFormatHeader)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // topMarginBand
            // 
            this.topMarginBand.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.topMarginBand.HeightF = 27F;
            this.topMarginBand.Name = "topMarginBand";
            this.topMarginBand.StylePriority.UseBackColor = false;
            // 
            // detailBandDetectionFormat
            // 
            this.detailBandDetectionFormat.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.detailBandDetectionFormat.Expanded = false;
            this.detailBandDetectionFormat.HeightF = 115F;
            this.detailBandDetectionFormat.Name = "detailBandDetectionFormat";
            this.detailBandDetectionFormat.StylePriority.UseBackColor = false;
            // 
            // bottomMarginBand
            // 
            this.bottomMarginBand.HeightF = 7F;
            this.bottomMarginBand.Name = "bottomMarginBand";
            // 
            // xrLabelDetectionFormat
            // 
            this.xrLabelDetectionFormat.BackColor = System.Drawing.Color.White;
            this.xrLabelDetectionFormat.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Bold);
            this.xrLabelDetectionFormat.LocationFloat = new DevExpress.Utils.PointFloat(20F, 25F);
            this.xrLabelDetectionFormat.Name = "xrLabelDetectionFormat";
            this.xrLabelDetectionFormat.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelDetectionFormat.SizeF = new System.Drawing.SizeF(250F, 23F);
            this.xrLabelDetectionFormat.StyleName = "headLine1";
            this.xrLabelDetectionFormat.Text = "Detection Format";
            // 
            // DetailReportPrograms
            // 
            this.DetailReportPrograms.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.DetailReportPrograms.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.DetailPrograms,
            this.ReportHeaderPrograms});
            this.DetailReportPrograms.Level = 1;
            this.DetailReportPrograms.Name = "DetailReportPrograms";
            // 
            // DetailPrograms
            // 
            this.DetailPrograms.HeightF = 25F;
            this.DetailPrograms.Name = "DetailPrograms";
            // 
            // ReportHeaderPrograms
            // 
            this.ReportHeaderPrograms.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabelPrograms});
            this.ReportHeaderPrograms.HeightF = 28F;
            this.ReportHeaderPrograms.Name = "ReportHeaderPrograms";
            // 
            // xrLabelPrograms
            // 
            this.xrLabelPrograms.BackColor = System.Drawing.Color.White;
            this.xrLabelPrograms.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Bold);
            this.xrLabelPrograms.LocationFloat = new DevExpress.Utils.PointFloat(20F, 0F);
            this.xrLabelPrograms.Name = "xrLabelPrograms";
            this.xrLabelPrograms.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelPrograms.SizeF = new System.Drawing.SizeF(250F, 28F);
            this.xrLabelPrograms.StyleName = "headLine1";
            this.xrLabelPrograms.Text = "Programs";
            // 
            // DetailReportTemperatureProfile
            // 
            this.DetailReportTemperatureProfile.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.DetailReportTemperatureProfile.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.DetailTemperatureProfile,
            this.ReportHeaderTemperatureProfile});
            this.DetailReportTemperatureProfile.Level = 2;
            this.DetailReportTemperatureProfile.Name = "DetailReportTemperatureProfile";
            // 
            // DetailTemperatureProfile
            // 
            this.DetailTemperatureProfile.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrPictureBoxTemperatureProfile});
            this.DetailTemperatureProfile.HeightF = 202.0833F;
            this.DetailTemperatureProfile.Name = "DetailTemperatureProfile";
            // 
            // xrPictureBoxTemperatureProfile
            // 
            this.xrPictureBoxTemperatureProfile.LocationFloat = new DevExpress.Utils.PointFloat(23F, 0F);
            this.xrPictureBoxTemperatureProfile.Name = "xrPictureBoxTemperatureProfile";
            this.xrPictureBoxTemperatureProfile.SizeF = new System.Drawing.SizeF(650F, 202.0833F);
            this.xrPictureBoxTemperatureProfile.Sizing = DevExpress.XtraPrinting.ImageSizeMode.AutoSize;
            // 
            // ReportHeaderTemperatureProfile
            // 
            this.ReportHeaderTemperatureProfile.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabelTemperatureProfile});
            this.ReportHeaderTemperatureProfile.HeightF = 76F;
            this.ReportHeaderTemperatureProfile.Name = "ReportHeaderTemperatureProfile";
            // 
            // xrLabelTemperatureProfile
            // 
            this.xrLabelTemperatureProfile.BackColor = System.Drawing.Color.White;
            this.xrLabelTemperatureProfile.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Bold);
            this.xrLabelTemperatureProfile.LocationFloat = new DevExpress.Utils.PointFloat(20F, 24F);
            this.xrLabelTemperatureProfile.Name = "xrLabelTemperatureProfile";
            this.xrLabelTemperatureProfile.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelTemperatureProfile.SizeF = new System.Drawing.SizeF(250F, 28F);
            this.xrLabelTemperatureProfile.StyleName = "headLine1";
            this.xrLabelTemperatureProfile.Text = "Temperature Profile";
            // 
            // xrTitleStyle
            // 
            this.xrTitleStyle.Font = new System.Drawing.Font("Arial", 18F);
            this.xrTitleStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(47)))), ((int)(((byte)(73)))), ((int)(((byte)(111)))));
            this.xrTitleStyle.Name = "xrTitleStyle";
            this.xrTitleStyle.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // DetailReportDetectionFormat
            // 
            this.DetailReportDetectionFormat.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.DetailDetectionFormat,
            this.ReportHeaderDetectionFormat,
            this.ReportFooterDetectionFormat});
            this.DetailReportDetectionFormat.DataMember = "DetectionFormat.Channels";
            this.DetailReportDetectionFormat.DataSource = this.bindingSource;
            this.DetailReportDetectionFormat.Level = 0;
            this.DetailReportDetectionFormat.Name = "DetailReportDetectionFormat";
            // 
            // DetailDetectionFormat
            // 
            this.DetailDetectionFormat.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrTableDetectionFormatResult});
            this.DetailDetectionFormat.HeightF = 25F;
            this.DetailDetectionFormat.Name = "DetailDetectionFormat";
            // 
            // xrTableDetectionFormatResult
            // 
            this.xrTableDetectionFormatResult.LocationFloat = new DevExpress.Utils.PointFloat(23F, 0F);
            this.xrTableDetectionFormatResult.Name = "xrTableDetectionFormatResult";
            this.xrTableDetectionFormatResult.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRowDetectionFormatValue});
            this.xrTableDetectionFormatResult.SizeF = new System.Drawing.SizeF(725.0001F, 25F);
            this.xrTableDetectionFormatResult.StylePriority.UseBorders = false;
            this.xrTableDetectionFormatResult.StylePriority.UseFont = false;
            // 
            // xrTableRowDetectionFormatValue
            // 
            this.xrTableRowDetectionFormatValue.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrCellChannelValue,
            this.xrCellDyeValue,
            this.xrCellQuantFactorValue,
            this.xrCellMeltFactorValue,
            this.xrCellIntegrationTimeValue});
            this.xrTableRowDetectionFormatValue.EvenStyleName = "tableRowEven";
            this.xrTableRowDetectionFormatValue.Name = "xrTableRowDetectionFormatValue";
            this.xrTableRowDetectionFormatValue.OddStyleName = "tableRowOdd";
            this.xrTableRowDetectionFormatValue.Weight = 1;
            // 
            // xrCellChannelValue
            // 
            this.xrCellChannelValue.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "DetectionFormat.Channels.WaveLength")});
            this.xrCellChannelValue.Name = "xrCellChannelValue";
            this.xrCellChannelValue.Text = "xrCellChannelValue";
            this.xrCellChannelValue.Weight = 2.0000000469501202D;
            // 
            // xrCellDyeValue
            // 
            this.xrCellDyeValue.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "DetectionFormat.Channels.Name", "{0:n2}")});
            this.xrCellDyeValue.Name = "xrCellDyeValue";
            this.xrCellDyeValue.Text = "xrCellDyeValue";
            this.xrCellDyeValue.Weight = 1.5000003286508559D;
            // 
            // xrCellQuantFactorValue
            // 
            this.xrCellQuantFactorValue.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "DetectionFormat.Channels.QuantFactor", "{0:n2}")});
            this.xrCellQuantFactorValue.Name = "xrCellQuantFactorValue";
            this.xrCellQuantFactorValue.StylePriority.UseTextAlignment = false;
            this.xrCellQuantFactorValue.Text = "xrCellQuantFactorValue";
            this.xrCellQuantFactorValue.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.xrCellQuantFactorValue.Weight = 1.2500000882760085D;
            // 
            // xrCellMeltFactorValue
            // 
            this.xrCellMeltFactorValue.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "DetectionFormat.Channels.MeltFactor", "{0:n2}")});
            this.xrCellMeltFactorValue.Name = "xrCellMeltFactorValue";
            this.xrCellMeltFactorValue.StylePriority.UseTextAlignment = false;
            this.xrCellMeltFactorValue.Text = "xrCellMeltFactorValue";
            this.xrCellMeltFactorValue.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.xrCellMeltFactorValue.Weight = 1.2500001289905658D;
            // 
            // xrCellIntegrationTimeValue
            // 
            this.xrCellIntegrationTimeValue.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "DetectionFormat.Channels.IntegrationTime", "{0:n2}")});
            this.xrCellIntegrationTimeValue.Name = "xrCellIntegrationTimeValue";
            this.xrCellIntegrationTimeValue.StylePriority.UseTextAlignment = false;
            this.xrCellIntegrationTimeValue.Text = "xrCellIntegrationTimeValue";
            this.xrCellIntegrationTimeValue.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.xrCellIntegrationTimeValue.Weight = 1.2500003578724121D;
            // 
            // ReportHeaderDetectionFormat
            // 
            this.ReportHeaderDetectionFormat.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabelDetectionFormat,
            this.xrTableDetectionFormatHeader});
            this.ReportHeaderDetectionFormat.HeightF = 101F;
            this.ReportHeaderDetectionFormat.Name = "ReportHeaderDetectionFormat";
            // 
            // xrTableDetectionFormatHeader
            // 
            this.xrTableDetectionFormatHeader.LocationFloat = new DevExpress.Utils.PointFloat(23F, 76F);
            this.xrTableDetectionFormatHeader.Name = "xrTableDetectionFormatHeader";
            this.xrTableDetectionFormatHeader.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRowDetectionFormatHeader});
            this.xrTableDetectionFormatHeader.SizeF = new System.Drawing.SizeF(725.0001F, 25F);
            this.xrTableDetectionFormatHeader.StylePriority.UseBackColor = false;
            this.xrTableDetectionFormatHeader.StylePriority.UseBorders = false;
            this.xrTableDetectionFormatHeader.StylePriority.UseFont = false;
            this.xrTableDetectionFormatHeader.StylePriority.UsePadding = false;
            this.xrTableDetectionFormatHeader.StylePriority.UseTextAlignment = false;
            // 
            // xrTableRowDetectionFormatHeader
            // 
            this.xrTableRowDetectionFormatHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(123)))), ((int)(((byte)(181)))));
            this.xrTableRowDetectionFormatHeader.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.xrTableRowDetectionFormatHeader.Borders = ((DevExpress.XtraPrinting.BorderSide)((((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top) 
            | DevExpress.XtraPrinting.BorderSide.Right) 
            | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTableRowDetectionFormatHeader.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrCellChannel,
            this.xrCellDye,
            this.xrCellQuantFactor,
            this.xrCellMeltFactor,
            this.xrCellIntegrationTime});
            this.xrTableRowDetectionFormatHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
            this.xrTableRowDetectionFormatHeader.ForeColor = System.Drawing.Color.White;
            this.xrTableRowDetectionFormatHeader.Name = "xrTableRowDetectionFormatHeader";
            this.xrTableRowDetectionFormatHeader.StyleName = "tableRowHeader";
            this.xrTableRowDetectionFormatHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableRowDetectionFormatHeader.Weight = 1;
            // 
            // xrCellChannel
            // 
            this.xrCellChannel.Name = "xrCellChannel";
            this.xrCellChannel.Text = "Channel";
            this.xrCellChannel.Weight = 2.0000000469501202D;
            // 
            // xrCellDye
            // 
            this.xrCellDye.Name = "xrCellDye";
            this.xrCellDye.Text = "Dye";
            this.xrCellDye.Weight = 1.5000003286508559D;
            // 
            // xrCellQuantFactor
            // 
            this.xrCellQuantFactor.Name = "xrCellQuantFactor";
            this.xrCellQuantFactor.Text = "Quant Factor";
            this.xrCellQuantFactor.Weight = 1.2500000882760087D;
            // 
            // xrCellMeltFactor
            // 
            this.xrCellMeltFactor.Name = "xrCellMeltFactor";
            this.xrCellMeltFactor.Text = "Melt Factor";
            this.xrCellMeltFactor.Weight = 1.2500001289905656D;
            // 
            // xrCellIntegrationTime
            // 
            this.xrCellIntegrationTime.Name = "xrCellIntegrationTime";
            this.xrCellIntegrationTime.Text = "Integration Time [s]";
            this.xrCellIntegrationTime.Weight = 1.2500003578724121D;
            // 
            // ReportFooterDetectionFormat
            // 
            this.ReportFooterDetectionFormat.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabelReactionVolumeUnit,
            this.xrHorizontalLine,
            this.xrLabelReactionVolumeValue,
            this.xrLabelIntegrationTimeValue,
            this.xrReactionVolumeLabel,
            this.xrLabelIntegrationTimeLabel});
            this.ReportFooterDetectionFormat.HeightF = 138F;
            this.ReportFooterDetectionFormat.Name = "ReportFooterDetectionFormat";
            // 
            // xrLabelReactionVolumeUnit
            // 
            this.xrLabelReactionVolumeUnit.Font = new System.Drawing.Font("Arial", 12F);
            this.xrLabelReactionVolumeUnit.LocationFloat = new DevExpress.Utils.PointFloat(232F, 64.99999F);
            this.xrLabelReactionVolumeUnit.Name = "xrLabelReactionVolumeUnit";
            this.xrLabelReactionVolumeUnit.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelReactionVolumeUnit.SizeF = new System.Drawing.SizeF(26.66663F, 23F);
            this.xrLabelReactionVolumeUnit.StyleName = "contentText";
            this.xrLabelReactionVolumeUnit.Text = "µl";
            // 
            // xrHorizontalLine
            // 
            this.xrHorizontalLine.LocationFloat = new DevExpress.Utils.PointFloat(0F, 112F);
            this.xrHorizontalLine.Name = "xrHorizontalLine";
            this.xrHorizontalLine.SizeF = new System.Drawing.SizeF(1014.583F, 2F);
            // 
            // xrLabelReactionVolumeValue
            // 
            this.xrLabelReactionVolumeValue.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Volume")});
            this.xrLabelReactionVolumeValue.Font = new System.Drawing.Font("Arial", 12F);
            this.xrLabelReactionVolumeValue.LocationFloat = new DevExpress.Utils.PointFloat(209F, 65F);
            this.xrLabelReactionVolumeValue.Name = "xrLabelReactionVolumeValue";
            this.xrLabelReactionVolumeValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelReactionVolumeValue.SizeF = new System.Drawing.SizeF(23F, 23F);
            this.xrLabelReactionVolumeValue.StyleName = "contentText";
            this.xrLabelReactionVolumeValue.Text = "xrLabelReactionVolumeValue";
            // 
            // xrLabelIntegrationTimeValue
            // 
            this.xrLabelIntegrationTimeValue.Font = new System.Drawing.Font("Arial", 12F);
            this.xrLabelIntegrationTimeValue.LocationFloat = new DevExpress.Utils.PointFloat(210F, 24.00001F);
            this.xrLabelIntegrationTimeValue.Name = "xrLabelIntegrationTimeValue";
            this.xrLabelIntegrationTimeValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelIntegrationTimeValue.SizeF = new System.Drawing.SizeF(310.42F, 23F);
            this.xrLabelIntegrationTimeValue.StyleName = "contentText";
            this.xrLabelIntegrationTimeValue.Text = "xrLabelIntegrationTimeValue";
            // 
            // xrReactionVolumeLabel
            // 
            this.xrReactionVolumeLabel.Font = new System.Drawing.Font("Arial", 12F);
            this.xrReactionVolumeLabel.LocationFloat = new DevExpress.Utils.PointFloat(20F, 65F);
            this.xrReactionVolumeLabel.Name = "xrReactionVolumeLabel";
            this.xrReactionVolumeLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrReactionVolumeLabel.SizeF = new System.Drawing.SizeF(150F, 23F);
            this.xrReactionVolumeLabel.StyleName = "contentTextHeader";
            this.xrReactionVolumeLabel.Text = "Reaction Volume:";
            // 
            // xrLabelIntegrationTimeLabel
            // 
            this.xrLabelIntegrationTimeLabel.Font = new System.Drawing.Font("Arial", 12F);
            this.xrLabelIntegrationTimeLabel.LocationFloat = new DevExpress.Utils.PointFloat(20F, 24F);
            this.xrLabelIntegrationTimeLabel.Name = "xrLabelIntegrationTimeLabel";
            this.xrLabelIntegrationTimeLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelIntegrationTimeLabel.SizeF = new System.Drawing.SizeF(150F, 23F);
            this.xrLabelIntegrationTimeLabel.StyleName = "contentTextHeader";
            this.xrLabelIntegrationTimeLabel.Text = "Integration Time:";
            // 
            // bindingSource
            // 
            this.bindingSource.DataSource = typeof(Telvimex.LC120.RunEditor.Interface.ExperimentDefinition.ExperimentDef);
            // 
            // xrEvenRowStyle
            // 
            this.xrEvenRowStyle.BackColor = System.Drawing.Color.White;
            this.xrEvenRowStyle.BorderColor = System.Drawing.Color.Black;
            this.xrEvenRowStyle.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrEvenRowStyle.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.xrEvenRowStyle.ForeColor = System.Drawing.Color.Black;
            this.xrEvenRowStyle.Name = "xrEvenRowStyle";
            this.xrEvenRowStyle.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrEvenRowStyle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrOddRowStyle
            // 
            this.xrOddRowStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.xrOddRowStyle.BorderColor = System.Drawing.Color.Black;
            this.xrOddRowStyle.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrOddRowStyle.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.xrOddRowStyle.ForeColor = System.Drawing.Color.Black;
            this.xrOddRowStyle.Name = "xrOddRowStyle";
            this.xrOddRowStyle.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrOddRowStyle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrRowStyle
            // 
            this.xrRowStyle.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.xrRowStyle.Name = "xrRowStyle";
            this.xrRowStyle.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrRowStyle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrHeaderRowStyle
            // 
            this.xrHeaderRowStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(123)))), ((int)(((byte)(181)))));
            this.xrHeaderRowStyle.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.xrHeaderRowStyle.Borders = ((DevExpress.XtraPrinting.BorderSide)((((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top) 
            | DevExpress.XtraPrinting.BorderSide.Right) 
            | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrHeaderRowStyle.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.xrHeaderRowStyle.ForeColor = System.Drawing.Color.White;
            this.xrHeaderRowStyle.Name = "xrHeaderRowStyle";
            this.xrHeaderRowStyle.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrHeaderRowStyle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // RunEditorReport
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.topMarginBand,
            this.detailBandDetectionFormat,
            this.bottomMarginBand,
            this.DetailReportPrograms,
            this.DetailReportTemperatureProfile,
            this.DetailReportDetectionFormat});
            this.DataSource = this.bindingSource;
            this.Margins = new System.Drawing.Printing.Margins(100, 100, 27, 7);
            this.StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] {
            this.xrTitleStyle,
            this.xrEvenRowStyle,
            this.xrOddRowStyle,
            this.xrRowStyle,
            this.xrHeaderRowStyle});
            this.Version = "10.1";
            this.Controls.SetChildIndex(this.DetailReportDetectionFormat, 0);
            this.Controls.SetChildIndex(this.DetailReportTemperatureProfile, 0);
            this.Controls.SetChildIndex(this.DetailReportPrograms, 0);
            this.Controls.SetChildIndex(this.bottomMarginBand, 0);
            this.Controls.SetChildIndex(this.detailBandDetectionFormat, 0);
            this.Controls.SetChildIndex(this.topMarginBand, 0);
            ((System.ComponentModel.ISupportInitialize)(this.xrTableDetectionFormatResult)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTableDetectionFormatHeader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        #endregion

        private DevExpress.XtraReports.UI.TopMarginBand topMarginBand;
        private DevExpress.XtraReports.UI.DetailBand detailBandDetectionFormat;
        private DevExpress.XtraReports.UI.BottomMarginBand bottomMarginBand;
        private DevExpress.XtraReports.UI.XRLabel xrLabelDetectionFormat;
        private System.Windows.Forms.BindingSource bindingSource;
        private DevExpress.XtraReports.UI.DetailReportBand DetailReportPrograms;
        private DevExpress.XtraReports.UI.DetailBand DetailPrograms;
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeaderPrograms;
        private DevExpress.XtraReports.UI.DetailReportBand DetailReportTemperatureProfile;
        private DevExpress.XtraReports.UI.DetailBand DetailTemperatureProfile;
        private DevExpress.XtraReports.UI.XRPictureBox xrPictureBoxTemperatureProfile;
        private DevExpress.XtraReports.UI.XRControlStyle xrTitleStyle;
        private DevExpress.XtraReports.UI.DetailReportBand DetailReportDetectionFormat;
        private DevExpress.XtraReports.UI.DetailBand DetailDetectionFormat;
        private DevExpress.XtraReports.UI.XRTable xrTableDetectionFormatResult;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRowDetectionFormatValue;
        private DevExpress.XtraReports.UI.XRTableCell xrCellChannelValue;
        private DevExpress.XtraReports.UI.XRTableCell xrCellDyeValue;
        private DevExpress.XtraReports.UI.XRTableCell xrCellQuantFactorValue;
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeaderDetectionFormat;
        private DevExpress.XtraReports.UI.XRTable xrTableDetectionFormatHeader;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRowDetectionFormatHeader;
        private DevExpress.XtraReports.UI.XRTableCell xrCellChannel;
        private DevExpress.XtraReports.UI.XRTableCell xrCellDye;
        private DevExpress.XtraReports.UI.XRTableCell xrCellQuantFactor;
        private DevExpress.XtraReports.UI.XRControlStyle xrEvenRowStyle;
        private DevExpress.XtraReports.UI.XRControlStyle xrOddRowStyle;
        private DevExpress.XtraReports.UI.XRControlStyle xrRowStyle;
        private DevExpress.XtraReports.UI.XRTableCell xrCellMeltFactor;
        private DevExpress.XtraReports.UI.XRTableCell xrCellMeltFactorValue;
        private DevExpress.XtraReports.UI.XRControlStyle xrHeaderRowStyle;
        private DevExpress.XtraReports.UI.ReportFooterBand ReportFooterDetectionFormat;
        private DevExpress.XtraReports.UI.XRLabel xrLabelReactionVolumeUnit;
        private DevExpress.XtraReports.UI.XRLine xrHorizontalLine;
        private DevExpress.XtraReports.UI.XRLabel xrLabelReactionVolumeValue;
        private DevExpress.XtraReports.UI.XRLabel xrLabelIntegrationTimeValue;
        private DevExpress.XtraReports.UI.XRLabel xrReactionVolumeLabel;
        private DevExpress.XtraReports.UI.XRLabel xrLabelIntegrationTimeLabel;
        private DevExpress.XtraReports.UI.XRLabel xrLabelPrograms;
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeaderTemperatureProfile;
        private DevExpress.XtraReports.UI.XRLabel xrLabelTemperatureProfile;
        private DevExpress.XtraReports.UI.XRTableCell xrCellIntegrationTimeValue;
        private DevExpress.XtraReports.UI.XRTableCell xrCellIntegrationTime;

    }
}
