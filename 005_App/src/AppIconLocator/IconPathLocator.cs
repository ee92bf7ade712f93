using System.IO;
using System.Reflection;

namespace AppIconLocator
{
    public class IconPathLocator
    {
        public static string GetIconPath() {
            // Try to find icon in application directory
            string exePath = Assembly.GetExecutingAssembly().Location;
            string appDir = Path.GetDirectoryName(exePath);
            // Resolves to <exe directory>\Resources\Icon.ico, so it follows the assembly's folder,
            // not the process's current working directory.
            string iconPath = Path.Combine(appDir, "Resources", "Icon.ico");
            
            // Final fallback: use assembly location
            if (!File.Exists(iconPath))
            {
                // Returns the program file itself; callers must extract its embedded icon rather
                // than load it as .ico.
                iconPath = exePath;
            }
            
            return iconPath;
        }
    }
}
