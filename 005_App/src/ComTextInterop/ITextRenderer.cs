using System;
using System.Runtime.InteropServices;
using System.Text;
using App.Native.Descriptors;

namespace ComTextInterop
{
    /// <summary>
    /// Inherits IRendererBase, whose methods occupy the vtable slots before these ones.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("000214f4-0000-0000-c000-000000000046")]
    public interface ITextRenderer : vG2SI6gbbKLXNmoDtL7.IRendererBase
    {
        /// <summary>
        /// Returns ComResult rather than throwing, so callers must check the result themselves.
        /// </summary>
        [PreserveSig]
        ComResult QueryMenu(IntPtr menu, uint index, int firstId, int lastId, EditorMode mode);

        void Initialize(ref ItemDescriptor2 descriptor);

        /// <summary>
        /// Text is marshalled as an ANSI buffer; length should not exceed the StringBuilder
        /// capacity.
        /// </summary>
        [PreserveSig]
        ComResult GetCommandText(int commandId, uint flags, int reserved, [MarshalAs(UnmanagedType.LPStr)] StringBuilder text, int length);

        [PreserveSig]
        ComResult Select(int message, IntPtr wParam, IntPtr lParam);
    }
}
