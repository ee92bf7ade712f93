/*
 * Holds one instance method, Execute, whose body does nothing.
 */
using System.Runtime.CompilerServices;
namespace Placeholders
{
    internal class NoOpHandler
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Execute()
        {
        }
    }
}
