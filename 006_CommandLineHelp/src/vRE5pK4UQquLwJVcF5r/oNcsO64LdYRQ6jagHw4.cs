using System.Collections.Generic;
using System.Linq;

namespace vRE5pK4UQquLwJVcF5r
{
    public class oNcsO64LdYRQ6jagHw4
    {
        /// <summary>
        /// True for a null or empty sequence.
        /// </summary>
        public static bool N6WWoByFn1g<T>(IEnumerable<T> items)
        {
            return items == null || !items.Any();
        }
    }
}
