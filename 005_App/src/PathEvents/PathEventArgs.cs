/*
 * Event data carrying one path string, set by the internal constructor and read back through
 * Path().
 */
using System;

namespace PathEvents
{
    public class PathEventArgs : EventArgs
    {
        private string path;
        internal PathEventArgs(string path)
        {
            this.path = path;
        }

        public string Path()
        {
            return path;
        }
    }
}
