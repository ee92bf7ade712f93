using System.Collections.Generic;
using System.IO;
using System.Linq;

/// <summary>
/// A drive of this computer as the drive page lists it.
/// </summary>
public class DriveItem
{
    private readonly DriveInfo drive;

    public DriveItem(DriveInfo drive)
    {
        this.drive = drive;
    }

    public string Name => drive.Name;

    public DriveType GetDriveType() => drive.DriveType;
}

public static class DriveItemSource
{
    public static IEnumerable<DriveItem> GetItems() => DriveInfo.GetDrives().Select(d => new DriveItem(d));
}
