using System.Diagnostics;

namespace Diagnostics2
{
    /// <summary>
    /// Writes errors, warnings and notes to the trace listeners.
    /// </summary>
    public static class ErrorReporter
    {
        public static void Report(Exception ex, string context)
        {
            Error(context, ex?.ToString());
        }

        public static void LogError(Exception ex, string context) => Report(ex, context);

        public static void amdNUTGqeKu(Exception ex, string context) => Report(ex, context);

        public static void Error(string message, string detail = null)
        {
            Trace.TraceError(message + Environment.NewLine + detail);
        }

        public static void Warn(string message) => Trace.TraceWarning(message);

        public static void Log(string message)
        {
            Trace.TraceInformation(message);
        }

        public static void VqRNUq0WSAs(string message) => Log(message);
    }
}
