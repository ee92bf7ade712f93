/*
 * Turns a two-argument equality delegate into an IEqualityComparer for LINQ set operations.
 */
using System;
using System.Collections.Generic;

namespace Comparison
{
    public class DelegateComparer<T> : 
      IEqualityComparer<T>
    {
        private Func<T, T, bool> equalityFunc;

        public DelegateComparer(Func<T, T, bool> func) => this.equalityFunc = func;

        public bool Equals(T x, T y) => this.equalityFunc(x, y);

        /// <summary>
        /// Objects of the same runtime type share a hash, so the delegate decides equality.
        /// </summary>
        public int GetHashCode(T obj) => obj.GetType().GetHashCode();
    }
}
