using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraEditors.Controls;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Telvimex.LC120.Analysis.EndpointGenotyping.Controls;
using Telvimex.LC120.Analysis.EndpointGenotyping.Properties;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;
using Telvimex.LC120.Infrastructure.Common.DataModel;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.Constants;
using Telvimex.LC120.Infrastructure.Interface.Services;
using DevExpress.XtraGrid.Views.Base;

namespace Telvimex.LC120.Analysis.EndpointGenotyping
{
   /// <summary>
   /// View which shows the result table in Endpoint Genotyping.
   /// </summary>
   [SmartPart]
   public class ResultTableView : DevExpress.XtraEditors.XtraUserControl, IResultTableView, IUserSettingsSupport
   {

      #region Internal Methods

      #region Constructor

      /// <summary>
      /// Initializes a new instance of the <see cref="ResultTableView"/> class.
      /// </summary>
      public ResultTableView()
      {
         InitializeComponent();
         // Double buffering with all painting in WM_PAINT reduces flicker when the grid redraws
         // large result sets.
         SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
         UpdateStyles();
         //set GenotypeGroupColumnHeaders
          this.resultGridView.Columns["SampleType"].Visible = false;    
          // Every designer column starts hidden and receives a fixed visible index, so the order
          // Color, Position, SampleName and the rest is kept once a column is shown, whether by
          // the user or by loaded settings.
          this.resultGridView.Columns["Color"].Visible = false;
          this.resultGridView.Columns["Color"].VisibleIndex = 0;

          this.resultGridView.Columns["Position"].Visible = false;
          this.resultGridView.Columns["Position"].VisibleIndex = 1;

          this.resultGridView.Columns["SampleName"].Visible = false;
          this.resultGridView.Columns["SampleName"].VisibleIndex = 2;


          this.resultGridView.Columns["GeneName"].Visible = false;
          this.resultGridView.Columns["GeneName"].VisibleIndex = 3;

          this.resultGridView.Columns["Genotype"].Visible = false;
          this.resultGridView.Columns["Genotype"].VisibleIndex = 4;

          this.resultGridView.Columns["Dye"].Visible = false;
          this.resultGridView.Columns["Dye"].VisibleIndex = 5;

          this.resultGridView.Columns["Excluded"].Visible = false;
          this.resultGridView.Columns["Excluded"].VisibleIndex = 6;

          this.resultGridView.Columns["EPF"].Visible = false;
          this.resultGridView.Columns["EPF"].VisibleIndex = 7;

          this.resultGridView.Columns["Notes"].Visible = false;
          this.resultGridView.Columns["Notes"].VisibleIndex = 8;

          this.resultGridView.Columns["PreparationNote"].Visible = false;
          this.resultGridView.Columns["PreparationNote"].VisibleIndex = 9;

          this.resultGridView.Columns["Number"].Visible = false;
          this.resultGridView.Columns["Number"].VisibleIndex = 10;
      }

      #endregion Constructor

      /// <summary>
      /// Called when then control is loaded
      /// </summary>
      /// <param name="e">
      /// An <see cref="T:System.EventArgs"/> that contains the event data.
      /// </param>
      protected override void OnLoad(System.EventArgs e)
      {
         // The presenter fills the data source before base.OnLoad, so the grid already has rows
         // when it is laid out and when columns are fitted.
         this._presenter.OnViewReady();
         base.OnLoad(e);
         // Best fit runs only for a default layout; fitting after loaded settings would overwrite
         // the column widths the user saved.
         if (!this.isGridInitializedFromSettings)
         {
            // Dev Express call is intentional   
             ((DevExpress.XtraGrid.Views.Grid.GridView)this.grdResult.MainView).BestFitColumns();
         }
      }

      /// <summary>
      /// Gets or sets EndpointGenotyping Work Item Controller.
      /// </summary>
      /// <value>The endpoint genotyping work item controller.</value>
      public EndpointGenotypingWorkItemController EndpointGenotypingWorkItemController
      {
         get
         {
            return this.endpointGenotypingWorkItemController;
         }

         set
         {
            // A null controller is ignored, so the grid and this view keep the controller they had
            // before.
            if (value != null)
            {
               this.grdResult.AnalyticalViewsControllerBase = value;
               this.endpointGenotypingWorkItemController = value;
            }
         }
      }

      /// <summary>
      /// Handles the shifting the focus to another analysis result
      /// </summary>
      public void HandleLosingFocus()
      {
         this.resultGridView.HideCustomization();
      }

      /// <summary>
      /// Selects the series.
      /// </summary>
      /// <param name="graphIds">The graph ids.</param>
      public void SelectSeries(IEnumerable<System.Guid> graphIds)
      {
         this.grdResult.SelectSeries(graphIds);
      }

      /// <summary>
      /// This method initializes and sets the grid
      /// </summary>
      /// <param name="data">datamodel</param>
      /// <param name="dyeOrderDefinition">internal dye ordering</param>
      public void SetDataSource(EndpointGenotypingDataModel data, IEnumerable<string> dyeOrderDefinition)
      {
         this.dataModel = data;
         this.grdResult.DyeOrderDefinition = dyeOrderDefinition;
         // The data source is bound before the editor items are rebuilt, because the rename entry
         // depends on the dyes of this data model.
         this.grdResult.DataSource = this.dataModel.DataSource;
         InitGenotypeEditor();
      }

      #endregion Internal Methods

      #region Event handlers

      /// <summary>
      /// This function handles the row filters
      /// in order to avoid that the user sees the data rows
      /// that are removed via settings
      /// </summary>
      /// <param name="sender">The object, which raised the event.</param>
      /// <param name="e">The <see cref="DevExpress.XtraGrid.Views.Base.RowFilterEventArgs"/> instance containing the event data.</param>
      private void GridView_CustomRowFilter(object sender, RowFilterEventArgs e)
      {
         EndpointGenotypingDataSource dataSource = this.resultGridView.DataController.GetListSourceRow(e.ListSourceRow) as EndpointGenotypingDataSource;
         if (dataSource != null)
         {
            if (dataSource.RemovedBySettings)
            {
               // Rows removed by settings are hidden here; all other rows leave the decision to
               // the grid's normal filter, since Handled is false for them.
               e.Handled = true;
               e.Visible = false;
               return;
            }
         }

         e.Handled = false;
      }

      /// <summary>
      /// Initializes the genotype editor.
      /// The edtor is initialized depending on the number of dyes used
      /// for analysis. If only 2 dyes are used, it is added to the available
      /// genotype list.
      /// </summary>
      private void InitGenotypeEditor()
      {
         // first clear the list
         this.repItemComboBoxGenotype.Items.Clear();

         // check for exactly two dyes used in analysis
         // add or remove the renaming item in this case
         if (this.dataModel != null && this.dataModel.DyesUsedInAnalysis != null && this.dataModel.DyesUsedInAnalysis.Count == 2)
         {
            // The rename entry is offered only when exactly two dyes are used; with any other
            // count, or no data model, the combo box list stays empty.
            this.repItemComboBoxGenotype.Items.Add(Settings.Default.RenameGenotypeItemText);
         }
      }

      /// <summary>
      /// Repitem combo box genotype edit value changing.
      /// </summary>
      /// <param name="sender">The sender.</param>
      /// <param name="e">The <see cref="DevExpress.XtraEditors.Controls.ChangingEventArgs"/> instance containing the event data.</param>
      private void RepItemComboBoxGenotypeEditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
      {
         EndpointGenotypingDataSource dataSource = this.resultGridView.GetFocusedRow() as EndpointGenotypingDataSource;
         bool changeValues = false;

         // Rows without a calculated group cannot be renamed; the edit is cancelled and the old
         // value stays.
         if (dataSource != null && dataSource.CalculatedGroupType != GroupType.None)
         {
            using( GenotypeEditor genotypeEditor = new GenotypeEditor(dataSource.Genotype))
            {
               if (genotypeEditor.ShowDialog() == DialogResult.OK)
               {
                  // The new genotype is written to the row object itself; NewValue is then set
                  // from it so the editor shows the same text that was stored.
                  dataSource.Genotype = genotypeEditor.NoteText;
                  changeValues = true;
               }
            }
         }

         if (changeValues)
         {
            e.NewValue = dataSource.Genotype;
         }
         else
         {
            // Choosing the rename entry never stores the entry text itself: a closed or cancelled
            // dialog cancels the change.
            e.Cancel = true;
         }
      }

      /// <summary>
      /// Occurs before the dropdown window is shown.
      /// </summary>
      /// <param name="sender">The sender.</param>
      /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
      private void RepItemComboBoxGenotypeQueryPopUp(object sender, CancelEventArgs e)
      {
         EndpointGenotypingDataSource eds = this.resultGridView.GetFocusedRow() as EndpointGenotypingDataSource;
         // The drop-down opens only for a focused row that has a calculated group, which matches
         // the rule used when the value changes.
         if (eds == null || eds.CalculatedGroupType == GroupType.None)
         {
            e.Cancel = true;
         }
      }

      /// <summary>
      /// Handles the EditValueChanged event of the repItemComboBoxGenotype control.
      /// </summary>
      /// <param name="sender">The source of the event.</param>
      /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
      private void RepItemComboBoxGenotype_EditValueChanged( object sender, System.EventArgs e )
      {
      }
      #endregion Event handlers

      #region IUserSettingsSupport methods

      /// <summary>
      /// Gets the user settings.
      /// </summary>
      /// <returns></returns>
      public ViewUserSettingsBase GetUserSettings()
      {
         return this.resultGridView.GetUserSettings();
      }

      /// <summary>
      /// Initializes from user settings.
      /// </summary>
      /// <param name="viewUserSettings">The view user settings.</param>
      public void InitializeFromUserSettings(ViewUserSettingsBase viewUserSettings)
      {
         var gridUserSettings = viewUserSettings as Telvimex.LC120.Infrastructure.Common.Controls.Grids.GridUserSettings;
         if (gridUserSettings != null)
         {
            this.resultGridView.LoadUserSettings(gridUserSettings);
            // This flag is set once and never reset, so after settings have been loaded the grid
            // is not best fitted on later loads, even with another data source.
            isGridInitializedFromSettings = true;
         }
      }
      #endregion

      #region Controls management methods
      /// <summary>
      /// Releases unmanaged resources and performs other cleanup operations before the
      /// <see cref="T:System.ComponentModel.Component"/> is reclaimed by garbage collection.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         if (disposing)
         {
            if (this._presenter != null)
            {
               // The presenter is disposed together with the view, since the view holds the only
               // reference handed out here.
               this._presenter.Dispose();
            }

            if (this.components != null)
            {
               this.components.Dispose();
            }
         }

         base.Dispose(disposing);
      }

      /// <summary>
      /// This method is required by the Visual Studio .NET Components Designer support; the contents
      /// of this method may be modified using the .NET Visual Studio Code Editor.
      /// </summary>
      private void InitializeComponent()
      {
          System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ResultTableView));
          this.grdResult = new Telvimex.LC120.Infrastructure.Common.Controls.Grids.ResultGridBase.ResultGridControl();
          this.resultGridView = new Telvimex.LC120.Infrastructure.Common.Controls.Grids.ResultGridBase.ResultGridView();
          this.colEPF = new DevExpress.XtraGrid.Columns.GridColumn();
          this.repositoryItemTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
          this.colGenotype = new DevExpress.XtraGrid.Columns.GridColumn();
          this.repItemComboBoxGenotype = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
          ((System.ComponentModel.ISupportInitialize)(this.grdResult)).BeginInit();
          ((System.ComponentModel.ISupportInitialize)(this.resultGridView)).BeginInit();
          ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit)).BeginInit();
          ((System.ComponentModel.ISupportInitialize)(this.repItemComboBoxGenotype)).BeginInit();
          this.SuspendLayout();
          // 
          // grdResult
          // 
          this.grdResult.AnalyticalViewsControllerBase = null;
          resources.ApplyResources(this.grdResult, "grdResult");
          this.grdResult.LookAndFeel.SkinName = "CUI 30";
          this.grdResult.LookAndFeel.UseDefaultLookAndFeel = false;
          this.grdResult.MainView = this.resultGridView;
          this.grdResult.Name = "grdResult";
          this.grdResult.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repItemComboBoxGenotype,
            this.repositoryItemTextEdit});
          this.grdResult.ShellExtensionService = null;
          this.grdResult.ShellInformationProviderService = null;
          this.grdResult.ShowOnlyPredefinedDetails = true;
          this.grdResult.Tag = "Endpoint Genotyping";
          this.grdResult.ViewCollection.AddRange(new BaseView[]
                                                     {
                                                        this.resultGridView
                                                     });
          this.grdResult.WindowsProviderService = null;
          // 
          // resultGridView
          // 
          this.resultGridView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
          this.resultGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colEPF,
            this.colGenotype});
          this.resultGridView.DirtyStateManager = null;
          this.resultGridView.DyeOrderDefinition = ((System.Collections.Generic.IEnumerable<string>)(resources.GetObject("resultGridView.DyeOrderDefinition")));
          this.resultGridView.GridControl = this.grdResult;
          this.resultGridView.Name = "resultGridView";
          this.resultGridView.NotifyGridLayoutChanged = false;
          this.resultGridView.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.Click;
          this.resultGridView.OptionsSelection.EnableAppearanceFocusedRow = false;
          this.resultGridView.OptionsSelection.MultiSelect = true;
          this.resultGridView.OptionsView.ColumnAutoWidth = false;
          this.resultGridView.OptionsView.EnableAppearanceEvenRow = true;
          this.resultGridView.OptionsView.ShowGroupPanel = false;
          this.resultGridView.CustomRowFilter += new DevExpress.XtraGrid.Views.Base.RowFilterEventHandler(this.GridView_CustomRowFilter);
          // 
          // colEPF
          // 
          resources.ApplyResources(this.colEPF, "colEPF");
          this.colEPF.ColumnEdit = this.repositoryItemTextEdit;
          this.colEPF.DisplayFormat.FormatString = "n4";
          this.colEPF.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
          this.colEPF.FieldName = "EPF";
          this.colEPF.Name = "colEPF";
          this.colEPF.OptionsColumn.AllowEdit = false;
          this.colEPF.OptionsColumn.AllowFocus = false;
          // 
          // repositoryItemTextEdit
          // 
          resources.ApplyResources(this.repositoryItemTextEdit, "repositoryItemTextEdit");
          this.repositoryItemTextEdit.Name = "repositoryItemTextEdit";
          // 
          // colGenotype
          // 
          resources.ApplyResources(this.colGenotype, "colGenotype");
          this.colGenotype.ColumnEdit = this.repItemComboBoxGenotype;
          this.colGenotype.FieldName = "Genotype";
          this.colGenotype.Name = "colGenotype";
          // 
          // repItemComboBoxGenotype
          // 
          resources.ApplyResources(this.repItemComboBoxGenotype, "repItemComboBoxGenotype");
          this.repItemComboBoxGenotype.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repItemComboBoxGenotype.Buttons")))) });
          this.repItemComboBoxGenotype.Name = "repItemComboBoxGenotype";
          this.repItemComboBoxGenotype.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
          this.repItemComboBoxGenotype.QueryPopUp += new System.ComponentModel.CancelEventHandler(this.RepItemComboBoxGenotypeQueryPopUp);
          this.repItemComboBoxGenotype.EditValueChanged += new System.EventHandler(this.RepItemComboBoxGenotype_EditValueChanged);
          this.repItemComboBoxGenotype.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.RepItemComboBoxGenotypeEditValueChanging);
          // 
          // ResultTableView
          // 
          resources.ApplyResources(this, "$this");
          this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
          this.Controls.Add(this.grdResult);
          this.Name = "ResultTableView";
          ((System.ComponentModel.ISupportInitialize)(this.grdResult)).EndInit();
          ((System.ComponentModel.ISupportInitialize)(this.resultGridView)).EndInit();
          ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit)).EndInit();
          ((System.ComponentModel.ISupportInitialize)(this.repItemComboBoxGenotype)).EndInit();
          this.ResumeLayout(false);

      }
      #endregion Controls management methods

      #region Properties

      #region Control properties

      /// <summary>
      /// Gets or sets the windows service provider.
      /// </summary>
      [ServiceDependency]
      public IWindowsProviderService WindowsProviderService
      {
         get
         {
            return this.grdResult.WindowsProviderService;
         }

         set
         {
            this.grdResult.WindowsProviderService = value;
         }
      }

      /// <summary>
      /// Gets or sets the dirty state manager.
      /// </summary>
      [ServiceDependency]
      public IDirtyStateManager DirtyStateManager
      {
         get
         {
            return this.resultGridView.DirtyStateManager;
         }

         set
         {
            this.resultGridView.DirtyStateManager = value;
         }
      }

      /// <summary>
      /// Gets or sets the shell extension service.
      /// </summary>
      [ServiceDependency]
      public IShellExtensionService ShellExtensionService
      {
         get
         {
            return this.grdResult.ShellExtensionService;
         }

         set
         {
            this.grdResult.ShellExtensionService = value;
         }
      }

      /// <summary>
      /// Gets or sets the shell information provider service.
      /// </summary>
      [ServiceDependency]
      public IShellInformationProviderService ShellInformationProviderService
      {
         get
         {
            return this.grdResult.ShellInformationProviderService;
         }

         set
         {
            this.grdResult.ShellInformationProviderService = value;
         }
      }

      /// <summary>
      /// Gets or sets the presenter.
      /// </summary>
      /// <value>The presenter.</value>
      [CreateNew]
      public ResultTableViewPresenter Presenter
      {
         get { return this._presenter; }
         set
         {
            this._presenter = value;
            // The presenter is injected by the framework; setting it wires the presenter back to
            // this view, and a null value throws.
            this._presenter.View = this;
         }
      }

      #endregion

      #endregion Properties

      #region Private fields

      /// <summary>
      /// Reference to the datamodel
      /// </summary>
      private EndpointGenotypingDataModel dataModel;

      /// <summary>
      /// Endpoint genotyping work item controller.
      /// </summary>
      private EndpointGenotypingWorkItemController endpointGenotypingWorkItemController;

      /// <summary>
      /// Determines if the grid was initialized from user settings.
      /// Needed since the same grid instance can change its datasource
      /// and user settings for two differet channels
      /// </summary>
      private bool isGridInitializedFromSettings;

      /// <summary>
      /// The presenter of this view.
      /// </summary>
      private ResultTableViewPresenter _presenter;

      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components;

      /// <summary>
      /// The result grid control.
      /// </summary>
      private Telvimex.LC120.Infrastructure.Common.Controls.Grids.ResultGridBase.ResultGridControl grdResult;

      /// <summary>
      /// The result grid view.
      /// </summary>
      private Telvimex.LC120.Infrastructure.Common.Controls.Grids.ResultGridBase.ResultGridView resultGridView;

      /// <summary>
      /// The EPF column.
      /// </summary>
      private DevExpress.XtraGrid.Columns.GridColumn colEPF;

      /// <summary>
      /// The genotype column.
      /// </summary>
      private DevExpress.XtraGrid.Columns.GridColumn colGenotype;

      /// <summary>
      /// The genotype combo box editor.
      /// </summary>
      internal DevExpress.XtraEditors.Repository.RepositoryItemComboBox repItemComboBoxGenotype;

      /// <summary>
      /// The text editor of the EPF column.
      /// </summary>
      private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit;

      #endregion Private Fields
   }
}
