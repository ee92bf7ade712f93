/*
 * Wraps the shell's COM open-file dialog as a component. Callers set the multi-select and
 * pick-folders flags and optionally a starting Path, call ShowDialog, then read the chosen paths
 * from GetFileNames and the first one from Path. ShowDialog builds the native options with
 * BuildOptions, seeds the start folder from Path, shows the dialog and turns each returned shell
 * item into a string with GetDisplayName.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using App.Shell.Properties;
using PathEditors;
using ShellInterop;
using IItemProperties = App.Shell.Properties.IItemProperties;

namespace ShellDialogs
{
    /// <summary>
    /// A file open dialog with the new Vista interface.
    /// </summary>
    [Description("提供一个Vista样式的选择文件对话框")]
    [Editor(typeof(FolderPathEditor), typeof(UITypeEditor))]
    public class VistaOpenFileDialog : Component
    {
        private bool multiSelect;
        private bool pickFolders;
        private string path;
        /// <summary>
        /// Null until a ShowDialog call returns OK. After that it holds one entry per returned
        /// item, in the order the dialog lists them, with a null entry wherever no display name
        /// could be read.
        /// </summary>
        private List<string> fileNames;

        /// <summary>
        /// Creates an instance of <see cref="VistaOpenFileDialog"/>.
        /// </summary>
        public VistaOpenFileDialog()
        {
        }

        public bool GetMultiSelect()
        {
            return multiSelect;
        }

        public void SetMultiSelect(bool v)
        {
            multiSelect = v;
        }

        public bool GetPickFolders()
        {
            return pickFolders;
        }

        public void SetPickFolders(bool v)
        {
            pickFolders = v;
        }

        /// <summary>
        /// The path a user have selected.
        /// 
        /// <para>NOTE: This does not have to be a file.</para>
        /// </summary>
        public string Path
        {
            get { return path; }
            set { path = value; }
        }

        /// <summary>
        /// The selected paths.
        /// 
        /// <para>
        /// NOTE: These do not have to be files.
        /// </para>
        /// </summary>
        public List<string> GetFileNames()
        {
            return fileNames;
        }

        public void SetFileNames(List<string> v)
        {
            fileNames = v;
        }

        /// <summary>
        /// NOTESTFILECREATE is always set, and the other two flags are added independently. For
        /// example, multi-select on and pick-folders off gives NOTESTFILECREATE | ALLOWMULTISELECT.
        /// </summary>
        internal ShellNativeMethods.FileDialogOptions BuildOptions()
        {
            ShellNativeMethods.FileDialogOptions options = ShellNativeMethods.FileDialogOptions.NOTESTFILECREATE;
            if (GetMultiSelect())
            {
                options |= ShellNativeMethods.FileDialogOptions.ALLOWMULTISELECT;
            }
            if (GetPickFolders())
            {
                options |= ShellNativeMethods.FileDialogOptions.PICKFOLDERS;
            }
            return options;
        }

        public DialogResult ShowDialog(IWin32Window owner = null)
        {
            IntPtr hwndOwner = owner != null ? owner.Handle : ShellNativeMethods.GetActiveWindow();

            var nativeFileDialog = (IFileOpenDialog)new FileOpenDialog();
            try
            {
                if (!string.IsNullOrEmpty(Path))
                {
                    IntPtr pIntPtr;
                    uint i = 0;

                    // The path becomes an item ID list and then a shell item. If either step
                    // returns nonzero, the start folder is skipped and the dialog opens at its
                    // default location.
                    if (ShellNativeMethods.SHILCreateFromPath(Path, out pIntPtr, ref i) == 0)
                    {
                        IShellItem obj;

                        if (ShellNativeMethods.SHCreateShellItem(IntPtr.Zero, IntPtr.Zero, pIntPtr, out obj) == 0)
                        {
                            nativeFileDialog.SetFolder(obj);
                        }
                    }
                }
                // These are cleared only after Path has served as the start folder, so a cancelled
                // or failed call leaves both results null.
                Path = null;
                SetFileNames(null);

                ShellNativeMethods.FileDialogOptions options = BuildOptions();

                nativeFileDialog.SetOptions(options);

                const uint errorCancelled = 0x800704C7;

                uint retCode = nativeFileDialog.Show(hwndOwner);
                // The cancellation code maps to Cancel and any other nonzero code maps to Abort;
                // in both cases no results are read.
                if (retCode == errorCancelled)
                {
                    return DialogResult.Cancel;
                }
                if (retCode != 0)
                {
                    return DialogResult.Abort;
                }

                nativeFileDialog.GetResults(out IItemProperties items);
                items.GetCount(out uint count);
                List<string> paths = new List<string>();
                for (uint j = 0; j < count; j++)
                {
                    items.GetItemAt(j, out IShellItem item);
                    paths.Add(GetDisplayName(item));
                }
                SetFileNames(paths);
                // Path mirrors the first selection, so single-select callers can read Path alone.
                if (GetFileNames().Count > 0)
                {
                    Path = GetFileNames()[0];
                }
                return DialogResult.OK;
            }
            finally
            {
                // Runs on every exit, including the early Cancel and Abort returns and exceptions,
                // and releases the COM dialog object.
                Marshal.ReleaseComObject(nativeFileDialog);
            }
        }

        /// <summary>
        /// Returns null when the shell call fails or yields no string. Otherwise it copies the
        /// desktop-absolute parsing name and then frees the shell-allocated buffer with
        /// CoTaskMemFree, which must come after the copy.
        /// </summary>
        internal static string GetDisplayName(IShellItem obj)
        {
            string path = null;
            IntPtr pszString = IntPtr.Zero;
            if (obj.GetDisplayName(ShellNativeMethods.ShellDisplayNameKind.DesktopAbsoluteParsing, out pszString) == 0)
            {
                if (pszString != IntPtr.Zero)
                {
                    path = Marshal.PtrToStringAuto(pszString);

                    Marshal.FreeCoTaskMem(pszString);
                }
            }
            return path;
        }
    }
}
