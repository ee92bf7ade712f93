using System;
using System.Runtime.InteropServices;

namespace Interop.Factories
{
    /// <summary>
    /// Only Instantiate uses PreserveSig; the other members turn a failing HRESULT into an
    /// exception.
    /// </summary>
    [ComImport]
    [Guid("43826d1e-e718-42ee-bc55-a1e261c37bfe")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IObjectFactory
    {
        /// <summary>
        /// LPStruct passes each Guid by pointer, as a native REFIID parameter expects.
        /// </summary>
        [PreserveSig]
        int Instantiate(nint p0, [MarshalAs(UnmanagedType.LPStruct)] Guid p1, [MarshalAs(UnmanagedType.LPStruct)] Guid p2, out nint p3);

        int GetParent(out IObjectFactory p0);

        /// <summary>
        /// The string is marshalled as UTF-16 and returned through an out pointer.
        /// </summary>
        int GetDisplayName(DisplayNameKind p0, [MarshalAs(UnmanagedType.LPWStr)] out string p1);

        int GetLength(uint p0, out uint p1);

        int CompareTo(IObjectFactory p0, uint p1, out int p2);
    }
}
