/*
 * The empty case carries no value; its constructor only tags the base as None.
 */
namespace OptionNone
{
    using OptionTypes;
    using OptionTags;
    using System.Runtime.CompilerServices;

    internal sealed class NoneOption<T> : Option<T>
    {        [MethodImpl(MethodImplOptions.NoInlining)] internal NoneOption() : base(OptionTag.None)
        {
}
    }
}
