using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using NamedFileData;

namespace CyneBex.Common
{
    /// <summary>
    /// Icons the shell shows for a file, an extension, a folder or a drive (SHGetFileInfo).
    /// </summary>
    public static class IconExtractor
    {
        private const uint SHGFI_ICON = 0x100;
        private const uint SHGFI_LARGEICON = 0x0;
        private const uint SHGFI_SMALLICON = 0x1;
        private const uint SHGFI_USEFILEATTRIBUTES = 0x10;
        private const uint FILE_ATTRIBUTE_DIRECTORY = 0x10;
        private const uint FILE_ATTRIBUTE_NORMAL = 0x80;

        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SHGetFileInfo(string path, uint attributes, ref ProcessSnapshotEntry info, uint size, uint flags);

        [DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr icon);

        private static Icon Get(string path, uint attributes, uint flags, bool small)
        {
            var info = new ProcessSnapshotEntry();
            SHGetFileInfo(path, attributes, ref info, (uint)Marshal.SizeOf(info), SHGFI_ICON | (small ? SHGFI_SMALLICON : SHGFI_LARGEICON) | flags);
            if (info.Handle == IntPtr.Zero)
            {
                return null;
            }
            var icon = (Icon)Icon.FromHandle(info.Handle).Clone();
            DestroyIcon(info.Handle);
            return icon;
        }

        public static Icon GetIconForExtension(string extension, bool small)
        {
            return Get("file" + extension, FILE_ATTRIBUTE_NORMAL, SHGFI_USEFILEATTRIBUTES, small);
        }

        public static Icon GetExtensionIcon(string extension, bool small) => GetIconForExtension(extension, small);

        public static Icon GetIconByFilename(string path, bool small)
        {
            return Get(path, 0, 0, small);
        }

        public static Icon GetFileIcon(string path) => GetIconByFilename(path, false);

        public static Icon GetIconByDirectoryName(string path, bool small)
        {
            return Directory.Exists(path) ? Get(path, 0, 0, small) : Get(path, FILE_ATTRIBUTE_DIRECTORY, SHGFI_USEFILEATTRIBUTES, small);
        }

        public static Icon GetIconByDriveName(char drive, bool small)
        {
            return Get(drive + ":\\", 0, 0, small);
        }
    }
}
