using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

/// <summary>
/// Downloads files in the background, one WebClient per address, and reports progress and
/// completion to the handlers that are set.
/// </summary>
public partial class Downloader
{
    private DownloadProgressHandler progressHandler;

    private DownloadCompletedHandler completedHandler;

    private readonly Dictionary<string, WebClient> clients = new Dictionary<string, WebClient>();

    public void SetProgressHandler(DownloadProgressHandler handler)
    {
        progressHandler = handler;
    }

    public void SetCompletedHandler(DownloadCompletedHandler handler)
    {
        completedHandler = handler;
    }

    public void Start(DownloadRequest request)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(request.GetSavePath()));
        WebClient client = new WebClient();
        lock (clients)
        {
            clients[request.GetUrl()] = client;
        }
        client.DownloadProgressChanged += (sender, e) =>
            progressHandler?.Invoke(this, new DownloadProgressEventArgs(request, e.ProgressPercentage, e.TotalBytesToReceive));
        client.DownloadFileCompleted += (sender, e) =>
        {
            lock (clients)
            {
                clients.Remove(request.GetUrl());
            }
            client.Dispose();
            // A cancelled download is not reported; the caller has already reset its item.
            if (!e.Cancelled)
            {
                completedHandler?.Invoke(this, new CompletedEventArgs(new DownloadTask(request), e.Error));
            }
        };
        client.DownloadFileAsync(new Uri(request.GetUrl()), request.GetSavePath());
    }

    public void Cancel(DownloadRequest request)
    {
        WebClient client;
        lock (clients)
        {
            clients.TryGetValue(request.GetUrl(), out client);
        }
        client?.CancelAsync();
    }
}
