namespace HostedControls
{
    /// <summary>
    /// The STGM access mode of the view state stream a view asks its browser for.
    /// </summary>
    public enum StreamKind : uint
    {
        Read = 0,
        Write = 1,
    }
}
