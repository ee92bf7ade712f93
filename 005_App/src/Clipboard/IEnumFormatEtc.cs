using System;
using System.Runtime.InteropServices;
using Interop.DataTransfer;

namespace Clipboard
{
    /// <summary>
    /// IEnumFORMATETC over the raw FORMATETC structure.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("00000103-0000-0000-C000-000000000046")]
    public interface IEnumFormatEtc
    {
        [PreserveSig]
        int Next(int count, [Out, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] FormatSpec[] formats, IntPtr fetched);

        [PreserveSig]
        int Skip(int count);

        [PreserveSig]
        int Reset();

        [PreserveSig]
        int Clone(out IEnumFormatEtc clone);
    }
}
