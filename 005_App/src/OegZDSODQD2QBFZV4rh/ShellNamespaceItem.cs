using System;
using System.Runtime.InteropServices;

namespace OegZDSODQD2QBFZV4rh
{
    /// <summary>
    /// SFV_CREATE: what SHCreateShellFolderView needs to create the system folder view.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct ShellNamespaceItem
    {
        internal uint Size;
        internal IntPtr Folder;
        internal IntPtr OuterView;
        internal IntPtr Callback;
    }
}
