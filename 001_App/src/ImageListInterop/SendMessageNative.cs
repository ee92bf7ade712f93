using System;
using System.Runtime.InteropServices;

namespace ImageListInterop
{
    internal static class SendMessageNative
    {
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern int SendMessage(IntPtr hWnd, uint msg, uint wParam, IntPtr lParam);
    }
}
