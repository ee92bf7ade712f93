using System;
using System.Runtime.InteropServices;

namespace App.Interop.DataStreams
{
    /// <summary>
    /// The new members re-declare the base slots so the vtable holds them first. Commit therefore
    /// takes the slot after the second GetCommandString.
    /// </summary>
    [ComImport, Guid("000214f4-0000-0000-c000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDataStreamWriter : global::App.Interop.Sequential.IDataStream
    {
        /// <summary>
        /// These redeclarations lack PreserveSig, unlike the base members, so a failure here throws
        /// instead of returning a code.
        /// </summary>
        new int GetCommandString(IntPtr p0, uint p1, int p2, int p3, ReadResult p4);
        new int Rewind(IntPtr p0);
        new int GetCommandString(int p0, NameFormat p1, int p2, System.Text.StringBuilder p3, int p4);
        [PreserveSig] int Commit(uint p0, IntPtr p1, IntPtr p2);
    }
}
