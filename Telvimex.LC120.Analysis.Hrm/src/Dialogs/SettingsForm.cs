/*
 * Lets the user edit a working copy of the HRM analysis settings, the per-position Removed flags
 * and the names of the non-control groups, and writes those edits back to the data model on OK or
 * Apply. The constructor clones the model's settings, data sources and groups into fields bound to
 * the form's grids and editors, so every edit touches only these copies until a commit. Validation
 * runs in the editors' Validating handlers and leaves its result in each spin edit's ErrorText,
 * which HandleSettingsCommit reads back before deciding whether to commit, ask the calculator for
 * corrected regions, or show the collected errors. CommitChanges compares the copies with the
 * model and sends either a full settings update or, when nothing else changed, a group-rename
 * notification, then re-clones everything so later comparisons start from the new model state.
 * Group renaming is locked whenever other settings differ from the model, because one commit
 * carries only one of the two kinds of change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Telvimex.LC120.Analysis.Hrm.DataModel;
using Telvimex.LC120.Analysis.Hrm.Interop;
using Telvimex.LC120.Analysis.Hrm.Properties;
using Telvimex.LC120.Analysis.Hrm.Services;
using Telvimex.LC120.Analysis.Interface;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel;
using Telvimex.LC120.Infrastructure.Common.Controls.Grids;
using Telvimex.LC120.Infrastructure.Common.Controls.Grids.ResultGridBase;
using Telvimex.LC120.Infrastructure.Common.Utils;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.Services;
using SettingsChangedEventArgs = Telvimex.LC120.Analysis.Hrm.DataModel.HrmSettingsChangedEventArgs;

namespace Telvimex.LC120.Analysis.Hrm.Dialogs
{
    /// <summary>
    /// Modal dialog that owns the working copies and the commit logic; the designer section at the
    /// end builds its controls and bindings.
    /// </summary>
    public class SettingsForm : XtraForm
    {
        #region Private fields

        /// <summary>
        /// Groups grid height while renaming is locked; it is shorter than the enabled height and
        /// is set together with showing groupRenamingDisabledLabel.
        /// </summary>
        private const int GroupsGridDisabledHeight = 330;
        private const int GroupsGridEnabledHeight = 372;
        private readonly IHrmValidationService validationService;
        private readonly IHrmDialogsService dialogsService;
        private readonly IWindowsProviderService windowsProvider;
        private readonly IHrmCalculator hrmCalculator;
        /// <summary>
        /// Working copy cloned from dataModel.Settings and set as settingsBindingSource's data
        /// source, so the bound editors change this object and never the model directly.
        /// </summary>
        private HrmSettings settings;
        private HrmDataModel dataModel;
        /// <summary>
        /// Clones of the model's data sources shown in the positions grid; each clone is matched
        /// back to its model entry by GraphId when comparing and committing.
        /// </summary>
        private BindingList<HrmDataSource> dataSources = new BindingList<HrmDataSource>();
        /// <summary>
        /// One SettingsGroup per non-control group in use; a rename can merge two entries, and
        /// their OriginalNames then hold every name folded into one group.
        /// </summary>
        private BindingList<SettingsGroup> groups = new BindingList<SettingsGroup>();
        /// <summary>
        /// Set by the Default button so that SettingsChanged reports a change even when the
        /// defaults equal the current values; cleared only after a commit that included settings
        /// changes.
        /// </summary>
        private bool parametersReset = false;
        private MultiRowEditHandler multiRowEditHandler;

        #endregion

        #region Private properties

        /// <summary>
        /// The four region spin edits; a new array is built on every read, and their ErrorText
        /// values are the only record of region validity the commit path uses.
        /// </summary>
        private IEnumerable<BaseEdit> MeltingRegionValidatedControls
        {
            get
            {
                return new BaseEdit[]
                           {
                               preMeltingFromSpinEdit,
                               preMeltingToSpinEdit,
                               postMeltingFromSpinEdit,
                               postMeltingToSpinEdit
                           };
            }
        }

        private IEnumerable<BaseEdit> OtherValidatedControls
        {
            get { return new BaseEdit[] { positiveThresholdSpinEdit }; }
        }

        /// <summary>
        /// Error texts of all validated editors with duplicates removed; the four region edits
        /// share one message, so any number of invalid regions yields a single line for them.
        /// </summary>
        private IEnumerable<string> ValidationErrors
        {
            get
            {
                return MeltingRegionValidatedControls.Union(OtherValidatedControls)
                    .Where(c => !string.IsNullOrEmpty(c.ErrorText))
                    .Select(c => c.ErrorText)
                    .Distinct();
            }
        }

        /// <summary>
        /// Reads only the ErrorText set by earlier validation and does not re-run any check, so it
        /// reflects the last Validating or RowDataUpdated pass.
        /// </summary>
        private bool MeltingRegionsValidity
        {
            get { return MeltingRegionValidatedControls.All(c => string.IsNullOrEmpty(c.ErrorText)); }
        }

        private bool OtherSettingsValidity
        {
            get { return OtherValidatedControls.All(c => string.IsNullOrEmpty(c.ErrorText)); }
        }

        /// <summary>
        /// True when the Default button was used, when any position's Removed flag differs from its
        /// model entry, or when any of the eight compared settings fields differs; the checks stop
        /// at the first difference.
        /// </summary>
        private bool SettingsChanged
        {
            get
            {
                var result = parametersReset;

                if (!result)
                {
                    foreach (var dataSource in dataSources)
                    {
                        // Single throws unless exactly one model data source carries this GraphId,
                        // so the cloned list must stay one-to-one with the model's list.
                        bool otherRemovedValue = dataModel.DataSource.Single(d => d.GraphId == dataSource.GraphId).Removed;
                        if (otherRemovedValue != dataSource.Removed)
                        {
                            result = true;
                            break;
                        }
                    }
                }

                // IsEmpty is not among the compared fields, so a change to it alone does not count
                // as a settings change.
                if (!result)
                {
                    if (settings.PreMeltingRegionStart != dataModel.Settings.PreMeltingRegionStart)
                    {
                        result = true;
                    }
                    else if (settings.ActiveMeltingRegionStart != dataModel.Settings.ActiveMeltingRegionStart)
                    {
                        result = true;
                    }
                    else if (settings.ActiveMeltingRegionEnd != dataModel.Settings.ActiveMeltingRegionEnd)
                    {
                        result = true;
                    }
                    else if (settings.NormalizationMode != dataModel.Settings.NormalizationMode)
                    {
                        result = true;
                    }
                    else if (settings.PostMeltingRegionEnd != dataModel.Settings.PostMeltingRegionEnd)
                    {
                        result = true;
                    }
                    else if (settings.PositiveThreshold != dataModel.Settings.PositiveThreshold)
                    {
                        result = true;
                    }
                    else if (settings.SensitivityTm != dataModel.Settings.SensitivityTm)
                    {
                        result = true;
                    }
                    else if (settings.SensitivityMorph != dataModel.Settings.SensitivityMorph)
                    {
                        result = true;
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// A group counts as changed when it no longer has exactly one original name (a merge, or
        /// none) or when its single original name differs from its current name; for example,
        /// renaming A to B leaves OriginalNames {A} with Name B and returns true.
        /// </summary>
        private bool GroupNamesChanged
        {
            get
            {
                var result = false;
                foreach (var group in groups)
                {
                    if (group.OriginalNames.Count() != 1)
                    {
                        result = true;
                        break;
                    }
                    else if (group.OriginalNames.Single() != group.Name)
                    {
                        result = true;
                        break;
                    }
                }
                return result;
            }
        }

        #endregion

        #region Ctor

        /// <summary>
        /// All five dependencies and the model's Settings must be non-null; the checks run before
        /// any field is assigned or any control is created.
        /// </summary>
        public SettingsForm(HrmDataModel dataModel, IHrmCalculator hrmCalculator, IHrmValidationService validationService,
            IWindowsProviderService windowsProvider, IHrmDialogsService dialogsService)
        {
            if (dataModel == null)
            {
                throw new ArgumentNullException("dataModel");
            }
            if (dataModel.Settings == null)
            {
                throw new ArgumentException("Data model has to have not null settings.", "dataModel");
            }
            if (hrmCalculator == null)
            {
                throw new ArgumentNullException("hrmCalculator");
            }
            if (windowsProvider == null)
            {
                throw new ArgumentNullException("windowsProvider");
            }
            if (validationService == null)
            {
                throw new ArgumentNullException("validationService");
            }
            if (dialogsService == null)
            {
                throw new ArgumentNullException("dialogsService");
            }

            this.dataModel = dataModel;
            this.hrmCalculator = hrmCalculator;
            this.windowsProvider = windowsProvider;
            this.validationService = validationService;
            this.dialogsService = dialogsService;

            // The binding sources, grids and editors used below are created here, so this call
            // must come first.
            InitializeComponent();
            
            // The BindingLists are attached before InitializeData fills them, so its Clear and Add
            // calls appear in the grids straight away.
            positionBindingSource.DataSource = this.dataSources;
            groupsBindingSource.DataSource = this.groups;

            InitializeData();
            // Runs after InitializeData so SettingsChanged compares freshly cloned copies; with no
            // reset pending it is false and renaming starts enabled.
            UpdateGroupRenamingUI();
            InitializeNormalizationModeUI();

            // Both the grid's own data updates and the multi-row handler's updates go to
            // RowDataUpdated, which recalculates curves and revalidates the regions.
            gridControlSamples.RemoveColumn = colSampleRemoved;
            gridControlSamples.DataUpdated += RowDataUpdated;

            samplesGridView.OptionsSelection.MultiSelect = true;
            
            samplesGridView.OptionsSelection.MultiSelectMode = GridMultiSelectMode.RowSelect;
            samplesGridView.MouseDown += GridMultiSelectionHelper.GridViewMouseDown;
            // Changes in the Removed check editor are routed through the multi-row handler, which
            // is bound to the samples view and the Removed column.
            multiRowEditHandler = new MultiRowEditHandler(samplesGridView, colSampleRemoved);
            multiRowEditHandler.DataUpdated += RowDataUpdated;
            repItemCheckEditRemoved.EditValueChanged += multiRowEditHandler.CheckEditValueChanged;
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Refreshing on every page change means edits made on the other tabs lock the groups tab
        /// the next time the user switches pages.
        /// </summary>
        private void TabControl_SelectedPageChanging(object sender, DevExpress.XtraTab.TabPageChangingEventArgs e)
        {
            UpdateGroupRenamingUI();
        }

        /// <summary>
        /// The dialog closes only when the commit actually ran, so a failed validation keeps it
        /// open with the user's edits intact.
        /// </summary>
        private void BtnOk_Click(object sender, EventArgs e)
        {
            if (HandleSettingsCommit())
            {
                Close();
            }
        }

        /// <summary>
        /// Discards the working copies; anything already committed with Apply stays in the model.
        /// </summary>
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Same commit as OK without closing; on success the working copies are re-cloned from the
        /// updated model.
        /// </summary>
        private void BtnApply_Click(object sender, EventArgs e)
        {
            HandleSettingsCommit();
        }

        /// <summary>
        /// Returns true only when CommitChanges ran. An invalid positive threshold always blocks
        /// the commit; invalid regions block it too unless the calculator validates the parameters
        /// and reports that the regions do not fit the plate, in which case its corrected regions
        /// are applied and committed.
        /// </summary>
        private bool HandleSettingsCommit()
        {
            var result = false;
            if (OtherSettingsValidity)
            {
                if (!MeltingRegionsValidity)
                {
                    Tuple<double, double, double, double> fixedRegions;
                    bool regionsFitPlate;
                    // Besides returning its validation result, the calculator reports through the
                    // out parameters whether the regions fit the plate and which corrected regions
                    // it would use.
                    var validationResult = hrmCalculator.ValidateNormalizationParameters(settings, dataSources, out regionsFitPlate,
                                                                                         out fixedRegions);
                    if (validationResult && !regionsFitPlate)
                    {
                        windowsProvider.ShowWarning(Resources.InvalidMeltingRegionDefinitionFixedMessage,
                                                    Resources.SettingsValidationErrorCaption);

                        // The tuple items map in order to pre-melting start, active start, active
                        // end and post-melting end, matching the four region edits.
                        settings.PreMeltingRegionStart = fixedRegions.Item1;
                        settings.ActiveMeltingRegionStart = fixedRegions.Item2;
                        settings.ActiveMeltingRegionEnd = fixedRegions.Item3;
                        settings.PostMeltingRegionEnd = fixedRegions.Item4;
                        // result is captured by the lambda and read after this call returns, so it
                        // becomes true only if the action has already run by then.
                        windowsProvider.PerformWithWaitCursor(() =>
                                                                  {
                                                                      CommitChanges();
                                                                      result = true;
                                                                  });
                        // The corrected values replace the ones that were flagged, so the stale
                        // error texts are cleared; otherwise MeltingRegionsValidity would stay
                        // false at the next commit.
                        ClearValidationErrors();
                    }
                    else
                    {
                        ShowValidationError();
                    }
                }
                else
                {
                    windowsProvider.PerformWithWaitCursor(() =>
                                                              {
                                                                  CommitChanges();
                                                                  result = true;
                                                              });
                }
            }
            else
            {
                ShowValidationError();
            }
            return result;
        }

        /// <summary>
        /// IsEmpty is true only while FindNegative runs on the working copy; defaults are applied
        /// only when that call succeeds, otherwise a detailed error is shown and the current values
        /// stay.
        /// </summary>
        private void DefaultButton_Click(object sender, EventArgs e)
        {
            parametersReset = true;
            settings.IsEmpty = true;
            var result = hrmCalculator.FindNegative(settings, dataSources, false, dataModel.PlateSize.Height,
                                                    dataModel.PlateSize.Width);
            settings.IsEmpty = false;
            if (result)
            {
                // Writes defaults into the working settings and data sources, not into the model;
                // they reach the model only through a later commit.
                hrmCalculator.SetSettingsToDefaults(settings, dataSources, dataModel.HasCalibrator,
                    dataModel.PlateSize.Height, dataModel.PlateSize.Width, false);
                ClearValidationErrors();
            }
            else
            {
                windowsProvider.ShowDetailedErrorMessage(Resources.SetToDefaultErrorMessage,
                                                         Resources.CalculationErrorCaption);
            }
        }

        /// <summary>
        /// Renames the first selected group. The names of the other groups and of the two standard
        /// control groups are passed to the dialog as reserved, and a null return leaves everything
        /// as it was.
        /// </summary>
        private void RenameGroupButton_Click(object sender, EventArgs e)
        {
            var selectedRows = gridViewGroups.GetSelectedRows();
            if (selectedRows.Any())
            {
                var selectedGroup = (SettingsGroup)gridViewGroups.GetRow(selectedRows.First());
                var reservedNames =
                    groups.Select(g => g.Name).Except(new[] { selectedGroup.Name }).ToList();
                reservedNames.Add(
                    HrmDataModel.StandardGroups.Single(g => g.GroupType == GroupingEnum.GROUPING_CONTROL_NEGATIVE).
                        GroupName);
                reservedNames.Add(
                    HrmDataModel.StandardGroups.Single(g => g.GroupType == GroupingEnum.GROUPING_CONTROL_POSITIVE).
                        GroupName);
                var newGroupName = dialogsService.ShowGroupNameSelector(selectedGroup.Name, false, reservedNames);
                if (newGroupName != null)
                {
                    selectedGroup.Name = newGroupName;
                    // If another group already carries the new name, that group is removed and its
                    // original names are added to the renamed one; for groups A and B, renaming A
                    // to B leaves one group B with original names {A, B}.
                    var newGroupByNewName = groups.Where(g => g.Name == newGroupName)
                        .Except(new[] { selectedGroup })
                        .FirstOrDefault();
                    if (newGroupByNewName != null)
                    {
                        groups.Remove(newGroupByNewName);
                        foreach (var originalName in newGroupByNewName.OriginalNames)
                        {
                            selectedGroup.AddOriginalName(originalName);
                        }
                    }
                }
            }
        }

        private void NormalizationParameterValidating(object sender, CancelEventArgs e)
        {
            ValidateNormalizationParameters();
        }

        private void PositiveThresholdSpinEditValidating(object sender, CancelEventArgs e)
        {
            ValidatePositiveThreshold();
        }

        /// <summary>
        /// Only position sorting is customised; cells are read as strings (null for non-strings).
        /// Ascending compares positions horizontally, while descending switches to the vertical
        /// comparison and negates it, so it is not a plain reversal of the ascending order.
        /// </summary>
        private void SamplesGridViewCustomColumnSort(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnSortEventArgs e)
        {
            if (e.SortOrder != DevExpress.Data.ColumnSortOrder.None)
            {
                e.Handled = true;
                var posCol1 = samplesGridView.GetListSourceRowCellValue(e.ListSourceRowIndex1, e.Column) as string;
                var posCol2 = samplesGridView.GetListSourceRowCellValue(e.ListSourceRowIndex2, e.Column) as string;
                var comparePositionType = e.SortOrder == DevExpress.Data.ColumnSortOrder.Ascending
                                              ? ComparingUtils.PositionCompareType.Horizontal
                                              : ComparingUtils.PositionCompareType.Vertical;
                e.Result = ComparingUtils.ComparePosition(posCol1, posCol2, comparePositionType);
                if (comparePositionType == ComparingUtils.PositionCompareType.Vertical)
                {
                    e.Result = -e.Result;
                }
            }
        }

        /// <summary>
        /// Changing Removed flags alters the data the regions are checked against, so the cached
        /// smooth curves are recalculated first and the region validation is then run again on the
        /// new data.
        /// </summary>
        private void RowDataUpdated(object sender, EventArgs e)
        {
            RecalculateSmoothCurves();
            ValidateNormalizationParameters();
        }

        #endregion

        #region Helper methods

        /// <summary>
        /// Cloning keeps the dialog's edits away from the model until commit; rebinding makes every
        /// editor show the new copy.
        /// </summary>
        private void InitializeWithSettingsWorkingCopy()
        {
            settings = (HrmSettings)dataModel.Settings.Clone();
            settingsBindingSource.DataSource = settings;
        }

        /// <summary>
        /// Clearing and refilling the list resets the grid, so selection, scroll position and focus
        /// are saved before and restored after; each clone starts with CalibratorOutOfRange false.
        /// </summary>
        private void InitializePositionSettingsWorkingCopy()
        {
            var selectedRows = samplesGridView.GetSelectedRows();
            var topRowIndex = samplesGridView.TopRowIndex;
            var focusedRowHandle = samplesGridView.FocusedRowHandle;
            var focusedColumn = samplesGridView.FocusedColumn;
            dataSources.Clear();
            foreach (var dataSource in dataModel.DataSource)
            {
                var clone = (HrmDataSource)dataSource.Clone();
                clone.CalibratorOutOfRange = false;
                dataSources.Add(clone);
            }
            if (selectedRows != null)
            {
                foreach (var selectedRow in selectedRows)
                {
                    samplesGridView.SelectRow(selectedRow);
                }
            }

            samplesGridView.TopRowIndex = topRowIndex;
            samplesGridView.FocusedRowHandle = focusedRowHandle;
            samplesGridView.FocusedColumn = focusedColumn;
        }

        /// <summary>
        /// The negative and positive control groups are left out, so they can be neither renamed
        /// nor chosen as a merge target.
        /// </summary>
        private void InitializeGroupsWorkingCopy()
        {
            groups.Clear();
            foreach(var group in dataModel.GroupsUsed)
            {
                if(group.GroupType != GroupingEnum.GROUPING_CONTROL_NEGATIVE &&
                    group.GroupType != GroupingEnum.GROUPING_CONTROL_POSITIVE)
                {
                    groups.Add(new SettingsGroup(group.GroupName));
                }
            }
        }

        /// <summary>
        /// Rebuilds all three working copies from the model; CommitChanges calls it after notifying
        /// so that later comparisons use the committed state.
        /// </summary>
        private void InitializeData()
        {
            InitializeWithSettingsWorkingCopy();
            InitializePositionSettingsWorkingCopy();
            InitializeGroupsWorkingCopy();
        }

        /// <summary>
        /// A settings change wins over group renames: the Removed flags and settings are copied
        /// into the model before the notification goes out, and the re-initialisation then rebuilds
        /// the groups from the model, dropping any pending rename. Renames alone are sent with the
        /// groups list attached.
        /// </summary>
        private void CommitChanges()
        {
            if (SettingsChanged)
            {
                UpdateRemovedState();
                UpdateOriginalSettings();
                dataModel.Settings.NotifySettingsChanged(
                    new SettingsChangedEventArgs(AnalysisSettingsChangeType.Updated, HrmSettingsChangeType.Updated));
                InitializeData();
                UpdateGroupRenamingUI();
                parametersReset = false;
            }
            else if (GroupNamesChanged)
            {
                dataModel.Settings.NotifySettingsChanged(
                    new SettingsChangedEventArgs(AnalysisSettingsChangeType.Updated, HrmSettingsChangeType.GroupsRenamed, groups));
                InitializeData();
            }
        }

        /// <summary>
        /// Renaming is locked whenever SettingsChanged is true, so a commit never has to carry both
        /// settings changes and renames.
        /// </summary>
        private void UpdateGroupRenamingUI()
        {
            if (SettingsChanged)
            {
                renameGroupButton.Enabled = false;
                groupRenamingDisabledLabel.Visible = true;
                gridControlGroups.Enabled = false;
                gridControlGroups.Height = GroupsGridDisabledHeight;
            }
            else
            {
                renameGroupButton.Enabled = true;
                groupRenamingDisabledLabel.Visible = false;
                gridControlGroups.Enabled = true;
                gridControlGroups.Height = GroupsGridEnabledHeight;
            }
        }

        /// <summary>
        /// Replaces the designer's radio items with the two supported modes and their descriptions;
        /// when the application setting forbids editing, the label and radio group are hidden,
        /// though the value stays bound.
        /// </summary>
        private void InitializeNormalizationModeUI()
        {
            normalizationModeRadioGroup.Properties.Items.Clear();
            normalizationModeRadioGroup.Properties.Items.Add(
                new RadioGroupItem(
                    NormalizationMode.CTValueAtPlateNormalized,
                    NormalizationMode.CTValueAtPlateNormalized.GetDescription()));
            normalizationModeRadioGroup.Properties.Items.Add(
                new RadioGroupItem(
                    NormalizationMode.CTValueAtReaction,
                    NormalizationMode.CTValueAtReaction.GetDescription()));
            if (!Hrm.Properties.Settings.Default.AllowNormalizationModeEdit)
            {
                normalizationMethodLabelControl.Visible = false;
                normalizationModeRadioGroup.Visible = false;
            }
        }

        /// <summary>
        /// Assigns each field into the model's existing settings object rather than replacing it;
        /// IsEmpty is copied here even though SettingsChanged does not compare it.
        /// </summary>
        private void UpdateOriginalSettings()
        {
            dataModel.Settings.IsEmpty = settings.IsEmpty;
            dataModel.Settings.PreMeltingRegionStart = settings.PreMeltingRegionStart;
            dataModel.Settings.ActiveMeltingRegionStart = settings.ActiveMeltingRegionStart;
            dataModel.Settings.ActiveMeltingRegionEnd = settings.ActiveMeltingRegionEnd;
            dataModel.Settings.PostMeltingRegionEnd = settings.PostMeltingRegionEnd;
            dataModel.Settings.NormalizationMode = settings.NormalizationMode;
            dataModel.Settings.PositiveThreshold = settings.PositiveThreshold;
            dataModel.Settings.SensitivityTm = settings.SensitivityTm;
            dataModel.Settings.SensitivityMorph = settings.SensitivityMorph;
        }

        /// <summary>
        /// List-change notifications are switched off while the flags are copied one by one, and
        /// back on once the loop finishes.
        /// </summary>
        private void UpdateRemovedState()
        {
            dataModel.DataSource.RaiseListChangedEvents = false;
            foreach (var dataSource in dataSources)
            {
                dataModel.DataSource.First(d => d.GraphId == dataSource.GraphId).Removed = dataSource.Removed;
            }
            dataModel.DataSource.RaiseListChangedEvents = true;
        }

        /// <summary>
        /// Errors are joined one per line and appended to the general validation message.
        /// </summary>
        private void ShowValidationError()
        {
            var validationErrors = string.Join(Environment.NewLine, ValidationErrors.ToArray());
            windowsProvider.ShowErrorMessage(Resources.SettingsValidationErrorMessage + validationErrors,
                                             Resources.SettingsValidationErrorCaption);
        }

        /// <summary>
        /// Resets every validated editor's ErrorText, which makes both validity properties true
        /// until the next validation.
        /// </summary>
        private void ClearValidationErrors()
        {
            MeltingRegionValidatedControls.Union(OtherValidatedControls).ToList().ForEach(
                v => v.ErrorText = null);
        }

        /// <summary>
        /// The four helpers map the edits to settings: preMeltingTo is bound to
        /// ActiveMeltingRegionStart and postMeltingFrom to ActiveMeltingRegionEnd, so these method
        /// names follow the editors rather than the settings fields.
        /// </summary>
        private bool ValidatePreMeltingStart()
        {
            return validationService.ValidatePreMeltingRegionStart(settings.PreMeltingRegionStart, settings, dataSources);
        }
        private bool ValidatePreMeltingEnd()
        {
            return validationService.ValidateActiveMeltingRegionStart(settings.ActiveMeltingRegionStart, settings, dataSources);
        }
        private bool ValidatePostMeltingStart()
        {
            return validationService.ValidateActiveMeltingRegionEnd(settings.ActiveMeltingRegionEnd, settings, dataSources);
        }
        private bool ValidatePostMeltingEnd()
        {
            return validationService.ValidatePostMeltingRegionEnd(settings.PostMeltingRegionEnd, settings, dataSources);
        }

        /// <summary>
        /// Each region is checked separately against the whole working copy and data sources, so
        /// changing one edit can flag or clear errors on the others.
        /// </summary>
        private void ValidateNormalizationParameters()
        {
            if (!ValidatePreMeltingStart())
            {
                preMeltingFromSpinEdit.ErrorText = Resources.MeltingRegionsValidationMessage;
            }
            else
            {
                preMeltingFromSpinEdit.ErrorText = null;
            }
            if (!ValidatePreMeltingEnd())
            {
                preMeltingToSpinEdit.ErrorText = Resources.MeltingRegionsValidationMessage;
            }
            else
            {
                preMeltingToSpinEdit.ErrorText = null;
            }
            if (!ValidatePostMeltingStart())
            {
                postMeltingFromSpinEdit.ErrorText = Resources.MeltingRegionsValidationMessage;
            }
            else
            {
                postMeltingFromSpinEdit.ErrorText = null;
            }
            if (!ValidatePostMeltingEnd())
            {
                postMeltingToSpinEdit.ErrorText = Resources.MeltingRegionsValidationMessage;
            }
            else
            {
                postMeltingToSpinEdit.ErrorText = null;
            }
        }

        /// <summary>
        /// The threshold is checked on its own value only, independent of the regions and data
        /// sources.
        /// </summary>
        private void ValidatePositiveThreshold()
        {
            if (!validationService.ValidatePositiveThreshold(settings.PositiveThreshold))
            {
                positiveThresholdSpinEdit.ErrorText = Resources.PositiveThresholdValidationMessage;
            }
            else
            {
                positiveThresholdSpinEdit.ErrorText = null;
            }
        }

        /// <summary>
        /// Clearing both smooth series on every data source before the calculator call keeps
        /// earlier cached curves from being reused.
        /// </summary>
        private void RecalculateSmoothCurves()
        {
            foreach (var hrmDataSource in dataSources)
            {
                hrmDataSource.SmoothMeltingSeriesPoints = null;
                hrmDataSource.SmoothCalibratorMeltingSeriesPoints = null;
            }
            hrmCalculator.RecalculateMeltingCurves(dataSources);
        }

        /// <summary>
        /// Lets a caller open the dialog on the positions tab instead of the calculation tab.
        /// </summary>
        public void SwitchToPositions()
        {
            tabControl.SelectedTabPage = tabPagePositions;
        }

        #endregion

        #region Designer

        private System.ComponentModel.IContainer components;
        private Telvimex.LC120.ControlKit.LcGroupPanel buttonPanel;
        private DevExpress.XtraEditors.SimpleButton btnApply;
        private Telvimex.DMCore.CUI.CUIStyleProvider cuiStyleProvider;
        private DevExpress.XtraEditors.SimpleButton btnOk;
        private Telvimex.DMCore.CUI.CUIButtonProvider cuiButtonProvider;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private Telvimex.LC120.ControlKit.LcGroupPanel lcGroupPanel1;
        private DevExpress.XtraEditors.SimpleButton defaultButton;
        private Telvimex.LC120.ControlKit.LcGroupPanel gplYScaling;
        private DevExpress.XtraEditors.SpinEdit positiveThresholdSpinEdit;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.SpinEdit postMeltingToSpinEdit;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private DevExpress.XtraEditors.SpinEdit postMeltingFromSpinEdit;
        private DevExpress.XtraEditors.LabelControl labelControl10;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.SpinEdit preMeltingToSpinEdit;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.SpinEdit preMeltingFromSpinEdit;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        /// <summary>
        /// Typed as HrmSettings at design time; the constructor replaces this with the cloned
        /// settings instance.
        /// </summary>
        private System.Windows.Forms.BindingSource settingsBindingSource;
        private DevExpress.XtraTab.XtraTabControl tabControl;
        private DevExpress.XtraTab.XtraTabPage tabPageCalculation;
        private DevExpress.XtraTab.XtraTabPage tabPagePositions;
        private Telvimex.LC120.Infrastructure.Common.Controls.Grids.AddRemoveContextMenuGridControl gridControlSamples;
        private DevExpress.XtraGrid.Views.Grid.GridView samplesGridView;
        private DevExpress.XtraGrid.Columns.GridColumn colNumber;
        private DevExpress.XtraGrid.Columns.GridColumn colSampleName;
        private DevExpress.XtraGrid.Columns.GridColumn colSampleRemoved;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repItemCheckEditRemoved;
        private Telvimex.LC120.ControlKit.LcGroupPanel lcGroupPanel3;
        private System.Windows.Forms.BindingSource positionBindingSource;
        private DevExpress.XtraGrid.Columns.GridColumn colPosition;
        private Telvimex.LC120.ControlKit.LcGroupPanel lcGroupPanel4;
        private DevExpress.XtraEditors.TrackBarControl sensitivityTmTrackBarControl;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl sensitivityTmlabelControl;
        private DevExpress.XtraEditors.LabelControl labelControl11;
        private DevExpress.XtraEditors.TrackBarControl sensitivityMorphTrackBarControl;
        private DevExpress.XtraEditors.LabelControl labelControl12;
        private System.Windows.Forms.BindingSource groupsBindingSource;
        private DevExpress.XtraTab.XtraTabPage tabPageGroups;
        private Telvimex.LC120.ControlKit.LcGroupPanel lcGroupPanel5;
        private DevExpress.XtraEditors.SimpleButton renameGroupButton;
        private DevExpress.XtraEditors.LabelControl labelControl13;
        private DevExpress.XtraEditors.LabelControl groupRenamingDisabledLabel;
        private DevExpress.XtraGrid.GridControl gridControlGroups;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewGroups;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnGroupName;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repButtonEditEfficiency;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repItemSpinEditCqMax;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repItemSpinEditSlopeMin;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repItemSpinEditEPFMin;
        /// <summary>
        /// Second view registered on the groups grid; gridViewGroups remains the main view.
        /// </summary>
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private DevExpress.XtraGrid.Columns.GridColumn colGeneName;
        private DevExpress.XtraGrid.Columns.GridColumn colPoints;
        private DevExpress.XtraGrid.Columns.GridColumn colExcluded1;
        private DevExpress.XtraGrid.Columns.GridColumn colIsEfficiencyFromStandardCurve;
        private DevExpress.XtraGrid.Columns.GridColumn colEfficiencyFromStdCurve;
        private DevExpress.XtraGrid.Columns.GridColumn colEfficiencyFromUser;
        private DevExpress.XtraEditors.LabelControl labelControl14;
        private DevExpress.XtraEditors.RadioGroup normalizationModeRadioGroup;
        private DevExpress.XtraEditors.LabelControl normalizationMethodLabelControl;

        /// <summary>
        /// Disposes the designer-created components container, which owns the three binding
        /// sources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and binds the editors to settingsBindingSource with
        /// OnPropertyChanged, so the working copy updates as the user edits rather than only on
        /// leaving the field. The decimal increments carry their scale in the last array element,
        /// giving steps of 0.001 for the region edits and 0.01 for the threshold. The position
        /// column uses custom sorting, ascending by default, which routes to
        /// SamplesGridViewCustomColumnSort.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme1 = new Telvimex.DMCore.CUI.CUIColorScheme();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsForm));
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme2 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme3 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme4 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme5 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme6 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme7 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme8 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme9 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme10 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme11 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme12 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme13 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme14 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme15 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme16 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme17 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme18 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme19 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme20 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme21 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme22 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme23 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme24 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme25 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme26 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme27 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme28 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme29 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme30 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme31 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme32 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme33 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme34 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme35 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme36 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme37 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme38 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme39 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme40 = new Telvimex.DMCore.CUI.CUIColorScheme();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme41 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme42 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme43 = new Telvimex.DMCore.CUI.CUIColorScheme();
            this.buttonPanel = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.btnApply = new DevExpress.XtraEditors.SimpleButton();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.defaultButton = new DevExpress.XtraEditors.SimpleButton();
            this.cuiStyleProvider = new Telvimex.DMCore.CUI.CUIStyleProvider();
            this.lcGroupPanel1 = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.tabControl = new DevExpress.XtraTab.XtraTabControl();
            this.tabPageCalculation = new DevExpress.XtraTab.XtraTabPage();
            this.lcGroupPanel3 = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.normalizationModeRadioGroup = new DevExpress.XtraEditors.RadioGroup();
            this.settingsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.normalizationMethodLabelControl = new DevExpress.XtraEditors.LabelControl();
            this.labelControl14 = new DevExpress.XtraEditors.LabelControl();
            this.lcGroupPanel4 = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
            this.sensitivityMorphTrackBarControl = new DevExpress.XtraEditors.TrackBarControl();
            this.labelControl12 = new DevExpress.XtraEditors.LabelControl();
            this.sensitivityTmlabelControl = new DevExpress.XtraEditors.LabelControl();
            this.sensitivityTmTrackBarControl = new DevExpress.XtraEditors.TrackBarControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.gplYScaling = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.postMeltingToSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.postMeltingFromSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.preMeltingToSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.preMeltingFromSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.positiveThresholdSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.tabPagePositions = new DevExpress.XtraTab.XtraTabPage();
            this.gridControlSamples = new Telvimex.LC120.Infrastructure.Common.Controls.Grids.AddRemoveContextMenuGridControl();
            this.positionBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.samplesGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPosition = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSampleName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSampleRemoved = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repItemCheckEditRemoved = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.tabPageGroups = new DevExpress.XtraTab.XtraTabPage();
            this.lcGroupPanel5 = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.groupRenamingDisabledLabel = new DevExpress.XtraEditors.LabelControl();
            this.gridControlGroups = new DevExpress.XtraGrid.GridControl();
            this.groupsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.gridViewGroups = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnGroupName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repButtonEditEfficiency = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.repItemSpinEditCqMax = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.repItemSpinEditSlopeMin = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.repItemSpinEditEPFMin = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colGeneName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPoints = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colExcluded1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIsEfficiencyFromStandardCurve = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colEfficiencyFromStdCurve = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colEfficiencyFromUser = new DevExpress.XtraGrid.Columns.GridColumn();
            this.renameGroupButton = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl13 = new DevExpress.XtraEditors.LabelControl();
            this.cuiButtonProvider = new Telvimex.DMCore.CUI.CUIButtonProvider();
            this.buttonPanel.SuspendLayout();
            this.lcGroupPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabPageCalculation.SuspendLayout();
            this.lcGroupPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.normalizationModeRadioGroup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.settingsBindingSource)).BeginInit();
            this.lcGroupPanel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sensitivityMorphTrackBarControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sensitivityMorphTrackBarControl.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sensitivityTmTrackBarControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sensitivityTmTrackBarControl.Properties)).BeginInit();
            this.gplYScaling.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.postMeltingToSpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.postMeltingFromSpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.preMeltingToSpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.preMeltingFromSpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.positiveThresholdSpinEdit.Properties)).BeginInit();
            this.tabPagePositions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlSamples)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.positionBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.samplesGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemCheckEditRemoved)).BeginInit();
            this.tabPageGroups.SuspendLayout();
            this.lcGroupPanel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlGroups)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewGroups)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repButtonEditEfficiency)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemSpinEditCqMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemSpinEditSlopeMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemSpinEditEPFMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonPanel
            // 
            this.buttonPanel.BackColor = System.Drawing.Color.FromArgb(212, 226, 239);
            this.buttonPanel.BorderColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.buttonPanel.Controls.Add(this.btnApply);
            this.buttonPanel.Controls.Add(this.btnOk);
            this.buttonPanel.Controls.Add(this.btnCancel);
            this.cuiStyleProvider.SetCUIColorScheme(this.buttonPanel, cuiColorScheme1);
            resources.ApplyResources(this.buttonPanel, "buttonPanel");
            this.buttonPanel.HeaderColor = System.Drawing.Color.FromArgb(228, 238, 245);
            this.buttonPanel.HeaderPanelHeight = 0;
            this.buttonPanel.Name = "buttonPanel";
            // 
            // btnApply
            // 
            resources.ApplyResources(this.btnApply, "btnApply");
            this.cuiStyleProvider.SetCUIColorScheme(this.btnApply, cuiColorScheme2);
            this.btnApply.LookAndFeel.SkinName = "CUI 30";
            this.btnApply.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnApply.Name = "btnApply";
            this.btnApply.Click += new System.EventHandler(this.BtnApply_Click);
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.cuiButtonProvider.SetButtonKind(this.btnOk, Telvimex.DMCore.CUI.ButtonKind.Dialog);
            this.cuiStyleProvider.SetCUIColorScheme(this.btnOk, cuiColorScheme3);
            this.btnOk.LookAndFeel.SkinName = "CUI 30";
            this.btnOk.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnOk.Name = "btnOk";
            this.btnOk.Click += new System.EventHandler(this.BtnOk_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.cuiButtonProvider.SetButtonKind(this.btnCancel, Telvimex.DMCore.CUI.ButtonKind.Dialog);
            this.cuiStyleProvider.SetCUIColorScheme(this.btnCancel, cuiColorScheme4);
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.LookAndFeel.SkinName = "CUI 30";
            this.btnCancel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // defaultButton
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.defaultButton, cuiColorScheme5);
            resources.ApplyResources(this.defaultButton, "defaultButton");
            this.defaultButton.LookAndFeel.SkinName = "CUI 30";
            this.defaultButton.LookAndFeel.UseDefaultLookAndFeel = false;
            this.defaultButton.Name = "defaultButton";
            this.defaultButton.Click += new System.EventHandler(this.DefaultButton_Click);
            // 
            // lcGroupPanel1
            // 
            this.lcGroupPanel1.BackColor = System.Drawing.Color.FromArgb(212, 226, 239);
            this.lcGroupPanel1.BorderColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.lcGroupPanel1.Controls.Add(this.tabControl);
            this.cuiStyleProvider.SetCUIColorScheme(this.lcGroupPanel1, cuiColorScheme6);
            resources.ApplyResources(this.lcGroupPanel1, "lcGroupPanel1");
            this.lcGroupPanel1.HeaderColor = System.Drawing.Color.FromArgb(228, 238, 245);
            this.lcGroupPanel1.HeaderPanelHeight = 0;
            this.lcGroupPanel1.Name = "lcGroupPanel1";
            // 
            // tabControl
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.tabControl, cuiColorScheme7);
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedTabPage = this.tabPageCalculation;
            this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabPageCalculation,
            this.tabPagePositions,
            this.tabPageGroups});
            this.tabControl.SelectedPageChanging += new DevExpress.XtraTab.TabPageChangingEventHandler(this.TabControl_SelectedPageChanging);
            // 
            // tabPageCalculation
            // 
            this.tabPageCalculation.Controls.Add(this.lcGroupPanel3);
            this.cuiStyleProvider.SetCUIColorScheme(this.tabPageCalculation, cuiColorScheme8);
            this.tabPageCalculation.Name = "tabPageCalculation";
            resources.ApplyResources(this.tabPageCalculation, "tabPageCalculation");
            // 
            // lcGroupPanel3
            // 
            this.lcGroupPanel3.BackColor = System.Drawing.Color.FromArgb(212, 226, 239);
            this.lcGroupPanel3.BorderColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.lcGroupPanel3.Controls.Add(this.normalizationModeRadioGroup);
            this.lcGroupPanel3.Controls.Add(this.normalizationMethodLabelControl);
            this.lcGroupPanel3.Controls.Add(this.labelControl14);
            this.lcGroupPanel3.Controls.Add(this.lcGroupPanel4);
            this.lcGroupPanel3.Controls.Add(this.defaultButton);
            this.lcGroupPanel3.Controls.Add(this.gplYScaling);
            this.lcGroupPanel3.Controls.Add(this.labelControl1);
            this.lcGroupPanel3.Controls.Add(this.positiveThresholdSpinEdit);
            this.cuiStyleProvider.SetCUIColorScheme(this.lcGroupPanel3, cuiColorScheme9);
            resources.ApplyResources(this.lcGroupPanel3, "lcGroupPanel3");
            this.lcGroupPanel3.HeaderColor = System.Drawing.Color.FromArgb(228, 238, 245);
            this.lcGroupPanel3.HeaderPanelHeight = 0;
            this.lcGroupPanel3.Name = "lcGroupPanel3";
            // 
            // normalizationModeRadioGroup
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.normalizationModeRadioGroup, cuiColorScheme10);
            this.normalizationModeRadioGroup.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.settingsBindingSource, "NormalizationMode", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            resources.ApplyResources(this.normalizationModeRadioGroup, "normalizationModeRadioGroup");
            this.normalizationModeRadioGroup.Name = "normalizationModeRadioGroup";
            this.normalizationModeRadioGroup.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.normalizationModeRadioGroup.Properties.Appearance.Options.UseBackColor = true;
            this.normalizationModeRadioGroup.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.normalizationModeRadioGroup.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("normalizationModeRadioGroup.Properties.Items"), resources.GetString("normalizationModeRadioGroup.Properties.Items1")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("normalizationModeRadioGroup.Properties.Items2"), resources.GetString("normalizationModeRadioGroup.Properties.Items3"))});
            // 
            // settingsBindingSource
            // 
            this.settingsBindingSource.DataSource = typeof(Telvimex.LC120.Analysis.Hrm.DataModel.HrmSettings);
            // 
            // normalizationMethodLabelControl
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.normalizationMethodLabelControl, cuiColorScheme11);
            resources.ApplyResources(this.normalizationMethodLabelControl, "normalizationMethodLabelControl");
            this.normalizationMethodLabelControl.Name = "normalizationMethodLabelControl";
            // 
            // labelControl14
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.labelControl14, cuiColorScheme12);
            resources.ApplyResources(this.labelControl14, "labelControl14");
            this.labelControl14.Name = "labelControl14";
            // 
            // lcGroupPanel4
            // 
            this.lcGroupPanel4.BackColor = System.Drawing.Color.FromArgb(212, 226, 239);
            this.lcGroupPanel4.BorderColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.lcGroupPanel4.Controls.Add(this.labelControl11);
            this.lcGroupPanel4.Controls.Add(this.sensitivityMorphTrackBarControl);
            this.lcGroupPanel4.Controls.Add(this.labelControl12);
            this.lcGroupPanel4.Controls.Add(this.sensitivityTmlabelControl);
            this.lcGroupPanel4.Controls.Add(this.sensitivityTmTrackBarControl);
            this.lcGroupPanel4.Controls.Add(this.labelControl2);
            this.cuiStyleProvider.SetCUIColorScheme(this.lcGroupPanel4, cuiColorScheme13);
            this.lcGroupPanel4.HeaderColor = System.Drawing.Color.FromArgb(228, 238, 245);
            this.lcGroupPanel4.HeaderPanelHeight = 20;
            resources.ApplyResources(this.lcGroupPanel4, "lcGroupPanel4");
            this.lcGroupPanel4.Name = "lcGroupPanel4";
            // 
            // labelControl11
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.labelControl11, cuiColorScheme14);
            this.labelControl11.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.settingsBindingSource, "SensitivityMorphPercentageString", true));
            resources.ApplyResources(this.labelControl11, "labelControl11");
            this.labelControl11.Name = "labelControl11";
            // 
            // sensitivityMorphTrackBarControl
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.sensitivityMorphTrackBarControl, cuiColorScheme15);
            this.sensitivityMorphTrackBarControl.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.settingsBindingSource, "SensitivityMorphPercentage", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            resources.ApplyResources(this.sensitivityMorphTrackBarControl, "sensitivityMorphTrackBarControl");
            this.sensitivityMorphTrackBarControl.Name = "sensitivityMorphTrackBarControl";
            this.sensitivityMorphTrackBarControl.Properties.AllowFocused = false;
            this.sensitivityMorphTrackBarControl.Properties.HighlightSelectedRange = false;
            this.sensitivityMorphTrackBarControl.Properties.LargeChange = 10;
            this.sensitivityMorphTrackBarControl.Properties.LookAndFeel.SkinName = "The Asphalt World";
            this.sensitivityMorphTrackBarControl.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.sensitivityMorphTrackBarControl.Properties.Maximum = 100;
            this.sensitivityMorphTrackBarControl.Properties.TickFrequency = 10;
            this.sensitivityMorphTrackBarControl.Value = 1;
            // 
            // labelControl12
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.labelControl12, cuiColorScheme16);
            resources.ApplyResources(this.labelControl12, "labelControl12");
            this.labelControl12.Name = "labelControl12";
            // 
            // sensitivityTmlabelControl
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.sensitivityTmlabelControl, cuiColorScheme17);
            this.sensitivityTmlabelControl.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.settingsBindingSource, "SensitivityTmPercentageString", true));
            resources.ApplyResources(this.sensitivityTmlabelControl, "sensitivityTmlabelControl");
            this.sensitivityTmlabelControl.Name = "sensitivityTmlabelControl";
            // 
            // sensitivityTmTrackBarControl
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.sensitivityTmTrackBarControl, cuiColorScheme18);
            this.sensitivityTmTrackBarControl.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.settingsBindingSource, "SensitivityTmPercentage", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            resources.ApplyResources(this.sensitivityTmTrackBarControl, "sensitivityTmTrackBarControl");
            this.sensitivityTmTrackBarControl.Name = "sensitivityTmTrackBarControl";
            this.sensitivityTmTrackBarControl.Properties.AllowFocused = false;
            this.sensitivityTmTrackBarControl.Properties.HighlightSelectedRange = false;
            this.sensitivityTmTrackBarControl.Properties.LargeChange = 10;
            this.sensitivityTmTrackBarControl.Properties.LookAndFeel.SkinName = "The Asphalt World";
            this.sensitivityTmTrackBarControl.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.sensitivityTmTrackBarControl.Properties.Maximum = 100;
            this.sensitivityTmTrackBarControl.Properties.TickFrequency = 10;
            this.sensitivityTmTrackBarControl.Value = 1;
            // 
            // labelControl2
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.labelControl2, cuiColorScheme19);
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // gplYScaling
            // 
            this.gplYScaling.BackColor = System.Drawing.Color.FromArgb(212, 226, 239);
            this.gplYScaling.BorderColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.gplYScaling.Controls.Add(this.labelControl7);
            this.gplYScaling.Controls.Add(this.postMeltingToSpinEdit);
            this.gplYScaling.Controls.Add(this.labelControl8);
            this.gplYScaling.Controls.Add(this.labelControl9);
            this.gplYScaling.Controls.Add(this.postMeltingFromSpinEdit);
            this.gplYScaling.Controls.Add(this.labelControl10);
            this.gplYScaling.Controls.Add(this.labelControl6);
            this.gplYScaling.Controls.Add(this.preMeltingToSpinEdit);
            this.gplYScaling.Controls.Add(this.labelControl5);
            this.gplYScaling.Controls.Add(this.labelControl4);
            this.gplYScaling.Controls.Add(this.preMeltingFromSpinEdit);
            this.gplYScaling.Controls.Add(this.labelControl3);
            this.cuiStyleProvider.SetCUIColorScheme(this.gplYScaling, cuiColorScheme20);
            this.gplYScaling.HeaderColor = System.Drawing.Color.FromArgb(228, 238, 245);
            this.gplYScaling.HeaderPanelHeight = 20;
            resources.ApplyResources(this.gplYScaling, "gplYScaling");
            this.gplYScaling.Name = "gplYScaling";
            // 
            // labelControl7
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.labelControl7, cuiColorScheme21);
            resources.ApplyResources(this.labelControl7, "labelControl7");
            this.labelControl7.Name = "labelControl7";
            // 
            // postMeltingToSpinEdit
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.postMeltingToSpinEdit, cuiColorScheme22);
            this.postMeltingToSpinEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.settingsBindingSource, "PostMeltingRegionEnd", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            resources.ApplyResources(this.postMeltingToSpinEdit, "postMeltingToSpinEdit");
            this.postMeltingToSpinEdit.Name = "postMeltingToSpinEdit";
            this.postMeltingToSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.postMeltingToSpinEdit.Properties.Increment = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            this.postMeltingToSpinEdit.Properties.Mask.EditMask = resources.GetString("postMeltingToSpinEdit.Properties.Mask.EditMask");
            this.postMeltingToSpinEdit.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("postMeltingToSpinEdit.Properties.Mask.UseMaskAsDisplayFormat")));
            this.postMeltingToSpinEdit.Validating += new System.ComponentModel.CancelEventHandler(this.NormalizationParameterValidating);
            // 
            // labelControl8
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.labelControl8, cuiColorScheme23);
            resources.ApplyResources(this.labelControl8, "labelControl8");
            this.labelControl8.Name = "labelControl8";
            // 
            // labelControl9
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.labelControl9, cuiColorScheme24);
            resources.ApplyResources(this.labelControl9, "labelControl9");
            this.labelControl9.Name = "labelControl9";
            // 
            // postMeltingFromSpinEdit
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.postMeltingFromSpinEdit, cuiColorScheme25);
            this.postMeltingFromSpinEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.settingsBindingSource, "ActiveMeltingRegionEnd", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            resources.ApplyResources(this.postMeltingFromSpinEdit, "postMeltingFromSpinEdit");
            this.postMeltingFromSpinEdit.Name = "postMeltingFromSpinEdit";
            this.postMeltingFromSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.postMeltingFromSpinEdit.Properties.Increment = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            this.postMeltingFromSpinEdit.Properties.Mask.EditMask = resources.GetString("postMeltingFromSpinEdit.Properties.Mask.EditMask");
            this.postMeltingFromSpinEdit.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("postMeltingFromSpinEdit.Properties.Mask.UseMaskAsDisplayFormat")));
            this.postMeltingFromSpinEdit.Validating += new System.ComponentModel.CancelEventHandler(this.NormalizationParameterValidating);
            // 
            // labelControl10
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.labelControl10, cuiColorScheme26);
            resources.ApplyResources(this.labelControl10, "labelControl10");
            this.labelControl10.Name = "labelControl10";
            // 
            // labelControl6
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.labelControl6, cuiColorScheme27);
            resources.ApplyResources(this.labelControl6, "labelControl6");
            this.labelControl6.Name = "labelControl6";
            // 
            // preMeltingToSpinEdit
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.preMeltingToSpinEdit, cuiColorScheme28);
            this.preMeltingToSpinEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.settingsBindingSource, "ActiveMeltingRegionStart", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            resources.ApplyResources(this.preMeltingToSpinEdit, "preMeltingToSpinEdit");
            this.preMeltingToSpinEdit.Name = "preMeltingToSpinEdit";
            this.preMeltingToSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.preMeltingToSpinEdit.Properties.Increment = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            this.preMeltingToSpinEdit.Properties.Mask.EditMask = resources.GetString("preMeltingToSpinEdit.Properties.Mask.EditMask");
            this.preMeltingToSpinEdit.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("preMeltingToSpinEdit.Properties.Mask.UseMaskAsDisplayFormat")));
            this.preMeltingToSpinEdit.Validating += new System.ComponentModel.CancelEventHandler(this.NormalizationParameterValidating);
            // 
            // labelControl5
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.labelControl5, cuiColorScheme29);
            resources.ApplyResources(this.labelControl5, "labelControl5");
            this.labelControl5.Name = "labelControl5";
            // 
            // labelControl4
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.labelControl4, cuiColorScheme30);
            resources.ApplyResources(this.labelControl4, "labelControl4");
            this.labelControl4.Name = "labelControl4";
            // 
            // preMeltingFromSpinEdit
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.preMeltingFromSpinEdit, cuiColorScheme31);
            this.preMeltingFromSpinEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.settingsBindingSource, "PreMeltingRegionStart", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            resources.ApplyResources(this.preMeltingFromSpinEdit, "preMeltingFromSpinEdit");
            this.preMeltingFromSpinEdit.Name = "preMeltingFromSpinEdit";
            this.preMeltingFromSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.preMeltingFromSpinEdit.Properties.Increment = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            this.preMeltingFromSpinEdit.Properties.Mask.EditMask = resources.GetString("preMeltingFromSpinEdit.Properties.Mask.EditMask");
            this.preMeltingFromSpinEdit.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("preMeltingFromSpinEdit.Properties.Mask.UseMaskAsDisplayFormat")));
            this.preMeltingFromSpinEdit.Validating += new System.ComponentModel.CancelEventHandler(this.NormalizationParameterValidating);
            // 
            // labelControl3
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.labelControl3, cuiColorScheme32);
            resources.ApplyResources(this.labelControl3, "labelControl3");
            this.labelControl3.Name = "labelControl3";
            // 
            // labelControl1
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.labelControl1, cuiColorScheme33);
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // positiveThresholdSpinEdit
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.positiveThresholdSpinEdit, cuiColorScheme34);
            this.positiveThresholdSpinEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.settingsBindingSource, "PositiveThreshold", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            resources.ApplyResources(this.positiveThresholdSpinEdit, "positiveThresholdSpinEdit");
            this.positiveThresholdSpinEdit.Name = "positiveThresholdSpinEdit";
            this.positiveThresholdSpinEdit.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.positiveThresholdSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.positiveThresholdSpinEdit.Properties.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.positiveThresholdSpinEdit.Properties.Mask.EditMask = resources.GetString("positiveThresholdSpinEdit.Properties.Mask.EditMask");
            this.positiveThresholdSpinEdit.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("positiveThresholdSpinEdit.Properties.Mask.UseMaskAsDisplayFormat")));
            this.positiveThresholdSpinEdit.Validating += new System.ComponentModel.CancelEventHandler(this.PositiveThresholdSpinEditValidating);
            // 
            // tabPagePositions
            // 
            this.tabPagePositions.Controls.Add(this.gridControlSamples);
            this.cuiStyleProvider.SetCUIColorScheme(this.tabPagePositions, cuiColorScheme35);
            this.tabPagePositions.Name = "tabPagePositions";
            resources.ApplyResources(this.tabPagePositions, "tabPagePositions");
            // 
            // gridControlSamples
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.gridControlSamples, cuiColorScheme36);
            this.gridControlSamples.DataSource = this.positionBindingSource;
            resources.ApplyResources(this.gridControlSamples, "gridControlSamples");
            this.gridControlSamples.MainView = this.samplesGridView;
            this.gridControlSamples.Name = "gridControlSamples";
            this.gridControlSamples.RemoveColumn = null;
            this.gridControlSamples.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repItemCheckEditRemoved});
            this.gridControlSamples.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.samplesGridView});
            // 
            // positionBindingSource
            // 
            this.positionBindingSource.DataSource = typeof(Telvimex.LC120.Analysis.Hrm.DataModel.HrmDataSource);
            // 
            // samplesGridView
            // 
            this.samplesGridView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.samplesGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colNumber,
            this.colPosition,
            this.colSampleName,
            this.colSampleRemoved});
            this.samplesGridView.GridControl = this.gridControlSamples;
            this.samplesGridView.Name = "samplesGridView";
            this.samplesGridView.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.MouseDown;
            this.samplesGridView.OptionsFilter.AllowColumnMRUFilterList = false;
            this.samplesGridView.OptionsFilter.AllowFilterEditor = false;
            this.samplesGridView.OptionsFilter.AllowMRUFilterList = false;
            this.samplesGridView.OptionsSelection.MultiSelect = true;
            this.samplesGridView.OptionsView.ShowGroupPanel = false;
            this.samplesGridView.OptionsView.ShowIndicator = false;
            this.samplesGridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colPosition, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.samplesGridView.CustomColumnSort += new DevExpress.XtraGrid.Views.Base.CustomColumnSortEventHandler(this.SamplesGridViewCustomColumnSort);
            // 
            // colNumber
            // 
            this.colNumber.AppearanceCell.Options.UseTextOptions = true;
            this.colNumber.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.colNumber, "colNumber");
            this.colNumber.FieldName = "Number";
            this.colNumber.Name = "colNumber";
            this.colNumber.OptionsColumn.AllowEdit = false;
            this.colNumber.OptionsColumn.ReadOnly = true;
            this.colNumber.UnboundType = DevExpress.Data.UnboundColumnType.Integer;
            // 
            // colPosition
            // 
            resources.ApplyResources(this.colPosition, "colPosition");
            this.colPosition.FieldName = "Position";
            this.colPosition.Name = "colPosition";
            this.colPosition.OptionsColumn.AllowEdit = false;
            this.colPosition.OptionsColumn.ReadOnly = true;
            this.colPosition.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
            // 
            // colSampleName
            // 
            resources.ApplyResources(this.colSampleName, "colSampleName");
            this.colSampleName.FieldName = "SampleName";
            this.colSampleName.Name = "colSampleName";
            this.colSampleName.OptionsColumn.AllowEdit = false;
            this.colSampleName.OptionsColumn.ReadOnly = true;
            // 
            // colSampleRemoved
            // 
            this.colSampleRemoved.AppearanceHeader.Options.UseTextOptions = true;
            this.colSampleRemoved.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.colSampleRemoved, "colSampleRemoved");
            this.colSampleRemoved.ColumnEdit = this.repItemCheckEditRemoved;
            this.colSampleRemoved.FieldName = "Removed";
            this.colSampleRemoved.Name = "colSampleRemoved";
            // 
            // repItemCheckEditRemoved
            // 
            resources.ApplyResources(this.repItemCheckEditRemoved, "repItemCheckEditRemoved");
            this.repItemCheckEditRemoved.Name = "repItemCheckEditRemoved";
            // 
            // tabPageGroups
            // 
            this.tabPageGroups.Controls.Add(this.lcGroupPanel5);
            this.cuiStyleProvider.SetCUIColorScheme(this.tabPageGroups, cuiColorScheme37);
            this.tabPageGroups.Name = "tabPageGroups";
            resources.ApplyResources(this.tabPageGroups, "tabPageGroups");
            // 
            // lcGroupPanel5
            // 
            this.lcGroupPanel5.BackColor = System.Drawing.Color.FromArgb(212, 226, 239);
            this.lcGroupPanel5.BorderColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.lcGroupPanel5.Controls.Add(this.groupRenamingDisabledLabel);
            this.lcGroupPanel5.Controls.Add(this.gridControlGroups);
            this.lcGroupPanel5.Controls.Add(this.renameGroupButton);
            this.lcGroupPanel5.Controls.Add(this.labelControl13);
            this.cuiStyleProvider.SetCUIColorScheme(this.lcGroupPanel5, cuiColorScheme38);
            resources.ApplyResources(this.lcGroupPanel5, "lcGroupPanel5");
            this.lcGroupPanel5.HeaderColor = System.Drawing.Color.FromArgb(228, 238, 245);
            this.lcGroupPanel5.HeaderPanelHeight = 0;
            this.lcGroupPanel5.Name = "lcGroupPanel5";
            // 
            // groupRenamingDisabledLabel
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.groupRenamingDisabledLabel, cuiColorScheme39);
            resources.ApplyResources(this.groupRenamingDisabledLabel, "groupRenamingDisabledLabel");
            this.groupRenamingDisabledLabel.Name = "groupRenamingDisabledLabel";
            // 
            // gridControlGroups
            // 
            cuiColorScheme40.Config = "Control.SelectionColor";
            this.cuiStyleProvider.SetCUIColorScheme(this.gridControlGroups, cuiColorScheme40);
            this.gridControlGroups.DataSource = this.groupsBindingSource;
            resources.ApplyResources(this.gridControlGroups, "gridControlGroups");
            this.gridControlGroups.MainView = this.gridViewGroups;
            this.gridControlGroups.Name = "gridControlGroups";
            this.gridControlGroups.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repButtonEditEfficiency,
            this.repositoryItemCheckEdit1,
            this.repItemSpinEditCqMax,
            this.repItemSpinEditSlopeMin,
            this.repItemSpinEditEPFMin});
            this.gridControlGroups.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewGroups,
            this.gridView2});
            // 
            // groupsBindingSource
            // 
            this.groupsBindingSource.DataSource = typeof(Telvimex.LC120.Analysis.Hrm.DataModel.SettingsGroup);
            // 
            // gridViewGroups
            // 
            this.gridViewGroups.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnGroupName});
            this.gridViewGroups.GridControl = this.gridControlGroups;
            this.gridViewGroups.Name = "gridViewGroups";
            this.gridViewGroups.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewGroups.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewGroups.OptionsBehavior.Editable = false;
            this.gridViewGroups.OptionsCustomization.AllowColumnMoving = false;
            this.gridViewGroups.OptionsCustomization.AllowFilter = false;
            this.gridViewGroups.OptionsCustomization.AllowGroup = false;
            this.gridViewGroups.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridViewGroups.OptionsCustomization.AllowSort = false;
            this.gridViewGroups.OptionsFilter.AllowColumnMRUFilterList = false;
            this.gridViewGroups.OptionsFilter.AllowFilterEditor = false;
            this.gridViewGroups.OptionsFilter.AllowMRUFilterList = false;
            this.gridViewGroups.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewGroups.OptionsView.ShowColumnHeaders = false;
            this.gridViewGroups.OptionsView.ShowGroupPanel = false;
            this.gridViewGroups.OptionsView.ShowIndicator = false;
            // 
            // gridColumnGroupName
            // 
            resources.ApplyResources(this.gridColumnGroupName, "gridColumnGroupName");
            this.gridColumnGroupName.FieldName = "Name";
            this.gridColumnGroupName.Name = "gridColumnGroupName";
            // 
            // repButtonEditEfficiency
            // 
            this.repButtonEditEfficiency.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repButtonEditEfficiency.Buttons"))), resources.GetString("repButtonEditEfficiency.Buttons1"), ((int)(resources.GetObject("repButtonEditEfficiency.Buttons2"))), ((bool)(resources.GetObject("repButtonEditEfficiency.Buttons3"))), ((bool)(resources.GetObject("repButtonEditEfficiency.Buttons4"))), ((bool)(resources.GetObject("repButtonEditEfficiency.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("repButtonEditEfficiency.Buttons6"))), ((System.Drawing.Image)(resources.GetObject("repButtonEditEfficiency.Buttons7"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, resources.GetString("repButtonEditEfficiency.Buttons8"), resources.GetObject("repButtonEditEfficiency.Buttons9"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("repButtonEditEfficiency.Buttons10"))), ((bool)(resources.GetObject("repButtonEditEfficiency.Buttons11"))))});
            this.repButtonEditEfficiency.DisplayFormat.FormatString = "n2";
            this.repButtonEditEfficiency.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repButtonEditEfficiency.EditFormat.FormatString = "n2";
            this.repButtonEditEfficiency.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repButtonEditEfficiency.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("repButtonEditEfficiency.Mask.UseMaskAsDisplayFormat")));
            this.repButtonEditEfficiency.Name = "repButtonEditEfficiency";
            this.repButtonEditEfficiency.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // 
            // repositoryItemCheckEdit1
            // 
            resources.ApplyResources(this.repositoryItemCheckEdit1, "repositoryItemCheckEdit1");
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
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
            this.repItemSpinEditCqMax.Name = "repItemSpinEditCqMax";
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
            this.repItemSpinEditSlopeMin.Name = "repItemSpinEditSlopeMin";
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
            this.repItemSpinEditEPFMin.Name = "repItemSpinEditEPFMin";
            // 
            // gridView2
            // 
            this.gridView2.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colGeneName,
            this.colPoints,
            this.colExcluded1,
            this.colIsEfficiencyFromStandardCurve,
            this.colEfficiencyFromStdCurve,
            this.colEfficiencyFromUser});
            this.gridView2.GridControl = this.gridControlGroups;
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
            // colIsEfficiencyFromStandardCurve
            // 
            this.colIsEfficiencyFromStandardCurve.FieldName = "IsEfficiencyFromStandardCurve";
            this.colIsEfficiencyFromStandardCurve.Name = "colIsEfficiencyFromStandardCurve";
            resources.ApplyResources(this.colIsEfficiencyFromStandardCurve, "colIsEfficiencyFromStandardCurve");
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
            // renameGroupButton
            // 
            resources.ApplyResources(this.renameGroupButton, "renameGroupButton");
            this.cuiButtonProvider.SetButtonKind(this.renameGroupButton, Telvimex.DMCore.CUI.ButtonKind.Function);
            this.cuiStyleProvider.SetCUIColorScheme(this.renameGroupButton, cuiColorScheme41);
            this.renameGroupButton.LookAndFeel.SkinName = "CUI 30";
            this.renameGroupButton.LookAndFeel.UseDefaultLookAndFeel = false;
            this.renameGroupButton.Name = "renameGroupButton";
            this.renameGroupButton.Click += new System.EventHandler(this.RenameGroupButton_Click);
            // 
            // labelControl13
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.labelControl13, cuiColorScheme42);
            resources.ApplyResources(this.labelControl13, "labelControl13");
            this.labelControl13.Name = "labelControl13";
            // 
            // SettingsForm
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.lcGroupPanel1);
            this.Controls.Add(this.buttonPanel);
            this.cuiStyleProvider.SetCUIColorScheme(this, cuiColorScheme43);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.buttonPanel.ResumeLayout(false);
            this.lcGroupPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabPageCalculation.ResumeLayout(false);
            this.lcGroupPanel3.ResumeLayout(false);
            this.lcGroupPanel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.normalizationModeRadioGroup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.settingsBindingSource)).EndInit();
            this.lcGroupPanel4.ResumeLayout(false);
            this.lcGroupPanel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sensitivityMorphTrackBarControl.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sensitivityMorphTrackBarControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sensitivityTmTrackBarControl.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sensitivityTmTrackBarControl)).EndInit();
            this.gplYScaling.ResumeLayout(false);
            this.gplYScaling.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.postMeltingToSpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.postMeltingFromSpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.preMeltingToSpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.preMeltingFromSpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.positiveThresholdSpinEdit.Properties)).EndInit();
            this.tabPagePositions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlSamples)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.positionBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.samplesGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemCheckEditRemoved)).EndInit();
            this.tabPageGroups.ResumeLayout(false);
            this.lcGroupPanel5.ResumeLayout(false);
            this.lcGroupPanel5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlGroups)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewGroups)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repButtonEditEfficiency)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemSpinEditCqMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemSpinEditSlopeMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemSpinEditEPFMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
