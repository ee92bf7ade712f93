using System.IO;
using System.Linq;

namespace DriveChecks
{
    public class DriveValidator
    {
        /// <summary>
        /// True when a ready drive has this letter.
        /// </summary>
        public static bool IsValidDrive(char driveLetter)
        {
            return DriveInfo.GetDrives().Any(drive => char.ToUpperInvariant(drive.Name[0]) == char.ToUpperInvariant(driveLetter) && drive.IsReady);
        }
    }
}
