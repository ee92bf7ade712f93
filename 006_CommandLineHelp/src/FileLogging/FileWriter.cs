using System;
using System.IO;
using LoggingApp;

namespace FileLogging
{
    /// <summary>
    /// Writes exceptions to the helper's log; a crash report goes to its own file.
    /// </summary>
    public class FileWriter
    {
        public static void WriteException(Exception exception, string message)
        {
            Logger.LogSafely(message + exception);
        }

        public static void WriteCrashReport(Exception exception, string message)
        {
            File.AppendAllText(Path.Combine(SettingsPersistence.SettingsStore.DataFolder(), "Colors.crash.log"), DateTime.Now.ToString("s") + " " + message + exception + Environment.NewLine);
        }
    }
}
