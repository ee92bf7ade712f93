using System;
using System.Runtime.InteropServices;


[ComImport]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[Guid("3AA7AF7E-9B36-420c-A8E3-F77D4674A488")]
public interface IItemProvider
{
    /// <summary>
    /// Without PreserveSig, the return value maps to the native out parameter and failures throw.
    /// </summary>
    Guid GetClassGuid();
    int GetItemCount();
    /// <summary>
    /// The UInt16 index must be one of the items counted by GetItemCount. p1 passes the IID by
    /// pointer.
    /// </summary>
    IFolderBrowser OpenItem(
        [In] UInt16 p0,
        [In, MarshalAs(UnmanagedType.LPStruct)] Guid p1);
    string GetItemName(
        UInt16 p0);
    void SetItemName(
        UInt16 p0,
        string p1);
    nint GetItemPointer(
        UInt16 p0);
    Guid GetIdentifier();
    uint GetFlags();
    ItemSummary GetSummary();
}
