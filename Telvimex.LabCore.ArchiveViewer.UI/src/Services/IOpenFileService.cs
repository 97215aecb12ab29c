using Microsoft.Win32;
using System.Collections.Generic;

namespace Telvimex.LabCore.ArchiveViewer.UI.Services
{
    /// <summary>
    /// Class for opening the popup that allows to browse the file locations.
    /// </summary>
    public interface IOpenFileService
    {
        /// <summary>
        /// Creates instance of open file dialog.
        /// </summary>
        /// <param name="filter">Filter for the dialog box.</param>
        /// <returns>OpenFileDialog instance.</returns>
        OpenFileDialog CreateOpenFileDialog(string filter);

        /// <summary>
        /// Shows the dialog to browse the file.
        /// </summary>
        /// <param name="dialog">The OpenFileDialog.</param>
        /// <returns>
        /// Result of open file dialog showdialog
        /// </returns>
        bool? ShowDialog(OpenFileDialog dialog);

        /// <summary>
        /// Returns the array of filenames.
        /// </summary>
        /// <param name="dialog">Ther OpenFileDialog.</param>
        /// <returns>List of file names.</returns>
        IEnumerable<string> GetFiles(OpenFileDialog dialog);
    }
}
