namespace WallpaperCore
{
    public static class DebugLog
    {
        public static void Notice(string message) => Logger.Info(message);
    }
}
