using System;
using System.Runtime.InteropServices;

/// <summary>
/// The order of the methods matches the native vtable. Every call returns an HRESULT that the
/// caller has to check.
/// </summary>
[ComImport]
[Guid("000214E6-0000-0000-C000-000000000046")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface IItemFolder
{
    /// <summary>
    /// p3 is passed by ref, so the callee can read it and write it back.
    /// </summary>
    [PreserveSig]
    int CreateItem(
                nint p0,
                nint p1,
                string p2,
                ref uint p3,
                out nint p4,
                ref BindContext p5);

    [PreserveSig]
    int GetItemInfo(
        nint p0,
        FetchMode p1,
        out BindingResult p2);

    /// <summary>
    /// p2 is the IID being asked for. p3 receives a raw interface pointer, which the caller has to
    /// release.
    /// </summary>
    [PreserveSig]
    int BindToObject(
        nint p0, 
        nint p1,
        [In] ref Guid p2, 
        out nint p3);
    /// <summary>
    /// This works like BindToObject, but binds to storage, and the out pointer is likewise owned by
    /// the caller.
    /// </summary>
    [PreserveSig]
    int BindToStorage(
        nint p0,
        nint p1,
        [In] ref Guid p2,
        out nint p3);
    /// <summary>
    /// The comparison result is carried in the HRESULT itself, not in an out value.
    /// </summary>
    [PreserveSig]
    int CompareIds(
        nint p0,
        nint p1,
        nint p2);
    /// <summary>
    /// p2 receives a raw COM pointer for the IID in p1, and the caller has to release it.
    /// </summary>
    [PreserveSig]
    int CreateViewObject(
        nint p0,
        [In] ref Guid p1,
        out nint p2);

    [PreserveSig]
    int GetAttributes(
        uint p0,
        nint p1,
        ref BindContext p2);
    [PreserveSig]
    int SetAttributes(
        nint p0,
        uint p1,
        nint p2,
        [In] ref Guid p3,
        uint p4,
        out nint p5);

    /// <summary>
    /// The order of the methods here fixes their vtable slots, so do not sort them.
    /// </summary>
    [PreserveSig]
    int EnumObjects(
        nint p0,
        MoveOptions p1,
        out ItemExtent p2);

    [PreserveSig]
    int ParseDisplayName(
        nint p0,
        nint p1,
        string p2,
        MoveOptions p3,
        out nint p4);
}
