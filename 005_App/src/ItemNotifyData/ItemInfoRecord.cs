using System;

namespace ItemNotifyData
{
    /// <summary>
    /// Pointer-sized fields make the layout depend on process bitness.
    /// </summary>
    public struct ItemInfoRecord
    {
        public uint Flags;
        public IItemFolder Key;
        public ComNativeInterop.IShellCallback Value;
        public IntPtr Handle;
        public uint Size;
        public IntPtr Pointer;
        public ItemExtraData Info;
    }
}
