using System;
using System.Runtime.InteropServices;

namespace App.Interop.Properties
{
    /// <summary>
    /// Every method returns a raw HRESULT int. A failure shows up as a negative value, not as an
    /// exception.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("953BB1EE-93B4-11d1-98A3-00C04FB687DA")]
    internal interface IPropertyTable
    {
        /// <summary>
        /// The record is passed by ref, so native code can fill it in place. p5 likewise returns a
        /// value to the caller.
        /// </summary>
        [PreserveSig] int Invoke(IntPtr p0, uint p1, IntPtr p2, ref global::Interop.SizeRecords.SizeRecord p3, int p4, ref int p5);
        [PreserveSig] int Release(IntPtr p0);
        [PreserveSig] int GetSize(ref long p0);
    }
}
