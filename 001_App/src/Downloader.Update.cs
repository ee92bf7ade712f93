/// <summary>
/// The spellings the update window uses for the downloader and its events.
/// </summary>
public partial class Downloader
{
    public void OnProgeress(DownloadProgressHandler handler) => SetProgressHandler(handler);

    /// <summary>
    /// The update window installs what it is handed, so only a package that arrived is handed on.
    /// </summary>
    public void OnCompleted(DownloadCompletedHandler handler) => SetCompletedHandler((sender, e) => { if (e.Error == null) handler(sender, e); });

    public void DoAsyncDownLoadFiles(DownloadRequest request) => Start(request);
}

public partial class CompletedEventArgs
{
    public DownloadTask GetDownloadInfo() => GetInfo();
}

public partial class DownloadTask
{
    public DownloadRequest GetWFilePathName() => GetRequest();
}

/// <summary>
/// Progress of a download in percent.
/// </summary>
public interface DownLoadInfo
{
    int GetProgress();
}

public partial class DownloadProgressEventArgs : DownLoadInfo
{
    public int GetProgress() => GetProgressPercentage();
}
