/*
 * Holds the start, end and power of a numeric tween as plain fields, with no validation or
 * interpolation of its own; all three are zero until set.
 */
using System.Runtime.CompilerServices;

namespace DoubleAnimation;

public class DoubleTween
{
	private double to;

	private double from;

	private double power;

	public double To
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get { return to; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		set { to = value; }
	}

	public double From
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get { return from; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		set { from = value; }
	}

	public double Power
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get { return power; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		set { power = value; }
	}
}
