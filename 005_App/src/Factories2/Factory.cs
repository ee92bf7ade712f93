/*
 * Declares a public class with no members that only code inside its own assembly can construct.
 */
namespace Factories2
{
    public class Factory
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal Factory() {}
    }
}
