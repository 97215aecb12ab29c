/*
 * Declares a way to list the subdirectories of a given folder path.
 */
using System.Collections.Generic;
using System.IO;

namespace Telvimex.LabCore.ArchiveViewer.ArchiveFileAccess
{
    public interface IArchiveFileAdapter
    {
        IEnumerable<DirectoryInfo> GetSubdirectories(string folderPath);
    }
}
