using System.Runtime.InteropServices;

/// <summary>
/// Three 32-bit fields in sequence, which makes twelve bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
struct CounterSet
{
    public uint Low;
    public uint High;
    public uint Reserved;
}
