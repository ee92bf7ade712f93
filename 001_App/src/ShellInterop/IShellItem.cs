using System;
using System.Runtime.InteropServices;

namespace ShellInterop
{
    [ComImport, Guid("43826D1E-E718-42EE-BC55-A1E261C37BFE"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IShellItem
    {
        void BindToHandler();
        void GetParent();
        [PreserveSig]
        int GetDisplayName([In] ShellNativeMethods.ShellDisplayNameKind sigdnName, out IntPtr ppszName);
        void GetAttributes();
        void Compare();
    }

    public static partial class ShellNativeMethods
    {
        [Flags]
        public enum FileDialogOptions : uint
        {
            PICKFOLDERS = 0x00000020,
            ALLOWMULTISELECT = 0x00000200,
            NOTESTFILECREATE = 0x00010000
        }
    }
}
