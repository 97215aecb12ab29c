/*
 * Shows a modal dialog that edits per-gene and per-sample analysis settings on a clone of the
 * model's settings. The gene grid edits the removed flag, internal control, CqMax, minimum slope
 * and minimum EPF, and the sample grid edits only the removed flag. The constructor derives a
 * per-gene EPF floor from the dye thresholds and binds both grids to the clone. Internal-control
 * choices come from a combo shared by the grid column and a context-menu item, and its items are
 * rebuilt from the current selection. Apply and OK refuse to commit while the EPF column carries
 * an error; otherwise CommitChanges copies the clone back by name, raises one notification and
 * re-clones.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Telvimex.LC120.Analysis.QualDetection.DataModel;
using Telvimex.LC120.Analysis.QualDetection.Properties;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel.Quant;
using Telvimex.LC120.Infrastructure.Common.Controls.Grids;
using ResultGridBase = Telvimex.LC120.Infrastructure.Common.Controls.Grids.ResultGridBase;
using Telvimex.LC120.Infrastructure.Interface.Services;

namespace Telvimex.LC120.Analysis.QualDetection.Dialogs
{
    /// <summary>
    /// Apply commits without closing, so a later Cancel still returns DialogResult.Cancel even
    /// though the model has already changed.
    /// </summary>
    public class SettingsForm : XtraForm
    {
        /// <summary>
        /// Used only to show the validation error text when Apply or OK is refused.
        /// </summary>
        private readonly IWindowsProviderService windowsProvider;
        /// <summary>
        /// Maps gene name to its smallest dye threshold; built once in the constructor and not
        /// recomputed when Apply re-clones the settings.
        /// </summary>
        private readonly Dictionary<string, double> minGeneThresholds;
        /// <summary>
        /// The model passed in; its Settings receive the edited values on each commit and are the
        /// source of every new clone.
        /// </summary>
        private QualDetectionDataModel originalModel;
        /// <summary>
        /// Working copy bound to both grids; replaced on every Initialize call, so it must not be
        /// cached elsewhere across an Apply.
        /// </summary>
        private QualDetectionSettings settings;
        private BarManager barManager;
        private PopupMenu popupMenu;
        /// <summary>
        /// Stays null until the gene grid's context menu is first created, which is why
        /// AddRelatedInternalControlsToPopupEditor checks it before use.
        /// </summary>
        private BarEditItem barItemInternControl;
        /// <summary>
        /// Recreated on each menu creation and refilled on each menu show.
        /// </summary>
        private RepositoryItemComboBox contexMenuRepItemIcChooser;
        /// <summary>
        /// While false, value changes on the context-menu item are not applied to the selected
        /// genes; it is cleared only while that item is preset.
        /// </summary>
        private bool handleSelectionChanged;
        private int[] selection = null;
        /// <summary>
        /// Assigned twice in the constructor; it ends up holding the gene grid's handler, while the
        /// sample handler stays reachable through the checkbox event it subscribed to.
        /// </summary>
        private MultiRowEditHandler multiRowEditHandler;
        #region Component Designer declarations
        private IContainer components;
        private Telvimex.DMCore.CUI.CUIStyleProvider cuiStyleProvider;
        private Telvimex.DMCore.CUI.CUIButtonProvider cuiButtonProvider1;
        private Telvimex.LC120.ControlKit.LcGroupPanel buttonPanel;
        private SimpleButton btnApply;
        private SimpleButton btnOk;
        private SimpleButton btnCancel;
        private Telvimex.LC120.ControlKit.LcGroupPanel contentPanel;
        private DevExpress.XtraTab.XtraTabControl tabControl;
        private DevExpress.XtraTab.XtraTabPage tabPageGenes;
        /// <summary>
        /// Raises the context-menu events that add the internal control chooser; its RemoveColumn
        /// is set in the constructor.
        /// </summary>
        private AddRemoveContextMenuGridControl gridControlGenes;
        private GridView gridViewGenes;
        private GridColumn colNumber;
        private GridColumn colName;
        private GridColumn colRemoved;
        private RepositoryItemCheckEdit repItemCheckEditRemoved;
        private GridColumn colCqMax;
        private RepositoryItemSpinEdit repItemSpinEditCqMax;
        private GridColumn colMinSlope;
        private RepositoryItemSpinEdit repItemSpinEditSlopeMin;
        private GridColumn colEPFMin;
        private RepositoryItemSpinEdit repItemSpinEditEPFMin;
        private DevExpress.XtraTab.XtraTabPage tabPageSamples;
        private AddRemoveContextMenuGridControl gridControlSamples;
        /// <summary>
        /// Main view of the sample grid.
        /// </summary>
        private GridView gridView1;
        private GridColumn colSampleNumber;
        private GridColumn colSampleName;
        private GridColumn colSampleRemoved;
        private RepositoryItemCheckEdit repItemCheckEditSampleRemoved;
        /// <summary>
        /// Designer binds this to the gene settings type; Initialize repoints it at the clone's
        /// gene list.
        /// </summary>
        private BindingSource qualDetectionGeneSettingsBindingSource;
        private BindingSource qualDetectionSampleSettingsBindingSource;
        private GridColumn colInternalControl;
        /// <summary>
        /// Shared by the internal control column and the context-menu item, so any item list built
        /// for one is seen by both.
        /// </summary>
        private RepositoryItemComboBox repItemCmbInternalControl;
        #endregion

        /// <summary>
        /// Requires all three arguments and throws ArgumentNullException for a null one before any
        /// control is built.
        /// </summary>
        public SettingsForm(QualDetectionDataModel dataModel, Dictionary<string, double> minDyeThresholds,
            IWindowsProviderService windowsProvider)
        {
            handleSelectionChanged = true;
            if (dataModel == null) throw new ArgumentNullException("dataModel");
            if (minDyeThresholds == null) throw new ArgumentNullException("minDyeThresholds");
            if (windowsProvider == null) throw new ArgumentNullException("windowsProvider");
            // Each gene's EPF floor is the smallest threshold among the dyes it was measured with,
            // e.g. dyes at 0.2 and 0.35 give 0.2. This runs before InitializeComponent because it
            // only needs the model, and the validating handler reads the result.
            this.minGeneThresholds = GetGeneThresholds(dataModel, minDyeThresholds);
            this.windowsProvider = windowsProvider;
            // Must run before the next two calls, which configure and bind controls it creates.
            InitializeComponent();
            InitializeEditorsConstraints();
            // Clones the settings and binds them, so the grids already show data before
            // multi-select and handlers are wired.
            Initialize(dataModel);

            //this part intialze the data for sample tab page
            gridControlSamples.RemoveColumn = colSampleRemoved;
            // The sample view gets row-based multi-select plus the shared mouse-down helper and a
            // multi-row handler bound to its Removed column.
            gridView1.OptionsSelection.MultiSelect = true;
            gridView1.OptionsSelection.MultiSelectMode = GridMultiSelectMode.RowSelect;
            gridView1.MouseDown += new MouseEventHandler(GridMultiSelectionHelper.GridViewMouseDown);
            multiRowEditHandler = new MultiRowEditHandler(gridView1, colSampleRemoved);
            repItemCheckEditSampleRemoved.EditValueChanged += multiRowEditHandler.CheckEditValueChanged;


            // Context-menu events are wired only on the gene grid, so only genes get the internal
            // control chooser.
            gridControlGenes.ContextMenuCreating += ContextMenuCreating;
            gridControlGenes.ContextMenuShowing += ContextMenuShowing;
            // Both the grid and the gene multi-row handler report data updates to RowDataUpdated,
            // which refreshes the gene grid.
            gridControlGenes.DataUpdated += RowDataUpdated;

            //this part intialze the data for gene tab page
            gridControlGenes.RemoveColumn = colRemoved;
            gridViewGenes.OptionsSelection.MultiSelect = true;
            gridViewGenes.OptionsSelection.MultiSelectMode = GridMultiSelectMode.RowSelect;
            gridViewGenes.MouseDown += new MouseEventHandler(GridMultiSelectionHelper.GridViewMouseDown);
            // Overwrites the field set for the sample grid; this instance is tied to the gene view
            // and its Removed column.
            multiRowEditHandler = new MultiRowEditHandler(gridViewGenes, colRemoved);
            multiRowEditHandler.DataUpdated += RowDataUpdated;
            // The gene checkbox now has two handlers; RepItemEditValueChanged was subscribed in
            // InitializeComponent, so it posts the editor value before this one runs.
            repItemCheckEditRemoved.EditValueChanged += multiRowEditHandler.CheckEditValueChanged;
        }

        /// <summary>
        /// Called from the constructor and again at the end of each commit.
        /// </summary>
        private void Initialize(QualDetectionDataModel model)
        {
            this.originalModel = model;
            // The grids edit a clone, so Cancel leaves the model untouched; only CommitChanges
            // copies values back into the original.
            settings = (QualDetectionSettings) this.originalModel.Settings.Clone();
            // Repointing both binding sources at the new clone's lists makes the grids show the
            // fresh copy.
            qualDetectionGeneSettingsBindingSource.DataSource = settings.GeneSettings;
            qualDetectionSampleSettingsBindingSource.DataSource = settings.SampleSettings;

            // The internal control column and its multi-row combo handler are active only when the
            // model has no fixed internal control dye; otherwise the column is hidden.
            if (string.IsNullOrEmpty(model.InternalControlDye))
            {
                // Initialize runs again after every commit, so this subscription is added once
                // more on each Apply.
                repItemCmbInternalControl.EditValueChanged += RepItemCmbInternalControlOnEditValueChanged;    
            }
            else
            {
                // Nothing sets the column visible again, so once hidden it stays hidden for the
                // dialog's lifetime.
                colInternalControl.Visible = false;
            }
        }

        /// <summary>
        /// Overrides the increment set in InitializeComponent with the value from application
        /// settings.
        /// </summary>
        private void InitializeCqMaxEditorConstraints()
        {
            this.repItemSpinEditCqMax.MinValue = Settings.Default.SettingsCqMaxMinValue;
            this.repItemSpinEditCqMax.MaxValue = Settings.Default.SettingsCqMaxMaxValue;
            this.repItemSpinEditCqMax.Increment = Settings.Default.SettingsCqMaxIncrement;
        }

        /// <summary>
        /// Runs once, after InitializeComponent, so the limits read from application settings
        /// replace the designer values for all three spin editors.
        /// </summary>
        private void InitializeEditorsConstraints()
        {
            InitializeCqMaxEditorConstraints();
            InitializeSlopeMinEditorConstraints();
            InitializeEpfMinEditorConstraints();
        }

        private void InitializeEpfMinEditorConstraints()
        {
            this.repItemSpinEditEPFMin.MinValue = Settings.Default.SettingsEPFMinMinValue;
            this.repItemSpinEditEPFMin.MaxValue = Settings.Default.SettingsEPFMinMaxValue;
            this.repItemSpinEditEPFMin.Increment = Settings.Default.SettingsEPFMinIncrement;
        }

        private void InitializeSlopeMinEditorConstraints()
        {
            this.repItemSpinEditSlopeMin.MinValue = Settings.Default.SettingsSlopeMinMinValue;
            this.repItemSpinEditSlopeMin.MaxValue = Settings.Default.SettingsSlopeMinMaxValue;
            this.repItemSpinEditSlopeMin.Increment = Settings.Default.SettingsSlopeMinIncrement;
        }

        /// <summary>
        /// Passes the gene name and threshold as the first and second format arguments, formatted
        /// with the current culture.
        /// </summary>
        private string BuildValidationFailureNotification(string geneName, double minThreshold)
        {
            return string.Format(CultureInfo.CurrentCulture, Resources.MinEpfOutOfRangeWarningText, geneName, minThreshold);
        }

        /// <summary>
        /// Only the EPF column is queried because it is the only column this class sets an error
        /// on.
        /// </summary>
        private string CollectErrorMessages()
        {
            return this.gridViewGenes.GetColumnError(colEPFMin);
        }

        private void CommitChanges()
        {
            // List change events are held back while values are copied so listeners see a single
            // settings-changed notification, not one per field.
            originalModel.Settings.GeneSettings.RaiseListChangedEvents = false;
            originalModel.Settings.SampleSettings.RaiseListChangedEvents = false;
            // Copies five fields per gene from the clone; the clone's objects themselves never
            // enter the original lists.
            foreach (var gene in settings.GeneSettings)
            {
                // Genes are matched by name; First throws if the clone holds a gene name the
                // original lacks.
                var originalSetting = originalModel.GeneSettings.First(x => x.GeneName == gene.GeneName);
                originalSetting.Removed = gene.Removed;
                originalSetting.InternalControl = gene.InternalControl;
                originalSetting.CqMax = gene.CqMax;
                originalSetting.SlopeMin = gene.SlopeMin;
                originalSetting.EPFMin = gene.EPFMin;
            }

            // Samples are matched by SampleName and only Removed is copied; First throws if a name
            // has no match.
            foreach (var sample in settings.SampleSettings)
            {
                var originalSetting = originalModel.Settings.SampleSettings.First(x => x.SampleName == sample.SampleName);
                originalSetting.Removed = sample.Removed;
            }
            
            originalModel.Settings.GeneSettings.RaiseListChangedEvents = true;
            originalModel.Settings.SampleSettings.RaiseListChangedEvents = true;
            
            // The change is always reported as Removed, even when only thresholds or internal
            // controls changed.
            var settingsChangedEventArgs = new QualDetectionSettings.SettingsChangedEventArgs(AnalysisSettingsChangeType.Removed);
            //signal parent that settings have been changed.     
            originalModel.Settings.NotifySettingsChanged(settingsChangedEventArgs);
            
            // The working copy is rebuilt from the committed model so the grids keep editing a
            // fresh clone after Apply.
            Initialize(this.originalModel);
        }

        /// <summary>
        /// Example: a gene read with dyes P and Q, thresholds P 0.4, Q 0.25, R 0.1, gives 0.25; R
        /// is ignored because the gene has no rows with it.
        /// </summary>
        private Dictionary<string, double> GetGeneThresholds(QualDetectionDataModel dataModel, Dictionary<string, double> minDyeThresholds)
        {
            Dictionary<string, double> thresholds = new Dictionary<string, double>();
            // Genes come from the data rows, not from the gene settings, so a gene with no data
            // rows gets no threshold.
            string[] geneNames = dataModel.DataSource.Select(x => x.GeneName).Distinct().ToArray();
            // Rescans every data row per gene, so the cost grows with genes times rows.
            foreach (var geneName in geneNames)
            {
                string[] dyeNames = dataModel.DataSource.Where(x => x.GeneName == geneName).Select(x => x.DyeName).Distinct().ToArray();
                // A gene none of whose dyes appear in minDyeThresholds gets no entry, so it is
                // checked against 0.
                double[] dyeThresholds = minDyeThresholds.Where(x => dyeNames.Contains(x.Key)).Select(x => x.Value).ToArray();
                if (dyeThresholds.Length > 0)
                {
                    // Add cannot meet a duplicate key because gene names were made distinct above.
                    thresholds.Add(geneName, dyeThresholds.Min());
                }
            }
            return thresholds;
        }

        private void ShowErrorMessage(string text, string caption)
        {
            windowsProvider.ShowDetailedErrorMessage(text, caption);
        }

        /// <summary>
        /// Fills the given combo with the "none" mark followed by assignable genes, so Items.Count
        /// is at least 1; 3 assignable genes give 4 rows, 20 give 21 items capped at 15 rows.
        /// </summary>
        private void AddRelatedInternalControlsToPopupEditor(RepositoryItemComboBox repositoryItemComboBox)
        {
            List<QualDetectionGeneSettings> selectedGenes = GetSelectedGenes();
            string[] assignableGenes = GetAssignableGenes(selectedGenes);
            
            // Clearing drops the items the designer loaded from resources as well as any earlier
            // list.
            repositoryItemComboBox.Items.Clear();
            repositoryItemComboBox.Items.Add(Resources.NoInternControlMark);
            repositoryItemComboBox.Items.AddRange(assignableGenes);
            // The dropdown shows at most 15 rows; shorter lists show all items, including the
            // "none" mark.
            repositoryItemComboBox.DropDownRows = (repositoryItemComboBox.Items.Count < 15) ? repositoryItemComboBox.Items.Count : 15;

            // With nothing selected the items are still rebuilt but the context-menu item's value
            // is left as it was.
            if (selectedGenes.Count > 0)
            {
                // handleSelectionChanged is cleared while the bar item is preset, so setting its
                // value here does not reapply the internal control to the selected genes.
                string internControlcName = selectedGenes.First().InternalControl;
                //disable updating logic
                handleSelectionChanged = false;

                // When the selected genes disagree on their internal control, the "none" mark is
                // shown instead of picking one.
                if (selectedGenes.All(x => x.InternalControl == internControlcName))
                {
                    if (barItemInternControl != null)
                        barItemInternControl.EditValue = (internControlcName == null) ? Resources.NoInternControlMark : internControlcName;
                }
                else
                {
                    if (barItemInternControl != null)
                        barItemInternControl.EditValue = Resources.NoInternControlMark;
                }

                //enable updating logic
                handleSelectionChanged = true;
            }
        }

        /// <summary>
        /// Example: A selected and unselected B has internal control A, so nothing is offered; if
        /// no unselected gene points at A, unselected B with no control and C with control B yield
        /// only B.
        /// </summary>
        private string[] GetAssignableGenes(List<QualDetectionGeneSettings> selectedGenes)
        {
            string[] assignableGenes = new string[0];
            // A selected gene that already serves as the internal control of an unselected gene
            // may not be given one itself; in that case only the "none" mark is offered.
            QualDetectionGeneSettings[] unselectedGenes = settings.GeneSettings.Except(selectedGenes).ToArray();
            // With no selection the test passes and every gene without its own internal control is
            // offered.
            if (selectedGenes.All(x => !unselectedGenes.Select(unselected => unselected.InternalControl).Contains(x.GeneName)))
            {
                // Only unselected genes that have no internal control of their own are offered, so
                // internal controls are never chained.
                assignableGenes = unselectedGenes.Where(x => string.IsNullOrEmpty(x.InternalControl)).Select(x => x.GeneName).ToArray();
            }
            return assignableGenes;
        }

        /// <summary>
        /// A null newValue, such as a non-string EditValue, differs from the mark and so also
        /// clears the internal control of the selected genes.
        /// </summary>
        private void ApplyNewIcToSelectedGenes(string newValue)
        {
            //disable updating list changed events
            settings.GeneSettings.RaiseListChangedEvents = false;

            // Read before any change so every gene selected at call time receives the same value.
            List<QualDetectionGeneSettings> selectedGenes = GetSelectedGenes();
            string updatedInternControl = newValue;

            // The "none" mark is stored as null, not as its display text.
            if (updatedInternControl == Resources.NoInternControlMark)
                selectedGenes.ForEach(x => x.InternalControl = null);
            else
                selectedGenes.ForEach(x => x.InternalControl = updatedInternControl);

            // Item changes were made with notifications off, so RefreshData is what makes the grid
            // reread the values.
            settings.GeneSettings.RaiseListChangedEvents = true;

            //update UI: reload whole datasource.
            this.gridViewGenes.RefreshData();
        }

        private List<QualDetectionGeneSettings> GetSelectedGenes()
        {
            int[] selectedRows = gridViewGenes.GetSelectedRows();
            // Row handles are used directly as list indexes; this relies on sorting, filtering and
            // grouping being disabled on the gene view.
            return selectedRows.Select(rowId => settings.GeneSettings[rowId]).ToList();
        }


        #region Event Handler
        /// <summary>
        /// Commits without closing; the grids are then rebound to a fresh clone of the committed
        /// settings.
        /// </summary>
        private void BtnApplyClick(object sender, EventArgs e)
        {
            if (gridViewGenes.HasColumnErrors)
            {
                ShowErrorMessage(CollectErrorMessages(), Resources.ErrorCaption);
                return;
            }

            CommitChanges();
        }
        /// <summary>
        /// Closes only after a successful commit; with a column error the dialog stays open and
        /// nothing is copied.
        /// </summary>
        private void BtnOkClick(object sender, EventArgs e)
        {
            if (gridViewGenes.HasColumnErrors)
            {
                ShowErrorMessage(CollectErrorMessages(), Resources.ErrorCaption);
                return;
            }
            CommitChanges();
            DialogResult = DialogResult.OK;
            Close();
        }
        /// <summary>
        /// Shared by the gene and sample views; their number columns are unbound, so the text comes
        /// only from here.
        /// </summary>
        private void GridViewCustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            //numerate custom columns
            if (e.Column == colNumber || e.Column == colSampleNumber)
            {
                // Row handles start at zero, so the shown numbering starts at 1.
                e.DisplayText = (e.RowHandle + 1).ToString(CultureInfo.InvariantCulture);
            }
        }
        /// <summary>
        /// Replaces the grid's default invalid-value text with the EPF column error, when one is
        /// set.
        /// </summary>
        private void GridViewGenesInvalidValueException(object sender, InvalidValueExceptionEventArgs e)
        {
            string columnError = gridViewGenes.GetColumnError(colEPFMin);
            if (!string.IsNullOrEmpty(columnError))
                e.ErrorText = columnError;
        }

        /// <summary>
        /// The sender is the in-place editor control; only when its parent is a GridControl is the
        /// value posted to the focused view.
        /// </summary>
        private void RepItemEditValueChanged(object sender, EventArgs e)
        {
            // Posting on each change pushes a checkbox toggle into the data source at once instead
            // of when the cell loses focus.
            var editor = sender as Control; //Post the Editor's value if a RepoItem is changed
            if (editor == null)
                return;
            var grid = editor.Parent as GridControl;
            if (grid != null)
                grid.FocusedView.PostEditor();
        }


        /// <summary>
        /// Example: threshold 0.3 and value 0.25 cancel with an error; 0.3 or 0.35 clears it.
        /// </summary>
        private void RepItemSpinEditEpfMinValidating(object sender, CancelEventArgs e)
        {
            // The focused row is the gene settings row being edited.
            QualDetectionGeneSettings gene = gridViewGenes.GetFocusedRow() as QualDetectionGeneSettings;
            SpinEdit editor = sender as SpinEdit;

            if (gene == null || editor == null)
                return;

            // Genes without a known threshold are checked against 0.
            double minThreshold = 0;
            // The null test never fails after construction, since the constructor always assigns a
            // dictionary.
            if (minGeneThresholds != null && minGeneThresholds.Keys.Contains(gene.GeneName))
                minThreshold = minGeneThresholds[gene.GeneName];

            // An empty editor passes, and a value equal to the threshold is accepted; only values
            // below it are rejected.
            if (!string.IsNullOrEmpty(editor.Text) && minThreshold > (double)editor.Value)
            {
                // Cancelling keeps focus in the cell, and the column error message blocks Apply
                // and OK until it is cleared.
                e.Cancel = true;

                // The error is kept per column, not per row, so a valid edit on any gene's row
                // clears the message for all.
                gridViewGenes.SetColumnError(colEPFMin, BuildValidationFailureNotification(gene.GeneName, minThreshold));
            }
            else
            {
                gridViewGenes.SetColumnError(colEPFMin, null);
            }
        }

        #endregion

        #region Event Handler gene

        /// <summary>
        /// Rebuilds the column combo's items on each selection change, so the dropdown matches the
        /// current selection.
        /// </summary>
        private void GridViewGenesSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // selection is never assigned in this class, so this branch always runs.
            if (selection == null)
                AddRelatedInternalControlsToPopupEditor(repItemCmbInternalControl);
        }

        /// <summary>
        /// Fires both for user choices and for presets; the flag lets only user choices reach the
        /// selected genes.
        /// </summary>
        private void InternControlEditItemOnEditValueChanged(object sender, EventArgs eventArgs)
        {
            if (handleSelectionChanged)
                ApplyNewIcToSelectedGenes(barItemInternControl.EditValue as string);
        } 
        /// <summary>
        /// Subscribed in Initialize only when the model has no fixed internal control dye.
        /// </summary>
        private void RepItemCmbInternalControlOnEditValueChanged(object sender, EventArgs eventArgs)
        {   
            List<QualDetectionGeneSettings> selectedGenes = GetSelectedGenes();
            // A single-row change is handled by the grid binding and
            // GridViewGenesCellValueChanged; this applies the choice to every row only for a
            // multi-row selection.
            if (selectedGenes.Count > 1)
            {
                var sendingControl = sender as ComboBoxEdit;
                if (sendingControl != null)
                    ApplyNewIcToSelectedGenes(sendingControl.EditValue as string);
            }

        }

        /// <summary>
        /// With no selected rows nothing is copied and the grid is not refreshed.
        /// </summary>
        private void GridViewGenesCellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            List<QualDetectionGeneSettings> selectedGenes = GetSelectedGenes();
            if (selectedGenes.Count > 0)
            {
                // Only the internal control column is copied to all selected rows here; other
                // columns still refresh the grid.
                if (e.Column.Name == colInternalControl.Name)
                {
                    // The "none" mark is stored as null here too, matching
                    // ApplyNewIcToSelectedGenes.
                    string updatedInternControl = e.Value as string;
                    if (updatedInternControl == Resources.NoInternControlMark)
                        selectedGenes.ForEach(x => x.InternalControl = null);
                    else
                        selectedGenes.ForEach(x => x.InternalControl = e.Value as string);    
                }

                gridControlGenes.RefreshDataSource();
            }   
        }

        /// <summary>
        /// Refreshing the whole data source makes rows changed by the multi-row handler show their
        /// new values.
        /// </summary>
        private void RowDataUpdated(object sender, EventArgs e)
        {
            gridControlGenes.RefreshDataSource(); //do not forget to update gridData
        }

        /// <summary>
        /// Each creation subscribes the new item's EditValueChanged; items from earlier creations
        /// are no longer referenced by the field.
        /// </summary>
        private void ContextMenuCreating(object sender, ResultGridBase.ContextMenuCreationEventArgs e)
        {
            // A new bar item is built each time the menu is created, and barItemInternControl
            // always refers to the latest one.
            barItemInternControl = new BarEditItem();
            // The caption is a fixed string rather than a resource, so it is not localized with
            // the rest of the dialog.
            barItemInternControl.Caption = "Internal Control";
            barItemInternControl.EditValueChanged += InternControlEditItemOnEditValueChanged;
            barItemInternControl.AutoFillWidth = true;
            barItemInternControl.Width = 120;

            // A combo with a dropdown button, configured between BeginInit and EndInit.
            contexMenuRepItemIcChooser = new RepositoryItemComboBox();
            contexMenuRepItemIcChooser.BeginInit();
            contexMenuRepItemIcChooser.AutoHeight = false;
            contexMenuRepItemIcChooser.Buttons.AddRange(new[] { 
                new EditorButton(ButtonPredefines.Combo) });
            contexMenuRepItemIcChooser.Name = "repItemIcChooser";
            // The bar item shares the grid column's combo, so the items filled in by
            // AddRelatedInternalControlsToPopupEditor appear in both; contexMenuRepItemIcChooser
            // is filled but not attached.
            barItemInternControl.Edit = repItemCmbInternalControl; //use repItemCmbInternalControl in this case!
            contexMenuRepItemIcChooser.EndInit();

            // Inserted at index 0 so the internal control chooser heads the context menu.
            e.ContextMenuLinks.Insert(0, new LinkPersistInfo(barItemInternControl) { BeginGroup = true });
        }

        /// <summary>
        /// Passes the separate chooser combo; the shown menu item edits through
        /// repItemCmbInternalControl, whose items are refilled on selection change.
        /// </summary>
        private void ContextMenuShowing(object sender, ResultGridBase.ContextMenuShowingEventArgs e)
        {
            // The chooser items are rebuilt on every show because the assignable genes depend on
            // the current selection.
            AddRelatedInternalControlsToPopupEditor(contexMenuRepItemIcChooser);
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Disposes the components container, which owns the two binding sources; base disposal
        /// handles child controls.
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
        /// Designer-generated layout and wiring: the button clicks, the gene view's selection,
        /// cell-change, display-text and invalid-value events, EPF validation and both checkbox
        /// handlers are all subscribed here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme1 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme2 = new Telvimex.DMCore.CUI.CUIColorScheme();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsForm));
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme3 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme4 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme5 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme6 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme7 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme8 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme9 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme10 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme11 = new Telvimex.DMCore.CUI.CUIColorScheme();
            this.cuiStyleProvider = new Telvimex.DMCore.CUI.CUIStyleProvider();
            this.buttonPanel = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.btnApply = new DevExpress.XtraEditors.SimpleButton();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.contentPanel = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.tabControl = new DevExpress.XtraTab.XtraTabControl();
            this.tabPageGenes = new DevExpress.XtraTab.XtraTabPage();
            this.gridControlGenes = new Telvimex.LC120.Infrastructure.Common.Controls.Grids.AddRemoveContextMenuGridControl();
            this.qualDetectionGeneSettingsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.gridViewGenes = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colRemoved = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repItemCheckEditRemoved = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.colInternalControl = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repItemCmbInternalControl = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.colCqMax = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repItemSpinEditCqMax = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.colMinSlope = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repItemSpinEditSlopeMin = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.colEPFMin = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repItemSpinEditEPFMin = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.tabPageSamples = new DevExpress.XtraTab.XtraTabPage();
            this.gridControlSamples = new Telvimex.LC120.Infrastructure.Common.Controls.Grids.AddRemoveContextMenuGridControl();
            this.qualDetectionSampleSettingsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colSampleNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSampleName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSampleRemoved = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repItemCheckEditSampleRemoved = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.cuiButtonProvider1 = new Telvimex.DMCore.CUI.CUIButtonProvider();
            this.buttonPanel.SuspendLayout();
            this.contentPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabPageGenes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlGenes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.qualDetectionGeneSettingsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewGenes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemCheckEditRemoved)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemCmbInternalControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemSpinEditCqMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemSpinEditSlopeMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemSpinEditEPFMin)).BeginInit();
            this.tabPageSamples.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlSamples)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.qualDetectionSampleSettingsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemCheckEditSampleRemoved)).BeginInit();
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
            this.cuiStyleProvider.SetCUIColorScheme(this.btnApply, cuiColorScheme2);
            resources.ApplyResources(this.btnApply, "btnApply");
            this.btnApply.LookAndFeel.SkinName = "CUI 30";
            this.btnApply.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnApply.Name = "btnApply";
            this.btnApply.Click += new System.EventHandler(this.BtnApplyClick);
            // 
            // btnOk
            // 
            this.cuiButtonProvider1.SetButtonKind(this.btnOk, Telvimex.DMCore.CUI.ButtonKind.Dialog);
            this.cuiStyleProvider.SetCUIColorScheme(this.btnOk, cuiColorScheme3);
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.LookAndFeel.SkinName = "CUI 30";
            this.btnOk.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnOk.Name = "btnOk";
            this.btnOk.Click += new System.EventHandler(this.BtnOkClick);
            // 
            // btnCancel
            // 
            this.cuiButtonProvider1.SetButtonKind(this.btnCancel, Telvimex.DMCore.CUI.ButtonKind.Dialog);
            this.cuiStyleProvider.SetCUIColorScheme(this.btnCancel, cuiColorScheme4);
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.LookAndFeel.SkinName = "CUI 30";
            this.btnCancel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnCancel.Name = "btnCancel";
            // 
            // contentPanel
            // 
            resources.ApplyResources(this.contentPanel, "contentPanel");
            this.contentPanel.BackColor = System.Drawing.Color.FromArgb(212, 226, 239);
            this.contentPanel.BorderColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.contentPanel.Controls.Add(this.tabControl);
            this.cuiStyleProvider.SetCUIColorScheme(this.contentPanel, cuiColorScheme5);
            this.contentPanel.HeaderColor = System.Drawing.Color.FromArgb(228, 238, 245);
            this.contentPanel.HeaderPanelHeight = 0;
            this.contentPanel.Name = "contentPanel";
            // 
            // tabControl
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.tabControl, cuiColorScheme6);
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedTabPage = this.tabPageGenes;
            this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabPageGenes,
            this.tabPageSamples});
            // 
            // tabPageGenes
            // 
            this.tabPageGenes.Controls.Add(this.gridControlGenes);
            this.cuiStyleProvider.SetCUIColorScheme(this.tabPageGenes, cuiColorScheme7);
            this.tabPageGenes.Name = "tabPageGenes";
            resources.ApplyResources(this.tabPageGenes, "tabPageGenes");
            // 
            // gridControlGenes
            // 
            cuiColorScheme8.Config = "Control.SelectionColor";
            this.cuiStyleProvider.SetCUIColorScheme(this.gridControlGenes, cuiColorScheme8);
            this.gridControlGenes.DataSource = this.qualDetectionGeneSettingsBindingSource;
            resources.ApplyResources(this.gridControlGenes, "gridControlGenes");
            this.gridControlGenes.MainView = this.gridViewGenes;
            this.gridControlGenes.Name = "gridControlGenes";
            this.gridControlGenes.RemoveColumn = null;
            this.gridControlGenes.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repItemCheckEditRemoved,
            this.repItemSpinEditCqMax,
            this.repItemSpinEditSlopeMin,
            this.repItemSpinEditEPFMin,
            this.repItemCmbInternalControl});
            this.gridControlGenes.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewGenes});
            // 
            // qualDetectionGeneSettingsBindingSource
            // 
            this.qualDetectionGeneSettingsBindingSource.DataSource = typeof(Telvimex.LC120.Analysis.QualDetection.DataModel.QualDetectionGeneSettings);
            // 
            // gridViewGenes
            // 
            this.gridViewGenes.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gridViewGenes.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colNumber,
            this.colName,
            this.colRemoved,
            this.colInternalControl,
            this.colCqMax,
            this.colMinSlope,
            this.colEPFMin});
            this.gridViewGenes.GridControl = this.gridControlGenes;
            this.gridViewGenes.Name = "gridViewGenes";
            this.gridViewGenes.OptionsCustomization.AllowColumnMoving = false;
            this.gridViewGenes.OptionsCustomization.AllowFilter = false;
            this.gridViewGenes.OptionsCustomization.AllowGroup = false;
            this.gridViewGenes.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridViewGenes.OptionsCustomization.AllowSort = false;
            this.gridViewGenes.OptionsFilter.AllowColumnMRUFilterList = false;
            this.gridViewGenes.OptionsFilter.AllowFilterEditor = false;
            this.gridViewGenes.OptionsFilter.AllowMRUFilterList = false;
            this.gridViewGenes.OptionsSelection.MultiSelect = true;
            this.gridViewGenes.OptionsView.ShowGroupPanel = false;
            this.gridViewGenes.OptionsView.ShowIndicator = false;
            this.gridViewGenes.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.GridViewGenesSelectionChanged);
            this.gridViewGenes.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.GridViewGenesCellValueChanged);
            this.gridViewGenes.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.GridViewCustomColumnDisplayText);
            this.gridViewGenes.InvalidValueException += new DevExpress.XtraEditors.Controls.InvalidValueExceptionEventHandler(this.GridViewGenesInvalidValueException);
            // 
            // colNumber
            // 
            this.colNumber.AppearanceCell.Options.UseTextOptions = true;
            this.colNumber.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.colNumber, "colNumber");
            this.colNumber.FieldName = "colNumber";
            this.colNumber.Name = "colNumber";
            this.colNumber.OptionsColumn.AllowEdit = false;
            this.colNumber.OptionsColumn.AllowFocus = false;
            this.colNumber.OptionsColumn.ReadOnly = true;
            this.colNumber.UnboundType = DevExpress.Data.UnboundColumnType.Integer;
            // 
            // colName
            // 
            resources.ApplyResources(this.colName, "colName");
            this.colName.FieldName = "GeneName";
            this.colName.Name = "colName";
            this.colName.OptionsColumn.AllowEdit = false;
            this.colName.OptionsColumn.AllowFocus = false;
            this.colName.OptionsColumn.ReadOnly = true;
            // 
            // colRemoved
            // 
            this.colRemoved.AppearanceHeader.Options.UseTextOptions = true;
            this.colRemoved.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.colRemoved, "colRemoved");
            this.colRemoved.ColumnEdit = this.repItemCheckEditRemoved;
            this.colRemoved.FieldName = "Removed";
            this.colRemoved.Name = "colRemoved";
            // 
            // repItemCheckEditRemoved
            // 
            resources.ApplyResources(this.repItemCheckEditRemoved, "repItemCheckEditRemoved");
            this.repItemCheckEditRemoved.Name = "repItemCheckEditRemoved";
            this.repItemCheckEditRemoved.EditValueChanged += new System.EventHandler(this.RepItemEditValueChanged);
            // 
            // colInternalControl
            // 
            resources.ApplyResources(this.colInternalControl, "colInternalControl");
            this.colInternalControl.ColumnEdit = this.repItemCmbInternalControl;
            this.colInternalControl.FieldName = "InternalControl";
            this.colInternalControl.Name = "colInternalControl";
            // 
            // repItemCmbInternalControl
            // 
            resources.ApplyResources(this.repItemCmbInternalControl, "repItemCmbInternalControl");
            this.repItemCmbInternalControl.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repItemCmbInternalControl.Buttons"))))});
            this.repItemCmbInternalControl.Items.AddRange(new object[] {
            resources.GetString("repItemCmbInternalControl.Items"),
            resources.GetString("repItemCmbInternalControl.Items1"),
            resources.GetString("repItemCmbInternalControl.Items2")});
            this.repItemCmbInternalControl.Name = "repItemCmbInternalControl";
            this.repItemCmbInternalControl.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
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
            this.repItemSpinEditEPFMin.Name = "repItemSpinEditEPFMin";
            this.repItemSpinEditEPFMin.Validating += new System.ComponentModel.CancelEventHandler(this.RepItemSpinEditEpfMinValidating);
            // 
            // tabPageSamples
            // 
            this.tabPageSamples.Controls.Add(this.gridControlSamples);
            this.cuiStyleProvider.SetCUIColorScheme(this.tabPageSamples, cuiColorScheme9);
            this.tabPageSamples.Name = "tabPageSamples";
            resources.ApplyResources(this.tabPageSamples, "tabPageSamples");
            // 
            // gridControlSamples
            // 
            cuiColorScheme10.Config = "Control.SelectionColor";
            this.cuiStyleProvider.SetCUIColorScheme(this.gridControlSamples, cuiColorScheme10);
            this.gridControlSamples.DataSource = this.qualDetectionSampleSettingsBindingSource;
            resources.ApplyResources(this.gridControlSamples, "gridControlSamples");
            this.gridControlSamples.MainView = this.gridView1;
            this.gridControlSamples.Name = "gridControlSamples";
            this.gridControlSamples.RemoveColumn = null;
            this.gridControlSamples.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repItemCheckEditSampleRemoved});
            this.gridControlSamples.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // qualDetectionSampleSettingsBindingSource
            // 
            this.qualDetectionSampleSettingsBindingSource.DataSource = typeof(Telvimex.LC120.Analysis.QualDetection.DataModel.QualDetectionSampleSettings);
            // 
            // gridView1
            // 
            this.gridView1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colSampleNumber,
            this.colSampleName,
            this.colSampleRemoved});
            this.gridView1.GridControl = this.gridControlSamples;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsCustomization.AllowColumnMoving = false;
            this.gridView1.OptionsCustomization.AllowFilter = false;
            this.gridView1.OptionsCustomization.AllowGroup = false;
            this.gridView1.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridView1.OptionsCustomization.AllowSort = false;
            this.gridView1.OptionsFilter.AllowColumnMRUFilterList = false;
            this.gridView1.OptionsFilter.AllowFilterEditor = false;
            this.gridView1.OptionsFilter.AllowMRUFilterList = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.OptionsView.ShowIndicator = false;
            this.gridView1.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.GridViewCustomColumnDisplayText);
            // 
            // colSampleNumber
            // 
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
            // SettingsForm
            // 
            this.Appearance.BackColor = System.Drawing.Color.FromArgb(212, 226, 239);
            this.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.contentPanel);
            this.Controls.Add(this.buttonPanel);
            this.cuiStyleProvider.SetCUIColorScheme(this, cuiColorScheme11);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.buttonPanel.ResumeLayout(false);
            this.contentPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabPageGenes.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlGenes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.qualDetectionGeneSettingsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewGenes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemCheckEditRemoved)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemCmbInternalControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemSpinEditCqMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemSpinEditSlopeMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemSpinEditEPFMin)).EndInit();
            this.tabPageSamples.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlSamples)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.qualDetectionSampleSettingsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemCheckEditSampleRemoved)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

    }
}
