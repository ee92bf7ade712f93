/*
 * Shared P/Invoke declarations and native enums that the open-file dialog uses to turn a path into
 * a shell item, find an owner window and choose display-name formats.
 */
using System;
using System.Runtime.InteropServices;

namespace ShellInterop
{
    public static partial class ShellNativeMethods
    {
        /// <summary>
        /// Returns 0 on success. Callers pass 0 as the attribute argument and test only the return
        /// value before using the ID list.
        /// </summary>
        [DllImport("shell32.dll", EntryPoint = "SHILCreateFromPath")]
        public static extern int SHILCreateFromPath([MarshalAs(UnmanagedType.LPWStr)] string path, out IntPtr pIdl, ref uint rgflnOut);

        [DllImport("shell32.dll", EntryPoint = "SHCreateShellItem")]
        public static extern int SHCreateShellItem(IntPtr pidlParent, IntPtr psfParent, IntPtr pidl, out IShellItem ppsi);

        [DllImport("user32.dll", EntryPoint = "GetActiveWindow")]
        public static extern IntPtr GetActiveWindow();

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        internal struct ShellNamePair
        {
            [MarshalAs(UnmanagedType.LPWStr)]
            internal string Name;
            [MarshalAs(UnmanagedType.LPWStr)]
            internal string Path;
            internal ShellNamePair(string name, string path)
            {
                Name = name;
                Path = path;
            }
        }

        internal enum ScreenEdge : int
        {
            Bottom = 0,
            Top = 1,
        }

        [Flags]
        internal enum ShellItemAttributes : int
        {
            Hidden = 0x00080000
        }

        public enum ShellDisplayNameKind : int
        {
            Normal = 0,
            /// <summary>
            /// unchecked is needed because the value exceeds int.MaxValue and becomes negative as
            /// an int.
            /// </summary>
            DesktopAbsoluteParsing = unchecked((int)0x80028000),
        }
    }
}
