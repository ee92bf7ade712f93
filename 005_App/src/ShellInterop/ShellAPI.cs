/*
 * Declares P/Invoke entry points in user32, shell32 and shlwapi and wraps some of them in static
 * helpers. The helpers obtain the desktop folder as a COM object and parse display names into ID
 * lists through it. They also query SHGetFileInfo by path string or by ID list pointer, reading
 * one field back from the filled ProcessSnapshotEntry. ShowParsedItemInfo chains these steps and
 * prints any recorded Win32 error after each.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using NamedFileData;

namespace ShellInterop
{
    public class ShellApi
    {
        /// <summary>
        /// Two-int layout filled in place by GetCursorPos.
        /// </summary>
        public struct Point2
        {
            public int X;
            public int Y;
        }

        [DllImport("user32.dll", EntryPoint = "GetCursorPos")]
        public static extern bool GetCursorPos(ref Point2 p0);

        [DllImport("shell32.dll", EntryPoint = "SHGetRealIDL")]
        public static extern int SHGetRealIDL(IItemFolder p0, IntPtr p1, out IntPtr p2);

        [DllImport("shell32.dll", EntryPoint = "SHGetDesktopFolder")]
        public static extern int SHGetDesktopFolder(out IntPtr p0);

        [DllImport("shlwapi.dll", EntryPoint = "StrRetToBuf", CharSet = CharSet.Auto)]
        public static extern int StrRetToBuf(IntPtr p0, IntPtr p1, StringBuilder p2, int p3);

        [DllImport("shell32.dll", EntryPoint = "SHGetSpecialFolderLocation")]
        public static extern int SHGetSpecialFolderLocation(IntPtr p0, SpecialFolderId p1, out IntPtr p2);

        /// <summary>
        /// This overload passes the first argument as a raw pointer, which callers use with
        /// SHGFI_PIDL so shell32 treats it as an ID list.
        /// </summary>
        [DllImport("shell32", EntryPoint = "SHGetFileInfo", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern IntPtr SHGetFileInfo(IntPtr p0, FileAttributes2 p1, ref ProcessSnapshotEntry p2, int p3, FileInfoFlags p4);

        [DllImport("shell32.dll", EntryPoint = "SHGetFileInfo", CharSet = CharSet.Auto)]
        public static extern IntPtr SHGetFileInfo(string p0, FileAttributes2 p1, out ProcessSnapshotEntry p2, int p3, FileInfoFlags p4);

        [DllImport("user32.dll", EntryPoint = "SendMessage", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int SendMessage(IntPtr p0, int p1, int p2, IntPtr p3);

        [DllImport("User32", EntryPoint = "CreatePopupMenu", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern IntPtr CreatePopupMenu();

        [DllImport("User32", EntryPoint = "InsertMenu", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool InsertMenu(IntPtr p0, int p1, MenuFlags p2, int p3, [MarshalAs(UnmanagedType.LPTStr)] string p4);

        [DllImport("User32", EntryPoint = "SetMenuDefaultItem", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool SetMenuDefaultItem(IntPtr p0, int p1, bool p2);

        [DllImport("User32", EntryPoint = "GetMenuDefaultItem", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern int GetMenuDefaultItem(IntPtr p0, bool p1, int p2);

        [DllImport("user32.dll", EntryPoint = "TrackPopupMenuEx", ExactSpelling = true, CharSet = CharSet.Auto)]
        public static extern int TrackPopupMenuEx(IntPtr p0, MenuHandle p1, int p2, int p3, IntPtr p4, IntPtr p5);

        [DllImport("shell32.dll", EntryPoint = "SHGetSpecialFolderPath")]
        private static extern bool SHGetSpecialFolderPath(IntPtr p0, StringBuilder p1, SpecialFolderKind p2, bool p3);

        /// <summary>
        /// Same shell32 export as SHGetFileInfo, declared with plain int attributes and flags so
        /// GetTypeName can pass a raw flag value.
        /// </summary>
        [DllImport("shell32.dll", EntryPoint = "SHGetFileInfo", CharSet = CharSet.Auto)]
        private static extern IntPtr SHGetFileInfoByFlags(string p0, int p1, out ProcessSnapshotEntry p2, int p3, int p4);

        [DllImport("shell32.dll", EntryPoint = "ILIsEqual", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern bool ILIsEqual(IntPtr p0, IntPtr p1);

        /// <summary>
        /// The status code from SHGetDesktopFolder is not checked. The raw interface pointer is
        /// returned through desktopPtr alongside a runtime-callable wrapper cast to IItemFolder.
        /// </summary>
        public static IItemFolder GetDesktopFolder(out IntPtr desktopPtr)
        {
            SHGetDesktopFolder(out desktopPtr);
            var desktop = Marshal.GetObjectForIUnknown(desktopPtr);

            return (IItemFolder)desktop;
        }

        /// <summary>
        /// Passes zero for the first two arguments and discards the eaten count and attribute
        /// results, returning only the ID list pointer that CreateItem writes.
        /// </summary>
        public static IntPtr ParseDisplayName(IItemFolder folder, string displayName)
        {
            BindContext attributes = 0;
            IntPtr pidl;
            uint eaten = 0;
            folder.CreateItem(IntPtr.Zero, IntPtr.Zero, displayName, ref eaten, out pidl, ref attributes);

            return pidl;
        }

        /// <summary>
        /// Marshal.GetLastWin32Error reports the error saved by the most recent P/Invoke declared
        /// with SetLastError = true. A nonzero code is printed as its system message text.
        /// </summary>
        private static void PrintLastError()
        {
            int error = Marshal.GetLastWin32Error();

            if (0 != error)
            {
                Console.WriteLine(new System.ComponentModel.Win32Exception(error).Message);
            }
        }

        /// <summary>
        /// Queries one resource path first as a string, then parses it through the desktop folder
        /// and queries the resulting ID list.
        /// </summary>
        public static void ShowParsedItemInfo()
        {
            string path = ResourceStrings.StringLookup.GetString(36386);
            int pathInfo = GetPathFileInfo(path);
            IntPtr desktopPtr;
            IItemFolder desktop = GetDesktopFolder(out desktopPtr);
            PrintLastError();
            IntPtr pidl = ParseDisplayName(desktop, path);
            PrintLastError();
            int pidlInfo = GetPidlFileInfo(pidl);
            PrintLastError();
        }

        /// <summary>
        /// Every info getter returns ProcessSnapshotEntry.Flags and ignores the handle that SHGetFileInfo
        /// returns. They request only the system icon index, so no icon handle is created in the
        /// structure.
        /// </summary>
        public static int GetPathFileInfo(string path)
        {
            const FileInfoFlags flags = FileInfoFlags.SHGFI_SYSICONINDEX | FileInfoFlags.SHGFI_LINKOVERLAY;
            ProcessSnapshotEntry info = new ProcessSnapshotEntry();

            FileAttributes2 attributes = 0;
            // Marshal.SizeOf gives the structure's unmanaged size, passed as the buffer size; the
            // returned handle is discarded.
            SHGetFileInfo(path, attributes, out info, Marshal.SizeOf(info), flags);

            return info.ProcessId;
        }

        public static int GetPidlFileInfo(IntPtr pidl)
        {
            // SHGFI_PIDL makes shell32 read pidl as an ID list, so this takes the IntPtr overload
            // by ref.
            const FileInfoFlags flags = FileInfoFlags.SHGFI_SYSICONINDEX | FileInfoFlags.SHGFI_PIDL;
            ProcessSnapshotEntry info = new ProcessSnapshotEntry();

            SHGetFileInfo(pidl, 0, ref info, Marshal.SizeOf(info), flags);

            return info.ProcessId;
        }

        public static int GetPathDisplayInfo(string path)
        {
            // Same path query as GetPathFileInfo but with SHGFI_SMALLICON in place of
            // SHGFI_LINKOVERLAY.
            const FileInfoFlags flags = FileInfoFlags.SHGFI_SYSICONINDEX | FileInfoFlags.SHGFI_SMALLICON;
            ProcessSnapshotEntry info = new ProcessSnapshotEntry();

            SHGetFileInfo(path, 0, out info, Marshal.SizeOf(info), flags);

            return info.ProcessId;
        }

        public static int GetPidlSmallIconIndex(IntPtr pidl)
        {
            // Combines the ID list form of GetPidlFileInfo with SHGFI_SMALLICON.
            const FileInfoFlags flags = FileInfoFlags.SHGFI_SYSICONINDEX | FileInfoFlags.SHGFI_PIDL | FileInfoFlags.SHGFI_SMALLICON;
            ProcessSnapshotEntry info = new ProcessSnapshotEntry();

            SHGetFileInfo(pidl, 0, ref info, Marshal.SizeOf(info), flags);

            return info.ProcessId;
        }

        public static string GetTypeName(string path)
        {
            const int typeNameFlag = 1024;
            ProcessSnapshotEntry info = new ProcessSnapshotEntry();

            // A zero return from the call yields an empty string; otherwise the ExeFile field of
            // the filled structure is returned.
            if (SHGetFileInfoByFlags(path, 0, out info, Marshal.SizeOf(info), typeNameFlag).ToInt32() == 0)
            {
                return string.Empty;
            }
            return info.ExeFile;
        }
    }
}
