namespace NA5B69pu0XaHgH4Uh6H
{
    internal static class PathLocations
    {
        public static string DataDirectory => AppPaths.DataDirectory;
    }
}
