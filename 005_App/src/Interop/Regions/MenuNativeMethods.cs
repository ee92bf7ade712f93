using System;
using System.Runtime.InteropServices;
using FeatureStateData;
using FileSystemStructs;

namespace Interop.Regions
{
    /// <summary>
    /// Menu and icon functions of user32.dll.
    /// </summary>
    internal static class MenuNativeMethods
    {
        [DllImport("user32.dll", EntryPoint = "InsertMenuItemA")]
        internal static extern bool InsertMenuItem(IntPtr hMenu, uint item, bool byPosition, ref MenuItemInfo info);

        [DllImport("user32.dll", EntryPoint = "CreatePopupMenu")]
        internal static extern IntPtr LoadPopupMenu();

        [DllImport("user32.dll")]
        internal static extern bool GetIconInfo(IntPtr hIcon, out FeatureState info);
    }
}
