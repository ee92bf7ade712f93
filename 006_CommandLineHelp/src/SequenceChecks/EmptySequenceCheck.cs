using System.Collections.Generic;
using System.Linq;

namespace SequenceChecks
{
    public class EmptySequenceCheck
    {
        /// <summary>
        /// True for a null or empty sequence.
        /// </summary>
        public static bool IsNullOrEmpty<T>(IEnumerable<T> items)
        {
            return items == null || !items.Any();
        }
    }
}
