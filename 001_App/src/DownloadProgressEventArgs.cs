using System;

public partial class DownloadProgressEventArgs : EventArgs
{
    private readonly DownloadRequest request;

    private readonly int progressPercentage;

    private readonly long totalBytes;

    public DownloadProgressEventArgs(DownloadRequest request, int progressPercentage, long totalBytes)
    {
        this.request = request;
        this.progressPercentage = progressPercentage;
        this.totalBytes = totalBytes;
    }

    public DownloadRequest GetRequest()
    {
        return request;
    }

    public int GetProgressPercentage()
    {
        return progressPercentage;
    }

    public long GetTotalBytes()
    {
        return totalBytes;
    }
}
