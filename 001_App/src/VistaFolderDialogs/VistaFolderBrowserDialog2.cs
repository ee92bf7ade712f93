/*
 * Wraps the shell's COM file dialog in folder-picking mode as a component used by
 * FolderPathEditor. The single fileName field holds the starting folder before ShowDialog and the
 * chosen file-system path after it. ShowDialog converts the start path to a shell item through its
 * own private P/Invoke declarations, forces folder-only and file-system-only options, shows the
 * dialog and reads back one item through private COM interface declarations whose method order
 * must match the native vtable.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using PathEditors;

namespace VistaFolderDialogs
{
    /// <summary>
    /// A folder browser dialog with the new Vista interface.
    /// </summary>
    [Description("提供一个Vista样式的选择文件对话框")]
    [Editor(typeof(FolderPathEditor), typeof(UITypeEditor))]
    public partial class VistaFolderBrowserDialog : Component
    {
        /// <summary>
        /// Not cleared before showing, so after Cancel or Abort it still holds the start path;
        /// FolderPathEditor reads it only after OK.
        /// </summary>
        private string fileName;

        [DllImport("shell32.dll", EntryPoint = "SHILCreateFromPath")]
        static extern int SHILCreateFromPath([MarshalAs(UnmanagedType.LPWStr)] string path, out IntPtr pIdl, ref uint rgflnOut);

        [DllImport("shell32.dll", EntryPoint = "SHCreateShellItem")]
        static extern int SHCreateShellItem(IntPtr pidlParent, IntPtr psfParent, IntPtr pidl, out IShellItem ppsi);

        [DllImport("user32.dll", EntryPoint = "GetActiveWindow")]
        static extern IntPtr GetActiveWindow();

        /// <summary>
        /// Creates an instance of <see cref="VistaFolderBrowserDialog"/>.
        /// </summary>
        public VistaFolderBrowserDialog()
        {
        }

        /// <summary>
        /// The folder to start browsing in, and the selected folder after the dialog closes.
        /// </summary>
        public string GetFileName2()
        {
            return fileName;
        }

        public void SetFileName2(string v)
        {
            fileName = v;
        }

        public DialogResult ShowDialog(IWin32Window owner = null)
        {
            IntPtr hwndOwner = owner != null ? owner.Handle : GetActiveWindow();

            var nativeFileDialog = (IFileDialog)new FolderPickerDialog();
            try
            {
                if (!string.IsNullOrEmpty(GetFileName2()))
                {
                    IntPtr pIntPtr;
                    uint i = 0;
                    // Both calls must return 0 for the start folder to be set; otherwise the
                    // dialog opens at its default location and no error is raised.
                    if (SHILCreateFromPath(GetFileName2(), out pIntPtr, ref i) == 0 && SHCreateShellItem(IntPtr.Zero, IntPtr.Zero, pIntPtr, out var obj) == 0)
                    {
                        nativeFileDialog.SetFolder(obj);
                    }
                }
                // FORCEFILESYSTEM limits the choice to file-system folders, so the FILESYSPATH
                // name read below is a plain file-system path.
                nativeFileDialog.SetOptions(FolderDialogOptions.PICKFOLDERS | FolderDialogOptions.FORCEFILESYSTEM);
                const uint errorCancelled = 0x800704C7;
                uint retCode = nativeFileDialog.Show(hwndOwner);
                // The cancellation code maps to Cancel and any other nonzero code maps to Abort;
                // only 0 goes on to read a result.
                if (retCode == errorCancelled)
                {
                    return DialogResult.Cancel;
                }
                if (retCode != 0)
                {
                    return DialogResult.Abort;
                }
                nativeFileDialog.GetResult(out var obj4);
                // The marshaler copies the returned wide string into displayName. Unlike
                // GetDisplayName in the open-file dialog, no manual CoTaskMemFree is done here.
                obj4.GetDisplayName(ShellDisplayNameFormat.FILESYSPATH, out var displayName);
                SetFileName2(displayName);
                return DialogResult.OK;
            }
            finally
            {
                Marshal.ReleaseComObject(nativeFileDialog);
            }
        }

        /// <summary>
        /// COM dispatches by slot position, so every method must keep its declared order even when
        /// its signature is a placeholder. Calling a placeholder would pass the wrong arguments.
        /// </summary>
        [ComImport, Guid("42f85136-db7e-439c-85f1-e4075d135fc8"),
        InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface IFileDialog
        {
            /// <summary>
            /// PreserveSig returns the raw HRESULT so that ShowDialog can tell cancellation from
            /// other failures; the other methods throw COMException on a failing result instead.
            /// </summary>
            [PreserveSig]
            uint Show([In] IntPtr hwndOwner); // IModalWindow

            void SetFileTypes();  // not fully defined
            void SetFileTypeIndex([In] uint iFileType);
            void GetFileTypeIndex(out uint piFileType);
            void Advise(); //stub
            void Unadvise();
            void SetOptions([In] FolderDialogOptions fos);
            void GetOptions(out FolderDialogOptions fos);
            void SetDefaultFolder(IShellItem psi);
            void SetFolder(IShellItem psi);
            void GetFolder(out IShellItem ppsi);
            void GetCurrentSelection(out IShellItem ppsi);
            void SetFileName([In, MarshalAs(UnmanagedType.LPWStr)] string pszName);
            void GetFileName([MarshalAs(UnmanagedType.LPWStr)] out string pszName);
            void SetTitle([In, MarshalAs(UnmanagedType.LPWStr)] string pszTitle);
            void SetOkButtonLabel([In, MarshalAs(UnmanagedType.LPWStr)] string pszText);
            void SetFileNameLabel([In, MarshalAs(UnmanagedType.LPWStr)] string pszLabel);
            void GetResult(out IShellItem ppsi);
            void AddPlace(IShellItem psi, int fdcp);
            void SetDefaultExtension([In, MarshalAs(UnmanagedType.LPWStr)] string pszDefaultExtension);
            void Close(int hr);
            void SetClientGuid(); //stub
            void ClearClientData();  // stub
            void SetFilter([MarshalAs(UnmanagedType.Interface)] IntPtr pFilter); //stub
            void GetResults([MarshalAs(UnmanagedType.Interface)] out IntPtr ppenum);
            void GetSelectedItems([MarshalAs(UnmanagedType.Interface)] out IntPtr ppsai);
        }

        /// <summary>
        /// Only GetDisplayName has a usable signature; the other members keep the slot positions
        /// before and after it.
        /// </summary>
        [ComImport, Guid("43826D1E-E718-42EE-BC55-A1E261C37BFE"),
        InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface IShellItem
        {
            void BindToHandler();   // not fully defined
            void GetParent();  //stub
            void GetDisplayName([In] ShellDisplayNameFormat sigdnName, [MarshalAs(UnmanagedType.LPWStr)] out string ppszName);
            void GetAttributes();  //stub
            void Compare();  //stub
        };
    }
}
