using System;
using System.Runtime.InteropServices;

namespace Shell.DropTargets
{
    /// <summary>
    /// IContextMenuCB: the folder's callback for the context menu the shell builds for it.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("3409E930-5A39-11D1-83FA-00A0C90DC849")]
    public interface IDropHandler
    {
        [PreserveSig]
        int CallBack(IItemFolder folder, IntPtr owner, IntPtr dataObject, uint message, IntPtr wParam, IntPtr lParam);
    }
}
