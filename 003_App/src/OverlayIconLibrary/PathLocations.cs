namespace OverlayIconLibrary
{
    internal static class PathLocations
    {
        public static string DataDirectory => AppPaths.DataDirectory;
    }
}
