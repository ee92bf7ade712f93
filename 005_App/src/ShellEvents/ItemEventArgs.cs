using System;

namespace ShellEvents
{
    /// <summary>
    /// Event data for a shell item. The pidl is stored as given, not copied, so it is only valid
    /// while its owner keeps it alive.
    /// </summary>
    public class ItemEventArgs : EventArgs
    {
        private IntPtr itemPidl;
        private string itemPath;

        /// <summary>
        /// The PIDL (ID List) of the item.
        /// </summary>
        public IntPtr ItemPidl()
        {
            return itemPidl;
        }

        /// <summary>
        /// The path of the item.
        /// </summary>
        public string ItemPath()
        {
            return itemPath;
        }

        internal ItemEventArgs(IntPtr pidl, string path)
        {
            itemPidl = pidl;
            itemPath = path;
        }
    }
}
