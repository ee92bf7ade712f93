using System;
using System.Runtime.InteropServices;

namespace ComPersistInterop
{
    /// <summary>
    /// A single method after IUnknown; its position is the first custom vtable slot.
    /// </summary>
    [ComImport]
    [Guid("ADD8BA80-002B-11D0-8F0F-00C04FD7D062")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IObjectRegistrar
    {
        [PreserveSig]
        int Register(IntPtr item);
    }
}
