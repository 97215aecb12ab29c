/*
 * Defines the report parameters of the audit trail detail report on top of
 * BaseReportTemplateCollection. The constructor runs InitializeComponent, which creates eleven
 * Parameter objects and names each one. It gives all but LocationDetail a description, hides
 * Message from the parameter panel and adds all eleven to Parameters between BeginInit and
 * EndInit.
 */
namespace Telvimex.LabCore.ArchiveViewer.AuditTrail.Report;

using System.ComponentModel;
using DevExpress.XtraReports.Parameters;
using Telvimex.LabCore.ArchiveViewer.Reporting;

public class DetailReportTemplateCollection : BaseReportTemplateCollection
{
    /// <summary>
    /// InitializeComponent does not assign this field, so it is disposed only if something sets a
    /// container on it.
    /// </summary>
    private IContainer components = null;
    /// <summary>
    /// Each parameter is created, named and added to Parameters in InitializeComponent. Its Name
    /// property identifies it in the report's parameter list.
    /// </summary>
    private Parameter Message;
    private Parameter AuditEventCodeIndicator;
    private Parameter AuditEventCode;
    private Parameter EventTime;
    private Parameter EventCode;
    private Parameter TechnicalDetails;
    private Parameter Source;
    private Parameter ControlUnitId;
    private Parameter IssuedBy;
    private Parameter LocationDetail;
    private Parameter AuditTrailTitle;

    public DetailReportTemplateCollection()
    {
        this.InitializeComponent();
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }

        // The base class is disposed in every case, whether or not components exists.
        base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.AuditTrailTitle = new Parameter();
        this.LocationDetail = new Parameter();
        this.AuditEventCodeIndicator = new Parameter();
        this.AuditEventCode = new Parameter();
        this.EventTime = new Parameter();
        this.EventCode = new Parameter();
        this.TechnicalDetails = new Parameter();
        this.Source = new Parameter();
        this.ControlUnitId = new Parameter();
        this.IssuedBy = new Parameter();
        this.Message = new Parameter();
        ((ISupportInitialize)this).BeginInit();

        // AuditTrailTitle
        //
        this.AuditTrailTitle.Description = "Title for audit trails";
        this.AuditTrailTitle.Name = "AuditTrailTitle";

        // LocationDetail
        //
        this.LocationDetail.Name = "LocationDetail";

        // AuditEventCodeIndicator
        //
        this.AuditEventCodeIndicator.Description = "Audit Event Code Indicator";
        this.AuditEventCodeIndicator.Name = "AuditEventCodeIndicator";

        // AuditEventCode
        //
        this.AuditEventCode.Description = "Audit Event Code";
        this.AuditEventCode.Name = "AuditEventCode";

        // EventTime
        //
        this.EventTime.Description = "Event Time";
        this.EventTime.Name = "EventTime";

        // EventCode
        //
        this.EventCode.Description = "Event Code";
        this.EventCode.Name = "EventCode";

        // TechnicalDetails
        //
        this.TechnicalDetails.Description = "Technical Details";
        this.TechnicalDetails.Name = "TechnicalDetails";

        // Source
        //
        this.Source.Description = "Source";
        this.Source.Name = "Source";

        // ControlUnitId
        //
        this.ControlUnitId.Description = "Control Unit Id";
        this.ControlUnitId.Name = "ControlUnitId";

        // IssuedBy
        //
        this.IssuedBy.Description = "Issued by";
        this.IssuedBy.Name = "IssuedBy";

        // Message
        //
        this.Message.Description = "MessageValue";
        this.Message.Name = "Message";
        this.Message.Visible = false;

        // DetailsReport
        //
        this.Parameters.AddRange(new Parameter[] { this.Message, this.IssuedBy, this.ControlUnitId, this.Source, this.TechnicalDetails, this.EventCode, this.EventTime, this.AuditEventCode, this.AuditEventCodeIndicator, this.LocationDetail, this.AuditTrailTitle });
        this.Version = "17.1";
        ((ISupportInitialize)this).EndInit();
    }

    #endregion
}
