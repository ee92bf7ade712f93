using System.Runtime.InteropServices;

namespace Interop.SizeRecords
{
    /// <summary>
    /// SIZE: a width and a height in pixels.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct SizeRecord
    {
        internal int Width;
        internal int Height;
    }
}
