namespace ColorNames
{
    /// <summary>
    /// The nearest named colour of a WPF colour.
    /// </summary>
    public static class ColorNameResolver
    {
        private static readonly NearestColorFinder finder = new NearestColorFinder();

        public static string GetName(System.Windows.Media.Color color) => finder.GetColorName(ColorStringHelpers.ColorConverter2.ToDrawingColor(color));
    }
}
