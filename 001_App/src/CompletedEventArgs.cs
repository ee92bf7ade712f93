using System;

public partial class CompletedEventArgs : EventArgs
{
    private readonly DownloadTask info;

    public CompletedEventArgs(DownloadTask info, Exception error)
    {
        this.info = info;
        Error = error;
    }

    /// <summary>
    /// Null when the file was saved.
    /// </summary>
    public Exception Error { get; }

    public DownloadTask GetInfo()
    {
        return info;
    }
}
