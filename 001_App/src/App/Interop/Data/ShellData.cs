using System;
using System.Runtime.InteropServices;

namespace App.Interop.Data
{
    /// <summary>
    /// IShellFolder, the shell's interface to a folder of the namespace.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("000214E6-0000-0000-C000-000000000046")]
    public interface IShellFolder
    {
        [PreserveSig]
        uint ParseDisplayName(IntPtr hwnd, IntPtr pbc, [MarshalAs(UnmanagedType.LPWStr)] string pszDisplayName, out uint pchEaten, out IntPtr ppidl, ref uint pdwAttributes);

        [PreserveSig]
        uint EnumObjects(IntPtr hwnd, App.Flags.DropFlags grfFlags, out IDescriptorEnumerator ppenumIDList);

        [PreserveSig]
        uint BindToObject(IntPtr pidl, IntPtr pbc, ref Guid riid, out IShellFolder ppv);

        [PreserveSig]
        uint BindToStorage(IntPtr pidl, IntPtr pbc, ref Guid riid, out IntPtr ppv);

        [PreserveSig]
        int CompareIDs(IntPtr lParam, IntPtr pidl1, IntPtr pidl2);

        [PreserveSig]
        uint CreateViewObject(IntPtr hwndOwner, ref Guid riid, out IntPtr ppv);

        [PreserveSig]
        uint GetAttributesOf(uint cidl, ref IntPtr apidl, ref App.Interop.Attributes.ShellAttributes rgfInOut);

        [PreserveSig]
        uint GetUIObjectOf(IntPtr hwndOwner, uint cidl, ref IntPtr apidl, ref Guid riid, IntPtr rgfReserved, out IntPtr ppv);

        [PreserveSig]
        uint GetDisplayNameOf(IntPtr pidl, ShellDisplayNameKind uFlags, IntPtr pName);

        [PreserveSig]
        uint SetNameOf(IntPtr hwnd, IntPtr pidl, [MarshalAs(UnmanagedType.LPWStr)] string pszName, ShellDisplayNameKind uFlags, out IntPtr ppidlOut);
    }

    /// <summary>
    /// IEnumIDList: the items of a folder, one PIDL at a time.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("000214F2-0000-0000-C000-000000000046")]
    public interface IDescriptorEnumerator
    {
        [PreserveSig]
        int Next(int celt, out IntPtr rgelt, out int pceltFetched);

        [PreserveSig]
        int Skip(int celt);

        [PreserveSig]
        int Reset();

        [PreserveSig]
        int Clone(out IDescriptorEnumerator ppenum);
    }

    /// <summary>
    /// SHFILEINFO. Size holds the attributes (dwAttributes) when they are asked for.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct FileEntry
    {
        public IntPtr Icon;

        public int Index;

        public uint Size;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string DisplayName;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
        public string TypeName;
    }

    /// <summary>
    /// SHGFI flags of SHGetFileInfo.
    /// </summary>
    [Flags]
    public enum ShellFileInfoFlags : uint
    {
        LargeIcon = 0x0,
        SmallIcon = 0x1,
        OpenIcon = 0x2,
        Pidl = 0x8,
        Icon = 0x100,
        DisplayName = 0x200,
        TypeName = 0x400,
        Attributes = 0x800,
        SysIconIndex = 0x4000,
        AddOverlays = 0x20
    }

    /// <summary>
    /// SIGDN values of SHGetNameFromIDList.
    /// </summary>
    public enum ShellDisplayNameKind : uint
    {
        NormalDisplay = 0x00000000,
        ParentRelativeParsing = 0x80018001,
        DesktopAbsoluteParsing = 0x80028000,
        FileSystemPath = 0x80058000
    }

    /// <summary>
    /// CSIDL values of SHGetSpecialFolderLocation.
    /// </summary>
    public enum ShellItemFlags
    {
        Desktop = 0x0000,
        Drives = 0x0011
    }
}
