using System;
using System.Runtime.InteropServices;

namespace App.Interop.Connections
{
    /// <summary>
    /// Methods inherited from IWindowHandleProvider take the first slots. The members declared here
    /// follow them in the order listed.
    /// </summary>
    [ComImport, Guid("000214E2-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IConnectionHandle : global::WindowInterop.IWindowHandleProvider
    {
        [PreserveSig] int GetWindowHandle2(out IntPtr p0);
        [PreserveSig] int SetHelpMode([MarshalAs(UnmanagedType.Bool)] bool p0);
        [PreserveSig] int Bind(IntPtr p0, ref IntPtr p1);
        [PreserveSig] int Write(IntPtr p0, IntPtr p1, IntPtr p2);
        [PreserveSig] int Release(IntPtr p0);
        [PreserveSig] int Open(string p0);
        [PreserveSig] int SetEnabled([MarshalAs(UnmanagedType.Bool)] bool p0);
        [PreserveSig] int SetCode(IntPtr p0, short p1);
        [PreserveSig] int ApplyOption(IntPtr p0, BindValue p1);
        /// <summary>
        /// Passing the stream by ref lets native code swap the instance, and the marshaller adjusts
        /// the reference counts on both sides.
        /// </summary>
        [PreserveSig] int Seek(uint p0, ref System.Runtime.InteropServices.ComTypes.IStream p1);
        [PreserveSig] int Lookup(uint p0, ref IntPtr p1);
        [PreserveSig] int SendControlMessage(uint p0, uint p1, short p2, IntPtr p3, ref long p4);
        [PreserveSig] int GetInfo(ref IWindowSite p0);
        [PreserveSig] int SetInfo(IWindowSite p0);
        [PreserveSig] int SetToolbarItems(IntPtr p0, uint p1, uint p2);
    }
}
