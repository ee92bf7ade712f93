using System;
using System.Runtime.InteropServices;

namespace Interop.Counters
{
    /// <summary>
    /// IAsyncOperation: whether a drop may run asynchronously, and its start and end.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("3D8B0590-F691-11D2-8EA9-006097DF5BD4")]
    public interface ICounter
    {
        [PreserveSig]
        int Increment(int value);

        [PreserveSig]
        int Get(ref int value);

        [PreserveSig]
        int SetSource(IntPtr bindContext);

        [PreserveSig]
        int Read(ref int value);

        [PreserveSig]
        int Configure(int result, IntPtr bindContext, uint effects);
    }
}
