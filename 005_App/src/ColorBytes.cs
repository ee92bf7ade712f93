using System.Runtime.InteropServices;

/// <summary>
/// Four bytes in the order red, green, blue, reserved.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
struct ColorBytes
{
    public byte Red;
    public byte Green;
    public byte Blue;
    public byte Reserved;
}
