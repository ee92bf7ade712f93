/*
 * Carries one drag-and-drop event's data: a ComDataObject payload, pointer coordinates, key state,
 * the allowed effects and a window handle. Everything except the effect and the handle is readonly
 * and set once at construction. Handlers can read the starting effect and overwrite it through
 * Effect. The constructors are internal, so code outside this assembly can read these arguments
 * but not create them. The seven-argument constructor chains to the six-argument one and then
 * replaces the handle, which otherwise stays IntPtr.Zero.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DragDropWrapper;

namespace DragDropEvents
{
    public class DragDropArgs : EventArgs
    {
        private readonly DragDropEffects allowedEffect;

        private readonly ComDataObject data;

        /// <summary>
        /// This is the only drag field with a public setter, so Effect is how a handler reports
        /// back the operation it picks, starting from the value passed in.
        /// </summary>
        private DragDropEffects effect;

        private readonly int x;

        private readonly int y;

        private readonly int keyState;

        /// <summary>
        /// Not readonly, so the handle can be assigned after construction.
        /// </summary>
        private IntPtr handle;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DragDropEffects GetAllowedEffect()
        {
            return allowedEffect;
        }

        public ComDataObject Data
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return data;
            }
        }

        public DragDropEffects Effect
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return effect;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                effect = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetX()
        {
            return x;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetY()
        {
            return y;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetKeyState()
        {
            return keyState;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IntPtr GetHandle()
        {
            return handle;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal DragDropArgs(ComDataObject data, int x, int y, int keyState, DragDropEffects allowedEffect, DragDropEffects effect)
        {
            this.data = data;
            this.x = x;
            this.y = y;
            this.keyState = keyState;
            this.allowedEffect = allowedEffect;
            this.effect = effect;
            // Zero means no window handle was supplied to this constructor.
            handle = IntPtr.Zero;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal DragDropArgs(ComDataObject data, int x, int y, int keyState, DragDropEffects allowedEffect, DragDropEffects effect, IntPtr handle)
            : this(data, x, y, keyState, allowedEffect, effect)
        {
            // Runs after the chained constructor has set IntPtr.Zero, so the supplied handle
            // replaces it.
            this.handle = handle;
        }
    }
}
