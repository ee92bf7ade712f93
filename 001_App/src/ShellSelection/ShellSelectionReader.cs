using System.Collections.Generic;
using System.Linq;

namespace ShellSelection
{
    /// <summary>
    /// The items selected in the foreground Explorer window.
    /// </summary>
    public static class ShellSelectionReader
    {
        /// <summary>
        /// The selected paths, or null when no Explorer window is in front or nothing is selected.
        /// </summary>
        public static List<string> GetSelectedPaths()
        {
            System.IntPtr foreground = GetForegroundWindow();
            System.Type shellType = System.Type.GetTypeFromProgID("Shell.Application");
            if (shellType == null)
            {
                return null;
            }
            dynamic shell = System.Activator.CreateInstance(shellType);
            foreach (dynamic window in shell.Windows())
            {
                if (window != null && new System.IntPtr((long)window.HWND) == foreground)
                {
                    List<string> paths = new List<string>();
                    foreach (dynamic item in window.Document.SelectedItems())
                    {
                        paths.Add((string)item.Path);
                    }
                    return paths.Any() ? paths : null;
                }
            }
            return null;
        }

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern System.IntPtr GetForegroundWindow();
    }
}
