using System;
using System.Runtime.InteropServices;

namespace Interop.RunningTableContracts
{
    /// <summary>
    /// IExtractIconW with the location buffer as a raw pointer that the item writes in place.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("000214FA-0000-0000-C000-000000000046")]
    internal interface IRunningTable
    {
        [PreserveSig]
        int Connect(uint flags, IntPtr iconFile, int maxChars, out int iconIndex, out uint resultFlags);

        [PreserveSig]
        int Disconnect(IntPtr file, uint index, ref IntPtr largeIcon, ref IntPtr smallIcon, uint iconSize);
    }
}
