using System;
using System.Collections.Generic;

/// <summary>
/// Compares items by one key of theirs.
/// </summary>
public static class KeyComparer<T>
{
    public static IEqualityComparer<T> Create<TKey>(Func<T, TKey> key) => new ByKey<TKey>(key);

    private class ByKey<TKey> : IEqualityComparer<T>
    {
        private readonly Func<T, TKey> key;

        public ByKey(Func<T, TKey> key)
        {
            this.key = key;
        }

        public bool Equals(T x, T y) => EqualityComparer<TKey>.Default.Equals(key(x), key(y));

        public int GetHashCode(T obj) => EqualityComparer<TKey>.Default.GetHashCode(key(obj));
    }
}
