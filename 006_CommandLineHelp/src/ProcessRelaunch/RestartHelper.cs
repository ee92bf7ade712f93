/*
 * Relaunches the application elevated when it is not running as administrator, then exits the
 * current process. RestartOnInvalidPath triggers this when any path's first character fails the
 * drive check. When the process is already elevated, Restart instead runs the default startup. It
 * does so only if no arguments were given and the call is not a service call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using AppStartup;
using Arguments;
using DriveChecks;
using Elevation;
using LoggingApp;
using ProcessLaunching;
using ReportingApp;
using ServiceCalls;

namespace ProcessRelaunch
{
	public class RestartHelper
	{
		/// <summary>
		/// Appended as the pid value on restart. Nothing shown here changes it from -1.
		/// </summary>
		public static int RestartAttempts = -1;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void RestartOnInvalidPath(IEnumerable<string> paths)
		{
			bool hasInvalid = false;
			foreach (string item in paths)
			{
				// Every path is checked; the loop does not stop at the first invalid drive.
				bool invalid = !DriveValidator.IsValidDrive(item[0]);
				hasInvalid |= invalid;
			}
			if (hasInvalid)
			{
				Restart();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Restart(string arguments = null, bool appendPid = true)
		{
			if (!AdminChecker.IsRunningAsAdmin())
			{
				AppDomainSetup setupInformation = AppDomain.CurrentDomain.SetupInformation;
				string fileName = Path.Combine(setupInformation.ApplicationBase, setupInformation.ApplicationName);
				if (arguments == null)
				{
					arguments = ArgumentReader.GetArguments(null);
				}
				if (appendPid)
				{
					// For example, arguments "a=1" become "a=1&pid=-1". That plain form is logged
					// before being encoded.
					arguments = arguments + "&pid=" + RestartAttempts;
					Logger.AppendToLogFile("Original: " + arguments);
					arguments = ArgumentEncoder.Encode(arguments);
				}
				try
				{
					Process process = ElevatedLauncher.StartElevated(fileName, arguments);
					// The process waits at most one second for the elevated process, then
					// continues to exit.
					process.WaitForExit(1000);
				}
				catch (Win32Exception ex)
				{
					Reporter.SendReport(ex.Message);
					Logger.LogSafely(ex.Message);
				}
				catch (Exception ex2)
				{
					Logger.LogSafely("admin error " + ex2.Message);
				}
				// The process exits with code 0 whether or not the elevated launch succeeded.
				Environment.Exit(0);
			}
			else if (arguments == null && !ServiceCallContext.IsServiceCall())
			{
				StartupRunner.RunDefault();
			}
		}
	}
}
