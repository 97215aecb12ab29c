using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace Telvimex.LabCore.IO
{
    /// <summary>
    /// Represents the current directory manager.
    /// </summary>
    [DebuggerDisplay("Current: {CurrentDirectory}, Original: {OriginalDirectory}")]
    public class CurrentDirectoryManager : IDisposable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CurrentDirectoryManager"/> class.
        /// </summary>
        public CurrentDirectoryManager()
        {
            InitializeDirectory();
        }

        /// <summary>
        /// Gets the original directory.
        /// </summary>
        /// <value>The original directory.</value>
        public string OriginalDirectory { get; private set; }

        /// <summary>
        /// Gets or sets the current directory.
        /// </summary>
        /// <value>The current directory.</value>
        public string CurrentDirectory
        {
            get { return Environment.CurrentDirectory; }
            set
            {
                Guard.ArgumentIsNotNullOrEmpty(value, "value");
                Guard.ArgumentIsMatching(Directory.Exists(value), value, "value", "Specified directory '{0}' does not exist.");

                // The working folder is process-wide, so this change affects every thread.
                Environment.CurrentDirectory = value;
            }
        }

        /// <summary>
        /// Restores the current directory back to the original.
        /// </summary>
        public void Restore()
        {
            // Restore does nothing when the original folder was deleted or is already current, so
            // it never trips the setter's existence check and Dispose does not throw for that
            // reason.
            if (!String.IsNullOrEmpty(OriginalDirectory) && Directory.Exists(OriginalDirectory) && OriginalDirectory != CurrentDirectory)
            {
                CurrentDirectory = OriginalDirectory;
            }
        }

        /// <summary>
        /// Initializes the directory.
        /// </summary>
        private void InitializeDirectory()
        {
            OriginalDirectory = CurrentDirectory;
            // The process's working folder can point to a folder removed after startup; the
            // application's own folder is used instead.
            if (!Directory.Exists(OriginalDirectory))
            {
                // NOTE: This is a fallback and should typically not happen, but you never know.
                var assembly = Assembly.GetEntryAssembly();
                // GetEntryAssembly returns null when the process is started by an unmanaged host.
                if (assembly == null) assembly = Assembly.GetExecutingAssembly();
                var directory = Path.GetDirectoryName(assembly.Location);
                OriginalDirectory = directory;
                CurrentDirectory = directory;
            }
        }

        /// <summary>
        /// Releases all resources used by this <see cref="CurrentDirectoryManager"/>.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">
        /// <c>true</c> to release both managed and unmanaged resources;
        /// <c>false</c> to release only unmanaged resources.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            // Restoring is done only on an explicit Dispose call.
            if (disposing)
            {
                Restore();
            }
        }
    }
}
