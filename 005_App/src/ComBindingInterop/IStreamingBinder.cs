using System;
using System.Runtime.InteropServices;

namespace ComBindingInterop
{
    /// <summary>
    /// Every slot is PreserveSig, so no call here throws on a failing HRESULT; the declaration
    /// order defines the vtable.
    /// </summary>
    [ComImport]
    [Guid("0000000b-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IStreamingBinder
    {
        [PreserveSig]
        int Bind(IntPtr name, uint mode, uint reserved1, uint reserved2, IntPtr result);

        [PreserveSig]
        int BindToObject(IntPtr name, IntPtr reserved1, uint mode, uint reserved2, IntPtr result);

        [PreserveSig]
        int Unbind(IntPtr name, uint mode, uint reserved1, uint reserved2, IntPtr result);

        [PreserveSig]
        int Copy(IntPtr name, IntPtr priority, uint mode, IntPtr exclude, uint reserved, IntPtr result);

        /// <summary>
        /// Argument order must match the native slot exactly; there is no type checking across
        /// IntPtr parameters.
        /// </summary>
        [PreserveSig]
        int Move(uint count, IntPtr exclude, IntPtr snbExclude, IntPtr destination);

        [PreserveSig]
        int Delete(IntPtr name, IntPtr destination, IntPtr newName, uint flags);

        [PreserveSig]
        int Lock(uint flags);

        [PreserveSig]
        int Unlock();

        [PreserveSig]
        int Reduce(uint reserved1, IntPtr reserved2, uint reserved3, IntPtr result);

        [PreserveSig]
        int Remove(IntPtr name);

        [PreserveSig]
        int Describe(IntPtr oldName, IntPtr newName);

        [PreserveSig]
        int Merge(IntPtr name, IntPtr created, IntPtr accessed, IntPtr modified);

        [PreserveSig]
        int Flush(IntPtr classId);

        /// <summary>
        /// Bits are applied under mask, so only the masked bits change.
        /// </summary>
        [PreserveSig]
        int Seek(uint bits, uint mask);

        [PreserveSig]
        int Read(IntPtr statistics, uint flags);
    }
}
