using System;
using Logging;

namespace ShellHandlers2
{
    /// <summary>
    /// The base of the shell handlers that name themselves and write what they are asked to the
    /// extension's log.
    /// </summary>
    public abstract class IDisplayBase
    {
        protected virtual string GetDisplayName()
        {
            return GetType().Name;
        }

        protected void LogInfo(string message)
        {
            Logger.Write(GetDisplayName() + ": " + message);
        }

        protected void LogError(string message, Exception exception)
        {
            Logger.Error(message, exception);
        }
    }
}
