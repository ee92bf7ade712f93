using Microsoft.Win32;

namespace CyneBex.Shell
{
    /// <summary>
    /// The Windows 11 Explorer switch of the repair tool: with the key below set for the user, Explorer shows
    /// the full (classic) context menu at once, where this program's menu items stand.
    /// </summary>
    public static class Win11ThumbnailViewHelper
    {
        private const string ClsidKey = @"Software\Classes\CLSID\{86ca1aa0-34aa-4e8b-a509-50c905bae2a2}";

        /// <summary>
        /// Windows 11 is build 22000 or later.
        /// </summary>
        public static bool CheckSupportGodMode()
        {
            using (var machine = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Default).OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion"))
            {
                return int.TryParse(machine?.GetValue("CurrentBuildNumber") as string, out int build) && build >= 22000;
            }
        }

        public static bool CheckGodModeState()
        {
            using (var key = RegistryHelper.OpenBaseKey(RegistryRoot.CurrentUser).OpenSubKey(ClsidKey + @"\InprocServer32"))
            {
                return key != null;
            }
        }

        /// <summary>
        /// Sets (an empty InprocServer32 default value) or removes the key; false when the registry refuses.
        /// </summary>
        public static bool TrySetGodModeState(bool on)
        {
            try
            {
                using (var root = RegistryHelper.OpenBaseKey(RegistryRoot.CurrentUser))
                {
                    if (on)
                    {
                        using (var key = root.CreateSubKey(ClsidKey + @"\InprocServer32"))
                        {
                            key.SetValue("", "");
                        }
                    }
                    else
                    {
                        root.DeleteSubKeyTree(ClsidKey, false);
                    }
                }
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }
    }
}
