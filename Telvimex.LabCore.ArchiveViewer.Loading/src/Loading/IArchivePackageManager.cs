/*
 * Declares how an archive package is obtained from an archive path.
 */
namespace Telvimex.LabCore.ArchiveViewer.Loading
{
    using Telvimex.LabCore.ArchiveViewer.Contracts;

    public interface IArchivePackageManager
    {
        ArchivePackage GetArchivePackage(string archivePath);
    }
}
