/*
 * Hands out one shared instance per requested type. Resolve caches each object it creates in a
 * static dictionary, and creation goes through a lazily built TypeResolver that supplies a
 * generated implementation type.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Resolution;
using Results;

namespace ServiceLocation
{
    /// <summary>
    /// 依赖注入链
    /// </summary>
    public class ServiceLocator
    {
        private static TypeResolver resolver;
        private static Dictionary<Type, object> instances = new Dictionary<Type, object>();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T Resolve<T>()
        {
            Type type = typeof(T);
            T result = default(T);
            // The first Resolve<T> call creates and stores the object; every later call for the
            // same T returns that same object.
            if (instances.ContainsKey(type))
            {
                result = (T)instances[type];
            }
            else
            {
                result = (T)ResolveUntyped(typeof(T));
                instances[type] = result;
            }
            return result;
        }

        /// <summary>
        /// 创建指定类型的实例
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static object ResolveUntyped(Type type)
        {
            // Unlike Resolve, this does not consult the instance cache, so each call creates a new
            // object, though TypeResolver caches the implementation type itself.
            var aa = GetResolver();
            return aa.CreateInstanceOf(type);
        }

        /// <summary>
        /// 获得一个依赖注入容器
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static TypeResolver GetResolver()
        {
            if (resolver != null)
            {
                return resolver;
            }
            resolver = System.Activator.CreateInstance(typeof(TypeResolver)) as TypeResolver;
            return resolver;
        }
    }
}
