using System;
using System.Runtime.InteropServices;
using System.Text;

namespace ClipboardFiles;

internal static class NativeShell
{
    [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
    internal static extern uint DragQueryFile(IntPtr hDrop, uint index, StringBuilder file, uint length);
}
