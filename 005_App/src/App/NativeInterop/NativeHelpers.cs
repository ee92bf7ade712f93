using System;
using System.Linq;
using System.Runtime.InteropServices;
using ComShell;
using ComVariantInterop;
using Win32 = Interop.NativeMethods;

namespace App.NativeInterop
{
    /// <summary>
    /// Helpers over item id lists and the shell folders, browsers and views they belong to.
    /// </summary>
    internal static class NativeHelpers
    {
        private static Guid ShellFolderId = new Guid("000214E6-0000-0000-C000-000000000046");

        private const int GetShellBrowserMessage = 0x407;

        /// <summary>
        /// The names of a comma separated list, without blanks around them.
        /// </summary>
        internal static string[] SplitNames(string names)
        {
            return (names ?? string.Empty).Split(',').Select(n => n.Trim()).Where(n => n.Length != 0).ToArray();
        }

        /// <summary>
        /// The item id list that starts count items further on.
        /// </summary>
        internal static IntPtr SkipEntries(IntPtr pidl, int count)
        {
            for (int index = 0; index < count && Marshal.ReadInt16(pidl) != 0; index++)
                pidl = Win32.AddOffset(pidl, Marshal.ReadInt16(pidl));
            return pidl;
        }

        /// <summary>
        /// The folder that holds the last item of the list; last receives that item.
        /// </summary>
        internal static IItemFolder TakeLastEntry(ref IntPtr last, IntPtr pidl)
        {
            IntPtr folder;
            if (SHBindToParent(pidl, ref ShellFolderId, out folder, out last) != 0 || folder == IntPtr.Zero)
                return null;
            IItemFolder result = Marshal.GetObjectForIUnknown(folder) as IItemFolder;
            Marshal.Release(folder);
            return result;
        }

        /// <summary>
        /// The folder that the item id list names.
        /// </summary>
        internal static IItemFolder QueryCollectionInterface(IntPtr pidl)
        {
            IItemFolder desktop = GetComInstance();
            IntPtr folder;
            int result = desktop.BindToObject(pidl, IntPtr.Zero, ref ShellFolderId, out folder);
            Marshal.ReleaseComObject(desktop);
            if (result != 0 || folder == IntPtr.Zero)
                return null;
            IItemFolder folderObject = Marshal.GetObjectForIUnknown(folder) as IItemFolder;
            Marshal.Release(folder);
            return folderObject;
        }

        internal static IItemFolder GetComInstance()
        {
            return Win32.GetDesktopFolder();
        }

        /// <summary>
        /// The item id list that the folder parses from the text; zero when it cannot.
        /// </summary>
        internal static IntPtr InvokeWithText(IntPtr window, IItemFolder folder, string text)
        {
            uint eaten = 0;
            BindContext attributes = 0;
            IntPtr pidl;
            if (folder.CreateItem(window, IntPtr.Zero, text, ref eaten, out pidl, ref attributes) != 0)
                return IntPtr.Zero;
            return pidl;
        }

        /// <summary>
        /// The shell browser of an Explorer window, asked for with its private message.
        /// </summary>
        internal static IBrowserWindow TryGetComObject(IntPtr window)
        {
            IntPtr browser = Win32.SendMessage(window, GetShellBrowserMessage, IntPtr.Zero, IntPtr.Zero);
            if (browser == IntPtr.Zero)
                return null;
            return Marshal.GetObjectForIUnknown(browser) as IBrowserWindow;
        }

        /// <summary>
        /// Sends a folder view message about one item to the view of the window.
        /// </summary>
        internal static unsafe bool ApplyEntryAt(IntPtr window, IntPtr pidl, int message)
        {
            IntPtr* item = &pidl;
            return Win32.SHShellFolderView_Message(window, message, &item) != IntPtr.Zero;
        }

        /// <summary>
        /// The text of a string variant; the variant is cleared afterwards.
        /// </summary>
        internal static string ReadBstrAndFree(ref ComVariant value)
        {
            if (value.VarType != OleAutomation.VarEnum.VT_BSTR)
                return null;
            string text = Marshal.PtrToStringBSTR(value.PayloadLow);
            Win32.VariantClear(ref value);
            return text;
        }

        [DllImport("shell32.dll")]
        private static extern int SHBindToParent(IntPtr pidl, ref Guid riid, out IntPtr folder, out IntPtr last);
    }
}
