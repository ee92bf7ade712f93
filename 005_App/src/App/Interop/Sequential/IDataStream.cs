using System;
using System.Runtime.InteropServices;

namespace App.Interop.Sequential
{
    /// <summary>
    /// The methods return raw HRESULTs. The text form of GetCommandString fills the caller's StringBuilder, which needs
    /// enough capacity set in advance.
    /// </summary>
    [ComImport, Guid("000214e4-0000-0000-c000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDataStream
    {
        [PreserveSig] int GetCommandString(IntPtr p0, uint p1, int p2, int p3, ReadResult p4);
        [PreserveSig] int Rewind(IntPtr p0);
        [PreserveSig] int GetCommandString(int p0, NameFormat p1, int p2, System.Text.StringBuilder p3, int p4);
    }
}
