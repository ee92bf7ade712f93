using System;
using System.Runtime.InteropServices;

namespace ComAdviseInterop
{
    /// <summary>
    /// Only these two slots are declared; their order after IUnknown fixes which native method is
    /// called.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("000214e9-0000-0000-c000-000000000046")]
    internal interface IComAdviseSink
    {
        [PreserveSig]
        int Connect(IntPtr first, IntPtr second);

        [PreserveSig]
        int Advise(uint flags, ComNotifyPayload payload, IntPtr context);
    }
}
