namespace WallpaperCore
{
    /// <summary>
    /// The play_target of a command; the main program sends the same numbers as its WallpaperStatus.
    /// </summary>
    public enum CommandKind
    {
        None = 0,
        PlayOnlyOneVideo = 1,
        StopVideoPlayback = 2,
        Exit = 3,
        ColorMute = 4
    }
}
