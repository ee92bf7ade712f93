using System;
using System.Runtime.InteropServices;

namespace ComWorkQueueInterop
{
    /// <summary>
    /// Slot order is fixed by the native interface; reordering breaks calls.
    /// </summary>
    [ComImport]
    [Guid("a3b14589-9174-49a8-89a3-06a1ae2b9ba7")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IWorkQueue
    {
        [PreserveSig]
        int Submit(uint flags, IntPtr item, IntPtr context);

        [PreserveSig]
        int Cancel(uint flags);

        [PreserveSig]
        int Start();

        /// <summary>
        /// Passed by ref, so the callee may replace the queue reference.
        /// </summary>
        [PreserveSig]
        int Link(ref IWorkQueue queue);
    }
}
