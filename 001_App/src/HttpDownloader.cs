using System;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// The main program's name for Common's FileTransferClient download.
/// </summary>
public static class HttpDownloader
{
    public static Task DownloadFileAsync(string downloadUrl, string saveFilePath, int bufferSize, IProgress<float> progress, CancellationToken cancellationToken, double timeout) => FileTransferClient.DownloadFileAsync(downloadUrl, saveFilePath, bufferSize, progress, cancellationToken, timeout);
}
