namespace Telvimex.MP24.ArchiveViewer.SystemVersion
{
    using Telvimex.LabCore.ArchiveViewer.Contracts;

    /// <summary>
    /// Supplies the version printed in the footer of purification reports.
    /// </summary>
    public interface ISystemVersionProvider
    {
        string SystemVersion { get; }
    }

    /// <summary>
    /// The version of the running archive viewer.
    /// </summary>
    public class SystemVersionProvider : ISystemVersionProvider
    {
        public string SystemVersion
        {
            get { return ArchiveViewerAboutInfo.Version.ToString(); }
        }
    }
}
