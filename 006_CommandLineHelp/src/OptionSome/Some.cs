/*
 * The non-empty case tags the base as Some and keeps the given value read-only for
 * Option.TryGetValue to read.
 */
namespace OptionSome
{
    using OptionTypes;
    using OptionTags;
    using System.Runtime.CompilerServices;

    internal sealed class Some<T> : Option<T>
    {
        [MethodImpl(MethodImplOptions.NoInlining)] internal Some(T value) : base(OptionTag.Some)
        {
this.value = value; }
        readonly T value;
        public T Value { [MethodImpl(MethodImplOptions.NoInlining)]            get { return value; } }
    }
}
