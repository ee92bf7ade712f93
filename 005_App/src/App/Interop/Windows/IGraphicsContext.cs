using System;
using System.Runtime.InteropServices;

namespace App.Interop.Windows
{
    /// <summary>
    /// Only Attach uses PreserveSig. Every other member throws on a failing HRESULT, and those with
    /// return types get their value from the native out slot.
    /// </summary>
    [ComImport, Guid("42f85136-db7e-439c-85f1-e4075d135fc8"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IGraphicsContext
    {
        [PreserveSig] ComResult Attach(IntPtr p0);
        /// <summary>
        /// SizeParamIndex 0 marshals exactly p0 elements of p1, so p0 must not exceed the array
        /// length.
        /// </summary>
        void SetSegments(uint p0, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] global::StringPairData.StringPair[] p1);
        void SetIndex(uint p0);
        uint GetCount();
        ComResult Locate(global::Shell.Folders.IFolderProvider p0);
        /// <summary>
        /// The parameter names on these members do not describe them. Their behaviour comes only
        /// from the slot position.
        /// </summary>
        void SetMode(ushort wHotKey);
        void SetLevel(ushort wHotKey);
        ushort GetLevel();
        void SetStyle(IFolderBrowser showCmd);
        void SetBrush(IFolderBrowser p0);
        IFolderBrowser GetBrush();
        IFolderBrowser GetStyle();
        void SetTitle(string p0);
        string GetTitle();
        void SetPath(string p0);
        void SetName(string p0);
        void SetLabel(string p0);
        IFolderBrowser GetPen();
        void SetPalette(IFolderBrowser p0, PaletteEntry p1);
        void SetDescription(string p0);
        void Close(int hr);
        void SetClientId(System.Guid p0);
        void Enable();
        void SetCursor(global::Interop.Binding.IDataObjectSink flags);
    }
}
