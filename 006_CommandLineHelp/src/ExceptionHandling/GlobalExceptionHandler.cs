/*
 * Hooks the process-wide unhandled-exception and unobserved-task-exception events and writes each
 * exception through FileWriter.WriteException. Both handlers then call LogException with
 * writeReport false, so the crash report is written only when another caller passes true.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using FileLogging;
using Localization;

namespace ExceptionHandling
{
	public static class GlobalExceptionHandler
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void RegisterHandlers()
		{
			// Each call adds another subscription, so registering twice logs every exception
			// twice.
			TaskScheduler.UnobservedTaskException += OnUnobservedTaskException;
			AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			// ExceptionObject may be a non-Exception object; such objects are ignored.
			if (e.ExceptionObject is Exception exception)
			{
				FileWriter.WriteException(exception, null);
				string location = Messages.GetString(6896);
				bool writeReport = false;
				LogException(exception, location, writeReport);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void OnUnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
		{
			// Marking the exception observed keeps the runtime's unobserved-exception policy from
			// treating it as unhandled.
			e.SetObserved();
			AggregateException exception = e.Exception;
			FileWriter.WriteException(exception, null);
			string location = Messages.GetString(6904);
			bool writeReport = false;
			LogException(exception, location, writeReport);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void LogException(Exception exception, string location, bool writeReport = false)
		{
			if (writeReport)
			{
				FileWriter.WriteCrashReport(exception, null);
			}
		}
	}
}
