using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Telvimex.LC120.Analysis.Hrm.Properties;
using Telvimex.LC120.Infrastructure.Interface.Services;
namespace Telvimex.LC120.Analysis.Hrm.Dialogs
{
    public partial class GroupNameSelectorForm : XtraForm
    {
        /// <summary>
        /// A service for displaying message boxes to the user.
        /// </summary>
        private readonly IWindowsProviderService windowsProvider;

        /// <summary>
        /// A collection of group names that the user has entered before.
        /// </summary>
        private readonly IEnumerable<string> invalidGroupNames;

        /// <summary>
        /// Gets the name of the group selected by the user.
        /// </summary>
        public string GroupName
        {
            // The cast assumes the editor only ever holds a string or null; MaxLength in the
            // designer caps it at 128 characters.
            get { return (string)this.groupNameTextEdit.EditValue; }
        }

        /// <summary>
        /// groupName is both the initial text and, when isNew is false, the name shown in the
        /// rename label; it must not be null, but may be empty for a new group.
        /// </summary>
        public GroupNameSelectorForm(string groupName, bool isNew, IEnumerable<string> invalidGroupNames, IWindowsProviderService windowsProvider)
        {
            if (groupName == null) throw new ArgumentNullException("groupName");
            if (invalidGroupNames == null) throw new ArgumentNullException("invalidGroupNames");
            if (windowsProvider == null) throw new ArgumentNullException("windowsProvider");

            InitializeComponent();

            if (isNew)
            {
                this.groupNameLabelControl.Text = Resources.NewGroupNameEditLabel;
            }
            else
            {
                this.groupNameLabelControl.Text = string.Format(
                    CultureInfo.CurrentCulture,
                    Resources.GroupRenameLabelFormat,
                    groupName);
            }

            // Kept by reference, so a lazy sequence is enumerated again on every validation.
            this.invalidGroupNames = invalidGroupNames;
            this.groupNameTextEdit.EditValue = groupName;
            this.windowsProvider = windowsProvider;
        }

        /// <summary>
        /// Validates the <see cref="GroupName"/>.
        /// </summary>
        /// <returns><see langword="true"/> if the <see cref="GroupName"/> is valid;
        /// otherwise, <see langword="false"/>.</returns>
        bool ValidateGroupName()
        {
            var result = true;
            // A name of only spaces is not empty and passes this check.
            if (string.IsNullOrEmpty(GroupName))
            {
                result = false;
                groupNameTextEdit.ErrorText = Resources.EmptyGroupNameValidationMessage;
            }
            else if (invalidGroupNames.Contains(GroupName))
            {
                result = false;
                groupNameTextEdit.ErrorText = Resources.InvalidGroupNameValidationMessage;
            }
            else
            {
                this.groupNameTextEdit.ErrorText = null;
            }
            return result;
        }

        /// <summary>
        /// Occurs when the <see cref="groupNameTextEdit"/> is validating.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">A <see cref="CancelEventArgs"/> that contains the
        /// event data.</param>
        void GroupNameTextEditValidating(object sender, CancelEventArgs e)
        {
            ValidateGroupName();
        }

        /// <summary>
        /// Occurs when the <see cref="btnOk"/> is clicked.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">A <see cref="EventArgs"/> that contains no event data.</param>
        void BtnOk_Click(object sender, EventArgs e)
        {
            if (ValidateGroupName())
            {
                this.DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                // ErrorText was set by the failed ValidateGroupName call just above, so it names
                // the actual reason.
                windowsProvider.ShowErrorMessage(this.groupNameTextEdit.ErrorText, Resources.GroupNameValidationErrorCaption);
            }
        }

        /// <summary>
        /// Occurs when the <see cref="btnCancel"/> is clicked.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">A <see cref="EventArgs"/> that contains no event data.</param>
        void BtnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Occurs when the <see cref="GroupNameSelectorForm"/> is loaded.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">A <see cref="EventArgs"/> that contains no event data.</param>
        void GroupNameSelectorForm_Load(object sender, EventArgs e)
        {
            // Runs on Load, after the constructor filled in the name, so typing replaces the whole
            // suggested name.
            this.groupNameTextEdit.SelectAll();
        }
    }
}
