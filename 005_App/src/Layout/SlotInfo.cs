/*
 * Records one slot of a native item list: the owning list, the slot's index and its size, all
 * fixed at construction, and an offset that stays zero until SetOffset assigns it. Only code in
 * the same assembly can create one. The constructor stores its arguments without checking them, so
 * a null owner or a negative size is kept as given.
 */
namespace Layout
{
    public class SlotInfo
    {
        private NativeItems.NativeItemList owner;
        /// <summary>
        /// Index and size have no setters, so they never change after construction. The offset is
        /// the only mutable value.
        /// </summary>
        private int index;
        private int offset;
        private int size;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public NativeItems.NativeItemList GetOwner() { return owner; }
        public int Index {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return index; }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public int GetOffset() { return offset; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public void SetOffset(int value) { offset = value; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public int GetSize() { return size; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal SlotInfo(NativeItems.NativeItemList owner, int index, int size)
        {
            this.owner = owner;
            this.index = index;
            this.size = size;
        }
    }
}
