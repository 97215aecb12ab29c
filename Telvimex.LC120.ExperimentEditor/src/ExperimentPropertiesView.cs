/*
 * Shows an experiment's read-only summary on one tab and its editable notes on another, and passes
 * user actions to a presenter. The presenter arrives through the Presenter property, whose setter
 * also links the presenter back to this view. It must be set before the form loads, because OnLoad
 * and every event handler call it. Notes edits reach the presenter only when they come from the
 * user, because the Notes setter mutes the change handler while it writes. OK and Cancel report to
 * the presenter and carry the OK and Cancel dialog results, and disposing the form also disposes
 * the presenter.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using System.Drawing;

namespace Telvimex.LC120.ExperimentEditor
{
    /// <summary>
    /// Provides a form for showing experiment properties and managing experiment notes.
    /// </summary>
    [SmartPart]
    public class ExperimentPropertiesView : XtraForm, IExperimentPropertiesView
    {
        #region Fields

        /// <summary>
        /// Stays null until the Presenter setter runs, so loading the form or firing a handler
        /// before injection would throw a NullReferenceException.
        /// </summary>
        private ExperimentPropertiesViewPresenter presenter;
        private readonly IContainer components = null;
        private Telvimex.DMCore.CUI.CUIStyleProvider cuiStyleProvider;
        private DevExpress.XtraEditors.MemoEdit notesMemoEdit;
        private DevExpress.XtraEditors.SimpleButton btnOk;
        private Telvimex.DMCore.CUI.CUIButtonProvider cuiButtonProvider;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraTab.XtraTabControl tabControl;
        private DevExpress.XtraTab.XtraTabPage tabPageSummary;
        private DevExpress.XtraTab.XtraTabPage tabPageNotes;
        private MemoEdit summaryMemoEdit;
        private ControlKit.LcGroupPanel contentPanel;
        private ControlKit.LcGroupPanel buttonPanel;

        #endregion

        #region Construction and Finalization

        /// <summary>
        /// Construct a new instance of <see cref="ExperimentPropertiesView"/>.
        /// </summary>
        public ExperimentPropertiesView()
        {
            InitializeComponent();
        }

        #endregion

        #region Methods

        /// <inheritdoc/>
        protected override void OnLoad(EventArgs e)
        {
            // The presenter is notified before base.OnLoad raises the Load event, so it can fill
            // Notes and Summary before Load subscribers run.
            presenter.OnViewReady();

            base.OnLoad(e);
        }

        #endregion

        #region Event handling

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            presenter.NotifyCanceled();
        }

        private void BtnOk_Click(object sender, EventArgs e)
        {
            presenter.NotifyCommitted();
        }

        private void NotesMemoEdit_EditValueChanged(object sender, EventArgs e)
        {
            // This is false only while the Notes setter is writing, so text the presenter puts in
            // is not reported back as a user edit.
            if (handleNotesChanged)
            {
                presenter.NotifyNotesChanged();
            }
        }

        #endregion

        #region Dispose and Finalize

        /// <summary>
        /// Release all resources being used by this form.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed, otherwise false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The presenter shares the form's lifetime. On the finalizer path (disposing
                // false), managed objects are left alone.
                if (presenter != null)
                {
                    presenter.Dispose();
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #endregion

        #region CUI generated code

        /// <summary>
        /// Builds the control tree: the summary and notes tabs and the OK and Cancel panel. Notes
        /// are capped at 10000 characters and the summary is read-only. Layout and initialization
        /// are suspended so that all settings apply as one batch.
        /// </summary>
        private void InitializeComponent()
        {
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme9 = new Telvimex.DMCore.CUI.CUIColorScheme();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExperimentPropertiesView));
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme10 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme11 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme12 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme13 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme14 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme15 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme16 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme17 = new Telvimex.DMCore.CUI.CUIColorScheme();
            Telvimex.DMCore.CUI.CUIColorScheme cuiColorScheme18 = new Telvimex.DMCore.CUI.CUIColorScheme();
            this.cuiStyleProvider = new Telvimex.DMCore.CUI.CUIStyleProvider();
            this.notesMemoEdit = new DevExpress.XtraEditors.MemoEdit();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.contentPanel = new ControlKit.LcGroupPanel();
            this.tabControl = new DevExpress.XtraTab.XtraTabControl();
            this.tabPageSummary = new DevExpress.XtraTab.XtraTabPage();
            this.summaryMemoEdit = new DevExpress.XtraEditors.MemoEdit();
            this.tabPageNotes = new DevExpress.XtraTab.XtraTabPage();
            this.buttonPanel = new ControlKit.LcGroupPanel();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.cuiButtonProvider = new Telvimex.DMCore.CUI.CUIButtonProvider();
            ((System.ComponentModel.ISupportInitialize)(this.notesMemoEdit.Properties)).BeginInit();
            this.contentPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabPageSummary.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.summaryMemoEdit.Properties)).BeginInit();
            this.tabPageNotes.SuspendLayout();
            this.buttonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // notesMemoEdit
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.notesMemoEdit, cuiColorScheme9);
            resources.ApplyResources(this.notesMemoEdit, "notesMemoEdit");
            this.notesMemoEdit.Name = "notesMemoEdit";
            this.notesMemoEdit.Properties.Appearance.Font = new System.Drawing.Font("Lucida Console", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.notesMemoEdit.Properties.Appearance.Options.UseFont = true;
            this.notesMemoEdit.Properties.MaxLength = 10000;
            this.notesMemoEdit.EditValueChanged += new System.EventHandler(this.NotesMemoEdit_EditValueChanged);
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.cuiButtonProvider.SetButtonKind(this.btnOk, Telvimex.DMCore.CUI.ButtonKind.OkButton);
            this.cuiStyleProvider.SetCUIColorScheme(this.btnOk, cuiColorScheme10);
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.LookAndFeel.SkinName = "CUI 30";
            this.btnOk.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnOk.Name = "btnOk";
            this.btnOk.Click += new System.EventHandler(this.BtnOk_Click);
            // 
            // contentPanel
            // 
            resources.ApplyResources(this.contentPanel, "contentPanel");
            this.contentPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.contentPanel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.contentPanel.Controls.Add(this.tabControl);
            this.cuiStyleProvider.SetCUIColorScheme(this.contentPanel, cuiColorScheme11);
            this.contentPanel.HeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(238)))), ((int)(((byte)(245)))));
            this.contentPanel.HeaderPanelHeight = 0;
            this.contentPanel.Name = "contentPanel";
            // 
            // tabControl
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.tabControl, cuiColorScheme12);
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedTabPage = this.tabPageSummary;
            this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabPageSummary,
            this.tabPageNotes});
            // 
            // tabPageSummary
            // 
            this.tabPageSummary.Controls.Add(this.summaryMemoEdit);
            this.cuiStyleProvider.SetCUIColorScheme(this.tabPageSummary, cuiColorScheme13);
            this.tabPageSummary.Name = "tabPageSummary";
            resources.ApplyResources(this.tabPageSummary, "tabPageSummary");
            // 
            // summaryMemoEdit
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.summaryMemoEdit, cuiColorScheme14);
            resources.ApplyResources(this.summaryMemoEdit, "summaryMemoEdit");
            this.summaryMemoEdit.Name = "summaryMemoEdit";
            this.summaryMemoEdit.Properties.Appearance.Font = new System.Drawing.Font("Lucida Console", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.summaryMemoEdit.Properties.Appearance.Options.UseFont = true;
            this.summaryMemoEdit.Properties.ReadOnly = true;
            // 
            // tabPageNotes
            // 
            this.tabPageNotes.Controls.Add(this.notesMemoEdit);
            this.cuiStyleProvider.SetCUIColorScheme(this.tabPageNotes, cuiColorScheme15);
            this.tabPageNotes.Name = "tabPageNotes";
            resources.ApplyResources(this.tabPageNotes, "tabPageNotes");
            // 
            // buttonPanel
            // 
            this.buttonPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.buttonPanel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.buttonPanel.Controls.Add(this.btnOk);
            this.buttonPanel.Controls.Add(this.btnCancel);
            this.cuiStyleProvider.SetCUIColorScheme(this.buttonPanel, cuiColorScheme16);
            resources.ApplyResources(this.buttonPanel, "buttonPanel");
            this.buttonPanel.HeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(238)))), ((int)(((byte)(245)))));
            this.buttonPanel.HeaderPanelHeight = 0;
            this.buttonPanel.Name = "buttonPanel";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.cuiButtonProvider.SetButtonKind(this.btnCancel, Telvimex.DMCore.CUI.ButtonKind.OkButton);
            this.cuiStyleProvider.SetCUIColorScheme(this.btnCancel, cuiColorScheme18);
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.LookAndFeel.SkinName = "CUI 30";
            this.btnCancel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // ExperimentPropertiesView
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.contentPanel);
            this.Controls.Add(this.buttonPanel);
            this.cuiStyleProvider.SetCUIColorScheme(this, cuiColorScheme17);
            this.LookAndFeel.SkinName = "CUI 30";
            this.LookAndFeel.UseDefaultLookAndFeel = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExperimentPropertiesView";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.notesMemoEdit.Properties)).EndInit();
            this.contentPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabPageSummary.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.summaryMemoEdit.Properties)).EndInit();
            this.tabPageNotes.ResumeLayout(false);
            this.buttonPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region ExperimentPropertiesView Members
        /// <summary>
        /// Gets or sets the experiment notes in this view.
        /// </summary>
        public string Notes
        {
            get
            {
                return this.notesMemoEdit.Text;
            }
            set
            {
                // Mutes NotesMemoEdit_EditValueChanged for this one assignment, then turns it back
                // on.
                handleNotesChanged = false;
                notesMemoEdit.Text = value;
                handleNotesChanged = true;
            }
        }

        /// <summary>
        /// Gets or sets the experiment summary in this view.
        /// </summary>
        public string Summary
        {
            get
            {
                return this.summaryMemoEdit.Text;
            }
            set
            {
                summaryMemoEdit.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets the presenter instance. This is used internally for MVP pattern.
        /// </summary>
        [CreateNew]
        public ExperimentPropertiesViewPresenter Presenter
        {
            get
            {
                return presenter;
            }

            set
            {
                // A null presenter is rejected, because the view cannot work without one.
                if (value == null)
                {
                    throw new System.ArgumentNullException("value");
                }

                presenter = value;
                // Sets the back-reference so the presenter can read and write this view's Notes
                // and Summary and close it.
                presenter.View = this;
            }
        }

        /// <summary>
        /// Closes this view.
        /// </summary>
        void IExperimentPropertiesView.Close()
        {
            // Forwards to Form.Close so the presenter can close the dialog through the interface.
            this.Close();
        }

        #endregion

        /// <summary>
        /// Starts true, so user edits are reported from the outset.
        /// </summary>
        private bool handleNotesChanged = true;
    }
}
