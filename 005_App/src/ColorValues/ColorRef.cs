using System.Runtime.InteropServices;

namespace ColorValues
{
    /// <summary>
    /// COLORREF: red, green and blue in the low three bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct ColorRef
    {
        public uint Value;
    }
}
