/*
 * Writes messages to the Windows event log under the "Colors" source, registering that source
 * first in a log named after the executing assembly. If the check or registration throws, every
 * method returns without writing. Error, Delete and Move map to error, warning and information
 * entries.
 */
using LoggingAbstractions;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace EventLogging;

internal class VisualStudioLogger : IFileOperations
{
    /// <summary>
    /// Set only after the source check and registration succeed; every write method reads it first.
    /// </summary>
    private readonly bool _canWrite;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public VisualStudioLogger()
    {
        try
        {
            if (!EventLog.SourceExists(source: "Colors"))
            {
                EventLog.CreateEventSource(
                    source: "Colors",
                    logName: Assembly.GetExecutingAssembly().GetName().Name
                );
            }

            this._canWrite = true;
        }
        catch (System.Exception)
        {
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Error(string message)
    {
        if (!this._canWrite)
        {
            return;
        }

        EventLog.WriteEntry(
            source: "Colors",
            message: message,
            type: EventLogEntryType.Error
        );
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Delete(string message)
    {
        if (!this._canWrite)
        {
            return;
        }

        EventLog.WriteEntry(
            source: "Colors",
            message: message,
            type: EventLogEntryType.Warning
        );
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Move(string message)
    {
        if (!this._canWrite)
        {
            return;
        }

        EventLog.WriteEntry(
            source: "Colors",
            message: message,
            type: EventLogEntryType.Information
        );
    }
}
