/*
 * Fills a DevExpress report from an experiment definition. SetData hands the definition to the
 * designer's binding source, which feeds the detection-format channel rows and the reaction
 * volume. It then removes the detection-format columns that do not apply to the measuring mode.
 * Finally it calls CreateProgramTables, which builds a title label, a header table and a steps
 * table for each program at run time and stacks them down the programs detail band.
 * SetTemperatureChart only assigns the temperature profile image. Both methods change the report's
 * controls in place.
 */
using System.Drawing;
using System.Globalization;
using Telvimex.LC120.Infrastructure.Common.Controls.Reports;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.RunEditor.Interface.ExperimentDefinition;
using DevExpress.Data;
using Extensions = Telvimex.LC120.Infrastructure.Interface.Extensions;

namespace Telvimex.LC120.RunEditor.Controls
{
    /// <summary>
    /// Report of an experiment definition
    /// </summary>
    public partial class RunEditorReport : ReportBase
    {
        #region Constants
        /// <summary>
        /// Height of each program title, of the header table and of every step row; a steps table
        /// is stepCount times this tall.
        /// </summary>
        private const int programTableRowHeight = 25;
        /// <summary>
        /// Number of cells built per header and step row; the switches supply text for indexes 0 to
        /// 2 only, so a higher count would add blank cells.
        /// </summary>
        private const int programTableColumnCount = 3;
        /// <summary>
        /// Gap left below each program's steps table before the next program title.
        /// </summary>
        private const int verticalOffsetBetweenComponents = 24;
        /// <summary>
        /// Gap between a program title and its header table.
        /// </summary>
        private const int smallerVerticalOffsetBetweenComponents = 12;
        private const int startingVerticalOffset = 29;
        #endregion

        public RunEditorReport()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Set data for the report
        /// </summary>
        /// <param name="data"></param>
        public void SetData(ExperimentDef data)
        {
            // The designer binds the channel cells and the volume label through this source, so it
            // must be set before the report is rendered.
            bindingSource.DataSource = data;
            if(data != null && data.DetectionFormat != null)
            {
                // Endpoint mode keeps only the integration time column, and every other mode keeps
                // only the quant and melt factor columns. The same cells are removed from the
                // header and the result tables so that the remaining columns stay aligned.
                if(data.DetectionFormat.MeasuringModeEnum == Interface.RunEditorConfiguration.ChannelDefinition
                                                                          .MeasuringMod.Endpoint)
                {
                    xrTableDetectionFormatHeader.DeleteColumn(xrCellQuantFactor);
                    xrTableDetectionFormatHeader.DeleteColumn(xrCellMeltFactor);
                    xrTableDetectionFormatResult.DeleteColumn(xrCellQuantFactorValue);
                    xrTableDetectionFormatResult.DeleteColumn(xrCellMeltFactorValue);
                }
                else
                {
                    xrTableDetectionFormatHeader.DeleteColumn(xrCellIntegrationTime);
                    xrTableDetectionFormatResult.DeleteColumn(xrCellIntegrationTimeValue);
                }
                // The footer label shows the measuring mode's enum name, not a time value.
                xrLabelIntegrationTimeValue.Text = data.DetectionFormat.MeasuringModeEnum.ToString();
            }
            if (data != null)
            {
                // Program blocks start 24 units down inside the DetailPrograms band.
                CreateProgramTables(data.Programs, verticalOffsetBetweenComponents, DetailPrograms);
            }
        }

        /// <summary>
        /// Set temperature chart for the report
        /// </summary>
        /// <param name="chart"></param>
        public void SetTemperatureChart(Image chart)
        {
            xrPictureBoxTemperatureProfile.Image = chart;
        }

        /// <summary>
        /// Program tables are being created in run time, because there can be variable number of columns
        /// </summary>
        /// <param name="programs"></param>
        /// <param name="verticalOffset"></param>
        /// <param name="band"></param>
        private void CreateProgramTables(Program[] programs, int verticalOffset, DevExpress.XtraReports.UI.DetailBand band)
        {
            // verticalOffset is a local running y position. Starting at 24, the title goes at 24
            // and the next position is 24 + 25 + 12 = 61. The header table goes at 61 and the next
            // position is 86. A three-step table goes at 86 with height 75, so the next program's
            // title lands at 86 + 75 + 24 = 185.
            foreach (Program program in programs)
            {
                if (program != null)
                {
                    // Null Steps counts as zero, so that program's steps table gets zero height.
                    int stepCount = program.Steps != null ? program.Steps.Length : 0;
                    int rowCount = 0;
                    DevExpress.XtraReports.UI.XRTable programTable = new DevExpress.XtraReports.UI.XRTable();
                    DevExpress.XtraReports.UI.XRTable stepsTable = new DevExpress.XtraReports.UI.XRTable();
                    DevExpress.XtraReports.UI.XRLabel programLabel = new DevExpress.XtraReports.UI.XRLabel();

                    // Program title 
                    programLabel.Text = string.Format("{0} , {1} Cycles", program.Name, program.NumberOfCycles);
                    programLabel.Size = new Size(650, programTableRowHeight);
                    programLabel.Location = new Point(20, verticalOffset);
                    programLabel.Styles.Style = StyleSheet["headLine2"];
                    programLabel.StylePriority.UseBackColor = true;
                    programLabel.StylePriority.UseBorderColor = true;
                    programLabel.StylePriority.UseBorders = true;
                    programLabel.StylePriority.UseFont = true;
                    programLabel.StylePriority.UseForeColor = true;
                    programLabel.StylePriority.UsePadding = true;
                    programLabel.StylePriority.UseTextAlignment = true;
                    programLabel.BackColor = System.Drawing.Color.White;
                    band.Controls.Add(programLabel);
                    // Moves past the title plus the smaller gap, so the header table sits just
                    // under it.
                    verticalOffset += programLabel.Height + smallerVerticalOffsetBetweenComponents;

                    // Steps table header
                    DevExpress.XtraReports.UI.XRTableRow headerRow = new DevExpress.XtraReports.UI.XRTableRow();
                    headerRow.Styles.Style = StyleSheet["tableRowHeader"];
                    for (int cellCounter = 0; cellCounter < programTableColumnCount; cellCounter++)
                    {
                        DevExpress.XtraReports.UI.XRTableCell headerCell = new DevExpress.XtraReports.UI.XRTableCell();
                        switch (cellCounter)
                        {
                            case 0:
                                headerCell.Text = "Description"; break;
                            case 1:
                                headerCell.Text = "Aquisition"; break;
                            case 2:
                                headerCell.Text = "Ramp Rate"; break;
                            default: break;
                        }
                        headerRow.Cells.Add(headerCell);
                    }
                    programTable.Rows.Add(headerRow);

                    // Steps table
                    foreach (Step step in program.Steps ?? new Step[0])
                    {
                        string description = step.TemperatureDescription;
                        string aquisition = Extensions.GetDescription(step.AcquisitionMode);
                        // Only continuous acquisition appends its interval; other modes show just
                        // the mode's description.
                        if(step.AcquisitionMode == Infrastructure.Interface.Constants.AcquisitionMode.Continuous)
                        {
                            aquisition += string.Format(" ({0} Acq/°C)", 
                                step.AcquisitionInterval);
                        }

                        // Invariant culture makes the ramp rate use '.' as the decimal separator
                        // whatever the machine's locale.
                        string rampRate = step.RampRate.ToString(CultureInfo.InvariantCulture);
                        DevExpress.XtraReports.UI.XRTableRow row = new DevExpress.XtraReports.UI.XRTableRow();
                        row.Height = programTableRowHeight;
                        rowCount++;
                        // rowCount is incremented first, so the first step row (1) gets the odd
                        // style, the second the even one, and so on.
                        if (rowCount % 2 == 0)
                        {
                            row.Styles.Style = StyleSheet["tableRowEven"];
                        }
                        else
                        {
                            row.Styles.Style = StyleSheet["tableRowOdd"];
                        }
                        for (int i = 0; i < programTableColumnCount; i++)
                        {
                            DevExpress.XtraReports.UI.XRTableCell cell = new DevExpress.XtraReports.UI.XRTableCell();
                            switch (i)
                            {
                                case 0:
                                    cell.Text = description; break;
                                case 1:
                                    cell.Text = aquisition; break;
                                case 2:
                                    cell.Text = rampRate; break;
                                default: break;
                            }
                            row.Cells.Add(cell);
                        }
                        stepsTable.Rows.Add(row);
                    }

                    // Add program tables to the given band
                    programTable.Size = new Size(650, programTableRowHeight);
                    programTable.Location = new Point(23, verticalOffset);
                    verticalOffset += programTable.Height;

                    // The height comes from stepCount rather than the added rows, which keeps the
                    // table tall enough for every step row at programTableRowHeight.
                    stepsTable.Size = new Size(650, stepCount * programTableRowHeight);
                    stepsTable.Location = new Point(23, verticalOffset);
                    verticalOffset += stepsTable.Height + verticalOffsetBetweenComponents;

                    band.Controls.Add(programTable);
                    band.Controls.Add(stepsTable);
                }
            }
        }
    }
}
