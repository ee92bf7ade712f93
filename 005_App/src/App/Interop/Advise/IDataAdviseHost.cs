using System;
using System.Runtime.InteropServices;

namespace App.Interop.Advise
{
    /// <summary>
    /// Register passes p0 as a null-terminated UTF-16 string. Results from Enumerate and Count come
    /// back through out parameters.
    /// </summary>
    [ComImport, Guid("0c6c4200-c589-11d0-999a-00c04fd655e1"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDataAdviseHost
    {
        [PreserveSig] int Register([MarshalAs(UnmanagedType.LPWStr)] string p0, ParseOptions p1);
        [PreserveSig] int Enumerate(IntPtr p0, int p1, out int p2, out EnumOutput p3);
        [PreserveSig] int Count(out int p0);
    }
}
