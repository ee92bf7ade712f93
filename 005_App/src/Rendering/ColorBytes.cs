namespace Rendering
{
    /// <summary>
    /// The fields are laid out in declaration order, red first, one byte each for four bytes in
    /// total.
    /// </summary>
    internal struct ColorBytes
    {
        public byte Red;
        public byte Green;
        public byte Blue;
        public byte Alpha;
    }
}
