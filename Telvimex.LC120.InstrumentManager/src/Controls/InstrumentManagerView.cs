/*
 * Hosts the instrument manager screen: a grid of instruments on the left and, for the focused
 * instrument, a header plus tabs for details, file transfer between a local folder and the
 * instrument, and a live monitor. An IInstrumentListHandler holds the instrument list and the
 * current SelectedInstrument, and exposes the communicator that uploads, downloads and deletes
 * files. Grid focus and row-count changes both go through HandleInstrumentListChanged, which
 * updates SelectedInstrument, moves its PropertyChanged subscription, pushes it to the child
 * controls and recomputes button and tab states. The local FileBrowser is created on the first
 * visit to the send/receive tab, so FileFilterPattern and SelectedDirectory keep their values in
 * fields until it exists. Instrument additions, edits, deletions and default changes are saved
 * through an optional IInstrumentStorageHandler, and the Disposed handler removes the event
 * subscriptions and disposes the list handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;

using Telvimex.LC120.ControlKit;
using Telvimex.LC120.ControlKit.Dialogs;
using Telvimex.LC120.Core;
using Telvimex.LC120.InstrumentManager.Model;
using Telvimex.LC120.InstrumentManager.Model.Interfaces;

using InstrumentGridControl = Telvimex.LC120.InstrumentManager.Controls.InstrumentListGrid.InstrumentListGridControl;
using System.Diagnostics.CodeAnalysis;
using EventArgs = System.EventArgs;

namespace Telvimex.LC120.InstrumentManager.Controls
{
    // Model types, not the instrument reply enums of the same names in the enclosing namespace.
    using ExperimentStatus = Telvimex.LC120.InstrumentManager.Model.ExperimentStatus;
    using InstrumentStatus = Telvimex.LC120.InstrumentManager.Model.InstrumentStatus;

    /// <summary>
    /// <see cref="InstrumentManagerView"/> is the control that displays <see cref="IExperimentInstrumentList"/>  and <see cref="IExperimentFileList"/>
    /// for <see cref="IExperimentInstrument"/> selected from <see cref="IExperimentInstrumentList"/>.
    /// </summary>
    public class InstrumentManagerView : XtraUserControl
    {
        #region Fields

        /// <summary>
        /// Source of the instrument list, the selected instrument and the communicator; created in
        /// the constructor and replaceable through SetInstrumentsHandler, which moves the event
        /// subscriptions to the new handler.
        /// </summary>
        private IInstrumentListHandler instrumentListHandler;
        /// <summary>
        /// Optional persistence target; every write through it checks for null first, so without
        /// SetStorageHandler the instrument list changes stay in memory only.
        /// </summary>
        private IInstrumentStorageHandler storageHandler;
        /// <summary>
        /// UploadClicked calls this with each selected file's full path and calls it without a null
        /// check, so it must be assigned before an upload is clicked; a false result puts the file
        /// in the invalid-names warning instead of the upload.
        /// </summary>
        private Predicate<string> experimentFileValidator;

        /// <summary>
        /// Null until the first switch to the send/receive tab (InitializeFileBrowser), which is
        /// why the pattern and directory properties fall back to the two fields below.
        /// </summary>
        private FileBrowser fileBrowser;
        /// <summary>
        /// Pattern used before fileBrowser exists and copied into it when it is created; the
        /// constructor sets it to the two experiment extensions.
        /// </summary>
        private string fileFilterPattern;
        /// <summary>
        /// Directory remembered before fileBrowser exists; InitializeFileBrowser applies it only
        /// when it is not null, empty or whitespace.
        /// </summary>
        private string selectedDirectory;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="InstrumentManagerView"/> class.
        /// </summary>
        public InstrumentManagerView()
        {
            // Must run first: the buttons, instrumentFilesViewer and onlineMonitor used below are
            // all null until it returns.
            InitializeComponent();

            // The communicator is created as the delegate's out value and wrapped by a new
            // InstrumentListHandler; that handler is later disposed by
            // InstrumentManagerViewDisposed.
            DisposeHelper.SafePerformAction<InstrumentCommunicator>((out InstrumentCommunicator ic) =>
            {
                ic = new InstrumentCommunicator();
                instrumentListHandler = new InstrumentListHandler(ic);
            });

            // These two subscriptions are also moved by SetInstrumentsHandler and removed by the
            // Disposed handler; keep all three places in step when adding another handler event.
            instrumentListHandler.InstrumentListChanged += InstrumentListChanged;
            instrumentListHandler.Communicator.FileDownloadCompleted += FileDownloadCompleted;
            // Cleanup runs from the Disposed event; the Dispose override below only disposes the
            // designer components.
            Disposed += InstrumentManagerViewDisposed;

            // Open stays disabled until SetUploadAndOpenAvailability sees at least one file
            // selected in the file browser.
            btnOpen.Enabled = false;
            btnOpen.Visible = true;

            //Default file filter pattern
            fileFilterPattern = "*.lc96u,*.lc96p";

            //Initialize maximum file number from configuration file.
            instrumentFilesViewer.MaximumFiles = Properties.Settings.Default.InstrumentFilesViewerMaxSpace;
            // The monitor shares the handler's communicator; SetInstrumentsHandler repeats this
            // call so the monitor follows a replacement handler.
            onlineMonitor.SetCommunicator(instrumentListHandler.Communicator);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the experiment file pattern to search.
        /// </summary>
        [DefaultValue("*.*")]
        public string FileFilterPattern
        {
            // Once fileBrowser exists it is the only store for the pattern; the field then keeps
            // only the value from before creation.
            get
            {
                var filter = fileFilterPattern;
                if (fileBrowser != null)
                {
                    filter = fileBrowser.FileFilterPattern;
                }
                return filter;
            }
            set
            {
                // Before the browser exists the value is only buffered, and InitializeFileBrowser
                // applies it at creation.
                if (fileBrowser != null)
                {
                    fileBrowser.FileFilterPattern = value;
                }
                else
                {
                    fileFilterPattern = value;
                }
            }
        }

        /// <summary>
        /// Gets the <see cref="IInstrumentListHandler" /> instance.
        /// </summary>
        public IInstrumentListHandler InstrumentsHandler
        {
            get
            {
                return instrumentListHandler;
            }
        }

        /// <summary>
        /// Gets or sets the directory which will be shown in <see cref="InstrumentFilesViewer"/>.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string SelectedDirectory
        {
            // Same fallback as FileFilterPattern: the browser's directory wins once it exists.
            get
            {
                var directory = selectedDirectory;
                if (fileBrowser != null)
                {
                    directory = fileBrowser.SelectedDirectory;
                }
                return directory;
            }
            set
            {
                // Before the browser exists the value is remembered and applied by
                // InitializeFileBrowser; afterward it goes straight to the browser.
                if (fileBrowser != null)
                {
                    fileBrowser.SelectedDirectory = value;
                }
                else
                {
                    selectedDirectory = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the predicate instance filtering the files to be displayed in the experiment file view.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Predicate<string> ExperimentFileValidator
        {
            get
            {
                return experimentFileValidator;
            }
            set
            {
                experimentFileValidator = value;
            }
        }

        /// <summary>
        /// Gets the <see cref="IInstrumentStorageHandler" />.
        /// </summary>
        public IInstrumentStorageHandler StorageHandler
        {
            get
            {
                return storageHandler;
            }
        }

        /// <summary>
        /// Gets or sets the dye order definition.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IEnumerable<string> DyeOrderDefinition
        {
            get
            {
                // Passes through to the online monitor; nothing is stored on this control.
                return onlineMonitor.DyeOrderDefinition;
            }
            set
            {
                onlineMonitor.DyeOrderDefinition = value;
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised when the user clicks the open experiment button and experiment files are selected in the <see cref="FileBrowser"/>.
        /// </summary>
        public event EventHandler<OpenExperimentsEventArgs> OpenExperimentsClicked;

        #endregion

        #region Public Methods

        /// <summary>
        /// Refreshes the <see cref="InstrumentsGridView"/>.
        /// </summary>
        public void RefreshListView()
        {
            // Reassigning DataSource is how list changes reach the grid; InstrumentListChanged
            // calls this after every change the handler reports.
            if (instrumentListHandler != null)
            {
                instrumentListGridControl.DataSource = instrumentListHandler.Instruments;
            }
            else
            {
                instrumentListGridControl.DataSource = null;
            }
        }

        /// <summary>
        /// Refreshes the view.
        /// </summary>
        public void RefreshView()
        {
            // SetInstrumentsHandler calls this after swapping handlers so the grid shows the new
            // list.
            RefreshListView();
        }

        /// <summary>
        /// Selects the instrument from <see cref="GrVwAvailableInstruments"/> view.
        /// </summary>
        /// <param name="instrumentId">The instrument id to be selected.</param>
        public void SelectInstrument(Guid instrumentId)
        {
            if (instrumentListHandler != null)
            {
                // The handler's order is taken as the grid's row order: the array position is
                // turned into a row handle by GetRowHandle. The loop does not stop at the first
                // match, so with duplicate ids the last one wins; an unknown id leaves focus
                // unchanged. Example: ids [A, B, C] and instrumentId B give selectedEntity 1, and
                // row 1's handle is focused.
                var experimentInstruments = instrumentListHandler.Instruments.ToArray();

                int? selectedEntity = null;
                for (var i = 0; i < experimentInstruments.Length; i++)
                {
                    if (experimentInstruments[i].Id == instrumentId)
                    {
                        selectedEntity = i;
                    }
                }

                if (selectedEntity.HasValue)
                {
                    // Changing focus raises FocusedRowChanged, which runs
                    // HandleInstrumentListChanged and updates SelectedInstrument and the detail
                    // panes.
                    instrumentListGridView.FocusedRowHandle = instrumentListGridView.GetRowHandle(selectedEntity.Value);
                }
            }
        }

        /// <summary>
        ///  Initializes the <see cref="InstrumentManagerView"/> by passing <see cref="IInstrumentListHandler"/> manually.
        /// </summary>
        /// <param name="handler">The <see cref="IInstrumentListHandler"/> instance.</param>
        public void SetInstrumentsHandler(IInstrumentListHandler handler)
        {
            // Null is rejected up front, so this method never leaves instrumentListHandler null.
            if (handler == null)
            {
                throw new ArgumentNullException("handler", "Argument can not be null.");
            }

            // Detach from the old handler before replacing it so its events no longer reach this
            // view; the old handler is not disposed here.
            if (instrumentListHandler != null)
            {
                instrumentListHandler.InstrumentListChanged -= InstrumentListChanged;
                instrumentListHandler.Communicator.FileDownloadCompleted -= FileDownloadCompleted;
            }

            instrumentListHandler = handler;

            if (instrumentListHandler != null)
            {
                instrumentListHandler.InstrumentListChanged += InstrumentListChanged;
                instrumentListHandler.Communicator.FileDownloadCompleted += FileDownloadCompleted;
            }

            // Point the monitor at the new communicator before the grid is rebound.
            onlineMonitor.SetCommunicator(instrumentListHandler.Communicator);

            RefreshView();
        }

        /// <summary>
        /// Sets <see cref="IInstrumentStorageHandler" />.
        /// </summary>
        /// <param name="handler">The <see cref="IInstrumentStorageHandler" /> instance.</param>
        public void SetStorageHandler(IInstrumentStorageHandler handler)
        {
            // Null is accepted and turns saving off, since every Store call is guarded by a null
            // check.
            storageHandler = handler;
        }

        #endregion

        #region Protected Member Methods

        /// <summary>
        /// Raises the <see cref="Control.Load"/> event.
        /// </summary>
        /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            // Grid, tab and file-viewer handlers are attached here, so they respond only after the
            // control has loaded; InstrumentManagerViewDisposed detaches them.
            base.OnLoad(e);

            instrumentFilesViewer.SelectionChanged += FilesViewerFileSelectionChanged;
            
            instrumentDetailTabControl.SelectedPageChanged += DetailTabIndexChanged;

            instrumentListGridView.FocusedRowChanged += InstrumentListSelectionChanged;
            // Row-count changes take the same path as focus changes, so adding or removing an
            // instrument re-evaluates the selection even when the focused row handle stays the
            // same.
            instrumentListGridView.RowCountChanged += InstrumentListGridViewOnRowCountChanged;
            
            #region Grid Layout

            #region Status Column

            #region Repository for images

            // The IsOnline column shows an image instead of a boolean: true maps to image index 0
            // (Online) and false to index 1 (Offline), matching the order in which the two images
            // are added.
            var isOnlineImageCombo = instrumentListGridControl.RepositoryItems.Add("ImageComboBoxEdit") as RepositoryItemImageComboBox;

            var expStateImages = new ImageCollection();
            expStateImages.AddImage(Properties.Resources.Online);
            expStateImages.AddImage(Properties.Resources.Offline);

            isOnlineImageCombo.SmallImages = expStateImages;
            isOnlineImageCombo.Items.Add(new ImageComboBoxItem(true, 0));
            isOnlineImageCombo.Items.Add(new ImageComboBoxItem(false, 1));
            isOnlineImageCombo.GlyphAlignment = HorzAlignment.Center;

            // The editor is attached by field name, so a column bound to IsOnline must exist when
            // OnLoad runs; the designer's colIsOnline provides it.
            instrumentListGridView.Columns["IsOnline"].ColumnEdit = isOnlineImageCombo;

            #endregion

            #region Column ordering etc.

            // Fixed column order: the online image first at a fixed width of 30, then the default
            // flag, the address and the status text.
            instrumentListGridView.Columns["IsOnline"].VisibleIndex = 0;
            instrumentListGridView.Columns["IsOnline"].OptionsColumn.FixedWidth = true;
            instrumentListGridView.Columns["IsOnline"].Width = 30;

            instrumentListGridView.Columns["IsDefault"].VisibleIndex = 1;
            instrumentListGridView.Columns["IpHost"].VisibleIndex = 2;
            instrumentListGridView.Columns["StatusText"].VisibleIndex = 3;

            #endregion

            #endregion

            #endregion

            // Sets Add, Edit and Delete for the initial list before any selection change has
            // happened.
            UpdateButtonState();
        }

        /// <summary>
        /// Raises the <see cref="Control.Disposed" /> event.
        /// </summary>
        /// <param name="disposing">true if called from <see cref="M:System.ComponentModel.Component.Dispose" />; otherwise, false.</param>
        [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId="instrumentListHandler", Justification="Generated code field disposed in Disposed event handler.")]
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is released here; the list handler and event
            // subscriptions are handled by InstrumentManagerViewDisposed.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Pushes the same instrument, possibly null, to the header, info pane, file viewer and
        /// monitor, so all four show the same selection.
        /// </summary>
        private void DisplayInstrumentDetails(IInstrument selectedInstrument)
        {
            instrumentHeader.Instrument = selectedInstrument;
            instrumentInfo.Instrument = selectedInstrument;
            instrumentFilesViewer.Instrument = selectedInstrument;
            onlineMonitor.SetInstrument(selectedInstrument);
        }

        private void HandleInstrumentListChanged()
        {
            // Create a copy of selected rows 
            var rowsClone = instrumentListGridView.GetSelectedRows();

            // Only the first selected row counts; with no selection the instrument stays null and
            // the panes are cleared.
            IInstrument selectedInstrument = null;
            if (rowsClone.Length > 0)
            {
                // Get selected instrument
                selectedInstrument = instrumentListGridView.GetRow(rowsClone.First()) as IInstrument;
            }

            // Unsubscribe from the previous selection before replacing it; otherwise status
            // changes of a deselected instrument would still call HandleTabPageeAvailability, and
            // that instrument would keep a reference to this view.
            if (instrumentListHandler.SelectedInstrument != null)
            {
                instrumentListHandler.SelectedInstrument.PropertyChanged -= SelectedInstrumentPropertyChanged;
            }

            instrumentListHandler.SelectedInstrument = selectedInstrument;

            // Runs after SelectedInstrument is assigned, because HandleTabPageeAvailability reads
            // the selection from the handler.
            HandleTabPageeAvailability();

            if (instrumentListHandler.SelectedInstrument != null)
            {
                // Watching the new selection lets a later Status change enable or disable the tabs
                // without another focus change.
                instrumentListHandler.SelectedInstrument.PropertyChanged += SelectedInstrumentPropertyChanged;
            }

            DisplayInstrumentDetails(selectedInstrument);

            // Only Upload is re-evaluated here; Open depends on the file browser's selection and
            // is updated by FileBrowserSelectionChanged.
            SetUploadAvailability();

            UpdateButtonState();
        }

        /// <summary>
        /// Open needs only a selected local file, while Upload also needs a selected, online
        /// instrument whose Status is neither Undefined nor Error. Example: two local files
        /// selected and an online instrument in Error enable Open and disable Upload.
        /// </summary>
        private void SetUploadAndOpenAvailability()
        {
            // Called only from the file browser's own SelectionChanged event, so fileBrowser
            // exists here.
            if (fileBrowser.SelectedFiles != null && fileBrowser.SelectedFiles.Any())
            {
                btnOpen.Enabled = true;

                if (instrumentListHandler.SelectedInstrument != null
                    && instrumentListHandler.SelectedInstrument.IsOnline
                    && (instrumentListHandler.SelectedInstrument.Status != InstrumentStatus.Undefined && instrumentListHandler.SelectedInstrument.Status != InstrumentStatus.Error))
                {
                    btnUpload.Enabled = true;
                }
                else
                {
                    btnUpload.Enabled = false;
                }
            }
            else
            {
                btnOpen.Enabled = false;
                btnUpload.Enabled = false;
            }
        }

        /// <summary>
        /// Same instrument rule as the Upload branch above, but it ignores local files; the state
        /// it sets holds until the next file browser selection change re-evaluates both buttons.
        /// </summary>
        private void SetUploadAvailability()
        {
            if (instrumentListHandler != null
                && instrumentListHandler.SelectedInstrument != null
                && instrumentListHandler.SelectedInstrument.IsOnline
                && (instrumentListHandler.SelectedInstrument.Status != InstrumentStatus.Undefined && instrumentListHandler.SelectedInstrument.Status != InstrumentStatus.Error))
            {
                btnUpload.Enabled = true;
            }
            else
            {
                btnUpload.Enabled = false;
            }
        }

        private void UpdateButtonState()
        {
            // Count() enumerates the handler's sequence each time this runs.
            var count = instrumentListHandler.Instruments.Count();
            // Delete depends only on the list being non-empty and Edit only on a selection.
            // Example: with 10 instruments the count is 10, so Delete is on and Add is off.
            btnDelete.Enabled = (count > 0);
            btnEdit.Enabled = (instrumentListHandler.SelectedInstrument != null);

            //maximum of 10 instruments.
            btnAdd.Enabled = (count < 10);
        }

        private void InitializeFileBrowser()
        {
            // DetailTabIndexChanged calls this only while fileBrowser is null, so exactly one
            // browser is created.
            fileBrowser = new FileBrowser();
            fileBrowser.Size = new Size(0, 0);
            // Carries over the values that FileFilterPattern and SelectedDirectory buffered before
            // the browser existed.
            fileBrowser.FileFilterPattern = fileFilterPattern;
            if (!String.IsNullOrWhiteSpace(selectedDirectory))
            {
                fileBrowser.SelectedDirectory = selectedDirectory;
            }

            // The browser's selection drives the Open and Upload buttons.
            fileBrowser.SelectionChanged += FileBrowserSelectionChanged;

            fileBrowser.Dock = DockStyle.Fill;
            // The left split panel also holds the header, the commands panel and
            // tableLayoutPanel2; BringToFront puts the browser first in z-order, so its Fill dock
            // takes the space left over by the other docked controls.
            splitContainer.Panel1.Controls.Add(fileBrowser);
            fileBrowser.BringToFront();
        }

        #endregion

        #region Handlers

        private void AddClick(object sender, EventArgs e)
        {
            using (var editForm = new InstrumentEditorDialog())
            {
                editForm.Communicator = instrumentListHandler.Communicator;
                // Every existing address is passed as restricted; Select is deferred, so the
                // addresses are read whenever the dialog enumerates them.
                editForm.RestrictedAddresses = instrumentListHandler.Instruments.Select(item => item.IpHost);
                editForm.Text = Resources.InstrumentManagerResource.AddInstrumentCaption;
                if (editForm.ShowDialog() == DialogResult.OK)
                {
                    // A new instrument is set to the Looking status before it is handed to the
                    // handler.
                    editForm.Instrument.Status = InstrumentStatus.Looking;
                    instrumentListHandler.AddInstrument(editForm.Instrument);
                    if (storageHandler != null)
                    {
                        // The whole list is written after each change, not just the added item.
                        storageHandler.Store(instrumentListHandler.Instruments);
                    }
                }
            }
        }

        private void DeleteClick(object sender, EventArgs e)
        {
            Hourglass.Enabled = true;
            // Delete is enabled whenever the list is non-empty, so this removes whatever
            // HandleInstrumentListChanged last stored as the selection.
            instrumentListHandler.RemoveInstrument(instrumentListHandler.SelectedInstrument);
            if (storageHandler != null)
            {
                storageHandler.Store(instrumentListHandler.Instruments);
            }
            Hourglass.Enabled = false;
        }

        private void DeleteFileClick(object sender, EventArgs e)
        {
            // Each selected file gets one of three outcomes: skipped silently when Status is null,
            // reported when Running or stored on USB or with no storage, otherwise queued for
            // deletion. Example: A Running, B on Usb and C with another status and storage give a
            // warning listing A and B, and only C is passed to DeleteFiles.
            if (instrumentListHandler.SelectedInstrument != null && instrumentFilesViewer.SelectedFiles != null && instrumentFilesViewer.SelectedFiles.Any())
            {
                var result = XtraMessageBox.Show(
                    LookAndFeel,
                    Properties.Resources.ExperimentDeleteConfirmation,
                    Properties.Resources.ExperimentDeleteCaption,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    var experimentFileList = new List<IExperimentFile>();
                    // Starts with a newline so the file list begins on its own line after the
                    // fixed message.
                    var filesNotBeDeletedText = "\n";
                    var hasFilesNotBeDeleted = false;
                    foreach (var file in instrumentFilesViewer.SelectedFiles)
                    {
                        // Files whose Status is null are neither reported nor deleted.
                        if (file.Status != null)
                        {
                            if (file.Status == ExperimentStatus.Running)
                            {
                                filesNotBeDeletedText = filesNotBeDeletedText + string.Format(CultureInfo.InvariantCulture, "{0} : The file is in {1} state.\n", file.Name, file.Status);
                                hasFilesNotBeDeleted = true;
                            }
                            else if (file.Storage == StorageType.Usb || file.Storage == StorageType.None)
                            {
                                filesNotBeDeletedText = filesNotBeDeletedText + string.Format(CultureInfo.InvariantCulture, "{0} : The file's storage is {1}.\n", file.Name, file.Storage);
                                hasFilesNotBeDeleted = true;
                            }
                            else
                            {
                                experimentFileList.Add(file);
                            }
                        }
                    }

                    if (hasFilesNotBeDeleted)
                    {
                        // The warning comes first; the accepted files are still deleted after it
                        // is closed.
                        XtraMessageBox.Show(LookAndFeel, String.Format(CultureInfo.InvariantCulture, "Can not delete the following file(s).{0}", filesNotBeDeletedText), Resources.InstrumentManagerResource.DeleteFileDialogTitle,
                                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                    if (experimentFileList.Any())
                    {
                        // One request for all accepted files, sent to the selected instrument's
                        // address on the configured port.
                        instrumentListHandler.Communicator.DeleteFiles(instrumentListHandler.SelectedInstrument.IpHost, Properties.Settings.Default.InstrumentComPort, experimentFileList);
                    }
                }
            }
        }

        private void DetailTabIndexChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            // The monitor is active only while its page is shown; every other page turns it off.
            if ((e.Page != null) && (e.Page.Name == "onlineMonitorTabPage"))
            {
                onlineMonitor.Active = true;
            }
            else
            {
                switch (e.Page.Name)
                {
                    case "sendReceiveTabPage":
                        // Refresh repaints the control before the browser is built, so the newly
                        // shown page is drawn before the wait.
                        Refresh();
                        if (fileBrowser == null)
                        {
                            Cursor = Cursors.WaitCursor;
                            try
                            {
                                InitializeFileBrowser();
                            }
                            finally
                            {
                                // The finally block restores the cursor even if creating the
                                // browser throws.
                                Cursor = Cursors.Default;
                            }
                        }
                        break;
                }

                onlineMonitor.Active = false;
            }
        }

        private void DownloadClicked(object sender, EventArgs e)
        {
            // Files with a null Status are always included. Running files are reported and
            // skipped, and files whose local name already exists in the browser's folder ask
            // whether to overwrite. In that dialog OK means this and all later clashes, Yes means
            // this file only, and any other answer skips it. Example: three clashing files,
            // answered Yes then OK, are all included, with no prompt for the third.
            if (instrumentListHandler.SelectedInstrument != null && instrumentFilesViewer.SelectedFiles != null && instrumentFilesViewer.SelectedFiles.Any())
            {
                var experimentFileList = new List<IExperimentFile>();
                var invalidFileNamesText = "\n";
                var hasInvalidFileNames = false;
                var isOverwriteAllEnabled = false;
                foreach (var file in instrumentFilesViewer.SelectedFiles)
                {
                    if (file.Status != null)
                    {
                        var shouldHandle = true;
                        // The local name depends on the instrument's software version; the same
                        // version is passed to DownloadFiles, so the existence check and the
                        // download are given the same version.
                        var fileName = FileHandlerHelper.GetFileNameWithValidExtension(file, instrumentListHandler.SelectedInstrument.InstrumentSoftwareVersion);

                        if (file.Status == ExperimentStatus.Running)
                        {
                            invalidFileNamesText = invalidFileNamesText + string.Format(CultureInfo.InvariantCulture, "{0} : The file is in {1} state.\n", fileName, file.Status);
                            hasInvalidFileNames = true;
                            shouldHandle = false;
                        }
                        else if (File.Exists(Path.Combine(fileBrowser.SelectedDirectory, fileName)))
                        {
                            // After an OK answer no more prompts appear, and every later clashing
                            // file is included.
                            if (!isOverwriteAllEnabled)
                            {
                                using (var form = new OverwriteQuestionDialog(fileName))
                                {
                                    var result = form.ShowDialog();
                                    switch (result)
                                    {
                                        case DialogResult.OK:
                                            isOverwriteAllEnabled = true;
                                            break; // overwrite all , no continue question
                                        case DialogResult.Yes:
                                            break; // current file only
                                        default:
                                            shouldHandle = false;
                                            break;
                                    }
                                }
                            }
                        }

                        if (shouldHandle)
                        {
                            experimentFileList.Add(file);
                        }
                    }
                    else
                    {
                        // A file with a null Status skips both checks, including the overwrite
                        // prompt.
                        experimentFileList.Add(file);
                    }
                }

                if (hasInvalidFileNames)
                {
                    XtraMessageBox.Show(LookAndFeel, String.Format(CultureInfo.InvariantCulture, "Can not download the following file(s).{0}", invalidFileNamesText), Resources.InstrumentManagerResource.DownloadFileDialogTitle,
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                if (experimentFileList.Any())
                {
                    instrumentListHandler.Communicator.DownloadFiles(
                            instrumentListHandler.SelectedInstrument.IpHost,
                            Properties.Settings.Default.InstrumentComPort,
                            experimentFileList,
                            fileBrowser.SelectedDirectory,
                            instrumentListHandler.SelectedInstrument.InstrumentSoftwareVersion);
                }
            }
        }

        private void EditClick(object sender, EventArgs e)
        {
            using (var editForm = new InstrumentEditorDialog())
            {
                editForm.Communicator = instrumentListHandler.Communicator;
                // Excludes the instrument being edited, so it may keep its own address; the Where
                // reads SelectedInstrument.Id when the dialog enumerates the addresses.
                editForm.RestrictedAddresses = instrumentListHandler.Instruments.Where(item => item.Id != instrumentListHandler.SelectedInstrument.Id).Select(item => item.IpHost);
                editForm.Text = Resources.InstrumentManagerResource.EditInstrumentCaption;
                // The dialog works on the SelectedInstrument object itself rather than a new
                // instance; on OK the list is saved.
                editForm.Instrument = instrumentListHandler.SelectedInstrument;
                if (editForm.ShowDialog() == DialogResult.OK)
                {
                    if (storageHandler != null)
                    {
                        storageHandler.Store(instrumentListHandler.Instruments);
                    }
                }
            }
        }

        private void FileBrowserSelectionChanged(object sender, EventArgs<IEnumerable<FileInfo>> e)
        {
            SetUploadAndOpenAvailability();
        }

        private void FileDownloadCompleted(object sender, EventArgs e)
        {
            // Rescans the local folder so downloaded files show up in the browser.
            fileBrowser.RefreshFilesView();
        }

        private void FilesViewerFileSelectionChanged(object sender, EventArgs e)
        {
            if (instrumentFilesViewer.SelectedFiles != null && instrumentFilesViewer.SelectedFiles.Any())
            {
                // A file is blocked if it is Running or Starting, stored on USB, or in the Async
                // sync state; Any(result => !result) asks whether some selected file is not
                // blocked, so one eligible file enables both buttons. Example: a Running file plus
                // an idle internal file give flags [true, false], Any finds false, and both
                // buttons are enabled; the click handlers then filter file by file.
                if (instrumentFilesViewer.SelectedFiles.Select(item => item.Status == ExperimentStatus.Running || item.Status == ExperimentStatus.Starting || item.Storage == StorageType.Usb || item.SynchronizationState == SyncState.Async).Any(
                    result => !result)
                    && instrumentListHandler.SelectedInstrument != null
                    && instrumentListHandler.SelectedInstrument.IsOnline
                    && (instrumentListHandler.SelectedInstrument.Status != InstrumentStatus.Undefined && instrumentListHandler.SelectedInstrument.Status != InstrumentStatus.Error))
                {
                    btnDeleteFile.Enabled = true;
                    btnDownload.Enabled = true;
                }
                else
                {
                    btnDeleteFile.Enabled = false;
                    btnDownload.Enabled = false;
                }
            }
            else
            {
                btnDeleteFile.Enabled = false;
                btnDownload.Enabled = false;
            }
        }

        private void HandleTabPageeAvailability()
        {
            // Without a selected, online instrument that is not in Error, both transfer and
            // monitor tabs are disabled and the first page is selected, which also turns the
            // monitor off through DetailTabIndexChanged when the page changes. Undefined status
            // still enables the tabs, unlike the Upload rule.
            if (instrumentListHandler == null
                || instrumentListHandler.SelectedInstrument == null
                || !instrumentListHandler.SelectedInstrument.IsOnline
                || instrumentListHandler.SelectedInstrument.Status == InstrumentStatus.Error)
            {
                instrumentDetailTabControl.SelectedTabPageIndex = 0;
                onlineMonitorTabPage.PageEnabled = false;
                sendReceiveTabPage.PageEnabled = false;
            }
            else
            {
                onlineMonitorTabPage.PageEnabled = true;
                sendReceiveTabPage.PageEnabled = true;
            }
        }

        private void InstrumentListChanged(object sender, InstrumentListChangedEventArgs e)
        {
            // Only an IsDefault change is saved here; add, edit and delete save the list in their
            // own click handlers, and every change rebinds the grid.
            if (e.ChangedProperty == "IsDefault")
            {
                if (storageHandler != null)
                {
                    storageHandler.Store(instrumentListHandler.Instruments);
                }
            }

            RefreshListView();
        }

        private void InstrumentListGridViewOnRowCountChanged(object sender, EventArgs eventArgs)
        {
            // Same handling as a focus change.
            HandleInstrumentListChanged();
        }

        private void InstrumentListSelectionChanged(object sender, FocusedRowChangedEventArgs e)
        {
            HandleInstrumentListChanged();
        }

        private void InstrumentManagerViewDisposed(object sender, EventArgs e)
        {
            // Reverses the subscriptions made in the constructor, OnLoad and
            // InitializeFileBrowser; nothing is detached when the handler is null.
            if (instrumentListHandler != null)
            {
                if (instrumentListHandler.SelectedInstrument != null)
                {
                    instrumentListHandler.SelectedInstrument.PropertyChanged -= SelectedInstrumentPropertyChanged;
                }

                instrumentListHandler.InstrumentListChanged -= InstrumentListChanged;
                instrumentListHandler.Communicator.FileDownloadCompleted -= FileDownloadCompleted;

                if (fileBrowser != null)
                {
                    fileBrowser.SelectionChanged -= FileBrowserSelectionChanged;
                }

                instrumentFilesViewer.SelectionChanged -= FilesViewerFileSelectionChanged;

                instrumentDetailTabControl.SelectedPageChanged -= DetailTabIndexChanged;

                instrumentListGridView.FocusedRowChanged -= InstrumentListSelectionChanged;
                instrumentListGridView.RowCountChanged -= InstrumentListGridViewOnRowCountChanged;

                // Disposes whichever handler is current, including one supplied through
                // SetInstrumentsHandler.
                instrumentListHandler.Dispose();
            }
        }

        private void OpenExperimentClick(object sender, EventArgs e)
        {
            // Passes the browser's current selection; btnOpen is enabled only while that selection
            // is non-empty.
            if(OpenExperimentsClicked != null)
            {
                OpenExperimentsClicked(this, new OpenExperimentsEventArgs(fileBrowser.SelectedFiles));
            }
        }

        private void SelectedInstrumentPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only Status matters here, since it decides whether the monitor and send/receive tabs
            // are enabled.
            switch (e.PropertyName)
            {
                case "Status":
                    HandleTabPageeAvailability();
                    break;
            }
        }

        private void UploadClicked(object sender, EventArgs e)
        {
            // Checks run in order: the instrument is usable, the instrument has room, then each
            // file is checked. Room is counted with the whole selection before validation, so
            // invalid or duplicate files still count. Example: 95 files on the instrument, 6
            // selected and MaximumFiles 100 give 101, more than 100, so nothing is uploaded and
            // the limit error is shown.
            if (fileBrowser.SelectedFiles != null && instrumentListHandler.SelectedInstrument.IsOnline && (instrumentListHandler.SelectedInstrument.Status != InstrumentStatus.Undefined && instrumentListHandler.SelectedInstrument.Status != InstrumentStatus.Error))
            {
                if (instrumentFilesViewer.Instrument.Files.Count() + fileBrowser.SelectedFiles.Count() <= instrumentFilesViewer.MaximumFiles)
                {
                    if (fileBrowser.SelectedFiles.Any())
                    {
                        var fileList = new List<FileInfo>();
                        var invalidFileNamesText = "\n";
                        var hasInvalidFileNames = false;
                        var fileNameList = "\n";
                        var hasExistFile = false;
                        foreach (var file in fileBrowser.SelectedFiles)
                        {
                            // Rejected files are listed in the invalid-names warning rather than
                            // uploaded.
                            if (experimentFileValidator(file.FullName))
                            {
                                // Presence is checked by name without extension, so a file that
                                // differs from one on the instrument only in its extension counts
                                // as already present.
                                if (!instrumentListHandler.SelectedInstrument.ContainsFile(Path.GetFileNameWithoutExtension(file.FullName)))
                                {
                                    fileList.Add(file);
                                }
                                else
                                {
                                    fileNameList = fileNameList + file.Name + "\n";
                                    hasExistFile = true;
                                }
                            }
                            else
                            {
                                invalidFileNamesText += file.Name + "\n";
                                hasInvalidFileNames = true;
                            }
                        }

                        if (hasInvalidFileNames)
                        {
                            // Both warnings are shown one after the other before the remaining
                            // files are sent.
                            XtraMessageBox.Show(LookAndFeel, String.Format(CultureInfo.CurrentCulture, Properties.Resources.InvalidFileNamesWarningMessageFormat, invalidFileNamesText), Resources.InstrumentManagerResource.UploadFileDialogTitle,
                                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }

                        if (hasExistFile)
                        {
                            XtraMessageBox.Show(LookAndFeel, String.Format(CultureInfo.CurrentCulture, "Can not upload the following file(s). The file(s) already exists on the instrument.{0}", fileNameList), Resources.InstrumentManagerResource.UploadFileDialogTitle,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }

                        if (fileList.Any())
                        {
                            // Sends only the files that passed both checks, in one request to the
                            // selected instrument.
                            instrumentListHandler.Communicator.UploadFiles(instrumentListHandler.SelectedInstrument.IpHost, Properties.Settings.Default.InstrumentComPort, fileList);
                        }
                    }
                }
                else
                {
                    using (var form = new DetailedErrorMessageBox(string.Format(CultureInfo.InvariantCulture, Resources.InstrumentManagerResource.MaxFilesOnInstrumentViolationText), Resources.InstrumentManagerResource.UploadFileDialogTitle))
                    {
                        form.ShowDialog();
                    }
                }
            }
        }

        #endregion handlers

        #region Component Designer generated code

        /// <summary>
        /// Designer container, disposed in the Dispose override.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private LcPanel leftPanel;
        private LcPanel listCommandsPanel;
        private LcPanel headerPanel;
        private SimpleButton btnDelete;
        private SimpleButton btnEdit;
        private SimpleButton btnAdd;
        private LcPanel instrumentListLabelPanel;
        private InstrumentGridControl instrumentListGridControl;
        private InstrumentListGrid.InstrumentListGridView instrumentListGridView;
        private Label lblInstruments;
        private InstrumentHeader instrumentHeader;
        private LcPanel contentPanel;
        private DevExpress.XtraTab.XtraTabControl instrumentDetailTabControl;
        private DevExpress.XtraTab.XtraTabPage instrumentInfoTabPage;
        private InstrumentInfo instrumentInfo;
        private DevExpress.XtraTab.XtraTabPage sendReceiveTabPage;
        private SplitContainerControl splitContainer;
        private LcPanel commandsPanel;
        private SimpleButton btnOpen;
        private LcPanel pcBrowserHeader;
        private Label lblFileBrowser;
        private Telvimex.DMCore.CUI.CUIStyleProvider cuiStyleProvider;
        private Telvimex.DMCore.CUI.CUIButtonProvider cuiButtonProvider1;
        private LcPanel panelControl1;
        private SimpleButton btnDownload;
        private SimpleButton btnUpload;
        private DevExpress.XtraTab.XtraTabPage onlineMonitorTabPage;
        private OnlineMonitor onlineMonitor;
        private SimpleButton btnDeleteFile;
        private InstrumentFilesViewer instrumentFilesViewer;
        /// <summary>
        /// Its FieldName IsOnline is what OnLoad uses to attach the online/offline image editor.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn colIsOnline;
        private TableLayoutPanel tableLayoutPanel2;
        private Label label6;

        /// <summary>
        /// Builds the layout: a left panel with the instrument grid, its label and the Add, Edit
        /// and Delete buttons; a header; and a tab control with info, send/receive (a split
        /// container with the local browser side and the instrument files side) and monitor pages.
        /// Click handlers for all seven buttons are wired here, while grid, tab and viewer events
        /// are wired in OnLoad. The MaximumFiles value set here is replaced by the configured
        /// setting in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme1 = new Telvimex.DMCore.CUI.CUIColorScheme();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InstrumentManagerView));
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
            splitContainer = new SplitContainerControl();
            tableLayoutPanel2 = new TableLayoutPanel();
            label6 = new Label();
            pcBrowserHeader = new LcPanel();
            lblFileBrowser = new Label();
            commandsPanel = new LcPanel();
            btnOpen = new SimpleButton();
            btnDeleteFile = new SimpleButton();
            instrumentFilesViewer = new InstrumentFilesViewer();
            panelControl1 = new LcPanel();
            btnUpload = new SimpleButton();
            btnDownload = new SimpleButton();
            leftPanel = new LcPanel();
            instrumentListGridControl = new InstrumentGridControl();
            instrumentListGridView = new InstrumentListGrid.InstrumentListGridView();
            colIsOnline = new DevExpress.XtraGrid.Columns.GridColumn();
            instrumentListLabelPanel = new LcPanel();
            lblInstruments = new Label();
            listCommandsPanel = new LcPanel();
            btnDelete = new SimpleButton();
            btnEdit = new SimpleButton();
            btnAdd = new SimpleButton();
            headerPanel = new LcPanel();
            instrumentHeader = new InstrumentHeader();
            contentPanel = new LcPanel();
            instrumentDetailTabControl = new DevExpress.XtraTab.XtraTabControl();
            instrumentInfoTabPage = new DevExpress.XtraTab.XtraTabPage();
            instrumentInfo = new InstrumentInfo();
            sendReceiveTabPage = new DevExpress.XtraTab.XtraTabPage();
            onlineMonitorTabPage = new DevExpress.XtraTab.XtraTabPage();
            onlineMonitor = new OnlineMonitor();
            cuiButtonProvider1 = new Telvimex.DMCore.CUI.CUIButtonProvider();
            cuiStyleProvider = new Telvimex.DMCore.CUI.CUIStyleProvider();
            ((ISupportInitialize)(splitContainer)).BeginInit();
            splitContainer.SuspendLayout();
            tableLayoutPanel2.SuspendLayout();
            ((ISupportInitialize)(pcBrowserHeader)).BeginInit();
            pcBrowserHeader.SuspendLayout();
            ((ISupportInitialize)(commandsPanel)).BeginInit();
            commandsPanel.SuspendLayout();
            ((ISupportInitialize)(panelControl1)).BeginInit();
            panelControl1.SuspendLayout();
            ((ISupportInitialize)(leftPanel)).BeginInit();
            leftPanel.SuspendLayout();
            ((ISupportInitialize)(instrumentListGridControl)).BeginInit();
            ((ISupportInitialize)(instrumentListGridView)).BeginInit();
            ((ISupportInitialize)(instrumentListLabelPanel)).BeginInit();
            instrumentListLabelPanel.SuspendLayout();
            ((ISupportInitialize)(listCommandsPanel)).BeginInit();
            listCommandsPanel.SuspendLayout();
            ((ISupportInitialize)(headerPanel)).BeginInit();
            headerPanel.SuspendLayout();
            ((ISupportInitialize)(contentPanel)).BeginInit();
            contentPanel.SuspendLayout();
            ((ISupportInitialize)(instrumentDetailTabControl)).BeginInit();
            instrumentDetailTabControl.SuspendLayout();
            instrumentInfoTabPage.SuspendLayout();
            sendReceiveTabPage.SuspendLayout();
            onlineMonitorTabPage.SuspendLayout();
            SuspendLayout();
            // 
            // splitContainer
            // 
            cuiStyleProvider.SetCUIColorScheme(splitContainer, cuiColorScheme1);
            resources.ApplyResources(splitContainer, "splitContainer");
            splitContainer.LookAndFeel.SkinName = "CUI 30";
            splitContainer.Name = "splitContainer";
            splitContainer.Panel1.Controls.Add(tableLayoutPanel2);
            splitContainer.Panel1.Controls.Add(pcBrowserHeader);
            splitContainer.Panel1.Controls.Add(commandsPanel);
            resources.ApplyResources(splitContainer.Panel1, "splitContainer.Panel1");
            splitContainer.Panel2.Controls.Add(btnDeleteFile);
            splitContainer.Panel2.Controls.Add(instrumentFilesViewer);
            splitContainer.Panel2.Controls.Add(panelControl1);
            resources.ApplyResources(splitContainer.Panel2, "splitContainer.Panel2");
            splitContainer.SplitterPosition = 397;
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(tableLayoutPanel2, "tableLayoutPanel2");
            tableLayoutPanel2.Controls.Add(label6, 0, 0);
            cuiStyleProvider.SetCUIColorScheme(tableLayoutPanel2, cuiColorScheme2);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // label6
            // 
            resources.ApplyResources(label6, "label6");
            cuiStyleProvider.SetCUIColorScheme(label6, cuiColorScheme3);
            label6.Name = "label6";
            // 
            // pcBrowserHeader
            // 
            pcBrowserHeader.Appearance.BackColor = Color.FromArgb(195, 213, 233);
            pcBrowserHeader.Appearance.Options.UseBackColor = true;
            pcBrowserHeader.Controls.Add(lblFileBrowser);
            cuiStyleProvider.SetCUIColorScheme(pcBrowserHeader, cuiColorScheme4);
            resources.ApplyResources(pcBrowserHeader, "pcBrowserHeader");
            pcBrowserHeader.LookAndFeel.SkinName = "CUI 30";
            pcBrowserHeader.LookAndFeel.UseDefaultLookAndFeel = false;
            pcBrowserHeader.Name = "pcBrowserHeader";
            // 
            // lblFileBrowser
            // 
            resources.ApplyResources(lblFileBrowser, "lblFileBrowser");
            cuiStyleProvider.SetCUIColorScheme(lblFileBrowser, cuiColorScheme5);
            lblFileBrowser.Name = "lblFileBrowser";
            // 
            // commandsPanel
            // 
            commandsPanel.Appearance.BackColor = Color.FromArgb(195, 213, 233);
            commandsPanel.Appearance.Options.UseBackColor = true;
            commandsPanel.Controls.Add(btnOpen);
            cuiStyleProvider.SetCUIColorScheme(commandsPanel, cuiColorScheme6);
            resources.ApplyResources(commandsPanel, "commandsPanel");
            commandsPanel.LookAndFeel.SkinName = "CUI 30";
            commandsPanel.LookAndFeel.UseDefaultLookAndFeel = false;
            commandsPanel.Name = "commandsPanel";
            // 
            // btnOpen
            // 
            resources.ApplyResources(btnOpen, "btnOpen");
            cuiStyleProvider.SetCUIColorScheme(btnOpen, cuiColorScheme7);
            btnOpen.LookAndFeel.SkinName = "CUI 30";
            btnOpen.LookAndFeel.UseDefaultLookAndFeel = false;
            btnOpen.Name = "btnOpen";
            btnOpen.Click += OpenExperimentClick;
            // 
            // btnDeleteFile
            // 
            resources.ApplyResources(btnDeleteFile, "btnDeleteFile");
            cuiStyleProvider.SetCUIColorScheme(btnDeleteFile, cuiColorScheme8);
            btnDeleteFile.LookAndFeel.SkinName = "CUI 30";
            btnDeleteFile.LookAndFeel.UseDefaultLookAndFeel = false;
            btnDeleteFile.Name = "btnDeleteFile";
            btnDeleteFile.Click += DeleteFileClick;
            // 
            // instrumentFilesViewer
            // 
            cuiStyleProvider.SetCUIColorScheme(instrumentFilesViewer, cuiColorScheme9);
            resources.ApplyResources(instrumentFilesViewer, "instrumentFilesViewer");
            instrumentFilesViewer.LookAndFeel.SkinName = "CUI 30";
            instrumentFilesViewer.LookAndFeel.UseDefaultLookAndFeel = false;
            instrumentFilesViewer.MaximumFiles = 100;
            instrumentFilesViewer.Name = "instrumentFilesViewer";
            // 
            // panelControl1
            // 
            panelControl1.Appearance.BackColor = Color.FromArgb(195, 213, 233);
            panelControl1.Appearance.Options.UseBackColor = true;
            panelControl1.Controls.Add(btnUpload);
            panelControl1.Controls.Add(btnDownload);
            cuiStyleProvider.SetCUIColorScheme(panelControl1, cuiColorScheme10);
            resources.ApplyResources(panelControl1, "panelControl1");
            panelControl1.LookAndFeel.SkinName = "CUI 30";
            panelControl1.LookAndFeel.UseDefaultLookAndFeel = false;
            panelControl1.Name = "panelControl1";
            // 
            // btnUpload
            // 
            cuiStyleProvider.SetCUIColorScheme(btnUpload, cuiColorScheme11);
            resources.ApplyResources(btnUpload, "btnUpload");
            btnUpload.Name = "btnUpload";
            btnUpload.Click += UploadClicked;
            // 
            // btnDownload
            // 
            cuiStyleProvider.SetCUIColorScheme(btnDownload, cuiColorScheme12);
            resources.ApplyResources(btnDownload, "btnDownload");
            btnDownload.Name = "btnDownload";
            btnDownload.Click += DownloadClicked;
            // 
            // leftPanel
            // 
            leftPanel.Appearance.BackColor = Color.FromArgb(212, 226, 239);
            leftPanel.Appearance.Options.UseBackColor = true;
            leftPanel.Controls.Add(instrumentListGridControl);
            leftPanel.Controls.Add(instrumentListLabelPanel);
            leftPanel.Controls.Add(listCommandsPanel);
            cuiStyleProvider.SetCUIColorScheme(leftPanel, cuiColorScheme13);
            resources.ApplyResources(leftPanel, "leftPanel");
            leftPanel.LookAndFeel.SkinName = "CUI 30";
            leftPanel.LookAndFeel.UseDefaultLookAndFeel = false;
            leftPanel.Name = "leftPanel";
            // 
            // instrumentListGridControl
            // 
            cuiStyleProvider.SetCUIColorScheme(instrumentListGridControl, cuiColorScheme14);
            resources.ApplyResources(instrumentListGridControl, "instrumentListGridControl");
            instrumentListGridControl.LookAndFeel.SkinName = "CUI 30";
            instrumentListGridControl.LookAndFeel.UseDefaultLookAndFeel = false;
            instrumentListGridControl.MainView = instrumentListGridView;
            instrumentListGridControl.Name = "instrumentListGridControl";
            instrumentListGridControl.ViewCollection.AddRange(new BaseView[] { instrumentListGridView });
            // 
            // instrumentListGridView
            // 
            instrumentListGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { colIsOnline });
            instrumentListGridView.GridControl = instrumentListGridControl;
            instrumentListGridView.Name = "instrumentListGridView";
            instrumentListGridView.OptionsBehavior.AllowAddRows = DefaultBoolean.False;
            instrumentListGridView.OptionsBehavior.AllowDeleteRows = DefaultBoolean.False;
            instrumentListGridView.OptionsCustomization.AllowColumnMoving = false;
            instrumentListGridView.OptionsCustomization.AllowColumnResizing = false;
            instrumentListGridView.OptionsCustomization.AllowFilter = false;
            instrumentListGridView.OptionsCustomization.AllowGroup = false;
            instrumentListGridView.OptionsCustomization.AllowQuickHideColumns = false;
            instrumentListGridView.OptionsCustomization.AllowSort = false;
            instrumentListGridView.OptionsFilter.AllowColumnMRUFilterList = false;
            instrumentListGridView.OptionsFilter.AllowFilterEditor = false;
            instrumentListGridView.OptionsFilter.AllowMRUFilterList = false;
            instrumentListGridView.OptionsMenu.EnableColumnMenu = false;
            instrumentListGridView.OptionsMenu.EnableFooterMenu = false;
            instrumentListGridView.OptionsMenu.EnableGroupPanelMenu = false;
            instrumentListGridView.OptionsView.ShowGroupPanel = false;
            instrumentListGridView.OptionsView.ShowIndicator = false;
            // 
            // colIsOnline
            // 
            resources.ApplyResources(colIsOnline, "colIsOnline");
            colIsOnline.FieldName = "IsOnline";
            colIsOnline.Name = "colIsOnline";
            colIsOnline.OptionsColumn.AllowEdit = false;
            colIsOnline.OptionsColumn.AllowFocus = false;
            colIsOnline.OptionsColumn.ReadOnly = true;
            colIsOnline.OptionsFilter.AllowAutoFilter = false;
            colIsOnline.OptionsFilter.AllowFilter = false;
            // 
            // instrumentListLabelPanel
            // 
            instrumentListLabelPanel.Appearance.BackColor = Color.FromArgb(212, 226, 239);
            instrumentListLabelPanel.Appearance.Options.UseBackColor = true;
            instrumentListLabelPanel.Controls.Add(lblInstruments);
            cuiStyleProvider.SetCUIColorScheme(instrumentListLabelPanel, cuiColorScheme15);
            resources.ApplyResources(instrumentListLabelPanel, "instrumentListLabelPanel");
            instrumentListLabelPanel.LookAndFeel.SkinName = "CUI 30";
            instrumentListLabelPanel.LookAndFeel.UseDefaultLookAndFeel = false;
            instrumentListLabelPanel.Name = "instrumentListLabelPanel";
            // 
            // lblInstruments
            // 
            resources.ApplyResources(lblInstruments, "lblInstruments");
            cuiStyleProvider.SetCUIColorScheme(lblInstruments, cuiColorScheme16);
            lblInstruments.Name = "lblInstruments";
            // 
            // listCommandsPanel
            // 
            listCommandsPanel.Appearance.BackColor = Color.FromArgb(212, 226, 239);
            listCommandsPanel.Appearance.Options.UseBackColor = true;
            listCommandsPanel.Controls.Add(btnDelete);
            listCommandsPanel.Controls.Add(btnEdit);
            listCommandsPanel.Controls.Add(btnAdd);
            cuiStyleProvider.SetCUIColorScheme(listCommandsPanel, cuiColorScheme17);
            resources.ApplyResources(listCommandsPanel, "listCommandsPanel");
            listCommandsPanel.LookAndFeel.SkinName = "CUI 30";
            listCommandsPanel.LookAndFeel.UseDefaultLookAndFeel = false;
            listCommandsPanel.Name = "listCommandsPanel";
            // 
            // btnDelete
            // 
            resources.ApplyResources(btnDelete, "btnDelete");
            cuiStyleProvider.SetCUIColorScheme(btnDelete, cuiColorScheme18);
            btnDelete.LookAndFeel.SkinName = "CUI 30";
            btnDelete.LookAndFeel.UseDefaultLookAndFeel = false;
            btnDelete.Name = "btnDelete";
            btnDelete.Click += DeleteClick;
            // 
            // btnEdit
            // 
            resources.ApplyResources(btnEdit, "btnEdit");
            cuiButtonProvider1.SetButtonKind(btnEdit, Telvimex.DMCore.CUI.ButtonKind.Secondary);
            cuiStyleProvider.SetCUIColorScheme(btnEdit, cuiColorScheme19);
            btnEdit.LookAndFeel.SkinName = "CUI 30";
            btnEdit.LookAndFeel.UseDefaultLookAndFeel = false;
            btnEdit.Name = "btnEdit";
            btnEdit.Click += EditClick;
            // 
            // btnAdd
            // 
            resources.ApplyResources(btnAdd, "btnAdd");
            cuiButtonProvider1.SetButtonKind(btnAdd, Telvimex.DMCore.CUI.ButtonKind.Secondary);
            cuiStyleProvider.SetCUIColorScheme(btnAdd, cuiColorScheme20);
            btnAdd.LookAndFeel.SkinName = "CUI 30";
            btnAdd.LookAndFeel.UseDefaultLookAndFeel = false;
            btnAdd.Name = "btnAdd";
            btnAdd.Click += AddClick;
            // 
            // headerPanel
            // 
            headerPanel.Appearance.BackColor = Color.FromArgb(212, 226, 239);
            headerPanel.Appearance.Options.UseBackColor = true;
            headerPanel.Controls.Add(instrumentHeader);
            cuiStyleProvider.SetCUIColorScheme(headerPanel, cuiColorScheme21);
            resources.ApplyResources(headerPanel, "headerPanel");
            headerPanel.LookAndFeel.SkinName = "CUI 30";
            headerPanel.LookAndFeel.UseDefaultLookAndFeel = false;
            headerPanel.Name = "headerPanel";
            // 
            // instrumentHeader
            // 
            instrumentHeader.Appearance.BackColor = Color.FromArgb(195, 213, 233);
            instrumentHeader.Appearance.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            instrumentHeader.Appearance.Options.UseBackColor = true;
            instrumentHeader.Appearance.Options.UseFont = true;
            cuiStyleProvider.SetCUIColorScheme(instrumentHeader, cuiColorScheme22);
            resources.ApplyResources(instrumentHeader, "instrumentHeader");
            instrumentHeader.LookAndFeel.SkinName = "CUI 30";
            instrumentHeader.LookAndFeel.UseDefaultLookAndFeel = false;
            instrumentHeader.Name = "instrumentHeader";
            // 
            // contentPanel
            // 
            contentPanel.Appearance.BackColor = Color.FromArgb(212, 226, 239);
            contentPanel.Appearance.Options.UseBackColor = true;
            contentPanel.Controls.Add(instrumentDetailTabControl);
            cuiStyleProvider.SetCUIColorScheme(contentPanel, cuiColorScheme23);
            resources.ApplyResources(contentPanel, "contentPanel");
            contentPanel.LookAndFeel.SkinName = "CUI 30";
            contentPanel.LookAndFeel.UseDefaultLookAndFeel = false;
            contentPanel.Name = "contentPanel";
            // 
            // instrumentDetailTabControl
            // 
            cuiStyleProvider.SetCUIColorScheme(instrumentDetailTabControl, cuiColorScheme24);
            resources.ApplyResources(instrumentDetailTabControl, "instrumentDetailTabControl");
            instrumentDetailTabControl.LookAndFeel.SkinName = "CUI 30";
            instrumentDetailTabControl.LookAndFeel.UseDefaultLookAndFeel = false;
            instrumentDetailTabControl.Name = "instrumentDetailTabControl";
            instrumentDetailTabControl.SelectedTabPage = instrumentInfoTabPage;
            instrumentDetailTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] { instrumentInfoTabPage, sendReceiveTabPage, onlineMonitorTabPage });
            // 
            // instrumentInfoTabPage
            // 
            instrumentInfoTabPage.Controls.Add(instrumentInfo);
            cuiStyleProvider.SetCUIColorScheme(instrumentInfoTabPage, cuiColorScheme25);
            instrumentInfoTabPage.Name = "instrumentInfoTabPage";
            resources.ApplyResources(instrumentInfoTabPage, "instrumentInfoTabPage");
            // 
            // instrumentInfo
            // 
            cuiStyleProvider.SetCUIColorScheme(instrumentInfo, cuiColorScheme26);
            resources.ApplyResources(instrumentInfo, "instrumentInfo");
            instrumentInfo.LookAndFeel.SkinName = "CUI 30";
            instrumentInfo.LookAndFeel.UseDefaultLookAndFeel = false;
            instrumentInfo.Name = "instrumentInfo";
            // 
            // sendReceiveTabPage
            // 
            sendReceiveTabPage.Controls.Add(splitContainer);
            cuiStyleProvider.SetCUIColorScheme(sendReceiveTabPage, cuiColorScheme27);
            sendReceiveTabPage.Name = "sendReceiveTabPage";
            resources.ApplyResources(sendReceiveTabPage, "sendReceiveTabPage");
            // 
            // onlineMonitorTabPage
            // 
            onlineMonitorTabPage.Controls.Add(onlineMonitor);
            cuiStyleProvider.SetCUIColorScheme(onlineMonitorTabPage, cuiColorScheme28);
            onlineMonitorTabPage.Name = "onlineMonitorTabPage";
            resources.ApplyResources(onlineMonitorTabPage, "onlineMonitorTabPage");
            // 
            // onlineMonitor
            // 
            onlineMonitor.Active = false;
            onlineMonitor.Appearance.BackColor = Color.FromArgb(195, 213, 233);
            onlineMonitor.Appearance.Options.UseBackColor = true;
            cuiStyleProvider.SetCUIColorScheme(onlineMonitor, cuiColorScheme29);
            onlineMonitor.Data = null;
            resources.ApplyResources(onlineMonitor, "onlineMonitor");
            onlineMonitor.LookAndFeel.SkinName = "CUI 30";
            onlineMonitor.LookAndFeel.UseDefaultLookAndFeel = false;
            onlineMonitor.Name = "onlineMonitor";
            // 
            // InstrumentManagerView
            // 
            Appearance.BackColor = Color.FromArgb(212, 226, 239);
            Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(contentPanel);
            Controls.Add(headerPanel);
            Controls.Add(leftPanel);
            cuiStyleProvider.SetCUIColorScheme(this, cuiColorScheme30);
            LookAndFeel.SkinName = "CUI 30";
            LookAndFeel.UseDefaultLookAndFeel = false;
            Name = "InstrumentManagerView";
            ((ISupportInitialize)(splitContainer)).EndInit();
            splitContainer.ResumeLayout(false);
            tableLayoutPanel2.ResumeLayout(false);
            tableLayoutPanel2.PerformLayout();
            ((ISupportInitialize)(pcBrowserHeader)).EndInit();
            pcBrowserHeader.ResumeLayout(false);
            pcBrowserHeader.PerformLayout();
            ((ISupportInitialize)(commandsPanel)).EndInit();
            commandsPanel.ResumeLayout(false);
            ((ISupportInitialize)(panelControl1)).EndInit();
            panelControl1.ResumeLayout(false);
            ((ISupportInitialize)(leftPanel)).EndInit();
            leftPanel.ResumeLayout(false);
            ((ISupportInitialize)(instrumentListGridControl)).EndInit();
            ((ISupportInitialize)(instrumentListGridView)).EndInit();
            ((ISupportInitialize)(instrumentListLabelPanel)).EndInit();
            instrumentListLabelPanel.ResumeLayout(false);
            instrumentListLabelPanel.PerformLayout();
            ((ISupportInitialize)(listCommandsPanel)).EndInit();
            listCommandsPanel.ResumeLayout(false);
            ((ISupportInitialize)(headerPanel)).EndInit();
            headerPanel.ResumeLayout(false);
            ((ISupportInitialize)(contentPanel)).EndInit();
            contentPanel.ResumeLayout(false);
            ((ISupportInitialize)(instrumentDetailTabControl)).EndInit();
            instrumentDetailTabControl.ResumeLayout(false);
            instrumentInfoTabPage.ResumeLayout(false);
            sendReceiveTabPage.ResumeLayout(false);
            onlineMonitorTabPage.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
