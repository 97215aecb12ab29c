namespace Telvimex.LC120.SampleEditor.Controls
{
    partial class SampleEditorReport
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
            this.xrLabelPlateIdValue = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabelPlateIdLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabelPlateView = new DevExpress.XtraReports.UI.XRLabel();
            this.detailBand = new DevExpress.XtraReports.UI.DetailBand();
            this.plateImageBox = new DevExpress.XtraReports.UI.XRPictureBox();
            this.bottomMarginBand = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.DetailReport = new DevExpress.XtraReports.UI.DetailReportBand();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.xrTableViewResult = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRowResult = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrCellColorValue = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrColorLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.xrCellPositionValue = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrCellSampleNameValue = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrCellGeneNameValue = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrCellConditionNameValue = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrCellSampleTypeValue = new DevExpress.XtraReports.UI.XRTableCell();
            this.xtCellConcetrationValue = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrCellDyeValue = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrCellReplicateGroupValue = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrCellNotesValue = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrCellSamplePrepNotesValue = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrCellNumberValue = new DevExpress.XtraReports.UI.XRTableCell();
            this.ReportHeader = new DevExpress.XtraReports.UI.ReportHeaderBand();
            this.xrLabelTableView = new DevExpress.XtraReports.UI.XRLabel();
            this.xrTableViewHeader = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRowHeader = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrCellColor = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrCellPosition = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrCellSampleName = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrCellGeneName = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrCellConditionName = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrCellSampleType = new DevExpress.XtraReports.UI.XRTableCell();
            this.xtCellConcetration = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrCellDye = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrCellReplicateGroup = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrCellNotes = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrCellSamplePrepNotes = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrCellNumber = new DevExpress.XtraReports.UI.XRTableCell();
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.xrRowStyle = new DevExpress.XtraReports.UI.XRControlStyle();
            this.xrOddRowStyle = new DevExpress.XtraReports.UI.XRControlStyle();
            this.xrEvenRowStyle = new DevExpress.XtraReports.UI.XRControlStyle();
            this.xrHeaderRowStyle = new DevExpress.XtraReports.UI.XRControlStyle();
            this.xrTitleStyle = new DevExpress.XtraReports.UI.XRControlStyle();
            ((System.ComponentModel.ISupportInitialize)(this.xrTableViewResult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTableViewHeader)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // topMarginBand
            // 
            this.topMarginBand.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.topMarginBand.HeightF = 71F;
            this.topMarginBand.Name = "topMarginBand";
            this.topMarginBand.StylePriority.UseBackColor = false;
            // 
            // xrLabelPlateIdValue
            // 
            this.xrLabelPlateIdValue.BackColor = System.Drawing.Color.White;
            this.xrLabelPlateIdValue.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xrLabelPlateIdValue.LocationFloat = new DevExpress.Utils.PointFloat(103F, 60F);
            this.xrLabelPlateIdValue.Name = "xrLabelPlateIdValue";
            this.xrLabelPlateIdValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelPlateIdValue.SizeF = new System.Drawing.SizeF(229.1667F, 23F);
            this.xrLabelPlateIdValue.StyleName = "headLine3";
            this.xrLabelPlateIdValue.Text = "xrLabelPlateIdValue";
            // 
            // xrLabelPlateIdLabel
            // 
            this.xrLabelPlateIdLabel.BackColor = System.Drawing.Color.White;
            this.xrLabelPlateIdLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xrLabelPlateIdLabel.LocationFloat = new DevExpress.Utils.PointFloat(23F, 60F);
            this.xrLabelPlateIdLabel.Name = "xrLabelPlateIdLabel";
            this.xrLabelPlateIdLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelPlateIdLabel.SizeF = new System.Drawing.SizeF(71.875F, 23F);
            this.xrLabelPlateIdLabel.StyleName = "headLine3";
            this.xrLabelPlateIdLabel.Text = "Plate Id:";
            // 
            // xrLabelPlateView
            // 
            this.xrLabelPlateView.BackColor = System.Drawing.Color.White;
            this.xrLabelPlateView.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xrLabelPlateView.LocationFloat = new DevExpress.Utils.PointFloat(20F, 25F);
            this.xrLabelPlateView.Name = "xrLabelPlateView";
            this.xrLabelPlateView.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelPlateView.SizeF = new System.Drawing.SizeF(140.625F, 23F);
            this.xrLabelPlateView.StyleName = "headLine1";
            this.xrLabelPlateView.Text = "Plate View";
            // 
            // detailBand
            // 
            this.detailBand.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.detailBand.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.plateImageBox,
            this.xrLabelPlateView,
            this.xrLabelPlateIdLabel,
            this.xrLabelPlateIdValue});
            this.detailBand.HeightF = 210F;
            this.detailBand.Name = "detailBand";
            this.detailBand.StylePriority.UseBackColor = false;
            // 
            // plateImageBox
            // 
            this.plateImageBox.BackColor = System.Drawing.Color.White;
            this.plateImageBox.LocationFloat = new DevExpress.Utils.PointFloat(23F, 110F);
            this.plateImageBox.Name = "plateImageBox";
            this.plateImageBox.SizeF = new System.Drawing.SizeF(650F, 100F);
            this.plateImageBox.Sizing = DevExpress.XtraPrinting.ImageSizeMode.AutoSize;
            this.plateImageBox.StylePriority.UseBackColor = false;
            //
            // bottomMarginBand
            // 
            this.bottomMarginBand.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.bottomMarginBand.Name = "bottomMarginBand";
            this.bottomMarginBand.StylePriority.UseBackColor = false;
            // 
            // DetailReport
            // 
            this.DetailReport.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.ReportHeader});
            this.DetailReport.DataMember = "SampleRows";
            this.DetailReport.DataSource = this.bindingSource;
            this.DetailReport.Level = 0;
            this.DetailReport.Name = "DetailReport";
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrTableViewResult});
            this.Detail.HeightF = 25F;
            this.Detail.Name = "Detail";
            // 
            // xrTableViewResult
            // 
            this.xrTableViewResult.LocationFloat = new DevExpress.Utils.PointFloat(23F, 0F);
            this.xrTableViewResult.Name = "xrTableViewResult";
            this.xrTableViewResult.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRowResult});
            this.xrTableViewResult.SizeF = new System.Drawing.SizeF(1201.042F, 25F);
            this.xrTableViewResult.StylePriority.UseBorders = false;
            this.xrTableViewResult.StylePriority.UseFont = false;
            // 
            // xrTableRowResult
            // 
            this.xrTableRowResult.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrCellColorValue,
            this.xrCellPositionValue,
            this.xrCellSampleNameValue,
            this.xrCellGeneNameValue,
            this.xrCellConditionNameValue,
            this.xrCellSampleTypeValue,
            this.xtCellConcetrationValue,
            this.xrCellDyeValue,
            this.xrCellReplicateGroupValue,
            this.xrCellNotesValue,
            this.xrCellSamplePrepNotesValue,
            this.xrCellNumberValue});
            this.xrTableRowResult.EvenStyleName = "tableRowEven";
            this.xrTableRowResult.Name = "xrTableRowResult";
            this.xrTableRowResult.OddStyleName = "tableRowOdd";
            this.xrTableRowResult.Weight = 1D;
            // 
            // xrCellColorValue
            // 
            this.xrCellColorValue.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrColorLabel});
            this.xrCellColorValue.Name = "xrCellColorValue";
            this.xrCellColorValue.Text = "[]";
            this.xrCellColorValue.Weight = 1D;
            // 
            // xrColorLabel
            // 
            this.xrColorLabel.BorderColor = System.Drawing.Color.Black;
            this.xrColorLabel.Borders = ((DevExpress.XtraPrinting.BorderSide)((((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right)
                        | DevExpress.XtraPrinting.BorderSide.Top)
                        | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrColorLabel.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "SampleRows.ColorCode.Name")});
            this.xrColorLabel.LocationFloat = new DevExpress.Utils.PointFloat(37.5F, 5F);
            this.xrColorLabel.Name = "xrColorLabel";
            this.xrColorLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrColorLabel.SizeF = new System.Drawing.SizeF(30F, 15F);
            this.xrColorLabel.StylePriority.UseBorderColor = false;
            this.xrColorLabel.StylePriority.UseBorders = false;
            this.xrColorLabel.Text = "xrColorLabel";
            this.xrColorLabel.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.xrColorLabel_BeforePrint);
            // 
            // xrCellPositionValue
            // 
            this.xrCellPositionValue.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "SampleRows.Position")});
            this.xrCellPositionValue.Name = "xrCellPositionValue";
            this.xrCellPositionValue.Text = "xrCellPositionValue";
            this.xrCellPositionValue.Weight = 1D;
            // 
            // xrCellSampleNameValue
            // 
            this.xrCellSampleNameValue.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "SampleRows.Name")});
            this.xrCellSampleNameValue.Name = "xrCellSampleNameValue";
            this.xrCellSampleNameValue.Text = "xrCellSampleNameValue";
            this.xrCellSampleNameValue.Weight = 0.9999996948242189D;
            // 
            // xrCellGeneNameValue
            // 
            this.xrCellGeneNameValue.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "SampleRows.GeneName")});
            this.xrCellGeneNameValue.Name = "xrCellGeneNameValue";
            this.xrCellGeneNameValue.Text = "xrCellGeneNameValue";
            this.xrCellGeneNameValue.Weight = 0.9999998474121095D;
            // 
            // xrCellConditionNameValue
            // 
            this.xrCellConditionNameValue.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "SampleRows.Condition")});
            this.xrCellConditionNameValue.Name = "xrCellConditionNameValue";
            this.xrCellConditionNameValue.Text = "xrCellConditionNameValue";
            this.xrCellConditionNameValue.Weight = 0.9982456970214844D;
            // 
            // xrCellSampleTypeValue
            // 
            this.xrCellSampleTypeValue.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "SampleRows.SampleTypeText")});
            this.xrCellSampleTypeValue.Name = "xrCellSampleTypeValue";
            this.xrCellSampleTypeValue.Text = "xrCellSampleTypeValue";
            this.xrCellSampleTypeValue.Weight = 0.998992919921875D;
            // 
            // xtCellConcetrationValue
            // 
            this.xtCellConcetrationValue.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "SampleRows.GeneConcentration", "{0:0.000E+0}")});
            this.xtCellConcetrationValue.Name = "xtCellConcetrationValue";
            this.xtCellConcetrationValue.Text = "xtCellConcetrationValue";
            this.xtCellConcetrationValue.Weight = 1.0013812255859373D;
            // 
            // xrCellDyeValue
            // 
            this.xrCellDyeValue.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "SampleRows.Dye.Name")});
            this.xrCellDyeValue.Name = "xrCellDyeValue";
            this.xrCellDyeValue.Text = "xrCellDyeValue";
            this.xrCellDyeValue.Weight = 1.000690231323242D;
            // 
            // xrCellReplicateGroupValue
            // 
            this.xrCellReplicateGroupValue.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "SampleRows.ReplicateName")});
            this.xrCellReplicateGroupValue.Name = "xrCellReplicateGroupValue";
            this.xrCellReplicateGroupValue.Text = "xrCellReplicateGroupValue";
            this.xrCellReplicateGroupValue.Weight = 1.0003472900390622D;
            // 
            // xrCellNotesValue
            // 
            this.xrCellNotesValue.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "SampleRows.Note")});
            this.xrCellNotesValue.Name = "xrCellNotesValue";
            this.xrCellNotesValue.Text = "xrCellNotesValue";
            this.xrCellNotesValue.Weight = 0.9845471572875979D;
            // 
            // xrCellSamplePrepNotesValue
            // 
            this.xrCellSamplePrepNotesValue.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "SampleRows.PreparationNote")});
            this.xrCellSamplePrepNotesValue.Name = "xrCellSamplePrepNotesValue";
            this.xrCellSamplePrepNotesValue.Text = "xrCellSamplePrepNotesValue";
            this.xrCellSamplePrepNotesValue.Weight = 1.013106098175049D;
            // 
            // xrCellNumberValue
            // 
            this.xrCellNumberValue.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "SampleRows.Number")});
            this.xrCellNumberValue.Name = "xrCellNumberValue";
            this.xrCellNumberValue.Text = "xrCellNumberValue";
            this.xrCellNumberValue.Weight = 1.013106098175049D;
            // 
            // ReportHeader
            // 
            this.ReportHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabelTableView,
            this.xrTableViewHeader});
            this.ReportHeader.HeightF = 96F;
            this.ReportHeader.Name = "ReportHeader";
            // 
            // xrLabelTableView
            // 
            this.xrLabelTableView.BackColor = System.Drawing.Color.White;
            this.xrLabelTableView.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xrLabelTableView.LocationFloat = new DevExpress.Utils.PointFloat(20F, 24F);
            this.xrLabelTableView.Name = "xrLabelTableView";
            this.xrLabelTableView.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelTableView.SizeF = new System.Drawing.SizeF(140.625F, 23F);
            this.xrLabelTableView.StyleName = "headLine1";
            this.xrLabelTableView.Text = "Table View";
            // 
            // xrTableViewHeader
            // 
            this.xrTableViewHeader.BackColor = System.Drawing.Color.White;
            this.xrTableViewHeader.BorderColor = System.Drawing.SystemColors.ControlText;
            this.xrTableViewHeader.Borders = ((DevExpress.XtraPrinting.BorderSide)((((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right)
                        | DevExpress.XtraPrinting.BorderSide.Top)
                        | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTableViewHeader.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.xrTableViewHeader.ForeColor = System.Drawing.Color.White;
            this.xrTableViewHeader.LocationFloat = new DevExpress.Utils.PointFloat(23F, 71F);
            this.xrTableViewHeader.Name = "xrTableViewHeader";
            this.xrTableViewHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 0, 0, 0, 100F);
            this.xrTableViewHeader.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRowHeader});
            this.xrTableViewHeader.SizeF = new System.Drawing.SizeF(1201.042F, 25F);
            this.xrTableViewHeader.StylePriority.UseBackColor = false;
            this.xrTableViewHeader.StylePriority.UseBorders = false;
            this.xrTableViewHeader.StylePriority.UseFont = false;
            this.xrTableViewHeader.StylePriority.UsePadding = false;
            this.xrTableViewHeader.StylePriority.UseTextAlignment = false;
            this.xrTableViewHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrTableRowHeader
            // 
            this.xrTableRowHeader.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.xrTableRowHeader.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrCellColor,
            this.xrCellPosition,
            this.xrCellSampleName,
            this.xrCellGeneName,
            this.xrCellConditionName,
            this.xrCellSampleType,
            this.xtCellConcetration,
            this.xrCellDye,
            this.xrCellReplicateGroup,
            this.xrCellNotes,
            this.xrCellSamplePrepNotes,
            this.xrCellNumber});
            this.xrTableRowHeader.Name = "xrTableRowHeader";
            this.xrTableRowHeader.StyleName = "tableRowHeader";
            this.xrTableRowHeader.Weight = 1D;
            // 
            // xrCellColor
            // 
            this.xrCellColor.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.xrCellColor.Name = "xrCellColor";
            this.xrCellColor.Text = "Color";
            this.xrCellColor.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrCellColor.Weight = 0.37627292068569085D;
            // 
            // xrCellPosition
            // 
            this.xrCellPosition.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.xrCellPosition.Name = "xrCellPosition";
            this.xrCellPosition.Text = "Position";
            this.xrCellPosition.Weight = 0.3913913473053361D;
            // 
            // xrCellSampleName
            // 
            this.xrCellSampleName.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.xrCellSampleName.Name = "xrCellSampleName";
            this.xrCellSampleName.Text = "Sample Name";
            this.xrCellSampleName.Weight = 0.3838320981600212D;
            // 
            // xrCellGeneName
            // 
            this.xrCellGeneName.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.xrCellGeneName.Name = "xrCellGeneName";
            this.xrCellGeneName.Text = "Gene Name";
            this.xrCellGeneName.Weight = 0.3838319071541214D;
            // 
            // xrCellConditionName
            // 
            this.xrCellConditionName.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.xrCellConditionName.Name = "xrCellConditionName";
            this.xrCellConditionName.Text = "Condition Name";
            this.xrCellConditionName.Weight = 0.38315903937671764D;
            // 
            // xrCellSampleType
            // 
            this.xrCellSampleType.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.xrCellSampleType.Name = "xrCellSampleType";
            this.xrCellSampleType.Text = "Sample Type";
            this.xrCellSampleType.Weight = 0.383445328675992D;
            // 
            // xtCellConcetration
            // 
            this.xtCellConcetration.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.xtCellConcetration.Name = "xtCellConcetration";
            this.xtCellConcetration.Text = "Concetration";
            this.xtCellConcetration.Weight = 0.3843622507439108D;
            // 
            // xrCellDye
            // 
            this.xrCellDye.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.xrCellDye.Name = "xrCellDye";
            this.xrCellDye.Text = "Dye";
            this.xrCellDye.Weight = 0.38409706868201915D;
            // 
            // xrCellReplicateGroup
            // 
            this.xrCellReplicateGroup.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.xrCellReplicateGroup.Name = "xrCellReplicateGroup";
            this.xrCellReplicateGroup.Text = "Replicate Group";
            this.xrCellReplicateGroup.Weight = 0.38396520975274456D;
            // 
            // xrCellNotes
            // 
            this.xrCellNotes.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.xrCellNotes.Name = "xrCellNotes";
            this.xrCellNotes.Text = "Notes";
            this.xrCellNotes.Weight = 0.3779008198886861D;
            // 
            // xrCellSamplePrepNotes
            // 
            this.xrCellSamplePrepNotes.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.xrCellSamplePrepNotes.Name = "xrCellSamplePrepNotes";
            this.xrCellSamplePrepNotes.Text = "Sample Prep Notes";
            this.xrCellSamplePrepNotes.Weight = 0.39286145844110487D;
            // 
            // xrCellNumber
            // 
            this.xrCellNumber.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.xrCellNumber.Name = "xrCellNumber";
            this.xrCellNumber.Text = "Number";
            this.xrCellNumber.Weight = 0.38486456546828335D;
            // 
            // bindingSource
            // 
            this.bindingSource.DataSource = typeof(Telvimex.LC120.SampleEditor.ReportContext);
            // 
            // xrRowStyle
            // 
            this.xrRowStyle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xrRowStyle.Name = "xrRowStyle";
            this.xrRowStyle.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrRowStyle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrOddRowStyle
            // 
            this.xrOddRowStyle.BackColor = System.Drawing.Color.White;
            this.xrOddRowStyle.BorderColor = System.Drawing.Color.Black;
            this.xrOddRowStyle.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrOddRowStyle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xrOddRowStyle.ForeColor = System.Drawing.Color.Black;
            this.xrOddRowStyle.Name = "xrOddRowStyle";
            this.xrOddRowStyle.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrOddRowStyle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrEvenRowStyle
            // 
            this.xrEvenRowStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.xrEvenRowStyle.BorderColor = System.Drawing.Color.Black;
            this.xrEvenRowStyle.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrEvenRowStyle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xrEvenRowStyle.ForeColor = System.Drawing.Color.Black;
            this.xrEvenRowStyle.Name = "xrEvenRowStyle";
            this.xrEvenRowStyle.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrEvenRowStyle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrHeaderRowStyle
            // 
            this.xrHeaderRowStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(123)))), ((int)(((byte)(181)))));
            this.xrHeaderRowStyle.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.xrHeaderRowStyle.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrHeaderRowStyle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xrHeaderRowStyle.ForeColor = System.Drawing.Color.White;
            this.xrHeaderRowStyle.Name = "xrHeaderRowStyle";
            this.xrHeaderRowStyle.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrHeaderRowStyle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrTitleStyle
            // 
            this.xrTitleStyle.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xrTitleStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(47)))), ((int)(((byte)(73)))), ((int)(((byte)(111)))));
            this.xrTitleStyle.Name = "xrTitleStyle";
            this.xrTitleStyle.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // SampleEditorReport
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.topMarginBand,
            this.detailBand,
            this.bottomMarginBand,
            this.DetailReport});
            this.Margins = new System.Drawing.Printing.Margins(100, 100, 71, 100);
            this.StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] {
            this.xrRowStyle,
            this.xrOddRowStyle,
            this.xrEvenRowStyle,
            this.xrHeaderRowStyle,
            this.xrTitleStyle});
            this.Version = "10.1";
            this.Controls.SetChildIndex(this.DetailReport, 0);
            this.Controls.SetChildIndex(this.bottomMarginBand, 0);
            this.Controls.SetChildIndex(this.detailBand, 0);
            this.Controls.SetChildIndex(this.topMarginBand, 0);
            ((System.ComponentModel.ISupportInitialize)(this.xrTableViewResult)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTableViewHeader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        #endregion

        private DevExpress.XtraReports.UI.TopMarginBand topMarginBand;
        private DevExpress.XtraReports.UI.DetailBand detailBand;
        private DevExpress.XtraReports.UI.XRPictureBox plateImageBox;
        private DevExpress.XtraReports.UI.BottomMarginBand bottomMarginBand;

        public SampleEditorReport()
        {
            InitializeComponent();
        }

        public void SetDataSource(ReportContext reportContext)
        {
            this.bindingSource.DataSource = reportContext;
            this.xrLabelPlateIdValue.Text = reportContext.PlateId;
        }

        public void SetPlateImage(System.Drawing.Image plateImage)
        {
            this.plateImageBox.Image = plateImage;
        }

        private void xrColorLabel_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            DevExpress.XtraReports.UI.XRLabel xrLabelColor = sender as DevExpress.XtraReports.UI.XRLabel;
            var rowAdapter = this.DetailReport.GetCurrentRow();

            if (rowAdapter != null && xrLabelColor != null)
            {
                xrLabelColor.Text = string.Empty; 
                xrLabelColor.BackColor = System.Drawing.Color.FromArgb((rowAdapter as Telvimex.LC120.SampleEditor.Model.SampleRowAdapter).ColorCode.ToArgb());   
            }
        }
         
        private DevExpress.XtraReports.UI.XRLabel xrLabelPlateIdValue;
        private DevExpress.XtraReports.UI.XRLabel xrLabelPlateIdLabel;
        private DevExpress.XtraReports.UI.XRLabel xrLabelPlateView;
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport;
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader;
        private DevExpress.XtraReports.UI.XRTable xrTableViewResult;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRowResult;
        private DevExpress.XtraReports.UI.XRTableCell xrCellColorValue;
        private DevExpress.XtraReports.UI.XRTableCell xrCellPositionValue;
        private DevExpress.XtraReports.UI.XRTableCell xrCellSampleNameValue;
        private DevExpress.XtraReports.UI.XRLabel xrLabelTableView;        
        private DevExpress.XtraReports.UI.XRTable xrTableViewHeader;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRowHeader;
        private DevExpress.XtraReports.UI.XRTableCell xrCellColor;
        private DevExpress.XtraReports.UI.XRTableCell xrCellPosition;
        private DevExpress.XtraReports.UI.XRTableCell xrCellSampleName; 
        private DevExpress.XtraReports.UI.XRTableCell xrCellGeneName;
        private System.Windows.Forms.BindingSource bindingSource;
        private DevExpress.XtraReports.UI.XRTableCell xrCellConditionName;
        private DevExpress.XtraReports.UI.XRTableCell xrCellSampleType;
        private DevExpress.XtraReports.UI.XRTableCell xtCellConcetration;
        private DevExpress.XtraReports.UI.XRTableCell xrCellDye;
        private DevExpress.XtraReports.UI.XRTableCell xrCellReplicateGroup;
        private DevExpress.XtraReports.UI.XRTableCell xrCellNotes;
        private DevExpress.XtraReports.UI.XRTableCell xrCellSamplePrepNotes;
        private DevExpress.XtraReports.UI.XRTableCell xrCellNumber;
        private DevExpress.XtraReports.UI.XRTableCell xrCellGeneNameValue;
        private DevExpress.XtraReports.UI.XRTableCell xrCellConditionNameValue;
        private DevExpress.XtraReports.UI.XRTableCell xrCellSampleTypeValue;
        private DevExpress.XtraReports.UI.XRTableCell xtCellConcetrationValue;
        private DevExpress.XtraReports.UI.XRTableCell xrCellDyeValue;
        private DevExpress.XtraReports.UI.XRTableCell xrCellReplicateGroupValue;
        private DevExpress.XtraReports.UI.XRTableCell xrCellNotesValue;
        private DevExpress.XtraReports.UI.XRTableCell xrCellSamplePrepNotesValue;
        private DevExpress.XtraReports.UI.XRTableCell xrCellNumberValue;
        private DevExpress.XtraReports.UI.XRControlStyle xrRowStyle;
        private DevExpress.XtraReports.UI.XRControlStyle xrOddRowStyle;
        private DevExpress.XtraReports.UI.XRControlStyle xrEvenRowStyle;
        private DevExpress.XtraReports.UI.XRControlStyle xrHeaderRowStyle;
        private DevExpress.XtraReports.UI.XRLabel xrColorLabel;
        private DevExpress.XtraReports.UI.XRControlStyle xrTitleStyle;
    }
}
