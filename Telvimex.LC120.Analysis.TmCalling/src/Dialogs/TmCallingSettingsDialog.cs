/*
 * Presents a dialog for editing five rectangular areas, each a temperature range and a -dF/dT
 * range, and for setting a Removed flag on gene and sample settings. The constructor builds the
 * area rows from the model and takes boundaries from the axes of a chart built off-screen. It
 * binds the gene and sample grids to a clone of the model's settings. Area rows are checked when
 * the form loads and on row validation, and the messages are gathered on an error icon. Apply and
 * OK check every row, then write the complete areas and the Removed flags back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Telvimex.DMCore.CUI;
using Telvimex.LC120.Analysis.TmCalling.DataModel;
using Telvimex.LC120.ControlKit;
using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel;
using Telvimex.LC120.Infrastructure.Common.Controls.Charts;
using Telvimex.LC120.Infrastructure.Common.Controls.Grids;
using Telvimex.LC120.Infrastructure.Interface.Services;
using System.Text;
using ChartFX.WinForms;

namespace Telvimex.LC120.Analysis.TmCalling.Dialogs
{
    /// <summary>
    ///     Represents a dialog for modifying the peak areas settings.
    /// </summary>
    public partial class TmCallingSettingsDialog : DevExpress.XtraEditors.XtraForm
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="TmCallingSettingsDialog"/> class.
        /// </summary>
        /// <param name="model">The data model.</param>
        /// <param name="windowsProvider">The windows provider service.</param>
        /// <exception cref="ArgumentNullException">windowsProvider</exception>
        public TmCallingSettingsDialog(TmCallingDataModel model, IWindowsProviderService windowsProvider)
        {
            if (windowsProvider == null)
            {
                throw new ArgumentNullException("windowsProvider");
            }

            rows = new List<SettingsRow>();
            this.windowsProvider = windowsProvider;
            // InitializeComponent must run before the grid events are hooked and before SetData,
            // because both use controls it creates.
            InitializeComponent();

            settingsGridView.ValidateRow += SettingsGridView_ValidateRow;
            settingsGridView.InvalidRowException += SettingsGridView_InvalidRowException;
            settingsGridView.CustomDrawEmptyForeground += SettingsGridView_CustomDrawEmptyForeground;

            // SetData runs before InitializeWithSettings, so the boundaries and area rows exist
            // before the Load handler validates them; InitializeWithSettings then binds the gene
            // and sample grids to a clone of the settings.
            SetData(model);
            InitializeWithSettings(model.Settings);

            //Configuring sample grid
            gridControlSamples.RemoveColumn = colSampleRemoved;
            // Row multi-select is switched on, the shared mouse-down helper is attached, and a
            // MultiRowEditHandler built for this grid and its Removed column is hooked to the
            // check editor, next to RepItem_EditValueChanged from the designer.
            gridView1.OptionsSelection.MultiSelect = true;
            gridView1.OptionsSelection.MultiSelectMode = GridMultiSelectMode.RowSelect;
            gridView1.MouseDown += GridMultiSelectionHelper.GridViewMouseDown;
            this.multiRowEditHandler = new MultiRowEditHandler(gridView1, colSampleRemoved);
            this.repItemCheckEditSampleRemoved.EditValueChanged += this.multiRowEditHandler.CheckEditValueChanged;

            //Configuring gene grid
            gridControlGenes.RemoveColumn = colRemoved;
            gridViewGenes.OptionsSelection.MultiSelect = true;
            gridViewGenes.OptionsSelection.MultiSelectMode = GridMultiSelectMode.RowSelect;
            gridViewGenes.MouseDown += GridMultiSelectionHelper.GridViewMouseDown;
            this.multiRowEditHandler = new MultiRowEditHandler(gridViewGenes, colRemoved);
            this.repItemCheckEditRemoved.EditValueChanged += this.multiRowEditHandler.CheckEditValueChanged;
        }
        #endregion

        #region nested classes
        /// <summary>
        /// One grid row per area slot; all four bounds are nullable so a slot can stay empty, and
        /// Index is the slot number that ToMarkArea and the error text use.
        /// </summary>
        private class SettingsRow
        {
            public SettingsRow(string labelText, int index, MarkArea area)
            {
                this.Label = labelText;

                // An existing area supplies its bounds and its own Index; without one, the row
                // starts empty and takes the slot index passed in.
                if (area != null)
                {
                    this.MinTemp = area.XMin;
                    this.MaxTemp = area.XMax;
                    this.MinDt = area.YMin;
                    this.MaxDt = area.YMax;
                    this.Index = area.Index;
                }
                else
                {
                    this.MinTemp = null;
                    this.MaxTemp = null;
                    this.MinDt = null;
                    this.MaxDt = null;
                    this.Index = index;
                }
            }

            public int Index { get; set; }
            public string Label { get; set; }
            public double? MaxDt { get; set; }
            public double? MaxTemp { get; set; }
            public double? MinDt { get; set; }
            public double? MinTemp { get; set; }

            /// <summary>
            /// True only when all four bounds are set; UpdateAreas turns only such rows into
            /// MarkArea objects.
            /// </summary>
            public bool HasValue()
            {
                return this.MinTemp.HasValue &&
                       this.MaxTemp.HasValue &&
                       this.MinDt.HasValue &&
                       this.MaxDt.HasValue;
            }

            /// <summary>
            /// Returns null for an empty or partly filled row.
            /// </summary>
            public MarkArea ToMarkArea()
            {
                MarkArea area = null;

                if (this.HasValue())
                {
                    area = new MarkArea(this.MinTemp.Value, this.MaxTemp.Value, this.MinDt.Value, this.MaxDt.Value,
                                        this.Index);
                }

                return area;
            }

            /// <summary>
            /// Returns a flag set naming every rule the row breaks. A null boundary skips the
            /// checks that use it, and a null row value skips the checks on that value.
            /// </summary>
            public ValidationFailure Validate(double? minTempBoundary, double? maxTempBoundary, double? minDtBoundary,
                                              double? maxDtBoundary)
            {
                ValidationFailure failures = ValidationFailure.None;

                // Either all four values or none must be set, so an all-empty row passes. This
                // assignment replaces None, while each later check ORs its flag into the result.
                if ((this.MinTemp == null || this.MaxTemp == null || this.MinDt == null || this.MaxDt == null) &&
                   !(this.MinTemp == null && this.MaxTemp == null && this.MinDt == null && this.MaxDt == null))
                {
                    failures = ValidationFailure.IncompleteAreaDefinition;
                }

                if (this.MinTemp != null && this.MaxTemp != null && this.MinTemp >= this.MaxTemp)
                {
                    failures |= ValidationFailure.MinTemperatureHigherOrEqualThenMax;
                }

                if (this.MinDt != null && this.MaxDt != null && this.MinDt >= this.MaxDt)
                {
                    failures |= ValidationFailure.MinDTHigherOrEqualThenMax;
                }

                // Each temperature bound must fall inside the boundaries, MinTemp in [min, max)
                // and MaxTemp in (min, max]. With boundaries 60 and 95, MinTemp 95 fails and
                // MaxTemp 60 fails, while MinTemp 60 and MaxTemp 95 both pass.
                if (minTempBoundary.HasValue && this.MinTemp != null && this.MinTemp < minTempBoundary)
                {
                    failures |= ValidationFailure.MinTemperatureConstraint;
                }

                if (maxTempBoundary.HasValue && this.MinTemp != null && this.MinTemp >= maxTempBoundary)
                {
                    failures |= ValidationFailure.MinTemperatureConstraint;
                }

                if (maxTempBoundary.HasValue && this.MaxTemp != null && this.MaxTemp > maxTempBoundary)
                {
                    failures |= ValidationFailure.MaxTemperatureConstraint;
                }

                if (minTempBoundary.HasValue && this.MaxTemp != null && this.MaxTemp <= minTempBoundary)
                {
                    failures |= ValidationFailure.MaxTemperatureConstraint;
                }

                // The -dF/dT bounds are held to the same window, using minDtBoundary and
                // maxDtBoundary in place of the temperature boundaries.
                if (minDtBoundary.HasValue && this.MinDt != null && this.MinDt < minDtBoundary)
                {
                    failures |= ValidationFailure.MinDTConstraint;
                }

                if (maxDtBoundary.HasValue && this.MinDt != null && this.MinDt >= maxDtBoundary)
                {
                    failures |= ValidationFailure.MinDTConstraint;
                }

                if (maxDtBoundary.HasValue && this.MaxDt != null && this.MaxDt > maxDtBoundary)
                {
                    failures |= ValidationFailure.MaxDTConstraint;
                }

                if (minDtBoundary.HasValue && this.MaxDt != null && this.MaxDt <= minDtBoundary)
                {
                    failures |= ValidationFailure.MaxDTConstraint;
                }

                return failures;
            }
        }

        /// <summary>
        /// None is 2, not 0, so a flag ORed onto None keeps that bit. None |
        /// MinTemperatureConstraint is 10, which still differs from None, and callers detect
        /// failure only by comparing against None.
        /// </summary>
        [Flags]
        private enum ValidationFailure
        {
            None = 2,
            IncompleteAreaDefinition = 4,
            MinTemperatureConstraint = 8,
            MaxTemperatureConstraint = 16,
            MinDTConstraint = 32,
            MaxDTConstraint = 64,
            MinTemperatureHigherOrEqualThenMax = 128,
            MinDTHigherOrEqualThenMax = 256
        }
        #endregion



        #region fields
        /// <summary>
        /// Boundaries read from the chart axes in GetBoundaries; all four are null when no data
        /// source has first-derivative points, which turns off every boundary check.
        /// </summary>
        private double? maxDT;
        private double? maxTemp;
        private double? minDT;
        private double? minTemp;
        private TmCallingDataModel model;
        /// <summary>
        /// originalSettings is the object taken from the model, changed only by
        /// CommitSettingsChanges; settings is the clone the grids edit, so closing with Cancel
        /// leaves the original as it was.
        /// </summary>
        private TmCallingSettings originalSettings;
        /// <summary>
        /// Holds five area rows when the model has data and none otherwise; the area grid is bound
        /// to this list itself.
        /// </summary>
        private List<SettingsRow> rows;
        private TmCallingSettings settings;
        private readonly IWindowsProviderService windowsProvider;
        private MultiRowEditHandler multiRowEditHandler;
        #endregion

        #region methods
        /// <summary>
        /// Saves without closing; if any row fails validation nothing is saved and a general error
        /// message is shown instead.
        /// </summary>
        private void BtnApplyClick(object sender, EventArgs e)
        {
            if (this.ValidateAllRows())
            {
                this.UpdateAreas();
            }
            else
            {
                this.ShowSettingsNotValidNotification();
            }
        }

        /// <summary>
        /// Same steps as Apply, then closes the dialog with DialogResult.OK.
        /// </summary>
        private void BtnOkClick(object sender, EventArgs e)
        {
            if (this.ValidateAllRows())
            {
                this.UpdateAreas();
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else
            {
                this.ShowSettingsNotValidNotification();
            }
        }

        /// <summary>
        /// Fills the unbound number columns of the gene and sample grids with the row handle plus
        /// one, so handle 0 shows 1; sorting is turned off in both views, so the number follows
        /// list order.
        /// </summary>
        private void GridView_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            if (e.Column == this.colNumber || e.Column == this.colSampleNumber)
            {
                e.DisplayText = (e.RowHandle + 1).ToString(CultureInfo.CurrentCulture);
            }
        }

        private void RepItem_EditValueChanged(object sender, EventArgs e)
        {
            // The sender is the in-place check editor, whose Parent is the grid; PostEditor writes
            // the new value into the bound settings object at once rather than when the cell loses
            // focus.
            Control control = sender as Control;

            if (control != null)
            {
                GridControl parent = control.Parent as GridControl;

                if (parent != null)
                {
                    parent.FocusedView.PostEditor();
                }
            }
        }

        /// <summary>
        /// Draws a message when the area grid has no rows, which happens when the model has no data
        /// source entries and SetData adds no rows.
        /// </summary>
        private void SettingsGridView_CustomDrawEmptyForeground(object sender, CustomDrawEventArgs e)
        {
            Font stringDrawingFont = new Font("Tahoma", 8, FontStyle.Bold);
            e.Graphics.DrawString(TmCallingSettingsResources.emptyGridText, stringDrawingFont, Brushes.Black,
                                  new Rectangle(e.Bounds.Left + 5, e.Bounds.Top + 5,
                                                e.Bounds.Width - 5, e.Bounds.Height - 5));
        }

        private void SettingsGridView_InvalidRowException(object sender, InvalidRowExceptionEventArgs e)
        {
            // NoAction stops the grid from raising its own error message for an invalid row;
            // messages come from ValidateSettingsGridViewRow instead.
            e.ExceptionMode = ExceptionMode.NoAction;
        }

        private void SettingsGridView_ValidateRow(object sender, ValidateRowEventArgs e)
        {            
            this.ValidateSettingsGridViewRow(e.RowHandle);
        }

        /// <summary>
        /// A failing row gets a row-level error, since SetColumnError is given a null column. The
        /// icon next to pictureEdit1 then gets the text of every failing row, so it covers all
        /// areas and not only this one.
        /// </summary>
        private void ValidateSettingsGridViewRow(int rowHandle)
        {
            // Row handles are positions in the view, so they are mapped to a data source index to
            // pick the matching item from rows.
            int dataSourceIndex = this.settingsGridView.GetDataSourceRowIndex(rowHandle);
            SettingsRow row = this.rows[dataSourceIndex];
            ValidationFailure failures = row.Validate(this.minTemp, this.maxTemp, this.minDT, this.maxDT);

            if (failures != ValidationFailure.None)
            {
                string failureText = BuildFailureText(failures, rowHandle);
                this.settingsGridView.SetColumnError(null, failureText);
            }

            string allErrorsText = this.GetAllRowsFailureText();
            this.dxErrorProvider1.SetError(this.pictureEdit1, allErrorsText, ErrorType.Default);
        }

        private void TmCallingSettingsDialogLoad(object sender, EventArgs e)
        {
            // Validates every area once the form loads, so problems in areas read from the model
            // show before the user edits anything; with no rows the loop does nothing.
            for (int i = 0; i < this.rows.Count; i++)
            {
                int rowHandle = this.settingsGridView.GetRowHandle(i);

                this.ValidateSettingsGridViewRow(rowHandle);
            }
        }

        /// <summary>
        /// Starts with a general line naming the area as rowHandle + 1, so handle 2 gives area 3.
        /// It then adds one bulleted line per failure flag that is set. The boundary lines show the
        /// limits with four decimals, or empty text where a limit is null.
        /// </summary>
        private string BuildFailureText(ValidationFailure failures, int rowHandle)
        {
            string areaNumber = TmCallingSettingsResources.areaText + " " + (rowHandle + 1).ToString(CultureInfo.InvariantCulture);
            StringBuilder text = new StringBuilder(string.Format(CultureInfo.InvariantCulture, TmCallingSettingsResources.generalErrorText, areaNumber));

            if ((failures & ValidationFailure.IncompleteAreaDefinition) ==
                        ValidationFailure.IncompleteAreaDefinition)
            {
                text.AppendLine();
                text.Append("\t•\t " + TmCallingSettingsResources.incompleteAreaDefinitionErrorText);
            }

            if ((failures & ValidationFailure.MinTemperatureHigherOrEqualThenMax) ==
                        ValidationFailure.MinTemperatureHigherOrEqualThenMax)
            {
                text.AppendLine();
                text.Append("\t•\t " + TmCallingSettingsResources.minTemperatureHigherOrEqualThenMaxErrorText);
            }

            if ((failures & ValidationFailure.MinDTHigherOrEqualThenMax) ==
                        ValidationFailure.MinDTHigherOrEqualThenMax)
            {
                text.AppendLine();
                text.Append("\t•\t " + TmCallingSettingsResources.minDTHigherOrEqualThenMaxErrorText);
            }

            if ((failures & ValidationFailure.MinTemperatureConstraint) == ValidationFailure.MinTemperatureConstraint)
            {
                text.AppendLine();
                string minValue = this.minTemp.HasValue ? this.minTemp.Value.ToString("f4", CultureInfo.InvariantCulture) : string.Empty;
                string maxValue = this.maxTemp.HasValue ? this.maxTemp.Value.ToString("f4", CultureInfo.InvariantCulture) : string.Empty;
                text.Append(string.Format(CultureInfo.InvariantCulture, "\t•\t " + TmCallingSettingsResources.minTemperatureConstraintErrorText, minValue, maxValue));
            }

            if ((failures & ValidationFailure.MaxTemperatureConstraint) == ValidationFailure.MaxTemperatureConstraint)
            {
                text.AppendLine();
                string minValue = this.minTemp.HasValue ? this.minTemp.Value.ToString("f4", CultureInfo.InvariantCulture) : string.Empty;
                string maxValue = this.maxTemp.HasValue ? this.maxTemp.Value.ToString("f4", CultureInfo.InvariantCulture) : string.Empty;
                text.Append(string.Format(CultureInfo.InvariantCulture, "\t•\t " + TmCallingSettingsResources.maxTemperatureConstraintErrorText, minValue, maxValue));
            }

            if ((failures & ValidationFailure.MinDTConstraint) == ValidationFailure.MinDTConstraint)
            {
                text.AppendLine();
                string minValue = this.minDT.HasValue ? this.minDT.Value.ToString("f4", CultureInfo.InvariantCulture) : string.Empty;
                string maxValue = this.maxDT.HasValue ? this.maxDT.Value.ToString("f4", CultureInfo.InvariantCulture) : string.Empty;
                text.Append(string.Format(CultureInfo.InvariantCulture, "\t•\t " + TmCallingSettingsResources.minDTConstraintErrorText, minValue, maxValue));
            }

            if ((failures & ValidationFailure.MaxDTConstraint) == ValidationFailure.MaxDTConstraint)
            {
                text.AppendLine();
                string minValue = this.minDT.HasValue ? this.minDT.Value.ToString("f4", CultureInfo.InvariantCulture) : string.Empty;
                string maxValue = this.maxDT.HasValue ? this.maxDT.Value.ToString("f4", CultureInfo.InvariantCulture) : string.Empty;
                text.Append(string.Format(CultureInfo.InvariantCulture, "\t•\t " + TmCallingSettingsResources.maxDTConstraintErrorText, minValue, maxValue));
            }

            return text.ToString();
        }

        /// <summary>
        /// Copies only the Removed flags from the edited clone back to the original settings,
        /// matching genes and samples by name; First throws if a name in the clone has no match in
        /// the original.
        /// </summary>
        private void CommitSettingsChanges()
        {
            // List change events stay off during the copy, so listeners get one
            // NotifySettingsChanged call at the end rather than one call per item.
            this.originalSettings.GeneSettings.RaiseListChangedEvents = false;
            this.originalSettings.SampleSettings.RaiseListChangedEvents = false;

            foreach (GeneSettings gene in this.settings.GeneSettings)
            {
                GeneSettings currentGeneSettings = this.originalSettings.GeneSettings.First(x => x.GeneName == gene.GeneName);

                currentGeneSettings.Removed = gene.Removed;
            }

            foreach (SampleSettings sample in this.settings.SampleSettings)
            {
                SampleSettings currentSample = this.originalSettings.SampleSettings.First(x => x.SampleName == sample.SampleName);

                currentSample.Removed = sample.Removed;
            }

            this.originalSettings.GeneSettings.RaiseListChangedEvents = true;
            this.originalSettings.SampleSettings.RaiseListChangedEvents = true;
            this.originalSettings.NotifySettingsChanged(new AnalysisSettings<GeneSettings, SampleSettings>.SettingsChangedEventArgs(AnalysisSettingsChangeType.Any));

            // Clones the updated original again, so edits made after Apply start from the
            // committed state, and the grids rebind to the new clone.
            this.InitializeWithSettings(this.originalSettings);
        }

        /// <summary>
        /// Joins the message of every failing row, one per row, for the error icon; returns an
        /// empty string when all rows pass.
        /// </summary>
        private string GetAllRowsFailureText()
        {
            StringBuilder allFailures = new StringBuilder();

            foreach (SettingsRow item in this.rows)
            {
                if (item.Validate(this.minTemp, this.maxTemp, this.minDT, this.maxDT) !=
                    ValidationFailure.None)
                {
                    allFailures.Append(this.GetRowFailureText(item));
                    allFailures.AppendLine();
                }
            }

            return allFailures.ToString();
        }

        /// <summary>
        /// Sets the four boundaries from the axis scale of a chart of the melting curves; the chart
        /// is built only to read its axes and is disposed afterwards.
        /// </summary>
        private void GetBoundaries(TmCallingDataModel dataModel)
        {
            // Without any first-derivative points there is nothing to scale against, so all four
            // boundaries become null.
            if (dataModel.DataSource.Any(e => e.MeltingFirstDerivativesSeriesPointsData.Any()))
            {
                var chartControl = new BasicAnalysisChartControl<TmCallingDataSource, LcChart>(new LcChart());

                chartControl.SetData(
                    dataModel.DataSource,
                    new BasicAnalysisSeriesDataCreator<TmCallingDataSource>(
                        AnalysisChartLinesType.MeltingChartLinesType));

                chartControl.Chart.AxisX.AutoScale = false;
                chartControl.Chart.AxisX.AdjustScale();

                chartControl.Chart.AxisY.AutoScale = false;
                chartControl.Chart.AxisY.AdjustScale();

                this.minTemp = chartControl.Chart.AxisX.Min;
                this.maxTemp = chartControl.Chart.AxisX.Max;

                this.minDT = chartControl.Chart.AxisY.Min;
                //Adding a 10% top gap
                chartControl.Chart.AxisY.Max = chartControl.Chart.AxisY.Max +
                                               (chartControl.Chart.AxisY.Max*0.1);
                // maxDT takes the raised maximum, so an adjusted maximum of 2.0 gives 2.2, while
                // minDT keeps the unadjusted minimum.
                this.maxDT = chartControl.Chart.AxisY.Max;

                chartControl.Dispose();
            }
            else
            {
                this.minTemp = null;
                this.maxTemp = null;

                this.minDT = null;
                this.maxDT = null;
            }
        }

        /// <summary>
        /// Passes the row's Index rather than a view handle, so the area number shown is Index + 1.
        /// </summary>
        private string GetRowFailureText(SettingsRow row)
        {
            ValidationFailure failures = row.Validate(this.minTemp, this.maxTemp, this.minDT, this.maxDT);

            return this.BuildFailureText(failures, row.Index);
        }

        /// <summary>
        /// Keeps the given settings as the original and binds both grids to a clone of it, so grid
        /// edits reach the original only through CommitSettingsChanges.
        /// </summary>
        private void InitializeWithSettings(TmCallingSettings settings)
        {
            this.originalSettings = settings;
            this.settings = (TmCallingSettings)this.originalSettings.Clone();

            geneBindingSource.DataSource = this.settings.GeneSettings;
            sampleBindingSource.DataSource = this.settings.SampleSettings;
        }

        /// <summary>
        /// A null model adds no rows. With no data source entries OK is disabled and the area grid
        /// stays unbound, but Apply still commits the Removed flags.
        /// </summary>
        private void SetData(TmCallingDataModel dataModel)
        {
            if (dataModel != null)
            {
                this.model = dataModel;

                if (dataModel.DataSource != null && dataModel.DataSource.Count > 0)
                {
                    this.GetBoundaries(dataModel);

                    // Always builds five rows with indexes 0 to 4, each taking the first peak area
                    // with a matching Index; peak areas with any other index get no row.
                    for (int i = 0; i < 5; i++)
                    {
                        MarkArea area = null;

                        if (dataModel.PeakAreas != null)
                        {
                            area = dataModel.PeakAreas.Where(a => a.Index == i)
                                                         .FirstOrDefault();
                        }

                        SettingsRow row = new SettingsRow(TmCallingSettingsResources.areaText + " " + (i + 1).ToString(CultureInfo.InvariantCulture), i, area);

                        this.rows.Add(row);
                    }

                    // The grid is bound to the list itself, so cell edits go straight into the
                    // SettingsRow objects that validation and UpdateAreas read.
                    this.settingsGrid.DataSource = this.rows;
                }
                else
                {
                    this.btnOk.Enabled = false;
                }
            }
        }

        private void ShowSettingsNotValidNotification()
        {
            this.windowsProvider.ShowDetailedErrorMessage(TmCallingSettingsResources.invalidValuesGeneralNotification, this.Text);
        }

        private void UpdateAreas()
        {
            // Only complete rows become areas, so clearing all four values of a row removes that
            // area from the model.
            List<MarkArea> markAreas = new List<MarkArea>();

            foreach (SettingsRow row in this.rows)
            {
                if (row.HasValue())
                {
                    markAreas.Add(row.ToMarkArea());
                }
            }

            // With no rows the model's peak areas are left as they were; the Removed flags are
            // committed either way.
            if (this.rows.Count > 0)
            {
                this.model.PeakAreas = markAreas;
            }

            this.CommitSettingsChanges();
        }

        /// <summary>
        /// True only when every row returns exactly None; with no rows it returns true, since All
        /// over an empty sequence is true.
        /// </summary>
        private bool ValidateAllRows()
        {
            return this.rows.Select(row => row.Validate(this.minTemp, this.maxTemp, this.minDT, this.maxDT))
                            .All(failures => failures == ValidationFailure.None);
        }
        #endregion
    }
}
