using System;
using Shell.DropTargets;

namespace BufferLayouts
{
    /// <summary>
    /// Buffers is a managed array and does not marshal inline with the other fields.
    /// </summary>
    public struct BufferDescriptor
    {
        public IntPtr Handle;
        public IDropHandler Owner;
        public IntPtr Reserved;
        public IItemFolder Folder;
        public uint Length;
        public IntPtr Data;
        public IntPtr Capacity;
        public uint Count;
        public IntPtr[] Buffers;
    }
}
