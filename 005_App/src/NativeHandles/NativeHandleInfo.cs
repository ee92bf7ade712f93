/*
 * Holds a native handle and an integer slot. Anyone can read them, but only code in the same
 * assembly can set them.
 */
using System;

namespace NativeHandles
{
    public class NativeHandleInfo
    {
        private IntPtr _handle;

        private int _slot;

        public IntPtr GetHandle()
        {
            return _handle;
        }

        internal void SetHandle(IntPtr handle)
        {
            _handle = handle;
        }

        public int GetSlot()
        {
            return _slot;
        }

        internal void SetSlot(int slot)
        {
            _slot = slot;
        }
    }
}
