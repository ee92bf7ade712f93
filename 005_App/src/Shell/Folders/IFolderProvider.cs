using System;
using System.Runtime.InteropServices;
using App.Interop.Windows;

namespace Shell.Folders
{
    /// <summary>
    /// IFileDialogEvents: what a file dialog tells its advisor.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("973510DB-7D7F-452B-8975-74A85828D354")]
    public interface IFolderProvider
    {
        [PreserveSig]
        ComResult OnFileOk(IGraphicsContext dialog);

        [PreserveSig]
        ComResult OnFolderChanging(IGraphicsContext dialog, IFolderBrowser folder);

        void OnFolderChange(IGraphicsContext dialog);

        void OnSelectionChange(IGraphicsContext dialog);

        void OnShareViolation(IGraphicsContext dialog, IFolderBrowser item, out int response);

        void OnTypeChange(IGraphicsContext dialog);

        void OnOverwrite(IGraphicsContext dialog, IFolderBrowser item, out int response);
    }
}
