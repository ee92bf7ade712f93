/*
 * Carries event data for a node: the parent list, an array of child extensions, a mode state, the
 * node's depth and its index, all fixed by the internal constructor. It also holds a position that
 * stays zero until SetPosition runs. After construction only the position can change for outside
 * callers, while code in the same assembly can also write the position and index fields directly.
 */
namespace Nodes2
{
    public class NodeEventArgs : System.EventArgs
    {
        private NativeItems.NativeItemList parent;
        /// <summary>
        /// The constructor stores the caller's array reference and Children returns that same
        /// reference. Changing its elements therefore changes what every later reader sees, and a
        /// null array stays null.
        /// </summary>
        private ShellIntegration.ShellExtension2[] children;
        private Interop.ModeFlags.ModeFlag state;
        private int depth;
        internal int Position;
        internal int IndexValue;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public NativeItems.NativeItemList GetParent() { return parent; }
        public ShellIntegration.ShellExtension2[] Children {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return children; }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public Interop.ModeFlags.ModeFlag GetState() { return state; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public int GetDepth() { return depth; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public int GetPosition() { return Position; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public void SetPosition(int value) { Position = value; }
        public int Index {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return IndexValue; }
        }
        /// <summary>
        /// Arguments arrive with the index before the depth. Position is not a parameter, so it
        /// keeps its default of zero.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal NodeEventArgs(NativeItems.NativeItemList parent, ShellIntegration.ShellExtension2[] children, Interop.ModeFlags.ModeFlag state, int index, int depth)
        {
            this.parent = parent;
            this.children = children;
            this.state = state;
            IndexValue = index;
            this.depth = depth;
        }
    }
}
