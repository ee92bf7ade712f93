using System;
using System.Runtime.InteropServices;

namespace WindowAutomation
{
    internal static class WindowWatcher
    {
        private const uint RootAncestor = 2;

        /// <summary>
        /// The top-level window that the window belongs to.
        /// </summary>
        internal static IntPtr GetTopLevelAncestor(IntPtr window)
        {
            IntPtr root = GetAncestor(window, RootAncestor);
            return root == IntPtr.Zero ? window : root;
        }

        [DllImport("user32.dll")]
        private static extern IntPtr GetAncestor(IntPtr window, uint flags);
    }
}
