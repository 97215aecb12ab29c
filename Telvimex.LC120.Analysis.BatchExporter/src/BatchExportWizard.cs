/*
 * Serves as a wizard dialog that walks the user through three pages: choosing a batch result type,
 * collecting experiment files from a folder browser into an export list, and picking analyses and
 * an output file before export runs. The form is a passive view for BatchExportWizardPresenter,
 * which is injected through the Presenter property and gets its View set to this form there;
 * control events are forwarded to the presenter, and the presenter pushes data back through the
 * IBatchExportWizard members. The close flag, set only by CloseDialog, makes the closing paths
 * close the form and makes the list, progress and read-only setters skip their control updates.
 * The Presenter property must be set before the form loads, because OnLoad calls the presenter.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraWizard;
using LogicNP.FileViewControl;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Telvimex.DMCore.CUI;
using Telvimex.LC120.Analysis.BatchExporter.DataModel;
using Telvimex.LC120.Analysis.BatchExporter.Interface;
using Telvimex.LC120.Analysis.BatchExporter.Views.BatchExportWizard;
using Telvimex.LC120.Analysis.BatchExporter.Properties;
using Telvimex.LC120.Analysis.Interface;
using Telvimex.LC120.ControlKit;
using Telvimex.LC120.Infrastructure.Interface.Services;

namespace Telvimex.LC120.Analysis.BatchExporter
{
    /// <summary>
    /// Description of BatchExportWizard.
    /// </summary>
    [SmartPart]
    public partial class BatchExportWizard : DevExpress.XtraEditors.XtraForm, IBatchExportWizard
    {
        #region Fields

        /// <summary>
        /// Static, so the folder chosen in the output save dialog is remembered by every later
        /// wizard instance in the process; it starts as null, in which case the dialog picks its
        /// own folder.
        /// </summary>
        private static string lastExportOutputDirectory;

        /// <summary>
        /// Becomes true only through CloseDialog and never goes back to false; the closing handlers
        /// read it after calling the presenter to learn whether the presenter agreed to close.
        /// </summary>
        private bool close;

        /// <summary>
        /// Icon and image-list index taken from the first file added to the export list; every
        /// later file reuses the same index instead of adding another icon.
        /// </summary>
        private Tuple<Icon, int> experimentfilesIcon;

        /// <summary>
        /// The same list instance is bound to the analysis list box from the constructor on, so it
        /// is changed in place rather than replaced.
        /// </summary>
        private readonly List<AnalysisBatchInformation> analysisInformationList = new List<AnalysisBatchInformation>();

        /// <summary>
        /// Passed to the file browser as its filter pattern when the browser is created.
        /// </summary>
        private readonly string filterPattern = "*.lc96p";

        /// <summary>
        /// Button that stands in for the wizard's own Finish button, placed at the Finish button's
        /// bounds by WizardControl_CustomizeCommandButtons.
        /// </summary>
        private WizardButton exportButton;
        /// <summary>
        /// Filled only once WizardControl_CustomizeCommandButtons has seen a visible Finish button;
        /// the IsExportPageReadOnly setter hides it again.
        /// </summary>
        private ButtonInfo originalFinishButton;

        /// <summary>
        /// Stays null until the files page is first shown, because the browser is built lazily in
        /// WizardControl_SelectedPageChanged.
        /// </summary>
        private FileBrowser fileBrowser;

        /// <summary>
        /// Holds a directory set before the browser exists, so InitializeFileBrowser can apply it
        /// when the browser is created.
        /// </summary>
        private string selectedDirectory = null;

        private BatchExportWizardPresenter presenter;

        #endregion

        #region Initalization

        /// <summary>
        /// Initializes a new instance of the BatchExportWizard class.
        /// </summary>
        public BatchExportWizard()
        {
            // The export button is built in code rather than in the designer; it only appears once
            // it is added to the wizard's controls.
            this.InitializeComponent();
            this.exportButton = new WizardButton();
            this.exportButton.Text = BatchExportWizardResources.ExportButtonTitle;
            this.exportButton.Click += this.ExportButton_Click;
            // Binds the list box to the list instance itself, so later changes must go through
            // ResetBindings to show up.
            this.analysisInformationBindingSource.DataSource = this.analysisInformationList;
        }

        #endregion

        #region Properties
        
#pragma warning disable 649
        // ReSharper disable UnusedMember.Global

        /// <summary>
        /// Gets or sets shell service.
        /// </summary>
        [ServiceDependency]
        public IShellExtensionService ShellExtensionService { get; set; }

        /// <summary>
        /// Gets or sets the windows provider service.
        /// </summary>
        [ServiceDependency]
        public IWindowsProviderService WindowsProviderService { get; set; }
        
        // ReSharper restore UnusedMember.Global
#pragma warning restore 649
        
        #endregion

        #region Event Handling Methods

        /// <summary>
        /// Called when form is loaded.
        /// </summary>
        /// <param name="e">The e.</param>
        protected override void OnLoad(EventArgs e)
        {
            // Runs before base.OnLoad, which raises the Load event, so the presenter has set up
            // the view before BatchExportWizardLoad runs.
            this.presenter.OnViewReady();
            base.OnLoad(e);
        }

        /// <summary>
        /// Handles the Click event of the AddFilesSimpleButton control.
        /// </summary>
        private void AddFilesSimpleButton_Click(object sender, EventArgs e)
        {
            this.presenter.FilesAdditionPerformed();
        }

        /// <summary>
        /// Hanldes the ItemCheck event of the AnalysisCheckedListBoxControl control.
        /// </summary>
        private void AnalysisCheckedListBoxControl_ItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
        {
            // List box indexes follow the order of analysisInformationList; Skip and
            // FirstOrDefault give null for an index past the end, and then the check is ignored.
            var analysis = this.analysisInformationList.Skip(e.Index).FirstOrDefault();
            if (analysis != null)
            {
                analysis.Included = e.State == CheckState.Checked;
            }
        }

        /// <summary>
        /// Handles the FormClosing event of the BatchExportWizard control.
        /// </summary>
        private void BatchExportWizard_FormClosing(object sender, FormClosingEventArgs e)
        {
            // On the first pass the presenter may call CloseDialog; if it does, the flag turns
            // true and Close is requested, so this branch is skipped on any later pass.
            if (!this.close)
            {
                this.presenter.DialogClosing();

                if (this.close)
                {
                    this.Close();
                }
            }
        }

        /// <summary>
        /// Handles the Click event of the ExportButton control.
        /// </summary>
        private void ExportButton_Click(object sender, EventArgs e)
        {
            this.presenter.ExportInvoked();
        }

        /// <summary>
        /// Fired when selection in the browser has been changed.
        /// </summary>
        private void FileBrowser_SelectionChanged(object sender, EventArgs<IEnumerable<FileInfo>> e)
        {
            // The Add button is enabled only while the browser has at least one file selected.
            this.addFilesSimpleButton.Enabled = e.Data.Count() > 0;
        }

        /// <summary>
        /// Handles the AfterItemAdd event of the FilesToExportView control.
        /// </summary>
        private void FilesToExportView_AfterItemAdd(object sender, FileViewEventArgs e)
        {
            // Only items made through AddCustomItem are kept; any item the file view adds on its
            // own is deleted right away, so the list holds just the files passed to
            // AddFilesToExport.
            if (!e.Item.IsCustom())
            {
                e.Item.Delete();
            }
        }

        /// <summary>
        /// Handles the AfterSelectionChange event of the FilesToExportView control.
        /// </summary>
        private void FilesToExportView_AfterSelectionChange(object sender, FileViewEventArgs e)
        {
            // Remove is enabled only while at least one list item is selected.
            this.removeFilesSimpleButton.Enabled = this.filesToExportView.SelectedItems.OfType<ListItem>().Count() > 0;
        }

        /// <summary>
        /// Handles the <see cref="ButtonEdit.ButtonClick"/> event of <see cref="outputFileButtonEdit"/>.
        /// </summary>
        private void OutputFileButtonEdit_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            using (var dialog = new SaveFileDialog())
            {
                // On first use the static directory is null, so the dialog opens in its own
                // default folder.
                dialog.InitialDirectory = lastExportOutputDirectory;
                dialog.Filter = Settings.Default.OutputFileFilter;

                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // The edit box is read-only, so this dialog and the OutputFilePath setter are
                    // the ways it gets a path.
                    this.outputFileButtonEdit.EditValue = dialog.FileName;

                    lastExportOutputDirectory = Path.GetDirectoryName(dialog.FileName);
                }
            }
        }

        /// <summary>
        /// Handles the Click event of the RemoveFilesSimpleButton control.
        /// </summary>
        private void RemoveFilesSimpleButton_Click(object sender, EventArgs e)
        {
            // The presenter decides what to remove, reading SelectedFiles and then calling
            // RemoveFilesToExport.
            this.presenter.FilesRemovalPerformed();
        }

        /// <summary>
        /// Fired when <see cref="ToolTipController"/> needs to displayed a tooltip.
        /// </summary>
        private void ToolTipController_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            if (e.SelectedControl == this.analysisCheckedListBoxControl)
            {
                // A negative index means the mouse is not over any item, so no tooltip is given.
                var index = this.analysisCheckedListBoxControl.IndexFromPoint(e.ControlMousePosition);
                if (index < 0)
                {
                    return;
                }

                var analysis = (AnalysisBatchInformation)this.analysisCheckedListBoxControl.GetItem(index);
                // The analysis object is the tooltip's identity and the full experiment file path
                // is its text, so hovering an entry shows where its file lies.
                e.Info = new ToolTipControlInfo(analysis, analysis.ExperimentFileInfo.FullName);
            }
        }

        /// <summary>
        /// Handles the <see cref="WizardControl.CancelClick"/> event of <see cref="wizardControl"/>.
        /// </summary>
        private void WizardControl_CancelClick(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Stops the wizard from acting on Cancel by itself; the presenter decides, and the
            // form closes only if the presenter called CloseDialog.
            e.Cancel = true;

            this.presenter.CancelClicked();

            if (this.close)
            {
                this.Close();
            }
        }

        /// <summary>
        /// Customizes command buttons.
        /// </summary>
        private void WizardControl_CustomizeCommandButtons(object sender, CustomizeCommandButtonsEventArgs e)
        {
            // When the wizard shows its Finish button, the button is hidden and the export button
            // is put at the same place and size, so the user sees Export instead of Finish.
            if (e.FinishButton.Visible)
            {
                e.FinishButton.Visible = false;
                this.originalFinishButton = e.FinishButton;

                this.exportButton.Bounds = new Rectangle(e.FinishButton.Location, e.FinishButton.Size);
                this.wizardControl.Controls.Add(this.exportButton);
                this.exportButton.Focus();
            }
            else
            {
                // On pages without a Finish button the export button is taken off the wizard,
                // guarded by Contains so a repeat call does nothing.
                if (this.wizardControl.Controls.Contains(this.exportButton))
                {
                    this.wizardControl.Controls.Remove(this.exportButton);
                }
            }
        }

        /// <summary>
        /// Handles the <see cref="WizardControl.SelectedPageChanged"/> event of <see cref="wizardControl"/>.
        /// </summary>
        private void WizardControl_SelectedPageChanged(object sender, WizardPageChangedEventArgs e)
        {
            // Each page sets its own window title and tells the presenter it is showing; the first
            // two pages both report through InitializationPageDisplayed.
            if (e.Page == this.analysisTypeSelectionWizardPage)
            {
                this.Text = BatchExportWizardResources.AnalysisSelectionWizardTitle;
                this.presenter.InitializationPageDisplayed();
            }
            else if (e.Page == this.filesSelectionWizardPage)
            {
                // The browser is built only on the first visit to the files page; a later visit
                // reuses it and keeps its folder and selection.
                if (this.fileBrowser == null)
                {
                    WindowsProviderService.ShowWaitCursor = true;
                    // The finally block turns the wait cursor off even when building the browser
                    // throws.
                    try
                    {
                        this.InitializeFileBrowser();
                    }
                    finally
                    {
                        WindowsProviderService.ShowWaitCursor = false;
                    }
                }

                this.Text = BatchExportWizardResources.FilesSelectionWizardTitle;
                this.presenter.InitializationPageDisplayed();
            }
            else if (e.Page == this.exportWizardPage)
            {
                this.Text = BatchExportWizardResources.ExportWizardPageTitle;
                this.presenter.ExportPageDisplayed();
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Initializes <see cref="FileBrowser"/> instance.
        /// </summary>
        private void InitializeFileBrowser()
        {
            // Starts at zero size and is then docked to fill, so its size comes from the panel and
            // not from a default.
            this.fileBrowser = new FileBrowser();
            this.fileBrowser.Size = new System.Drawing.Size(0, 0);
            this.fileBrowser.SelectionChanged += this.FileBrowser_SelectionChanged;
            this.fileBrowser.FileFilterPattern = this.filterPattern;

            // A directory handed over by SetDefaultExperimentsDirectory before the browser existed
            // is applied here; blank or whitespace leaves the browser's own start folder.
            if (!string.IsNullOrWhiteSpace(this.selectedDirectory))
            {
                this.fileBrowser.SelectedDirectory = this.selectedDirectory;
            }

            this.folderBrowserGroupPanel.Controls.Add(this.fileBrowser);
            this.fileBrowser.Dock = DockStyle.Fill;
            // Bringing the fill-docked browser to the front makes WinForms lay it out last, so it
            // takes only the space left by the panel's other docked children.
            this.fileBrowser.BringToFront();
        }

        #endregion

        #region IBatchExportWizard

        /// <summary>
        /// Gets <see cref="AnalysisBatchInformation"/> records.
        /// </summary>
        public IEnumerable<AnalysisBatchInformation> AnalysisBatchInformationList
        {
            get
            {
                return this.analysisInformationList;
            }
            set
            {
                // Once closing has begun the new list is ignored, so nothing is rebound on a
                // closing form.
                if (this.close)
                {
                    return;
                }

                // Clearing and refilling the existing instance keeps the binding source on the
                // same list; a null value just leaves the list empty.
                this.analysisInformationList.Clear();
                if (value != null)
                {
                    this.analysisInformationList.AddRange(value);
                }

                // The bound list is changed in place, so the list box is told to read it again.
                this.analysisInformationBindingSource.ResetBindings(false);

                // Every analysis starts checked and nothing is selected after a refill.
                this.analysisCheckedListBoxControl.CheckAll();
                this.analysisCheckedListBoxControl.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Gets current progress value.
        /// </summary>
        public int CurrentProgress
        {
            get
            {
                // Assumes EditValue holds a boxed int, as FinishProgress and UpdateProgress store.
                return (int)this.progressBarControl.EditValue;
            }
        }

        /// <summary>
        /// Gets selected files to export.
        /// </summary>
        public IEnumerable<FileInfo> FilesToExport
        {
            get
            {
                // Each item's UserData is the FileInfo stored by AddFilesToExport; ToArray returns
                // a snapshot, so later list changes do not alter a result already returned.
                return this.filesToExportView.Items
                           .OfType<ListItem>()
                           .Select(p => (FileInfo)p.UserData)
                           .ToArray();
            }
        }

        /// <summary>
        /// Gets or sets value indicating whether export wizard page has read-only mode.
        /// </summary>
        /// <exception cref="InvalidOperationException">Thrown when trying to change read-only mode and export page is not selected.</exception>
        public bool IsExportPageReadOnly
        {
            get
            {
                // Read-only mode is read from the analysis list's Enabled state, which the setter
                // keeps in step with the other export controls.
                return !this.analysisCheckedListBoxControl.Enabled;
            }
            set
            {
                // Throws unless the export page is the current page, even when the form is
                // closing.
                if (this.wizardControl.SelectedPage != this.exportWizardPage)
                {
                    throw new InvalidOperationException("Read-only mode switching is supported only if export page is selected.");
                }

                if (!this.close)
                {
                    // Read-only mode locks the analysis choice, the output file, the Back button
                    // and the export button together.
                    this.analysisCheckedListBoxControl.Enabled = !value;
                    this.outputFileButtonEdit.Enabled = !value;
                    this.exportWizardPage.AllowBack = !value;
                    this.exportButton.Enabled = !value;

                    // Hides the wizard's own Finish button again so it does not show in place of
                    // the export button.
                    this.originalFinishButton.Visible = false;
                }

            }
        }

        /// <summary>
        /// Gets output file path for batch export.
        /// </summary>
        public string OutputFilePath
        {
            get
            {
                // Holds null until a path is chosen or set.
                return (string)this.outputFileButtonEdit.EditValue;
            }

            set
            {
                this.outputFileButtonEdit.EditValue = value;
            }
        }

        /// <summary>
        /// Gets <see cref="IBatchResultType"/> chosen to export.
        /// </summary>
        public IBatchResultType SelectedBatchResultType
        {
            get
            {
                // Each radio item's value is the IBatchResultType added by SetAnalysisResultTypes,
                // so the cast returns the chosen type.
                return (IBatchResultType)this.analysisTypesRadioGroup.EditValue;
            }
        }

        /// <summary>
        /// Gets files selected in <see cref="FileBrowser"/> control.
        /// </summary>
        public IEnumerable<FileInfo> SelectedBrowserFiles
        {
            get
            {
                // Before the files page has been shown there is no browser, and an empty sequence
                // is returned.
                var files = new FileInfo[0] as IEnumerable<FileInfo>;
                if (this.fileBrowser != null)
                {
                    files = this.fileBrowser.SelectedFiles;
                }

                return files;
            }
        }

        /// <summary>
        /// Gets currently selected files to export.
        /// </summary>
        public IEnumerable<FileInfo> SelectedFiles
        {
            get
            {
                // Same projection as FilesToExport, but over the selected list items only.
                return this.filesToExportView.SelectedItems
                    .OfType<ListItem>()
                    .Select(p => (FileInfo)p.UserData)
                    .ToArray();
            }
        }

        /// <summary>
        /// Adds specified files to the file list.
        /// </summary>
        public void AddFilesToExport(IEnumerable<FileInfo> files)
        {
            // A null sequence throws; an empty one adds nothing.
            if (files == null)
            {
                throw new ArgumentNullException("files");
            }

            foreach (var file in files)
            {
                // FilesToExport is read again for each file, so a path already listed, or repeated
                // in the same input, is skipped; for example passing a.lc96p twice adds one item.
                if (FilesToExport.Select(f => f.FullName).Contains(file.FullName))
                {
                    continue;
                }

                var fileItem = this.filesToExportView.AddCustomItem(file.Name, 0);
                fileItem.UserData = file;

                if (this.experimentfilesIcon == null)
                {
                    // The first added file supplies the icon; this uses fileBrowser, which exists
                    // only after the files page has been shown.
                    var icon = this.fileBrowser.GetIcon(file);
                    var iconIndex = this.filesToExportView.AddCustomIcon(icon, FileViewImageLists.Tile);
                    fileItem.IconIndex = iconIndex;
                    this.experimentfilesIcon = new Tuple<Icon, int>(icon, iconIndex);
                }
                else
                {
                    // Later files share the cached icon index, so only one icon is added to the
                    // view.
                    fileItem.IconIndex = this.experimentfilesIcon.Item2;
                }
            }
        }

        /// <summary>
        /// Closes view.
        /// </summary>
        public void CloseDialog()
        {
            // Only sets the flag; the callers in the closing handlers then call Close themselves.
            this.close = true;
        }

        /// <summary>
        /// Finishes progress.
        /// </summary>
        public void FinishProgress()
        {
            if (!this.close)
            {
                // Resets the bar to an untitled 0 of 1 after a run.
                this.progressBarControl.Properties.ShowTitle = false;
                this.progressBarControl.EditValue = 0;
                this.progressBarControl.Properties.Maximum = 1;
            }
        }

        /// <summary>
        /// Interrupts external cycle (usually on task completion) and calls <see cref="BatchExportWizardPresenter.HandleTaskException"/> routine.
        /// </summary>
        public void HandleExceptionOnUI(AggregateException exception, string message)
        {
            // BeginInvoke queues the presenter's handler on the form's UI thread and returns at
            // once, so a background task can report its failure without touching controls itself.
            this.BeginInvoke(new Action<AggregateException, string>(this.presenter.HandleTaskException), exception, message);
        }

        /// <summary>
        /// Initializes progress.
        /// </summary>
        public void InitializeProgress(int stepsCount, string description)
        {
            // The description becomes the display format string shown as the bar's title; the
            // current value is left as it is.
            this.progressBarControl.Properties.ShowTitle = true;
            this.progressBarControl.Properties.DisplayFormat.FormatString = description;
            this.progressBarControl.Properties.Maximum = stepsCount;
        }

        /// <summary>
        /// Removes files from the file list.
        /// </summary>
        public void RemoveFilesToExport(IEnumerable<FileInfo> files)
        {
            if (files == null)
            {
                throw new ArgumentNullException("files");
            }
            
            ListItem fileItem;
            foreach (var fileInfo in files)
            {
                // Files are matched by full path and the first matching item is deleted; a file
                // not in the list is skipped without error.
                fileItem = filesToExportView.Items.OfType<ListItem>().FirstOrDefault(i => ((FileInfo)i.UserData).FullName == fileInfo.FullName);
                if (fileItem != null)
                {
                    fileItem.Delete();
                }
            }

            // Deleting items can empty the selection without an AfterSelectionChange, so the
            // Remove button state is worked out again here.
            this.removeFilesSimpleButton.Enabled = this.filesToExportView.SelectedItems.OfType<ListItem>().Count() > 0;
        }

        /// <summary>
        /// Sets result <see cref="IBatchResultType"/>s.
        /// </summary>
        public void SetAnalysisResultTypes(IEnumerable<IBatchResultType> analysisResultTypes)
        {
            // Old items are cleared first; types are listed in Name order, and the first one in
            // that order becomes the chosen value.
            this.analysisTypesRadioGroup.Properties.Items.Clear();
            foreach (var aType in analysisResultTypes.OrderBy(a => a.Name))
            {
                this.analysisTypesRadioGroup.Properties.Items.Add(new RadioGroupItem(aType, aType.Name));
            }

            // With no types the radio group has no items and EditValue is not set here.
            if (this.analysisTypesRadioGroup.Properties.Items.Count > 0)
            {
                this.analysisTypesRadioGroup.EditValue = this.analysisTypesRadioGroup.Properties.Items
                                                                 .OfType<RadioGroupItem>().Select(r => r.Value).First();
            }
        }

        /// <summary>
        /// Sets default experiment files directory.
        /// </summary>
        public void SetDefaultExperimentsDirectory(string path)
        {
            // Stored for a browser not yet built, and passed on at once when it already exists.
            this.selectedDirectory = path;
            if (this.fileBrowser != null)
            {
                this.fileBrowser.SelectedDirectory = path;
            }
        }

        /// <summary>
        /// Updates progress.
        /// </summary>
        public void UpdateProgress(int value, string description)
        {
            // Ignored after closing has begun, so late progress reports do not touch the bar.
            if (!this.close)
            {
                this.progressBarControl.EditValue = value;
                this.progressBarControl.Properties.DisplayFormat.FormatString = description;
            }
        }

        private void BatchExportWizardLoad(object sender, EventArgs e)
        {
            // The shell service is optional here; when injected, the default cursor is restored
            // once the form has loaded.
            if (this.ShellExtensionService != null)
                this.ShellExtensionService.ShowDefaultCursor();
        }

        #endregion

        #region IDisposable Overrides

        /// <summary>
        /// Overridden dispose method.
        /// </summary>
        /// <param name="disposing">Indicates whether Dispose was called directly from program code or indirectly by the garbage collector.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The presenter is disposed with the form, along with designer components such as
                // the binding source and tooltip controller.
                if (this.presenter != null)
                {
                    this.presenter.Dispose();
                }

                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets presenter.
        /// </summary>
        [CreateNew]
        public BatchExportWizardPresenter Presenter
        {
            get { return this.presenter; }
            set
            {
                // A null presenter throws, so a set presenter always has its View pointing at this
                // form.
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                this.presenter = value;
                this.presenter.View = this;
            }
        }

        #endregion
    }
}
