using System.Diagnostics;
using System.Windows;
using App.Text;
using Dialogs2;
using Localization2;
using MessageEnums;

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

        public static void LogMessage(string message) => Log(message);

        /// <summary>
        /// Logs the exception and shows its message in an error box, with the context as details.
        /// </summary>
        public static void ShowErrMessage(Exception ex, string context)
        {
            Report(ex, context);
            MessageBoxHelper.Show(ex.Message, StringExtensions.ResolveText(UiStrings.messErrorTitle), MessageBoxButton.OK, MessageIcon.Error, context);
        }
    }
}
