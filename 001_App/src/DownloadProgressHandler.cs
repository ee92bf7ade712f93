public delegate void DownloadProgressHandler(object sender, DownloadProgressEventArgs e);
