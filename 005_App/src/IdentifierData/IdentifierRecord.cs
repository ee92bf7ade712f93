namespace IdentifierData
{
    /// <summary>
    /// Guid occupies the first 16 bytes, then the 32-bit Flags.
    /// </summary>
    public struct IdentifierRecord
    {
        public System.Guid Guid;
        public uint Flags;
    }
}
