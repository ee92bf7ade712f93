using System;
using System.Diagnostics;

namespace DbTJXspSkYRBeJicB2n
{
	public static class Logger
	{
		public static void Error(Exception ex, string message)
		{
			Trace.TraceError(message + Environment.NewLine + ex);
		}
	}
}
