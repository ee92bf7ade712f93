/*
 * Builds and transforms two-sided Either values, where only the right side feeds further steps.
 * Left and Right wrap values in LeftValue or RightValue. Bind, Map and BiMap branch on TryGetRight
 * and read the other side through GetLeft's cast. TryCatch and SafeCast turn thrown exceptions
 * into left values, and RightOrThrow turns a left back into an exception.
 */
using System;
using System.Runtime.CompilerServices;
using Localization;

internal static class EitherExtensions
{
	/// <summary>
	/// Holds an untyped object so SafeCast can hand TryCatch a parameterless delegate whose cast
	/// runs inside the try block.
	/// </summary>
	private sealed class ObjectBox<TRight>
	{
		public object obj;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal TRight GetObject()
		{
			return (TRight)obj;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static Either<TLeft, TRight> Left<TLeft, TRight>(TLeft value)
	{
		return new LeftValue<TLeft, TRight>(value);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static Either<TLeft, TRight> Right<TLeft, TRight>(TRight value)
	{
		return new RightValue<TLeft, TRight>(value);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static Either<string, TRight> AsRight<TRight>(TRight value)
	{
		return Right<string, TRight>(value);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static Either<string, TRight> Fail<TRight>(string message)
	{
		throw new Exception(message);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static Either<TLeft, TResult> Bind<TLeft, TRight, TResult>(Either<TLeft, TRight> either, Func<TRight, Either<TLeft, TResult>> binder)
	{
		// Only a right value reaches binder. Any other either is treated as a left and carried
		// over under the new right type, so a chain of Binds stops at the first left.
		if (either.TryGetRight(out var value))
		{
			return binder(value);
		}
		return Left<TLeft, TResult>(either.GetLeft());
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static Either<TLeft, TResult> Map<TLeft, TRight, TResult>(Either<TLeft, TRight> either, Func<TRight, TResult> mapper)
	{
		if (either.TryGetRight(out var value))
		{
			return Right<TLeft, TResult>(mapper(value));
		}
		return Left<TLeft, TResult>(either.GetLeft());
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static Either<TLeftResult, TRightResult> BiMap<TLeft, TRight, TLeftResult, TRightResult>(Either<TLeft, TRight> either, Func<TLeft, TLeftResult> leftMapper, Func<TRight, TRightResult> rightMapper)
	{
		// Exactly one of the two mappers runs, chosen by which side the either holds.
		if (either.TryGetRight(out var value))
		{
			return Right<TLeftResult, TRightResult>(rightMapper(value));
		}
		return Left<TLeftResult, TRightResult>(leftMapper(either.GetLeft()));
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static Either<TLeft, TResult> Select<TLeft, TRight, TResult>(this Either<TLeft, TRight> either, Func<TRight, TResult> selector)
	{
		return Map(either, selector);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static Either<TLeft, TResult> SelectMany<TLeft, TRight, TResult>(this Either<TLeft, TRight> either, Func<TRight, Either<TLeft, TResult>> selector)
	{
		return Bind(either, selector);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static TRight RightOrThrow<TLeft, TRight>(Either<TLeft, TRight> either)
	{
		if (either.TryGetRight(out var value))
		{
			return value;
		}
		// The second argument is ArgumentException's parameter name; the message is formatted with
		// the either's ToString text.
		throw new ArgumentException(Messages.Q6ZWDgSF1v(2058), string.Format(Messages.Q6ZWDgSF1v(2074), either));
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static TLeft ValueOrElse<TLeft, TRight>(Either<TLeft, TRight> either, TLeft fallback)
	{
		// Returns the out value of JacknqwmO when it reports true, and the fallback otherwise.
		if (!either.JacknqwmO(out var value))
		{
			return fallback;
		}
		return value;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static TRight RightOrElse<TLeft, TRight>(Either<TLeft, TRight> either, TRight fallback)
	{
		if (!either.TryGetRight(out var value))
		{
			return fallback;
		}
		return value;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static Either<Exception, TResult> TryCatch<TResult>(Func<TResult> func)
	{
		// func runs once; any exception it throws becomes the left value instead of propagating.
		try
		{
			return new RightValue<Exception, TResult>(func());
		}
		catch (Exception exception)
		{
			return new LeftValue<Exception, TResult>(exception);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static Either<Exception, TResult> SafeCast<TResult>(object value)
	{
		ObjectBox<TResult> box = new ObjectBox<TResult>();
		box.obj = value;
		// The cast runs under TryCatch, so SafeCast<int>("5") gives a left InvalidCastException
		// while SafeCast<string>("5") gives a right "5".
		return TryCatch(box.GetObject);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static Either<TLeft, TRight> FromOption<TLeft, TRight>(Option<TRight> option, TLeft leftValue)
	{
		// Some is detected by Tag and then cast to Some<TRight> to read its Value; any other tag
		// yields leftValue.
		if (option.Tag == OptionTag.Some)
		{
			return Right<TLeft, TRight>(((Some<TRight>)option).Value);
		}
		return Left<TLeft, TRight>(leftValue);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private static TLeft GetLeft<TLeft, TRight>(this Either<TLeft, TRight> either)
	{
		// Throws InvalidCastException unless the either is a LeftValue, so it is only called after
		// TryGetRight has returned false.
		return ((LeftValue<TLeft, TRight>)either).Value;
	}
}
