using System;
using System.Diagnostics;

namespace WallpaperCore
{
    public static class Logger
    {
        public static void Info(string message)
        {
            Trace.WriteLine(message, "Info");
        }

        public static void Error(Exception ex, string message)
        {
            Trace.WriteLine(message + Environment.NewLine + ex, "Error");
        }
    }
}
