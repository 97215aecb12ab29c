using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Path = System.IO.Path;

namespace Telvimex.LabCore.IO
{
	/// <summary>
	/// Adapter for the underlying file system.
	/// </summary>
	public class FileSystemAdapter : IFileSystemAdapter
	{
		/// <summary>
		/// Gets the folders in a specific folder.
		/// </summary>
		/// <param name="path">The path.</param>
		/// <returns>The folders in the specified folder.</returns>
		public string[] GetDirectories(string path)
		{
			// Returns only the immediate subfolders, as paths. A missing folder throws
			// DirectoryNotFoundException.
			return Directory.GetDirectories(path);
		}

		/// <summary>
		/// Gets the directories.
		/// </summary>
		/// <param name="path">The path.</param>
		/// <param name="searchPattern">The search pattern.</param>
		/// <returns>The list of directories.</returns>
		public string[] GetDirectories(string path, string searchPattern)
		{
			// Unlike the one-argument overload, this searches every nested level.
			return Directory.GetDirectories(path, searchPattern, SearchOption.AllDirectories);
		}

		/// <summary>
		/// Determines whether the specified folder exists.
		/// </summary>
		/// <param name="path">The path.</param>
		/// <returns>
		///   <c>true</c> if the specified folder exists; otherwise, <c>false</c>.
		/// </returns>
		public bool DirectoryExists(string path)
		{
			return Directory.Exists(path);
		}

		/// <summary>
		/// Creates a folder.
		/// </summary>
		/// <param name="path">The path.</param>
		/// <returns>The created folder.</returns>
		public DirectoryInfo CreateDirectory(string path)
		{
			return Directory.CreateDirectory(path);
		}

		/// <summary>
		/// Try to create a folder.
		/// </summary>
		/// <param name="folderPath">The folder path.</param>
		/// <returns>
		/// <c>true</c> if the folder was created; otherwise, <c>false</c>
		/// </returns>
		public bool TryCreateFolder(string folderPath)
		{
			// Any exception, including an invalid path or denied access, is reported as false.
			try
			{
				// An existing folder is not an error, so this also returns true when the folder
				// was already there.
				Directory.CreateDirectory(folderPath);
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Deletes a specified directory and indicates whether to recursively delete subdirectories and files in the directory.
		/// </summary>
		/// <param name="path">The path to the directory to be removed.</param>
		/// <param name="recursive">Recursively remove.</param>
		public void DeleteDirectory(string path, bool recursive)
		{
			// With recursive false, a directory that is not empty throws IOException.
			Directory.Delete(path, recursive);
		}

		/// <summary>
		/// Deletes an empty directory.
		/// </summary>
		/// <param name="path">The path.</param>
		public void DeleteDirectory(string path)
		{
			// Throws IOException if the directory still holds files or subfolders.
			Directory.Delete(path);
		}

		/// <summary>
		/// Determines whether the specified file exists.
		/// </summary>
		/// <param name="path">The path of the file.</param>
		/// <returns>
		///   <c>true</c> if the specified file exists; otherwise, <c>false</c>.
		/// </returns>
		public bool FileExists(string path)
		{
			return File.Exists(path);
		}

		/// <summary>
		/// Gets the size of the specified file name in bytes.
		/// </summary>
		/// <param name="fileName">The file name to check.</param>
		/// <returns>The file size in bytes.</returns>
		public long GetFileSize(string fileName)
		{
			var file = new FileInfo(fileName);
			// Length throws FileNotFoundException when the file does not exist.
			return file.Length;
		}

		/// <summary>
		/// Returns the names of files in the specified directory.
		/// </summary>
		/// <param name="path">The path of the directory.</param>
		/// <returns>The file names for the files in the specified directory.</returns>
		public IEnumerable<string> GetFiles(string path)
		{
			return Directory.GetFiles(path);
		}

		/// <summary>
		/// Gets the names of files (including their paths) that match the specified search pattern in the specified directory.
		/// </summary>
		/// <param name="path">The path of the directory.</param>
		/// <param name="searchPattern">The search string used for filter.</param>
		/// <returns>The file names for the files in the specified directory.</returns>
		public IEnumerable<string> GetFiles(string path, string searchPattern)
		{
			// Searches the top directory only. Use GetFilesRecursively for deeper searches.
			return Directory.GetFiles(path, searchPattern);
		}

		/// <summary>
		/// Recursively returns the names of the files beyond the folder path in the specified directory.
		/// </summary>
		/// <param name="folderPath">The path of the root directory.</param>
		/// <param name="searchPattern">The pattern to be searched</param>
		/// <param name="searchOption">The option to define the search depth</param>
		/// <returns>List of files matching the search</returns>
		public IEnumerable<string> GetFilesRecursively(string folderPath, string searchPattern, SearchOption searchOption)
		{
			// Search depth follows searchOption, so TopDirectoryOnly searches just this folder.
			return Directory.GetFiles(folderPath, searchPattern, searchOption);
		}

		/// <summary>
		/// Returns the file paths in the specified directory.
		/// </summary>
		/// <param name="folderPath">The path of the directory.</param>
		/// <returns>Array containing the paths to the files in the folder.</returns>
		public string[] GetFilePathsInFolder(string folderPath)
		{
			// The returned paths are built from folderPath as given, so they are relative if it
			// was relative.
			return Directory.GetFiles(folderPath);
		}

		/// <summary>
		/// Gets the name of all the files in the folder without the path.
		/// </summary>
		/// <param name="folderPath">THe folder path.</param>
		/// <returns>Array of file names</returns>
		public string[] GetFileNamesInFolder(string folderPath)
		{
			// Strips the folder part, for example "logs\a.txt" gives "a.txt".
			return
				Directory
					.GetFiles(folderPath)
					.Select(Path.GetFileName)
					.ToArray();
		}

		/// <summary>
		/// Deletes a file.
		/// </summary>
		/// <param name="path">The path of the file.</param>
		public void DeleteFile(string path)
		{
			// A missing file is not an error, but a missing directory in the path throws.
			File.Delete(path);
		}

		/// <summary>
		/// Returns list of the lines in the specified file.
		/// </summary>
		/// <param name="fileName">The file name to be read.</param>
		/// <returns>The lines in the specified file.</returns>
		public IEnumerable<string> GetLines(string fileName)
		{
			// Reading is lazy. The file is opened on enumeration and stays open until the
			// enumeration ends or is disposed.
			return File.ReadLines(fileName);
		}

		/// <summary>
		/// Reads all the text in the specified file.
		/// </summary>
		/// <param name="fileName">The filename.</param>
		/// <returns>The text in the specified file.</returns>
		public string ReadAllText(string fileName)
		{
			// The encoding is detected from a byte order mark, otherwise UTF-8 is used.
			return File.ReadAllText(fileName);
		}

		/// <summary>
		/// Reads all the bytes in the specified file.
		/// </summary>
		/// <param name="filePath">The path of the file to read.</param>
		/// <returns>The bytes in the specified file.</returns>
		public byte[] ReadAllBytes(string filePath)
		{
			return File.ReadAllBytes(filePath);
		}

		/// <summary>
		/// Writes all bytes in the specified byte array to the specified file.
		/// </summary>
		/// <param name="destinationPath">The destination path of the output file.</param>
		/// <param name="byteArray">The byte array that contains the values to be written to the file.</param>
		public void WriteAllBytes(string destinationPath, byte[] byteArray)
		{
			// Creates the file or overwrites its whole content.
			File.WriteAllBytes(destinationPath, byteArray);
		}

		/// <summary>
		/// Opens a stream for the specified file.
		/// </summary>
		/// <param name="path">A relative or absolute path for the file.</param>
		/// <param name="fileMode">A <see cref="FileMode"/> constant that determines how to open or create the file.</param>
		/// <returns>The stream.</returns>
		public Stream OpenStream(string path, FileMode fileMode)
		{
			// The caller owns the stream and must dispose it. Without an access argument, the file
			// opens ReadWrite (Write for Append).
			return new FileStream(path, fileMode);
		}

		/// <summary>
		/// Opens a stream for the specified file.
		/// </summary>
		/// <param name="path">A relative or absolute path for the file.</param>
		/// <param name="fileMode">A <see cref="FileMode" /> constant that determines how to open or create the file.</param>
		/// <param name="fileAccess">A <see cref="FileAccess" /> constant that determines how the file can be accessed by the FileStream object.</param>
		/// <returns>The stream.</returns>
		public Stream OpenStream(string path, FileMode fileMode, FileAccess fileAccess)
		{
			return new FileStream(path, fileMode, fileAccess);
		}

		/// <summary>
		/// Opens the read stream.
		/// </summary>
		/// <param name="path">A relative or absolute path for the file.</param>
		/// <returns>The stream.</returns>
		public Stream OpenReadStream(string path)
		{
			// With FileStream's default sharing, others can read the file but not write it while
			// this stream is open.
			return new FileStream(path, FileMode.Open, FileAccess.Read);
		}

		/// <summary>
		/// Opens the write stream.
		/// </summary>
		/// <param name="path">A relative or absolute path for the file.</param>
		/// <returns>The stream.</returns>
		public Stream OpenWriteStream(string path)
		{
			// OpenOrCreate does not truncate. Writing fewer bytes than the file holds leaves the
			// old tail in place.
			return new FileStream(path, FileMode.OpenOrCreate, FileAccess.Write);
		}

		/// <summary>
		/// Copies an existing file to a new file. Overwriting a file of the same name is allowed.
		/// </summary>
		/// <param name="sourcePath">The source path of the file to copy.</param>
		/// <param name="destinationPath">The destination path of the file to be copied.</param>
		/// <param name="overwrite">If set to <c>true</c>, existing file in the destination path will be overwritten.</param>
		public void CopyFile(string sourcePath, string destinationPath, bool overwrite)
		{
			// With overwrite false, an existing destination throws IOException.
			File.Copy(sourcePath, destinationPath, overwrite);
		}

		/// <summary>
		/// Returns the file attributes of the specified file.
		/// </summary>
		/// <param name="path">The path to the file.</param>
		/// <returns>The file attributes.</returns>
		public FileAttributes GetFileAttributes(string path)
		{
			return File.GetAttributes(path);
		}

		/// <summary>
		/// Sets the specified file attributes.
		/// </summary>
		/// <param name="path">The path to the file.</param>
		/// <param name="fileAttributes">The file attributes to be set.</param>
		public void SetFileAttributes(string path, FileAttributes fileAttributes)
		{
			File.SetAttributes(path, fileAttributes);
		}

		/// <summary>
		/// Makes the specified file writeable by clearing the read-only attribute.
		/// </summary>
		/// <param name="targetPath">The target file to make writeable.</param>
		public void MakeFileWritable(string targetPath)
		{
			var fileAttributes = GetFileAttributes(targetPath);
			// Attributes are written only when ReadOnly is set, and all other flags are kept. For
			// example ReadOnly|Archive becomes Archive.
			if ((fileAttributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
			{
				fileAttributes &= ~FileAttributes.ReadOnly;
				SetFileAttributes(targetPath, fileAttributes);
			}
		}

		/// <summary>
		/// Gets the file creation date.
		/// </summary>
		/// <param name="path">The path.</param>
		/// <returns>The file creation date.</returns>
		public DateTime GetFileCreationDate(string path)
		{
			// Returns local time. A missing path does not throw but returns a fixed placeholder
			// value.
			return File.GetCreationTime(path);
		}

		/// <summary>
		/// Gets the file last modified date.
		/// </summary>
		/// <param name="path">The path.</param>
		/// <returns>The file last modified date.</returns>
		public DateTime GetFileLastModifiedDate(string path)
		{
			return File.GetLastWriteTime(path);
		}
	}
}
