/*
 * Stores settings for a gradient brush: a scale tween, x and y offsets, an enabled switch, start
 * and end points and a reversal switch. No constructor is defined, so Scale is null until
 * assigned, both points are (0,0) and both switches are false.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using DoubleAnimation;

namespace GradientSettings;

public class GradientBrushSettings
{
	/// <summary>
	/// Unlike the tweens in ElementEffect and TransformSet, this one is not created here, so
	/// reading its members before assignment throws NullReferenceException.
	/// </summary>
	private DoubleTween scale;

	private double offsetX;

	private double offsetY;

	private bool isEnabled;

	/// <summary>
	/// Point is a struct, so StartPoint and EndPoint change only by assigning a whole new Point.
	/// </summary>
	private Point startPoint;

	private Point endPoint;

	private bool isReversed;

	public DoubleTween Scale
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get { return scale; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		set { scale = value; }
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[SpecialName]
	public double GetOffsetX()
	{
		return offsetX;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[SpecialName]
	public void SetOffsetX(double value)
	{
		offsetX = value;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[SpecialName]
	public double GetOffsetY()
	{
		return offsetY;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[SpecialName]
	public void SetOffsetY(double value)
	{
		offsetY = value;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[SpecialName]
	public bool GetIsEnabled()
	{
		return isEnabled;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[SpecialName]
	public void SetIsEnabled(bool value)
	{
		isEnabled = value;
	}

	public Point StartPoint
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get { return startPoint; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		set { startPoint = value; }
	}

	public Point EndPoint
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get { return endPoint; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		set { endPoint = value; }
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[SpecialName]
	public bool GetIsReversed()
	{
		return isReversed;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[SpecialName]
	public void SetIsReversed(bool value)
	{
		isReversed = value;
	}
}
