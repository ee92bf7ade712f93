/*
 * Holds four descriptive values for the program: a flag, a version, a description and a publish
 * date-time. Each sits behind a property whose accessors only read or write its private field. No
 * value is checked, defaulted or converted, so a new instance has Special false and the three
 * strings null until something assigns them.
 */
using Sys = global::System;
using Runtime = global::System.Runtime;
using AppInfo;

namespace AppInfo;

public class ProgramInfo
{
	private bool special;

	private string version;

	private string description;

	/// <summary>
	/// Kept as text rather than a date type, so no format is enforced when it is set.
	/// </summary>
	private string publishDateTime;

	public bool Special
	{
		[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		get
		{
			return special;
		}
		[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		set
		{
			special = value;
		}
	}

	public string Version
	{
		[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		get
		{
			return version;
		}
		[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		set
		{
			version = value;
		}
	}

	public string Description
	{
		[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		get
		{
			return description;
		}
		[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		set
		{
			description = value;
		}
	}

	public string PublishDateTime
	{
		[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		get
		{
			return publishDateTime;
		}
		[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		set
		{
			publishDateTime = value;
		}
	}
}
