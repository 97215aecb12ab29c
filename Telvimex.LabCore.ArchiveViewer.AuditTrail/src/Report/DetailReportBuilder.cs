/*
 * Builds the detail content of an audit trail report inside a supplied XtraReport. The constructor
 * stores the report and the log events, and Fill passes each event to ExportArchiveLogEvent before
 * switching on smart vertical content splitting. ExportParticipantObjects adds a caption label and
 * one table to a sub band. The table holds two separator rows and, for each participant object, a
 * caption row, a Field / Old value / New value header and one row per property change. Just before
 * the table prints, it is moved below the detail fields and widened to the printable page width.
 * Dispose releases the controls held in the fields.
 */
namespace Telvimex.LabCore.ArchiveViewer.AuditTrail.Report;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Printing;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using Telvimex.LabCore.ArchiveViewer.AuditTrail.ParticipantObjects;
using Telvimex.LabCore.ArchiveViewer.AuditTrail.Resources;
using Telvimex.LabCore.ArchiveViewer.UI.Converters;

public partial class DetailReportBuilder : IDisposable
{
    /// <summary>
    /// Vertical offset at which the participant object section starts in the sub band. It is used
    /// when the label and table are created and again when the table is positioned at print time.
    /// </summary>
    private const int DetailFieldsHeight = 800;

    private readonly XtraReport report;
    private readonly IEnumerable<ArchiveLogEvent> logEvents;
    /// <summary>
    /// Dispose calls Dispose on each of these controls without a null check, so every one must be
    /// assigned before Dispose runs.
    /// </summary>
    private XRLabel labelTitleText;
    private XRLabel labelTitle;
    private XRLine labelTitleLine1;
    private XRLine labelTitleLine2;
    private XRLabel labelIssuedByText;
    private XRLabel labelControlUnitText;
    private XRLabel labelSourceText;
    private XRLabel labelSensitiveDataText;
    private XRLabel labelLocationText;
    private XRLabel labelTechnicalDetailsText;
    private XRLabel labelEventCodeText;
    private XRLabel labelEventTimeText;
    private XRLabel labelAuditEventCodeText;
    private XRLabel labelMessageText;
    private XRLabel labelAuditOutcomeIndicatorText;
    private XRLabel labelIssuedBy;
    private XRLabel labelControlUnit;
    private XRLabel labelSource;
    private XRCheckBox labelSensitiveData;
    private XRLabel labelLocation;
    private XRLabel labelTechnicalDetails;
    private XRLabel labelEventCode;
    private XRLabel labelEventTime;
    private XRLabel labelAuditEventCode;
    private XRLabel labelMessage;
    private XRLabel labelAuditOutcomeIndicator;
    /// <summary>
    /// Both are set by ExportParticipantObjects and replaced on each call. They stay null until it
    /// runs, which is why Dispose checks them.
    /// </summary>
    private XRLabel participantObjectHeader;
    private XRTable detailTable;

    /// <summary>
    /// Both arguments must be non-null. The sequence is kept by reference and is enumerated only
    /// when Fill runs.
    /// </summary>
    public DetailReportBuilder(XtraReport report, IEnumerable<ArchiveLogEvent> logEvents)
    {
        Guard.ArgumentIsNotNull(report, () => report);
        Guard.ArgumentIsNotNull(logEvents, () => logEvents);

        this.report = report;
        this.logEvents = logEvents;
    }

    public void Fill()
    {
        // Events are exported in the order logEvents enumerates them. An empty sequence adds
        // nothing but still sets the splitting mode.
        foreach (var logEvent in this.logEvents)
        {
            this.ExportArchiveLogEvent(logEvent);
        }

        // Set once, after all events have been added, so the report's smart vertical splitting
        // applies to content that crosses a page edge.
        this.report.VerticalContentSplitting = VerticalContentSplitting.Smart;
    }

    /// <summary>
    /// Creates a caption label at (x, y) with Dpi 254, which makes the units tenths of a
    /// millimetre. The 300 by 60 size is therefore 30 mm by 6 mm, with 5 units of padding on the
    /// left and right.
    /// </summary>
    private static XRLabel GetTextLabel(string text, int x, int y)
    {
        return new XRLabel
        {
            Text = text,
            Dpi = 254,
            Location = new Point(x, y),
            Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254),
            Size = new Size(300, 60),
        };
    }

    /// <summary>
    /// Same placement and padding as GetTextLabel, but 1450 units (145 mm) wide and set in bold 7
    /// pt Arial.
    /// </summary>
    private static XRLabel GetValueLabel(string value, int x, int y)
    {
        return new XRLabel
        {
            Text = value,
            Dpi = 254,
            Font = new Font("Arial", 7.0F, FontStyle.Bold),
            Location = new Point(x, y),
            Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254),
            Size = new Size(1450, 60),
        };
    }

    /// <summary>
    /// The label and the table both start at y = DetailFieldsHeight. An empty participantObjects
    /// collection still produces the label and the two separator rows.
    /// </summary>
    private void ExportParticipantObjects(Collection<ParticipantObject> participantObjects, SubBand band)
    {
        var localY = DetailFieldsHeight;
        this.participantObjectHeader = new XRLabel
        {
            BorderColor = Color.FromArgb(90, 90, 90),
            BorderWidth = 0,
            Text = AuditTrailTexts.ParticipantObjects_Caption,
            Dpi = 254,
            Font = new Font("Arial", 9.0F, FontStyle.Bold),
            ForeColor = Color.FromArgb(90, 90, 90),
            Location = new Point(1, localY),
            Padding = new DevExpress.XtraPrinting.PaddingInfo(20, 0, 0, 0, 254),
            Size = new Size(500, 30),
        };

        band.Controls.Add(this.participantObjectHeader);

        // This location is set again by TableHeaderBeforePrint when the table prints.
        this.detailTable = new XRTable
        {
            Location = new Point(0, localY),
        };

        // BeginInit and EndInit bracket all row additions and AdjustSize, so the table's changes
        // are applied together at EndInit.
        this.detailTable.BeginInit();
        // A top padding of 15 leaves space above the thick line. The thin line row below uses a
        // bottom padding of 20 instead.
        var thickLineRow = new XRTableRow
        {
            Borders = BorderSide.None,
            Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 15, 0),
        };
        thickLineRow.Controls.Add(new XRTableCell
        {
            Controls =
            {
                new XRLine
                {
                    BorderColor = Color.FromArgb(90, 90, 90),
                    ForeColor = Color.FromArgb(90, 90, 90),
                    LineWidth = 3,
                    BorderWidth = 0.3F,
                    Width = this.detailTable.Width,
                    AnchorHorizontal = HorizontalAnchorStyles.Left | HorizontalAnchorStyles.Right,
                },
            },
        });
        this.detailTable.Rows.Add(thickLineRow);

        // Width reads the table's width before AdjustSize and the print-time resize. Anchoring the
        // line on both sides lets it stretch with its cell.
        var thinLine = new XRLine
        {
            BorderColor = Color.FromArgb(90, 90, 90),
            ForeColor = Color.FromArgb(90, 90, 90),
            LineWidth = 1,
            BorderWidth = 0.3F,
            Width = this.detailTable.Width,
            AnchorHorizontal = HorizontalAnchorStyles.Left | HorizontalAnchorStyles.Right,
        };
        var thinLineRow = new XRTableRow
        {
            Borders = BorderSide.None,
            Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 20),
        };
        thinLineRow.Controls.Add(new XRTableCell
        {
            Controls =
            {
                thinLine,
            },
        });
        this.detailTable.Rows.Add(thinLineRow);

        foreach (var participantObject in participantObjects)
        {
            var captionRow = new XRTableRow
            {
                TextAlignment = TextAlignment.BottomLeft,
                Borders = BorderSide.None,
            };

            // The resource format receives the object's type as argument 0 and its id as argument
            // 1, formatted with the current culture.
            captionRow.Cells.Add(new XRTableCell
            {
                TextAlignment = TextAlignment.BottomLeft,
                Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, AuditTrailTexts.participantObjectText, participantObject.ParticipantObjectType, participantObject.ParticipantObjectId),
                Font = new Font(new FontFamily("Arial"), 3f, FontStyle.Bold, GraphicsUnit.Millimeter),
            });

            this.detailTable.Rows.Add(captionRow);

            // Appends this object's header and change rows to the same table, so every object's
            // rows share one table.
            CreateParticipantObjectTable(participantObject, this.detailTable);
        }

        this.detailTable.AdjustSize();
        // At print time the handler repositions the table and sets its width from the root
        // report's page width and margins.
        this.detailTable.BeforePrint += this.TableHeaderBeforePrint;
        this.detailTable.EndInit();
        band.Controls.Add(this.detailTable);
    }

    /// <summary>
    /// Appends a three-cell header row and then one row per property change to detailTable.
    /// PropertyChanges must be non-null because Count is read directly, and an empty collection
    /// adds only the header.
    /// </summary>
    private static void CreateParticipantObjectTable(ParticipantObject participantObject, XRTable detailTable)
    {
        // Header of the participant object table
        var headerRowWithBorders = new XRTableRow
        {
            BorderColor = Color.Transparent,
            BackColor = ColorTranslator.FromHtml("#8f9396"),
        };

        headerRowWithBorders.Cells.Add(new XRTableCell
        {
            Text = AuditTrailTexts.Field,
            ForeColor = Color.White,
            Height = 60,
            Font = new Font(new FontFamily("Arial"), 4F, FontStyle.Bold, GraphicsUnit.Millimeter),
            Padding = new DevExpress.XtraPrinting.PaddingInfo(3, 3, 3, 0),
        });
        headerRowWithBorders.Cells.Add(new XRTableCell
        {
            Text = AuditTrailTexts.OldValue,
            ForeColor = Color.White,
            Height = 60,
            Font = new Font(new FontFamily("Arial"), 4F, FontStyle.Bold, GraphicsUnit.Millimeter),
            Padding = new DevExpress.XtraPrinting.PaddingInfo(3, 3, 3, 0),
            TextAlignment = TextAlignment.MiddleCenter,
        });
        headerRowWithBorders.Cells.Add(new XRTableCell
        {
            Text = AuditTrailTexts.NewValue,
            ForeColor = Color.White,
            Height = 60,
            Font = new Font(new FontFamily("Arial"), 4F, FontStyle.Bold, GraphicsUnit.Millimeter),
            Padding = new DevExpress.XtraPrinting.PaddingInfo(3, 3, 3, 0),
            TextAlignment = TextAlignment.MiddleCenter,
        });

        detailTable.Rows.Add(headerRowWithBorders);

        for (var i = 0; i < participantObject.PropertyChanges.Count; i++)
        {
            var row = new XRTableRow
            {
                BorderColor = Color.Transparent,
                Height = 6,
                BackColor = i % 2 != 0 ? ColorTranslator.FromHtml("#e9eaeb") : ColorTranslator.FromHtml("#f7f8f7"),
                Borders = BorderSide.Bottom | BorderSide.Top | BorderSide.Left | BorderSide.Right,
            };

            row.Cells.Add(new XRTableCell
            {
                Text = participantObject.PropertyChanges[i].Key,
                TextAlignment = TextAlignment.MiddleCenter,
            });

            var oldValue = NumericFormatHelper.Convert(participantObject.PropertyChanges[i].OldValue, System.Globalization.CultureInfo.CurrentCulture);
            // A null converted value still gets an empty cell, so the row keeps the header's
            // column order.
            row.Cells.Add(new XRTableCell
            {
                Text = oldValue != null ? oldValue.ToString() : string.Empty,
                TextAlignment = TextAlignment.MiddleCenter,
            });

            var newValue = NumericFormatHelper.Convert(participantObject.PropertyChanges[i].NewValue, System.Globalization.CultureInfo.CurrentCulture);
            // The new-value cell is added only when the converted value is non-null. Otherwise the
            // row ends after the old-value cell.
            if (newValue != null)
            {
                row.Cells.Add(new XRTableCell
                {
                    Text = newValue.ToString(),
                    TextAlignment = TextAlignment.MiddleCenter,
                });
            }

            detailTable.Rows.Add(row);
        }
    }

    /// <summary>
    /// Does nothing when sender is not an XRTable. The width is the page width minus the left and
    /// right margins; for example, 2100 − 100 − 100 gives 1900.
    /// </summary>
    private void TableHeaderBeforePrint(object sender, PrintEventArgs e)
    {
        if (sender is XRTable table)
        {
            var xtraReport = table.RootReport;
            table.Location = new Point(0, DetailFieldsHeight);
            table.WidthF = xtraReport.PageWidth - xtraReport.Margins.Left - xtraReport.Margins.Right;
        }
    }

    /// <summary>
    /// With disposing true, frees every control held in the fields; with false, nothing is
    /// released.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            this.labelTitleText.Dispose();
            this.labelTitle.Dispose();
            this.labelTitleLine1.Dispose();
            this.labelTitleLine2.Dispose();
            this.labelIssuedByText.Dispose();
            this.labelControlUnitText.Dispose();
            this.labelSourceText.Dispose();
            this.labelSensitiveDataText.Dispose();
            this.labelLocationText.Dispose();
            this.labelTechnicalDetailsText.Dispose();
            this.labelEventCodeText.Dispose();
            this.labelEventTimeText.Dispose();
            this.labelAuditEventCodeText.Dispose();
            this.labelMessageText.Dispose();
            this.labelAuditOutcomeIndicatorText.Dispose();
            this.labelIssuedBy.Dispose();
            this.labelControlUnit.Dispose();
            this.labelSource.Dispose();
            this.labelSensitiveData.Dispose();
            this.labelLocation.Dispose();
            this.labelTechnicalDetails.Dispose();
            this.labelEventCode.Dispose();
            this.labelEventTime.Dispose();
            this.labelAuditEventCode.Dispose();
            this.labelMessage.Dispose();
            this.labelAuditOutcomeIndicator.Dispose();

            // These two are assigned only when ExportParticipantObjects has run, hence the null
            // checks.
            if (this.participantObjectHeader != null)
            {
                this.participantObjectHeader.Dispose();
            }

            if (this.detailTable != null)
            {
                this.detailTable.Dispose();
            }
        }
    }

    #region Implement IDisposable

    /// <summary>
    /// Releases the controls and tells the garbage collector not to call a finalizer for this
    /// object.
    /// </summary>
    public void Dispose()
    {
        this.Dispose(true);
        GC.SuppressFinalize(this);
    }

    #endregion // Implement IDisposable
}
