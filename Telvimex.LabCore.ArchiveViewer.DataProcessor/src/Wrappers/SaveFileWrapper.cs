namespace Telvimex.LabCore.ArchiveViewer.DataProcessor.Wrappers
{
	using System;
	using System.Windows.Forms;

	using Resources;

	/// <summary>
	/// Argument to be used for file dialog events.
	/// </summary>
	public class FileDataEventArgs : EventArgs
	{
	    public FileDataEventArgs()
	    {
	    }

	    public FileDataEventArgs(string filePath)
	    {
	        FilePath = filePath;
	    }

		/// <summary>
		/// Gets the file path.
		/// </summary>
		/// <value>
		/// The file path.
		/// </value>
		public string FilePath { get; private set; }
	}

	/// <summary>
	/// Lets the user choose the folder to save into.
	/// </summary>
	public class SaveFileWrapper : ISaveFileWrapper, IDisposable
	{
		/// <summary>
		/// The file dialog
		/// </summary>
		private FolderBrowserDialog fileDialog;

		/// <summary>
		/// Creates the file dialog.
		/// </summary>
		/// <param name="initialDirectory">The initial directory.</param>
		public void CreateFileDialog(string initialDirectory)
		{
			// A new dialog replaces any earlier one on every call; only the last one is disposed
			// by Dispose.
			this.fileDialog = new FolderBrowserDialog
								  {
									  Description = Labels.FileDialogDescription_Text,
									  ShowNewFolderButton = true,
									  RootFolder = Environment.SpecialFolder.MyComputer,
									  SelectedPath = initialDirectory
								  };

			// The event is raised only on OK; a cancelled dialog raises nothing.
			if (this.fileDialog.ShowDialog() == DialogResult.OK)
			{
				// The chosen folder path is passed both as sender and in the event arguments.
				string sender = this.fileDialog.SelectedPath;
				this.OnSaveFileHappened(sender, new FileDataEventArgs(sender));
			}
		}

		#region Save Dialog events.

		/// <summary>
		/// Occurs when a folder to save into has been chosen.
		/// </summary>
		public event EventHandler<FileDataEventArgs> OnSaveFile;

		/// <summary>
		/// Raises the <see cref="OnSaveFile"/> event.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="eventArgs">The <see cref="FileDataEventArgs"/> instance containing the event data.</param>
		private void OnSaveFileHappened(object sender, FileDataEventArgs eventArgs)
		{
			// With no subscriber, the chosen folder is dropped without any notice.
			if (this.OnSaveFile != null)
			{
				this.OnSaveFile(sender, eventArgs);
			}
		}

		#endregion

		/// <summary>
		/// Releases unmanaged and - optionally - managed resources.
		/// </summary>
		/// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
		protected virtual void Dispose(bool disposing)
		{
			// Only the managed dialog is released; the finalizer path does nothing.
			if (disposing && this.fileDialog != null)
			{
				this.fileDialog.Dispose();
			}
		}

		public void Dispose()
		{
		    Dispose(true);
		    GC.SuppressFinalize(this);
		}
	}
}
