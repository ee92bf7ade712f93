using System.IO;
using System.Linq;

namespace CyneBex.Shell
{
    public class DriveUtils
    {
        public static bool IsRemovableDrive(char driveLetter)
        {
            return DriveInfo.GetDrives().Any(drive => char.ToUpperInvariant(drive.Name[0]) == char.ToUpperInvariant(driveLetter) && drive.DriveType == DriveType.Removable);
        }
    }
}
