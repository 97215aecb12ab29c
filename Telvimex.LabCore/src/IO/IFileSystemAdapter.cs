using System;
using System.IO;
using System.Collections.Generic;

namespace Telvimex.LabCore.IO
{
    /// <summary>
    /// Provides operations related to file system 
    /// </summary>
    public interface IFileSystemAdapter
    {
        /// <summary>
        /// Determines whether the specified path represents a folder.
        /// </summary>
        /// <param name="path">The full path to check.</param>
        /// <returns><c>true</c> if the directory exists; otherwise <c>false</c>.</returns>
        bool DirectoryExists(string path);

        /// <summary>
        /// Creates the directory if it does not exist.
        /// </summary>
        /// <param name="path">The path to the folder to be created.</param>
        /// <returns>A <see cref="DirectoryInfo"/> instance for the newly created folder.</returns>
        DirectoryInfo CreateDirectory(string path);

        /// <summary>
        /// Creats the directory specified an the path  if it does not exists.
        /// </summary>
        /// <param name="folderPath">Path to the directory we want to create.c</param>
        /// <returns>Succes/Failed.</returns>
        bool TryCreateFolder(string folderPath);

        /// <summary>
        /// Deletes all files and folders starting at the specified path.
        /// </summary>
        /// <param name="path">The top level path for deletion.</param>
        /// <param name="recursive">if sets to <c>true</c> all subfolders also get deleted.</param>
        void DeleteDirectory(string path, bool recursive);

        /// <summary>
        /// Deletes the folder specified at the given path including the folder itself.
        /// </summary>
        /// <param name="path">The path to the folder to be deleted.</param>
        void DeleteDirectory(string path);

        /// <summary>
        /// Gets the directories in the folder at the given location.
        /// </summary>
        /// <param name="path">The path to the folder from which the directories are to be fetched.</param>
        /// <returns>Full paths of directories contained in the folder at the specified path.</returns>
        string[] GetDirectories(string path);

        /// <summary>
        /// Gets all the directories that match the search pattern in the directory 
        /// specified by the <paramref name="path"/>.
        /// </summary>
        /// <param name="path">The full path to the directory to be searched.</param>
        /// <param name="searchPattern">The search pattern to match against the names of the directories in path.
        /// This parameter can contain a combination of valid literal path and wildcard (* and ?) characters
        /// (see Remarks), but it doesn't support regular expressions. If you want to return all files, specify
        /// either "*", "*.*", "*." followed by the filter most supported by your operating system, or simply a "".</param>
        /// <returns>An array of full paths to subdirectories that match the search pattern in the
        /// directory specified by the <paramref name="path"/>.</returns>
        string[] GetDirectories(string path, string searchPattern);

        /// <summary>
        /// Determines whether a file exists at the specified path.
        /// </summary>
        /// <param name="path">The path where the file is located.</param>
        /// <returns><c>true</c> if the file exists at the given path; otherwise <c>false</c>.</returns>
        bool FileExists(string path);

        /// <summary>
        /// Gets the size, in bytes, of the current file.
        /// </summary>
        /// <param name="fileName">A <see cref="FileStream"/> containing the path to the file to query.</param>
        /// <returns>The length of the file referred to by the current <see cref="FileStream"/>
        /// object. Returns 0 (zero) if the file has just been created.</returns>
        long GetFileSize(string fileName);

        /// <summary>
        /// Gets the full file paths of all the files in the folder at the given path location.
        /// </summary>
        /// <param name="folderPath">The folder path.</param>
        /// <returns>The file paths includes the files name appended at the end of the
        /// path.</returns>
        string[] GetFilePathsInFolder(string folderPath);

        /// <summary>
        /// Gets all file names residing in the folder at the given location.
        /// </summary>
        /// <param name="folderPath">The path to the folder from which the file names are to be fetched.</param>
        /// <returns>File names (without their paths) of all files contained in the folder at the specified path.</returns>
        string[] GetFileNamesInFolder(string folderPath);

        /// <summary>
        /// Gets the names of files (including their paths) that match the specified search pattern in the specified directory.
        /// </summary>
        /// <param name="path">The path to the directory to search.</param>
        /// <returns>An array of the full names (including paths) for the files in the specified directory that
        /// match the specified search pattern, or an empty array if no files are found.</returns>
        IEnumerable<string> GetFiles(string path);

        /// <summary>
        /// Gets the names of files (including their paths) that match the specified pattern 
        /// under the specified directory and subdirectories, using a value to determine whether to search subdirectories.
        /// </summary>
        /// <param name="path">The path to the directory to search.</param>
        /// <param name="searchPattern">The search string, such as "*.txt",to match against the names 
        /// of files in path. This parameter can contain a combination of valid literal path and wildcard (*,? or ).
        /// To match more than one extension, use the pipe character (|)
        /// to separate the extensions, for example ".txt|.pdf".</param>
        /// <returns>An array of the full names (including paths) for the files in the specified directory
        /// that match the specified search pattern, or an empty array if no files are found.</returns>
        IEnumerable<string> GetFiles(string path, string searchPattern);

        /// <summary>
        /// Gets the names of files (including their paths) that match
        /// the specified search pattern and options in the
        /// specified directory.
        /// </summary>
        /// <param name="folderPath">Target folder path to search the files from.</param>
        /// <param name="searchPattern">The search pattern.</param>
        /// <param name="searchOption">The search option to use - top level or all subfolders.</param>
        /// <returns>A string enumeration that contains matching filenames.</returns>
        IEnumerable<string> GetFilesRecursively(string folderPath, string searchPattern, SearchOption searchOption);

        /// <summary>
        /// Deletes the file at the specified path.
        /// </summary>
        /// <param name="path">The full path to the file to delete.</param>
        void DeleteFile(string path);
        /// <summary>
        /// Opens the stream.
        /// </summary>
        /// <param name="path">The path of the file.</param>
        /// <param name="fileMode">The file mode.</param>
        /// <param name="fileAccess">The file access.</param>
        /// <returns>Stream</returns>
        Stream OpenStream(string path, FileMode fileMode, FileAccess fileAccess);

        /// <summary>
        /// Opens the stream.
        /// </summary>
        /// <param name="path">The path of the file.</param>
        /// <param name="fileMode">The file mode.</param>
        /// <returns>Stream</returns>
        Stream OpenStream(string path, FileMode fileMode);
        /// <summary>
        /// Opens the read stream.
        /// </summary>
        /// <param name="path">The path of the file.</param>
        /// <returns>Stream.</returns>
        Stream OpenReadStream(string path);

        /// <summary>
        /// Opens the write stream.
        /// </summary>
        /// <param name="path">The path of the file.</param>
        /// <returns>Stream.</returns>
        Stream OpenWriteStream(string path);
        /// <summary>
        /// Method to get lines from file.
        /// </summary>
        /// <param name="fileName">The path and name of the file.</param>
        /// <returns>
        /// lines of text
        /// </returns>
        IEnumerable<string> GetLines(string fileName);
        /// <summary>
        /// Method to get whole text from file using StreamReader in one string.
        /// </summary>
        /// <param name="fileName">The path and name of the file.</param>
        /// <returns>Whole text as string</returns>
        /// <exception cref="System.Exception">StreamerReader is null.</exception>
        string ReadAllText(string fileName);


        /// <summary>
        /// Reads all bytes from a file.
        /// </summary>
        /// <param name="filePath">full path of the file including filename with extension including.</param>
        /// <returns>byte[] representing the file context</returns>
        byte[] ReadAllBytes(string filePath);

		/// <summary>
		/// Writes all bytes.
		/// </summary>
		/// <param name="destinationPath">The destination path.</param>
		/// <param name="byteArray">The byte array.</param>
        /// <exception cref="SecurityException">The caller does not have the required permissions.</exception>
        /// <exception cref="DirectoryNotFoundException">The specified path is invalid (for example, it is on an unmapped drive).</exception>
        /// <exception cref="IOException">An I/O error occurred while opening the file.</exception>
        /// <exception cref="UnauthorizedAccessException">path specified a file that is read-only. 
        /// -or-
        /// This operation is not supported on the current platform. 
        /// -or-
        /// path specified a directory. 
        /// -or-
        /// The caller does not have the required permission. </exception>
        /// <exception cref="ArgumentException">path is invalid.</exception>
		void WriteAllBytes(string destinationPath, byte[] byteArray);

        /// <summary>
        /// Copys the specified file.
        /// </summary>
        /// <param name="sourcePath">The source path from which the file should be copied.</param>
        /// <param name="destinationPath">The destination path where the file should be copied.</param>
        /// <param name="overwrite">if set to <c>true</c> [the file will overwrite at the target location].</param>
        /// <exception cref="FileNotFoundException">The file specified in sourceFileName was not found.
        /// -or-
        /// There was an error opening the file.</exception>
        /// <exception cref="DirectoryNotFoundException">The path specified in pathToCopy is invalid (for example, it is on an unmapped drive).</exception>
        /// <exception cref="IOException">An I/O error has occurred. </exception>
        /// <exception cref="ArgumentException">destFileName is a zero-length string, contains only white space, 
        /// or contains one or more invalid characters. You can query for invalid characters by using 
        /// the <see cref="GetInvalidPathChars"/> method. 
        /// -or-
        /// sourceFileName or destFileName specifies a device that is not available. 
        /// -or- 
        /// sourceFileName or destFileName refers to a non-file device, 
        /// such as "con:", "com1:", "lpt1:", and so on in a non-NTFS environment.
        /// -or-
        /// sourceFileName or destFileName is a zero-length string, contains only white space, or contains one 
        /// or more invalid characters. You can query for invalid characters by using the <see cref="GetInvalidPathChars"/> method. 
        /// -or-
        /// sourceFileName or destFileName specifies a device that is not available. 
        /// -or-
        /// sourceFileName or destFileName refers to a non-file device, such as "con:", "com1:", "lpt1:", and so on in a non-NTFS environment. 
        /// 
        /// </exception>
        /// <exception cref="PathTooLongException">The specified path, file name, or both exceed the system-defined maximum length. 
        /// For example, on Windows-based platforms, paths must be less than 248 characters, and file names must be less than 260 characters.</exception>
        /// <exception cref="SecurityException">The caller does not have the required permission. </exception>
        /// <exception cref="UnauthorizedAccessException">The operation is not supported on the current platform. 
        /// -or-
        /// sourceFileName or destFileName specified a directory. 
        /// -or-
        /// The caller does not have the required permission.</exception>
        /// <exception cref="NotSupportedException">sourceFileName or destFileName is in an invalid format.</exception>
        void CopyFile(string sourcePath, string destinationPath, bool overwrite);

        /// <summary>
        /// Gets the file attributes of the file on the path.
        /// </summary>
        /// <param name="path">The path to the file.</param>
        /// <returns>File attributes of the file.</returns>
        FileAttributes GetFileAttributes(string path);

        /// <summary>
        /// Sets the attributes of the file on the path.
        /// </summary>
        /// <param name="path">The path to the file.</param>
        /// <param name="fileAttributes">The file attributes.</param>
        void SetFileAttributes(string path, FileAttributes fileAttributes);

        /// <summary>
        /// Makes the file described by the specified path writable.
        /// </summary>
        /// <param name="targetPath">The path to the file to which writable attribute should be assigned.</param>
        /// <exception cref="SecurityException">The caller does not have the required permission.</exception>
        void MakeFileWritable(string targetPath);

        /// <summary>
        /// Returns the file creation date for a file on the specified path.
        /// </summary>
        /// <param name="path">Path of the file of which the creation date should be returned.</param>
        /// <returns>
        /// <see cref="DateTime"/>
        /// </returns>
        DateTime GetFileCreationDate(string path);

        /// <summary>
        /// Returns the last modified date for a file on the specified path.
        /// </summary>
        /// <param name="path">Path of the file.</param>
        /// <returns>
        /// <see cref="DateTime"/>
        /// </returns>
        DateTime GetFileLastModifiedDate(string path);
    }
}
