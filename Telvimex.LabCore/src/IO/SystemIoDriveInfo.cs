/*
 * Thin wrapper over System.IO.DriveInfo. The size queries find the drive by exact Name among all
 * drives and report -1 when it is missing or not ready.
 */
using System.IO;
using System.Linq;

namespace Telvimex.LabCore.IO
{
    public class SystemIoDriveInfo : ISystemIoDriveInfo
    {
        public bool CheckDriveAvailability(string driveLetter)
        {
            var driveInfo = new DriveInfo(driveLetter);
            return driveInfo.IsReady;
        }
        public DriveInfo[] GetDrives()
        {
            return DriveInfo.GetDrives();
        }

        public long GetDriveTotalFreeSpace(string driveLetter)
        {
            // -1 covers both an unknown drive letter and a drive that is not ready.
            var driveFreeSpace = -1L;
            var driveInfo = GetDrive(driveLetter);
            if ((driveInfo != null) && (driveInfo.IsReady))
            {
                driveFreeSpace = driveInfo.TotalFreeSpace;
            }

            return driveFreeSpace;
        }

        public long GetDriveTotalSize(string driveLetter)
        {
            var driveSize = -1L;
            var driveInfo = GetDrive(driveLetter);
            if ((driveInfo != null) && (driveInfo.IsReady))
            {
                driveSize = driveInfo.TotalSize;
            }

            return driveSize;
        }

        private DriveInfo GetDrive(string driveLetter)
        {
            // Exact ordinal comparison with DriveInfo.Name, which on Windows includes the root
            // separator, so "C:\" matches and "C:" does not.
            return GetDrives().FirstOrDefault(di => di.Name == driveLetter);
        }
    }
}
