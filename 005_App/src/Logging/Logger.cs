/*
 * Fans messages out to loggers chosen once from the configured mode flags, the first time the
 * class is touched. Write logs information entries. Error logs error entries, with the exception
 * text as a second entry. Both swallow any failure.
 */
using EventLogging;
using FileLogging;
using LoggingAbstractions;
using LoggingConfigurationAccess;
using NullLogging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace Logging;

public static class Logger
{
    /// <summary>
    /// Filled only by the static constructor and read by Write and Error.
    /// </summary>
    private static readonly List<IFileOperations> _loggers;

    [MethodImpl(MethodImplOptions.NoInlining)]
    static Logger()
    {
        _loggers = new();

        var settings = LoggingConfig.Current();

        // A logger whose construction throws stops the remaining flags from being checked, but
        // loggers added before it stay in the list.
        try
        {
            if (settings.LoggingMode.HasFlag(ShellFlags.Listener))
            {
                _loggers.Add(new EmmptyLogger());
            }

            if (settings.LoggingMode.HasFlag(ShellFlags.System))
            {
                _loggers.Add(new VisualStudioLogger());
            }

            if (settings.LoggingMode.HasFlag(ShellFlags.File))
            {
                _loggers.Add(new FileLogger(settings.LogPath));
            }
        }
        catch (Exception)
        {
        }

        // Runs after the list is built, so the startup message with the process name reaches each
        // logger that was created.
        Logger.Write(
            $"プロセス:{Process.GetCurrentProcess().ProcessName}が開始しました"
        );

        // Routes unhandled exceptions of the app domain through Error. If the thrown object is not
        // an Exception, it becomes null and only the message is logged.
        AppDomain.CurrentDomain.UnhandledException += (object sender, UnhandledExceptionEventArgs args) => Error(
            "捕捉しない例外が投げられました",
            args.ExceptionObject as Exception
        );
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void Write(
        string message
    )
    {
        try
        {
            // An exception from one logger ends the loop, so later loggers miss that message.
            _loggers.ForEach(logger => logger.Move(message));
        }
        catch (Exception)
        {
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void Error(
        string message,
        Exception exception = null
    )
    {
        try
        {
            _loggers.ForEach(logger =>
            {
                logger.Error(message);

                if (exception is not null)
                {
                    logger.Error(exception.ToString());
                }
            });
        }
        catch (Exception)
        {
        }
    }
}
