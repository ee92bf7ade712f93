/*
 * Routed event data that pairs an exception with an ErrorReport, held in read-only fields and
 * returned through accessor methods rather than properties.
 */
#nullable disable
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using bftFYIjS2bgixaL21GH;

namespace App.Faults;

public class FaultEventArgs : RoutedEventArgs
{
	private readonly Exception exception;

	private readonly ErrorReport report;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public Exception Exception()
	{
		return exception;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public ErrorReport Report()
	{
		return report;
	}
}
