using System;
using System.Diagnostics;

namespace SettingsPersistence
{
	public static class Logger
	{
		public static void Error(Exception ex, string message)
		{
			Trace.TraceError(message + Environment.NewLine + ex);
		}
	}
}
