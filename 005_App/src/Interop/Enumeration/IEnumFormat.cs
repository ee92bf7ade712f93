using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using GuidMapping;

namespace Interop.Enumeration
{
    /// <summary>
    /// Both members carry PreserveSig twice over, so a failing HRESULT is returned and never
    /// thrown.
    /// </summary>
    [ComImport]
    [Guid("CB728B20-F786-11CE-92AD-00AA00A74CD0")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IEnumFormat
    {
        /// <summary>
        /// The count written to p2 tells the caller how much was produced.
        /// </summary>
        [PreserveSig]
        [MethodImpl(methodImplOptions: MethodImplOptions.PreserveSig)]
        int Next(ref Guid p0, IComAggregate p1, out uint p2);

        [PreserveSig]
        [MethodImpl(methodImplOptions: MethodImplOptions.PreserveSig)]
        int Skip(uint p0);
    }
}
