using System.IO;

namespace IconResolver
{
    /// <summary>
    /// The one rule for the VIP effect (a colour drawn over the folder's own icon), which the main
    /// program and Colors.exe ask; the rest of IconLoader.cs stays out of the build.
    /// </summary>
    public class IconLoader
    {
        public static bool VipEffect(string folderPath,
            ShellType shellType = ShellType.Directory)
        {
            //获取已存在的图标信息
            DesktopIconInfo iconInfo = ShellHelper.GetSetSystemDesktopIconInfo(folderPath);
            //获取写入的图标信息
            DesktopIconInfo? item = ShellHelper.GetShellFromValue(shellType, false);
            // Only a folder whose icon differs from the plain folder icon (the one this tool's plain
            // style starts from) counts, and only if that icon file exists.
            bool result = !iconInfo.Equals(item);
            if (result)
            {
                string iconPath = iconInfo.IconPath;
                if (!File.Exists(iconPath))
                {
                    // A relative icon path is resolved against the folder, for example "icon.ico"
                    // in C:\A becomes C:\A\icon.ico.
                    iconPath = Path.Combine(folderPath, iconPath);
                }
                result = File.Exists(iconPath);
            }

            return result;
        }
    }
}
