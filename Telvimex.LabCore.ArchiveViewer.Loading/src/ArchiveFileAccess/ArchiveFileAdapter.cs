/*
 * Lists the direct subfolders of a folder path and leaves out any folder whose attributes include
 * Hidden.
 */
namespace Telvimex.LabCore.ArchiveViewer.ArchiveFileAccess
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    internal class ArchiveFileAdapter : IArchiveFileAdapter
    {
        public IEnumerable<DirectoryInfo> GetSubdirectories(string folderPath)
        {
            return new DirectoryInfo(folderPath).GetDirectories().Where(
                x => (x.Attributes & FileAttributes.Hidden) == 0);
        }
    }
}
