/*
 * Maps a requested type to a proxy type generated for it and creates objects of that proxy type,
 * building each proxy type once and caching it for later calls.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ProxyGeneration;

namespace Resolution
{
    public class TypeResolver
    {
        /// <summary>
        /// Static, so the cache is shared across all TypeResolver instances.
        /// </summary>
        private static Dictionary<Type, Type> implementations = new Dictionary<Type, Type>();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object CreateInstanceOf(Type a)
        {
            //抽象类的对象指向实现类对象
            var type = this.ResolveImplementation(a);
            return Activator.CreateInstance(type);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Type ResolveImplementation(Type a)
        {
            if (implementations.ContainsKey(a))
            {
                return implementations[a];
            }

            var dd = new ProxyTypeBuilder(a);
            Type ddd = dd.CreateProxyType();

            // Dictionary.Add throws on a duplicate key, so the key is checked again before
            // storing.
            if (!implementations.ContainsKey(a))
            {
                implementations.Add(a, ddd);
            }
            return ddd;
        }
    }
}
