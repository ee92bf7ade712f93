using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using FileEntryData;

/// <summary>
/// The methods have no PreserveSig, so a failing HRESULT throws a COMException.
/// </summary>
[ComImport]
[GuidAttribute("b722bccb-4e68-101b-a2bc-00aa00404770")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface IViewProvider
{
    void EnumerateViews(
        ref Guid p0, 
        uint p1,
        [MarshalAs(UnmanagedType.LPArray, SizeParamIndex=1)] ItemEntry[] p2,
        ref FileEntryRecord p3);

    void AdviseView(
        ref Guid p0,
        uint p1,
        uint p2,
        ref object p3,
        ref object p4);
}
