using System;
using System.IO;
using System.Threading;

namespace CyneBex.Common
{
    /// <summary>
    /// Watches a folder and runs the handler once the changes have stopped for the given number
    /// of seconds, so a burst of changes gives one call.
    /// </summary>
    public class ChangeDebouncer
    {
        private readonly FileSystemEventHandler handler;
        private readonly int seconds;
        private FileSystemWatcher watcher;
        private Timer timer;
        private FileSystemEventArgs lastChange;

        public ChangeDebouncer(FileSystemEventHandler handler, int seconds)
        {
            this.handler = handler;
            this.seconds = seconds;
        }

        public ChangeDebouncer Subscribe(string path, string filter)
        {
            if (!Directory.Exists(path))
            {
                return this;
            }
            timer = new Timer(state => handler(watcher, lastChange));
            watcher = new FileSystemWatcher(path, filter);
            watcher.IncludeSubdirectories = true;
            watcher.Changed += OnChanged;
            watcher.Created += OnChanged;
            watcher.Deleted += OnChanged;
            watcher.Renamed += OnChanged;
            watcher.EnableRaisingEvents = true;
            return this;
        }

        private void OnChanged(object sender, FileSystemEventArgs e)
        {
            lastChange = e;
            timer.Change(TimeSpan.FromSeconds(seconds), Timeout.InfiniteTimeSpan);
        }
    }
}
