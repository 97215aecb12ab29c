/*
 * Edits shell settings held in Settings.Default: the default experiment directory, the
 * remember-last-directory flag, the automated export network share path and the export icon flag.
 * The constructor fills the editors from settings. BtnOkClick checks paths, saves and sets
 * allowClose, which DefaultDirectoryChooserClosing reads to allow or cancel the close before
 * resetting it. Both browse buttons share one FolderBrowserDialog that starts at the current text.
 */
namespace Telvimex.LC120.Infrastructure.Shell.Controls
{
    using System;
    using System.IO;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;
    using Properties;
    using Utilities;

    public partial class DefaultDirectoryChooser : XtraUserControl
    {
        private bool allowClose = true;

        public DefaultDirectoryChooser()
        {
            InitializeComponent();
            InitializeEditorsFromSettings();
        }

        #region Event Handling

        public void BtnCancelClick(object sender, EventArgs e)
        {
            allowClose = true;
        }

        public void BtnOkClick(object sender, EventArgs e)
        {
            allowClose = true;
            // The experiment directory must exist. The network share may be left null or empty,
            // and otherwise must exist too. For example, an existing experiment folder with a
            // share path that does not exist falls to the else branch and shows the network-share
            // warning.
            if (Directory.Exists(textEditExperimentDirectory.Text) && (string.IsNullOrEmpty(textEditNetworkSharePath.Text) || Directory.Exists(textEditNetworkSharePath.Text)))
            {
                Settings.Default.DefaultExperimentDirectory = textEditExperimentDirectory.Text;
                Settings.Default.AutomatedExportNetworkPath = textEditNetworkSharePath.Text;
                Settings.Default.ShowAutomatedExportIcon = chckEditShowExportAsIcon.Checked;
                Settings.Default.Save();
                allowClose = true;
                // RememberLastDirectory is written only when the box changed. Turning it on also
                // sets LastDirectory to the chosen experiment directory, while turning it off
                // leaves LastDirectory as stored.
                if (chckEditRememberLastDirectory.Checked != Settings.Default.RememberLastDirectory)
                {
                    Settings.Default.RememberLastDirectory = chckEditRememberLastDirectory.Checked;
                    if (chckEditRememberLastDirectory.Checked)
                    {
                        Settings.Default.LastDirectory = textEditExperimentDirectory.Text;
                        Settings.Default.Save();
                    }
                    Settings.Default.Save();
                }
            }
            else
            {
            allowClose = false;
                // If both paths are invalid, only the experiment directory warning appears because
                // it is checked first. Both warnings show the same text under different captions.
                if (!Directory.Exists(textEditExperimentDirectory.Text))
                {
                    XtraMessageBox.Show(LookAndFeel, UserMessages.PathDoesNotExist, UserMessages.DefaultDirectoryPathDoesNotExistCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
    }
                else
                {
                    XtraMessageBox.Show(LookAndFeel, UserMessages.PathDoesNotExist, UserMessages.NetworkSharePathDoesNotExistCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }
            }
        }

        public void DefaultDirectoryChooserClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // A failed OK cancels this close once; the reset below lets the next attempt through.
            e.Cancel = !allowClose;
            allowClose = true;
        }

        private void BtnExperimentDirectoryClick(object sender, EventArgs e)
        {
            // The dialog opens at the path currently typed. Cancelling leaves the text box
            // unchanged.
            folderBrowserDialog.SelectedPath = textEditExperimentDirectory.Text;
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                textEditExperimentDirectory.Text = folderBrowserDialog.SelectedPath;
            }
        }

        private void BtnNetoworkShareDirectoryClick(object sender, EventArgs e)
        {
            // The same dialog instance is reused, so SelectedPath is reset here; otherwise it
            // would open at the last experiment folder chosen.
            folderBrowserDialog.SelectedPath = textEditNetworkSharePath.Text;
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                textEditNetworkSharePath.Text = folderBrowserDialog.SelectedPath;
            }
        }
        #endregion

        /// <summary>
        /// Runs from the constructor after InitializeComponent, because the editors must exist
        /// before they can be filled.
        /// </summary>
        private void InitializeEditorsFromSettings()
        {
            var path = Settings.Default.DefaultExperimentDirectory;
            textEditExperimentDirectory.Text = path;
            chckEditRememberLastDirectory.Checked = Settings.Default.RememberLastDirectory;
            textEditNetworkSharePath.Text = Settings.Default.AutomatedExportNetworkPath;
            chckEditShowExportAsIcon.Checked = Settings.Default.ShowAutomatedExportIcon;
        }
    }
}
