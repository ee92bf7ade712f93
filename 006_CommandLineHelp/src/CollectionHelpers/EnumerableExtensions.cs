using System.Collections.Generic;
using vRE5pK4UQquLwJVcF5r;

namespace CollectionHelpers
{
    public static class EnumerableExtensions
    {
        public static bool IsNullOrEmpty<T>(IEnumerable<T> items) => oNcsO64LdYRQ6jagHw4.N6WWoByFn1g(items);
    }
}
