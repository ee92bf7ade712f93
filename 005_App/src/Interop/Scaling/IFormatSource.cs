using System;
using System.Runtime.InteropServices;

namespace Interop.Scaling
{
    /// <summary>
    /// The GUID and method order fix the native binding; neither may change independently.
    /// </summary>
    [ComImport]
    [Guid("2047E320-F2A9-11CE-AE65-08002B2E1262")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IFormatSource
    {
        /// <summary>
        /// PreserveSig returns the raw HRESULT, so callers must check it rather than catch
        /// exceptions.
        /// </summary>
        [PreserveSig]
        int Resolve(NativeHost p0, nint p1, nint p2, ref nint p3);
    }
}
