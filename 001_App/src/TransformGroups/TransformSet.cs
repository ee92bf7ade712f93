/*
 * Bundles the values for one element's transforms: fixed rotation and skew numbers plus four
 * tweens for opacity, angle and the two scale axes. The constructor creates all four tweens, so
 * none is null until a setter replaces it; rotation and skew start at zero.
 */
using System.Runtime.CompilerServices;
using DoubleAnimation;

namespace TransformGroups;

public class TransformSet
{
	/// <summary>
	/// Plain numbers with no From, To or Power, unlike the four tweens below.
	/// </summary>
	private double rotation;

	private double skew;

	private DoubleTween opacity;

	private DoubleTween angle;

	private DoubleTween scaleX;

	private DoubleTween scaleY;

	[MethodImpl(MethodImplOptions.NoInlining)]
	[SpecialName]
	public double GetRotation()
	{
		return rotation;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[SpecialName]
	public void SetRotation(double value)
	{
		rotation = value;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[SpecialName]
	public double GetSkew()
	{
		return skew;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[SpecialName]
	public void SetSkew(double value)
	{
		skew = value;
	}

	public DoubleTween Opacity
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get { return opacity; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		set { opacity = value; }
	}

	public DoubleTween Angle
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get { return angle; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		set { angle = value; }
	}

	public DoubleTween ScaleX
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get { return scaleX; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		set { scaleX = value; }
	}

	public DoubleTween ScaleY
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get { return scaleY; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		set { scaleY = value; }
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public TransformSet()
	{
		Opacity = new DoubleTween();
		Angle = new DoubleTween();
		// Each axis gets its own tween, so x and y scale can animate with different ranges and
		// powers.
		ScaleX = new DoubleTween();
		ScaleY = new DoubleTween();
	}
}
