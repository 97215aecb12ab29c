namespace Telvimex.LabCore.ArchiveViewer.UI.Services
{
    using System.Collections.Generic;
    using System.Linq.Expressions;

    using Microsoft.Win32;

    using Telvimex.LabCore.ArchiveViewer.UI.Resources;
    using Telvimex.LabCore.UI;

    /// <summary>
    /// This is used for the dialog that will be open when loading and importing the archive on the
    /// QuickSearch
    /// </summary>
    public class OpenFileService : IOpenFileService
    {
        /// <summary>
        /// Create an OpenFileDialog.
        /// </summary>
        /// <param name="filter">FileDialog with a filter set.</param>
        /// <returns>OpenFileDialog</returns>
        public OpenFileDialog CreateOpenFileDialog(string filter)
        {
            // The filter string is passed straight to OpenFileDialog, which throws on a malformed
            // filter.
            Guard.ArgumentIsNotNull(filter, () => filter);

            return new OpenFileDialog
            {
                Title = Labels.LoadedArchives_ImportArchiveButtonText,
                Multiselect = true,
                Filter = filter,
            };
        }

        /// <summary>
        /// Gets the files from the OpenFileDialog.
        /// </summary>
        /// <param name="dialog">Selected Dialog</param>
        /// <returns>List of file names</returns>
        public IEnumerable<string> GetFiles(OpenFileDialog dialog)
        {
            Guard.ArgumentIsNotNull(dialog, () => dialog);

            // Empty when the dialog was cancelled or never shown.
            return dialog.FileNames;
        }

        /// <summary>
        /// Get the result from ShowDialog of the Open File Dialog.
        /// </summary>
        /// <param name="dialog">Dialog from which the ShowDialog is called</param>
        /// <returns>True if ok was pressed, false if cancel was pressed, null if no action was made.</returns>
        public bool? ShowDialog(OpenFileDialog dialog)
        {
            Guard.ArgumentIsNotNull(dialog, () => dialog);

            // Blocks until the dialog closes. The result is true only when the user accepted a
            // selection.
            return dialog.ShowDialog();
        }
    }
}
