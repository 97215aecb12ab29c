/*
 * Form that takes a target folder and a report name, passes them to its presenter to make a
 * report, and shows how far the presenter has got. The presenter is injected through Presenter and
 * calls back into the view. The Handle...State methods switch which controls are enabled, and
 * SetGenerationProgressMaximum and PerformProgressStep drive the progress bar. Every text change,
 * and every return to an idle state, re-runs ValidateInput, which asks the presenter for folder
 * and name warnings and decides whether Generate is enabled. Show report hands the folder built
 * from the current folder and name text to the presenter's ShowReport.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace Telvimex.LC120.Reports.Views.ReportsView
{
    /// <summary>
    /// Dialog that asks for the report's folder and name, makes the report through its presenter
    /// while showing the progress, and opens the finished report.
    /// </summary>
    [SmartPart]
    public class ReportsView : XtraForm, IReportsView
    {
        /// <summary>
        /// Set through Presenter; the form disposes it together with itself.
        /// </summary>
        private ReportsViewPresenter presenter;
        private LabelControl directoryLabel;
        private TextEdit directoryTextEdit;
        private SimpleButton browseButton;
        private LabelControl nameLabel;
        private TextEdit nameTextEdit;
        private LabelControl warningLabel;
        private ProgressBar progressBar;
        private LabelControl statusLabel;
        private SimpleButton generateButton;
        private SimpleButton showReportButton;
        private SimpleButton closeButton;

        public ReportsView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The ObjectBuilder attribute has a new presenter built and assigned here. The setter
        /// hands the presenter this view, so its later state and progress calls reach this form;
        /// the value must not be null.
        /// </summary>
        [CreateNew]
        public ReportsViewPresenter Presenter
        {
            get
            {
                return this.presenter;
            }
            set
            {
                this.presenter = value;
                this.presenter.View = this;
            }
        }

        /// <summary>
        /// The folder of the report last made: the chosen folder with the report name under it.
        /// </summary>
        private string ReportFolder
        {
            // Example: folder C:\Reports and name Run1 give C:\Reports\Run1\ with the separator
            // appended. Any edit turns Show report off, so this path is only used while it still
            // matches the inputs of the last finished report.
            get { return Path.Combine(this.directoryTextEdit.Text, this.nameTextEdit.Text) + Path.DirectorySeparatorChar; }
        }

        public void SetDefualtDirectory(string directoryPath)
        {
            this.directoryTextEdit.Text = directoryPath;
        }

        public void SetDefualtRepotName(string reportName)
        {
            this.nameTextEdit.Text = reportName;
        }

        /// <summary>
        /// Idle state before a report exists: the inputs are on, there is nothing to show, and the
        /// bar and status are cleared; ValidateInput then decides Generate.
        /// </summary>
        public void HandleReportDefinitionState()
        {
            this.SetInputEnabled(true);
            this.showReportButton.Enabled = false;
            this.progressBar.Value = 0;
            this.statusLabel.Text = string.Empty;
            this.ValidateInput();
        }

        public void HandleReportGeneratingState()
        {
            this.SetInputEnabled(false);
            // SetInputEnabled leaves Generate and Show report alone, so they are switched off here
            // as well.
            this.generateButton.Enabled = false;
            this.showReportButton.Enabled = false;
            this.progressBar.Value = 0;
            this.statusLabel.Text = ReportsViewResource.GeneratingReportLabel;
            this.Cursor = Cursors.WaitCursor;
            // Update repaints at once, so the locked controls and the status text are visible
            // before the presenter's work starts in the same click handler.
            this.Update();
        }

        public void HandleReportGenerationFailedState(string failureMessage)
        {
            this.Cursor = Cursors.Default;
            this.SetInputEnabled(true);
            this.showReportButton.Enabled = false;
            // The progress bar is left where it stopped, and the presenter's message replaces the
            // status.
            this.statusLabel.Text = failureMessage;
            this.ValidateInput();
        }

        public void HandleReportGeneratioCompletedState()
        {
            this.Cursor = Cursors.Default;
            this.SetInputEnabled(true);
            this.showReportButton.Enabled = true;
            // The bar is filled even if fewer steps than the maximum were performed.
            this.progressBar.Value = this.progressBar.Maximum;
            this.statusLabel.Text = ReportsViewResource.GeneratingReportCompletedLabel;
            this.ValidateInput();
        }

        public void SetGenerationProgressMaximum(int maxProgress)
        {
            // The bar's Step is 1, so a maximum of 4 needs four PerformProgressStep calls to fill
            // it.
            this.progressBar.Maximum = maxProgress;
            this.progressBar.Value = 0;
        }

        public void PerformProgressStep()
        {
            this.progressBar.PerformStep();
            // Repaints now instead of waiting for the next paint message.
            this.progressBar.Update();
        }

        protected override void OnLoad(EventArgs e)
        {
            // The presenter is readied before base.OnLoad raises Load. The definition state then
            // validates whatever folder and name are in the text boxes by that time.
            this.presenter.OnViewReady();
            base.OnLoad(e);
            this.HandleReportDefinitionState();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.presenter != null)
            {
                this.presenter.Dispose();
            }
            base.Dispose(disposing);
        }

        private void SetInputEnabled(bool enabled)
        {
            this.directoryTextEdit.Enabled = enabled;
            this.browseButton.Enabled = enabled;
            this.nameTextEdit.Enabled = enabled;
            this.closeButton.Enabled = enabled;
        }

        /// <summary>
        /// Shows the first warning about the folder or the name; a report is only made from a
        /// valid folder and a valid, non-empty name.
        /// </summary>
        private void ValidateInput()
        {
            string warning = this.presenter.ValidateReportDirectory(this.directoryTextEdit.Text);
            if (warning.Length == 0)
            {
                warning = this.presenter.ValidateReportName(this.nameTextEdit.Text);
            }
            this.warningLabel.Text = warning;
            // directoryTextEdit is disabled only in the generating state, so a TextChanged during
            // generation cannot turn Generate back on. The length check blocks an empty name even
            // when the presenter returns no warning.
            this.generateButton.Enabled = this.directoryTextEdit.Enabled && warning.Length == 0 && this.nameTextEdit.Text.Length > 0;
        }

        private void InputChanged(object sender, EventArgs e)
        {
            // Any edit makes ReportFolder differ from the last report, so Show report stays off
            // until the next report completes.
            this.showReportButton.Enabled = false;
            this.ValidateInput();
        }

        private void BrowseButtonClick(object sender, EventArgs e)
        {
            using (FolderBrowserDialog folderDialog = new FolderBrowserDialog())
            {
                folderDialog.Description = ReportsViewResource.ChooseFolderDialogCaption;
                folderDialog.SelectedPath = this.directoryTextEdit.Text;
                if (folderDialog.ShowDialog(this) == DialogResult.OK)
                {
                    // Setting Text raises TextChanged, so InputChanged revalidates the chosen
                    // folder.
                    this.directoryTextEdit.Text = folderDialog.SelectedPath;
                }
            }
        }

        private void GenerateButtonClick(object sender, EventArgs e)
        {
            // The controls are locked before the presenter is asked to make the report.
            this.HandleReportGeneratingState();
            this.presenter.GenerateReport(this.directoryTextEdit.Text, this.nameTextEdit.Text);
        }

        private void ShowReportButtonClick(object sender, EventArgs e)
        {
            this.presenter.ShowReport(this.ReportFolder);
        }

        private void InitializeComponent()
        {
            this.directoryLabel = new LabelControl();
            this.directoryTextEdit = new TextEdit();
            this.browseButton = new SimpleButton();
            this.nameLabel = new LabelControl();
            this.nameTextEdit = new TextEdit();
            this.warningLabel = new LabelControl();
            this.progressBar = new ProgressBar();
            this.statusLabel = new LabelControl();
            this.generateButton = new SimpleButton();
            this.showReportButton = new SimpleButton();
            this.closeButton = new SimpleButton();
            this.SuspendLayout();

            this.directoryLabel.Location = new Point(12, 15);
            this.directoryLabel.Name = "directoryLabel";
            this.directoryLabel.Text = "Report directory:";

            this.directoryTextEdit.Location = new Point(120, 12);
            this.directoryTextEdit.Name = "directoryTextEdit";
            this.directoryTextEdit.Size = new Size(330, 20);
            this.directoryTextEdit.TextChanged += this.InputChanged;

            this.browseButton.Location = new Point(456, 11);
            this.browseButton.Name = "browseButton";
            this.browseButton.Size = new Size(30, 22);
            this.browseButton.Text = "...";
            this.browseButton.Click += this.BrowseButtonClick;

            this.nameLabel.Location = new Point(12, 45);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Text = "Report name:";

            this.nameTextEdit.Location = new Point(120, 42);
            this.nameTextEdit.Name = "nameTextEdit";
            this.nameTextEdit.Size = new Size(366, 20);
            this.nameTextEdit.TextChanged += this.InputChanged;

            this.warningLabel.AutoSizeMode = LabelAutoSizeMode.None;
            this.warningLabel.ForeColor = Color.Red;
            this.warningLabel.Location = new Point(12, 72);
            this.warningLabel.Name = "warningLabel";
            this.warningLabel.Size = new Size(474, 44);

            this.progressBar.Location = new Point(12, 122);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new Size(474, 18);
            this.progressBar.Step = 1;

            this.statusLabel.AutoSizeMode = LabelAutoSizeMode.None;
            this.statusLabel.Location = new Point(12, 146);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new Size(474, 28);

            this.generateButton.Location = new Point(174, 182);
            this.generateButton.Name = "generateButton";
            this.generateButton.Size = new Size(100, 25);
            this.generateButton.Text = ReportsViewResource.GenerateReportButtonCaption;
            this.generateButton.Click += this.GenerateButtonClick;

            this.showReportButton.Location = new Point(280, 182);
            this.showReportButton.Name = "showReportButton";
            this.showReportButton.Size = new Size(100, 25);
            this.showReportButton.Text = ReportsViewResource.ShowReportButtonCaption;
            this.showReportButton.Click += this.ShowReportButtonClick;

            this.closeButton.DialogResult = DialogResult.Cancel;
            this.closeButton.Location = new Point(386, 182);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new Size(100, 25);
            this.closeButton.Text = "Close";

            this.AcceptButton = this.generateButton;
            this.CancelButton = this.closeButton;
            this.ClientSize = new Size(498, 219);
            this.Controls.Add(this.directoryLabel);
            this.Controls.Add(this.directoryTextEdit);
            this.Controls.Add(this.browseButton);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.nameTextEdit);
            this.Controls.Add(this.warningLabel);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this.generateButton);
            this.Controls.Add(this.showReportButton);
            this.Controls.Add(this.closeButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReportsView";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Experiment Report";
            this.ResumeLayout(false);
        }
    }
}
