using System.IO;
using Microsoft.Win32;

namespace CyneBex.Common
{
    /// <summary>
    /// Settings the main program leaves for the shell extension under its product key.
    /// </summary>
    public class HostSettings
    {
        private const string KeyPath = "Software\\VelnoNor\\CyneBex Core Experience";

        private string customIconPath;

        public string GetCustomIconPath() => customIconPath;

        public void SetCustomIconPath(string value) => customIconPath = value;

        public bool IsCustomIconEnabled() => !string.IsNullOrEmpty(customIconPath) && File.Exists(customIconPath);

        internal static HostSettings Load()
        {
            var result = new HostSettings();
            using (var key = Registry.CurrentUser.OpenSubKey(KeyPath))
            {
                result.SetCustomIconPath(key?.GetValue("CustomIcon") as string);
            }
            return result;
        }
    }
}
