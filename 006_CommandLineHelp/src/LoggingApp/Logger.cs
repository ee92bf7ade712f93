using System;
using System.IO;

namespace LoggingApp
{
    /// <summary>
    /// Appends the helper's lines to its log file in the main program's data folder.
    /// </summary>
    public class Logger
    {
        private static readonly string logFile = Path.Combine(SettingsPersistence.SettingsStore.DataFolder(), "Colors.log");
        private static readonly object sync = new object();

        public static void AppendToLogFile(string message)
        {
            lock (sync)
            {
                File.AppendAllText(logFile, DateTime.Now.ToString("s") + " " + message + Environment.NewLine);
            }
        }

        /// <summary>
        /// Like AppendToLogFile, but a failing write is swallowed so logging never stops a job.
        /// </summary>
        public static void LogSafely(string message)
        {
            try
            {
                AppendToLogFile(message);
            }
            catch (Exception)
            {
            }
        }
    }
}
