using System;
using System.Runtime.InteropServices;

namespace Interop.Advising
{
    /// <summary>
    /// Both arguments are marshalled explicitly: the object as a raw IUnknown, the flag as a
    /// four-byte BOOL.
    /// </summary>
    [ComImport]
    [Guid("f1db8392-7331-11d0-8c99-00a0c92dbfe8")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAdviseHandler
    {
        /// <summary>
        /// The bool goes over as a 32-bit BOOL, where zero is false and any other value is true.
        /// </summary>
        [PreserveSig]
        int Advise([MarshalAs(UnmanagedType.IUnknown)] object p0, [MarshalAs(UnmanagedType.Bool)] bool p1);
    }
}
