using System;
using System.Runtime.InteropServices;

namespace VistaFolderDialogs
{
    public partial class VistaFolderBrowserDialog
    {
        [ComImport, Guid("DC1C5A9C-E88A-4dde-A5A1-60F82A20AEF7")]
        private class FolderPickerDialog
        {
        }

        [Flags]
        private enum FolderDialogOptions : uint
        {
            PICKFOLDERS = 0x00000020,
            FORCEFILESYSTEM = 0x00000040
        }

        private enum ShellDisplayNameFormat : uint
        {
            FILESYSPATH = 0x80058000
        }
    }
}
