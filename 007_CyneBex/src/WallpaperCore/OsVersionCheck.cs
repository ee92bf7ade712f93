using CyneBex.Compatibility;

namespace WallpaperCore
{
    public static class OsVersionCheck
    {
        /// <summary>
        /// Windows 7, where a transparent window cannot be a child of the worker window.
        /// </summary>
        public static bool IsLegacyWindows() => OsVersion.IsWin7();
    }
}
