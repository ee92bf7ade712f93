using System;
using System.Runtime.InteropServices;

namespace Interop.Binding
{
    /// <summary>
    /// Methods are bound by vtable slot, so their declaration order must match the native
    /// interface; reordering calls the wrong slot.
    /// </summary>
    [ComImport]
    [Guid("2659B475-EEB8-48b7-8F07-B378810F48CF")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDataObjectSink
    {
        /// <summary>
        /// Without PreserveSig, a failing HRESULT is thrown as an exception.
        /// </summary>
        int Accept(IFolderBrowser p0);
        int Query(IFolderBrowser p0, out FormatSpec p1);
    }
}
