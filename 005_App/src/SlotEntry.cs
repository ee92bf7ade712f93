using System.Runtime.InteropServices;
using Alignment;

/// <summary>
/// Field order fixes the native layout, so keep it.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
struct SlotEntry
{
    internal ColumnAlignment Key;
    internal int Slot;
    internal ItemExtent Owner;
}
