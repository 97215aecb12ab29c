using System;
using System.Collections.Generic;

namespace Telvimex.LC120.InstrumentManager.Model.Interfaces
{
    /// <summary>
    /// Describes the instrument communictor which is responsible to get the current instrument settings and
    /// experiment data from a specific LC instanz
    /// </summary>
    public interface IInstrumentCommunicator : IDisposable
    {
        /// <summary>
        /// Raised after DownloadFiles finishes, so callers can react to the finished transfer.
        /// </summary>
        event EventHandler<EventArgs> FileDownloadCompleted;
        void DeleteFiles(string host, int port, IEnumerable<IExperimentFile> files);
        /// <summary>
        /// The software version is passed along with the files being fetched.
        /// </summary>
        void DownloadFiles(string host, int port, IEnumerable<IExperimentFile> files, string targetDirectory, string instrumentSoftwareVersion);
        /// <summary>
        /// Returns the connection state and reports a readable reason through message.
        /// </summary>
        InstrumentConnectionState IsConnectionAvailable(string strServer, out string message);
        /// <summary>
        /// Fills the given instrument's OnlineData and Status in place instead of returning new
        /// objects.
        /// </summary>
        void UpdateRunningExperimentData(IInstrument instrument);
        void UpdateStatus(IInstrument instrument);
        void UploadFiles(string host, int port, IEnumerable<System.IO.FileInfo> files);
    }
}
