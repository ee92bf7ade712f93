using System;
using System.Runtime.InteropServices;
using Geometry2;

namespace Interop.DataObjectAdvisors
{
    /// <summary>
    /// IDropTarget with the data object as a raw pointer and the effect written in place: enter,
    /// over, leave and drop.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("00000122-0000-0000-C000-000000000046")]
    internal unsafe interface IDataObjectAdvisor
    {
        [PreserveSig]
        int Advise(IntPtr dataObject, uint keyState, ScreenPoint point, uint* effect);

        [PreserveSig]
        int Unadvise(uint keyState, ScreenPoint point, uint* effect);

        [PreserveSig]
        int Reset();

        [PreserveSig]
        int Describe(IntPtr dataObject, uint keyState, ScreenPoint point, uint* effect);
    }
}
