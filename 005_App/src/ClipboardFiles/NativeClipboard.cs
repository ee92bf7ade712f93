using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace ClipboardFiles;

internal static class NativeClipboard
{
    [DllImport("ole32.dll")]
    internal static extern void ReleaseStgMedium(ref STGMEDIUM medium);
}
