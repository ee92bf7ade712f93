using System;
using System.Runtime.InteropServices;
using Cursor = Interop.Buffers.Cursor;

namespace Interop.DataTransfer
{
    /// <summary>
    /// IDataObject with FORMATETC and STGMEDIUM passed as the raw structures.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("0000010E-0000-0000-C000-000000000046")]
    public interface IDataExchange
    {
        [PreserveSig]
        int Compare(ref FormatSpec format, ref Cursor medium);

        [PreserveSig]
        int Duplicate(ref FormatSpec format, ref Cursor medium);

        [PreserveSig]
        int Discard(ref FormatSpec format);

        [PreserveSig]
        int Merge(ref FormatSpec formatIn, ref FormatSpec formatOut);

        [PreserveSig]
        int DuplicateIf(ref FormatSpec format, ref Cursor medium, bool release);

        [PreserveSig]
        int Register(int direction, IntPtr enumerator);

        [PreserveSig]
        int Enumerate(ref FormatSpec format, uint advf, IntPtr adviseSink, out uint connection);

        [PreserveSig]
        int Revoke(uint connection);

        [PreserveSig]
        int Unregister(ref IntPtr enumAdvise);
    }
}
