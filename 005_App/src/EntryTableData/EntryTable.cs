using System.Runtime.InteropServices;
using Rendering;

namespace EntryTableData
{
    /// <summary>
    /// Entries is declared with one inline element; the native table may hold more after it.
    /// </summary>
    internal struct EntryTable
    {
        public PackedMetrics Header;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1, ArraySubType = UnmanagedType.Struct)]
        public ColorBytes[] Entries;
    }
}
