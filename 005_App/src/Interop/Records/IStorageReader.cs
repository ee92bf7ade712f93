using System;
using System.Runtime.InteropServices;
using ComWorkQueueInterop;
using Interop.Identity;

namespace Interop.Records
{
    /// <summary>
    /// Every member uses PreserveSig, so callers must check each returned HRESULT.
    /// </summary>
    [ComImport]
    [Guid("9af64809-5864-4c26-a720-c1f78c086ee3")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IStorageReader
    {
        /// <summary>
        /// The ClassIdentity2 is passed by reference and may be read or filled in by the native
        /// side.
        /// </summary>
        [PreserveSig]
        int ReadHeader(ref ClassIdentity2 p0);

        [PreserveSig]
        int SetOffset(nint p0, ref ClassIdentity2 p1);

        [PreserveSig]
        int ReadEntry(ref ClassIdentity2 p0, ref Guid p1);

        /// <summary>
        /// The out interface comes back as a wrapper that holds a reference until it is released.
        /// </summary>
        [PreserveSig]
        int ReadName(out IWorkQueue p0);

        [PreserveSig]
        int WriteData(ref Guid p0, nint p1, uint p2);

        /// <summary>
        /// Both Guids go by reference and p2 is written back through a pointer.
        /// </summary>
        [PreserveSig]
        int CopyData(ref Guid p0, ref Guid p1, ref nint p2);
    }
}
