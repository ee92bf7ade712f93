/*
 * Groups a start and end value with an opacity tween and a rectangle tween for one element effect;
 * the constructor fills both tweens, while the start and end values stay zero until set.
 */
using System.Runtime.CompilerServices;
using RectAnimation;
using DoubleAnimation;

namespace ElementEffects;

public class ElementEffect
{
	private double startValue;

	private double endValue;

	private DoubleTween opacity;

	private RectTween rect;

	[MethodImpl(MethodImplOptions.NoInlining)]
	[SpecialName]
	public double GetStartValue()
	{
		return startValue;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[SpecialName]
	public void SetStartValue(double value)
	{
		startValue = value;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[SpecialName]
	public double GetEndValue()
	{
		return endValue;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[SpecialName]
	public void SetEndValue(double value)
	{
		endValue = value;
	}

	public DoubleTween Opacity
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get { return opacity; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		set { opacity = value; }
	}

	public RectTween Rect
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get { return rect; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		set { rect = value; }
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public ElementEffect()
	{
		// Both tweens exist right after construction, so callers can set From, To and Power on
		// them at once, though the setters can still replace them with null.
		Opacity = new DoubleTween();
		Rect = new RectTween();
	}
}
