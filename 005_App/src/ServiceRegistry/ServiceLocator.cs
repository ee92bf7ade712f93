/*
 * Keeps a static map from a requested type to a factory delegate, seeded with a registry accessor
 * when the class is first used. Resolve runs the factory each time it is called, and Register adds
 * or replaces mappings.
 */
using System;
using System.Collections.Generic;
using Interop.RegistryProviders;
using RegistryAccess;

namespace ServiceRegistry {
	/// <summary>
	/// Provides static access to registered factories
	/// and methods to register builders for types.
	/// </summary>
	public static class ServiceLocator {
		private static readonly Dictionary<Type, Func<object>> m_Factories;

		/// <summary>
		/// The static constructor fills the map, so the default mapping exists before any Resolve
		/// or Register call.
		/// </summary>
		static ServiceLocator() {
			m_Factories = new Dictionary<Type, Func<object>>();
			RegisterDefaults();
		}

		/// <summary>
		/// Clearing first means calling this again discards every mapping added through Register.
		/// </summary>
		internal static void RegisterDefaults() {
			m_Factories.Clear();
			m_Factories.Add(typeof(IRegistryAccessor), () => new RegistryProvider());
		}

		/// <summary>
		/// Each call invokes the factory, so the default mapping yields a new RegistryProvider per
		/// call; if a factory returns an object not assignable to T, the as cast yields null.
		/// </summary>
		public static T Resolve<T>() where T : class {
			Func<object> x1;
			if (!m_Factories.TryGetValue(
					typeof(T), out x1)) {
				throw new InvalidOperationException(
					"Type argument for Resolve can not find mapping for ContainerType - (" + typeof(T).FullName +
					"). Consider using ReplaceContainer() with your container immediately at the beginning.");
			}

			return x1.Invoke() as T;
		}

		public static void Register<T>(Func<T> a) where T : class {
			// The indexer overwrites any existing mapping for T, including the default one.
			m_Factories[typeof(T)] = a;
		}
	}
}
