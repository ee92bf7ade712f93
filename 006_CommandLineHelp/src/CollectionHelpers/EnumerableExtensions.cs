using System.Collections.Generic;
using SequenceChecks;

namespace CollectionHelpers
{
    public static class EnumerableExtensions
    {
        public static bool IsNullOrEmpty<T>(IEnumerable<T> items) => EmptySequenceCheck.IsNullOrEmpty(items);
    }
}
