namespace Styling
{
    /// <summary>
    /// A plain pair of values with no layout attribute, so its field order is the default
    /// sequential layout.
    /// </summary>
    public struct StyleRange
    {
        public ItemExtraData Start;
        public RangeEndData End;
    }
}
