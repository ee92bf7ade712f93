namespace App.Native.Buffers
{
    /// <summary>
    /// Field order and widths set the native layout. The nint fields change size between 32-bit and
    /// 64-bit processes, so offsets differ by bitness.
    /// </summary>
    internal struct NativeBufferHeader
    {
        internal uint Attributes;
        internal uint Reserved;

        internal nint Handle;
        internal nint Pointer;
        internal nint Context;
        internal nint Owner;
        /// <summary>
        /// Length is a 32-bit field set between pointer-sized ones, so padding may follow it on
        /// 64-bit builds.
        /// </summary>
        internal uint Length;
        internal nint Cookie;
        internal nint Parent;
        internal nint Buffer;
        internal nint Source;
        internal nint Target;
        internal nint Result;
    }
}
