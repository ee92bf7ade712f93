using System;
using System.Runtime.InteropServices;

namespace NativeMemoryHelpers
{
    /// <summary>
    /// Item id lists in task memory: joining a root prefix with single items, and freeing them.
    /// </summary>
    internal static class NativeMemory
    {
        /// <summary>
        /// Copies the root bytes (without their terminator) and each item (up to its own
        /// terminator) one after another, ends the list with two zero bytes and frees the items.
        /// </summary>
        internal static IntPtr ConcatenateBuffers(byte[] root, IntPtr[] items)
        {
            int rootSize = root == null ? 0 : GetListSize(root);
            int size = rootSize + 2;
            if (items != null)
            {
                foreach (IntPtr item in items)
                {
                    size += Marshal.ReadInt16(item);
                }
            }
            IntPtr result = Marshal.AllocCoTaskMem(size);
            if (rootSize > 0)
            {
                Marshal.Copy(root, 0, result, rootSize);
            }
            int offset = rootSize;
            if (items != null)
            {
                foreach (IntPtr item in items)
                {
                    int itemSize = Marshal.ReadInt16(item);
                    byte[] bytes = new byte[itemSize];
                    Marshal.Copy(item, bytes, 0, itemSize);
                    Marshal.Copy(bytes, 0, result + offset, itemSize);
                    offset += itemSize;
                    FreeBuffer(item);
                }
            }
            Marshal.WriteInt16(result, offset, 0);
            return result;
        }

        /// <summary>
        /// A new list made of the first list followed by the second.
        /// </summary>
        internal static IntPtr ConcatCountedStrings(IntPtr first, IntPtr second)
        {
            return ILCombine(first, second);
        }

        /// <summary>
        /// A copy of the list in new task memory.
        /// </summary>
        internal static IntPtr CopyCountedString(IntPtr list)
        {
            return ILClone(list);
        }

        [DllImport("shell32.dll")]
        private static extern IntPtr ILCombine(IntPtr first, IntPtr second);

        [DllImport("shell32.dll")]
        private static extern IntPtr ILClone(IntPtr list);

        internal static void FreeBuffer(IntPtr buffer)
        {
            Marshal.FreeCoTaskMem(buffer);
        }

        private static int GetListSize(byte[] list)
        {
            int offset = 0;
            while (offset + 1 < list.Length)
            {
                int itemSize = BitConverter.ToUInt16(list, offset);
                if (itemSize == 0)
                {
                    break;
                }
                offset += itemSize;
            }
            return offset;
        }
    }
}
