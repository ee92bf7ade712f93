using System.Collections.Generic;

namespace CyneBex.Common
{
    public class CollectionUtils
    {
        public static bool IsDictNotWork<TKey, TValue>(Dictionary<TKey, TValue> dictionary)
        {
            return dictionary == null || dictionary.Count == 0;
        }

        public static TValue Common_GetValueOrDefault<TKey, TValue>(Dictionary<TKey, TValue> dictionary, TKey key)
        {
            return dictionary.TryGetValue(key, out TValue value) ? value : default(TValue);
        }
    }
}
