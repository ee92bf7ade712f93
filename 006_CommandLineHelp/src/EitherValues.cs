/*
 * Provides the two concrete Either cases, each storing one readonly value and passing Side.Left or
 * Side.Right to the base constructor.
 */
using System.Runtime.CompilerServices;
using EitherTags;

internal sealed class LeftValue<TLeft, TRight> : Either<TLeft, TRight>
{
	private readonly TLeft value;

	public TLeft Value
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return value;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal LeftValue(TLeft value)
		: base(Side.Left)
	{
		this.value = value;
	}
}

/// <summary>
/// Match reads the right value by casting to this type once its side test fails.
/// </summary>
internal sealed class RightValue<TLeft, TRight> : Either<TLeft, TRight>
{
	private readonly TRight value;

	public TRight Value
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return value;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal RightValue(TRight value)
		: base(Side.Right)
	{
		this.value = value;
	}
}
