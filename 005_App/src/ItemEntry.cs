using System.Runtime.InteropServices;

/// <summary>
/// OLECMD: a command id and the state flags the target reports for it.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct ItemEntry
{
    public uint CommandId;
    public uint Flags;
}
