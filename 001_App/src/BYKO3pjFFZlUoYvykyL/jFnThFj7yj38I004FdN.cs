using System;
using System.Runtime.InteropServices;

namespace BYKO3pjFFZlUoYvykyL
{
    internal static class jFnThFj7yj38I004FdN
    {
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern int wbXaFmsJiU(IntPtr hWnd, uint msg, uint wParam, IntPtr lParam);
    }
}
