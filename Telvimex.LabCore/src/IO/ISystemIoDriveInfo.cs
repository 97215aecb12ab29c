using System.IO;

namespace Telvimex.LabCore.IO
{
    /// <summary>
    /// This interface summarize all methods and properties working with driving info for isolated testing.
    /// </summary>
    public interface ISystemIoDriveInfo
    {
        /// <summary>
        /// The check drive availability.
        /// </summary>
        /// <param name="driveLetter">
        /// The drive letter.
        /// </param>
        /// <returns>
        /// The check drive availability.
        /// </returns>
        bool CheckDriveAvailability(string driveLetter);

        /// <summary>
        /// Determine the existing drives and return them back.
        /// </summary>
        /// <returns>The existing drives.</returns>
        DriveInfo[] GetDrives();

        /// <summary>
        /// Determines the total available free space in the drive.
        /// </summary>
        /// <param name="driveLetter">
        /// The drive letter.
        /// </param>
        /// <returns>
        /// the available free memory space of the drive.
        /// </returns>
        long GetDriveTotalFreeSpace(string driveLetter);

        /// <summary>
        /// Gets the total size of the drive.
        /// </summary>
        /// <param name="driveLetter">
        /// The drive letter.
        /// </param>
        /// <returns>
        /// the total size of the drive.
        /// </returns>
        long GetDriveTotalSize(string driveLetter);
    }
}
