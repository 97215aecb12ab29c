/*
 * Edits the creator email address kept by an IUserConfigurationService. Setting UserConfiguration
 * loads the stored address into the text box, BtnOkClick checks and saves it, and
 * CreatorEmailEditorClosing vetoes the close after a failed check. The host wires these handlers,
 * and allowClose carries the OK result into the closing event.
 */
using System.Globalization;

namespace Telvimex.LC120.Infrastructure.Shell.Controls
{
    using System;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;
    using Properties;
    using Utilities;
    using Telvimex.LC120.Infrastructure.Interface.Services;


    public partial class CreatorEmailConfigurationEditor : XtraUserControl
    {

        private IUserConfigurationService userConfiguration;
        /// <summary>
        /// Every assignment reloads the text box. The constructor loads nothing, so the editor
        /// stays empty until this property is set.
        /// </summary>
        public IUserConfigurationService UserConfiguration { get { return userConfiguration; } set { userConfiguration = value; InitializeEditorsFromSettings(); } }

        private bool allowClose = true;

        public CreatorEmailConfigurationEditor()
        {
            InitializeComponent();
        }

        private void InitializeEditorsFromSettings()
        {
            if (UserConfiguration != null)
            {
                var creatorEmail = UserConfiguration.CreatorEmail;

                textEditEmailAddress.Text = creatorEmail;
            }
        }

        #region Event Handling

        public void BtnCancelClick(object sender, EventArgs e)
        {
            allowClose = true;
        }

        public void BtnOkClick(object sender, EventArgs e)
        {
            allowClose = true;

            RegexUtilities utilities = new RegexUtilities();
            // Blank input (null, empty or whitespace) is accepted and stored as string.Empty. Any
            // other text must pass IsValidEmail.
            if (string.IsNullOrWhiteSpace(textEditEmailAddress.Text) || utilities.IsValidEmail(textEditEmailAddress.Text))
            {
                // With no configuration set, an accepted entry is dropped without saving, but
                // closing is still allowed.
                if (UserConfiguration != null)
                {
                    UserConfiguration.CreatorEmail = string.IsNullOrWhiteSpace(textEditEmailAddress.Text) ? string.Empty : textEditEmailAddress.Text;
                    UserConfiguration.Save();
                }
            }
            else
            {
                // Blocks only the next close, shows the rejected text in the message and returns
                // focus so the user can correct it.
                allowClose = false;
                XtraMessageBox.Show(LookAndFeel, string.Format(CultureInfo.InvariantCulture, UserMessages.CreatorEmailNotValidMessage, textEditEmailAddress.Text), UserMessages.CreatorEmailNotValidCaption, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                textEditEmailAddress.Focus();
            }
        }

        public void CreatorEmailEditorClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = !allowClose;
            // Resetting makes one failed OK veto a single closing attempt, not every later one.
            allowClose = true;
        }

        #endregion
    }
}
