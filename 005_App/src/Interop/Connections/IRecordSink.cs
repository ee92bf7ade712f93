using System;
using System.Runtime.InteropServices;
using Interop.SizeRecords;

namespace Interop.Connections
{
    /// <summary>
    /// Methods bind by vtable slot, so their order must match the native interface.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("BB2E617C-0920-11d1-9A0B-00C04FC2D6C1")]
    internal interface IRecordSink
    {
        /// <summary>
        /// SizeRecord and the final int are passed by reference, so the native side can write back
        /// into them.
        /// </summary>
        [PreserveSig]
        int Invoke(
            nint p0,
            uint p1,
            nint p2,
            ref SizeRecord p3,
            int p4,
            ref int p5);

        [PreserveSig]
        int Release(nint p0);
    }
}
