using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Telvimex.LC120.Analysis.Hrm.DataModel;
using Telvimex.LC120.Infrastructure.Interface.Services;

namespace Telvimex.LC120.Analysis.Hrm.Dialogs
{
    /// <summary>
    /// Represents the dialog to assign the selected group.
    /// </summary>
    public partial class GroupAssignmentForm : XtraForm
    {
        /// <summary>
        /// A service for displaying message boxes to the user.
        /// </summary>
        private readonly IWindowsProviderService windowsProvider;
        /// <summary>
        /// Holds the same list bound to the drop-down; it is read only to size the popup.
        /// </summary>
        private readonly BindingList<HrmGroup> groups;

        /// <summary>
        /// Initializes a new instance of the <see cref="GroupAssignmentForm"/> class.
        /// </summary>
        /// <param name="groups">The available groups that could be selected
        /// by the user.</param>
        /// <param name="selectedGroup">The group that is initially selected.</param>
        /// <param name="windowsProvider">The service for displaying message boxes to the user.</param>
        /// <exception cref="ArgumentNullException"><paramref name="groups"/> is <see langword="null"/>.
        /// -Or-
        /// <paramref name="windowsProvider"/> is <see langword="null"/>.</exception>
        public GroupAssignmentForm(BindingList<HrmGroup> groups, HrmGroup selectedGroup, IWindowsProviderService windowsProvider)
        {
            if (groups == null) throw new ArgumentNullException("groups");
            if (windowsProvider == null) throw new ArgumentNullException("windowsProvider");

            InitializeComponent();
            // Replaces the type set by the designer with the live list, so groups added to it
            // later show in the drop-down.
            this.hrmGroupBindingSource.DataSource = groups;
            this.SelectedGroup = selectedGroup;
            this.windowsProvider = windowsProvider;
            this.groups = groups;
            // One row more than the number of groups, presumably so the add group entry fits
            // without scrolling; with no groups this gives a single row.
            groupLookUpEdit.Properties.DropDownRows = this.groups.Count + 1;
        }

        /// <summary>
        /// Reads and writes the editor value directly, so it is null until a group is chosen.
        /// </summary>
        public HrmGroup SelectedGroup
        {
                get { return (HrmGroup) this.groupLookUpEdit.EditValue; }
                set { this.groupLookUpEdit.EditValue = value; }
        }
        
        /// <summary>
        /// Occurs when the <see cref="btnOk"/> is clicked.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">A <see cref="EventArgs"/> that contains no event data.</param>
        void BtnOkClick(object sender, EventArgs e)
        {
            if (ValidateGroup())
            {
                this.DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                // ValidateGroup has just set ErrorText, so the message shown always matches the
                // failed check.
                windowsProvider.ShowErrorMessage(this.groupLookUpEdit.ErrorText, Properties.Resources.GroupNameValidationErrorCaption);
            }
        }

        /// <summary>
        /// Occurs when the <see cref="btnCancel"/> is clicked.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">A <see cref="EventArgs"/> that contains no event data.</param>
        void BtnCancelClick(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Occurs when the add group button is clicked.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">A <see cref="EventArgs"/> that contains no event data.</param>
        void GroupLookUpEditAddGroupClick(object sender, System.EventArgs e)
        {
            // The popup is closed before the form closes, so it is not left open over the closing
            // dialog.
            this.groupLookUpEdit.ClosePopup();
            // Yes, not OK, tells the caller that the user asked for a new group rather than
            // picking one; the caller must handle this third result apart from OK and Cancel.
            this.DialogResult = DialogResult.Yes;
            Close();
        }

        /// <summary>
        /// A null selection is the only invalid case; the error text is cleared on success so a
        /// stale message never stays on the editor.
        /// </summary>
        bool ValidateGroup()
        {
            var result = true;
            if (SelectedGroup == null)
            {
                result = false;
                this.groupLookUpEdit.ErrorText = Properties.Resources.NullGroupValidationMessage;
            }
            else
            {
                this.groupLookUpEdit.ErrorText = null;
            }
            return result;
        }

        /// <summary>
        /// The result is ignored and e.Cancel is never set, so focus may leave an empty editor;
        /// only OK enforces the rule.
        /// </summary>
        void GroupLookUpEditValidating(object sender, CancelEventArgs e)
        {
            ValidateGroup();
        }
    }
}
