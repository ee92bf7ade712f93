/*
 * Adds fluent extension forms over Either. Match dispatches to one of two callbacks, and the
 * Either-suffixed methods forward to EitherExtensions' Bind, Map and BiMap. IsLeft and IsRight
 * compare the Tag with Side.
 */
using System;
using System.Runtime.CompilerServices;
using EitherTags;

internal static class EitherHelpers
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void Match<TLeft, TRight>(this Either<TLeft, TRight> either, Action<TLeft> onLeft, Action<TRight> onRight)
	{
		// When JacknqwmO reports true, its out value goes to onLeft; otherwise the either is cast
		// to RightValue, which throws InvalidCastException for any other subclass.
		if (either.JacknqwmO(out var value))
		{
			onLeft(value);
		}
		else
		{
			onRight(((RightValue<TLeft, TRight>)either).Value);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static Either<string, TRight> ToRightEither<TRight>(this TRight value)
	{
		// Always wraps as a right, with string as the left type, matching Fail's message type.
		return EitherExtensions.AsRight(value);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static Either<TLeft, TResult> SelectEither<TLeft, TRight, TResult>(this Either<TLeft, TRight> either, Func<TRight, Either<TLeft, TResult>> binder)
	{
		return EitherExtensions.Bind(either, binder);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static Either<TLeft, TResult> MapEither<TLeft, TRight, TResult>(this Either<TLeft, TRight> either, Func<TRight, TResult> mapper)
	{
		return EitherExtensions.Map(either, mapper);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static Either<TLeftResult, TRightResult> BiMapEither<TLeft, TRight, TLeftResult, TRightResult>(this Either<TLeft, TRight> either, Func<TLeft, TLeftResult> leftMapper, Func<TRight, TRightResult> rightMapper)
	{
		return EitherExtensions.BiMap(either, leftMapper, rightMapper);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static bool IsLeft<TLeft, TRight>(this Either<TLeft, TRight> either)
	{
		return either.Tag == Side.Left;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static bool IsRight<TLeft, TRight>(this Either<TLeft, TRight> either)
	{
		return either.Tag == Side.Right;
	}
}
