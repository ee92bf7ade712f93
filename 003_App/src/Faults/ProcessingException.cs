/*
 * Exception type whose three constructors pass an optional message and wrapped cause unchanged to
 * the base Exception.
 */
using System;
using System.Runtime.CompilerServices;

namespace Faults;

public class ProcessingException : Exception
{
	/// <summary>
	/// NoInlining stops the JIT from inlining the constructor, so it stays a separate frame in
	/// stack traces.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public ProcessingException()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public ProcessingException(string message)
		: base(message)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public ProcessingException(string message, Exception innerException)
		: base(message, innerException)
	{
	}
}
