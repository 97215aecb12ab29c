/*
 * Modal list of predefined programs that hands the chosen program's value, as an int, to a
 * callback. SetPredefinedProgramDefinitionDataSource binds the list and records the value member,
 * and it has to run before ShowDialog(Action<int>). ShowDialog calls back only when that member is
 * set, the dialog ends with OK and a row is selected. The OK button, Enter or a double click on a
 * selected row end the dialog with OK, and Cancel or Escape end it with Cancel.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;

using Telvimex.DMCore.CUI;
using Telvimex.LC120.ControlKit;

namespace Telvimex.LC120.RunEditor
{
    /// <summary>
    /// Lets the user pick one of the predefined programs; the run editor adds a copy of the picked
    /// program to the experiment.
    /// </summary>
    public class PredefinedProgramDialog : XtraForm
    {
        #region Fields

        /// <summary>
        /// Stays null until a data source is set; until then ShowDialog never calls the callback.
        /// </summary>
        private string valueMember;

        private LcGroupPanel contentPanel;
        private LcGroupPanel buttonPanel;
        private ListBoxControl lstPredefinedPrograms;
        private SimpleButton btnOk;
        private SimpleButton btnCancel;
        private CUIButtonProvider cuiButtonProvider;
        private CUIStyleProvider cuiStyleProvider;

        #endregion Fields

        #region ctor

        public PredefinedProgramDialog()
        {
            InitializeComponent();
        }

        #endregion ctor

        #region Methods

        /// <summary>
        /// Sets the predefined programs the dialog offers.
        /// </summary>
        /// <param name="predefinedPrograms">The programs to list.</param>
        /// <param name="displayMember">Name of the property shown in the list.</param>
        /// <param name="valueMember">Name of the property handed back for the picked program.</param>
        /// <param name="imageIndexMember">Name of the property holding the program's icon index (no icons are shipped, so the list shows names only).</param>
        public void SetPredefinedProgramDefinitionDataSource(IList predefinedPrograms, string displayMember, string valueMember, string imageIndexMember)
        {
            this.valueMember = valueMember;
            // Clearing the data source first means the display and value member names are both in
            // place before the new list is bound.
            lstPredefinedPrograms.DataSource = null;
            lstPredefinedPrograms.DisplayMember = displayMember;
            lstPredefinedPrograms.ValueMember = valueMember;
            lstPredefinedPrograms.DataSource = predefinedPrograms;
        }

        /// <summary>
        /// Shows the dialog; when the user confirms a program, its value (the program id) is handed
        /// to <paramref name="programSelected"/>.
        /// </summary>
        /// <param name="programSelected">Called with the id of the picked program.</param>
        public void ShowDialog(Action<int> programSelected)
        {
            if (programSelected == null)
            {
                throw new ArgumentNullException("programSelected");
            }

            if (ShowDialog() == DialogResult.OK && lstPredefinedPrograms.SelectedIndex >= 0 && valueMember != null)
            {
                // SelectedValue is the selected item's value-member property and must convert to
                // an int, for example an int or a numeric string.
                programSelected(Convert.ToInt32(lstPredefinedPrograms.SelectedValue));
            }
        }

        #endregion Methods

        #region Event handlers

        private void PredefinedProgramsDoubleClick(object sender, EventArgs e)
        {
            // Only a selected row ends the dialog. Setting DialogResult closes the modal form, so
            // ShowDialog carries on as if OK had been pressed.
            if (lstPredefinedPrograms.SelectedIndex >= 0)
            {
                DialogResult = DialogResult.OK;
            }
        }

        #endregion Event handlers

        #region Designer

        /// <summary>
        /// A top padding of 26 on contentPanel keeps the list 6 pixels below its 20-pixel header.
        /// Both buttons carry DialogResult values, so clicking either closes the dialog with that
        /// result.
        /// </summary>
        private void InitializeComponent()
        {
            cuiButtonProvider = new CUIButtonProvider();
            cuiStyleProvider = new CUIStyleProvider();
            contentPanel = new LcGroupPanel();
            buttonPanel = new LcGroupPanel();
            lstPredefinedPrograms = new ListBoxControl();
            btnOk = new SimpleButton();
            btnCancel = new SimpleButton();
            contentPanel.SuspendLayout();
            buttonPanel.SuspendLayout();
            SuspendLayout();

            // lstPredefinedPrograms
            lstPredefinedPrograms.Dock = DockStyle.Fill;
            lstPredefinedPrograms.Name = "lstPredefinedPrograms";
            lstPredefinedPrograms.TabIndex = 0;
            lstPredefinedPrograms.DoubleClick += PredefinedProgramsDoubleClick;
            cuiStyleProvider.SetCUIColorScheme(lstPredefinedPrograms, new CUIColorScheme());

            // contentPanel
            contentPanel.BackColor = Color.FromArgb(212, 226, 239);
            contentPanel.BorderColor = Color.FromArgb(250, 250, 250);
            contentPanel.HeaderColor = Color.FromArgb(228, 238, 245);
            contentPanel.HeaderPanelHeight = 20;
            contentPanel.Text = "Predefined programs";
            contentPanel.Dock = DockStyle.Fill;
            contentPanel.Padding = new Padding(6, 26, 6, 6);
            contentPanel.Name = "contentPanel";
            contentPanel.Controls.Add(lstPredefinedPrograms);
            cuiStyleProvider.SetCUIColorScheme(contentPanel, new CUIColorScheme());

            // btnOk
            btnOk.Text = "OK";
            btnOk.Name = "btnOk";
            btnOk.DialogResult = DialogResult.OK;
            btnOk.Location = new Point(124, 10);
            btnOk.Size = new Size(80, 24);
            btnOk.TabIndex = 1;
            btnOk.LookAndFeel.SkinName = "CUI 30";
            btnOk.LookAndFeel.UseDefaultLookAndFeel = false;
            cuiButtonProvider.SetButtonKind(btnOk, ButtonKind.OkButton);

            // btnCancel
            btnCancel.Text = "Cancel";
            btnCancel.Name = "btnCancel";
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(212, 10);
            btnCancel.Size = new Size(80, 24);
            btnCancel.TabIndex = 2;
            btnCancel.LookAndFeel.SkinName = "CUI 30";
            btnCancel.LookAndFeel.UseDefaultLookAndFeel = false;
            cuiButtonProvider.SetButtonKind(btnCancel, ButtonKind.OkButton);

            // buttonPanel
            buttonPanel.BackColor = Color.FromArgb(212, 226, 239);
            buttonPanel.BorderColor = Color.FromArgb(250, 250, 250);
            buttonPanel.HeaderColor = Color.FromArgb(228, 238, 245);
            buttonPanel.HeaderPanelHeight = 0;
            buttonPanel.Dock = DockStyle.Bottom;
            buttonPanel.Size = new Size(304, 44);
            buttonPanel.Name = "buttonPanel";
            buttonPanel.Controls.Add(btnOk);
            buttonPanel.Controls.Add(btnCancel);
            cuiStyleProvider.SetCUIColorScheme(buttonPanel, new CUIColorScheme());

            // PredefinedProgramDialog
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(304, 260);
            Controls.Add(contentPanel);
            Controls.Add(buttonPanel);
            cuiStyleProvider.SetCUIColorScheme(this, new CUIColorScheme());
            FormBorderStyle = FormBorderStyle.FixedSingle;
            LookAndFeel.SkinName = "CUI 30";
            LookAndFeel.UseDefaultLookAndFeel = false;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "PredefinedProgramDialog";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Add Program";

            contentPanel.ResumeLayout(false);
            buttonPanel.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion Designer
    }
}
