namespace App.Native.Descriptors
{
    /// <summary>
    /// The fields carry no StructLayout attribute. Their order still matters if this struct is
    /// marshalled, since two of them are strings.
    /// </summary>
    public struct ItemDescriptor2
    {
        public int Flags;
        public int Index;
        public nint Handle;
        public int Kind;
        public string Title;
        public string Path;
        public int Column;
        public int Row;
        public nint Owner;
    }
}
