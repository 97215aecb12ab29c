/*
 * Shows an instrument's experiment files in a multi-select grid with status and storage icons, its
 * host name in a header label, and a footer gauge of used against maximum files. RefreshView
 * rebuilds everything from the current Instrument. Property-change notifications update only the
 * label or, for "Files", rebind the grid while keeping the scroll position and reselecting the
 * earlier files by name. Every path that settles the selection ends in ProcessFileSelection, which
 * copies the selected rows into SelectedFiles and raises SelectionChanged. The handleFileSelection
 * flag mutes the grid's focus and selection events while the data source is swapped.
 */
namespace Telvimex.LC120.InstrumentManager.Controls
{
   using DevExpress.Utils;
   using DevExpress.XtraEditors;
   using DevExpress.XtraEditors.Controls;
   using DevExpress.XtraEditors.Repository;
   using DevExpress.XtraGrid;
   using DevExpress.XtraGrid.Columns;
   using DevExpress.XtraGrid.Views.Base;
   using DevExpress.XtraGrid.Views.Grid;
   using Telvimex.LC120.ControlKit;
   using Telvimex.LC120.InstrumentManager.Model;
   using Telvimex.LC120.InstrumentManager.Model.Interfaces;
   using Telvimex.LC120.InstrumentManager.Properties;
   using System;
   using System.Collections.Generic;
   using System.ComponentModel;
   using System.Drawing;
   using System.Linq;

   public class InstrumentFilesViewer : InstrumentPropertyViewer
   {
      private IContainer components;
      private LcPanel instrFileBrowserHeader;
      private LcPanel instrFileBrowserFooter;
      private GridControl instrFilesGridControl;
      private GridView instrFileListView;
      private GridColumn colName;
      private GridColumn colDate;
      private GridColumn colStatus;
      private GridColumn colStorage;
      private LabelControl lblInsttrName;
      private LabelControl lblSpace;
      private AvailableSpaceView availableSpaceView;

      /// <summary>
      /// While false, FileFocusChanged and FileSelectionChanged ignore grid events. It is cleared
      /// only around the data-source swap in the "Files" case, so rebinding raises no
      /// SelectionChanged for half-built state.
      /// </summary>
      private bool handleFileSelection = true;
      
      // Selected file collection.
      private IEnumerable<IExperimentFile> selectedFiles = new List<IExperimentFile>();

      #region File Selection Changes

      // Handling the file selection notification.
      public event EventHandler<EventArgs> SelectionChanged;

      #endregion

      /// <summary>
      /// Gets and sets the maximum size of the instrument device.
      /// </summary>
      public Int32 MaximumFiles
      {
         // Writes straight through to the footer gauge, whose Used value RefreshView and the
         // "Files" case set to the file count.
         get { return this.availableSpaceView.Maximum; }
         set { this.availableSpaceView.Maximum = value; }
      }

      /// <summary>
      /// Gets the currently selected files of the <see cref="Instrument"/>.
      /// </summary>
      public IEnumerable<IExperimentFile> SelectedFiles
      {
         // Holds the list built by the last ProcessFileSelection and starts empty. An entry is
         // null if its grid row is not an IExperimentFile, because the rows are cast with "as".
         get { return this.selectedFiles; }
      }

      public InstrumentFilesViewer()
      {
         this.InitializeComponent();
      }

      public override void RefreshView()
      {
         // Rebinds from scratch and, unlike the "Files" case, does not restore the earlier
         // selection. Listeners get SelectionChanged on every refresh, even when Instrument is
         // null.
         base.RefreshView();

         if (this.Instrument != null)
         {
            this.lblInsttrName.Text = this.Instrument.IpHost;
            this.instrFilesGridControl.DataSource = this.Instrument.Files;
            this.instrFilesGridControl.ResetBindings();
            this.ProcessFileSelection();

            if (this.Instrument.Files != null)
            {
               // Count() walks the whole sequence, and a null Files shows as zero used.
               this.availableSpaceView.Used = this.Instrument.Files.Count();
            }
            else
            {
               this.availableSpaceView.Used = 0;
            }
         }
         else
         {
            this.lblInsttrName.Text = String.Empty;
            this.instrFilesGridControl.DataSource = null;
            this.instrFilesGridControl.ResetBindings();
            this.ProcessFileSelection();
            this.availableSpaceView.Used = 0;
         }
      }

      protected override void OnInstrumentPropertyChanged(object sender, PropertyChangedEventArgs e)
      {
         base.OnInstrumentPropertyChanged(sender, e);

         if (e != null)
         {
            switch (e.PropertyName)
            {
               case "IpHost":
                  this.lblInsttrName.Text = this.Instrument.IpHost;
                  break;
               case "Files":
                  // The names are captured before rebinding. Select is lazy, but it runs over the
                  // list object held now, and ProcessFileSelection assigns a new list rather than
                  // changing this one, so the old names survive.
                  var filesToSelect = this.selectedFiles.Select(item => item.Name);

                  this.handleFileSelection = false;
                  // The top visible row is saved and restored so that replacing DataSource does
                  // not scroll the list back to the start.
                  var targetRow = this.instrFileListView.TopRowIndex;
                  this.instrFilesGridControl.DataSource = this.Instrument.Files;
                  this.instrFileListView.TopRowIndex = targetRow;
                  // Clearing happens while the flag is false, so the grid's selection event does
                  // not reach ProcessFileSelection.
                  this.instrFileListView.ClearSelection();
                  this.handleFileSelection = true;

                  this.instrFilesGridControl.ResetBindings();
                  
                  // With an earlier selection, SelectFiles changes selection and focus through the
                  // grid, whose events now reach ProcessFileSelection because the flag is set
                  // again. Otherwise ProcessFileSelection is called directly, so listeners still
                  // hear of the new list.
                  if (filesToSelect != null && filesToSelect.Any())
                  {
                     this.SelectFiles(filesToSelect);
                  }
                  else
                  {
                     this.ProcessFileSelection();
                  }

                  if (this.Instrument.Files != null)
                  {
                     this.availableSpaceView.Used = this.Instrument.Files.Count();
                  }
                  else
                  {
                     this.availableSpaceView.Used = 0;
                  }
                  break;
            }
         }
      }

      protected override void OnLoad(EventArgs e)
      {
         base.OnLoad(e);

         #region Dependency Creation

         // This adds an image combo editor to the grid's repository for the Status column. The
         // order of the AddImage calls sets indices 0 to 3, which the items below refer to. Error,
         // Aborted and Undefined all share image 3.
         RepositoryItemImageComboBox expStateImageCombo = this.instrFilesGridControl.RepositoryItems.Add("ImageComboBoxEdit") as RepositoryItemImageComboBox;
         Telvimex.LC120.Core.DisposeHelper.SafePerformAction<ImageCollection>((out ImageCollection expStateImages) =>
         {
            expStateImages = new ImageCollection();
            expStateImages.AddImage(Resources.expstate_processed);
            expStateImages.AddImage(Resources.expstate_unprocessed);
            expStateImages.AddImage(Resources.expstate_running  );
            expStateImages.AddImage(Resources.expstate_error    );
            expStateImageCombo.LargeImages = expStateImages;
         });
         expStateImageCombo.Items.Add(new ImageComboBoxItem() { Value = ExperimentStatus.Processed   , ImageIndex = 0 });
         expStateImageCombo.Items.Add(new ImageComboBoxItem() { Value = ExperimentStatus.Unprocessed , ImageIndex = 1 });
         expStateImageCombo.Items.Add(new ImageComboBoxItem() { Value = ExperimentStatus.Running     , ImageIndex = 2 });
         expStateImageCombo.Items.Add(new ImageComboBoxItem() { Value = ExperimentStatus.Error       , ImageIndex = 3 });
         expStateImageCombo.Items.Add(new ImageComboBoxItem() { Value = ExperimentStatus.Aborted     , ImageIndex = 3 });
         expStateImageCombo.Items.Add(new ImageComboBoxItem() { Value = ExperimentStatus.Undefined   , ImageIndex = 3 });
         expStateImageCombo.GlyphAlignment = HorzAlignment.Center;
         this.colStatus.ColumnEdit = expStateImageCombo;

         // The Storage column uses the same scheme. Undefined shows the fourth image, at index 3.
         RepositoryItemImageComboBox storageImageCombo = this.instrFilesGridControl.RepositoryItems.Add("ImageComboBoxEdit") as RepositoryItemImageComboBox;
         Telvimex.LC120.Core.DisposeHelper.SafePerformAction<ImageCollection>((out ImageCollection storageImages) =>
         {
            storageImages = new ImageCollection();
            storageImages.AddImage(Resources.storage_hdd  );
            storageImages.AddImage(Resources.storage_usb  );
            storageImages.AddImage(Resources.storage_all  );
            storageImages.AddImage(Resources.storage_async);
            storageImageCombo.LargeImages = storageImages;
         });
         storageImageCombo.Items.Add(new ImageComboBoxItem() { Value = StorageType.Hdd       , ImageIndex = 0 });
         storageImageCombo.Items.Add(new ImageComboBoxItem() { Value = StorageType.Usb       , ImageIndex = 1 });
         storageImageCombo.Items.Add(new ImageComboBoxItem() { Value = StorageType.All       , ImageIndex = 2 });
         storageImageCombo.Items.Add(new ImageComboBoxItem() { Value = StorageType.Undefined , ImageIndex = 3 });
         storageImageCombo.GlyphAlignment = HorzAlignment.Center;
         this.colStorage.ColumnEdit = storageImageCombo;
         #endregion

         #region Event Registration
         // Handlers are attached in OnLoad, so grid focus and selection changes before the control
         // loads are not reported.
         this.instrFileListView.FocusedRowChanged += this.FileFocusChanged;
         this.instrFileListView.SelectionChanged  += this.FileSelectionChanged;
         #endregion
      }

      /// <summary>
      /// Collects the files of the selected grid rows and raises the
      /// <see cref="SelectionChanged"/> notification.
      /// </summary>
      private void ProcessFileSelection()
      {
         // Query the seleted row indices.
         int[] selectedRows = this.instrFileListView.GetSelectedRows();
         // GetSelectedRows returns row handles, and each handle is turned back into its bound
         // file. For example, handles 0 and 2 selected give a two-item list of those files, in the
         // order the grid returns.
         var files = selectedRows.Select(item => this.instrFileListView.GetRow(item) as IExperimentFile).ToList();
         this.selectedFiles = files;

         
         // Raised on every call, even when the selection is the same as before.
         if (this.SelectionChanged != null)
         {
            this.SelectionChanged(this, new EventArgs());
         }
      }

      private void SelectFiles(IEnumerable<String> names)
      {
         // Positions in Instrument.Files are treated as visible row indices via GetRowHandle, so
         // this relies on the grid showing files in source order. For example, files A, B, C with
         // names {A, C} select indices 0 and 2. Duplicate names select every match.
         if (this.Instrument != null && this.Instrument.Files != null)
         {
            List<int> rowIndices = new List<int>();
            for (Int32 loop = 0; loop < this.Instrument.Files.Count(); loop++)
            {
               if (names.Contains(this.Instrument.Files.ElementAt(loop).Name))
               {
                  rowIndices.Add(loop);
               }
            }

            // BeginSelection and EndSelection batch the clear and the per-row selects into one
            // selection update.
            this.instrFileListView.BeginSelection();

            this.instrFileListView.ClearSelection();
            foreach (Int32 item in rowIndices)
            {
               this.instrFileListView.SelectRow(this.instrFileListView.GetRowHandle(item));
            }

            if (rowIndices.Any())
            {
               // Focus moves to the first matched row. If nothing matches, the focus is left
               // unchanged.
               this.instrFileListView.FocusedRowHandle = this.instrFileListView.GetRowHandle(rowIndices.First());
            }

            this.instrFileListView.EndSelection();
         }
      }

      /// <summary>
      /// Focus moves count as selection changes too, and both handlers funnel into
      /// ProcessFileSelection.
      /// </summary>
      private void FileFocusChanged(object sender, FocusedRowChangedEventArgs e)
      {
         if (this.handleFileSelection)
         {
            // Update the ui elements.
            this.ProcessFileSelection();
         }
      }

      private void FileSelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
      {
         if (this.handleFileSelection)
         {
            // Update the ui elements.
            this.ProcessFileSelection();
         }
      }

      protected override void Dispose(bool disposing)
      {
         // The designer container is released only on explicit disposal, then base cleanup runs.
         if (disposing && this.components != null)
         {
            this.components.Dispose();
         }
         base.Dispose(disposing);
      }

      /// <summary>
      /// Layout text comes from resources. The four columns bind by FieldName to Name,
      /// ModifiedDate, Status and Storage, and are read-only and not focusable. MultiSelect lets
      /// SelectedFiles hold several files.
      /// </summary>
      private void InitializeComponent()
      {
         ComponentResourceManager resources = new ComponentResourceManager(typeof(InstrumentFilesViewer));
         this.instrFileBrowserHeader = new LcPanel();
         this.lblInsttrName = new LabelControl();
         this.availableSpaceView = new AvailableSpaceView();
         this.lblSpace = new LabelControl();
         this.instrFileBrowserFooter = new LcPanel();
         this.instrFilesGridControl = new GridControl();
         this.instrFileListView = new GridView();
         this.colName = new GridColumn();
         this.colDate = new GridColumn();
         this.colStatus = new GridColumn();
         this.colStorage = new GridColumn();
         ((ISupportInitialize)this.instrFileBrowserHeader).BeginInit();
         this.instrFileBrowserHeader.SuspendLayout();
         ((ISupportInitialize)this.instrFileBrowserFooter).BeginInit();
         this.instrFileBrowserFooter.SuspendLayout();
         ((ISupportInitialize)this.instrFilesGridControl).BeginInit();
         ((ISupportInitialize)this.instrFileListView).BeginInit();
         this.SuspendLayout();
         // 
         // instrFileBrowserHeader
         // 
         this.instrFileBrowserHeader.Appearance.BackColor = Color.FromArgb(195, 213, 233);
         this.instrFileBrowserHeader.Appearance.Options.UseBackColor = true;
         this.instrFileBrowserHeader.Controls.Add(this.lblInsttrName);
         resources.ApplyResources(this.instrFileBrowserHeader, "instrFileBrowserHeader");
         this.instrFileBrowserHeader.LookAndFeel.SkinName = "CUI 30";
         this.instrFileBrowserHeader.LookAndFeel.UseDefaultLookAndFeel = false;
         this.instrFileBrowserHeader.Name = "instrFileBrowserHeader";
         // 
         // lblInsttrName
         // 
         resources.ApplyResources(this.lblInsttrName, "lblInsttrName");
         this.lblInsttrName.AutoEllipsis = true;
         this.lblInsttrName.Name = "lblInsttrName";
         // 
         // availableSpaceView
         // 
         resources.ApplyResources(this.availableSpaceView, "availableSpaceView");
         this.availableSpaceView.Name = "availableSpaceView";
         // 
         // lblSpace
         // 
         resources.ApplyResources(this.lblSpace, "lblSpace");
         this.lblSpace.Name = "lblSpace";
         // 
         // instrFileBrowserFooter
         // 
         this.instrFileBrowserFooter.Appearance.BackColor = Color.FromArgb(195, 213, 233);
         this.instrFileBrowserFooter.Appearance.Options.UseBackColor = true;
         this.instrFileBrowserFooter.Controls.Add(this.availableSpaceView);
         this.instrFileBrowserFooter.Controls.Add(this.lblSpace);
         resources.ApplyResources(this.instrFileBrowserFooter, "instrFileBrowserFooter");
         this.instrFileBrowserFooter.LookAndFeel.SkinName = "CUI 30";
         this.instrFileBrowserFooter.LookAndFeel.UseDefaultLookAndFeel = false;
         this.instrFileBrowserFooter.Name = "instrFileBrowserFooter";
         // 
         // instrFilesGridControl
         // 
         resources.ApplyResources(this.instrFilesGridControl, "instrFilesGridControl");
         this.instrFilesGridControl.LookAndFeel.SkinName = "CUI 30";
         this.instrFilesGridControl.LookAndFeel.UseDefaultLookAndFeel = false;
         this.instrFilesGridControl.MainView = this.instrFileListView;
         this.instrFilesGridControl.Name = "instrFilesGridControl";
         this.instrFilesGridControl.ViewCollection.AddRange(new BaseView[] { this.instrFileListView });
         // 
         // instrFileListView
         // 
         this.instrFileListView.Columns.AddRange(new GridColumn[] { this.colName, this.colDate, this.colStatus, this.colStorage });
         this.instrFileListView.GridControl = this.instrFilesGridControl;
         this.instrFileListView.Name = "instrFileListView";
         this.instrFileListView.OptionsSelection.MultiSelect = true;
         this.instrFileListView.OptionsView.ShowGroupPanel = false;
         this.instrFileListView.OptionsView.ShowIndicator = false;
         // 
         // colName
         // 
         resources.ApplyResources(this.colName, "colName");
         this.colName.FieldName = "Name";
         this.colName.Name = "colName";
         this.colName.OptionsColumn.AllowEdit = false;
         this.colName.OptionsColumn.AllowFocus = false;
         // 
         // colDate
         // 
         resources.ApplyResources(this.colDate, "colDate");
         this.colDate.DisplayFormat.FormatString = "dd-MMM-yyyy HH:mm";
         this.colDate.DisplayFormat.FormatType = FormatType.DateTime;
         this.colDate.FieldName = "ModifiedDate";
         this.colDate.Name = "colDate";
         this.colDate.OptionsColumn.AllowEdit = false;
         this.colDate.OptionsColumn.AllowFocus = false;
         // 
         // colStatus
         // 
         resources.ApplyResources(this.colStatus, "colStatus");
         this.colStatus.FieldName = "Status";
         this.colStatus.Name = "colStatus";
         this.colStatus.OptionsColumn.AllowEdit = false;
         this.colStatus.OptionsColumn.AllowFocus = false;
         // 
         // colStorage
         // 
         resources.ApplyResources(this.colStorage, "colStorage");
         this.colStorage.FieldName = "Storage";
         this.colStorage.Name = "colStorage";
         this.colStorage.OptionsColumn.AllowEdit = false;
         this.colStorage.OptionsColumn.AllowFocus = false;
         // 
         // InstrumentFilesViewer
         // 
         resources.ApplyResources(this, "$this");
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add(this.instrFilesGridControl);
         this.Controls.Add(this.instrFileBrowserFooter);
         this.Controls.Add(this.instrFileBrowserHeader);
         this.LookAndFeel.SkinName = "CUI 30";
         this.LookAndFeel.UseDefaultLookAndFeel = false;
         this.Name = "InstrumentFilesViewer";
         ((ISupportInitialize)this.instrFileBrowserHeader).EndInit();
         this.instrFileBrowserHeader.ResumeLayout(false);
         ((ISupportInitialize)this.instrFileBrowserFooter).EndInit();
         this.instrFileBrowserFooter.ResumeLayout(false);
         this.instrFileBrowserFooter.PerformLayout();
         ((ISupportInitialize)this.instrFilesGridControl).EndInit();
         ((ISupportInitialize)this.instrFileListView).EndInit();
         this.ResumeLayout(false);
      }
   }
}
