using System;
using Logging;

namespace CyneBex.Common
{
    /// <summary>
    /// The error log of the shell extension; every spelling writes through Logging.Logger.
    /// </summary>
    public static class ErrorLogger
    {
        public static void Log(Exception exception, string context)
        {
            Logger.Error(context ?? exception?.Message, exception);
        }

        public static void Error(string message) => Logger.Error(message);

        public static void LogError(Exception exception, string context) => Log(exception, context);

        public static void SaveError(Exception exception, string context) => Log(exception, context);

        public static void SaveException(Exception exception, string context) => Log(exception, context);

        public static void LogInfo(string message) => Logger.Write(message);
    }
}
