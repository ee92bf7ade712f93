/// <summary>
/// The spellings the update window uses for the downloader and its events.
/// </summary>
public partial class Downloader
{
    public void OnProgeress(DownloadProgressHandler handler) => SetProgressHandler(handler);

    public void OnCompleted(DownloadCompletedHandler handler) => SetCompletedHandler(handler);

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
