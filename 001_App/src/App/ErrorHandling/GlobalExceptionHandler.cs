using System.Windows.Threading;
using Diagnostics2;

namespace App.ErrorHandling
{
    /// <summary>
    /// Writes unhandled and unobserved task exceptions to the error log.
    /// </summary>
    public static class GlobalExceptionHandler
    {
        public static void RegisterHandlers()
        {
            TaskScheduler.UnobservedTaskException += OnUnobservedTaskException;
            AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;
        }

        private static void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject may be a non-Exception object; those are ignored.
            if (e.ExceptionObject is Exception exception)
            {
                ErrorReporter.Report(exception, null);
            }
        }

        private static void OnUnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
        {
            // Marking the exception observed keeps it from ending the process.
            e.SetObserved();
            ErrorReporter.Report(e.Exception, null);
        }

        public static void OnDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            ErrorReporter.Report(e.Exception, null);
        }
    }
}
