/*
 * Lays out the overview report in the report designer style. A single detail report band holds an
 * overview detail band and a nested filter-criteria report. That report's header draws two grey
 * rules and a bold label. The constructor builds the whole layout through InitializeComponent.
 */
namespace Telvimex.LabCore.ArchiveViewer.Reporting.Reports
{
  using System.ComponentModel;
  using System.Drawing;
  using DevExpress.XtraPrinting;
  using DevExpress.XtraReports.UI;
  using Resources;

  public class OverviewReportTemplateCollection : BaseReportTemplateCollection
  {
    #region Fields

    private IContainer components = null;

    #region Report Elements

    private DetailReportBand TableBand;
    private DetailReportBand DetailReportFilterCriteria;
    private DetailBand DetailFilterCriteriaHeader;
    private XRLabel labelComments;
    private DetailBand DetailTableOverview;
    private SubBand DetailFilterCriteria;
    private XRLine headerLineTable;
    private XRLine headerLineTable2;
    /// <summary>
    /// Report parameter whose value fills labelComments through its Text binding.
    /// </summary>
    private DevExpress.XtraReports.Parameters.Parameter Comments;

    #endregion

    #endregion

    public OverviewReportTemplateCollection()
    {
      InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
      // Disposes the designer container only on explicit disposal; base disposal runs in every
      // case.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.TableBand = new DevExpress.XtraReports.UI.DetailReportBand();
      this.DetailTableOverview = new DevExpress.XtraReports.UI.DetailBand();
      this.DetailReportFilterCriteria = new DevExpress.XtraReports.UI.DetailReportBand();
      this.DetailFilterCriteriaHeader = new DevExpress.XtraReports.UI.DetailBand();
      this.headerLineTable = new DevExpress.XtraReports.UI.XRLine();
      this.headerLineTable2 = new DevExpress.XtraReports.UI.XRLine();
      this.labelComments = new DevExpress.XtraReports.UI.XRLabel();
      this.Comments = new DevExpress.XtraReports.Parameters.Parameter();
      this.DetailFilterCriteria = new DevExpress.XtraReports.UI.SubBand();
      ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
      // 
      // TableBand
      // 
      this.TableBand.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.DetailTableOverview,
            this.DetailReportFilterCriteria});
      this.TableBand.Level = 0;
      this.TableBand.Name = "TableBand";
      this.TableBand.Dpi = 254F;
      // 
      // DetailTableOverview
      // 
      this.DetailTableOverview.Dpi = 254F;
      this.DetailTableOverview.HeightF = 254.0F;
      this.DetailTableOverview.Name = "DetailTableOverview";
      // 
      // DetailReportFilterCriteria
      // 
      this.DetailReportFilterCriteria.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.DetailFilterCriteriaHeader});
      this.DetailReportFilterCriteria.Level = 0;
      this.DetailReportFilterCriteria.Name = "DetailReportFilterCriteria";
      this.DetailReportFilterCriteria.Dpi = 254F;
      // 
      // DetailFilterCriteriaHeader
      // 
      this.DetailFilterCriteriaHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.headerLineTable,
            this.headerLineTable2,
            this.labelComments});
      this.DetailFilterCriteriaHeader.Dpi = 254F;
      this.DetailFilterCriteriaHeader.HeightF = 232.6909F;
      this.DetailFilterCriteriaHeader.Name = "DetailFilterCriteriaHeader";
      this.DetailFilterCriteriaHeader.SubBands.AddRange(new DevExpress.XtraReports.UI.SubBand[] {
            this.DetailFilterCriteria});
      // 
      // headerLineTable
      // 
      this.headerLineTable.AnchorHorizontal = HorizontalAnchorStyles.Both;
      this.headerLineTable.BorderColor = System.Drawing.Color.Transparent;
      this.headerLineTable.BorderWidth = 0.3F;
      this.headerLineTable.Dpi = 254F;
      this.headerLineTable.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(90)))), ((int)(((byte)(90)))));
      this.headerLineTable.LineWidth = 5;
      this.headerLineTable.LocationFloat = new DevExpress.Utils.PointFloat(0F, 56.53725F);
      this.headerLineTable.Name = "headerLineTable";
      this.headerLineTable.SizeF = new System.Drawing.SizeF(1772.959F, 10.00005F);
      this.headerLineTable.StylePriority.UseBorderColor = false;
      this.headerLineTable.StylePriority.UseBorderWidth = false;
      this.headerLineTable.StylePriority.UseForeColor = false;
      // 
      // headerLineTable2
      // 
      this.headerLineTable2.AnchorHorizontal = HorizontalAnchorStyles.Both;
      this.headerLineTable2.BorderColor = System.Drawing.Color.Transparent;
      this.headerLineTable2.BorderWidth = 0.3F;
      this.headerLineTable2.Dpi = 254F;
      this.headerLineTable2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(90)))), ((int)(((byte)(90)))));
      this.headerLineTable2.LineWidth = 3;
      this.headerLineTable2.LocationFloat = new DevExpress.Utils.PointFloat(0F, 66.53728F);
      this.headerLineTable2.Name = "headerLineTable2";
      this.headerLineTable2.SizeF = new System.Drawing.SizeF(1772.959F, 11.05913F);
      this.headerLineTable2.StylePriority.UseBorderColor = false;
      this.headerLineTable2.StylePriority.UseBorderWidth = false;
      this.headerLineTable2.StylePriority.UseForeColor = false;
      // 
      // labelComments
      // 
      this.labelComments.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(90)))), ((int)(((byte)(90)))));
      this.labelComments.BorderWidth = 0F;
      this.labelComments.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding(this.Comments, "Text", "")});
      this.labelComments.Dpi = 254F;
      this.labelComments.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
      this.labelComments.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(90)))), ((int)(((byte)(90)))));
      this.labelComments.LocationFloat = new DevExpress.Utils.PointFloat(1.040311F, 162.5001F);
      this.labelComments.Name = "labelComments";
      this.labelComments.Padding = new DevExpress.XtraPrinting.PaddingInfo(20, 0, 0, 0, 254F);
      this.labelComments.SizeF = new System.Drawing.SizeF(254F, 45.19088F);
      this.labelComments.StylePriority.UseBorderColor = false;
      this.labelComments.StylePriority.UseBorderWidth = false;
      this.labelComments.StylePriority.UseFont = false;
      this.labelComments.StylePriority.UseForeColor = false;
      this.labelComments.StylePriority.UsePadding = false;
      // 
      // Comments
      // 
      this.Comments.Name = "Comments";
      // 
      // DetailFilterCriteria
      // 
      this.DetailFilterCriteria.BorderColor = System.Drawing.Color.Black;
      this.DetailFilterCriteria.Dpi = 254F;
      this.DetailFilterCriteria.HeightF = 254F;
      this.DetailFilterCriteria.Name = "DetailFilterCriteria";
      this.DetailFilterCriteria.StylePriority.UseBorderColor = false;
      // 
      // OverviewReportTemplateCollection
      // 
      this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.TableBand});
      this.Parameters.AddRange(new DevExpress.XtraReports.Parameters.Parameter[] {
            this.Comments});
      this.Version = "17.1";
      this.Controls.SetChildIndex(this.TableBand, 0);
      ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

    }
  }
}
