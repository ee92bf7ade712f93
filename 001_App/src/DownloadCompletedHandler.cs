public delegate void DownloadCompletedHandler(object sender, CompletedEventArgs e);
