/*
 * Contract for opening a save-file dialog in a start folder, with an OnSaveFile event.
 */
namespace Telvimex.LabCore.ArchiveViewer.DataProcessor.Wrappers
{
    using System;

    public interface ISaveFileWrapper
    {
        void CreateFileDialog(string initialDirectory);

        event EventHandler<FileDataEventArgs> OnSaveFile;
    }
}
