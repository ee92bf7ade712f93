using System;
using System.Runtime.InteropServices;

namespace App.Interop.DataStreams
{
    /// <summary>
    /// IContextMenu3: the base slots again, then Fetch (HandleMenuMsg2) with its result.
    /// </summary>
    [ComImport, Guid("bcfce0a0-ec17-11d0-8d10-00a0c90f2719"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IRegionEnumerator : IDataStreamWriter
    {
        [PreserveSig] new int GetCommandString(IntPtr p0, uint p1, int p2, int p3, ReadResult p4);
        [PreserveSig] new int Rewind(IntPtr p0);
        [PreserveSig] new int GetCommandString(int p0, NameFormat p1, int p2, System.Text.StringBuilder p3, int p4);
        [PreserveSig] new int Commit(uint p0, IntPtr p1, IntPtr p2);
        [PreserveSig] int Fetch(uint p0, IntPtr p1, IntPtr p2, ref IntPtr p3);
    }
}
