using Interop.Scaling;

namespace ShellItemData
{
    /// <summary>
    /// Default sequential layout; fields marshal in declaration order.
    /// </summary>
    public struct ShellItemRecord
    {
        public uint Attributes;
        public IItemFolder Identifier;
        public ComNativeInterop.IShellCallback Label;
        public IFormatSource Details;
    }
}
