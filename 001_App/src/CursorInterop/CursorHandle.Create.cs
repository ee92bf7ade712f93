using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace CursorInterop
{
    internal partial class CursorHandle
    {
        public CursorHandle(Bitmap bitmap) : base(new IntPtr(-1), true)
        {
            // ReleaseHandle destroys the icon handle made here.
            SetHandle(bitmap.GetHicon());
        }
    }
}
