/*
 * Lays one audit trail event out as a new sub-band of the report's detail band: a bold heading,
 * the event message and two rules, then caption and value rows one line height apart, and finally
 * the participant objects. The controls it creates are kept in builder fields, so after each call
 * those fields refer to the controls of the last event laid out.
 */
namespace Telvimex.LabCore.ArchiveViewer.AuditTrail.Report;

using System.Drawing;
using System.Globalization;
using System.Linq;
using DevExpress.XtraReports.UI;

/// <summary>
/// The part of the builder that lays one audit trail event out: a title, its fields as caption and
/// value pairs, then its participant objects.
/// </summary>
public partial class DetailReportBuilder
{
    /// <summary>
    /// Every control uses Dpi 254, so these values are in tenths of a millimetre: captions start at
    /// the left edge, values start 31 mm in, and each row is 6 mm high.
    /// </summary>
    private const int CaptionX = 0;
    private const int ValueX = 310;
    private const int LineHeight = 60;

    /// <summary>
    /// Adds one sub-band with the event to the detail band of the report.
    /// </summary>
    private void ExportArchiveLogEvent(ArchiveLogEvent logEvent)
    {
        // First throws if the report has no detail band, and every event is appended to that same
        // band as a further sub-band.
        var detail = this.report.Bands.OfType<DetailBand>().First();
        var band = new SubBand { Dpi = 254F };

        this.labelTitleText = new XRLabel { Dpi = 254, Text = ReportResources.AuditTrailText, Font = new Font("Arial", 9.0F, FontStyle.Bold), Location = new Point(CaptionX, 0), Size = new Size(1760, LineHeight) };
        this.labelTitle = GetValueLabel(logEvent.Message, CaptionX, LineHeight);
        // The heading and the message take rows 0 and 60, so the thick rule sits at 120 and the
        // thin one 12 below it, at 132.
        this.labelTitleLine1 = new XRLine { Dpi = 254, LineWidth = 3, Location = new Point(0, 2 * LineHeight), Size = new Size(1760, 10) };
        this.labelTitleLine2 = new XRLine { Dpi = 254, LineWidth = 1, Location = new Point(0, (2 * LineHeight) + 12), Size = new Size(1760, 10) };
        band.Controls.AddRange(new XRControl[] { this.labelTitleText, this.labelTitle, this.labelTitleLine1, this.labelTitleLine2 });

        // Rows start below the rules at 180, and each AddField moves y down by 60, so Issued by
        // lands at 180, Control unit at 240 and Source at 300.
        var y = 3 * LineHeight;
        this.labelIssuedByText = this.AddField(band, ReportResources.IssuedByText, logEvent.IssuedBy, ref y, out this.labelIssuedBy);
        this.labelControlUnitText = this.AddField(band, ReportResources.ControlUnitText, logEvent.ControlUnitId, ref y, out this.labelControlUnit);
        this.labelSourceText = this.AddField(band, ReportResources.SourceText, logEvent.Source, ref y, out this.labelSource);
        // Sensitive data shows a check box instead of a value label, so its row is placed by hand
        // and y is advanced here as AddField would, which puts Location at 420.
        this.labelSensitiveDataText = GetTextLabel(ReportResources.SensitiveDataText, CaptionX, y);
        this.labelSensitiveData = new XRCheckBox { Dpi = 254, Checked = logEvent.SensitiveData, Location = new Point(ValueX, y), Size = new Size(60, LineHeight) };
        band.Controls.AddRange(new XRControl[] { this.labelSensitiveDataText, this.labelSensitiveData });
        y += LineHeight;
        this.labelLocationText = this.AddField(band, ReportResources.LocationText, logEvent.Location, ref y, out this.labelLocation);
        this.labelTechnicalDetailsText = this.AddField(band, ReportResources.TechnicalDetailsText, logEvent.TechnicalDetails, ref y, out this.labelTechnicalDetails);
        this.labelEventCodeText = this.AddField(band, ReportResources.MessageCodeText, logEvent.EventCode, ref y, out this.labelEventCode);
        this.labelEventTimeText = this.AddField(band, ReportResources.EventTimeText, logEvent.EventTime.ToString("G", CultureInfo.CurrentCulture), ref y, out this.labelEventTime);
        this.labelAuditEventCodeText = this.AddField(band, ReportResources.AuditEventCodeText, logEvent.AuditEventCode, ref y, out this.labelAuditEventCode);
        this.labelMessageText = this.AddField(band, ReportResources.MessageText, logEvent.Message, ref y, out this.labelMessage);
        this.labelAuditOutcomeIndicatorText = this.AddField(band, ReportResources.AuditOutcomeIndicator, logEvent.AuditOutcomeIndicator.ToString(), ref y, out this.labelAuditOutcomeIndicator);

        // The final y (840 after these eleven rows) is not passed on, so the participant objects
        // are positioned by ExportParticipantObjects itself.
        this.ExportParticipantObjects(logEvent.ParticipantObjects, band);
        detail.SubBands.Add(band);
    }

    /// <summary>
    /// Places the caption and value of one row at the current y, returns both labels and moves y
    /// down one line height for the next row.
    /// </summary>
    private XRLabel AddField(SubBand band, string caption, string value, ref int y, out XRLabel valueLabel)
    {
        var captionLabel = GetTextLabel(caption, CaptionX, y);
        valueLabel = GetValueLabel(value, ValueX, y);
        band.Controls.AddRange(new XRControl[] { captionLabel, valueLabel });
        y += LineHeight;
        return captionLabel;
    }
}
