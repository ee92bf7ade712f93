/*
 * Gathers a title, an icon, an owner window and a list of items, and passes them to the native
 * PropertySheet call. Items are first turned into non-zero pointer values. The title is copied to
 * unmanaged memory for the call and freed after it. An empty list or any exception yields -1.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Runtime.InteropServices;

namespace ShellNotifications
{
    public class ShellIconData
    {
        internal string title;
        internal Icon icon;
        internal object[] items;
        internal IntPtr ownerHandle;

        public string Title { get { return title; } set { title = value; } }
        public Icon Icon { get { return icon; } set { icon = value; } }
        public object[] Items { get { return items; } set { items = value; } }
        public IntPtr OwnerHandle { get { return ownerHandle; } set { ownerHandle = value; } }
        internal IntPtr[] ToIntPtrArray()
        {
            ArrayList arrList = new ArrayList();
            // Each item is an IntPtr or anything Convert.ToInt64 accepts, so the int 42 becomes
            // pointer 42; items that fail conversion or give zero are dropped, and a null items
            // array makes the loop throw.
            foreach (object obj in items)
            {
                IntPtr ptr = IntPtr.Zero;
                try
                {
                    ptr = obj is IntPtr ? (IntPtr)obj : new IntPtr(Convert.ToInt64(obj));
                }
                catch { ptr = IntPtr.Zero; }

                if (ptr != IntPtr.Zero)
                {
                    arrList.Add(ptr);
                }
            }
            return (IntPtr[])arrList.ToArray(typeof(IntPtr));
        }

        public IntPtr ShowIcon()
        {
            try
            {
                IntPtr[] ptrs = ToIntPtrArray();
                if (ptrs.Length == 0)
                {
                    return (IntPtr)(-1);
                }
                unsafe
                {
                    // fixed pins the array so the pointer stored in Parent stays valid while
                    // PropertySheet runs.
                    fixed (IntPtr* hierarchyPtr = &ptrs[0])
                    {
                        App.Native.Buffers.NativeBufferHeader parameter;
                        parameter = new App.Native.Buffers.NativeBufferHeader();
                        // The structure's own size goes in Attributes; Reserved gains flag 1 when
                        // a title is set and flag 2 when an icon is set.
                        parameter.Attributes = (uint)Marshal.SizeOf(parameter);
                        parameter.Length = (uint)ptrs.Length;
                        parameter.Parent = (IntPtr)hierarchyPtr;
                        if (title != null && title.Length > 0)
                        {
                            parameter.Reserved |= 1;
                            parameter.Owner = Marshal.StringToCoTaskMemAuto(title);
                        }
                        if (icon != null)
                        {
                            parameter.Reserved |= 2;
                            parameter.Context = icon.Handle;
                        }
                        parameter.Handle = ownerHandle;
                        IntPtr ptr = Interop.NativeMethods.PropertySheet(ref parameter);
                        // The title copy is freed whatever value the call returns.
                        if (parameter.Owner != IntPtr.Zero)
                        {
                            Marshal.FreeCoTaskMem(parameter.Owner);
                        }
                        return ptr;
                    }
                }
            }
            catch { }
            // Exceptions are swallowed and reported as -1, the same value an empty list gives.
            return (IntPtr)(-1);
        }
    }
}
