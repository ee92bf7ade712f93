/*
 * Turns a System.Drawing bitmap into a WPF Cursor by wrapping it in a CursorHandle, a SafeHandle,
 * and passing that to CursorInteropHelper.Create. The handle is later released through
 * DestroyIcon. CreateCrosshairCursor draws a crosshair into a bitmap, converts it through
 * CreateCursor, and disposes its GDI+ objects once the cursor exists.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Input;
using System.Windows.Interop;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using Microsoft.Win32.SafeHandles;
using System.Runtime.Versioning;
using System.Security;
using System.Security.Permissions;

namespace CursorInterop
{
    internal partial class CursorHandle : SafeHandle
    {
        [DllImport("user32.dll")]
        public static extern bool DestroyIcon(IntPtr hIcon);

        /// <summary>
        /// Only -1 counts as invalid, so the runtime calls ReleaseHandle for any other value, zero
        /// included.
        /// </summary>
        public override bool IsInvalid
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return handle == new IntPtr(-1);
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Cursor CreateCursor(Bitmap bitmap)
        {
            return CursorInteropHelper.Create(new CursorHandle(bitmap));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool ReleaseHandle()
        {
            var released = DestroyIcon(handle);
            // Setting the field to -1 after DestroyIcon makes IsInvalid report the handle as gone.
            // The DestroyIcon result tells the runtime whether the release succeeded.
            handle = new IntPtr(-1);
            return released;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Cursor CreateCrosshairCursor()
        {
            Bitmap bitmap = new Bitmap(25,25);
            var graphics = Graphics.FromImage(bitmap);
            graphics.SmoothingMode = SmoothingMode.Default;
            graphics.InterpolationMode = InterpolationMode.High;
            Pen pen = new Pen(Brushes.Black, 2f);
            graphics.DrawLine(pen, new System.Drawing.Point(12, 0), new System.Drawing.Point(12, 8));
            graphics.DrawLine(pen, new System.Drawing.Point(12, 17), new System.Drawing.Point(12, 25));
            graphics.DrawLine(pen, new System.Drawing.Point(0, 12), new System.Drawing.Point(8, 12));
            graphics.DrawLine(pen, new System.Drawing.Point(16, 12), new System.Drawing.Point(24, 12));
            graphics.DrawLine(pen, new System.Drawing.Point(12, 12), new System.Drawing.Point(12, 13));
            graphics.Flush();
            graphics.Dispose();
            pen.Dispose();
            // The bitmap is disposed only after CreateCursor has built the cursor from it.
            Cursor cursor = CreateCursor(bitmap);
            bitmap.Dispose();
            return cursor;
        }
    }
}
