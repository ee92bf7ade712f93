/*
 * Downloads a URL over HTTP into a file, resuming from a stored byte offset and reporting progress
 * to subscribed handlers. StartDownload wraps the request in a DownloadInfo, then
 * StartDownloadAsync stamps the creation time, makes a new cancellation source and awaits
 * DownloadFile. DownloadFile fetches the total length with a separate request when it is not yet
 * known, then requests the bytes from the offset onward. It copies the response to the file in
 * 2048-byte chunks, advancing startingPosition and updating the DownloadInfo after each chunk.
 * Each percentage goes through a Progress object to OnPercentCompleted, which invokes the
 * handlers; the offset and length stay on the instance between downloads.
 */
using System;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace FileDownloads
{
    public class FileDownloader
    {
        /// <summary>
        /// Replaced on each StartDownload; DownloadFile and OnPercentCompleted both read the
        /// current one.
        /// </summary>
        private DownloadModel.DownloadInfo downloadInfo;

        /// <summary>
        /// Count of bytes already written, which picks the file mode, the seek point and the Range
        /// header; StartDownload does not reset it, so a later call on the same instance resumes
        /// from here.
        /// </summary>
        private int startingPosition;

        private DownloadEvents.DownloadProgressHandler progressChanged;

        /// <summary>
        /// Total size taken from Content-Length; it is fetched only while it is zero or negative,
        /// so a known value carries over to later downloads on this instance.
        /// </summary>
        private long maxFileLength;

        private System.Threading.CancellationTokenSource cancelTokenSource;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddProgressChanged(DownloadEvents.DownloadProgressHandler handler)
        {
            // Lock-free add: combine with a snapshot and publish it only if the field still holds
            // that snapshot, otherwise retry with the value CompareExchange returned.
            DownloadEvents.DownloadProgressHandler current = this.progressChanged;
            DownloadEvents.DownloadProgressHandler previous;
            do
            {
                previous = current;
                DownloadEvents.DownloadProgressHandler combined = (DownloadEvents.DownloadProgressHandler)System.Delegate.Combine((System.Delegate)previous, (System.Delegate)handler);
                current = System.Threading.Interlocked.CompareExchange<DownloadEvents.DownloadProgressHandler>(ref this.progressChanged, combined, previous);
            }
            while ((object)current != (object)previous);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveProgressChanged(DownloadEvents.DownloadProgressHandler handler)
        {
            DownloadEvents.DownloadProgressHandler current = this.progressChanged;
            DownloadEvents.DownloadProgressHandler previous;
            do
            {
                previous = current;
                // Delegate.Remove yields null once the last handler is gone, which leaves the
                // field null so OnPercentCompleted invokes nothing.
                DownloadEvents.DownloadProgressHandler combined = (DownloadEvents.DownloadProgressHandler)System.Delegate.Remove((System.Delegate)previous, (System.Delegate)handler);
                current = System.Threading.Interlocked.CompareExchange<DownloadEvents.DownloadProgressHandler>(ref this.progressChanged, combined, previous);
            }
            while ((object)current != (object)previous);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartDownload(DownloadItems.DownloadRequest request)
        {
            this.downloadInfo = new DownloadModel.DownloadInfo(request);
            // Not awaited, so this returns once the async method reaches its first await that does
            // not finish synchronously.
            this.StartDownloadAsync(this.downloadInfo);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GetFileSizeFromURL()
        {
            // Only the Content-Length header of this extra response is used; the body is not read
            // before closing.
            HttpWebResponse response = (HttpWebResponse)((HttpWebRequest)WebRequest.Create(this.downloadInfo.GetInfo().DownloadLink)).GetResponse();
            this.maxFileLength = response.ContentLength;
            response.Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private async void StartDownloadAsync(DownloadModel.DownloadInfo loadInfo)
        {
            string url = loadInfo.GetInfo().DownloadLink;
            loadInfo.SetCreated(DateTime.Now);
            this.cancelTokenSource = new CancellationTokenSource();
            await this.DownloadFile(url, this.cancelTokenSource.Token, new Progress<int>(this.OnPercentCompleted));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private async Task DownloadFile(string url, CancellationToken ct, IProgress<int> progress)
        {
            string filePath = this.downloadInfo.GetInfo().FilePath;
            // At offset 0 the file is created or truncated; otherwise existing bytes are kept so
            // the seek continues writing at the offset.
            FileStream outputFileStream = new FileStream(filePath, this.startingPosition == 0 ? FileMode.Create : FileMode.OpenOrCreate);
            outputFileStream.Seek((long)this.startingPosition, SeekOrigin.Begin);
            HttpWebRequest request = null;
            HttpWebResponse response = null;
            Stream stream = null;
            const int length = 2048;
            byte[] buffer = new byte[length];

            try
            {
                if (this.maxFileLength <= 0)
                {
                    this.GetFileSizeFromURL();
                }

                this.downloadInfo.SetStarted(DateTime.Now);
                request = (HttpWebRequest)WebRequest.Create(url);
                if (this.startingPosition != 0)
                {
                    // Sends a Range request from the offset to the end, e.g. offset 4096 asks for
                    // byte 4096 onward.
                    request.AddRange(this.startingPosition);
                }

                WebResponse webResponse = await request.GetResponseAsync();
                response = (HttpWebResponse)webResponse;
                stream = response.GetResponseStream();

                while (true)
                {
                    // Checked once per chunk, before the next read, so the offset reached is kept
                    // for a later resume.
                    if (ct.IsCancellationRequested)
                    {
                        Console.WriteLine(string.Format("Cancelling at {0} bytes", (object)this.startingPosition));
                        response.Close();
                        outputFileStream.Close();
                        return;
                    }

                    int count = await stream.ReadAsync(buffer, 0, buffer.Length);
                    // A read returning 0 marks the end of the response stream.
                    if (count <= 0)
                    {
                        break;
                    }

                    this.startingPosition = this.startingPosition + count;
                    // Float division then truncation, e.g. 1,000,000 of 3,000,000 bytes gives
                    // 33.33 and then 33.
                    int percentCompleted = (int)((float)this.startingPosition / (float)this.maxFileLength * 100f);

                    await outputFileStream.WriteAsync(buffer, 0, count);
                    // Set before the first report so the check in OnPercentCompleted passes.
                    this.downloadInfo.SetCanContinue(true);
                    this.downloadInfo.FileSize = this.maxFileLength;
                    // Receives the percentage, not a byte count.
                    this.downloadInfo.SetBytesTransferred(percentCompleted);
                    // Elapsed time is measured from GetStartDateTime, set once by SetStarted
                    // before the request is sent.
                    double elapsedSecs = (DateTime.Now - this.downloadInfo.GetStartDateTime()).TotalSeconds;
                    if (elapsedSecs > 0)
                    {
                        // Total bytes since the start divided by elapsed seconds, passed with 2 to
                        // NumberFormatter.Round; e.g. 204,800 bytes after 2 seconds gives 102400
                        // before formatting.
                        this.downloadInfo.SetTransferRate(Formatting.NumberFormatter.Round(Convert.ToDecimal(this.startingPosition / elapsedSecs), 2) + "KB/sec");
                    }

                    // Progress posts to the context captured when it was created in
                    // StartDownloadAsync, so handlers may run on that context's thread rather than
                    // in this loop.
                    progress.Report(percentCompleted);
                }

                Console.WriteLine(string.Format("Done at {0} bytes", (object)this.maxFileLength));
                response.Close();
                outputFileStream.Close();
            }
            catch (AggregateException ex)
            {
                // Only cancellation inside an AggregateException is swallowed; any other inner
                // exception is rethrown.
                ex.Handle(e => e is OperationCanceledException);
            }
            catch (Exception ex) when (ex is WebException || ex is IOException)
            {
                // An awaited failure arrives unwrapped; a failed request or read stops the
                // download here, and the offset reached is kept for resuming.
                Console.WriteLine(string.Format("Failed at {0} bytes: {1}", (object)this.startingPosition, ex.Message));
                response?.Close();
            }
            finally
            {
                // Runs on every path, including the early return on cancellation; disposing a
                // stream that is already closed has no further effect.
                outputFileStream.Dispose();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnPercentCompleted(int percent)
        {
            // Handlers get a null sender and the shared DownloadInfo.
            if (this.downloadInfo.CanContinue() && !this.downloadInfo.IsDone() && this.progressChanged != null)
            {
                this.progressChanged(null, this.downloadInfo);
            }
        }
    }
}
