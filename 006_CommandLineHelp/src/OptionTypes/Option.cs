/*
 * Base of both option cases, recording which case an instance is through a tag that is set only at
 * construction.
 */
namespace OptionTypes
{
    using OptionTags;
    using System.Runtime.CompilerServices;

    internal abstract class Option<T>
    {
        readonly OptionTag tag;
        [MethodImpl(MethodImplOptions.NoInlining)] protected Option(OptionTag kind) { tag = kind; }
        public OptionTag Tag { [MethodImpl(MethodImplOptions.NoInlining)]            get { return tag; } }
        /// <summary>
        /// A Some tag is taken to mean this is a Some&lt;T&gt;, which is cast; otherwise value gets
        /// default(T) and false is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public bool TryGetValue(out T value) { T result; if (Tag != OptionTag.Some) { T empty; empty = default(T); result = empty; } else { result = ((OptionSome.Some<T>)(object)this).Value; }; value = result; return Tag == OptionTag.Some; }
        [MethodImpl(MethodImplOptions.NoInlining)] public bool IsNone() { return Tag == OptionTag.None; }
    }
}
