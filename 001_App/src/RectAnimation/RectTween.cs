/*
 * Holds the start and end rectangles and the power of a rectangle tween, mirroring DoubleTween
 * with Rect values.
 */
using System.Runtime.CompilerServices;
using System.Windows;

namespace RectAnimation;

public class RectTween
{
	/// <summary>
	/// Until set, both rectangles are default(Rect), a zero-sized rectangle at the origin, not
	/// Rect.Empty.
	/// </summary>
	private Rect to;

	private Rect from;

	private double power;

	public Rect To
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get { return to; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		set { to = value; }
	}

	public Rect From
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
