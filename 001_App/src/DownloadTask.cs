/// <summary>
/// A finished download: the request it was started with.
/// </summary>
public partial class DownloadTask
{
    private readonly DownloadRequest request;

    public DownloadTask(DownloadRequest request)
    {
        this.request = request;
    }

    public DownloadRequest GetRequest()
    {
        return request;
    }
}
