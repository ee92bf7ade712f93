namespace WallpaperCore
{
    /// <summary>
    /// The play_target of a command; the main program sends the same numbers as its WallpaperStatus.
    /// </summary>
    public enum CommandKind
    {
        PlayOnlyOneVideo = 1,
        StopVideoPlayback = 2,
        ColorMute = 3,
        Exit = 4
    }
}
