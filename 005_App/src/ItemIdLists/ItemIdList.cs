/*
 * Holds a pointer to a shell item ID list in COM task memory, with byte-level helpers that
 * measure, clone and join such lists. A list is a run of items, each starting with a little-endian
 * 16-bit size that counts those two bytes, and it ends with a two-byte zero. GetListSize walks
 * these sizes. CloneList and Concatenate use that size to allocate new blocks with room for the
 * terminator. Free releases the held block, and Append swaps it for a newly allocated one.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ItemIdLists
{
    public class ItemIdList
    {
        private IntPtr listHandle = IntPtr.Zero;

        /// <summary>
        /// With copy false the object adopts the caller's pointer, so a later Free or Append
        /// releases that same block; with copy true it holds its own clone.
        /// </summary>
        public ItemIdList(IntPtr source, bool copy)
        {
            if (copy == true)
            {
                listHandle = CloneList(source);
            }
            else
            {
                listHandle = source;
            }
        }

        public ItemIdList(ItemIdList source, bool copy)
        {
            if (copy == true)
            {
                listHandle = CloneList(source.Handle());
            }
            else
            {
                listHandle = source.Handle();
            }
        }

        public IntPtr Handle()
        {
            return listHandle;
        }

        /// <summary>
        /// The held list becomes the concatenation of pidl's items followed by the previously held
        /// items.
        /// </summary>
        public void Append(IntPtr pidl)
        {
            IntPtr combined = Concatenate(pidl, listHandle);
            // The old block is released only after Concatenate has copied its bytes into the new
            // one.
            Marshal.FreeCoTaskMem(listHandle);
            listHandle = combined;
        }

        public void Free()
        {
            if (listHandle != IntPtr.Zero)
            {
                Marshal.FreeCoTaskMem(listHandle);
                // Zeroing the handle makes a second Free call do nothing.
                listHandle = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Reads the first item's 16-bit size field, low byte first; a zero pointer yields 0.
        /// </summary>
        private static int GetItemSize(IntPtr pidl)
        {
            if (false == pidl.Equals(IntPtr.Zero))
            {
                byte[] sizeBytes = new byte[2];
                Marshal.Copy(pidl, sizeBytes, 0, 2);
                return sizeBytes[1] * 256 + sizeBytes[0];
            }

            return 0;
        }

        /// <summary>
        /// Sums item sizes up to the zero size field, so the terminator is not counted. Example:
        /// items of 10 and 6 bytes give 10, then the read at offset 10 gives 6, so 16; the read at
        /// 16 gives 0 and 16 is returned.
        /// </summary>
        private static int GetListSize(IntPtr pidl)
        {
            if (false == pidl.Equals(IntPtr.Zero))
            {
                int size = GetItemSize(pidl);
                int itemSize = Marshal.ReadByte(pidl, size) + Marshal.ReadByte(pidl, size + 1) * 256;

                while (itemSize > 0)
                {
                    size += itemSize;
                    itemSize = Marshal.ReadByte(pidl, size) + Marshal.ReadByte(pidl, size + 1) * 256;
                }

                return size;
            }
            return 0;
        }

        public static IntPtr CloneList(IntPtr pidl)
        {
            // For the 16-byte example the buffer and allocation are 18 bytes, and the last two
            // stay zero from array initialization, forming the terminator. The caller owns the
            // returned block.
            int size = GetListSize(pidl);

            // need the extra byte for NULL Termination
            byte[] buffer = new byte[size + 2];

            // Copy IDL to byte array
            Marshal.Copy(pidl, buffer, 0, size);

            // Make some Unmanaged memory
            IntPtr clone = Marshal.AllocCoTaskMem(size + 2);

            // Stuff the IDL on the new unmanaged memory pointer
            Marshal.Copy(buffer, 0, clone, size + 2);

            return clone;
        }

        /// <summary>
        /// Each source's terminator is left out because GetListSize excludes it. The single
        /// trailing terminator comes from the zeroed tail of the buffer. The caller owns the
        /// returned block.
        /// </summary>
        public static IntPtr Concatenate(IntPtr first, IntPtr second)
        {
            int firstSize = GetListSize(first);
            int secondSize = GetListSize(second);

            // Make some Unmanaged memory
            IntPtr combined = Marshal.AllocCoTaskMem(firstSize + secondSize + 2);

            // need the extra byte for NULL Termination
            byte[] buffer = new byte[firstSize + secondSize + 2];

            // Copy IDLs to byte array
            Marshal.Copy(first, buffer, 0, firstSize);
            Marshal.Copy(second, buffer, firstSize, secondSize);
            Marshal.Copy(buffer, 0, combined, buffer.Length);
            return combined;
        }
    }
}
