using System;
using System.Runtime.InteropServices;
using CategoryInfoFlags;
using CategorySortFlags;
using ShortcutStructs;

namespace Shell.Buffers
{
    /// <summary>
    /// ICategorizer: names the grouping, puts each item in a group, describes a group and orders
    /// two groups.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("A3B14589-9174-49A8-89A3-06A1AE2B9BA7")]
    internal interface IStreamBuffer
    {
        [PreserveSig]
        int Write(IntPtr message, uint value);

        [PreserveSig]
        int WriteRange(int count, IntPtr[] items, IntPtr results);

        [PreserveSig]
        int Seek(int column, ref ShellDetails details);

        [PreserveSig]
        int Copy(ShellItemRequest request, int first, int second);
    }
}
