/*
 * Static helpers that build options and chain them: FromNullable chooses between Some and None,
 * while Bind, Map and Zip unwrap their inputs through TryGetValue and return None once any input
 * is empty.
 */
namespace OptionExtensions
{
    using OptionTypes;
    using OptionNone;
    using System;
    using System.Runtime.CompilerServices;

    internal static class OptionOps
    {
        [MethodImpl(MethodImplOptions.NoInlining)] public static Option<T> None<T>()
        { return new NoneOption<T>(); }
        [MethodImpl(MethodImplOptions.NoInlining)] public static OptionSome.Some<T> Some<T>(T value)
        { return new OptionSome.Some<T>(value); }
        /// <summary>
        /// Any value equal to default(T) becomes None, not only null: for int, 0 gives None and 5
        /// gives Some(5).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public static Option<T> FromNullable<T>(T value)
        { if (!object.Equals((object)value, (object)default(T))) return Some<T>(value); return None<T>(); }
        /// <summary>
        /// The binder runs only when a value is present, and its result is returned as is, so it
        /// may itself be None.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public static Option<TResult> Bind<TSource, TResult>(Option<TSource> option, Func<TSource, Option<TResult>> binder)
        { TSource t; if (!option.TryGetValue(out t)) return None<TResult>(); return binder(t); }
        [MethodImpl(MethodImplOptions.NoInlining)] public static Option<TResult> Map<TSource, TResult>(Option<TSource> option, Func<TSource, TResult> selector)
        { TSource u; if (!option.TryGetValue(out u)) return None<TResult>(); return Some<TResult>(selector(u)); }
        /// <summary>
        /// Because &amp;&amp; short-circuits, second is never read when first is None.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public static Option<Tuple<TFirst, TSecond>> Zip<TFirst, TSecond>(Option<TFirst> first, Option<TSecond> second)
        { TFirst s; TSecond r; if (first.TryGetValue(out s) && second.TryGetValue(out r)) return Some<Tuple<TFirst, TSecond>>(Tuple.Create(s, r)); return None<Tuple<TFirst, TSecond>>(); }
    }
}
