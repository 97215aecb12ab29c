/*
 * Lays out a DevExpress report page (A4, measured in tenths of a millimetre) that other report
 * layouts can build on. A page header shows the Title parameter above a rule. A group header shows
 * the lab name, four address lines, a contact line and a logo. A page footer shows the system id,
 * the print time and the page number. Every field is filled from a report parameter, so callers
 * set parameter values before the report is rendered.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Parameters;

namespace Telvimex.LabCore.ArchiveViewer.Reporting
{
    public class BaseReportTemplateCollection : XtraReport
    {
        private IContainer components;
        private TopMarginBand topMarginBand;
        private DetailBand detailBand;
        private BottomMarginBand bottomMarginBand;
        private PageHeaderBand PageHeaderBand;
        private XRLine headerLineTopMargin;
        private GroupHeaderBand ReportHeaderBand;
        private XRLabel labelLabName;
        /// <summary>
        /// Hidden from the parameter prompt, so its value must come from code and is bound to
        /// labelLabName's Text.
        /// </summary>
        private Parameter LabName;
	    private XRLabel labelAddress1;
        private Parameter Address1;
        private XRLabel labelAddress4;
        private Parameter Address4;
	    private XRPictureBox pictureLogo;
        /// <summary>
        /// Bound to the picture box's ImageUrl, so the value is an image path; the picture is
        /// squeezed into 563 by 200 units.
        /// </summary>
        private Parameter CompanyLogo;
        private XRLabel labelAddress2;
        private Parameter Address2;
        private PageFooterBand PageFooter;
        private XRPageInfo labelCreationTimeInfo;
        private XRPageInfo pageInfo;
        private FormattingRule formattingRule1;
        private XRControlStyle controlStyle1;
        private Parameter SystemIdAndVersion;
        private Parameter UserId;
        private Parameter CultureInfo;
        private XRLabel labelAddress3;
        private Parameter Address3;
        private XRLabel labelContact;
        private Parameter Contact;
        private XRLine headerLineFooter;
        private Parameter Title;
        private XRLabel labelSystemIdAndVersion;
        private XRLabel labelTopMarginTitle;

        public BaseReportTemplateCollection()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only when disposing is true and it has been assigned.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseReportTemplateCollection));
            this.topMarginBand = new DevExpress.XtraReports.UI.TopMarginBand();
            this.detailBand = new DevExpress.XtraReports.UI.DetailBand();
            this.Title = new DevExpress.XtraReports.Parameters.Parameter();
            this.bottomMarginBand = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.PageHeaderBand = new DevExpress.XtraReports.UI.PageHeaderBand();
            this.labelTopMarginTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.headerLineTopMargin = new DevExpress.XtraReports.UI.XRLine();
            this.ReportHeaderBand = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.labelContact = new DevExpress.XtraReports.UI.XRLabel();
            this.Contact = new DevExpress.XtraReports.Parameters.Parameter();
            this.labelAddress3 = new DevExpress.XtraReports.UI.XRLabel();
            this.Address3 = new DevExpress.XtraReports.Parameters.Parameter();
            this.labelLabName = new DevExpress.XtraReports.UI.XRLabel();
            this.LabName = new DevExpress.XtraReports.Parameters.Parameter();
            this.labelAddress1 = new DevExpress.XtraReports.UI.XRLabel();
            this.Address1 = new DevExpress.XtraReports.Parameters.Parameter();
            this.labelAddress4 = new DevExpress.XtraReports.UI.XRLabel();
            this.Address4 = new DevExpress.XtraReports.Parameters.Parameter();
            this.pictureLogo = new DevExpress.XtraReports.UI.XRPictureBox();
            this.CompanyLogo = new DevExpress.XtraReports.Parameters.Parameter();
            this.labelAddress2 = new DevExpress.XtraReports.UI.XRLabel();
            this.Address2 = new DevExpress.XtraReports.Parameters.Parameter();
            this.PageFooter = new DevExpress.XtraReports.UI.PageFooterBand();
            this.labelSystemIdAndVersion = new DevExpress.XtraReports.UI.XRLabel();
            this.SystemIdAndVersion = new DevExpress.XtraReports.Parameters.Parameter();
            this.headerLineFooter = new DevExpress.XtraReports.UI.XRLine();
            this.pageInfo = new DevExpress.XtraReports.UI.XRPageInfo();
            this.labelCreationTimeInfo = new DevExpress.XtraReports.UI.XRPageInfo();
            this.formattingRule1 = new DevExpress.XtraReports.UI.FormattingRule();
            this.controlStyle1 = new DevExpress.XtraReports.UI.XRControlStyle();
            this.UserId = new DevExpress.XtraReports.Parameters.Parameter();
            this.CultureInfo = new DevExpress.XtraReports.Parameters.Parameter();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // topMarginBand
            // 
            this.topMarginBand.Dpi = 254F;
            this.topMarginBand.HeightF = 126F;
            this.topMarginBand.Name = "topMarginBand";
            this.topMarginBand.Padding = new DevExpress.XtraPrinting.PaddingInfo(22, 12, 0, 0, 254F);
            this.topMarginBand.SnapLinePadding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.topMarginBand.StylePriority.UsePadding = false;
            // 
            // detailBand
            // 
            this.detailBand.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.detailBand.Dpi = 254F;
            this.detailBand.HeightF = 411F;
            this.detailBand.Name = "detailBand";
            this.detailBand.StylePriority.UseBorders = false;
            // 
            // Title
            // 
            this.Title.Description = "Report Title";
            this.Title.Name = "Title";
            // 
            // bottomMarginBand
            // 
            this.bottomMarginBand.Dpi = 254F;
            this.bottomMarginBand.HeightF = 126F;
            this.bottomMarginBand.Name = "bottomMarginBand";
            this.bottomMarginBand.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // PageHeaderBand
            // 
            this.PageHeaderBand.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.labelTopMarginTitle,
            this.headerLineTopMargin});
            this.PageHeaderBand.Dpi = 254F;
            this.PageHeaderBand.Font = new System.Drawing.Font("Arial", 0.5F);
            this.PageHeaderBand.HeightF = 70.16F;
            this.PageHeaderBand.Name = "PageHeaderBand";
            this.PageHeaderBand.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.PageHeaderBand.SnapLinePadding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.PageHeaderBand.StylePriority.UseFont = false;
            this.PageHeaderBand.StylePriority.UsePadding = false;
            // 
            // labelTopMarginTitle
            // 
            this.labelTopMarginTitle.AutoWidth = true;
            this.labelTopMarginTitle.BackColor = System.Drawing.Color.Transparent;
            this.labelTopMarginTitle.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.labelTopMarginTitle.BorderWidth = 1F;
            this.labelTopMarginTitle.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding(this.Title, "Text", "")});
            this.labelTopMarginTitle.Dpi = 254F;
            this.labelTopMarginTitle.Font = new System.Drawing.Font("Arial", 2.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Millimeter);
            this.labelTopMarginTitle.ForeColor = System.Drawing.Color.Black;
            this.labelTopMarginTitle.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.labelTopMarginTitle.Name = "labelTopMarginTitle";
            this.labelTopMarginTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(20, 0, 0, 0, 254F);
            this.labelTopMarginTitle.SizeF = new System.Drawing.SizeF(1774F, 30F);
            this.labelTopMarginTitle.StylePriority.UseBackColor = false;
            this.labelTopMarginTitle.StylePriority.UseBorders = false;
            this.labelTopMarginTitle.StylePriority.UseBorderWidth = false;
            this.labelTopMarginTitle.StylePriority.UseFont = false;
            this.labelTopMarginTitle.StylePriority.UseForeColor = false;
            this.labelTopMarginTitle.StylePriority.UsePadding = false;
            this.labelTopMarginTitle.StylePriority.UseTextAlignment = false;
            this.labelTopMarginTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // headerLineTopMargin
            // 
            this.headerLineTopMargin.AnchorHorizontal = ((DevExpress.XtraReports.UI.HorizontalAnchorStyles)((DevExpress.XtraReports.UI.HorizontalAnchorStyles.Left | DevExpress.XtraReports.UI.HorizontalAnchorStyles.Right)));
            this.headerLineTopMargin.BackColor = System.Drawing.Color.Transparent;
            this.headerLineTopMargin.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.headerLineTopMargin.BorderWidth = 0.5F;
            this.headerLineTopMargin.Dpi = 254F;
            this.headerLineTopMargin.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(90)))), ((int)(((byte)(90)))));
            this.headerLineTopMargin.LocationFloat = new DevExpress.Utils.PointFloat(0F, 30F);
            this.headerLineTopMargin.Name = "headerLineTopMargin";
            this.headerLineTopMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.headerLineTopMargin.SizeF = new System.Drawing.SizeF(1774F, 5F);
            this.headerLineTopMargin.StylePriority.UseBackColor = false;
            this.headerLineTopMargin.StylePriority.UseBorders = false;
            this.headerLineTopMargin.StylePriority.UseBorderWidth = false;
            this.headerLineTopMargin.StylePriority.UseForeColor = false;
            this.headerLineTopMargin.StylePriority.UsePadding = false;
            // 
            // ReportHeaderBand
            // 
            this.ReportHeaderBand.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.labelContact,
            this.labelAddress3,
            this.labelLabName,
            this.labelAddress1,
            this.labelAddress4,
            this.pictureLogo,
            this.labelAddress2});
            this.ReportHeaderBand.Dpi = 254F;
            this.ReportHeaderBand.Font = new System.Drawing.Font("Arial", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Millimeter);
            this.ReportHeaderBand.HeightF = 502.1862F;
            this.ReportHeaderBand.Name = "ReportHeaderBand";
            this.ReportHeaderBand.StylePriority.UseFont = false;
            // 
            // labelContact
            // 
            this.labelContact.AnchorHorizontal = ((DevExpress.XtraReports.UI.HorizontalAnchorStyles)((DevExpress.XtraReports.UI.HorizontalAnchorStyles.Left | DevExpress.XtraReports.UI.HorizontalAnchorStyles.Right)));
            this.labelContact.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.labelContact.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding(this.Contact, "Text", "")});
            this.labelContact.Dpi = 254F;
            this.labelContact.Font = new System.Drawing.Font("Arial", 7F);
            this.labelContact.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(90)))), ((int)(((byte)(90)))));
            this.labelContact.LocationFloat = new DevExpress.Utils.PointFloat(1.040311F, 270F);
            this.labelContact.Name = "labelContact";
            this.labelContact.Padding = new DevExpress.XtraPrinting.PaddingInfo(20, 0, 19, 0, 254F);
            this.labelContact.SizeF = new System.Drawing.SizeF(1169.082F, 42F);
            this.labelContact.StylePriority.UseBorders = false;
            this.labelContact.StylePriority.UseFont = false;
            this.labelContact.StylePriority.UseForeColor = false;
            this.labelContact.StylePriority.UsePadding = false;
            this.labelContact.StylePriority.UseTextAlignment = false;
            this.labelContact.Text = "labelContact";
            this.labelContact.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // Contact
            // 
            this.Contact.Description = "Contains the contact number from the laboratory";
            this.Contact.Name = "Contact";
            this.Contact.Visible = false;
            // 
            // labelAddress3
            // 
            this.labelAddress3.AnchorHorizontal = ((DevExpress.XtraReports.UI.HorizontalAnchorStyles)((DevExpress.XtraReports.UI.HorizontalAnchorStyles.Left | DevExpress.XtraReports.UI.HorizontalAnchorStyles.Right)));
            this.labelAddress3.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.labelAddress3.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding(this.Address3, "Text", "")});
            this.labelAddress3.Dpi = 254F;
            this.labelAddress3.Font = new System.Drawing.Font("Arial", 7F);
            this.labelAddress3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(90)))), ((int)(((byte)(90)))));
            this.labelAddress3.LocationFloat = new DevExpress.Utils.PointFloat(1.040311F, 186F);
            this.labelAddress3.Name = "labelAddress3";
            this.labelAddress3.Padding = new DevExpress.XtraPrinting.PaddingInfo(20, 0, 15, 0, 254F);
            this.labelAddress3.SizeF = new System.Drawing.SizeF(1169.082F, 42F);
            this.labelAddress3.StylePriority.UseBorders = false;
            this.labelAddress3.StylePriority.UseFont = false;
            this.labelAddress3.StylePriority.UseForeColor = false;
            this.labelAddress3.StylePriority.UsePadding = false;
            this.labelAddress3.StylePriority.UseTextAlignment = false;
            this.labelAddress3.Text = "labelAddress3";
            this.labelAddress3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // Address3
            // 
            this.Address3.Description = "Contains the third line of the address";
            this.Address3.Name = "Address3";
            this.Address3.Visible = false;
            // 
            // labelLabName
            // 
            this.labelLabName.AnchorHorizontal = ((DevExpress.XtraReports.UI.HorizontalAnchorStyles)((DevExpress.XtraReports.UI.HorizontalAnchorStyles.Left | DevExpress.XtraReports.UI.HorizontalAnchorStyles.Right)));
            this.labelLabName.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.labelLabName.CanShrink = true;
            this.labelLabName.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding(this.LabName, "Text", "")});
            this.labelLabName.Dpi = 254F;
            this.labelLabName.Font = new System.Drawing.Font("Arial", 8.5F, System.Drawing.FontStyle.Bold);
            this.labelLabName.ForeColor = System.Drawing.Color.Black;
            this.labelLabName.LocationFloat = new DevExpress.Utils.PointFloat(0F, 60F);
            this.labelLabName.Name = "labelLabName";
            this.labelLabName.Padding = new DevExpress.XtraPrinting.PaddingInfo(20, 0, 9, 0, 254F);
            this.labelLabName.SizeF = new System.Drawing.SizeF(1169F, 42F);
            this.labelLabName.StylePriority.UseBorders = false;
            this.labelLabName.StylePriority.UseFont = false;
            this.labelLabName.StylePriority.UseForeColor = false;
            this.labelLabName.StylePriority.UsePadding = false;
            this.labelLabName.StylePriority.UseTextAlignment = false;
            this.labelLabName.Text = "labelLabName";
            this.labelLabName.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // LabName
            // 
            this.LabName.Description = "Laboratory name";
            this.LabName.Name = "LabName";
            this.LabName.Visible = false;
            // 
            // labelAddress1
            // 
            this.labelAddress1.AnchorHorizontal = ((DevExpress.XtraReports.UI.HorizontalAnchorStyles)((DevExpress.XtraReports.UI.HorizontalAnchorStyles.Left | DevExpress.XtraReports.UI.HorizontalAnchorStyles.Right)));
            this.labelAddress1.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.labelAddress1.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding(this.Address1, "Text", "")});
            this.labelAddress1.Dpi = 254F;
            this.labelAddress1.Font = new System.Drawing.Font("Arial", 7F);
            this.labelAddress1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(90)))), ((int)(((byte)(90)))));
            this.labelAddress1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 102F);
            this.labelAddress1.Multiline = true;
            this.labelAddress1.Name = "labelAddress1";
            this.labelAddress1.Padding = new DevExpress.XtraPrinting.PaddingInfo(20, 0, 11, 0, 254F);
            this.labelAddress1.SizeF = new System.Drawing.SizeF(1169.083F, 42F);
            this.labelAddress1.StylePriority.UseBorders = false;
            this.labelAddress1.StylePriority.UseFont = false;
            this.labelAddress1.StylePriority.UseForeColor = false;
            this.labelAddress1.StylePriority.UsePadding = false;
            this.labelAddress1.StylePriority.UseTextAlignment = false;
            this.labelAddress1.Text = "labelAddress1";
            this.labelAddress1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // Address1
            // 
            this.Address1.Description = "Contains the first line of the address";
            this.Address1.Name = "Address1";
            this.Address1.Visible = false;
            // 
            // labelAddress4
            // 
            this.labelAddress4.AnchorHorizontal = ((DevExpress.XtraReports.UI.HorizontalAnchorStyles)((DevExpress.XtraReports.UI.HorizontalAnchorStyles.Left | DevExpress.XtraReports.UI.HorizontalAnchorStyles.Right)));
            this.labelAddress4.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.labelAddress4.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding(this.Address4, "Text", "")});
            this.labelAddress4.Dpi = 254F;
            this.labelAddress4.Font = new System.Drawing.Font("Arial", 7F);
            this.labelAddress4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(90)))), ((int)(((byte)(90)))));
            this.labelAddress4.LocationFloat = new DevExpress.Utils.PointFloat(1.040311F, 228F);
            this.labelAddress4.Name = "labelAddress4";
            this.labelAddress4.Padding = new DevExpress.XtraPrinting.PaddingInfo(20, 0, 17, 0, 254F);
            this.labelAddress4.SizeF = new System.Drawing.SizeF(1169.082F, 42F);
            this.labelAddress4.StylePriority.UseBorders = false;
            this.labelAddress4.StylePriority.UseFont = false;
            this.labelAddress4.StylePriority.UseForeColor = false;
            this.labelAddress4.StylePriority.UsePadding = false;
            this.labelAddress4.StylePriority.UseTextAlignment = false;
            this.labelAddress4.Text = "labelAddress4";
            this.labelAddress4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // Address4
            // 
            this.Address4.Description = "Contains the fourth line of the address";
            this.Address4.Name = "Address4";
            this.Address4.Visible = false;
            // 
            // pictureLogo
            // 
            this.pictureLogo.AnchorHorizontal = ((DevExpress.XtraReports.UI.HorizontalAnchorStyles)(DevExpress.XtraReports.UI.HorizontalAnchorStyles.Right));
            this.pictureLogo.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.pictureLogo.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding(this.CompanyLogo, "ImageUrl", "")});
            this.pictureLogo.Dpi = 254F;
            this.pictureLogo.LocationFloat = new DevExpress.Utils.PointFloat(1204.93F, 65F);
            this.pictureLogo.Name = "pictureLogo";
            this.pictureLogo.SizeF = new System.Drawing.SizeF(563F, 200F);
            this.pictureLogo.Sizing = DevExpress.XtraPrinting.ImageSizeMode.Squeeze;
            this.pictureLogo.StylePriority.UseBorders = false;
            // 
            // CompanyLogo
            // 
            this.CompanyLogo.Description = "Custom parameter CompanyLogo, contains the path to the customer logo";
            this.CompanyLogo.Name = "CompanyLogo";
            this.CompanyLogo.Visible = false;
            // 
            // labelAddress2
            // 
            this.labelAddress2.AnchorHorizontal = ((DevExpress.XtraReports.UI.HorizontalAnchorStyles)((DevExpress.XtraReports.UI.HorizontalAnchorStyles.Left | DevExpress.XtraReports.UI.HorizontalAnchorStyles.Right)));
            this.labelAddress2.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.labelAddress2.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding(this.Address2, "Text", "")});
            this.labelAddress2.Dpi = 254F;
            this.labelAddress2.Font = new System.Drawing.Font("Arial", 7F);
            this.labelAddress2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(90)))), ((int)(((byte)(90)))));
            this.labelAddress2.LocationFloat = new DevExpress.Utils.PointFloat(1.040311F, 144F);
            this.labelAddress2.Name = "labelAddress2";
            this.labelAddress2.Padding = new DevExpress.XtraPrinting.PaddingInfo(20, 0, 13, 0, 254F);
            this.labelAddress2.SizeF = new System.Drawing.SizeF(1169.082F, 42F);
            this.labelAddress2.StylePriority.UseBorders = false;
            this.labelAddress2.StylePriority.UseFont = false;
            this.labelAddress2.StylePriority.UseForeColor = false;
            this.labelAddress2.StylePriority.UsePadding = false;
            this.labelAddress2.StylePriority.UseTextAlignment = false;
            this.labelAddress2.Text = "labelAddress2";
            this.labelAddress2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // Address2
            // 
            this.Address2.Description = "Contains the second line of the address";
            this.Address2.Name = "Address2";
            this.Address2.Visible = false;
            // 
            // PageFooter
            // 
            this.PageFooter.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.labelSystemIdAndVersion,
            this.headerLineFooter,
            this.pageInfo,
            this.labelCreationTimeInfo});
            this.PageFooter.Dpi = 254F;
            this.PageFooter.HeightF = 84.99998F;
            this.PageFooter.Name = "PageFooter";
            // 
            // labelSystemIdAndVersion
            // 
            this.labelSystemIdAndVersion.BorderColor = System.Drawing.Color.Transparent;
            this.labelSystemIdAndVersion.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding(this.SystemIdAndVersion, "Text", "")});
            this.labelSystemIdAndVersion.Dpi = 254F;
            this.labelSystemIdAndVersion.Font = new System.Drawing.Font("Arial", 7F);
            this.labelSystemIdAndVersion.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(90)))), ((int)(((byte)(90)))));
            this.labelSystemIdAndVersion.LocationFloat = new DevExpress.Utils.PointFloat(1.040316F, 14.99999F);
            this.labelSystemIdAndVersion.Name = "labelSystemIdAndVersion";
            this.labelSystemIdAndVersion.Padding = new DevExpress.XtraPrinting.PaddingInfo(20, 0, 0, 0, 254F);
            this.labelSystemIdAndVersion.SizeF = new System.Drawing.SizeF(825F, 32.41336F);
            this.labelSystemIdAndVersion.StylePriority.UseBorderColor = false;
            this.labelSystemIdAndVersion.StylePriority.UseFont = false;
            this.labelSystemIdAndVersion.StylePriority.UseForeColor = false;
            this.labelSystemIdAndVersion.StylePriority.UsePadding = false;
            this.labelSystemIdAndVersion.Text = "lblTesting2";
            // 
            // SystemIdAndVersion
            // 
            this.SystemIdAndVersion.Description = "Contains the System id and version";
            this.SystemIdAndVersion.Name = "SystemIdAndVersion";
            this.SystemIdAndVersion.Visible = false;
            // 
            // headerLineFooter
            // 
            this.headerLineFooter.AnchorHorizontal = ((DevExpress.XtraReports.UI.HorizontalAnchorStyles)((DevExpress.XtraReports.UI.HorizontalAnchorStyles.Left | DevExpress.XtraReports.UI.HorizontalAnchorStyles.Right)));
            this.headerLineFooter.BackColor = System.Drawing.Color.Transparent;
            this.headerLineFooter.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.headerLineFooter.BorderWidth = 1F;
            this.headerLineFooter.Dpi = 254F;
            this.headerLineFooter.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(90)))), ((int)(((byte)(90)))));
            this.headerLineFooter.LineWidth = 3;
            this.headerLineFooter.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.headerLineFooter.Name = "headerLineFooter";
            this.headerLineFooter.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.headerLineFooter.SizeF = new System.Drawing.SizeF(1774F, 10.16F);
            this.headerLineFooter.StylePriority.UseBackColor = false;
            this.headerLineFooter.StylePriority.UseBorders = false;
            this.headerLineFooter.StylePriority.UseBorderWidth = false;
            this.headerLineFooter.StylePriority.UseForeColor = false;
            this.headerLineFooter.StylePriority.UsePadding = false;
            // 
            // pageInfo
            // 
            this.pageInfo.AnchorHorizontal = ((DevExpress.XtraReports.UI.HorizontalAnchorStyles)(DevExpress.XtraReports.UI.HorizontalAnchorStyles.Right));
            this.pageInfo.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.pageInfo.Dpi = 254F;
            this.pageInfo.Font = new System.Drawing.Font("Arial", 7F);
            this.pageInfo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(90)))), ((int)(((byte)(90)))));
            this.pageInfo.LocationFloat = new DevExpress.Utils.PointFloat(1304.629F, 15.00005F);
            this.pageInfo.Name = "pageInfo";
            this.pageInfo.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.pageInfo.SizeF = new System.Drawing.SizeF(469.3706F, 40.58336F);
            this.pageInfo.StylePriority.UseBorders = false;
            this.pageInfo.StylePriority.UseFont = false;
            this.pageInfo.StylePriority.UseForeColor = false;
            this.pageInfo.StylePriority.UseTextAlignment = false;
            this.pageInfo.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // labelCreationTimeInfo
            // 
            this.labelCreationTimeInfo.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.labelCreationTimeInfo.Dpi = 254F;
            this.labelCreationTimeInfo.Font = new System.Drawing.Font("Arial", 7F);
            this.labelCreationTimeInfo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(90)))), ((int)(((byte)(90)))));
            this.labelCreationTimeInfo.Format = "{0:dd-MMM-yyy, hh:mm:ss tt}";
            this.labelCreationTimeInfo.LocationFloat = new DevExpress.Utils.PointFloat(0F, 47.41335F);
            this.labelCreationTimeInfo.Name = "labelCreationTimeInfo";
            this.labelCreationTimeInfo.Padding = new DevExpress.XtraPrinting.PaddingInfo(20, 0, 0, 0, 254F);
            this.labelCreationTimeInfo.PageInfo = DevExpress.XtraPrinting.PageInfo.DateTime;
            this.labelCreationTimeInfo.SizeF = new System.Drawing.SizeF(825.0001F, 37.58664F);
            this.labelCreationTimeInfo.StylePriority.UseBorders = false;
            this.labelCreationTimeInfo.StylePriority.UseFont = false;
            this.labelCreationTimeInfo.StylePriority.UseForeColor = false;
            this.labelCreationTimeInfo.StylePriority.UsePadding = false;
            this.labelCreationTimeInfo.StylePriority.UseTextAlignment = false;
            this.labelCreationTimeInfo.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // formattingRule1
            // 
            this.formattingRule1.Name = "formattingRule1";
            // 
            // controlStyle1
            // 
            this.controlStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.controlStyle1.Name = "controlStyle1";
            this.controlStyle1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            // 
            // UserId
            // 
            this.UserId.Description = "User ID";
            this.UserId.Name = "UserId";
            this.UserId.Visible = false;
            // 
            // CultureInfo
            // 
            this.CultureInfo.Description = "Contains the culture info document";
            this.CultureInfo.Name = "CultureInfo";
            this.CultureInfo.Visible = false;
            // 
            // BaseReportTemplateCollection
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.topMarginBand,
            this.detailBand,
            this.bottomMarginBand,
            this.PageHeaderBand,
            this.ReportHeaderBand,
            this.PageFooter});
            this.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.DisplayName = "07c670b3-927d-46b2-b8ef-dd54871b5fa3";
            this.Dpi = 254F;
            this.Font = new System.Drawing.Font("Arial", 7F);
            this.FormattingRuleSheet.AddRange(new DevExpress.XtraReports.UI.FormattingRule[] {
            this.formattingRule1});
            this.Margins = new System.Drawing.Printing.Margins(200, 126, 126, 126);
            this.PageHeight = 2970;
            this.PageWidth = 2100;
            this.PaperKind = System.Drawing.Printing.PaperKind.A4;
            this.Parameters.AddRange(new DevExpress.XtraReports.Parameters.Parameter[] {
            this.LabName,
            this.Address1,
            this.CompanyLogo,
            this.Address2,
            this.Address4,
            this.SystemIdAndVersion,
            this.UserId,
            this.CultureInfo,
            this.Address3,
            this.Contact,
            this.Title});
            this.ReportUnit = DevExpress.XtraReports.UI.ReportUnit.TenthsOfAMillimeter;
            this.ScriptsSource = resources.GetString("$this.ScriptsSource");
            this.SnapGridSize = 25F;
            this.StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] {
            this.controlStyle1});
            this.Version = "17.1";
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        #endregion
    }
}
