namespace WallpaperApp
{
    /// <summary>
    /// Sent as the command's play_target; the player reads the same numbers as its CommandKind.
    /// </summary>
    public enum WallpaperStatus
    {
        Playing = 1,
        Stopped = 2,
        MuteChanged = 3
    }
}
