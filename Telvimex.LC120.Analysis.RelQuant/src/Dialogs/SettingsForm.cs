/*
 * Edits a relative quantification settings object in three grids (genes, samples and conditions)
 * and writes the edits back only when the user applies or confirms. The constructor first reduces
 * per-dye thresholds to one minimum per gene. It then builds the controls, tightens the spin
 * editor ranges and binds the grids to a clone of the data model's settings. Grid handlers keep
 * one calibrator per list, post checkbox edits at once and store validation failures as column
 * errors. Apply and OK refuse to commit while any of those errors stands. A commit copies the
 * clone into the original by name, raises one settings changed notification and then rebinds to a
 * fresh clone.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Container;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

using Telvimex.DMCore.CUI;
using Telvimex.LC120.Analysis.RelQuant.DataModel;
using Telvimex.LC120.Analysis.RelQuant.Properties;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel.Quant;
using Telvimex.LC120.Infrastructure.Common.Controls.Grids;
using Telvimex.LC120.Infrastructure.Common.DataModel;
using Telvimex.LC120.Infrastructure.Common.Dialogs;
using Telvimex.LC120.Infrastructure.Interface.Services;

namespace Telvimex.LC120.Analysis.RelQuant.Dialogs
{

    /// <summary>
    /// Modal dialog over the settings of one data model. It holds two settings objects at once: the
    /// original, which belongs to the caller, and a clone, which the grids edit.
    /// </summary>
    public class SettingsForm : XtraForm
    {
        /// <summary>
        /// Gene name to minimum allowed EPFMin. It is built once in the constructor and only read
        /// afterwards, by the EPFMin validating handler.
        /// </summary>
        private Dictionary<string, double> minGeneThresholds;
        /// <summary>
        /// Settings object owned by the data model. Only CommitChanges writes to it, and Initialize
        /// clones it.
        /// </summary>
        private RelQuantSettings originalSettings;
        /// <summary>
        /// Working clone that the three binding sources show. Initialize replaces it after every
        /// commit, so references to its items do not outlive a commit.
        /// </summary>
        private RelQuantSettings settings;
        private IWindowsProviderService windowsProvider;
        /// <summary>
        /// Assigned once for each grid in the constructor, so it ends up holding the conditions
        /// handler. The samples and genes handlers stay reachable through their EditValueChanged
        /// subscriptions.
        /// </summary>
        private MultiRowEditHandler multiRowEditHandler;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraGrid.Columns.GridColumn colIsEfficiencyFromStandardCurve;
        private Telvimex.LC120.ControlKit.LcGroupPanel contentPanel;
        private DevExpress.XtraTab.XtraTabControl tabControl;
        private Telvimex.DMCore.CUI.CUIStyleProvider cuiStyleProvider;
        private DevExpress.XtraTab.XtraTabPage tabPageGenes;
        private Telvimex.LC120.Infrastructure.Common.Controls.Grids.AddRemoveContextMenuGridControl gridControlGenes;
        private System.Windows.Forms.BindingSource relQuantGeneBindingSource;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewGenes;
        private DevExpress.XtraGrid.Columns.GridColumn colGeneNumber;
        private DevExpress.XtraGrid.Columns.GridColumn colGenesName;
        private DevExpress.XtraGrid.Columns.GridColumn colGeneRemoved;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repItemCheckEditRemoved;
        private DevExpress.XtraGrid.Columns.GridColumn colGeneEfficiency;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repButtonEditEfficiency;
        private DevExpress.XtraGrid.Columns.GridColumn colCqMax;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repItemSpinEditCqMax;
        private DevExpress.XtraGrid.Columns.GridColumn colMinSlope;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repItemSpinEditSlopeMin;
        private DevExpress.XtraGrid.Columns.GridColumn colEPFMin;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repItemSpinEditEPFMin;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private DevExpress.XtraGrid.Columns.GridColumn colGeneName;
        private DevExpress.XtraGrid.Columns.GridColumn colPoints;
        private DevExpress.XtraGrid.Columns.GridColumn colExcluded1;
        private DevExpress.XtraGrid.Columns.GridColumn colEfficiencyFromStdCurve;
        private DevExpress.XtraGrid.Columns.GridColumn colEfficiencyFromUser;
        private DevExpress.XtraTab.XtraTabPage tabPageSamples;
        private Telvimex.LC120.Infrastructure.Common.Controls.Grids.AddRemoveContextMenuGridControl gridControlSamples;
        private System.Windows.Forms.BindingSource relQuantSampleBindingSource;
        private DevExpress.XtraGrid.Views.Grid.GridView samplesGridView;
        private DevExpress.XtraGrid.Columns.GridColumn colSampleNumber;
        private DevExpress.XtraGrid.Columns.GridColumn colSampleName;
        private DevExpress.XtraGrid.Columns.GridColumn colSampleRemoved;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repItemCheckEditSampleRemoved;
        private DevExpress.XtraEditors.SimpleButton btnApply;
        private DevExpress.XtraEditors.SimpleButton btnOk;
        private Telvimex.DMCore.CUI.CUIButtonProvider cuiButtonProvider1;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private Telvimex.LC120.ControlKit.LcGroupPanel buttonPanel;
        private DevExpress.XtraTab.XtraTabPage tabPageConditions;
        private DevExpress.XtraGrid.Columns.GridColumn colGeneIsReference;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private DevExpress.XtraGrid.Columns.GridColumn colSampleIsRunCalibrator;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit2;
        private System.Windows.Forms.BindingSource relQuantConditionBindingSource;
        private Telvimex.LC120.Infrastructure.Common.Controls.Grids.AddRemoveContextMenuGridControl gridControlConditions;
        private DevExpress.XtraGrid.Views.Grid.GridView conditionsGridView;
        private DevExpress.XtraGrid.Columns.GridColumn colConditionNumber;
        private DevExpress.XtraGrid.Columns.GridColumn colConditionName;
        private DevExpress.XtraGrid.Columns.GridColumn colConditionIsStudyCalibrator;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit4;
        private DevExpress.XtraGrid.Columns.GridColumn colConditionRemoved;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit3;

        /// <summary>
        /// All three arguments are required. The data model supplies the settings to edit and the
        /// gene and dye pairs used for thresholds.
        /// </summary>
        public SettingsForm(RelQuantDataModel dataModel, Dictionary<string, double> minDyeThresholds, IWindowsProviderService windowsProvider)
        {
            if (dataModel == null)
            {
                throw new ArgumentNullException("dataModel");
            }
            if (minDyeThresholds == null)
            {
                throw new ArgumentNullException("minDyeThresholds");
            }
            if (windowsProvider == null)
            {
                throw new ArgumentNullException("windowsProvider");
            }

            // Kept for ShowErrorMessage, which every validation message shown by this form passes
            // through.
            this.windowsProvider = windowsProvider;
            // Thresholds are computed before InitializeComponent, so they are ready before any
            // editor validation can run.
            minGeneThresholds = GetGeneThresholds(dataModel, minDyeThresholds);

            InitializeComponent();
            // These limits replace the designer values, so the runtime range for CqMax, SlopeMin
            // and EPFMin is 0 to 100 in steps of 0.01.
            InitializeEditorsConstraints();
            // Initialize must follow InitializeComponent, because it assigns DataSource on binding
            // sources that the designer code creates.
            Initialize(dataModel.Settings);

            // allow multi-remove in Samples table
            gridControlSamples.RemoveColumn = colSampleRemoved;
            // Row selection lets several whole rows be selected at once. The designer already
            // wired RepItemEditValueChanged to this Removed check editor, so that handler runs
            // before the MultiRowEditHandler added below.
            samplesGridView.OptionsSelection.MultiSelect = true;
            samplesGridView.OptionsSelection.MultiSelectMode = GridMultiSelectMode.RowSelect;
            samplesGridView.MouseDown += GridMultiSelectionHelper.GridViewMouseDown;
            multiRowEditHandler = new MultiRowEditHandler(samplesGridView, colSampleRemoved);
            repItemCheckEditSampleRemoved.EditValueChanged += multiRowEditHandler.CheckEditValueChanged;
            // allow multi-remove in Genes table
            gridControlGenes.RemoveColumn = colGeneRemoved;
            // Same multi-row setup as the samples grid, applied to the genes Removed column and
            // its check editor.
            gridViewGenes.OptionsSelection.MultiSelect = true;
            gridViewGenes.OptionsSelection.MultiSelectMode = GridMultiSelectMode.RowSelect;
            gridViewGenes.MouseDown += GridMultiSelectionHelper.GridViewMouseDown;
            multiRowEditHandler = new MultiRowEditHandler(gridViewGenes, colGeneRemoved);
            repItemCheckEditRemoved.EditValueChanged += multiRowEditHandler.CheckEditValueChanged;

            // allow multi-remove in Conditions table
            gridControlConditions.RemoveColumn = colConditionRemoved;
            // Same multi-row setup again for the conditions Removed column. Here the editor is
            // repositoryItemCheckEdit3, which is bound to colConditionRemoved.
            conditionsGridView.OptionsSelection.MultiSelect = true;
            conditionsGridView.OptionsSelection.MultiSelectMode = GridMultiSelectMode.RowSelect;
            conditionsGridView.MouseDown += GridMultiSelectionHelper.GridViewMouseDown;
            multiRowEditHandler = new MultiRowEditHandler(conditionsGridView, colConditionRemoved);
            repositoryItemCheckEdit3.EditValueChanged += multiRowEditHandler.CheckEditValueChanged;
        }

        /// <summary>
        /// Maps each gene to the lowest dye threshold among the dyes that gene uses in the data
        /// source. For example, a gene read on dyes with thresholds 0.4 and 0.25 gets 0.25. Dyes
        /// missing from minDyeThresholds are ignored. If none of a gene's dyes is present, the
        /// gene gets no entry.
        /// </summary>
        private Dictionary<string, double> GetGeneThresholds(RelQuantDataModel dataModel, Dictionary<string, double> minDyeThresholds)
        {
            // Genes whose dyes all lack a threshold are left out on purpose. The validator then
            // falls back to 0 for them.
            var result = new Dictionary<string, double>();
            // Distinct gene names from every row of the data source. ToArray fixes the set before
            // the inner queries run.
            foreach (var name in dataModel.DataSource.Select(x => x.GeneName).Distinct().ToArray())
            {
                // Each gene scans the whole data source again, so the work grows with the gene
                // count times the row count.
                string[] dyeNames = dataModel.DataSource.Where(x => x.GeneName == name).Select(x => x.DyeName).Distinct().ToArray();
                // Dye names are matched as exact string keys. A dye that appears under a different
                // spelling or case finds no threshold.
                double[] dyeThresholds = minDyeThresholds.Where(x => dyeNames.Contains(x.Key)).Select(x => x.Value).ToArray();
                if (dyeThresholds.Length > 0)
                {
                    // Add cannot hit a duplicate key, because the names come from Distinct.
                    result.Add(name, dyeThresholds.Min<double>());
                }
            }
            return result;
        }

        /// <summary>
        /// The dialog always edits a clone. The original is changed only by CommitChanges, so
        /// Cancel leaves the data model untouched.
        /// </summary>
        private void Initialize(RelQuantSettings settings)
        {
            // The original reference is stored so that CommitChanges can write back into the very
            // object the data model holds.
            originalSettings = settings;
            // Clone is expected to give separate item objects. Edits and PropertyChanged handlers
            // then touch only the working copy.
            this.settings = (RelQuantSettings)originalSettings.Clone();

            // Replacing the DataSource overrides the designer's type-only binding. After a commit
            // the grids rebind to the new clone's lists.
            relQuantGeneBindingSource.DataSource = this.settings.GeneSettings;
            relQuantSampleBindingSource.DataSource = this.settings.SampleSettings;
            // ConditionPropertyChanged and SamplePropertyChanged cast these DataSource values back
            // to BindingList. The settings lists must therefore stay of those types.
            relQuantConditionBindingSource.DataSource = this.settings.ConditionSettings;

            // Handlers are attached to the clone's items. These handlers keep a single run
            // calibrator and a single study calibrator.
            foreach (var sample in this.settings.SampleSettings)
            {
                // Each call to Initialize subscribes the items of a new clone. The items of an
                // older clone keep their handlers but are no longer shown.
                sample.PropertyChanged += SamplePropertyChanged;
            }

            foreach (var condition in this.settings.ConditionSettings)
            {
                condition.PropertyChanged += ConditionPropertyChanged;
            }
        }

        /// <summary>
        /// Sets the runtime bounds and step for the CqMax spin editor. The values from
        /// InitializeComponent are overwritten.
        /// </summary>
        private void InitializeCqMaxEditorConstraints()
        {
            repItemSpinEditCqMax.MinValue = 0;
            repItemSpinEditCqMax.MaxValue = 100;
            repItemSpinEditCqMax.Increment = .01m;
        }

        /// <summary>
        /// Each helper sets up a different repository item, so the order of the three calls does
        /// not matter.
        /// </summary>
        private void InitializeEditorsConstraints()
        {
            InitializeCqMaxEditorConstraints();
            InitializeSlopeMinEditorConstraints();
            InitializeEpfMinEditorConstraints();
        }

        private void InitializeEpfMinEditorConstraints()
        {
            repItemSpinEditEPFMin.MinValue = 0;
            repItemSpinEditEPFMin.MaxValue = 100;
            repItemSpinEditEPFMin.Increment = .01m;
        }

        private void InitializeSlopeMinEditorConstraints()
        {
            repItemSpinEditSlopeMin.MinValue = 0;
            repItemSpinEditSlopeMin.MaxValue = 100;
            repItemSpinEditSlopeMin.Increment = .01m;
        }

        /// <summary>
        /// Apply commits but keeps the dialog open. Any pending column error blocks the commit and
        /// lists the messages instead.
        /// </summary>
        private void BtnApplyClick(object sender, EventArgs e)
        {
            // Column errors stay set until a later validation clears them. A value rejected
            // earlier still blocks Apply after the user moves to another tab.
            if (gridViewGenes.HasColumnErrors || samplesGridView.HasColumnErrors || conditionsGridView.HasColumnErrors)
            {
                // The message lists one line for each grid that has an error. See
                // CollectErrorMessages.
                ShowErrorMessage(CollectErrorMessages());
                return;
            }

            // On success the grids are rebound to a fresh clone, and the dialog stays open.
            CommitChanges();
        }

        /// <summary>
        /// OK closes only after a successful commit. A column error keeps the dialog open with
        /// nothing written back.
        /// </summary>
        private void BtnOkClick(object sender, EventArgs e)
        {
            // Uses the same three checks as Apply. The two handlers must stay in step if a grid or
            // a validated column is added.
            if (gridViewGenes.HasColumnErrors || samplesGridView.HasColumnErrors || conditionsGridView.HasColumnErrors)
            {
                ShowErrorMessage(CollectErrorMessages());
                return;
            }

            // If CommitChanges throws because a name is not found, the DialogResult and Close
            // below are skipped.
            CommitChanges();
            // DialogResult is set before Close, so the caller of ShowDialog receives OK.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// The number columns are unbound and show the 1-based visible row position. Sorting is
        /// disabled in the designer, so this matches the list order.
        /// </summary>
        private void GridViewCustomColumnDisplayText(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventArgs e)
        {
            // One shared handler serves all three views. It fills only the number columns and
            // leaves the other columns with their default text.
            if (e.Column == colGeneNumber || e.Column == colSampleNumber || e.Column == colConditionNumber)
            {
                // Row handles start at 0, so handle 0 shows "1" and handle 2 shows "3".
                e.DisplayText = (e.RowHandle + 1).ToString(CultureInfo.CurrentCulture);
            }
        }

        /// <summary>
        /// Replaces the grid's generic invalid value text with the threshold message set during
        /// validation. It only reads the EPFMin column error, whichever column failed.
        /// </summary>
        private void GridViewGenesInvalidValueException(object sender, InvalidValueExceptionEventArgs e)
        {
            // Only an error stored earlier by RepItemSpinEditEpfMinValidating replaces the text.
            // With no stored error the grid keeps its default message.
            var addColumnError = gridViewGenes.GetColumnError(colEPFMin);
            if (!string.IsNullOrEmpty(addColumnError))
            {
                e.ErrorText = addColumnError;
            }
        }

        /// <summary>
        /// Efficiency is read-only in the grid and is changed only through this dialog. The row is
        /// updated only when OK returns a different value. IsEfficiencyUserDefined is passed in but
        /// not written back here.
        /// </summary>
        private void RepButtonEditEfficiencyButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // The cast yields null when no data row has focus, and then the button does nothing.
            var geneSettings = gridViewGenes.GetFocusedRow() as RelQuantGeneSettings;

            if (geneSettings != null)
            {
                using (var editor = new EfficiencyEditor(geneSettings.GeneName, geneSettings.Efficiency, geneSettings.IsEfficiencyUserDefined))
                {
                    // The doubles are compared exactly. Re-entering the same efficiency leaves the
                    // row and its change notifications alone.
                    if (editor.ShowDialog() == DialogResult.OK && (editor.Efficiency != geneSettings.Efficiency))
                    {
                        geneSettings.Efficiency = editor.Efficiency;
                        // Refreshes the grid row after the model property changes outside the
                        // grid's own editor.
                        gridViewGenes.UpdateCurrentRow();
                    }
                }
            }
        }

        /// <summary>
        /// Posts the checkbox value to the row at once, so PropertyChanged handlers and row
        /// validation run on each click, not only when focus leaves the cell.
        /// </summary>
        private void RepItemEditValueChanged(object sender, EventArgs e)
        {
            // The sender is the in-place editor control. Its parent is expected to be the hosting
            // GridControl, and any other parent is ignored.
            var control = sender as Control;
            if (control != null)
            {
                var gridControl = control.Parent as GridControl;
                if (gridControl != null)
                {
                    // PostEditor writes the editor value into the bound settings object. For
                    // calibrator flags this is what raises the PropertyChanged that clears the
                    // other rows.
                    gridControl.FocusedView.PostEditor();
                    // Ends the row edit, which runs the ValidateRow handlers of the samples and
                    // conditions views.
                    gridControl.FocusedView.UpdateCurrentRow();
                }
            }
        }

        /// <summary>
        /// Rejects an EPFMin below the gene's minimum dye threshold. Cancelling keeps focus in the
        /// editor, and the column error is what Apply and OK check before committing. Genes with no
        /// threshold entry use 0. Empty text is accepted, so a cleared field is not checked.
        /// </summary>
        private void RepItemSpinEditEpfMinValidating(object sender, CancelEventArgs e)
        {
            // The cast goes to the base QuantGeneSettings, because only GeneName is needed here.
            var geneSettings = gridViewGenes.GetFocusedRow() as QuantGeneSettings;
            var control = sender as SpinEdit;

            if (geneSettings == null || control == null)
            {
                return;
            }

            // Example: a gene with threshold 0.25 rejects 0.2 and accepts 0.25 or 0.3. A gene with
            // no entry accepts any value of 0 or more.
            double minThreshold = 0.0;
            if ((minGeneThresholds != null) && (minGeneThresholds.Keys.Contains(geneSettings.GeneName)))
            {
                minThreshold = minGeneThresholds[geneSettings.GeneName];
            }

            // The decimal spin value is converted to double to compare it with the threshold.
            if (!string.IsNullOrEmpty(control.Text) && minThreshold > (double)control.Value)
            {
                e.Cancel = true;
                // The message is built from the resource text together with the gene name and the
                // threshold. It is stored on colEPFMin, which Apply, OK and the invalid value
                // handler all read.
                gridViewGenes.SetColumnError(colEPFMin, BuildValidationFailureNotification(geneSettings.GeneName, minThreshold));
            }
            else
            {
                // A valid value clears the error, which unblocks Apply and OK for this grid.
                gridViewGenes.SetColumnError(colEPFMin, null);
            }
        }

        /// <summary>
        /// NoAction keeps the grid from showing its own dialog. The stored column error is shown
        /// through the windows provider instead, and the row stays invalid.
        /// </summary>
        private void SamplesGridViewInvalidRowException(object sender, InvalidRowExceptionEventArgs e)
        {
            // The row stays in edit with its invalid value, so focus remains on it until the flag
            // or the data changes.
            e.ExceptionMode = ExceptionMode.NoAction;
            // Shows the text that SamplesGridViewValidateRow has just stored for the run
            // calibrator column.
            ShowErrorMessage(samplesGridView.GetColumnError(colSampleIsRunCalibrator));
        }

        private void ConditionsGridViewInvalidRowException(object sender, InvalidRowExceptionEventArgs e)
        {
            // Same handling as the samples grid, using the study calibrator column error.
            e.ExceptionMode = ExceptionMode.NoAction;
            ShowErrorMessage(conditionsGridView.GetColumnError(colConditionIsStudyCalibrator));
        }

        /// <summary>
        /// A sample flagged as run calibrator must have valid sample types first and then valid
        /// conditions. Only the first failing rule is reported. Any valid or unflagged row clears
        /// the column error, so the error reflects the last validated row.
        /// </summary>
        private void SamplesGridViewValidateRow(object sender, ValidateRowEventArgs e)
        {
            // Rows that are not RelQuantSampleSettings are skipped, and e.Valid keeps its default.
            var sample = e.Row as RelQuantSampleSettings;
            if (sample != null)
            {
                if (sample.IsRunCalibrator)
                {
                    // The sample-type check comes first. A sample that fails both checks reports
                    // only the sample-type message.
                    if (!sample.HasValidCalibratorSampleTypes)
                    {
                        e.Valid = false;
                        samplesGridView.SetColumnError(colSampleIsRunCalibrator,
                                                       global::Telvimex.LC120.Analysis.RelQuant.Properties.Resources.InvalidRunCalibratorSampleTypesMessage);
                    }
                    else if (!sample.HasValidCalibratorConditions)
                    {
                        e.Valid = false;
                        samplesGridView.SetColumnError(colSampleIsRunCalibrator,
                                                       global::Telvimex.LC120.Analysis.RelQuant.Properties.Resources.InvalidRunCalibratorConditionsMessage);
                    }
                    else
                    {
                        e.Valid = true;
                        samplesGridView.SetColumnError(colSampleIsRunCalibrator, null);
                    }
                }
                else
                {
                    // Clearing the flag is always valid and removes any earlier calibrator error
                    // from the view.
                    e.Valid = true;
                    samplesGridView.SetColumnError(colSampleIsRunCalibrator, null);
                }
            }
        }

        /// <summary>
        /// A study calibrator condition must have valid calibrator sample types. Unflagged rows
        /// always pass.
        /// </summary>
        private void ConditionsGridViewValidateRow(object sender, ValidateRowEventArgs e)
        {
            // As with samples, a row of another type is left as it is.
            var condition = e.Row as RelQuantConditionSettings;
            if (condition != null)
            {
                if (condition.IsStudyCalibrator)
                {
                    // Conditions have only the sample-type rule. There is no conditions check,
                    // unlike on samples.
                    if (!condition.HasValidCalibratorSampleTypes)
                    {
                        e.Valid = false;
                        conditionsGridView.SetColumnError(colConditionIsStudyCalibrator,
                                                          global::Telvimex.LC120.Analysis.RelQuant.Properties.Resources.InvalidStudyCalibratorSampleTypesMessage);
                    }
                    else
                    {
                        e.Valid = true;
                        conditionsGridView.SetColumnError(colConditionIsStudyCalibrator, null);
                    }
                }
                else
                {
                    e.Valid = true;
                    conditionsGridView.SetColumnError(colConditionIsStudyCalibrator, null);
                }
            }
        }

        /// <summary>
        /// This method will build an validation failure notification when Epf is out of minimum threshold
        /// </summary>
        /// <param name="geneName">gene name</param>
        /// <param name="minThreshold">experiment specification for minimum threshold</param>
        /// <returns>validation failure notification</returns>
        private string BuildValidationFailureNotification(string geneName, double minThreshold)
        {
            // string.Format uses the current culture here, so the decimal separator of the
            // threshold follows the user's locale.
            return string.Format(Resources.MinEpfOutOfRangeWarningText, geneName, minThreshold);
        }

        /// <summary>
        /// Builds one line for each grid that has a column error. Each grid reports only the single
        /// column this form sets errors on.
        /// </summary>
        private string CollectErrorMessages()
        {
            // Grids without an error add nothing. With all three clear the result is empty, but
            // callers only reach here when at least one error is set.
            var sb = new StringBuilder();
            if (gridViewGenes.HasColumnErrors)
            {
                // HasColumnErrors is true for an error on any column. Only the named column's text
                // is read, because it is the only one this form sets.
                sb.AppendLine(gridViewGenes.GetColumnError(colEPFMin));
            }
            if (samplesGridView.HasColumnErrors)
            {
                sb.AppendLine(samplesGridView.GetColumnError(colSampleIsRunCalibrator));
            }
            if (conditionsGridView.HasColumnErrors)
            {
                sb.AppendLine(conditionsGridView.GetColumnError(colConditionIsStudyCalibrator));
            }

            // Each appended line ends with a newline, including the last.
            return sb.ToString();
        }

        /// <summary>
        /// Setting one condition as study calibrator clears the flag on all others, so at most one
        /// stays set. Clearing the flag on others raises this handler again, but with a false
        /// value, so it does not recurse further.
        /// </summary>
        private void ConditionPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The sender is an item of the current clone, since Initialize subscribes only clone
            // items.
            var condition = sender as RelQuantConditionSettings;

            // Only a change to true acts. Clearing a flag, or a change to any other property,
            // passes through.
            if (condition != null && (e.PropertyName == "IsStudyCalibrator" && condition.IsStudyCalibrator))
            {
                // when changing a condition to study calibrator, change all other conditions to be not study calibrators
                foreach (var c in (BindingList<RelQuantConditionSettings>)relQuantConditionBindingSource.DataSource)
                {
                    if (!ReferenceEquals(condition, c))
                    {
                        // Setting a property on an item that is already false is harmless. Whether
                        // it raises PropertyChanged again is up to the settings class.
                        c.IsStudyCalibrator = false;
                    }
                }
            }
        }

        /// <summary>
        /// Keeps at most one run calibrator among samples, following the same rule as conditions.
        /// </summary>
        private void SamplePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Mirrors ConditionPropertyChanged for samples and the IsRunCalibrator property.
            var sample = sender as RelQuantSampleSettings;

            // As with conditions, only a change to true triggers the loop, so the false writes
            // inside it end without going further.
            if (sample != null && (e.PropertyName == "IsRunCalibrator" && sample.IsRunCalibrator))
            {
                // when changing a sample to run calibrator, change all other samples to be not run calibrators
                foreach (var s in (BindingList<RelQuantSampleSettings>)relQuantSampleBindingSource.DataSource)
                {
                    if (!ReferenceEquals(sample, s))
                    {
                        s.IsRunCalibrator = false;
                    }
                }
            }
        }

        private void ShowErrorMessage(string text)
        {
            // The caption comes from application settings, and the same caption is used for every
            // error this form shows.
            windowsProvider.ShowDetailedErrorMessage(text, Settings.Default.ErrorCaption);
        }

        /// <summary>
        /// Copies the edited clone back into the settings object owned by the data model, matching
        /// genes, samples and conditions by name. First throws if a name in the clone has no match
        /// in the original, and a duplicate name updates only the first match.
        /// </summary>
        private void CommitChanges()
        {
            // first set Remove state of all objects
            var originalSettingsGeneSettings = originalSettings.GeneSettings;
            // These lists belong to the data model, so listeners outside the form see the values
            // written below.
            var originalSettingsSampleSettings = originalSettings.SampleSettings;
            var originalSettingsConditionSettings = originalSettings.ConditionSettings;
            // List change events are turned off on all three original lists before any property is
            // copied, so listeners are not notified once per changed field. Any early exit before
            // the re-enable below would leave them off.
            originalSettingsGeneSettings.RaiseListChangedEvents = false;
            originalSettingsSampleSettings.RaiseListChangedEvents = false;
            originalSettingsConditionSettings.RaiseListChangedEvents = false;

            // First throws InvalidOperationException when no original gene has the same name. The
            // lists are then left with change events turned off and some fields already copied.
            foreach (var gene in settings.GeneSettings)
            {
                var originalGene = originalSettingsGeneSettings.First(x => x.GeneName == gene.GeneName);
                originalGene.Removed = gene.Removed;
                originalGene.IsReference = gene.IsReference;
                // Efficiency is copied from the clone. The efficiency dialog writes only to the
                // clone.
                originalGene.Efficiency = gene.Efficiency;
                originalGene.IsEfficiencyUserDefined = gene.IsEfficiencyUserDefined;
                originalGene.CqMax = gene.CqMax;
                originalGene.SlopeMin = gene.SlopeMin;
                originalGene.EPFMin = gene.EPFMin;
            }

            foreach (var sample in settings.SampleSettings)
            {
                var originalSample = originalSettingsSampleSettings.First(x => x.SampleName == sample.SampleName);
                // Original items carry no handlers from this form, so these writes do not start
                // the calibrator clearing. The clone already holds at most one flag.
                originalSample.Removed = sample.Removed;
                originalSample.IsRunCalibrator = sample.IsRunCalibrator;
            }

            foreach (var condition in settings.ConditionSettings)
            {
                // Conditions are matched by ConditionName in the same way, with the same First
                // behavior on a missing name.
                var originalCondition = originalSettingsConditionSettings.First(x => x.ConditionName == condition.ConditionName);
                originalCondition.Removed = condition.Removed;
                originalCondition.IsStudyCalibrator = condition.IsStudyCalibrator;
            }

            // we want a single event when changing a lot of settings
            originalSettingsGeneSettings.RaiseListChangedEvents = true;
            originalSettingsSampleSettings.RaiseListChangedEvents = true;
            originalSettingsConditionSettings.RaiseListChangedEvents = true;
            // Subscribers get one SettingsChanged notification after all three lists are updated.
            // The following Initialize then rebinds the grids to a new clone, so further edits
            // start from the committed state.
            originalSettings.NotifySettingsChanged(new AnalysisSettings<RelQuantGeneSettings, RelQuantSampleSettings>.SettingsChangedEventArgs(AnalysisSettingsChangeType.SettingsChanged));

            // reinitialize copy of settings
            Initialize(originalSettings);
        }

        protected override void Dispose(bool disposing)
        {
            // The designer disposes its components container here, and the base call disposes the
            // child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout: three tabbed grids and three buttons. Binding sources get
        /// placeholder types here that Initialize replaces. Spin editor steps and maxima are
        /// overwritten by InitializeEditorsConstraints. Event wiring is done here too: row
        /// numbering, validation, checkbox posting and efficiency editing. Cancel carries
        /// DialogResult.Cancel and closes without a commit. OK is the accept button but sets its
        /// result only in BtnOkClick. Validation lets focus move while an editor value is invalid.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsForm));
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorSchemeObj1 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorSchemeObj2 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorSchemeObj3 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorSchemeObj4 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorSchemeObj5 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorSchemeObj6 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorSchemeObj7 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorSchemeObj8 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorSchemeObj9 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorSchemeObj10 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorSchemeObj11 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorSchemeObj12 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorSchemeObj13 = new Telvimex.DMCore.CUI.CUIColorScheme();
            this.colIsEfficiencyFromStandardCurve = new DevExpress.XtraGrid.Columns.GridColumn();
            this.contentPanel = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.tabControl = new DevExpress.XtraTab.XtraTabControl();
            this.tabPageGenes = new DevExpress.XtraTab.XtraTabPage();
            this.gridControlGenes = new Telvimex.LC120.Infrastructure.Common.Controls.Grids.AddRemoveContextMenuGridControl();
            this.relQuantGeneBindingSource = new System.Windows.Forms.BindingSource();
            this.gridViewGenes = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colGeneNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colGenesName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colGeneIsReference = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.colGeneRemoved = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repItemCheckEditRemoved = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.colGeneEfficiency = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repButtonEditEfficiency = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.colCqMax = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repItemSpinEditCqMax = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.colMinSlope = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repItemSpinEditSlopeMin = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.colEPFMin = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repItemSpinEditEPFMin = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colGeneName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPoints = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colExcluded1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colEfficiencyFromStdCurve = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colEfficiencyFromUser = new DevExpress.XtraGrid.Columns.GridColumn();
            this.tabPageSamples = new DevExpress.XtraTab.XtraTabPage();
            this.gridControlSamples = new Telvimex.LC120.Infrastructure.Common.Controls.Grids.AddRemoveContextMenuGridControl();
            this.relQuantSampleBindingSource = new System.Windows.Forms.BindingSource();
            this.samplesGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colSampleNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSampleName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSampleIsRunCalibrator = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemCheckEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.colSampleRemoved = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repItemCheckEditSampleRemoved = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.tabPageConditions = new DevExpress.XtraTab.XtraTabPage();
            this.gridControlConditions = new Telvimex.LC120.Infrastructure.Common.Controls.Grids.AddRemoveContextMenuGridControl();
            this.relQuantConditionBindingSource = new System.Windows.Forms.BindingSource();
            this.conditionsGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colConditionNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colConditionName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colConditionIsStudyCalibrator = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemCheckEdit4 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.colConditionRemoved = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemCheckEdit3 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.btnApply = new DevExpress.XtraEditors.SimpleButton();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.cuiButtonProvider1 = new Telvimex.DMCore.CUI.CUIButtonProvider();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.buttonPanel = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.cuiStyleProvider = new Telvimex.DMCore.CUI.CUIStyleProvider();
            this.contentPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabPageGenes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlGenes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.relQuantGeneBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewGenes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemCheckEditRemoved)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repButtonEditEfficiency)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemSpinEditCqMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemSpinEditSlopeMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemSpinEditEPFMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            this.tabPageSamples.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlSamples)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.relQuantSampleBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.samplesGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemCheckEditSampleRemoved)).BeginInit();
            this.tabPageConditions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlConditions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.relQuantConditionBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.conditionsGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit3)).BeginInit();
            this.buttonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // colIsEfficiencyFromStandardCurve
            // 
            this.colIsEfficiencyFromStandardCurve.FieldName = "IsEfficiencyFromStandardCurve";
            this.colIsEfficiencyFromStandardCurve.Name = "colIsEfficiencyFromStandardCurve";
            resources.ApplyResources(this.colIsEfficiencyFromStandardCurve, "colIsEfficiencyFromStandardCurve");
            // 
            // contentPanel
            // 
            resources.ApplyResources(this.contentPanel, "contentPanel");
            this.contentPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.contentPanel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.contentPanel.Controls.Add(this.tabControl);
            this.cuiStyleProvider.SetCUIColorScheme(this.contentPanel, cuiColorSchemeObj1);
            this.contentPanel.HeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(238)))), ((int)(((byte)(245)))));
            this.contentPanel.HeaderPanelHeight = 0;
            this.contentPanel.Name = "contentPanel";
            // 
            // tabControl
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.tabControl, cuiColorSchemeObj2);
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedTabPage = this.tabPageGenes;
            this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabPageGenes,
            this.tabPageSamples,
            this.tabPageConditions});
            // 
            // tabPageGenes
            // 
            this.tabPageGenes.Controls.Add(this.gridControlGenes);
            this.cuiStyleProvider.SetCUIColorScheme(this.tabPageGenes, cuiColorSchemeObj3);
            this.tabPageGenes.Name = "tabPageGenes";
            resources.ApplyResources(this.tabPageGenes, "tabPageGenes");
            // 
            // gridControlGenes
            // 
            cuiColorSchemeObj4.Config = "Control.SelectionColor";
            this.cuiStyleProvider.SetCUIColorScheme(this.gridControlGenes, cuiColorSchemeObj4);
            this.gridControlGenes.DataSource = this.relQuantGeneBindingSource;
            resources.ApplyResources(this.gridControlGenes, "gridControlGenes");
            this.gridControlGenes.MainView = this.gridViewGenes;
            this.gridControlGenes.Name = "gridControlGenes";
            this.gridControlGenes.RemoveColumn = null;
            this.gridControlGenes.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repButtonEditEfficiency,
            this.repItemCheckEditRemoved,
            this.repItemSpinEditCqMax,
            this.repItemSpinEditSlopeMin,
            this.repItemSpinEditEPFMin,
            this.repositoryItemCheckEdit1});
            this.gridControlGenes.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewGenes,
            this.gridView2});
            // 
            // relQuantGeneBindingSource
            // 
            this.relQuantGeneBindingSource.DataSource = typeof(Telvimex.LC120.Analysis.RelQuant.DataModel.RelQuantGeneSettings);
            // 
            // gridViewGenes
            // 
            this.gridViewGenes.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.gridViewGenes.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colGeneNumber,
            this.colGenesName,
            this.colGeneIsReference,
            this.colGeneRemoved,
            this.colGeneEfficiency,
            this.colCqMax,
            this.colMinSlope,
            this.colEPFMin});
            this.gridViewGenes.GridControl = this.gridControlGenes;
            this.gridViewGenes.Name = "gridViewGenes";
            this.gridViewGenes.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewGenes.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewGenes.OptionsCustomization.AllowColumnMoving = false;
            this.gridViewGenes.OptionsCustomization.AllowFilter = false;
            this.gridViewGenes.OptionsCustomization.AllowGroup = false;
            this.gridViewGenes.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridViewGenes.OptionsCustomization.AllowSort = false;
            this.gridViewGenes.OptionsFilter.AllowColumnMRUFilterList = false;
            this.gridViewGenes.OptionsFilter.AllowFilterEditor = false;
            this.gridViewGenes.OptionsFilter.AllowMRUFilterList = false;
            this.gridViewGenes.OptionsView.ShowGroupPanel = false;
            this.gridViewGenes.OptionsView.ShowIndicator = false;
            this.gridViewGenes.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.GridViewCustomColumnDisplayText);
            this.gridViewGenes.InvalidValueException += new DevExpress.XtraEditors.Controls.InvalidValueExceptionEventHandler(this.GridViewGenesInvalidValueException);
            // 
            // colGeneNumber
            // 
            this.colGeneNumber.AppearanceCell.Options.UseTextOptions = true;
            this.colGeneNumber.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.colGeneNumber, "colGeneNumber");
            this.colGeneNumber.Name = "colGeneNumber";
            this.colGeneNumber.OptionsColumn.AllowEdit = false;
            this.colGeneNumber.OptionsColumn.ReadOnly = true;
            this.colGeneNumber.UnboundType = DevExpress.Data.UnboundColumnType.Integer;
            // 
            // colGenesName
            // 
            resources.ApplyResources(this.colGenesName, "colGenesName");
            this.colGenesName.FieldName = "GeneName";
            this.colGenesName.Name = "colGenesName";
            this.colGenesName.OptionsColumn.AllowEdit = false;
            this.colGenesName.OptionsColumn.ReadOnly = true;
            // 
            // colGeneIsReference
            // 
            this.colGeneIsReference.AppearanceHeader.Options.UseTextOptions = true;
            this.colGeneIsReference.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.colGeneIsReference, "colGeneIsReference");
            this.colGeneIsReference.ColumnEdit = this.repositoryItemCheckEdit1;
            this.colGeneIsReference.FieldName = "IsReference";
            this.colGeneIsReference.Name = "colGeneIsReference";
            // 
            // repositoryItemCheckEdit1
            // 
            resources.ApplyResources(this.repositoryItemCheckEdit1, "repositoryItemCheckEdit1");
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            this.repositoryItemCheckEdit1.EditValueChanged += new System.EventHandler(this.RepItemEditValueChanged);
            // 
            // colGeneRemoved
            // 
            this.colGeneRemoved.AppearanceHeader.Options.UseTextOptions = true;
            this.colGeneRemoved.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.colGeneRemoved, "colGeneRemoved");
            this.colGeneRemoved.ColumnEdit = this.repItemCheckEditRemoved;
            this.colGeneRemoved.FieldName = "Removed";
            this.colGeneRemoved.Name = "colGeneRemoved";
            // 
            // repItemCheckEditRemoved
            // 
            resources.ApplyResources(this.repItemCheckEditRemoved, "repItemCheckEditRemoved");
            this.repItemCheckEditRemoved.Name = "repItemCheckEditRemoved";
            this.repItemCheckEditRemoved.EditValueChanged += new System.EventHandler(this.RepItemEditValueChanged);
            // 
            // colGeneEfficiency
            // 
            this.colGeneEfficiency.AppearanceCell.Options.UseTextOptions = true;
            this.colGeneEfficiency.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.colGeneEfficiency, "colGeneEfficiency");
            this.colGeneEfficiency.ColumnEdit = this.repButtonEditEfficiency;
            this.colGeneEfficiency.DisplayFormat.FormatString = "n2";
            this.colGeneEfficiency.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colGeneEfficiency.FieldName = "Efficiency";
            this.colGeneEfficiency.Name = "colGeneEfficiency";
            this.colGeneEfficiency.OptionsColumn.ReadOnly = true;
            this.colGeneEfficiency.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            // 
            // repButtonEditEfficiency
            // 
            this.repButtonEditEfficiency.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repButtonEditEfficiency.Buttons"))), resources.GetString("repButtonEditEfficiency.Buttons1"), ((int)(resources.GetObject("repButtonEditEfficiency.Buttons2"))), ((bool)(resources.GetObject("repButtonEditEfficiency.Buttons3"))), ((bool)(resources.GetObject("repButtonEditEfficiency.Buttons4"))), ((bool)(resources.GetObject("repButtonEditEfficiency.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("repButtonEditEfficiency.Buttons6"))), ((System.Drawing.Image)(resources.GetObject("repButtonEditEfficiency.Buttons7"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject4, resources.GetString("repButtonEditEfficiency.Buttons8"), resources.GetObject("repButtonEditEfficiency.Buttons9"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("repButtonEditEfficiency.Buttons10"))), ((bool)(resources.GetObject("repButtonEditEfficiency.Buttons11"))))});
            this.repButtonEditEfficiency.DisplayFormat.FormatString = "n2";
            this.repButtonEditEfficiency.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repButtonEditEfficiency.Mask.EditMask = resources.GetString("repButtonEditEfficiency.Mask.EditMask");
            this.repButtonEditEfficiency.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("repButtonEditEfficiency.Mask.UseMaskAsDisplayFormat")));
            this.repButtonEditEfficiency.Name = "repButtonEditEfficiency";
            this.repButtonEditEfficiency.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.repButtonEditEfficiency.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.RepButtonEditEfficiencyButtonClick);
            // 
            // colCqMax
            // 
            resources.ApplyResources(this.colCqMax, "colCqMax");
            this.colCqMax.ColumnEdit = this.repItemSpinEditCqMax;
            this.colCqMax.FieldName = "CqMax";
            this.colCqMax.Name = "colCqMax";
            this.colCqMax.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            // 
            // repItemSpinEditCqMax
            // 
            resources.ApplyResources(this.repItemSpinEditCqMax, "repItemSpinEditCqMax");
            this.repItemSpinEditCqMax.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repItemSpinEditCqMax.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.repItemSpinEditCqMax.Mask.EditMask = resources.GetString("repItemSpinEditCqMax.Mask.EditMask");
            this.repItemSpinEditCqMax.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("repItemSpinEditCqMax.Mask.UseMaskAsDisplayFormat")));
            this.repItemSpinEditCqMax.MaxValue = new decimal(new int[] {
            -1486618625,
            232830643,
            0,
            0});
            this.repItemSpinEditCqMax.Name = "repItemSpinEditCqMax";
            // 
            // colMinSlope
            // 
            resources.ApplyResources(this.colMinSlope, "colMinSlope");
            this.colMinSlope.ColumnEdit = this.repItemSpinEditSlopeMin;
            this.colMinSlope.FieldName = "SlopeMin";
            this.colMinSlope.Name = "colMinSlope";
            this.colMinSlope.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            // 
            // repItemSpinEditSlopeMin
            // 
            resources.ApplyResources(this.repItemSpinEditSlopeMin, "repItemSpinEditSlopeMin");
            this.repItemSpinEditSlopeMin.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repItemSpinEditSlopeMin.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.repItemSpinEditSlopeMin.Mask.EditMask = resources.GetString("repItemSpinEditSlopeMin.Mask.EditMask");
            this.repItemSpinEditSlopeMin.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("repItemSpinEditSlopeMin.Mask.UseMaskAsDisplayFormat")));
            this.repItemSpinEditSlopeMin.MaxValue = new decimal(new int[] {
            -1486618625,
            232830643,
            0,
            0});
            this.repItemSpinEditSlopeMin.Name = "repItemSpinEditSlopeMin";
            // 
            // colEPFMin
            // 
            resources.ApplyResources(this.colEPFMin, "colEPFMin");
            this.colEPFMin.ColumnEdit = this.repItemSpinEditEPFMin;
            this.colEPFMin.FieldName = "EPFMin";
            this.colEPFMin.Name = "colEPFMin";
            this.colEPFMin.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            // 
            // repItemSpinEditEPFMin
            // 
            resources.ApplyResources(this.repItemSpinEditEPFMin, "repItemSpinEditEPFMin");
            this.repItemSpinEditEPFMin.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repItemSpinEditEPFMin.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.repItemSpinEditEPFMin.Mask.EditMask = resources.GetString("repItemSpinEditEPFMin.Mask.EditMask");
            this.repItemSpinEditEPFMin.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("repItemSpinEditEPFMin.Mask.UseMaskAsDisplayFormat")));
            this.repItemSpinEditEPFMin.MaxValue = new decimal(new int[] {
            -1486618625,
            232830643,
            0,
            0});
            this.repItemSpinEditEPFMin.Name = "repItemSpinEditEPFMin";
            this.repItemSpinEditEPFMin.Validating += new System.ComponentModel.CancelEventHandler(this.RepItemSpinEditEpfMinValidating);
            // 
            // gridView2
            // 
            this.gridView2.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colGeneName,
            this.colPoints,
            this.colExcluded1,
            this.colIsEfficiencyFromStandardCurve,
            this.colEfficiencyFromStdCurve,
            this.colEfficiencyFromUser,
            this.colGeneEfficiency});
            this.gridView2.GridControl = this.gridControlGenes;
            this.gridView2.Name = "gridView2";
            // 
            // colGeneName
            // 
            this.colGeneName.FieldName = "GeneName";
            this.colGeneName.Name = "colGeneName";
            resources.ApplyResources(this.colGeneName, "colGeneName");
            // 
            // colPoints
            // 
            this.colPoints.FieldName = "Points";
            this.colPoints.Name = "colPoints";
            resources.ApplyResources(this.colPoints, "colPoints");
            // 
            // colExcluded1
            // 
            this.colExcluded1.FieldName = "Excluded";
            this.colExcluded1.Name = "colExcluded1";
            resources.ApplyResources(this.colExcluded1, "colExcluded1");
            // 
            // colEfficiencyFromStdCurve
            // 
            this.colEfficiencyFromStdCurve.FieldName = "EfficiencyFromStdCurve";
            this.colEfficiencyFromStdCurve.Name = "colEfficiencyFromStdCurve";
            resources.ApplyResources(this.colEfficiencyFromStdCurve, "colEfficiencyFromStdCurve");
            // 
            // colEfficiencyFromUser
            // 
            this.colEfficiencyFromUser.FieldName = "EfficiencyFromUser";
            this.colEfficiencyFromUser.Name = "colEfficiencyFromUser";
            resources.ApplyResources(this.colEfficiencyFromUser, "colEfficiencyFromUser");
            // 
            // tabPageSamples
            // 
            this.tabPageSamples.Controls.Add(this.gridControlSamples);
            this.cuiStyleProvider.SetCUIColorScheme(this.tabPageSamples, cuiColorSchemeObj5);
            this.tabPageSamples.Name = "tabPageSamples";
            resources.ApplyResources(this.tabPageSamples, "tabPageSamples");
            // 
            // gridControlSamples
            // 
            cuiColorSchemeObj6.Config = "Control.SelectionColor";
            this.cuiStyleProvider.SetCUIColorScheme(this.gridControlSamples, cuiColorSchemeObj6);
            this.gridControlSamples.DataSource = this.relQuantSampleBindingSource;
            resources.ApplyResources(this.gridControlSamples, "gridControlSamples");
            this.gridControlSamples.MainView = this.samplesGridView;
            this.gridControlSamples.Name = "gridControlSamples";
            this.gridControlSamples.RemoveColumn = null;
            this.gridControlSamples.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repItemCheckEditSampleRemoved,
            this.repositoryItemCheckEdit2});
            this.gridControlSamples.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.samplesGridView});
            // 
            // relQuantSampleBindingSource
            // 
            this.relQuantSampleBindingSource.DataSource = typeof(Telvimex.LC120.Analysis.RelQuant.DataModel.RelQuantSampleSettings);
            // 
            // samplesGridView
            // 
            this.samplesGridView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.samplesGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colSampleNumber,
            this.colSampleName,
            this.colSampleIsRunCalibrator,
            this.colSampleRemoved});
            this.samplesGridView.GridControl = this.gridControlSamples;
            this.samplesGridView.Name = "samplesGridView";
            this.samplesGridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.samplesGridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.samplesGridView.OptionsCustomization.AllowColumnMoving = false;
            this.samplesGridView.OptionsCustomization.AllowFilter = false;
            this.samplesGridView.OptionsCustomization.AllowGroup = false;
            this.samplesGridView.OptionsCustomization.AllowQuickHideColumns = false;
            this.samplesGridView.OptionsCustomization.AllowSort = false;
            this.samplesGridView.OptionsFilter.AllowColumnMRUFilterList = false;
            this.samplesGridView.OptionsFilter.AllowFilterEditor = false;
            this.samplesGridView.OptionsFilter.AllowMRUFilterList = false;
            this.samplesGridView.OptionsView.ShowGroupPanel = false;
            this.samplesGridView.OptionsView.ShowIndicator = false;
            this.samplesGridView.InvalidRowException += new DevExpress.XtraGrid.Views.Base.InvalidRowExceptionEventHandler(this.SamplesGridViewInvalidRowException);
            this.samplesGridView.ValidateRow += new DevExpress.XtraGrid.Views.Base.ValidateRowEventHandler(this.SamplesGridViewValidateRow);
            this.samplesGridView.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.GridViewCustomColumnDisplayText);
            // 
            // colSampleNumber
            // 
            this.colSampleNumber.AppearanceHeader.Options.UseTextOptions = true;
            this.colSampleNumber.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.colSampleNumber, "colSampleNumber");
            this.colSampleNumber.Name = "colSampleNumber";
            this.colSampleNumber.OptionsColumn.AllowEdit = false;
            this.colSampleNumber.OptionsColumn.ReadOnly = true;
            this.colSampleNumber.UnboundType = DevExpress.Data.UnboundColumnType.Integer;
            // 
            // colSampleName
            // 
            resources.ApplyResources(this.colSampleName, "colSampleName");
            this.colSampleName.FieldName = "SampleName";
            this.colSampleName.Name = "colSampleName";
            this.colSampleName.OptionsColumn.AllowEdit = false;
            this.colSampleName.OptionsColumn.ReadOnly = true;
            // 
            // colSampleIsRunCalibrator
            // 
            this.colSampleIsRunCalibrator.AppearanceHeader.Options.UseTextOptions = true;
            this.colSampleIsRunCalibrator.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.colSampleIsRunCalibrator, "colSampleIsRunCalibrator");
            this.colSampleIsRunCalibrator.ColumnEdit = this.repositoryItemCheckEdit2;
            this.colSampleIsRunCalibrator.FieldName = "IsRunCalibrator";
            this.colSampleIsRunCalibrator.Name = "colSampleIsRunCalibrator";
            // 
            // repositoryItemCheckEdit2
            // 
            resources.ApplyResources(this.repositoryItemCheckEdit2, "repositoryItemCheckEdit2");
            this.repositoryItemCheckEdit2.Name = "repositoryItemCheckEdit2";
            this.repositoryItemCheckEdit2.EditValueChanged += new System.EventHandler(this.RepItemEditValueChanged);
            // 
            // colSampleRemoved
            // 
            this.colSampleRemoved.AppearanceHeader.Options.UseTextOptions = true;
            this.colSampleRemoved.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.colSampleRemoved, "colSampleRemoved");
            this.colSampleRemoved.ColumnEdit = this.repItemCheckEditSampleRemoved;
            this.colSampleRemoved.FieldName = "Removed";
            this.colSampleRemoved.Name = "colSampleRemoved";
            // 
            // repItemCheckEditSampleRemoved
            // 
            resources.ApplyResources(this.repItemCheckEditSampleRemoved, "repItemCheckEditSampleRemoved");
            this.repItemCheckEditSampleRemoved.Name = "repItemCheckEditSampleRemoved";
            this.repItemCheckEditSampleRemoved.EditValueChanged += new System.EventHandler(this.RepItemEditValueChanged);
            // 
            // tabPageConditions
            // 
            this.tabPageConditions.Controls.Add(this.gridControlConditions);
            this.cuiStyleProvider.SetCUIColorScheme(this.tabPageConditions, cuiColorSchemeObj7);
            this.tabPageConditions.Name = "tabPageConditions";
            resources.ApplyResources(this.tabPageConditions, "tabPageConditions");
            // 
            // gridControlConditions
            // 
            cuiColorSchemeObj8.Config = "Control.SelectionColor";
            this.cuiStyleProvider.SetCUIColorScheme(this.gridControlConditions, cuiColorSchemeObj8);
            this.gridControlConditions.DataSource = this.relQuantConditionBindingSource;
            resources.ApplyResources(this.gridControlConditions, "gridControlConditions");
            this.gridControlConditions.MainView = this.conditionsGridView;
            this.gridControlConditions.Name = "gridControlConditions";
            this.gridControlConditions.RemoveColumn = null;
            this.gridControlConditions.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit3,
            this.repositoryItemCheckEdit4});
            this.gridControlConditions.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.conditionsGridView});
            // 
            // relQuantConditionBindingSource
            // 
            this.relQuantConditionBindingSource.DataSource = typeof(Telvimex.LC120.Analysis.RelQuant.DataModel.RelQuantConditionSettings);
            // 
            // conditionsGridView
            // 
            this.conditionsGridView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.conditionsGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colConditionNumber,
            this.colConditionName,
            this.colConditionIsStudyCalibrator,
            this.colConditionRemoved});
            this.conditionsGridView.GridControl = this.gridControlConditions;
            this.conditionsGridView.Name = "conditionsGridView";
            this.conditionsGridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.conditionsGridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.conditionsGridView.OptionsCustomization.AllowColumnMoving = false;
            this.conditionsGridView.OptionsCustomization.AllowFilter = false;
            this.conditionsGridView.OptionsCustomization.AllowGroup = false;
            this.conditionsGridView.OptionsCustomization.AllowQuickHideColumns = false;
            this.conditionsGridView.OptionsCustomization.AllowSort = false;
            this.conditionsGridView.OptionsFilter.AllowColumnMRUFilterList = false;
            this.conditionsGridView.OptionsFilter.AllowFilterEditor = false;
            this.conditionsGridView.OptionsFilter.AllowMRUFilterList = false;
            this.conditionsGridView.OptionsView.ShowGroupPanel = false;
            this.conditionsGridView.OptionsView.ShowIndicator = false;
            this.conditionsGridView.InvalidRowException += new DevExpress.XtraGrid.Views.Base.InvalidRowExceptionEventHandler(this.ConditionsGridViewInvalidRowException);
            this.conditionsGridView.ValidateRow += new DevExpress.XtraGrid.Views.Base.ValidateRowEventHandler(this.ConditionsGridViewValidateRow);
            this.conditionsGridView.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.GridViewCustomColumnDisplayText);
            // 
            // colConditionNumber
            // 
            this.colConditionNumber.AppearanceHeader.Options.UseTextOptions = true;
            this.colConditionNumber.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.colConditionNumber, "colConditionNumber");
            this.colConditionNumber.Name = "colConditionNumber";
            this.colConditionNumber.OptionsColumn.AllowEdit = false;
            this.colConditionNumber.OptionsColumn.ReadOnly = true;
            this.colConditionNumber.UnboundType = DevExpress.Data.UnboundColumnType.Integer;
            // 
            // colConditionName
            // 
            resources.ApplyResources(this.colConditionName, "colConditionName");
            this.colConditionName.FieldName = "ConditionName";
            this.colConditionName.Name = "colConditionName";
            this.colConditionName.OptionsColumn.AllowEdit = false;
            this.colConditionName.OptionsColumn.ReadOnly = true;
            // 
            // colConditionIsStudyCalibrator
            // 
            this.colConditionIsStudyCalibrator.AppearanceHeader.Options.UseTextOptions = true;
            this.colConditionIsStudyCalibrator.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.colConditionIsStudyCalibrator, "colConditionIsStudyCalibrator");
            this.colConditionIsStudyCalibrator.ColumnEdit = this.repositoryItemCheckEdit4;
            this.colConditionIsStudyCalibrator.FieldName = "IsStudyCalibrator";
            this.colConditionIsStudyCalibrator.Name = "colConditionIsStudyCalibrator";
            // 
            // repositoryItemCheckEdit4
            // 
            resources.ApplyResources(this.repositoryItemCheckEdit4, "repositoryItemCheckEdit4");
            this.repositoryItemCheckEdit4.Name = "repositoryItemCheckEdit4";
            this.repositoryItemCheckEdit4.EditValueChanged += new System.EventHandler(this.RepItemEditValueChanged);
            // 
            // colConditionRemoved
            // 
            this.colConditionRemoved.AppearanceHeader.Options.UseTextOptions = true;
            this.colConditionRemoved.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.colConditionRemoved, "colConditionRemoved");
            this.colConditionRemoved.ColumnEdit = this.repositoryItemCheckEdit3;
            this.colConditionRemoved.FieldName = "Removed";
            this.colConditionRemoved.Name = "colConditionRemoved";
            // 
            // repositoryItemCheckEdit3
            // 
            resources.ApplyResources(this.repositoryItemCheckEdit3, "repositoryItemCheckEdit3");
            this.repositoryItemCheckEdit3.Name = "repositoryItemCheckEdit3";
            this.repositoryItemCheckEdit3.EditValueChanged += new System.EventHandler(this.RepItemEditValueChanged);
            // 
            // btnApply
            // 
            resources.ApplyResources(this.btnApply, "btnApply");
            this.cuiStyleProvider.SetCUIColorScheme(this.btnApply, cuiColorSchemeObj9);
            this.btnApply.LookAndFeel.SkinName = "CUI 30";
            this.btnApply.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnApply.Name = "btnApply";
            this.btnApply.Click += new System.EventHandler(this.BtnApplyClick);
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.cuiButtonProvider1.SetButtonKind(this.btnOk, Telvimex.DMCore.CUI.ButtonKind.DefaultButton);
            this.cuiStyleProvider.SetCUIColorScheme(this.btnOk, cuiColorSchemeObj10);
            this.btnOk.LookAndFeel.SkinName = "CUI 30";
            this.btnOk.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnOk.Name = "btnOk";
            this.btnOk.Click += new System.EventHandler(this.BtnOkClick);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.cuiButtonProvider1.SetButtonKind(this.btnCancel, Telvimex.DMCore.CUI.ButtonKind.DefaultButton);
            this.cuiStyleProvider.SetCUIColorScheme(this.btnCancel, cuiColorSchemeObj11);
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.LookAndFeel.SkinName = "CUI 30";
            this.btnCancel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnCancel.Name = "btnCancel";
            // 
            // buttonPanel
            // 
            this.buttonPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.buttonPanel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.buttonPanel.Controls.Add(this.btnApply);
            this.buttonPanel.Controls.Add(this.btnOk);
            this.buttonPanel.Controls.Add(this.btnCancel);
            this.cuiStyleProvider.SetCUIColorScheme(this.buttonPanel, cuiColorSchemeObj12);
            resources.ApplyResources(this.buttonPanel, "buttonPanel");
            this.buttonPanel.HeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(238)))), ((int)(((byte)(245)))));
            this.buttonPanel.HeaderPanelHeight = 0;
            this.buttonPanel.Name = "buttonPanel";
            // 
            // SettingsForm
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.contentPanel);
            this.Controls.Add(this.buttonPanel);
            this.cuiStyleProvider.SetCUIColorScheme(this, cuiColorSchemeObj13);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.LookAndFeel.SkinName = "CUI 30";
            this.LookAndFeel.UseDefaultLookAndFeel = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.contentPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabPageGenes.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlGenes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.relQuantGeneBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewGenes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemCheckEditRemoved)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repButtonEditEfficiency)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemSpinEditCqMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemSpinEditSlopeMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemSpinEditEPFMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            this.tabPageSamples.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlSamples)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.relQuantSampleBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.samplesGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemCheckEditSampleRemoved)).EndInit();
            this.tabPageConditions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlConditions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.relQuantConditionBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.conditionsGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit3)).EndInit();
            this.buttonPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
