using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using log4net;
using LogicNP.FileViewControl;
using Telvimex.LC120.Infrastructure.Shell.Dialogs;

namespace Telvimex.LC120.Infrastructure.Shell.Controls
{
    /// <summary>
    /// Template of a TemplatesDirectoryBrowser.
    /// </summary>
    public partial class TemplatesDirectoryBrowser : DevExpress.XtraEditors.XtraUserControl
    {
        #region Constructor,log4net
        /// <summary>
        /// log4net
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(TemplatesDirectoryBrowser));        

        /// <summary>
        /// Constructor
        /// </summary>
        public TemplatesDirectoryBrowser()
        {
            InitializeComponent();
        }
        #endregion
        
        #region Public properties
        /// <summary>
        /// Event is raised when an item of the directory browser is double clicked.
        /// </summary>
        public event ItemDblClickEventHandler ItemDoubleClicked
        {
            // Handlers are attached directly to the inner file view, so the sender they receive is
            // the file view rather than this control.
            add { fileView1.ItemDblClick += value; }
            remove { fileView1.ItemDblClick -= value; }
        }

        /// <summary>
        /// The current relative path.
        /// </summary>
        public string RelativePath
        {
            get
            {
                // Returns the file view's absolute folder, not the relative value that was
                // assigned.
                return fileView1.CurrentFolder;
            }
            set
            {
                // Setting RelativePath only resolves and stores the folder; the view is pointed at
                // it in the Load handler, so the value must be set before the control loads to
                // take effect.
                currentPath = GetTemplateFolderAbsoluteLocation(value);
            }
        }

        /// <summary>
        /// Get the current selected file path.
        /// </summary>
        public string SelectedFile
        {
            get
            {
                return selectedPath;
            }
        }
        #endregion
        
        #region Private methods
        /// <summary>
        /// Path of the selected item.
        /// </summary>
        private string selectedPath;

        /// <summary>
        /// Path of the current directory.
        /// </summary>
        private string currentPath;

        /// <summary>
        /// Occurs after the selection has changed.
        /// </summary>
        /// <param name="sender">Sending object.</param>
        /// <param name="e">File Viewer event arguments.</param>
        private void FileView1AfterSelectionChange(object sender, FileViewEventArgs e)
        {
            // selectedPath is kept on deselection, so SelectedFile can still return the last
            // chosen file while the accept button is disabled.
            if (e.Item.Selected)
            {
                selectedPath = e.Item.Path;
            }
            // Parent is null until the control is placed in a host, in which case the button state
            // is not changed.
            SetOpenButtonEnabled(Parent, e.Item.Selected);
        }

        /// <summary>
        /// First item of the directory is selected.
        /// </summary>
        /// <param name="sender">Sending object.</param>
        /// <param name="e">Event argument.</param>
        private void FileViewAfterFill(object sender, EventArgs e)
        {
            if (fileView1.ItemCount != 0)
            {
                // Selecting the first item raises AfterSelectionChange, which records selectedPath
                // and enables the accept button; with an empty folder nothing is selected.
                fileView1.Items.OfType<ListItem>().First().Selected = true;
            }
            // Runs even for an empty folder so the accept button is disabled when nothing can be
            // chosen.
            SetOpenButtonEnabled(Parent, fileView1.SelectedCount == 1);
        }

        /// <summary>
        /// Decorate item with the wished displayname.
        /// </summary>
        /// <param name="sender">Sending object.</param>
        /// <param name="e">Event argument.</param>
        private void FileViewAfterItemAdd(object sender, FileViewEventArgs e)
        {
            // Shows names without extensions, so two files that differ only by extension appear
            // with the same text.
            e.Item.Text = Path.GetFileNameWithoutExtension(e.Item.GetDisplayNameEx(DisplayNameFlags.InFolder));
        }

        /// <summary>
        /// TemplateDirectoryBrowser "Load" event handler.
        /// </summary>
        /// <param name="sender">Sending object.</param>
        /// <param name="e">Event arguments.</param>
        private void TelvimexTemplatesDirectoryBrowserLoad(object sender, EventArgs e)
        {
            // Assigning the folder fills the view, which raises AfterItemAdd for each file and
            // then AfterFill.
            fileView1.CurrentFolder = currentPath;
        }

        /// <summary>
        /// Get the templates path where they are installed.
        /// </summary>
        /// <param name="relativePath">Relative path where the template files are located.</param>
        /// <returns>The path to the path relative to the a folder defined.</returns>
        private string GetTemplateFolderAbsoluteLocation(string relativePath)
        {
            string templatesPath = string.Empty;

            try
            {
                // GetDirectoryName of the startup path yields its parent, so both candidates are
                // resolved against the folder above the executable's folder.
                string exeFolderPath = Path.GetDirectoryName(Application.StartupPath);

                templatesPath = relativePath;

                // The folder one level above the startup folder's parent is tried first and wins
                // when both exist; if neither exists the relative value is returned unchanged.
                if (Directory.Exists(exeFolderPath + Path.DirectorySeparatorChar + ".." + Path.DirectorySeparatorChar + templatesPath))
                {
                    templatesPath = Path.GetFullPath(exeFolderPath + Path.DirectorySeparatorChar + ".." + Path.DirectorySeparatorChar + templatesPath);
                }
                else if (Directory.Exists(exeFolderPath + Path.DirectorySeparatorChar + templatesPath))
                {
                    templatesPath = Path.GetFullPath(exeFolderPath + Path.DirectorySeparatorChar + templatesPath);                    
                }
            }
            catch (Win32Exception win32Exception)
            {
                // Only Win32Exception is caught here; on that error the method returns whatever
                // templatesPath held at the time, either the relative value or an empty string.
                log.Error("Error while getting the Telvimex templates folder.", win32Exception);
            }

            return templatesPath;
        }

        /// <summary>
        /// Checks if the parent of a file dialog is manageable. If so, the OpenButton will be enabled or disabled.
        /// </summary>
        /// <param name="parent">The parent control.</param>
        /// <param name="enabled">If true, the OpenButton will be enabled.</param>
        private void SetOpenButtonEnabled(Control parent, bool enabled)
        {
            if (parent != null)
            {
                if (parent is IManageableAcceptButton)
                {
                    IManageableAcceptButton manageable = parent as IManageableAcceptButton;
                    manageable.AcceptButtonEnabled = enabled;
                }
                else
                {
                    // Walks up the parent chain until a host implementing IManageableAcceptButton
                    // is found; with no such ancestor the call does nothing.
                    SetOpenButtonEnabled(parent.Parent, enabled);
                }
            }
        }
        #endregion
    }
}
