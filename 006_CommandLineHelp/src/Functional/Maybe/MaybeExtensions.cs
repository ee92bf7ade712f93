/*
 * Extension methods on Option<T> let callers branch on whether a value is present, unwrap it with
 * a fallback, transform it, and use C# query syntax. Most members read the value through
 * TryGetValue, then either call a caller-supplied delegate or return a fallback. Bind and Map
 * forward to OptionOps, and Project and SelectMany are built on top of them. The tuple variants go
 * through TryDeconstruct, which splits a Tuple<T1, T2> into two out values. SelectMany chains two
 * small closure objects so that the outer source value is still at hand when the inner option is
 * mapped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace Functional.Maybe
{
    internal static class MaybeExtensions
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void Match<T>(this Option<T> option, Action<T> some, Action none)
        {
            // Exactly one of the two delegates runs, once, depending on whether the option holds a
            // value.
            if (option.TryGetValue(out var value))
            {
                some(value);
            }
            else
            {
                none();
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void MatchTuple<T1, T2>(this Option<Tuple<T1, T2>> option, Action<T1, T2> some, Action none)
        {
            // A Some holding a pair has its two items passed to the delegate separately. A None
            // runs the none action with no arguments.
            if (option.TryDeconstruct(out var first, out var second))
            {
                some(first, second);
            }
            else
            {
                none();
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool TryDeconstruct<T1, T2>(this Option<Tuple<T1, T2>> option, out T1 first, out T2 second)
        {
            T1 firstValue;
            T2 secondValue;
            // Both out parameters must be assigned on every path. On None they get default, which
            // is null for reference types and zero for numbers, so callers must check the returned
            // bool.
            bool found = option.TryGetValue(out var pair);
            if (found)
            {
                firstValue = pair.Item1;
                secondValue = pair.Item2;
            }
            else
            {
                firstValue = default;
                secondValue = default;
            }
            first = firstValue;
            second = secondValue;
            return found;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Option<T> ToOption<T>(this T value)
        {
            // Whether a value becomes Some or None is decided entirely by OptionOps.FromNullable.
            return OptionOps.FromNullable<T>(value);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Option<TResult> Bind<T, TResult>(this Option<T> option, Func<T, Option<TResult>> binder)
        {
            return OptionOps.Bind<T, TResult>(option, binder);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Option<TResult> Map<T, TResult>(this Option<T> option, Func<T, TResult> mapper)
        {
            return OptionOps.Map<T, TResult>(option, mapper);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Option<TResult> Project<T, TResult>(this Option<T> option, Func<T, TResult> mapper)
        {
            // Project behaves exactly like Map, since both forward to OptionOps.Map.
            return OptionOps.Map<T, TResult>(option, mapper);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Option<TResult> SelectMany<TSource, TValue, TResult>(this Option<TSource> option, Func<TSource, Option<TValue>> valueSelector, Func<TSource, TValue, TResult> resultSelector)
        {
            // This signature is what C# query syntax uses for two from clauses, as in from a in x
            // from b in f(a) select g(a, b). The closure holds f and g so that SelectInner can act
            // as the binder for Bind.
            SelectManyClosure<TSource, TValue, TResult> closure = new SelectManyClosure<TSource, TValue, TResult>();
            closure.valueSelector = valueSelector;
            closure.resultSelector = resultSelector;
            return Bind<TSource, TResult>(option, closure.SelectInner);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void IfSome<T>(this Option<T> option, Action<T> action)
        {
            if (option.TryGetValue(out var value))
            {
                action(value);
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void IfSomeTuple<T1, T2>(this Option<Tuple<T1, T2>> option, Action<T1, T2> action)
        {
            if (option.TryDeconstruct(out var first, out var second))
            {
                action(first, second);
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool IsNone<T>(this Option<T> option)
        {
            // Reads Tag directly instead of going through TryGetValue.
            return OptionTag.None == option.Tag;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool IsSome<T>(this Option<T> option)
        {
            return OptionTag.Some == option.Tag;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static T OrDefault<T>(this Option<T> option)
        {
            // default(T) is null or zero, so a None and a Some holding the default value give the
            // same result here.
            var result = option.TryGetValue(out var value) ? value : default(T);
            return result;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static T OrThrow<T>(this Option<T> option, Exception error = null)
        {
            if (option.TryGetValue(out var value))
            {
                return value;
            }
            else
            {
                // An exception passed in by the caller takes precedence. Otherwise an
                // ArgumentException is thrown, with its message looked up by id in
                // Localization.Messages.
                throw error ?? new ArgumentException(Localization.Messages.Get(2624));
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static T OrElse<T>(this Option<T> option, T fallback)
        {
            T value;
            // The fallback value is computed by the caller even when it goes unused. MapOrElse
            // takes a delegate to avoid that.
            if(option.TryGetValue(out value)) return value;
            else return fallback;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static TResult MapOr<T, TResult>(this Option<T> option, Func<T, TResult> mapper, TResult fallback)
        {
            T value;
            // On None the mapper is not called and the fallback is returned as given.
            if(option.TryGetValue(out value)) return mapper(value);
            else return fallback;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static TResult MapOrElse<T, TResult>(this Option<T> option, Func<T, TResult> mapper, Func<TResult> fallback)
        {
            T value;
            // The fallback delegate is invoked only on None, and the mapper only on Some.
            if(option.TryGetValue(out value)) return mapper(value);
            else return fallback();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static IEnumerable<T> AsEnumerable<T>(this Option<T> option)
        {
            T value;
            // The result is a sequence of exactly one element for Some, or an empty sequence for
            // None.
            if(option.TryGetValue(out value)) return Enumerable.Empty<T>().Concat(new[]{value});
            else return Enumerable.Empty<T>();
        }
        /// <summary>
        /// Holds the two selectors for a single SelectMany call. Bind calls SelectInner once for
        /// each source value.
        /// </summary>
        private sealed class SelectManyClosure<TSource, TValue, TResult>
        {
            public Func<TSource, Option<TValue>> valueSelector;
            public Func<TSource, TValue, TResult> resultSelector;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal Option<TResult> SelectInner(TSource sourceValue)
            {
                // A fresh inner object for each source value keeps sourceValue tied to this call.
                // That way the result selector receives the matching pair of source value and
                // inner value.
                SelectManyInnerClosure<TSource, TValue, TResult> inner = new SelectManyInnerClosure<TSource, TValue, TResult>();
                inner.Parent = this;
                inner.sourceValue = sourceValue;
                // The valueSelector returns the inner option. Mapping it with MapResult combines
                // its value with sourceValue.
                return MaybeExtensions.Map<TValue, TResult>(valueSelector(inner.sourceValue), inner.MapResult);
            }
        }
        private sealed class SelectManyInnerClosure<TSource, TValue, TResult>
        {
            public TSource sourceValue;
            public SelectManyClosure<TSource, TValue, TResult> Parent;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal TResult MapResult(TValue resultValue)
            {
                // The result selector is reached through Parent, so both closures share the one
                // delegate supplied to SelectMany.
                return Parent.resultSelector(sourceValue, resultValue);
            }
        }
    }
}
