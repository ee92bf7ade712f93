using System;
using System.Runtime.InteropServices;

/// <summary>
/// Only GetParentFolder keeps the raw result. The other methods throw on a failing HRESULT.
/// </summary>
[ComImport]
[Guid("43826d1e-e718-42ee-bc55-a1e261c37bfe")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface IFolderBrowser
{
    /// <summary>
    /// LPStruct passes each Guid by pointer, as the native signature expects.
    /// </summary>
    nint OpenView(nint p0, 
        [MarshalAs(UnmanagedType.LPStruct)] Guid p1, 
        [MarshalAs(UnmanagedType.LPStruct)] Guid p2);

    [PreserveSig]
    ComResult GetParentFolder(out IFolderBrowser p0);
    nint LocateItem(
        ItemLocator p0);        
    EnumerationState ResolveItem(
        EnumerationState p0);        
    int CompareItems(
        IFolderBrowser p0,
        ItemCompareFlags p1);
}
