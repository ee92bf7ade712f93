using System;
using System.Runtime.InteropServices;

namespace ComCatalogInterop
{
    /// <summary>
    /// Methods without PreserveSig turn failing HRESULTs into exceptions; the PreserveSig ones
    /// return ComResult instead.
    /// </summary>
    [ComImport]
    [Guid("8BE2D872-86AA-4d47-B776-32CCA40C7018")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEntryCatalog
    {
        Guid GetClassId(int index);

        /// <summary>
        /// LPStruct passes the Guid by pointer, as the native signature expects.
        /// </summary>
        EntryDescriptor LookupEntry([In] [MarshalAs(UnmanagedType.LPStruct)] Guid id);

        /// <summary>
        /// Returns a native pointer and element count; the caller reads count entries from it.
        /// </summary>
        void GetSizeInfo(out IntPtr entries, out uint count);

        IItemProvider FindEntry([In] [MarshalAs(UnmanagedType.LPStruct)] Guid id);

        [PreserveSig]
        ComResult OpenEntry([In] string path, out IItemProvider provider);

        void Register([In] [MarshalAs(UnmanagedType.LPStruct)] Guid id, [In] IntPtr location);

        void Unregister([In] [MarshalAs(UnmanagedType.LPStruct)] Guid id);

        [PreserveSig]
        ComResult CreateEntry([In] string path, [In] EntryOptions options, out IItemProvider provider);

        [PreserveSig]
        ComResult OpenHandle([In] IntPtr handle, out IItemProvider provider);

        /// <summary>
        /// The ids array is passed alongside count, which should equal its length.
        /// </summary>
        string FormatEntry([In] [MarshalAs(UnmanagedType.LPStruct)] Guid id, [In] IntPtr token, [In] int flags, [In] string defaultPath, [In] uint count, [In] Guid[] ids);
    }
}
