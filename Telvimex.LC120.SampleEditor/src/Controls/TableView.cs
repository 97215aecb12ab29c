/*
 * Shows samples as a grid of sample rows, built by SampleRowAdapter.CreateSampleRows from each
 * sample and the dyes of the detection format, and lets the user edit names, conditions, genes,
 * types, concentrations, colours and notes. SetDataSource and SetDetectionFormat rebuild the
 * shared sampleRows binding list behind the grid, and the editing, drawing and filtering handlers
 * all index into that list. The cell-value handler copies an edit made in one cell to the other
 * selected rows and reports it through the change events. EditingSample is raised before editor
 * values are validated and before file imports merge data. A context menu built on first use, plus
 * keyboard shortcuts, drives recolouring, clipboard copy, and import and export of sample lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Design;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraPrinting;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;

using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Common.Controls;
using Telvimex.LC120.Infrastructure.Common.Utils;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.SampleEditor.Model;
using Telvimex.LC120.SampleEditor.Properties;
using Telvimex.LC120.SampleEditor.Resources;
using Telvimex.LC120.SampleEditor.Services;
using Telvimex.LC120.SampleEditor.Utilities;

using log4net;

namespace Telvimex.LC120.SampleEditor.Controls
{
    /// <summary>
    /// Control display sample and sample type informations in table view
    /// </summary>
    [SmartPart]
    public partial class TableView : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Prompt that the name, condition, gene and concentration combo editors show when a cell
        /// value is empty.
        /// </summary>
        private const string NoneValueHintText = "<None>";
        /// <summary>
        /// Name given to the dye column. The custom sort handler compares the sorted column's name
        /// with it to choose the dye comparer instead of the position comparison.
        /// </summary>
        private const string ColumnDyeNameName = "colDye";
        /// <summary>
        /// The only sample type whose concentration can be edited. For other types the
        /// concentration editor is disabled on click, its opening is cancelled, and multi-row
        /// concentration edits skip those rows.
        /// </summary>
        private const int StandardSampleType = 1;
        /// <summary>
        /// The custom row filter hides every row whose Type equals this value, so such rows never
        /// appear in the grid, selections or exports.
        /// </summary>
        private const int NegativeSampleType = 5;
        /// <summary>
        /// Created in CreatePopupMenu on the first grid menu request. It hosts the context menu and
        /// its items.
        /// </summary>
        private BarManager barManager;

        /// <summary>
        /// Colour picker in the context menu. The menu code sets its value from the selected rows
        /// when the menu opens. When the user changes it, the selected rows are recoloured.
        /// </summary>
        private BarEditItem colorEditItem;

        /// <summary>
        /// Name of the channel supported by RealTime Ready sample lists.
        /// </summary>
        private readonly string realTimeReadySampleListSuppertedChannel = "FAM";

        /// <summary>
        /// Supplies the default colour for each sample number when the context menu resets colours.
        /// When it is null, a reset leaves the rows' colours unchanged.
        /// </summary>
        [ServiceDependency]
        public IColorResolvers ColorResolver { get; set; }

        /// <summary>
        /// Editor for the ColorCode column. Each value change is posted to the grid at once through
        /// ColumnEditorValueChanged.
        /// </summary>
        private RepositoryItemCustomTextColorEdit colorEditor;

        /// <summary>
        /// Combo editor for the concentration column. Its items come from
        /// SetSampleConcentrationsList, and the row-click handler enables it per row according to
        /// sample type.
        /// </summary>
        private RepositoryItemComboBox concentrationEditor;

        /// <summary>
        /// Dyes from SetDetectionFormat. While this is null, the sample-based SetDataSource creates
        /// no rows, because rows are built per sample from these dyes.
        /// </summary>
        private IEnumerable<IDye> detectionFormat;

        /// <summary>
        /// Comparer for the dye column's custom sort. It may be null; the sort handler then does
        /// not set a comparison result for dye names.
        /// </summary>
        private PredefinedStringComparer dyeComparer;

        /// <summary>
        /// A single gene combo editor shared by all rows. Its items are refilled before each edit
        /// from geneNamesAtDyes for the edited row's dye.
        /// </summary>
        private RepositoryItemComboBox geneEditor;

        /// <summary>
        /// Allowed gene names keyed by dye BusinessKey. SetGenesList fills it and
        /// SetDetectionFormat empties it, so gene lists must be set again after each detection
        /// format change.
        /// </summary>
        private Dictionary<int, IEnumerable<string>> geneNamesAtDyes;
        /// <summary>
        /// Columns of samples table view
        /// </summary>
        public GridColumnCollection Columns
        {
            get
            {
                // Returns the view's live collection, so a caller that changes column visibility
                // also changes what GetHeadersInfo reports.
                return samplesTableView.Columns;
            }
        }

        /// <summary>
        /// Gene name written when a gene cell is cleared to blank, or when an imported RealTime
        /// Ready row has no target name.
        /// </summary>
        public string DefaultGeneName { get; set; }

        /// <summary>
        /// Samples last passed to the sample-based SetDataSource. The row-based overload sets it to
        /// null, which makes SetDetectionFormat rebind the existing rows instead of rebuilding them
        /// from samples.
        /// </summary>
        private IEnumerable<ISample> items;

        /// <summary>
        /// samples
        /// </summary>
        public IEnumerable<ISample> Items
        {
            get
            {
                return this.items;
            }
        }

        /// <summary>
        /// Shared logger for export, import and clipboard failures.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(TableView));

        /// <summary>
        /// Stays null until the first grid menu request, when SamplesTableView_ShowGridMenu builds
        /// it.
        /// </summary>
        private PopupMenu popupMenu;

        /// <summary>
        /// Set to false while SamplesTableView_ShownEditor re-selects remembered rows, so the
        /// view's per-row selection changes are not forwarded. One SelectionChanged event is raised
        /// once the rows are restored.
        /// </summary>
        private bool raiseSelectionChangedEvent = true;

        /// <summary>
        /// Colour repository item behind colorEditItem. It is registered with barManager, not with
        /// the grid.
        /// </summary>
        private RepositoryItemCustomTextColorEdit repositoryItemColorEdit;

        /// <summary>
        /// Set to false while the menu code copies the current rows' colour into colorEditItem, so
        /// that ColorEditItem_EditValueChanged does not treat that assignment as a user recolour.
        /// </summary>
        private bool setRowColor = true;

        /// <summary>
        /// Combo editor for the Condition column. Its items come from SetSampleConditionsList.
        /// </summary>
        private RepositoryItemComboBox sampleConditionEditor;
        
        /// <summary>
        /// Combo editor for the sample name column. Its items come from SetSampleNamesList.
        /// </summary>
        private RepositoryItemComboBox sampleNameEditor;

        /// <summary>
        /// Rows bound to the grid. Handlers turn view row handles into list indices with
        /// GetDataSourceRowIndex before indexing this list, because sorting and filtering change
        /// the visible order.
        /// </summary>
        private BindingList<ISampleRow> sampleRows;

        /// <summary>
        /// Lookup editor for the Type column. OnLoad binds it to SampleTypes, shows Name and stores
        /// BusinessKey, so cell values in that column are type keys.
        /// </summary>
        private RepositoryItemLookUpEdit sampleTypeEditor;

        /// <summary>
        /// Supported sample types from SetSampleTypes; the Type lookup editor uses them as its data
        /// source.
        /// </summary>
        private IEnumerable<ISampleType> sampleTypes;

        /// <summary>
        /// Automatically (de)selected rows
        /// </summary>
        private int[] selection;

        /// <summary>
        /// Service which provides information about the installed resources of LC Software.
        /// </summary>
        [ServiceDependency]
        public IShellExtensionService ShellExtensionService { get; set; }

        /// <summary>
        /// Service which provides information about the shell.
        /// </summary>
        [ServiceDependency]
        public IShellInformationProviderService ShellInformationProviderService { get; set; }

        /// <summary>
        /// Sample types
        /// </summary>
        public IEnumerable<ISampleType> SampleTypes
        {
            get
            {
                return this.sampleTypes;
            }
        }

        /// <summary>
        /// Service which provides system informations.
        /// </summary>
        [ServiceDependency]
        public IWindowsProviderService WindowsProviderService { get; set; }

        /// <summary>
        /// Concentration was changed
        /// </summary>
        public event EventHandler<SamplePropertyValuesListChangedEventArgs<double>> ConcentrationChanged;

        /// <summary>
        /// Gene was changed
        /// </summary>
        public event EventHandler<GeneEditedEventArgs> GeneChanged;

        /// <summary>
        /// Sample condition was changed
        /// </summary>
        public event EventHandler<SamplePropertyValuesListChangedEventArgs<String>> SampleConditionChanged;

        /// <summary>
        /// Sample import event was triggered. 
        /// </summary>
        public event EventHandler<SampleListImportClickedEventArgs> SampleListImportClicked;

        /// <summary>
        /// Sample name was changed
        /// </summary>
        public event EventHandler<SamplePropertyValuesListChangedEventArgs<String>> SampleNameChanged;

        /// <summary>
        /// Sample type was changed
        /// </summary>
        public event EventHandler<EventArgs> SampleTypeChanged;

        /// <summary>
        /// Event if selection of the sample table was changed
        /// </summary>
        public event EventHandler<TableSelectionChangedEventArgs> SelectionChanged;

        /// <summary>
        /// Event which is triggered when sample collection is about to change.
        /// </summary>
        public event EventHandler<SamplesEditEventArgs> EditingSample;

        /// <summary>
        /// Contructor
        /// </summary>
        public TableView()
        {
            // Must run first: it creates the grid control, the view, the notes editor and the
            // printing link that every later step uses.
            InitializeComponent();

            // Columns must exist before the editors are attached by field name and before the sort
            // info below looks up Position and Dye.Name.
            InitializeColumns();

            this.geneNamesAtDyes = new Dictionary<int, IEnumerable<string>>();

            // The list is created and subscribed before the first SetDataSource call, which clears
            // it and binds the grid to it.
            this.sampleRows = new BindingList<ISampleRow>();

            this.sampleRows.ListChanged += this.SampleRowsChanged;

            // Binds an empty sample list. Because detectionFormat is still null at this point, no
            // rows are built and the grid starts bound to the empty sampleRows list.
            SetDataSource(new BindingList<ISample>(), null);

            this.InitilizeColumnEditors();

            // Needed by the Position, Dye and Replicate columns, whose SortMode is Custom, so
            // their ordering comes from SamplesTableView_CustomColumnSort.
            this.samplesTableView.CustomColumnSort += SamplesTableView_CustomColumnSort;

            // Default ordering is by position and then, within one position, by dye name. Both
            // comparisons go through the custom sort handler.
            this.samplesTableView.SortInfo.AddRange(new GridColumnSortInfo[]
                { new GridColumnSortInfo(this.samplesTableView.Columns["Position"], ColumnSortOrder.Ascending), 
                  new GridColumnSortInfo(this.samplesTableView.Columns["Dye.Name"], ColumnSortOrder.Ascending) } );

            // Extra clean-up that detaches the list handler and disposes the view and grid when
            // the control is disposed.
            this.Disposed += this.TableView_Disposed;

            // The grid menu handler is attached here, in the constructor, while the editing and
            // drawing handlers are attached in OnLoad.
            this.samplesTableView.ShowGridMenu += this.SamplesTableView_ShowGridMenu;

            // Row filter that hides the negative sample type.
            this.samplesTableView.CustomRowFilter += this.ViewCustomRowFilter;
        }
        
        /// <summary>
        /// Add columns to table view
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "Can not dispose object.")]
        private void InitializeColumns()
        {
            // Add color column
            GridColumn colTypeColor = new GridColumn();
            // FieldName values are property paths on the row objects. Editors are attached by
            // these names, while CellValueChanged switches on the Name values.
            colTypeColor.FieldName = "ColorCode";
            colTypeColor.Name = "colTypeColor";
            // Tag values are the header identifiers that GetHeadersInfo returns for visible
            // columns.
            colTypeColor.Tag = "Color";
            colTypeColor.Caption = "Color";
            colTypeColor.Visible = true;
            colTypeColor.VisibleIndex = 0;

            this.samplesTableView.Columns.Add(colTypeColor);

            // Add position column
            GridColumn colPosition = new GridColumn();
            // Position is read-only and cannot be focused. It is sorted by the position comparison
            // in the custom sort handler.
            colPosition.FieldName = "Position";
            colPosition.Name = "colPosition";
            colPosition.Tag = "Position";
            colPosition.Caption = "Position";
            colPosition.OptionsColumn.AllowEdit = false;
            colPosition.OptionsColumn.AllowFocus = false;
            colPosition.OptionsColumn.ReadOnly = true;
            // Custom mode routes Position sorting through SamplesTableView_CustomColumnSort, which
            // compares position strings through ComparingUtils.
            colPosition.SortMode = ColumnSortMode.Custom;
            colPosition.Visible = true;
            colPosition.VisibleIndex = 1;

            this.samplesTableView.Columns.Add(colPosition);

            // Sample name
            GridColumn colSampleName = new GridColumn();
            colSampleName.FieldName = "Name";
            colSampleName.Name = "colSampleName";
            colSampleName.Tag = "SampleName";
            colSampleName.Tag = "SampleName";
            colSampleName.Caption = "Sample Name";
            colSampleName.Visible = true;
            colSampleName.VisibleIndex = 2;
            
            this.samplesTableView.Columns.Add(colSampleName);

            // Gene name
            GridColumn colGene = new GridColumn();
            // The gene column's combo items are not fixed. CustomRowCellEditForEditing rebuilds
            // them for each row's dye.
            colGene.FieldName = "GeneName";
            colGene.Name = "colGene";
            colGene.Tag = "Gene";
            colGene.Caption = "Gene Name";
            colGene.Visible = true;
            colGene.VisibleIndex = 3;

            this.samplesTableView.Columns.Add(colGene);

            // Condition
            GridColumn colCondition = new GridColumn();
            colCondition.FieldName = "Condition";
            colCondition.Name = "colCondition";
            colCondition.Tag = "Condition";
            colCondition.Tag = "Condition";
            colCondition.Caption = "Condition Name";
            colCondition.Visible = true;
            colCondition.VisibleIndex = 4;

            this.samplesTableView.Columns.Add(colCondition);

            // Type
            GridColumn colType = new GridColumn();
            // The Type field holds the sample type key chosen through the lookup editor, and
            // CellValueChanged casts this value to int.
            colType.FieldName = "Type";
            colType.Name = "colSampleType";
            colType.Tag = "SampleType";
            colType.Caption = "Sample Type";
            colType.Visible = true;
            colType.VisibleIndex = 5;

            this.samplesTableView.Columns.Add(colType);

            // Concentration
            GridColumn colGeneConcentration = new GridColumn();
            colGeneConcentration.AppearanceCell.Options.UseTextOptions = true;
            // Scientific notation with three decimals. For example, 12500 is shown as 1.250E+4 and
            // 0.00042 as 4.200E-4.
            colGeneConcentration.DisplayFormat.FormatString = "0.000E+0";
            colGeneConcentration.DisplayFormat.FormatType = FormatType.Numeric;
            colGeneConcentration.FieldName = "GeneConcentration";
            colGeneConcentration.Name = "colConcentration";
            colGeneConcentration.Tag = "Concentration";
            colGeneConcentration.Caption = "Concentration";
            colGeneConcentration.Visible = true;
            colGeneConcentration.VisibleIndex = 6;

            this.samplesTableView.Columns.Add(colGeneConcentration);

            // Dye
            GridColumn colDye = new GridColumn();
            // Nested path to the dye's name. The constructor's default sort uses it as the second
            // key after Position.
            colDye.FieldName = "Dye.Name";
            // This name must equal ColumnDyeNameName so that the sort handler chooses dyeComparer
            // for this column.
            colDye.Name = ColumnDyeNameName;
            colDye.OptionsColumn.AllowEdit = false;
            colDye.OptionsColumn.AllowFocus = false;
            colDye.OptionsColumn.ReadOnly = true;
            colDye.Tag = "Dye";
            colDye.Caption = "Dye";
            colDye.SortMode = ColumnSortMode.Custom;
            colDye.Visible = true;
            colDye.VisibleIndex = 7;

            this.samplesTableView.Columns.Add(colDye);

            // Replicate
            GridColumn colReplicate = new GridColumn();
            // Custom mode here sends replicate names through the position comparison branch of the
            // sort handler, since only the dye column has its own branch.
            colReplicate.FieldName = "ReplicateName";
            colReplicate.Name = "colReplicate";
            colReplicate.OptionsColumn.AllowEdit = false;
            colReplicate.OptionsColumn.AllowFocus = false;
            colReplicate.OptionsColumn.ReadOnly = true;
            colReplicate.Tag = "Replicate";
            colReplicate.Caption = "Replicate Group";
            colReplicate.SortMode = ColumnSortMode.Custom;
            colReplicate.Visible = true;
            colReplicate.VisibleIndex = 8;

            this.samplesTableView.Columns.Add(colReplicate);

            // Note
            GridColumn colNotes = new GridColumn();
            // Notes use the designer's memo editor, which shows one line with an ellipsis and
            // accepts up to 1000 characters.
            colNotes.FieldName = "Note";
            colNotes.Name = "colNotes";
            colNotes.Tag = "Notes";
            colNotes.Caption = "Notes";
            colNotes.Visible = true;
            colNotes.VisibleIndex = 9;

            this.samplesTableView.Columns.Add(colNotes);

            GridColumn colPreparationNote = new GridColumn();
            colPreparationNote.FieldName = "PreparationNote";
            colPreparationNote.Name = "colPrepNotes";
            colPreparationNote.Tag = "PrepNotes";
            colPreparationNote.Caption = "Sample Prep Notes";
            colPreparationNote.Visible = true;
            colPreparationNote.VisibleIndex = 10;

            this.samplesTableView.Columns.Add(colPreparationNote);

            // Number
            GridColumn colSampleNumberColumn = new GridColumn();
            colSampleNumberColumn.AppearanceCell.Options.UseTextOptions = true;
            colSampleNumberColumn.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Near;
            // Number is also the key that UpdateColorOfSelectedRows passes to ColorResolver when
            // resetting a row to its default colour.
            colSampleNumberColumn.FieldName = "Number";
            colSampleNumberColumn.Name = "colNumber";
            colSampleNumberColumn.Tag = "Number";
            colSampleNumberColumn.Caption = "Number";
            colSampleNumberColumn.OptionsColumn.AllowEdit = false;
            colSampleNumberColumn.OptionsColumn.AllowFocus = false;
            colSampleNumberColumn.OptionsColumn.ReadOnly = true;
            colSampleNumberColumn.Visible = true;
            colSampleNumberColumn.VisibleIndex = 11;

            this.samplesTableView.Columns.Add(colSampleNumberColumn);
        }

        /// <summary>
        /// Initializes the column editors.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "Object is passed to gridview can not be disposed.")]
        private void InitilizeColumnEditors()
        {
            // Each editor is added to the grid's repository before being assigned to a column, so
            // the grid control owns it.
            this.sampleTypeEditor = new RepositoryItemLookUpEdit();

            this.samplesTableControl.RepositoryItems.Add(this.sampleTypeEditor);

            this.sampleTypeEditor.ShowDropDown = ShowDropDown.DoubleClick;

            // Columns are looked up by FieldName, so a renamed field in InitializeColumns must
            // also be renamed here.
            this.samplesTableView.Columns["Type"].ColumnEdit = this.sampleTypeEditor;

            // Posting on every value change commits a lookup choice to the row immediately. That
            // raises CellValueChanged, which copies the new type to the other selected rows.
            this.sampleTypeEditor.EditValueChanged += ColumnEditorValueChanged;

            this.sampleNameEditor = new RepositoryItemComboBox();

            this.samplesTableControl.RepositoryItems.Add(this.sampleNameEditor);

            // The name editor opens on a single click, while the condition, gene and concentration
            // editors need a double click.
            this.sampleNameEditor.ShowDropDown = ShowDropDown.SingleClick;

            sampleNameEditor.NullValuePromptShowForEmptyValue = true;

            sampleNameEditor.NullValuePrompt = NoneValueHintText;

            // Limits typed sample names to 100 characters. The condition and gene editors use the
            // same limit.
            sampleNameEditor.MaxLength = 100;

            this.samplesTableView.Columns["Name"].ColumnEdit = this.sampleNameEditor;

            this.sampleConditionEditor = new RepositoryItemComboBox();

            this.samplesTableControl.RepositoryItems.Add(this.sampleConditionEditor);

            this.sampleConditionEditor.ShowDropDown = ShowDropDown.DoubleClick;

            this.sampleConditionEditor.MaxLength = 100;

            this.sampleConditionEditor.NullValuePromptShowForEmptyValue = true;

            this.sampleConditionEditor.NullValuePrompt = NoneValueHintText;

            this.samplesTableView.Columns["Condition"].ColumnEdit = this.sampleConditionEditor;

            this.geneEditor = new RepositoryItemComboBox();

            // Tag that identifies the gene editor among the repository items.
            this.geneEditor.Tag = "geneEditor";
            this.samplesTableControl.RepositoryItems.Add(this.geneEditor);

            this.geneEditor.MaxLength = 100;

            this.geneEditor.ShowDropDown = ShowDropDown.DoubleClick;

            this.geneEditor.NullValuePromptShowForEmptyValue = true;

            this.geneEditor.NullValuePrompt = NoneValueHintText;

            this.samplesTableView.Columns["GeneName"].ColumnEdit = this.geneEditor;

            this.concentrationEditor = new RepositoryItemComboBox();

            this.samplesTableControl.RepositoryItems.Add(this.concentrationEditor);

            this.concentrationEditor.ShowDropDown = ShowDropDown.DoubleClick;

            this.concentrationEditor.NullValuePromptShowForEmptyValue = true;

            this.concentrationEditor.NullValuePrompt = NoneValueHintText;

            // Concentration values are typed or picked as text. The column's display format and
            // CellValueChanged then treat the value as a double.
            this.samplesTableView.Columns["GeneConcentration"].ColumnEdit = this.concentrationEditor;

            this.colorEditor = new RepositoryItemCustomTextColorEdit();

            // Hides the web and system colour tabs and the colour text, so only the colour swatch
            // is shown.
            this.colorEditor.ShowWebColors = false;

            this.colorEditor.ShowSystemColors = false;

            this.colorEditor.ShowText = false;

            this.samplesTableControl.RepositoryItems.Add(colorEditor);

            this.samplesTableView.Columns["ColorCode"].ColumnEdit = this.colorEditor;

            // The colour choice is committed immediately, so the colour case in CellValueChanged
            // can copy it to the other selected rows.
            this.colorEditor.EditValueChanged += this.ColumnEditorValueChanged;

            // One designer-made memo editor serves both note columns, so a change to its settings
            // affects both.
            this.samplesTableView.Columns["Note"].ColumnEdit = this.notesEditor;

            this.samplesTableView.Columns["PreparationNote"].ColumnEdit = this.notesEditor;
        }

        /// <summary>
        /// Refreshes the control and its data source.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            // base.Refresh only repaints. RefreshDataSource also re-reads the bound rows, so
            // changes made to row objects outside the grid become visible.
            this.samplesTableControl.RefreshDataSource();
        }

        /// <summary>
        /// Called when control is loaded for the first time.
        /// </summary>
        /// <param name="e">Event args.</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            
            // Editing, drawing and key handlers are attached on load. Changes made to the grid
            // before then do not reach them.
            this.samplesTableView.CellValueChanged += SamplesTableViewCellValueChanged;

            this.samplesTableView.ValidatingEditor += SamplesTableViewValidatingEditor;

            this.samplesTableView.CustomRowCellEditForEditing += this.SamplesTableView_CustomRowCellEditForEditing;

            this.samplesTableView.SelectionChanged += this.SamplesTableView_SelectionChanged;

            this.samplesTableView.RowCellClick += this.SamplesTableView_RowCellClick;

            this.samplesTableView.ShowingEditor += this.SamplesTableView_ShowingEditor;

            this.samplesTableView.ShownEditor += this.SamplesTableView_ShownEditor;

            this.samplesTableView.MouseDown += this.SamplesTableView_MouseDown;

            this.samplesTableView.CustomDrawCell += CustomDrawCell;

            this.samplesTableView.CustomDrawRowIndicator += this.SamplesTableViewOnCustomDrawRowIndicator;

            this.samplesTableView.KeyDown += this.SamplesTableViewKeyDown;

            // SampleTypes is null unless SetSampleTypes was called before load. In that case the
            // lookup stays empty until SetSampleTypes binds it.
            this.sampleTypeEditor.DataSource = SampleTypes;
            
            this.sampleTypeEditor.DisplayMember = "Name";

            this.sampleTypeEditor.ValueMember = "BusinessKey";

            this.sampleTypeEditor.ShowHeader = true;

            // Builds the drop-down's columns from the properties of the bound sample type objects.
            this.sampleTypeEditor.PopulateColumns();

            // Guarded because, without a data source, PopulateColumns creates no columns and the
            // lookups below would find none.
            if (this.sampleTypeEditor.DataSource != null)
            {
                // Hides the value, key and colour properties, so the drop-down does not show them.
                this.sampleTypeEditor.Columns["Value"].Visible = false;
                this.sampleTypeEditor.Columns["BusinessKey"].Visible = false;
                this.sampleTypeEditor.Columns["TypeColor"].Visible = false;
            }
        }

        /// <summary>
        /// Notifies a event if a cell editor is about to validate its value.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Arguments of the event.</param>
        private void SamplesTableViewValidatingEditor(object sender, BaseContainerValidateEditorEventArgs e)
        {
            // Runs before the editor's value is committed, and covers every selected row, because
            // CellValueChanged may copy the value to all of them.
            int[] selectedRowsIndices = this.samplesTableView.GetSelectedRows();
            List<ISample> affectedSamples = new List<ISample>();

            foreach (int selectedRowsIndex in selectedRowsIndices)
            {
                // Each sample can own several rows, one per dye, so rows are mapped back to their
                // parent sample.
                ISample selectedSample = sampleRows[this.samplesTableView.GetDataSourceRowIndex(selectedRowsIndex)].ParentSample;

                // Removes duplicates. For example, if the FAM and HEX rows of one sample are both
                // selected, the sample is listed once.
                if (!affectedSamples.Contains(selectedSample))
                {
                    affectedSamples.Add(selectedSample);
                }
            }

            // Tells subscribers which samples are about to change before the grid stores the new
            // value.
            this.RaiseEditingSampleEvent(affectedSamples);
        }

        /// <summary>
        /// Exports sample list to selected file, using selected options.
        /// </summary>
        /// <param name="filePath">Absolute path to file where sample list shuld be written.</param>
        /// <param name="options">Export options.</param>
        public void ExportSampleList(string filePath, CsvExportOptions options)
        {
            // An empty or null path is rejected before any document is built.
            if (String.IsNullOrEmpty(filePath))
            {
                throw new ArgumentException("File path can not be null, nor empty.", "filePath");
            }

            // Do not wrap the following call into using block. It leads to improper behavior of XtraGrid: after this operation double left
            // click on the row only selects the row, and not activates the editor.
            this.gridControlPrintableComponentLink.CreateDocument();

            try
            {
                // Writes the document just built from the grid, so the file reflects the grid's
                // current sorting and filtering.
                this.printingSystem.ExportToCsv(filePath, options);
            }
            catch (Exception ex)
            {
                // Failures are logged and shown to the user but not rethrown, so callers cannot
                // tell from the return whether the export succeeded.
                log.Error(String.Format(CultureInfo.CurrentCulture, "Error while exporting sample list to file \"{0}\".", filePath), ex);

                // UI Feedback
                if (this.WindowsProviderService != null)
                {
                    this.WindowsProviderService.ShowDetailedErrorMessage(ex.Message, Settings.Default.ExportErrorCaption);
                }
                else
                {
                    log.Warn("Windows provider service not available.");
                }
            }
        }

        public string CopySampleList(CsvExportOptions options)
        {
            // Makes the document built next contain only the selected rows. The flag is set back
            // to false after the export to the stream.
            this.samplesTableView.OptionsPrint.PrintSelectedRowsOnly = true;

            // Do not wrap the following call into using block. It leads to improper behavior of XtraGrid: after this operation double left
            // click on the row only selects the row, and not activates the editor.
            this.gridControlPrintableComponentLink.CreateDocument();

            string outputString = string.Empty;
            try
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    this.printingSystem.ExportToCsv(stream, options);
                    this.samplesTableView.OptionsPrint.PrintSelectedRowsOnly = false;

                    // Rewinds the stream, because the export leaves the position at the end and
                    // ReadToEnd would return nothing.
                    stream.Seek(0, SeekOrigin.Begin);

                    using (StreamReader reader = new StreamReader(stream))
                    {
                        // StreamReader defaults to UTF-8 with byte-order-mark detection, which
                        // matches the UTF-8 encoding that CopyToClipboard requests.
                        outputString = reader.ReadToEnd();
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(string.Format(CultureInfo.CurrentCulture, "Error while copying sample list."), ex);

                // UI Feedback
                if (this.WindowsProviderService != null)
                {
                    this.WindowsProviderService.ShowDetailedErrorMessage(ex.Message, Settings.Default.ExportErrorCaption);
                }
                else
                {
                    log.Warn("Windows provider service not available.");
                }
            }

            // Returns the exported text, or an empty string when the export failed.
            return outputString;
        }

        public string[] GetHeadersInfo()
        {
            // Collects headers in the order of the column collection, which is the order
            // InitializeColumns added them, not the order of VisibleIndex.
            int columnCount = this.samplesTableView.Columns.Count;

            List<string> headers = new List<string>();

            for (int i = 0; i < columnCount; i++)
            {
                if (this.samplesTableView.Columns[i].Visible)
                {
                    // Uses the column Tag, not its caption. A column whose Tag is not a string
                    // contributes null.
                    headers.Add(this.samplesTableView.Columns[i].Tag as string);
                }
            }

            return headers.ToArray();
        }

        /// <summary>
        /// Hides the dialog that appears when clicked on table's side menu items.
        /// </summary>
        public void HideColumnSelector()
        {
            this.samplesTableView.HideCustomization();
        }
        /// <summary>
        /// Select the given samples
        /// </summary>
        /// <param name="samplesToSelect"></param>
        public void SelectSamples(IEnumerable<ISample> samplesToSelect)
        {
            // Selection starts cleared, so a null or empty argument leaves no rows selected.
            this.samplesTableView.ClearSelection();

            List<int> selectRows = new List<int>();

            if (samplesToSelect != null && samplesToSelect.Count() > 0)
            {
                // Only visible row handles, from zero to RowCount minus one, are searched, so rows
                // hidden by the filter are never selected.
                for (int i = 0; i < this.samplesTableView.RowCount; i++)
                {
                    SampleRowAdapter associatedDataRow = this.samplesTableView.GetRow(i) as SampleRowAdapter;
                    // Every dye row of a listed sample is selected, not only the first one found.
                    if (associatedDataRow != null && samplesToSelect.Contains(associatedDataRow.ParentSample))
                    {
                        selectRows.Add(i);
                    }
                }
            }

            // Batches the changes, so the view reports the new selection when EndSelection is
            // called rather than once per row.
            this.samplesTableView.BeginSelection();
            this.samplesTableView.ClearSelection();

            foreach (int selectRow in selectRows)
            {
                this.samplesTableView.SelectRow(selectRow);
            }
            this.samplesTableView.EndSelection();
        }
        /// <summary>
        /// Set samples and sample dyes. Other informations will be kept unchanged.
        /// </summary>
        /// <param name="data">Samples.</param>
        /// <param name="dyeCompare">Comparer used to sort dyes.
        /// Can be null.</param>
        public void SetDataSource(IEnumerable<ISample> data, PredefinedStringComparer dyeCompare)
        {
            // Stores the samples so that SetDetectionFormat can rebuild rows from them later.
            this.items = data;
            this.dyeComparer = dyeCompare;

            // Create sampleRows            
            this.sampleRows.Clear();

            // Rows are built only when both samples and dyes are known. Otherwise the grid stays
            // empty until SetDetectionFormat supplies dyes.
            if (this.items != null && this.detectionFormat != null)
            {
                foreach (ISample item in this.items)
                {
                    var rows = SampleRowAdapter.CreateSampleRows(item, this.detectionFormat, false);

                    foreach (var row in rows)
                    {
                        // Each Add raises ItemAdded, which makes SampleRowsChanged refresh the
                        // view.
                        this.sampleRows.Add(row);
                    }
                }
            }

            // Rebinding the same list and refreshing makes the grid re-read the rebuilt rows.
            this.samplesTableControl.DataSource = this.sampleRows;
            this.samplesTableControl.RefreshDataSource();
        }
        /// <summary>
        /// Set samples and sample dyes. Other informations will be kept unchanged.
        /// </summary>
        /// <param name="data">Sample rows.</param>
        /// <param name="dyeCompare">Comparer used to sort dyes.
        /// Can be null.</param>
        public void SetDataSource(IEnumerable<ISampleRow> data, PredefinedStringComparer dyeCompare)
        {
            // Clearing items makes a later SetDetectionFormat rebind these rows instead of
            // rebuilding them from samples.
            this.items = null;

            this.dyeComparer = dyeCompare;

            // The copy is taken before the clear below, because SetDetectionFormat passes
            // sampleRows itself. For example, 24 current rows are copied, the list is cleared, and
            // a new list is made from the 24 copies.
            List<ISampleRow> newRows = data != null ? new List<ISampleRow>(data) : null;

            this.sampleRows.Clear();

            // With null data the cleared list stays bound, so the grid shows no rows.
            if (data != null)
            {
                // The grid is then bound to a new list wrapping the copied rows.
                this.sampleRows = new BindingList<ISampleRow>(newRows);
            }

            this.samplesTableControl.DataSource = this.sampleRows;
            this.samplesTableControl.RefreshDataSource();
        }
        /// <summary>
        /// Sets the detection format. Other informations will be kept unchanged.
        /// </summary>
        /// <param name="dyes">Dyes passed by detection format.</param>        
        public void SetDetectionFormat(IEnumerable<IDye> dyes)
        {
            // The new dyes take effect only when rows are rebuilt from samples. Rows passed in
            // directly are rebound unchanged.
            this.detectionFormat = dyes;
            
            // Samples are preferred, because only the sample-based overload builds rows from the
            // detection format.
            if (items != null)
            {
                SetDataSource(this.items, this.dyeComparer);
            }
            else if (this.sampleRows != null)
            {
                SetDataSource(this.sampleRows, this.dyeComparer);
            }

            // Gene lists are keyed by dye, so they are dropped here and must be set again through
            // SetGenesList.
            this.geneNamesAtDyes.Clear();
        }
        /// <summary>
        /// Sets the list of allowed genes on select dye.
        /// </summary>
        /// <param name="dye">Dye to which gene list is associated.</param>
        /// <param name="genesList">Genes that should be set for the specified dye.</param>
        public void SetGenesList(IDye dye, IEnumerable<string> genesList)
        {
            // A null dye is ignored. A null gene list is accepted and gives an empty gene
            // drop-down for that dye.
            if (dye != null)
            {
                // A second call for the same dye replaces its list instead of adding to it.
                if (this.geneNamesAtDyes.ContainsKey(dye.BusinessKey))
                {
                    this.geneNamesAtDyes[dye.BusinessKey] = genesList;
                    return;
                }

                this.geneNamesAtDyes.Add(dye.BusinessKey, genesList);
            }
        }
        /// <summary>
        /// Sets the sample concentration allowed values.
        /// </summary>
        /// <param name="concentrationList"></param>
        public void SetSampleConcentrationsList(IEnumerable<string> concentrationList)
        {
            // Replaces the items wholesale. The argument must not be null, since ToArray is called
            // on it directly.
            this.concentrationEditor.Items.Clear();
            this.concentrationEditor.Items.AddRange(concentrationList.ToArray());
        }
        /// <summary>
        /// Sets the sample conditions possible values.
        /// </summary>
        /// <param name="conditionList"></param>
        public void SetSampleConditionsList(IEnumerable<string> conditionList)
        {
            // Replaces the condition items wholesale. The argument must not be null.
            this.sampleConditionEditor.Items.Clear();
            this.sampleConditionEditor.Items.AddRange(conditionList.ToArray());
        }
        /// <summary>
        /// Sets the samples name list.
        /// </summary>
        /// <param name="namesList"></param>
        public void SetSampleNamesList(IEnumerable<string> namesList)
        {
            // Replaces the name items wholesale. The argument must not be null.
            this.sampleNameEditor.Items.Clear();
            this.sampleNameEditor.Items.AddRange(namesList.ToArray());
        }
        /// <summary>
        /// Set sample type informations about supported sample types.
        /// </summary>
        /// <param name="supportedTypes"></param>
        public void SetSampleTypes(IEnumerable<ISampleType> supportedTypes)
        {
            this.sampleTypes = supportedTypes;
            // Rebinds the lookup. Its drop-down columns are built and trimmed only in OnLoad.
            this.sampleTypeEditor.DataSource = SampleTypes;
        }
        /// <summary>
        /// Create popup menu
        /// </summary>
        private void CreatePopupMenu()
        {
            // Color editor within the menu
            this.barManager = new BarManager();
            // The menu is built once, on the first right-click, and reused afterwards.
            this.popupMenu = new PopupMenu();
            this.repositoryItemColorEdit = new RepositoryItemCustomTextColorEdit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemColorEdit)).BeginInit();
            // 
            // repositoryItemColorEdit
            // 
            this.repositoryItemColorEdit.AutoHeight = false;
            this.repositoryItemColorEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemColorEdit.Name = "repositoryItemColorEdit";
            this.repositoryItemColorEdit.ShowWebColors = false;
            this.repositoryItemColorEdit.ShowSystemColors = false;
            // A narrow popup, since only the colour swatches are shown.
            this.repositoryItemColorEdit.PopupFormWidth = 30;
            this.repositoryItemColorEdit.ShowText = false;

            this.colorEditItem = new DevExpress.XtraBars.BarEditItem();
            // Menu captions come from settings and resources rather than literals.
            this.colorEditItem.Caption = Settings.Default.ContextMenuColorCaption;
            this.colorEditItem.Edit = repositoryItemColorEdit;
            this.colorEditItem.Id = 0;
            this.colorEditItem.Name = "colorEditItem";

            // User changes to the colour recolour the selected rows, unless setRowColor is false.
            this.colorEditItem.EditValueChanged += this.ColorEditItem_EditValueChanged;

            DevExpress.XtraBars.BarButtonItem resetColorButton = new DevExpress.XtraBars.BarButtonItem();
            resetColorButton.Caption = Settings.Default.ContextMenuResetColorCaption;
            resetColorButton.Id = 1;
            resetColorButton.Name = "resetColorButtonItem";

            resetColorButton.ItemClick += this.ResetColorButtonItem_ItemClick;

            DevExpress.XtraBars.BarButtonItem exportTxtButton = new DevExpress.XtraBars.BarButtonItem();
            exportTxtButton.Caption = TableViewResources.ExportToTxtCaption;
            exportTxtButton.Id = 0;
            exportTxtButton.Name = "exportToTxtButtonItem";

            exportTxtButton.ItemClick += this.ExportToTxtButtonItemClick;

            DevExpress.XtraBars.BarButtonItem exportCsvButton = new DevExpress.XtraBars.BarButtonItem();
            exportCsvButton.Caption = TableViewResources.ExportToCsvCaption;
            exportCsvButton.Id = 1;
            exportCsvButton.Name = "exportToCsvButtonItem";

            exportCsvButton.ItemClick += this.ExportToCsvButtonItemClick;

            DevExpress.XtraBars.BarSubItem exportButton = new DevExpress.XtraBars.BarSubItem();
            exportButton.Caption = TableViewResources.ExportSampleListCaption;
            exportButton.Id = 2;
            exportButton.Name = "exportButtonItem";

            // Text and CSV export are grouped under one submenu. Import is grouped the same way
            // below.
            exportButton.AddItems(new DevExpress.XtraBars.BarItem[] { exportTxtButton, exportCsvButton });

            DevExpress.XtraBars.BarButtonItem importTxtButton = new DevExpress.XtraBars.BarButtonItem();
            importTxtButton.Caption = TableViewResources.ImportFromTxtCaption;
            importTxtButton.Id = 0;
            importTxtButton.Name = "importTxtButtonItem";

            importTxtButton.ItemClick += this.ImportTxtItemClick;

            DevExpress.XtraBars.BarButtonItem importCsvButton = new DevExpress.XtraBars.BarButtonItem();
            importCsvButton.Caption = TableViewResources.ImportFromCsvCaption;
            importCsvButton.Id = 1;
            importCsvButton.Name = "importCsvButtonItem";

            importCsvButton.ItemClick += this.ImportCsvItemClick;

            DevExpress.XtraBars.BarSubItem importButton = new DevExpress.XtraBars.BarSubItem();
            importButton.Caption = TableViewResources.ImportSampleListCaption;
            importButton.Id = 3;
            importButton.Name = "importButtonItem";

            importButton.AddItems(new DevExpress.XtraBars.BarItem[] { importTxtButton, importCsvButton });

            DevExpress.XtraBars.BarButtonItem pasteListButton = new DevExpress.XtraBars.BarButtonItem();
            pasteListButton.Caption = Properties.Settings.Default.PasteSampleListCaption;
            pasteListButton.Id = 4;
            pasteListButton.Name = "pasteSampleListButtonItem";

            pasteListButton.ItemClick += this.PasteButtonItem_ItemClick;

            DevExpress.XtraBars.BarButtonItem copyToClipBoard = new DevExpress.XtraBars.BarButtonItem();
            copyToClipBoard.Caption = Properties.Settings.Default.CopyToClipboardCaption;
            copyToClipBoard.Id = 6;
            copyToClipBoard.Name = "copyToClipBoardButtonItem";
            
            copyToClipBoard.ItemClick += this.CopyToClipBoardButtonItemItemClick;

            DevExpress.XtraBars.BarButtonItem importRealTimeReadySampleListItem = new DevExpress.XtraBars.BarButtonItem();
            importRealTimeReadySampleListItem.Caption = Properties.Settings.Default.ContextMenuImportRealTimeReadySampleListCaption;
            importRealTimeReadySampleListItem.Id = 7;
            importRealTimeReadySampleListItem.Name = "importRealTimeReadySampleListItem";

            importRealTimeReadySampleListItem.ItemClick += this.ImportRealTimeReadySampleListItem_ItemClick;

            DevExpress.XtraBars.BarButtonItem importMP96SampleListItem = new DevExpress.XtraBars.BarButtonItem();
            importMP96SampleListItem.Caption = Properties.Settings.Default.ContextMenuImportMP96SampleListCaption;
            importMP96SampleListItem.Id = 8;
            importMP96SampleListItem.Name = "importMP96SampleListItem";

            importMP96SampleListItem.ItemClick += this.ImportMp96SampleListItemItemClick;

            // FindForm returns null if the control is not yet on a form.
            // SamplesTableView_ShowGridMenu sets the form again before showing the menu.
            this.barManager.Form = this.FindForm();

            // Every item, including the children of both submenus, is registered with the manager
            // that owns the menu.
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] { colorEditItem, resetColorButton, 
                exportButton, exportTxtButton, exportCsvButton, importButton, importTxtButton, importCsvButton, 
                copyToClipBoard, pasteListButton, importRealTimeReadySampleListItem, importMP96SampleListItem });
            this.barManager.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemColorEdit});

            // A true argument starts a new group, so separators appear before export, clipboard
            // copy and the RealTime Ready import.
            this.popupMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(colorEditItem),
            new DevExpress.XtraBars.LinkPersistInfo(resetColorButton),
            new DevExpress.XtraBars.LinkPersistInfo(exportButton, true),
            new DevExpress.XtraBars.LinkPersistInfo(importButton),
            new DevExpress.XtraBars.LinkPersistInfo(copyToClipBoard, true),
            new DevExpress.XtraBars.LinkPersistInfo(pasteListButton),
            new DevExpress.XtraBars.LinkPersistInfo(importRealTimeReadySampleListItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(importMP96SampleListItem)});

            this.popupMenu.Manager = barManager;
            this.popupMenu.Name = "popupMenu";

            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemColorEdit)).EndInit();


        }
        /// <summary>
        /// Merges the given magna items with current samples.
        /// </summary>
        /// <param name="magnaItems">MagnaItems to use while merging.</param>
        /// <returns>Warnings and errors collected while merging.</returns>
        private string MergeMagnaPureItemsWithCurrentSamples(IEnumerable<SampleInfo> magnaItems)
        {
            StringBuilder errorsAndWarnings = new StringBuilder();

            foreach (SampleInfo magnaItem in magnaItems)
            {
                // Every row at the position is taken, so each dye row of that well gets the
                // imported values.
                ISampleRow[] availableTargets = this.sampleRows.Where(sampleRow => sampleRow.Position == magnaItem.Position).ToArray();

                // An unknown position adds one warning line and is skipped. For example, importing
                // positions A1 and Z99 when Z99 does not exist merges A1 and reports Z99.
                if (availableTargets.Length == 0)
                {
                    errorsAndWarnings.AppendLine(String.Format(
                        "Could not import the sample with position {0}. The position does not exist.", magnaItem.Position));

                    continue;
                }

                foreach (ISampleRow availableTarget in availableTargets)
                {
                    // The imported values overwrite name, note and preparation note, even when the
                    // imported value is empty.
                    availableTarget.Name = magnaItem.SampleName;
                    availableTarget.Note = magnaItem.SampleNote;
                    availableTarget.PreparationNote = magnaItem.SamplePreparationNotes;
                }
            }

            // An empty string means every imported position was found.
            return errorsAndWarnings.ToString();
        }
        /// <summary>
        /// Merges samples imported from RealTime Ready sample list with already existing ones.
        /// </summary>
        /// <param name="realTimeReadySampleList">Samples imported from RealTime Ready sheet.</param>
        private void MergeRealTimeReadySamplesWithCurrent(IEnumerable<SampleInfo> realTimeReadySampleList)
        {
            foreach (SampleInfo sampleInfo in realTimeReadySampleList)
            {
                SampleInfo importedSample = sampleInfo;

                // Matches only the row at that position with the FAM dye. If two such rows exist,
                // SingleOrDefault throws, and the import handler catches this and shows the
                // invalid-file message.
                ISampleRow sampleRowToImportInto = this.sampleRows.SingleOrDefault(
                    sampleRow => (sampleRow.Position == importedSample.Position) &&
                        (sampleRow.Dye.Name == this.realTimeReadySampleListSuppertedChannel));

                // Positions without a FAM row are skipped without a warning.
                if (sampleRowToImportInto != null)
                {
                    // A blank or whitespace-only target name is replaced by DefaultGeneName, so
                    // existing gene names are overwritten even when the file has none.
                    if (!string.IsNullOrWhiteSpace(importedSample.TargetName))
                    {
                        sampleRowToImportInto.GeneName = importedSample.TargetName;
                    }
                    else
                    {
                        sampleRowToImportInto.GeneName = this.DefaultGeneName;
                    }
                }
            }
        }

        /// <summary>
        /// Updates color of the selected rows.
        /// </summary>
        /// <param name="color">Color to set. If null default color will be used.</param>
        private void UpdateColorOfSelectedRows(Color? color)
        {
            try
            {
                // Stops per-row change notifications while many rows are recoloured. The finally
                // block turns them back on in every case, exceptions included.
                this.sampleRows.RaiseListChangedEvents = false;

                if (this.samplesTableView.SelectedRowsCount > 0)
                {
                    int[] selectedRowsIndices = this.samplesTableView.GetSelectedRows();

                    // Selected row handles are mapped to row objects through the view, so the rows
                    // are the ones the user sees as selected.
                    IEnumerable<ISampleRow> selectedRows = selectedRowsIndices.Select(i =>
                        this.samplesTableView.GetRow(i) as ISampleRow);

                    foreach (ISampleRow selectedSampleRow in selectedRows)
                    {
                        if (color.HasValue)
                        {
                            selectedSampleRow.ColorCode = color.Value;
                        }
                        else
                        {
                            if (this.ColorResolver != null)
                            {
                                // The default colour is looked up by the row's sample number,
                                // formatted with the invariant culture.
                                selectedSampleRow.ColorCode = this.ColorResolver.GetDefaultColorForPosition(
                                    selectedSampleRow.Number.ToString(CultureInfo.InvariantCulture));
                            }
                        }
                    }
                }
            }
            finally
            {
                sampleRows.RaiseListChangedEvents = true;
                // A single reset notification makes SampleRowsChanged refresh the view once for
                // all recoloured rows.
                sampleRows.ResetBindings();
            }                     
        }

        private void CopyToClipboard()
        {
            // Tab-separated text export of the selected rows, quoted where a value contains a
            // separator.
            CsvExportOptions options = new CsvExportOptions();
            options.Separator = "\t";
            options.TextExportMode = TextExportMode.Text;
            options.QuoteStringsWithSeparators = true;
            options.Encoding = Encoding.UTF8;

            string samplesText = CopySampleList(options);
            try
            {
                // The true argument keeps the data on the clipboard after the application exits.
                // The call tries 4 times, 25 milliseconds apart, if the clipboard is busy.
                Clipboard.SetDataObject(samplesText, true, 4, 25);                
            }
            catch (ExternalException ex)
            {
                // A clipboard failure is only logged; the user sees no message.
                log.Error("Copy samples from table view to clipboard failed. The Clipboard could not be cleared.", ex);
            }
        }

        private void ColorEditItem_EditValueChanged(object sender, EventArgs e)
        {
            // False only while the menu code copies the current colour into the picker. That
            // assignment must not recolour rows.
            if (this.setRowColor)
            {
                Color? col = colorEditItem.EditValue as Color?;
                // When the selected rows have mixed colours the picker holds null, and nothing is
                // changed.
                if (col.HasValue)
                {
                    // A colour whose ARGB value is zero is ignored and does not recolour rows.
                    if (col.Value.ToArgb() != 0)
                    {
                        this.UpdateColorOfSelectedRows(col);
                    }
                }
            }
        }

        private void CopyToClipBoardButtonItemItemClick(object sender, ItemClickEventArgs e)
        {
            this.CopyToClipboard();
        }

        private void CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            // The row handle is translated to a list index, because the drawn order differs from
            // the list order.
            var row = this.sampleRows[this.samplesTableView.GetDataSourceRowIndex(e.RowHandle)];
            if (row.TrackChangedProperties)
            {
                // A cell is drawn bold when its column's field name is among the row's changed
                // properties, which are checked only while the row tracks changes.
                if (row.ChangedProperties.Contains(e.Column.FieldName))
                {
                    e.Appearance.Font = new Font(e.Appearance.Font.FontFamily,
                        e.Appearance.Font.Size, FontStyle.Bold);
                }
            }
        }

        private void ExportToTxtButtonItemClick(object sender, ItemClickEventArgs e)
        {
            // Export needs both services: one for the save dialog, one for the experiment name
            // used as the default file name.
            if (this.ShellExtensionService != null && this.ShellInformationProviderService != null)
            {
                // The default file name is the active experiment's name without its extension. The
                // filter limits the dialog to text files.
                string expFile = this.ShellExtensionService.ShowSaveFileDialog(
                    Path.GetFileNameWithoutExtension(
                        this.ShellInformationProviderService.GetExperimentName(
                            this.ShellInformationProviderService.ActiveExperimentId)),
                    TableViewResources.ImportExportSamplesFromTxtFileFilter);

                // An empty path means the dialog was cancelled.
                if (!String.IsNullOrEmpty(expFile))
                {
                    log.InfoFormat(CultureInfo.CurrentCulture, "Exporting sample list to the file \"{0}\".", expFile);

                    // Text export uses tab separators, the same options as the clipboard copy.
                    CsvExportOptions options = new CsvExportOptions();
                    options.Separator = "\t";
                    options.TextExportMode = TextExportMode.Text;
                    options.QuoteStringsWithSeparators = true;
                    options.Encoding = Encoding.UTF8;

                    this.ExportSampleList(expFile, options);
                }
                else
                {
                    log.Debug("Experiment sample list export canceled by the user.");
                }
            }
            else
            {
                log.Debug("Experiment sample list export not possible. " +
                    "The ShellExtensionService or ShellInformationProviderService was null.");
            }
        }

        private void ExportToCsvButtonItemClick(object sender, ItemClickEventArgs e)
        {
            if (this.ShellExtensionService != null && this.ShellInformationProviderService != null)
            {
                string expFile = this.ShellExtensionService.ShowSaveFileDialog(
                    Path.GetFileNameWithoutExtension(
                        this.ShellInformationProviderService.GetExperimentName(
                            this.ShellInformationProviderService.ActiveExperimentId)),
                    TableViewResources.ImportExportSampleListToCsvFileFilter);

                if (!String.IsNullOrEmpty(expFile))
                {
                    log.InfoFormat(CultureInfo.CurrentCulture, "Exporting sample list to the file \"{0}\".", expFile);

                    CsvExportOptions options = new CsvExportOptions();
                    // CSV export uses the delimiter that the parser chooses for the current
                    // culture, the same delimiter used to read such files back.
                    options.Separator = DelimitedTextSamplesParser.GetDelimiterForCulrure(CultureInfo.CurrentCulture);
                    options.TextExportMode = TextExportMode.Text;
                    options.QuoteStringsWithSeparators = true;
                    options.Encoding = Encoding.UTF8;

                    this.ExportSampleList(expFile, options);
                }
                else
                {
                    log.Debug("Experiment sample list export canceled by the user.");
                }
            }
            else
            {
                log.Debug("Experiment sample list export not possible. " +
                    "The ShellExtensionService or ShellInformationProviderService was null.");
            }
        }
        /// <summary>
        /// Returns all selected rows
        /// </summary>
        /// <returns></returns>
        private IEnumerable<ISampleRow> GetSelectedRows()
        {
            // Returns an empty sequence when nothing is selected.
            if ((this.samplesTableView != null) && (this.samplesTableView.SelectedRowsCount > 0))
            {
                int[] rowIndices = this.samplesTableView.GetSelectedRows();
                // The sequence is evaluated lazily, so it reads the view again each time it is
                // enumerated.
                return rowIndices.Select(i => this.samplesTableView.GetRow(i) as ISampleRow);
            }

            return Enumerable.Empty<ISampleRow>();
        }

        /// <summary>
        /// Returns colors of all selected rows.
        /// </summary>
        /// <returns></returns>
        private IEnumerable<Color> GetSelectedRowsColors()
        {
            IEnumerable<ISampleRow> rows = this.GetSelectedRows();
            // Distinct colours of the selection. One entry means all selected rows share a colour.
            return rows.Select(x => x.ColorCode).Distinct();
        }

        private void PasteButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Passes no text; subscribers read the clipboard themselves for the Clipboard source.
            if (this.SampleListImportClicked != null)
            {
                this.SampleListImportClicked(this, new SampleListImportClickedEventArgs(SamplesImportSource.Clipboard, null));
            }
        }

        private void ImportMp96SampleListItemItemClick(object sender, ItemClickEventArgs e)
        {
            string selectedFilePath = String.Empty;

            // The dialog accepts both XML and text MP96 files. The path is used only if the file
            // exists.
            bool imtImportFileSelected = this.ShellExtensionService.ShowOpenFileDialog("MP96 Sample List Files (*.xml; *.txt)|*.xml; *.txt", ref selectedFilePath);
            if (imtImportFileSelected && File.Exists(selectedFilePath))
            {
                try
                {
                    SampleInfo[] magnaItems = SampleListFilesParser.ParseMagnaPureSampleFile(selectedFilePath).ToArray();
                    // An empty parse result is reported as an invalid file, and no samples are
                    // touched.
                    if (magnaItems.Count() != 0)
                    {
                        // Announces all current samples, since the merge may change any position.
                        this.RaiseEditingSampleEvent(items);

                        string errorsAndWarnings = this.MergeMagnaPureItemsWithCurrentSamples(magnaItems);
                        if (!string.IsNullOrEmpty(errorsAndWarnings))
                        {
                            // Missing positions do not stop the import; they are listed together
                            // in one warning afterwards.
                            this.ShowDetailedWarningMessage("There were errors during import.", errorsAndWarnings);
                        }
                    }
                    else
                    {
                        this.ShowFileNotValidMessage();
                    }
                }
                catch (UnauthorizedAccessException ex)
                {
                    log.Error(ex);
                    this.ShowAccessToFileDenied(selectedFilePath);
                }
                catch (Exception ex)
                {
                    log.Error(ex);
                    this.ShowFileNotValidMessage();
                }
            }
        }

        private void ImportRealTimeReadySampleListItem_ItemClick(object sender, ItemClickEventArgs e)
        {

            if (this.ShellExtensionService != null)
            {
                // Import allowed only if instrument supports FAM channel. 
                if (detectionFormat.Count(dye => dye.Name == this.realTimeReadySampleListSuppertedChannel) != 1)
                {
                    string title = Settings.Default.RealTimeReadySampleListImportNotPossible;
                    XtraMessageBox.Show(this.LookAndFeel, title, "LightCycler 96", MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk);
                    return;
                }

                string selectedFilePath = String.Empty;

                try
                {
                    if (this.ShellExtensionService.ShowOpenFileDialog("RealTime Ready Sample List Files (*.txt)|*.txt", ref selectedFilePath) &&
                        File.Exists(selectedFilePath))
                    {
                        SampleInfo[] realTimeReadySampleList = SampleListFilesParser.ReadRealTimeReadySampleListFile(selectedFilePath).ToArray();

                        if (realTimeReadySampleList.Count() != 0)
                        {
                            // All current samples are announced before the FAM rows are changed.
                            this.RaiseEditingSampleEvent(items);
                            this.MergeRealTimeReadySamplesWithCurrent(realTimeReadySampleList);
                        }
                        else
                        {
                            this.ShowFileNotValidMessage();
                        }
                    }
                }
                catch (UnauthorizedAccessException ex)
                {
                    log.Error(ex);
                    this.ShowAccessToFileDenied(selectedFilePath);
                }
                catch (Exception ex)
                {
                    log.Error(ex);
                    this.ShowFileNotValidMessage();
                }
            }
        }

        private void ImportTxtItemClick(object sender, ItemClickEventArgs e)
        {
            string impFile = string.Empty;

            bool txtImportFileSelected = this.ShellExtensionService.ShowOpenFileDialog(
                TableViewResources.ImportExportSamplesFromTxtFileFilter, ref impFile);

            if (txtImportFileSelected && File.Exists(impFile))
            {
                StreamReader sr = null;

                try
                {
                    // The whole file is read into memory. Parsing is left to the subscribers of
                    // SampleListImportClicked.
                    sr = new StreamReader(impFile);
                    string txtData = sr.ReadToEnd();

                    // Raise the event with text data
                    if (this.SampleListImportClicked != null)
                    {
                        // The source value tells subscribers to parse the text as tab-delimited.
                        this.SampleListImportClicked(this,
                            new SampleListImportClickedEventArgs(SamplesImportSource.FromTabDelimitedTextField, txtData));
                    }
                }
                catch (UnauthorizedAccessException ex)
                {
                    log.Error(ex);
                    this.ShowAccessToFileDenied(impFile);
                }
                catch (Exception ex)
                {
                    log.Error(ex);
                    this.ShowFileNotValidMessage();
                }
                finally
                {
                    // Closes the reader on both success and failure.
                    if (sr != null)
                    {
                        sr.Close();
                    }
                }
            }
        }

        private void ImportCsvItemClick(object sender, ItemClickEventArgs e)
        {
            string impFile = string.Empty;

            bool csvImportFileSelected = this.ShellExtensionService.ShowOpenFileDialog(
                TableViewResources.ImportExportSampleListToCsvFileFilter, ref impFile);

            if (csvImportFileSelected && File.Exists(impFile))
            {
                StreamReader sr = null;

                try
                {
                    // The whole file is read; the source value passed below tells subscribers to
                    // parse it as comma-delimited.
                    sr = new StreamReader(impFile);
                    string csvData = sr.ReadToEnd();

                    // Raise the event with text data
                    if (this.SampleListImportClicked != null)
                    {
                        this.SampleListImportClicked(this,
                            new SampleListImportClickedEventArgs(SamplesImportSource.FromCommaDelimitedTextField, csvData));
                    }
                }
                catch (UnauthorizedAccessException ex)
                {
                    log.Error(ex);
                    this.ShowAccessToFileDenied(impFile);
                }
                catch (Exception ex)
                {
                    log.Error(ex);
                    this.ShowFileNotValidMessage();
                }
                finally
                {
                    // Closes the reader on both success and failure.
                    if (sr != null)
                    {
                        sr.Close();
                    }
                }
            }
        }

        private void RaiseSelectionChangedEvent()
        {
            // Reads the selection again, so the event reflects the view's state after any batched
            // changes.
            int[] selection = this.samplesTableView.GetSelectedRows();
            List<ISample> selectedSamples = new List<ISample>();

            if (selection != null)
            {
                // Each selected row gives its parent sample without removing duplicates, so a
                // sample with two selected dye rows appears twice. Every row must be a
                // SampleRowAdapter, because the cast is not checked.
                selectedSamples.AddRange(from int item in selection
                                         let rowdata = (SampleRowAdapter)this.samplesTableView.GetRow(item)
                                         select rowdata.ParentSample);

            }

            if (SelectionChanged != null)
            {
                this.SelectionChanged(this, new TableSelectionChangedEventArgs(selectedSamples));
            }
        }

        private void ResetColorButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.UpdateColorOfSelectedRows(null);
        }

        private void SampleRowsChanged(object sender, ListChangedEventArgs e)
        {
            // A reset, such as the one sent after recolouring, re-reads the whole list.
            if (e.ListChangedType == ListChangedType.Reset)
            {
                this.samplesTableView.RefreshData();                
            }
            else if (e.ListChangedType == ListChangedType.ItemChanged)
            {
                if (e.PropertyDescriptor != null)
                {
                    // Type and colour changes can hide or show rows through the negative-type
                    // filter or change their colour, so the view is re-read. Other property
                    // changes are left to the grid's own binding.
                    if (e.PropertyDescriptor.Name == "Type" || e.PropertyDescriptor.Name == "ColorCode")
                    {
                        this.samplesTableView.RefreshData();
                    }
                }
            }
            else if (e.ListChangedType == ListChangedType.ItemAdded)
            {
                // Added rows are shown at once, sorted and filtered with the rest.
                this.samplesTableView.RefreshData();
            }
        }

        private void SamplesTableViewOnCustomDrawRowIndicator(object sender, RowIndicatorCustomDrawEventArgs rowIndicatorCustomDrawEventArgs)
        {
            // Only the indicator cell flagged as topmost gets an asterisk and no image. Other
            // indicators are drawn unchanged.
            if (rowIndicatorCustomDrawEventArgs.Info.IsTopMost)
            {
                rowIndicatorCustomDrawEventArgs.Info.DisplayText = "*";
                rowIndicatorCustomDrawEventArgs.Info.ImageIndex = -1;
            }
        }

        private void SamplesTableViewCellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            // The selection is read after the grid has stored the value in the edited row. The
            // cases below copy the value to the other selected rows.
            int[] selection = this.samplesTableView.GetSelectedRows();

            string newString;
            string newName;
            double newConc;
            int newType;
            string newGeneName;
            string newGeneString;
            Color color;


            // Cases are chosen by column Name, not FieldName, so the names set in
            // InitializeColumns must match these literals.
            switch (e.Column.Name)
            {
                case ("colSampleName"):
                    // A null value is stored as an empty string in the other rows.
                    newString = e.Value != null ? e.Value.ToString() : string.Empty;
                    if (selection != null && selection.Length > 1)
                    {
                        foreach (int rowIndex in selection)
                        {
                            // The edited row is skipped because the grid already holds the new
                            // value. For example, with rows 2, 5 and 7 selected and row 5 edited,
                            // only rows 2 and 7 are written here.
                            if (rowIndex != e.RowHandle)
                            {
                                this.sampleRows[this.samplesTableView.GetDataSourceRowIndex(rowIndex)].Name = newString;
                            }
                        }
                    }

                    this.RaiseSampleNameChanged(newString);

                    break;
                case ("colCondition"):
                    newName = e.Value != null ? e.Value.ToString() : string.Empty;
                    if (selection != null && selection.Length > 1)
                    {
                        foreach (int t in selection)
                        {
                            if (t != e.RowHandle)
                            {
                                this.sampleRows[this.samplesTableView.GetDataSourceRowIndex(t)].Condition = newName;
                            }
                        }
                    }

                    this.RaiseSampleConditionChanged(newName);
                    break;
                case ("colConcentration"):
                    // The value is taken as a double, and null counts as 0.
                    newConc = e.Value != null ? (double)e.Value : (double)0;
                    if (selection != null && selection.Length > 1)
                    {
                        foreach (int t in selection)
                        {
                            int index = this.samplesTableView.GetDataSourceRowIndex(t);
                            // Only rows of the standard type receive the concentration; the other
                            // selected rows keep their own values.
                            if (t != e.RowHandle && this.sampleRows[index].Type == StandardSampleType)
                            {
                                this.sampleRows[index].GeneConcentration = newConc;
                            }
                        }
                    }

                    this.RaiseConcentrationChanged(newConc);

                    break;
                case ("colGene"):
                    ISampleRow rowData = this.samplesTableView.GetRow(e.RowHandle) as ISampleRow;
                    // Gene edits need the row's dye, because the change event is raised for that
                    // dye.
                    if (rowData != null && rowData.Dye != null)
                    {
                        newGeneName = this.DefaultGeneName;

                        // A blank value becomes DefaultGeneName instead of an empty gene.
                        if (e.Value != null && !String.IsNullOrWhiteSpace(e.Value.ToString()))
                        {
                            newGeneName = e.Value.ToString();
                        }

                        // Unlike the other cases, all selected rows are written, the edited row
                        // included, so a blank entry there is also replaced by the default gene.
                        if (selection != null && selection.Length > 0)
                        {
                            foreach (int rowIndex in selection)
                            {
                                int index = this.samplesTableView.GetDataSourceRowIndex(rowIndex);

                                this.sampleRows[index].GeneName = newGeneName;
                            }
                        }

                        // Raised once with the edited row's dye, even when the selected rows have
                        // other dyes.
                        this.RaiseGeneChanged(rowData.Dye, newGeneName);
                    }                    
                    break;
                case ("colSampleType"):
                    // The value is the lookup's BusinessKey as an int; null becomes 0.
                    newType = e.Value != null ? (int)e.Value : 0;
                    if (selection != null && selection.Length > 1)
                    {
                        foreach (int t in selection)
                        {
                            if (t != e.RowHandle)
                            {
                                this.sampleRows[this.samplesTableView.GetDataSourceRowIndex(t)].Type = newType;
                            }
                        }
                    }

                    // The new type is not passed; subscribers read the rows.
                    this.RaiseSampleTypeChanged();
                    break;
                case ("colNotes"):
                    // Note edits are copied to the other selected rows but raise no event. The
                    // preparation note case below works the same way.
                    newGeneString = e.Value != null ? e.Value.ToString() : string.Empty;
                    if (selection != null && selection.Length > 1)
                    {
                        foreach (int t in selection)
                        {
                            if (t != e.RowHandle)
                            {
                                this.sampleRows[this.samplesTableView.GetDataSourceRowIndex(t)].Note = newGeneString;
                            }
                        }
                    }
                    break;
                case ("colPrepNotes"):
                    newGeneString = e.Value != null ? e.Value.ToString() : string.Empty;
                    if (selection != null && selection.Length > 1)
                    {
                        foreach (int t in selection)
                        {
                            if (t != e.RowHandle)
                            {
                                this.sampleRows[this.samplesTableView.GetDataSourceRowIndex(t)].PreparationNote = newGeneString;
                            }
                        }
                    }
                    break;
                case ("colTypeColor"):
                    // The colour is copied to the other selected rows without raising an event.
                    color = (Color)e.Value;
                    if (selection != null && selection.Length > 1)
                    {
                        foreach (int t in selection)
                        {
                            if (t != e.RowHandle)
                            {
                                this.sampleRows[samplesTableView.GetDataSourceRowIndex(t)].ColorCode = color;
                            }
                        }
                    }
                    break;
            }
        }

        private void SamplesTableView_CustomColumnSort(object sender, CustomColumnSortEventArgs e)
        {
            // With no sort order the grid's default comparison is used.
            if (e.SortOrder != ColumnSortOrder.None)
            {
                e.Handled = true;

                // Values are read by list index and compared as strings, position or dye name.
                string value1 = samplesTableView.GetListSourceRowCellValue(e.ListSourceRowIndex1, e.Column) as string;
                string value2 = samplesTableView.GetListSourceRowCellValue(e.ListSourceRowIndex2, e.Column) as string;
                // Ascending compares by row and descending by column, so the two directions use
                // different position orderings.
                ComparingUtils.PositionCompareType compareType = e.SortOrder == ColumnSortOrder.Ascending ?
                    ComparingUtils.PositionCompareType.ByRow : ComparingUtils.PositionCompareType.ByColumn;

                if (e.Column.Name == TableView.ColumnDyeNameName)
                {
                    if (this.dyeComparer != null)
                    {
                        // Dye names are ordered by the given comparer. If it is null, no result is
                        // set.
                        e.Result = this.dyeComparer.Compare(value1, value2);
                    }
                }
                else
                {
                    e.Result = ComparingUtils.ComparePosition(value1, value2, compareType);

                    if (compareType == ComparingUtils.PositionCompareType.ByColumn)
                    {
                        // For descending sorts the column-wise result is negated.
                        e.Result = -e.Result;
                    }
                }
            }
        }

        private void SamplesTableView_CustomRowCellEditForEditing(object sender, CustomRowCellEditEventArgs e)
        {
            if (e.Column.Name == "colGene")
            {
                // The shared editor is cleared first, so a row never keeps the gene list of the
                // row edited before.
                this.geneEditor.Items.Clear();

                ISampleRow rowData = this.samplesTableView.GetRow(e.RowHandle) as ISampleRow;
                if (rowData != null && rowData.Dye != null)
                {
                    // With no list set for the row's dye, the drop-down stays empty but typed
                    // names are still accepted.
                    if (this.geneNamesAtDyes.ContainsKey(rowData.Dye.BusinessKey))
                    {
                        var genes = this.geneNamesAtDyes[rowData.Dye.BusinessKey];
                        if (genes != null)
                        {
                            foreach (string gene in genes)
                            {
                                this.geneEditor.Items.Add(gene);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// MouseDown event handler. (workaround for buggy column editors that do not respond on single left click).
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event args.</param>
        private void SamplesTableView_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Left button only. The handler remembers the selection and focuses the cell, so a
                // click on a selected row keeps the multi-row selection while editing.
                GridView view = sender as GridView;
                GridHitInfo info = view.CalcHitInfo(e.Location);
                if (info.InRowCell)
                {
                    // The editor type must match exactly. A subclass that is not listed here does
                    // not get the remembered selection.
                    if (info.Column.RealColumnEdit.GetType() == typeof(RepositoryItemComboBox) ||
                        info.Column.RealColumnEdit.GetType() == typeof(RepositoryItemLookUpEdit) ||
                        info.Column.RealColumnEdit.GetType() == typeof(RepositoryItemTextEdit) ||
                        info.Column.RealColumnEdit.GetType() == typeof(RepositoryItemMemoEdit) ||
                        info.Column.RealColumnEdit.GetType() == typeof(RepositoryItemCustomTextColorEdit))
                    {
                        // Only a click on an already selected row is handled, since that is when
                        // focusing the cell would otherwise shrink the selection.
                        if (view.IsRowSelected(info.RowHandle))
                        {
                            // SamplesTableView_ShownEditor reads this snapshot to restore the rows
                            // once the editor is open.
                            this.selection = view.GetSelectedRows();

                            // On clicking the combobox it will be opened
                            view.FocusedColumn = info.Column;
                            // Focusing the clicked cell lets its editor open from this click.
                            view.FocusedRowHandle = info.RowHandle;
                        }
                    }
                }

                // Clicking a column header affects all samples
                if (info.HitTest == GridHitTest.Column)
                {
                    // A click on a column header selects every row, so the next edit applies to
                    // all samples.
                    view.SelectAll();
                }
            }
        }
        /// <summary>
        /// For some Concentration values is entry field readonly. Therefore every rowclick
        /// should check if this type of entry field is allowed to select
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SamplesTableView_RowCellClick(object sender, DevExpress.XtraGrid.Views.Grid.RowCellClickEventArgs e)
        {
            if (e.Column.Name == "colConcentration")
            {
                ISampleRow rowData = this.samplesTableView.GetRow(e.RowHandle) as ISampleRow;
                // Rows of any other type, or a missing row, disable the editor. This matches the
                // check in ShowingEditor.
                if (rowData == null || rowData.Type != StandardSampleType)
                {
                    this.concentrationEditor.Enabled = false;
                }
                else
                {
                    this.concentrationEditor.Enabled = true;
                }
            }
        }

        private void SamplesTableView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // False only while ShownEditor restores rows, so that one event replaces many.
            if (this.raiseSelectionChangedEvent)
            {
                this.RaiseSelectionChangedEvent();
            }
        }

        private void SamplesTableView_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            // Built on first use so that the menu can find the parent form.
            if (this.popupMenu == null)
            {
                this.CreatePopupMenu();
            }

            DevExpress.XtraGrid.Views.Grid.GridView viewGrid = (DevExpress.XtraGrid.Views.Grid.GridView)sender;
            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hitInfo = viewGrid.CalcHitInfo(e.Point);

            // The menu is shown only for clicks on rows or cells, not on headers or empty space.
            if (hitInfo.InRow || hitInfo.InRowCell)
            {
                viewGrid.GridControl.Focus();
                // The clicked row is added to the current selection, so the menu always acts on at
                // least that row.
                viewGrid.SelectRow(hitInfo.RowHandle);

                Color? col = null;
                var rowsColor = this.GetSelectedRowsColors().ToList();

                if (rowsColor.Count() > 0)
                {
                    var uniqueStyles = (from c in rowsColor group c by c into g select g).ToList();
                    // The picker shows a colour only when all selected rows share it. For example,
                    // two red rows give red, and red plus blue give an empty picker.
                    if (uniqueStyles.Count() == 1)
                    {
                        col = uniqueStyles.Single().Key;
                    }
                    else
                    {
                        col = null;
                    }
                }

                // Blocks the colour handler while the picker is set. The finally block turns it
                // back on even if the assignment throws.
                this.setRowColor = false;
                try
                {
                    this.colorEditItem.EditValue = col;
                }
                finally
                {
                    this.setRowColor = true;
                }

                // Covers the case where the form was not yet available when the menu was built.
                if (this.popupMenu.Manager.Form == null)
                {
                    this.popupMenu.Manager.Form = this.FindForm();
                }

                // The grid point is converted to screen coordinates for the popup.
                this.popupMenu.ShowPopup(this.PointToScreen(e.Point));
            }
        }

        private void SamplesTableView_ShowingEditor(object sender, CancelEventArgs e)
        {
            var gridView = sender as GridView;

            if (gridView == null)
            {
                return;
            }

            // Concentration editing is allowed only for the standard sample type. Cancelling here
            // keeps the editor closed for every other type.
            if (gridView.FocusedColumn.Name == "colConcentration")
            {
                ISampleRow rowData = this.samplesTableView.GetRow(gridView.FocusedRowHandle) as ISampleRow;
                if (rowData == null || rowData.Type != StandardSampleType)
                {
                    e.Cancel = true;
                }
            }
        }

        private void SamplesTableView_ShownEditor(object sender, EventArgs e)
        {
            DevExpress.XtraGrid.Views.Grid.GridView gridView = sender as DevExpress.XtraGrid.Views.Grid.GridView;

            // Uses the same exact editor types as SamplesTableView_MouseDown, so a remembered
            // selection is restored only for those editors.
            if (gridView.FocusedColumn.RealColumnEdit.GetType() == typeof(RepositoryItemComboBox) || 
                gridView.FocusedColumn.RealColumnEdit.GetType() == typeof(RepositoryItemLookUpEdit) ||
                gridView.FocusedColumn.RealColumnEdit.GetType() == typeof(RepositoryItemTextEdit) ||
                gridView.FocusedColumn.RealColumnEdit.GetType() == typeof(RepositoryItemMemoEdit) ||
                gridView.FocusedColumn.RealColumnEdit.GetType() == typeof(RepositoryItemCustomTextColorEdit))
            {
                if (selection != null)
                {
                    // Restores the rows without forwarding each change, then raises one combined
                    // event.
                    this.raiseSelectionChangedEvent = false;
                    foreach (int item in selection)
                    {
                        gridView.SelectRow(item);
                    }
                    this.raiseSelectionChangedEvent = true;

                    this.RaiseSelectionChangedEvent();
                }
                // The snapshot is discarded after every editor of these types opens, so it is used
                // at most once.
                selection = null;
            }
        }

        private void ShowAccessToFileDenied(string fileName)
        {
            // Shows the access-denied message with the file name inserted into the format from
            // settings.
            this.ShowWarningMessage(string.Format(CultureInfo.CurrentCulture, 
                Settings.Default.OuputFileAccessDeniedErrorMessageFormat, fileName));
        }

        private void ShowDetailedWarningMessage(string text, string detailedDescription)
        {
            // Without the service the warning is not shown at all.
            if (this.WindowsProviderService != null)
            {
                this.WindowsProviderService.ShowDetailedWarningMessage(text, detailedDescription, null);
            }
        }

        private void ShowFileNotValidMessage()
        {
            this.ShowWarningMessage(Settings.Default.FileNotValidMessage);
        }

        private void ShowWarningMessage(string message)
        {
            // Fixed caption for all warnings from this control.
            string title = "LightCycler 96";
            XtraMessageBox.Show(this.LookAndFeel, message, title, MessageBoxButtons.OK,
                MessageBoxIcon.Exclamation);
        }

        private void TableView_Disposed(object sender, EventArgs e)
        {
            // Unsubscribes first, so that this clean-up runs only once.
            this.Disposed -= this.TableView_Disposed;

            this.samplesTableView.Dispose();
            // The data source is detached before the grid is disposed, so the grid no longer
            // refers to the rows.
            this.samplesTableControl.DataSource = null;
            this.samplesTableControl.DataBindings.Clear();
            this.samplesTableControl.Dispose();

            if (this.sampleRows != null)
            {
                // Detaches the list handler and empties the list, so the rows no longer call back
                // into this control.
                this.sampleRows.ListChanged -= this.SampleRowsChanged;
                this.sampleRows.Clear();

                this.sampleRows = null;
            }
        }

        private void ViewCustomRowFilter(object sender, RowFilterEventArgs e)
        {
            // ListSourceRow is already a list index, so it indexes sampleRows directly without
            // translation.
            if (sampleRows[e.ListSourceRow].Type == NegativeSampleType)
            {
                e.Visible = false;
                e.Handled = true;
            }
            else
            {
                // Other rows are left to the grid's own filter.
                e.Handled = false;
            }
        }

        /// <summary>
        /// Called when value of column editor is changed.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void ColumnEditorValueChanged(object sender, EventArgs e)
        {
            // If we had working column editors we wouldn't need this
            this.samplesTableView.PostEditor();
        }

        /// <summary>
        /// Reaction on key pressed.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void SamplesTableViewKeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+C and Ctrl+Insert copy the selected rows as tab-separated text and stop the
            // grid's own copy.
            if (e.Control)
            {
                if (e.KeyCode == Keys.C || e.KeyCode == Keys.Insert)
                {
                    this.CopyToClipboard();

                    e.Handled = true;
                }
            }

            // Ctrl+V and Shift+Insert ask subscribers to import from the clipboard. The key is
            // marked handled even when nobody subscribed.
            if ((e.Control && e.KeyCode == Keys.V) || (e.Shift && e.KeyCode == Keys.Insert))
            {
                if (this.SampleListImportClicked != null)
                {
                    this.SampleListImportClicked(this, new SampleListImportClickedEventArgs(SamplesImportSource.Clipboard, null));
                }

                e.Handled = true;
            }
        }

        private void RaiseConcentrationChanged(double newConcentration)
        {
            // Each Raise method checks for subscribers first, so the events are optional.
            if (ConcentrationChanged != null)
            {
                this.ConcentrationChanged(this, new SamplePropertyValuesListChangedEventArgs<double>(newConcentration));
            }
        }

        private void RaiseGeneChanged(IDye dye, string name)
        {
            // Carries the dye of the edited row and the gene name that was stored.
            if (GeneChanged != null)
            {
                this.GeneChanged(this, new GeneEditedEventArgs(dye, name));
            }
        }
        
        private void RaiseSampleConditionChanged(String newCondition)
        {
            if (SampleConditionChanged != null)
            {
                this.SampleConditionChanged(this, new SamplePropertyValuesListChangedEventArgs<String>(newCondition));
            }
        }

        private void RaiseSampleNameChanged(String newName)
        {
            if (SampleNameChanged != null)
            {
                this.SampleNameChanged(this, new SamplePropertyValuesListChangedEventArgs<String>(newName));
            }
        }

        private void RaiseSampleTypeChanged()
        {
            if (SampleTypeChanged != null)
            {
                // Carries no data; subscribers read the new types from the rows.
                this.SampleTypeChanged(this, new EventArgs());
            }
        }

        private void RaiseEditingSampleEvent(IEnumerable<ISample> samples)
        {
            // Passes the samples as given, without copying them, and may pass null when no sample
            // list is set.
            if (this.EditingSample != null)
            {
                this.EditingSample(this, new SamplesEditEventArgs(samples));
            }
        }
    }
}
